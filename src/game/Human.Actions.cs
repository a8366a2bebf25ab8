/*
 * Implements the scripted behaviours of a Human, mostly by appending commands to its script queue:
 * pose changes (seb), facing changes, waits, flag toggles, moves, kitchen animation parameters and
 * state changes. The eat and idle routines draw a random value bounded by the last entry of a
 * cumulative table and take the first index whose entry exceeds it as the pattern. On their usual
 * path they end by queuing a command of their own kind, so the behaviour can repeat.
 * Proc_partChair is instead a per-call stepping state machine driven by state_index, and the bow
 * and register routines count the shared frame field. The return routines detach guests from the
 * entrance and register queues and route them to an appear node before a store-out command.
 * Proc_chForceReturn decides when a seated guest must leave and hands off to SetForceReturn, which
 * wipes the scripts of the guest or whole group.
 */
namespace game
{
    using kairo.unity.util;
    using data;
    using java.util;
    using java.lang;

    public partial class Human
    {

        /// <summary>
        /// Moves the guest from its chair to the table's entrance node, one axis at a time: x
        /// first, then z. It must be called repeatedly and keeps its progress in state_index: 0
        /// starts the chair animation, 1 steps along x, 2 steps along z. It returns true only on
        /// the call where z arrives, and false on every earlier call.
        /// </summary>
        public bool Proc_partChair()
        {

            // old_pos holds the position from before this call's single step, so the crossing
            // tests below compare exactly one step's before and after.
            old_pos.Set(pos);

            // Only x and z of the goal are taken from the entrance node; the y component of
            // goal_pos and pos is never touched here.
            SetMath sm = use_tableSetMath;
            MoveNode entNode = use_tableEntranceNode;
            goal_pos.x_ = entNode.global_pos.x_;
            goal_pos.z_ = entNode.global_pos.z_;

            // MOVE_DIS is refreshed with the remaining absolute distance on each axis on every
            // call; nothing further in this method reads it.
            MOVE_DIS.x_ = JMath.Abs(goal_pos.x_ - pos.x_);
            MOVE_DIS.z_ = JMath.Abs(goal_pos.z_ - pos.z_) * 1.000f;

            // Speed is rebuilt from HUMAN_V_INTABLE on every call and pointed toward the goal.
            // When pos already equals the goal on an axis, the sign stays positive, and the
            // crossing test below still ends that axis on the first step because old minus goal is
            // zero.
            v.x_ = HUMAN_V_INTABLE;
            v.z_ = HUMAN_V_INTABLE;
            if (goal_pos.x_ < pos.x_)
            {
                v.x_ *= -1.000f;
            }
            if (goal_pos.z_ < pos.z_)
            {
                v.z_ *= -1.000f;
            }


            // The chair id selects which chair of the table set animates in Start_chairMove.
            int ch_id = GetChairId();

            // State 0 moves nobody; it only starts the chair animation, so actual walking begins
            // on the next call.
            if (state_index == 0)
            {
                sm.Start_chairMove(ch_id);
                state_index = 1;
            }
            else if (state_index == 1)
            {
                pos.x_ += v.x_;
                // Product of distances before and after the step is zero or negative exactly when
                // the step reached or passed the goal. Example: goal 90, speed -4, old 92, new 88
                // gives 2 * -2 = -4, so x snaps to 90 and the z phase begins.
                if ((old_pos.x_ - goal_pos.x_) * ((pos.x_ - goal_pos.x_)) <= 0.000f)
                {
                    pos.x_ = goal_pos.x_;
                    state_index = 2;
                }
            }
            else if (state_index == 2)
            {
                // Same crossing test on z, run only once x has already been snapped to its goal.
                pos.z_ += v.z_;
                if ((old_pos.z_ - goal_pos.z_) * ((pos.z_ - goal_pos.z_)) <= 0.000f)
                {
                    pos.z_ = goal_pos.z_;
                    this.state_index = 2;
                    return true;
                }
            }


            return false;
        }


        /// <summary>
        /// Advances the shared frame counter by one per call and reports true once it reaches the
        /// value at index 2 of SEB_H_REGI_ANIME. frame is not reset here, so after the threshold
        /// every further call also returns true until frame is rewound elsewhere.
        /// </summary>
        public bool Proc_regi(int flg_income)
        {
            frame++;
            if (frame >= SEB_H_REGI_ANIME[2])
            {
                return true;
            }
            return false;
        }




        /// <summary>
        /// Same frame counting as Proc_regi, but the threshold is index 2 of SEB_C_BOW_ANIME.
        /// </summary>
        public bool Proc_bow()
        {
            frame++;
            if (frame >= SEB_C_BOW_ANIME[2])
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Queues one of two short seated routines for a guest waiting at the table: either
        /// studying the menu, or glancing sideways. Chair 0 uses poses 3 and 4 and chair 1 uses
        /// poses 6 and 7. For any other chair id the pose changes are skipped, but the waits and
        /// flag commands are still queued.
        /// </summary>
        public void Proc_ready()
        {
            int rate = 2;
            // Only draws 0 and 1 have branches; each branch ends with a 5-frame wait after
            // returning to the seated pose.
            int rnd = GameUtil.Random(rate);
            if (rnd == 0)
            {
                if (use_chairId == 0)
                {
                    AddCommandChangeSeb(3);
                }
                else if (use_chairId == 1)
                {
                    AddCommandChangeSeb(6);
                }
                // The hold before opening the menu is at least 10; a random part of 25 gives a
                // wait of 35.
                AddCommandWait(GameUtil.Random(4 * 10) + 10);
                if (use_chairId == 0)
                {
                    AddCommandChangeSeb(4);
                }
                else if (use_chairId == 1)
                {
                    AddCommandChangeSeb(7);
                }
                // FLG_MENUOPEN is raised only while pose 4 or 7 is held, and is cleared before returning
                // to the seated pose.
                AddCommandFlagOn(FLG_MENUOPEN);
                // The menu pose is held at least 160; a random part of 40 gives 200.
                AddCommandWait(GameUtil.Random(100) + 160);
                AddCommandFlagOff(FLG_MENUOPEN);
                if (use_chairId == 0)
                {
                    AddCommandChangeSeb(3);
                }
                else if (use_chairId == 1)
                {
                    AddCommandChangeSeb(6);
                }
                AddCommandWait(5);
            }
            else if (rnd == 1)
            {
                if (use_chairId == 0)
                {
                    AddCommandChangeSeb(3);
                }
                else if (use_chairId == 1)
                {
                    AddCommandChangeSeb(6);
                }
                AddCommandWait(GameUtil.Random(4 * 10) + 10);
                if (use_chairId == 0)
                {
                    // Random(2)*2+1 turns a draw of 0 or 1 into facing 1 or 3, so the guest turns
                    // toward one of two sides before resuming the seated pose.
                    AddCommandChangeDirect(GameUtil.Random(2) * 2 + 1);
                }
                else if (use_chairId == 1)
                {
                    AddCommandChangeDirect(GameUtil.Random(2) * 2 + 1);
                }
                AddCommandWait(GameUtil.Random(2 * 10) + 10);
                if (use_chairId == 0)
                {
                    AddCommandChangeSeb(3);
                }
                else if (use_chairId == 1)
                {
                    AddCommandChangeSeb(6);
                }
                AddCommandWait(5);
            }
        }




        /// <summary>
        /// Queues one eating gesture chosen by the cumulative table EAT_PARAM[eat_mode], then an
        /// eat command. It always returns true.
        /// </summary>
        public bool Proc_eat(int eat_mode)
        {
            int rnd;
            int pattern = 0;



            int ch_id = GetChairId();


            // Example with a row {30, 50, 70, 90, 100}: the draw is bounded by 100, and a draw of
            // 45 first falls below 50, so pattern is 1. A draw not below any entry leaves pattern
            // equal to the row length; no gesture is queued, but the eat command still is.
            rnd = GameUtil.Random(EAT_PARAM[eat_mode][(EAT_PARAM[eat_mode].Length - 1)]);
            pattern = 0;
            for (; pattern < EAT_PARAM[eat_mode].Length; pattern++)
            {
                if (rnd < EAT_PARAM[eat_mode][pattern])
                {
                    break;
                }
            }
            // Patterns 0 and 1 turn to facing 3 or 1 for at least 8 frames. Afterward chair 0
            // turns back to facing 2, and every other chair to facing 0.
            if (pattern == 0)
            {
                AddCommandChangeDirect(3);
                AddCommandWait(GameUtil.Random(4 * 2) + 4 * 2);
                if (ch_id == 0)
                {
                    AddCommandChangeDirect(2);
                }
                else
                {
                    AddCommandChangeDirect(0);
                }
            }
            else if (pattern == 1)
            {
                AddCommandChangeDirect(1);
                AddCommandWait(GameUtil.Random(4 * 2) + 4 * 2);
                if (ch_id == 0)
                {
                    AddCommandChangeDirect(2);
                }
                else
                {
                    AddCommandChangeDirect(0);
                }
            }
            else if (pattern == 2)
            {
                // Patterns 2 to 4 play pose 1 (chair 0) or pose 2 (chair 1), passing no second
                // argument, 1, or 2. The pose is held at least 25 frames.
                if (ch_id == 0)
                {
                    AddCommandChangeSeb(1);
                }
                else if (ch_id == 1)
                {
                    AddCommandChangeSeb(2);
                }
                AddCommandWait(GameUtil.Random(2 * 15) + 25);
                if (ch_id == 0)
                {
                    // The return pose is chosen with a plain else, so a chair id other than 0 or 1
                    // skips the action pose yet still ends in pose 6.
                    AddCommandChangeSeb(3);
                }
                else
                {
                    AddCommandChangeSeb(6);
                }
            }
            else if (pattern == 3)
            {
                if (ch_id == 0)
                {
                    AddCommandChangeSeb(1, 1);
                }
                else if (ch_id == 1)
                {
                    AddCommandChangeSeb(2, 1);
                }
                AddCommandWait(GameUtil.Random(2 * 15) + 25);
                if (ch_id == 0)
                {
                    AddCommandChangeSeb(3);
                }
                else
                {
                    AddCommandChangeSeb(6);
                }
            }
            else if (pattern == 4)
            {
                if (ch_id == 0)
                {
                    AddCommandChangeSeb(1, 2);
                }
                else if (ch_id == 1)
                {
                    AddCommandChangeSeb(2, 2);
                }
                AddCommandWait(GameUtil.Random(2 * 15) + 25);
                if (ch_id == 0)
                {
                    AddCommandChangeSeb(3);
                }
                else
                {
                    AddCommandChangeSeb(6);
                }
            }
            // Queued on every path with argument 1, whatever eat_mode was passed in.
            AddCommandEat(1);



            return true;
        }


        /// <summary>
        /// Queues an idle routine for a seated guest. It starts with a wait drawn between
        /// IDLE_COMMON_WAIT[idle_mode][0] and [1]: a row {20, 50} gives Random(30) + 20. Then it
        /// queues one gesture picked from IDLE_PARAM[idle_mode], and finally another idle command
        /// with the same mode. It always returns true.
        /// </summary>
        public bool Proc_idle(int idle_mode)
        {
            //----邪魔しない待ち-------
            AddCommandWait(GameUtil.Random(IDLE_COMMON_WAIT[idle_mode][1] - IDLE_COMMON_WAIT[idle_mode][0])
                  + IDLE_COMMON_WAIT[idle_mode][0]);



            int rnd;
            int pattern = 0;

            int ch_id = GetChairId();


            // Same cumulative pick as Proc_eat. A draw above every entry leaves pattern at the row
            // length, and pattern 4 queues nothing; either way only the waits and the trailing
            // idle command are added.
            rnd = GameUtil.Random(IDLE_PARAM[idle_mode][IDLE_PARAM[idle_mode].Length - 1]);
            pattern = 0;
            for (; pattern < IDLE_PARAM[idle_mode].Length; pattern++)
            {
                if (rnd < IDLE_PARAM[idle_mode][pattern])
                {
                    break;
                }
            }
            if (pattern == 0)
            {
                AddCommandChangeDirect(3);
                // The glance lasts at least 12 frames (3*2 + 6) plus a random part bounded by 10.
                AddCommandWait(GameUtil.Random(5 * 2) + 3 * 2 + 6);
                if (ch_id == 0)
                {
                    AddCommandChangeDirect(2);
                }
                else
                {
                    AddCommandChangeDirect(0);
                }
            }
            else if (pattern == 1)
            {
                AddCommandChangeDirect(1);
                AddCommandWait(GameUtil.Random(5 * 2) + 3 * 2 + 6);
                if (ch_id == 0)
                {
                    AddCommandChangeDirect(2);
                }
                else
                {
                    AddCommandChangeDirect(0);
                }
            }
            else if (pattern == 2)
            {
                // Shorter menu look than in Proc_ready: at least 50 frames, with FLG_MENUOPEN
                // raised for exactly that span. Any chair other than 0 uses pose 7.
                if (ch_id == 0)
                {
                    AddCommandChangeSeb(4);
                }
                else
                {
                    AddCommandChangeSeb(7);
                }
                AddCommandFlagOn(FLG_MENUOPEN);
                AddCommandWait(GameUtil.Random(35) + 50);
                AddCommandFlagOff(FLG_MENUOPEN);
                if (ch_id == 0)
                {
                    AddCommandChangeSeb(3);
                }
                else
                {
                    AddCommandChangeSeb(6);
                }
            }
            else if (pattern == 3)
            {
                if (ch_id == 0)
                {
                    // Pose 5 (chair 0) or 8 (others) is held at least 10 frames before the seated
                    // pose 3 or 6 returns.
                    AddCommandChangeSeb(5);
                }
                else
                {
                    AddCommandChangeSeb(8);
                }
                AddCommandWait(GameUtil.Random(10 * 2) + 10);
                if (ch_id == 0)
                {
                    AddCommandChangeSeb(3);
                }
                else
                {
                    AddCommandChangeSeb(6);
                }
            }
            else if (pattern == 4)
            {

            }
            // Re-queues idle with the same mode, so the same weighting table is used again next
            // round.
            AddCommandIdle(idle_mode);



            return true;
        }

        /// <summary>
        /// Mode 0 grants experience, clears flags 1792 and waits 5 before the pick. Other modes
        /// wait 50 plus a random extra instead. The closing command always passes
        /// mode 1, so these mode 0 steps run only when a caller passes 0 directly.
        /// </summary>
        public bool Proc_idleClerk(int idle_mode)
        {
            // Remembered in clerk_idleMode before any branching, so it reflects the mode of the
            // latest call.
            clerk_idleMode = idle_mode;
            if (idle_mode == 0)
            {
                PlayerData.GetInstance().GetExp(this, 0);
            }

            if (idle_mode == 0)
            {
                AddCommandFlagOff(1792);
                AddCommandWaitStop(5);
            }
            else
            {
                AddCommandWaitStop(GameUtil.Random(4 * 10) + 50);
            }
            int rnd;
            int pattern = 0;

            // Same cumulative pick as the guest routines, over IDLE_PARAM_CLERK[idle_mode].
            rnd = GameUtil.Random(IDLE_PARAM_CLERK[idle_mode][IDLE_PARAM_CLERK[idle_mode].Length - 1]);
            pattern = 0;
            for (; pattern < IDLE_PARAM_CLERK[idle_mode].Length; pattern++)
            {
                if (rnd < IDLE_PARAM_CLERK[idle_mode][pattern])
                {
                    break;
                }
            }
            if (pattern == 0)
            {
                // Pattern 0 simply stands still for at least 40 more frames.
                AddCommandWaitStop(GameUtil.Random(3 * 10) + 40);
            }
            else if (pattern == 1)
            {
                int rate_cnt = 0;
                Map mapo = apdat_.GetMaps()[map_id];
                Vector mn_store = mapo.GetMoveNodeInStore();
                bool check = false;
                // Walks the in-store nodes in order. Each node is skipped with probability
                // CLERK_IDLE_DISPERSE out of HFMEM_RATE, which spreads clerks across nodes instead
                // of always choosing the first one. The first node that is kept and routable gets
                // the route.
                for (int i = 0; i < mn_store.Size(); i++)
                {
                    if (GameUtil.Random(HFMEM_RATE) < CLERK_IDLE_DISPERSE)
                    {
                        continue;
                    }
                    rate_cnt++;
                    MoveNode mn2 = (MoveNode)mn_store.ElementAt(i);
                    // Only a successful SetRouteStart is followed by SetRouteEnd. If every node is
                    // skipped or unroutable, no movement is queued and the trailing idle command
                    // still follows.
                    check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_MOVE);

                    if (!check)
                    {
                        continue;
                    }
                    // Mode 0 closes the route with argument 0, every other mode with 1.
                    if (idle_mode == 0)
                    {
                        apdat_.hm.SetRouteEnd(mapo, this, 0);
                    }
                    else
                    {
                        apdat_.hm.SetRouteEnd(mapo, this, 1);
                    }
                    break;
                }
            }
            else if (pattern == 2)
            {
                bool check = false;
                MoveNode mn = moveNode_p1;
                // Picks the first neighbour of the current node moveNode_p1 that has normal
                // property and whose edge parameter at index 0 is LINE_MOVE. The lists edges_to
                // and edges_toParam are read with the same index, so they must stay aligned.
                for (int i = 0; i < mn.edges_to.Size(); i++)
                {
                    MoveNode mn_to = (MoveNode)mn.edges_to.ElementAt(i);
                    if (mn_to.data[MoveNode.INFO_PROPERTY] != MoveNode.PROPERTY_NORMAL)
                    {
                        continue;
                    }
                    int[] mn_param = ((int[])mn.edges_toParam.ElementAt(i));
                    if (mn_param[0] != MoveNode.LINE_MOVE)
                    {
                        continue;
                    }
                    check = true;
                    AddCommandMoveOnSpeed(mn_to.data[MoveNode.INFO_ID], 1);
                    break;
                }
                // With no usable neighbour the method returns false before AddCommandIdleClerk, so
                // no further clerk idle is queued by this call.
                if (!check)
                {
                    return false;
                }
            }
            else if (pattern == 3)
            {
                // Pose 11 for at least 40 frames, then back to pose 0.
                AddCommandChangeSeb(11);
                AddCommandWait(GameUtil.Random(3 * 10) + 40);
                AddCommandChangeSeb(0);
            }
            AddCommandIdleClerk(1);
            return true;
        }


        /// <summary>
        /// Kitchen staff idle routine. It stores the mode, grants experience through GetExp with
        /// argument 0, waits at least 10 frames, and then picks one of eight patterns from
        /// IDLE_PARAM_KITCHEN[idle_mode]. Patterns 1 to 7 route the worker to the first reachable
        /// kitchen node carrying a specific option bit; patterns 3 to 7 then play a work animation
        /// at that spot. It always returns true and re-queues itself with the same mode.
        /// </summary>
        public bool Proc_idleKitchen(int idle_mode)
        {
            clerk_idleMode = idle_mode;
            // Experience is granted on every call, before the pattern is chosen, unlike the clerk
            // routine where this happens only in mode 0.
            PlayerData.GetInstance().GetExp(this, 0);
            AddCommandWait(GameUtil.Random(2 * 5) + 10);
            int rnd;
            int pattern = 0;

            rnd = GameUtil.Random(IDLE_PARAM_KITCHEN[idle_mode][IDLE_PARAM_KITCHEN[idle_mode].Length - 1]);
            pattern = 0;
            for (; pattern < IDLE_PARAM_KITCHEN[idle_mode].Length; pattern++)
            {
                if (rnd < IDLE_PARAM_KITCHEN[idle_mode][pattern])
                {
                    break;
                }
            }
            // Pattern 0 just waits at least 20 more frames.
            if (pattern == 0)
            {
                AddCommandWait(GameUtil.Random(3 * 10) + 20);
            }
            else if (pattern == 1)
            {
                Map mapo = apdat_.GetMaps()[map_id];
                // Each pattern fetches the kitchen nodes anew, passing true as in the other
                // lookups of this file, and skips nodes lacking the pattern's option bit.
                Vector mv = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, true);
                bool check = false;
                if (mv.Size() == 0)
                {
                    check = false;
                }

                for (int i = 0; i < mv.Size(); i++)
                {
                    MoveNode mn2 = (MoveNode)mv.ElementAt(i);

                    if (!BitUtil.Check(mn2.option, MoveNode.OPT_CK_MOVE1))
                    {
                        continue;
                    }

                    // The first node that both has the bit and accepts SetRouteStart is closed
                    // with SetRouteEnd(…, 1) and ends the search. When none qualify, check stays
                    // false.
                    check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_MOVE);
                    if (!check)
                    {
                        continue;
                    } apdat_.hm.SetRouteEnd(mapo, this, 1);
                    break;
                }//for

            }
            else if (pattern == 2)
            {
                // Pattern 2 is the same route-only search, but it requires OPT_CK_MOVE2.
                Map mapo = apdat_.GetMaps()[map_id];
                Vector mv = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, true);
                bool check = false;
                if (mv.Size() == 0)
                {
                    check = false;
                }

                for (int i = 0; i < mv.Size(); i++)
                {
                    MoveNode mn2 = (MoveNode)mv.ElementAt(i);

                    if (!BitUtil.Check(mn2.option, MoveNode.OPT_CK_MOVE2))
                    {
                        continue;
                    }

                    check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_MOVE);
                    if (!check)
                    {
                        continue;
                    } apdat_.hm.SetRouteEnd(mapo, this, 1);
                    break;
                }//for
            }

            else if (pattern == 3)
            {
                Map mapo = apdat_.GetMaps()[map_id];
                Vector mv = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, true);
                bool check = false;
                if (mv.Size() == 0)
                {
                    check = false;
                }

                for (int i = 0; i < mv.Size(); i++)
                {
                    MoveNode mn2 = (MoveNode)mv.ElementAt(i);

                    if (!BitUtil.Check(mn2.option, MoveNode.OPT_CK_ANIME_FRYPAN))
                    {
                        continue;
                    }

                    check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_MOVE);
                    if (!check)
                    {
                        continue;
                    } apdat_.hm.SetRouteEnd(mapo, this, 1);
                    break;
                }//for
                // The animation is queued only when a route was found. Otherwise the pattern adds
                // nothing, and only the trailing kitchen idle remains.
                if (check)
                {
                    // The argument of AddCommandMoveKitAnimePos pairs with the pose variant passed
                    // as the second argument of ChangeSeb(15, n): 0 with 3, 1 with 4, 2 with 5, 3
                    // with 6 in patterns 3 to 6.
                    AddCommandMoveKitAnimePos(0);
                    AddCommandChangeSeb(15, 3);
                    // The animation runs at least 120 frames (60 * 2) plus a random part bounded
                    // by 60.
                    AddCommandWait(60 * 2 + GameUtil.Random(60 * 1));
                    AddCommandChangeSeb(0);
                }
            }
            else if (pattern == 4)
            {
                Map mapo = apdat_.GetMaps()[map_id];
                Vector mv = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, true);
                bool check = false;
                if (mv.Size() == 0)
                {
                    check = false;
                }

                for (int i = 0; i < mv.Size(); i++)
                {
                    MoveNode mn2 = (MoveNode)mv.ElementAt(i);

                    if (!BitUtil.Check(mn2.option, MoveNode.OPT_CK_ANIME_PAN))
                    {
                        continue;
                    }

                    check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_MOVE);
                    if (!check)
                    {
                        continue;
                    } apdat_.hm.SetRouteEnd(mapo, this, 1);
                    break;
                }//for
                if (check)
                {
                    AddCommandMoveKitAnimePos(1);
                    AddCommandChangeSeb(15, 4);
                    AddCommandWait(60 * 2 + GameUtil.Random(60 * 1));
                    // Only the pan pattern resets kitchen animation parameter slot 1 to 0 before
                    // leaving the pose.
                    AddCommandKitAnimeSetParam(1, 0);
                    AddCommandChangeSeb(0);
                }
            }
            else if (pattern == 5)
            {
                Map mapo = apdat_.GetMaps()[map_id];
                Vector mv = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, true);
                bool check = false;
                if (mv.Size() == 0)
                {
                    check = false;
                }

                for (int i = 0; i < mv.Size(); i++)
                {
                    MoveNode mn2 = (MoveNode)mv.ElementAt(i);

                    if (!BitUtil.Check(mn2.option, MoveNode.OPT_CK_ANIME_WATER))
                    {
                        continue;
                    }

                    check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_MOVE);
                    if (!check)
                    {
                        continue;
                    } apdat_.hm.SetRouteEnd(mapo, this, 1);
                    break;
                }//for
                if (check)
                {
                    AddCommandMoveKitAnimePos(2);
                    AddCommandChangeSeb(15, 5);
                    AddCommandWait(60 * 2 + GameUtil.Random(60 * 1));
                    AddCommandChangeSeb(0);
                }
            }
            else if (pattern == 6)
            {
                Map mapo = apdat_.GetMaps()[map_id];
                Vector mv = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, true);
                bool check = false;
                if (mv.Size() == 0)
                {
                    check = false;
                }

                for (int i = 0; i < mv.Size(); i++)
                {
                    MoveNode mn2 = (MoveNode)mv.ElementAt(i);

                    if (!BitUtil.Check(mn2.option, MoveNode.OPT_CK_ANIME_VEGETABLE))
                    {
                        continue;
                    }

                    check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_MOVE);
                    if (!check)
                    {
                        continue;
                    } apdat_.hm.SetRouteEnd(mapo, this, 1);
                    break;
                }//for
                if (check)
                {
                    AddCommandMoveKitAnimePos(3);
                    AddCommandChangeSeb(15, 6);
                    AddCommandWait(60 * 2 + GameUtil.Random(60 * 1));
                    AddCommandChangeSeb(0);
                }
            }
            else if (pattern == 7)
            {
                Map mapo = apdat_.GetMaps()[map_id];
                Vector mv = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, true);
                bool check = false;
                if (mv.Size() == 0)
                {
                    check = false;
                }

                for (int i = 0; i < mv.Size(); i++)
                {
                    MoveNode mn2 = (MoveNode)mv.ElementAt(i);

                    if (!BitUtil.Check(mn2.option, MoveNode.OPT_CK_ANIME_PACK))
                    {
                        continue;
                    }

                    check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_MOVE);
                    if (!check)
                    {
                        continue;
                    } apdat_.hm.SetRouteEnd(mapo, this, 1);
                    break;
                }//for
                if (check)
                {
                    AddCommandMoveKitAnimePos(4);
                    // Pattern 7 uses pose 16 variant 7 with position 4, and writes slot 4 twice
                    // (3, then 2) before choosing a start frame.
                    AddCommandChangeSeb(16, 7);

                    AddCommandKitAnimeSetParam(4, 3);
                    AddCommandKitAnimeSetParam(4, 2);
                    for (int i = 0, l = 1; i < l; i++)
                    {
                        // Chooses the start frame by comparing a draw bounded by HFMEM_RATE
                        // against 60, 90 and 95. A draw of 70 gives frame 100, and a draw of 96
                        // gives frame 300.
                        int rnd_frame = GameUtil.Random(HFMEM_RATE);
                        if (rnd_frame < 60)
                        {
                            AddCommandSetFrame(0);
                        }
                        else if (rnd_frame < 90)
                        {
                            AddCommandSetFrame( 100 );
                        }

                        else if (rnd_frame < 95)
                        {
                            AddCommandSetFrame( 200 );
                        }
                        else
                        {
                            AddCommandSetFrame( 300 );
                        }
                        // Four rounds of a 20-frame wait followed by setting slot 4 to 0, so the
                        // sequence lasts 80 frames after the start frame is set.
                        for (int k = 0; k < 4; k++)
                        {
                            AddCommandWait(20);
                            AddCommandKitAnimeSetParam(4, 0);
                        }//for
                    }//for
                    AddCommandChangeSeb(0);
                }
            }
            AddCommandIdleKitchen(idle_mode);
            return true;
        }



        /// <summary>
        /// Idle routine for the kitchen-study mode. It resets pd.study_studyRank to -1 and picks a
        /// pattern from IDLE_PARAM_KITSTUDY[idle_mode]. It may register a speech bubble on
        /// PlayerData.kitchen_clerk and queues turning, pan practice, or a walk along x. It always
        /// returns true and re-queues itself with the same mode.
        /// </summary>
        public bool Proc_idleKitStudy(int idle_mode)
        {

            PlayerData pd = PlayerData.GetInstance();
            // Reset on every call, so the rank stays -1 unless this call takes the pan branch
            // below.
            pd.study_studyRank = -1;
            int rnd;
            int pattern = 0;

            rnd = GameUtil.Random(IDLE_PARAM_KITSTUDY[idle_mode][IDLE_PARAM_KITSTUDY[idle_mode].Length - 1]);
            pattern = 0;
            for (; pattern < IDLE_PARAM_KITSTUDY[idle_mode].Length; pattern++)
            {
                if (rnd < IDLE_PARAM_KITSTUDY[idle_mode][pattern])
                {
                    break;
                }
            }
            // Pattern 3 is listed here, so a drawn 3 can register the HFMEM_STUDY_MOVE bubble now
            // and another bubble after the reroll below.
            if (pattern == 0 || pattern == 1 || pattern == 3)
            {

                // The bubble appears with chance ef_fukiRate[HFMEM_STUDY_MOVE] out of
                // EF_FUKIRATE_MAX; the message index is drawn uniformly from that kind's messages.
                if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_STUDY_MOVE])
                {
                    PlayerData.kitchen_clerk.Proc_registStudyFukidashi(0, HFMEM_STUDY_MOVE, GameUtil.Random(ef_fukiMessage[HFMEM_STUDY_MOVE].Length));
                }
            }

            if (pattern == 0)
            {
                // FLG_ANIME is off only while the facing changes and the wait runs, then raised
                // again.
                AddCommandFlagOff(FLG_ANIME);
                AddCommandChangeDirect(2);
                AddCommandWait(GameUtil.Random(2 * 4) + 4);
                AddCommandFlagOn(FLG_ANIME);
            }
            else if (pattern == 1)
            {
                AddCommandFlagOff(FLG_ANIME);
                AddCommandChangeDirect(1);
                AddCommandWait(GameUtil.Random(2 * 4) + 4);
                AddCommandFlagOn(FLG_ANIME);

            }
            else if (pattern == 2 || pattern == 3 || pattern == 4)
            {

                // Patterns 2, 3 and 4 are merged and then re-chosen from the selected clerk's
                // disp_v[3] value, so the table only fixes how often the pan branch runs.
                int study_power = PlayerData.menuDev_selectClerk.disp_v[3];

                // RateConvert maps study_power, over the range 0 to HFMEM_RATE, onto an offset
                // between the endpoints 50 and 20.
                int offset = GameUtil.RateConvert(study_power, 0, HFMEM_RATE, 50, 20, true);
                int rnd_rank = GameUtil.Random(HFMEM_RATE);

                // Example with offset 40: draws 0 to 39 give pattern 2, draws 40 to 69 give
                // pattern 3, and higher draws give pattern 4.
                if (rnd_rank < offset)
                {
                    pattern = 2;
                }
                else if (rnd_rank < offset + 30)
                {
                    pattern = 3;
                }
                else
                {
                    pattern = 4;
                }

                if (pattern == 2)
                {
                    if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_STUDY_MOVE])
                    {
                        PlayerData.kitchen_clerk.Proc_registStudyFukidashi(0, HFMEM_STUDY_MOVE, GameUtil.Random(ef_fukiMessage[HFMEM_STUDY_MOVE].Length));
                    }

                }
                else if (pattern == 3)
                {
                    if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_STUDY_ST1])
                    {
                        PlayerData.kitchen_clerk.Proc_registStudyFukidashi(0, HFMEM_STUDY_ST1, GameUtil.Random(ef_fukiMessage[HFMEM_STUDY_ST1].Length));
                    }
                }
                else if (pattern == 4)
                {
                    if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_STUDY_ST2])
                    {
                        PlayerData.kitchen_clerk.Proc_registStudyFukidashi(0, HFMEM_STUDY_ST2, GameUtil.Random(ef_fukiMessage[HFMEM_STUDY_ST2].Length));
                    }
                }

                // Patterns 2, 3 and 4 map to ranks 0, 1 and 2.
                pd.study_studyRank = pattern - 2;

                // The frying-pan flag brackets the whole pan pose and is cleared only after
                // returning to pose 0. FLG_ANIME is dropped around the pose change.
                AddCommandFlagOn(FLG_KITSTUDY_FRYPAN);
                AddCommandFlagOff(FLG_ANIME);
                AddCommandChangeSeb(17);
                AddCommandFlagOn(FLG_ANIME);
                // The pan pose is held at least 22 frames.
                AddCommandWait(GameUtil.Random(2 * 11) + 2 * 11);
                AddCommandChangeSeb(0);
                AddCommandFlagOff(FLG_KITSTUDY_FRYPAN);
            }
            else if (pattern == 5)
            {
                AddCommandChangeSeb(0);
                int mx;
                // Picks one of five fixed x targets. The direction and sign of the speed follow
                // the current x, and at exactly the target x neither is changed, leaving vx
                // positive.
                int rnd_x = GameUtil.Random(5);
                if (rnd_x == 0)
                {
                    mx = 31000;
                }
                else if (rnd_x == 1)
                {
                    mx = 44000;
                }
                else if (rnd_x == 2)
                {
                    mx = 56000;
                }
                else if (rnd_x == 3)
                {
                    mx = 66000;
                }
                else
                {
                    mx = 81000;
                }
                int vx = KITSTUDY_VX;
                if (pos.x_ < mx)
                {
                    AddCommandChangeDirect(1);
                }
                else if (pos.x_ > mx)
                {
                    vx *= -1;
                    AddCommandChangeDirect(2);
                }
                // One move command carries both the target and the signed speed KITSTUDY_VX.
                AddCommandMGMoveX(mx, vx);

                // Only the last target, 81000, forces facing 2 after arriving.
                if (rnd_x == 4)
                {
                    AddCommandChangeDirect(2);
                }
                // FLG_ANIME is left off here until a later command raises it again.
                AddCommandFlagOff(FLG_ANIME);
            }
            // Queued after every pattern, including a draw that matched no entry.
            AddCommandIdleKitStudy(idle_mode);



            return true;
        }



        /// <summary>
        /// Sends a guest and its whole group out. FLG_ANIME is set on each flag and each is removed
        /// from the entrance and register queues before any move is queued.
        /// </summary>
        public void Proc_return()
        {


            Map mapo = apdat_.GetMaps()[map_id];
            flag_ = BitUtil.On(flag_, FLG_ANIME);
            mapo.ps_entrance.RemoveElement(this);
            mapo.ps_regi.RemoveElement(this);
            if (group != null)
            {
                for (int i = 0; i < group.sub.Length; i++)
                {
                    group.sub[i].flag_ = BitUtil.On(group.sub[i].flag_, FLG_ANIME);
                    mapo.ps_entrance.RemoveElement(group.sub[i]);
                    mapo.ps_regi.RemoveElement(group.sub[i]);
                }//for
            }
            int node_id = 0;
            // Both moveNode_p1 and moveNode_p2 are dereferenced without null checks, so both must
            // be set. If either current node is itself an appear node, the guest walks straight to
            // it, trying p1 first.
            if (moveNode_p1.data[MoveNode.INFO_PROPERTY] == MoveNode.PROPERTY_LINENODE_APPEAR)
            {
                node_id = 1;
            }
            else if (moveNode_p2.data[MoveNode.INFO_PROPERTY] == MoveNode.PROPERTY_LINENODE_APPEAR)
            {
                node_id = 2;
            }
            if (node_id != 0)
            {
                MoveNode mn = null;
                if (node_id == 1)
                {
                    mn = this.moveNode_p1;
                }
                if (node_id == 2)
                {
                    mn = this.moveNode_p2;
                }
                AddCommandMove(mn.data[MoveNode.INFO_ID]);
                AddCommandStoreOut( );
            }
            else
            {
                // Otherwise it searches the appear nodes, skipping those with ln_older 1. It takes
                // the first one for which SetRouteStart with LINE_RETURN succeeds. If none
                // succeeds, nothing is queued beyond the flag and queue changes above.
                Vector mn_appear = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_LINENODE_APPEAR, true);
                MoveNode mn2 = null;
                for (int j = 0; j < mn_appear.Size(); j++)
                {
                    mn2 = (MoveNode)mn_appear.ElementAt(j);
                    if (mn2.ln_older == 1)
                    {
                        continue;
                    }

                    // Store-out is queued only after the route is closed, so the guest leaves once
                    // the walk commands run.
                    bool check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_RETURN);

                    if (!check)
                    {
                        continue;
                    } apdat_.hm.SetRouteEnd(mapo, this);
                    AddCommandStoreOut( );
                    break;
                }//for
            }//else

        }

        /// <summary>
        /// Same as Proc_return, with two differences. A missing moveNode_p1 or moveNode_p2 is only
        /// logged and skipped. And the fallback search always commits to the first appear node
        /// without ln_older 1.
        /// </summary>
        public void Proc_forceReturn()
        {


            Map mapo = apdat_.GetMaps()[map_id];
            flag_ = BitUtil.On(flag_, FLG_ANIME);
            mapo.ps_entrance.RemoveElement(this);
            mapo.ps_regi.RemoveElement(this);
            if (group != null)
            {
                for (int i = 0; i < group.sub.Length; i++)
                {
                    group.sub[i].flag_ = BitUtil.On(group.sub[i].flag_, FLG_ANIME);
                    mapo.ps_entrance.RemoveElement(group.sub[i]);
                    mapo.ps_regi.RemoveElement(group.sub[i]);
                }//for
            }
            int node_id = 0;
            if (moveNode_p1 == null)
            {
                Log.Info("■Human.java proc_forceReturn() moveNode_p1==null", null);
            }

            if (moveNode_p2 == null)
            {
                Log.Info("■Human.java proc_forceReturn() moveNode_p2==null", null);
            }

            // The null checks let this run on a Human whose current nodes are unset, falling
            // through to the appear-node search.
            if (moveNode_p1 != null && moveNode_p1.data[MoveNode.INFO_PROPERTY] == MoveNode.PROPERTY_LINENODE_APPEAR)
            {
                node_id = 1;
            }
            else if (moveNode_p2 != null && moveNode_p2.data[MoveNode.INFO_PROPERTY] == MoveNode.PROPERTY_LINENODE_APPEAR)
            {
                node_id = 2;
            }
            if (node_id != 0)
            {
                MoveNode mn = null;
                if (node_id == 1)
                {
                    mn = this.moveNode_p1;
                }
                if (node_id == 2)
                {
                    mn = this.moveNode_p2;
                }
                AddCommandMove(mn.data[MoveNode.INFO_ID]);
                AddCommandStoreOut( );
            }
            else
            {
                Vector mn_appear = mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_LINENODE_APPEAR, true);
                MoveNode mn2 = null;
                for (int j = 0; j < mn_appear.Size(); j++)
                {
                    mn2 = (MoveNode)mn_appear.ElementAt(j);
                    if (mn2.ln_older == 1)
                    {
                        continue;
                    }

                    // If no route can be built to that node, a direct move to it is queued
                    // instead, so at least one store-out is queued whenever such a node exists.
                    bool check = apdat_.hm.SetRouteStart(mapo, this, mn2, MoveNode.LINE_RETURN);

                    if (!check)
                    {
                        //通路が確保できない店外ノードの場合
                        AddCommandMove(mn2.data[MoveNode.INFO_ID]);
                        AddCommandStoreOut( );
                    }
                    else
                    {
                        apdat_.hm.SetRouteEnd(mapo, this);
                        AddCommandStoreOut( );
                    }
                    // The loop stops after the first node whose ln_older is not 1, whether or not
                    // routing succeeded.
                    break;
                }//for
            }//else

        }

        /// <summary>
        /// Applies only to guests (job 0) holding a table, and states 10, 8 and 9 are left alone.
        /// The guest is sent away when the table's furniture set is gone, the store has flag bit 8
        /// or 4 set, or every menu slot is MENU_NONE. An empty menu_set also counts as no menu.
        /// </summary>
        public void Proc_chForceReturn()
        {

            if (use_tableSetMath == null)
            {
                return;
            }

            if (job != JOB_CUSTOMER)
            {
                return;
            }
            if (state == STATE_REST_FORCERETURN
               || state == STATE_REST_REGI
               || state == STATE_REST_RETURN)
            {
                return;
            }

            // Each later check runs only while force_ret is still false, so the first reason found
            // decides the outcome, and no store is examined when the furniture set is already
            // gone.
            bool force_ret = false;
            if (use_tableSetMath.furniture_set == null)
            {
                force_ret = true;
            }
            PlayerData pd = PlayerData.GetInstance();

            // With no current store for this map, both store checks are skipped and only the
            // furniture test can force a return.
            if (!force_ret && pd.now_store[map_id] != null)
            {
                if (BitUtil.Check(pd.now_store[map_id].flag_, 8)
                       || BitUtil.Check(pd.now_store[map_id].flag_, 4))
                {
                    force_ret = true;
                }
            }
            if (!force_ret && pd.now_store[map_id] != null)
            {
                bool exist = false;

                // One menu slot other than MENU_NONE is enough to keep the guest.
                for (int i = 0; i < pd.now_store[map_id].menu_set.Length; i++)
                {

                    if (pd.now_store[map_id].menu_set[i] != Store.MENU_NONE)
                    {
                        exist = true;
                        break;
                    }
                }//for
                if (!exist)
                {
                    force_ret = true;
                }
            }
            if (force_ret)
            {
                SetForceReturn();
            }
        }//Proc_chForceReturn

        /// <summary>
        /// Cancels whatever a Human is doing. Guests head to STATE_REST_FORCERETURN, and everyone
        /// else goes to STATE_REST_C_IDLE. seb is reset to 0 directly and ChangeSeb(0) is queued
        /// after the script is cleared, so the pose is 0 both at once and when the new script runs.
        /// </summary>
        public void SetForceReturn()
        {
            if (job == JOB_CUSTOMER)
            {
                if ( this.group != null)
                {
                    // In a group only the leader acts, and it resets every member too. A call on a
                    // non-leader member does nothing.
                    if ( this.group.leader.id==id )
                    {
                        seb = 0;
                        ClearScript();
                        // The leader's bubble is rolled with chance ef_fukiRate[HFMEM_FORCERETURN]
                        // out of EF_FUKIRATE_MAX, and each member rolls separately below.
                        if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_FORCERETURN])
                        {
                            AddCommandFukidashi(0, HFMEM_FORCERETURN, GameUtil.Random(ef_fukiMessage[HFMEM_FORCERETURN].Length));
                        }

                        AddCommandChangeSeb(0);
                        AddCommandChangeState(STATE_REST_FORCERETURN);
                        for (int i = 0; i < group.sub.Length; i++)
                        {
                            group.sub[i].seb = 0;
                            group.sub[i].ClearScript();
                            if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_FORCERETURN])
                            {
                                group.sub[i].AddCommandFukidashi(0, HFMEM_FORCERETURN, GameUtil.Random(ef_fukiMessage[HFMEM_FORCERETURN].Length));
                            }
                            group.sub[i].AddCommandChangeSeb(0);
                            // Members get STATE_REST_SUB_WALK_STOREIN rather than the leader's
                            // force-return state.
                            group.sub[i].AddCommandChangeState(STATE_REST_SUB_WALK_STOREIN);
                        }//for
                    }

                }
                else
                {
                    // A guest without a group gets the same sequence as a group leader, minus the
                    // member loop.
                    seb = 0;
                    ClearScript();
                    if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_FORCERETURN])
                    {
                        AddCommandFukidashi(0, HFMEM_FORCERETURN, GameUtil.Random(ef_fukiMessage[HFMEM_FORCERETURN].Length));
                    }

                    AddCommandChangeSeb(0);
                    AddCommandChangeState(STATE_REST_FORCERETURN);
                }
            }
            else
            {
                // Non-guests get no speech bubble; they only have their script cleared and return
                // to pose 0 and the idle state.
                ClearScript();
                AddCommandChangeSeb(0);
                AddCommandChangeState(STATE_REST_C_IDLE);
            }
        }//SetForceReturn
    }
}
