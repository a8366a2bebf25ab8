/*
 * Turns a Human's newly entered state into queued script commands, or into immediate changes,
 * through one large branch on `state` in ProcNextStateInit. It covers three kinds of actor.
 * Customer states also copy the leader's commands to every `group.sub` member. Clerk states serve
 * the table index at the head of `clerk_targetSmIndex` and check that table's `state` number
 * before acting. Kitchen states walk the cook between kitchen nodes. Routes are always built as a
 * `SetRouteStart` call followed by `SetRouteEnd`, and queued state changes are what make the next
 * call to this method happen. The smaller helpers cover the empty-target fallback, facing
 * direction from a move delta, and store evaluation bookkeeping.
 */
namespace game
{
	using kairo.unity.util;
	using java.lang;
	using java.util;
	
	public partial class Human
	{
		/// <summary>
		/// Returns false in only one case: STATE_REST_OLDER_YET with no table set. Every other path
		/// returns true, including early exits. Most work is appended to the script queue, so the
		/// order of AddCommand calls is the order in which things happen later.
		/// </summary>
		public bool ProcNextStateInit()
		{
			// The map of this human's store; every routing branch below resolves nodes and table
			// math against it.
			Map map = apdat_.GetMaps()[map_id];
			if (state == STATE_REST_START)
				AddCommandChangeSeb(SEB_H_WALK);
			else if (state == STATE_REST_ENTRANCE || state == STATE_REST_MOVE_SEAT)
			{
			}
			else if (state == STATE_REST_OLDER_YET)
			{
				// Leaves before any evaluation or idle command is queued, so the customer stays in
				// this state with nothing new to do.
				if (use_tableSetMath == null)
					return false;
				// Only the leader gets this evaluation call; members just mirror the idle.
				data.PlayerData.CustomerGetStoreEva(0, this);
				AddCommandIdle(IDLE_YETOLDER);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
						group.sub[i].AddCommandIdle(IDLE_YETOLDER);
				}
			}
			else if (state == STATE_REST_OLDER)
			{
				// Cleared directly on `flag_`, not through a queued command, so the change takes
				// effect at once.
				flag_ = BitUtil.Off(flag_, FLG_MENUOPEN);
				AddCommandIdle(IDLE_OLDER);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
					{
						Human human = group.sub[i];
						int j = 0;
						// Only the first queued SCR_IDLE command with IDLE_YETOLDER is removed from
						// each member; later ones stay.
						while (j < human.script_.Size())
						{
							int[] array = (int[])human.script_.ElementAt(j);
							if (array[0] == SCR_IDLE && array[1] == IDLE_YETOLDER)
							{
								human.script_.RemoveElementAt(j);
								j--;
								break;
							}
							else
								j++;
						}
						// The member's flag is cleared and IDLE_OLDER is queued only after the
						// removal above, so the stale IDLE_YETOLDER no longer sits ahead of it in
						// that member's script.
						group.sub[i].flag_ = BitUtil.Off(group.sub[i].flag_, FLG_MENUOPEN);
						group.sub[i].AddCommandIdle(IDLE_OLDER);
					}
				}
			}
			else if (state == STATE_REST_WAITCOOK)
			{
				// -1 means no manage plan is attached, and the customer orders from the store's
				// menu set; otherwise a plan guest is handled through events instead.
				if (managePlan_id_ == -1)
				{
					// When no menu can be chosen, the group leaves. The leader goes to
					// STATE_REST_FORCERETURN while each member goes to
					// STATE_REST_SUB_WALK_STOREIN. The early return skips the water, sit and
					// wait-for-dish commands below.
					int menuSet_index = DecideMenu();
					if (menuSet_index == -1)
					{
						ClearScript();
						AddCommandFlagOff(28);
						Proc_registPartChair(this);
						AddCommandChangeSeb(SEB_H_WALK);
						AddCommandChangeState(STATE_REST_FORCERETURN);
						if (group != null)
						{
							for (int i = 0; i < group.sub.Length; i++)
							{
								Human human = group.sub[i];
								human.ClearScript();
								human.AddCommandFlagOff(28);
								human.Proc_registPartChair(human);
								human.AddCommandChangeSeb(SEB_H_WALK);
								human.AddCommandChangeState(STATE_REST_SUB_WALK_STOREIN);
							}
						}
						return true;
					}
					// The count is decided once for the leader and copied to every member. For
					// menu id 5 with olderNum 2, each `older_menu` gets the pair {5, 2}.
					int olderNum = DecideMenuOlderNum(menuSet_index, this);
					// `menuSet_index` picks a slot in the current store's `menu_set`, and that
					// slot's value is the index into `apdat_.menu_`.
					data.Menu menu = apdat_.menu_[p_data.now_store[map_id].menu_set[menuSet_index]];
					older_menu.AddElement(new int[]
					    {
							menu.id_, 
							olderNum
						});
					if (group != null)
					{
						for (int i = 0; i < group.sub.Length; i++)
							group.sub[i].older_menu.AddElement(new int[]
							    {
									menu.id_, 
									olderNum
								});
					}
					// Needs `use_tableSetMath` to be set, since the dish is registered against
					// that table's index.
					apdat_.hm.OlderDish(map_id, use_tableSetMath.index, menu.id_);
					data.PlayerData.CustomerGetStoreEva(1, this);
				}
				else
				{
					// The plan guest path fires events 59 and 60 and pushes form 79 for this store
					// and human; it adds nothing to `older_menu`.
					data.ManagePlan managePlan = apdat_.mplan_[managePlan_id_];
					data.Guest guest = apdat_.guest_[managePlan.taskOpt_obj_];
					form.SubForm subForm = apdat_.ExecEvent(59, null, null);
					subForm.humanCharaIndex_ = guest.id_;
					apdat_.ExecEvent(60, guest.name_, null);
					form.SubForm guestForm = new form.SubForm(79);
					guestForm.nowStore_index = map_id;
					guestForm.human_index = id;
					apdat_.Push(guestForm);
				}
				// Both paths end here. The old script is discarded, then each person sits on their
				// own chair id and waits for a dish.
				ClearScript();
				AddCommandFlagOn(FLG_WATER);
				AddCommandBaseSit(GetChairId());
				AddCommandIdle(IDLE_YETDISH);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
					{
						Human human = group.sub[i];
						human.ClearScript();
						human.AddCommandFlagOn(FLG_WATER);
						human.AddCommandBaseSit(human.GetChairId());
						human.AddCommandIdle(IDLE_YETDISH);
					}
				}
			}
			else if (state == STATE_REST_EATING)
			{
				// Flag 24 is cleared just before the eat start command, for the leader and for
				// each member.
				AddCommandFlagOff(24);
				AddCommandEat(EAT_START);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
					{
						Human human = group.sub[i];
						human.AddCommandFlagOff(24);
						human.AddCommandEat(EAT_START);
					}
				}
			}
			else if (state == STATE_REST_MOVE_REGI)
			{
				// The stand-up animation depends on the chair: chair id 0 uses the front pose, and
				// any other id uses the back pose. Then comes a 10-tick wait, after which the
				// chair is released.
				ClearScript();
				AddCommandFlagOff(28);
				int chairId = GetChairId();
				if (chairId == 0)
					AddCommandChangeSeb(SEB_H_SIT_WAIT1_FRONT);
				else
					AddCommandChangeSeb(SEB_H_SIT_WAIT1_BACK);
				AddCommandWait(10);
				Proc_registPartChair(this);
				AddCommandChangeSeb(SEB_H_WALK);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
					{
						Human human = group.sub[i];
						human.ClearScript();
						human.AddCommandFlagOff(28);
						chairId = human.GetChairId();
						if (chairId == 0)
							human.AddCommandChangeSeb(SEB_H_SIT_WAIT1_FRONT);
						else
							human.AddCommandChangeSeb(SEB_H_SIT_WAIT1_BACK);
						human.AddCommandWait(10);
						human.Proc_registPartChair(human);
						human.AddCommandChangeSeb(SEB_H_WALK);
					}
				}
				// Only a customer with dishes walks to the first PROPERTY_REGI_CUSTOMER node.
				// Without such a node, no route or state change is queued. Members get only the
				// stand-up sequence, never this route.
				if (dish_num > 0)
				{
					Vector regiNodes = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_REGI_CUSTOMER, false);
					if (regiNodes.Size() > 0)
					{
						MoveNode to = (MoveNode)regiNodes.ElementAt(0);
						apdat_.hm.SetRouteStart(map, this, to, MoveNode.LINE_MOVE);
						apdat_.hm.SetRouteEnd(map, this);
						// Queued after the route, so the state advances once the walk has been
						// played through.
						AddCommandChangeNextState();
					}
				}
				else
					AddCommandChangeState(STATE_REST_FORCERETURN);
			}
			else if (state == STATE_REST_REGI)
			{
				// Income is computed once and used for both the floating effect and the money
				// command, so the shown amount and the added amount match.
				data.PlayerData.CustomerGetStoreEva(3, this);
				int olderIncome = GetOlderIncome(this);
				apdat_.AddEffectIncome(map_id, screen_pos[0], screen_pos[1] + main.AppData.EFF_INCOME_DIS_INIY, olderIncome, 4);
				AddCommandChangeDirect(3);
				AddCommandWaitStop(4);
				AddCommandChangeSeb(SEB_H_REGI);
				AddCommandMoney(olderIncome, map_id, -1, 0);
				AddCommandRegi(true);
				// The table's math state is reset to 0 after the register animation.
				AddCommandSetMathChangeState(use_tableSetMath.index, 0);
				AddCommandChangeSeb(SEB_H_WALK);
				AddCommandWaitStop(4);
				AddCommandChangeNextState();
			}
			else if (state == STATE_REST_RETURN)
			{
				// Mask 2076 is cleared at once on the leader and every member before
				// `Proc_return`, unlike the forced return below, which queues the clear for this
				// human only.
				flag_ = BitUtil.Off(flag_, 2076);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
						group.sub[i].flag_ = BitUtil.Off(group.sub[i].flag_, 2076);
				}
				Proc_return();
			}
			else if (state == STATE_REST_FORCERETURN)
			{
				AddCommandFlagOff(2076);
				// Any table still held is cleared before leaving.
				if (use_tableSetMath != null)
					use_tableSetMath.ClearTable(map_id);
				// A plan guest's forced leave counts as a plan failure. Event 67 always fires, but
				// event 184 fires only if it has not run before. The guest state goes to 0, the
				// plan moves to `nextState_fail_`, and BGM 1 plays.
				if (managePlan_id_ != -1)
				{
					form.SubForm subForm = apdat_.ExecEvent(67, null, null);
					data.ManagePlan managePlan = apdat_.mplan_[managePlan_id_];
					subForm.humanCharaIndex_ = managePlan.taskOpt_obj_;
					data.Guest guest = apdat_.guest_[managePlan.taskOpt_obj_];
					if (!apdat_.CheckAlreadyEvent(184))
						apdat_.ExecEvent(184, guest.name_, null);
					data.PlayerData.GetInstance().ChangeGuestState(0);
					managePlan.ChangeState(managePlan.nextState_fail_);
					apdat_.PlayBgm(1);
				}
				Proc_forceReturn();
			}
			else if (state == STATE_REST_SUB_WALK_STOREOUT)
				AddCommandMoveSubStoreOut();
			else if (state == STATE_REST_SUB_WALK_STOREIN)
				AddCommandMoveSubStoreIn();
			else if (state == STATE_REST_C_IDLE)
			{
				// Entering clerk idle drops every pending target table.
				if (clerk_targetSmIndex.Size() > 0)
					clerk_targetSmIndex.RemoveAllElements();
				AddCommandIdleClerk(IDLE_CLERK_CUSTOMER);
			}
			else if (state == STATE_REST_C_GET_OLDER)
			{
				// Random side 0 or 1, unless CLERK_ACT_CHAIRID pins it to 0 or 1.
				int side = GameUtil.Random(2);
				if (CLERK_ACT_CHAIRID == 0)
					side = 0;
				else if (CLERK_ACT_CHAIRID == 1)
					side = 1;
				// An empty target list has already queued idle inside the check, so this branch
				// just returns.
				if (ChClerkTargetSmIndexSize())
					return true;
				// The clerk always serves the table at the head of the target list.
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath = map.setmath_node[index];
				use_tableSetMath = setMath;
				// Candidate nodes are tried in order, and `side` flips after each failure. A node
				// with no outgoing edges counts as a failure without attempting a route. For
				// example, starting on side 0, if node 0 fails and node 1 routes, side becomes 1
				// and the clerk faces direction 3.
				MoveNode[] moveNodeOnTable = map.GetMoveNodeOnTable(setMath, side, job);
				bool routed = false;
				for (int i = 0; i < moveNodeOnTable.Length; i++)
				{
					MoveNode moveNode = moveNodeOnTable[i];
					if (moveNode.edges_to.Size() == 0)
						routed = false;
					else
						routed = apdat_.hm.SetRouteStart(map, this, moveNode, MoveNode.LINE_MOVE);
					if (!routed)
						side = 1 - side;
					else
					{
						AddCommandFlagOn(FLG_TRAY_WATER);
						apdat_.hm.SetRouteEnd(map, this);
						if (side == 0)
							AddCommandChangeDirect(1);
						else if (side == 1)
							AddCommandChangeDirect(3);
						AddCommandChangeState(STATE_REST_C_OLDER);
						// The chosen node and side are kept so STATE_REST_C_OLDER can face the
						// table the same way.
						use_tableEntranceNode = moveNode;
						use_tableEntranceDirect = side;
						break;
					}
				}
				// On success, a speech bubble may appear with chance `ef_fukiRate[...]` out of
				// EF_FUKIRATE_MAX. On failure, the clerk waits 60 and reruns this init to try
				// again.
				if (routed)
				{
					if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_HALL_GOOLDER])
						Proc_registFukidashi(0, HFMEM_HALL_GOOLDER, GameUtil.Random(ef_fukiMessage[HFMEM_HALL_GOOLDER].Length));
				}
				else
				{
					AddCommandWait(60);
					AddCommandProcNextStateInit();
				}
			}
			else if (state == STATE_REST_C_OLDER)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath = map.setmath_node[index];
				// The table must still have furniture and be in math state 2; otherwise the clerk
				// drops back to idle.
				if (setMath.furniture_set == null)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				if (setMath.state != 2)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				// State 3 marks the order being taken. State 4, queued further down, is what
				// STATE_REST_C_DISH_CARRY later requires.
				AddCommandSetMathChangeState(setMath.index, 3);
				Vector humans = apdat_.hm.GetHumans_s(map_id);
				Human customer = null;
				// Finds the waiting customer at this table and advances it. Its hall evaluation
				// comes from the clerk's evaluation parameter at index 1, converted with the
				// ranges 0–100 and 0–1000; the raw value is kept as the percentage.
				for (int i = 0; i < humans.Size(); i++)
				{
					customer = (Human)humans.ElementAt(i);
					if (customer.state == STATE_REST_OLDER_YET && customer.use_tableSetMath.index == setMath.index)
					{
						customer.ClearScript();
						customer.AddCommandChangeNextState();
						data.ClerkData clerkData = apdat_.clerkData_[data_index];
						customer.eva_hall = GameUtil.RateConvert(clerkData.GetEvaParam()[1], 0, 100, 0, 1000, true);
						customer.eva_hall_parsent = clerkData.GetEvaParam()[1];
						break;
					}
					// Reset on each miss, so after the loop `customer` is non-null only if a match
					// broke out.
					customer = null;
				}
				if (use_tableEntranceDirect == 0)
					AddCommandChangeDirect(1);
				else if (use_tableEntranceDirect == 1)
					AddCommandChangeDirect(3);
				AddCommandFlagOff(FLG_TRAY_WATER);
				AddCommandSetMathChangeState(setMath.index, 4);
				int dishWait = 0;
				// Each registration gets the running `dishWait`, which then grows by
				// DISH_INTERVAL. A leader with two members registers at 0, DISH_INTERVAL and
				// 2×DISH_INTERVAL, ending with `dishWait` = 3×DISH_INTERVAL. Furniture flag 256
				// forces one seat.
				if (customer != null)
				{
					int seatMax = customer.GetSeatMax();
					if (BitUtil.Check(setMath.furniture_set.flag_, 256))
						seatMax = 1;
					AddCommandRegistTableOpt(2, -1, customer.group_older, customer.GetChairId(), seatMax, customer.GetSeatIndex(), dishWait, index);
					dishWait += DISH_INTERVAL;
					if (customer.group != null)
					{
						for (int i = 0; i < customer.group.sub.Length; i++)
						{
							Human member = customer.group.sub[i];
							seatMax = member.GetSeatMax();
							if (BitUtil.Check(setMath.furniture_set.flag_, 256))
								seatMax = 1;
							AddCommandRegistTableOpt(2, -1, member.group_older, member.GetChairId(), seatMax, member.GetSeatIndex(), dishWait, index);
							dishWait += DISH_INTERVAL;
						}
					}
				}
				// The clerk stands still long enough to cover every staggered registration before
				// the memo animation.
				AddCommandWaitStop(dishWait);
				AddCommandChangeSeb(SEB_C_MEMO);
				AddCommandWait(CLERK_OLDER_WAIT);
				AddCommandWaitStop(WAIT_OLDER_PRI2);
				AddCommandChangeSeb(SEB_C_BOW);
				AddCommandBow();
				AddCommandChangeSeb(SEB_H_WALK);
				AddCommandWaitStop(WAIT_OLDER_AFTER2);
				AddCommandClerkAddExp(1);
				AddCommandKitAnimeSetParam(1, 1);
				AddCommandKitAnimeSetParam(4, 1);
				AddCommandChangeState(STATE_REST_C_IDLE);
			}
			else if (state == STATE_REST_C_DISH_CARRY_PRI)
			{
				// Uses the first PROPERTY_DISH_GET node. If the map has none, nothing is queued
				// and the state does not change. A failed route retries after 60 ticks.
				Vector dishGetNodes = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_DISH_GET, false);
				if (dishGetNodes.Size() > 0)
				{
					MoveNode to = (MoveNode)dishGetNodes.ElementAt(0);
					bool routed = apdat_.hm.SetRouteStart(map, this, to, MoveNode.LINE_MOVE);
					if (!routed)
					{
						AddCommandWait(60);
						AddCommandProcNextStateInit();
						return true;
					}
					AddCommandFlagOn(FLG_TRAY_NOTHING);
					apdat_.hm.SetRouteEnd(map, this);
					AddCommandChangeDirect(3);
					AddCommandWaitStop(4);
					AddCommandFlagOff(FLG_TRAY_NOTHING);
					AddCommandChangeSeb(SEB_H_REGI);
					AddCommandRegi(false);
					AddCommandChangeSeb(SEB_H_WALK);
					AddCommandChangeState(STATE_REST_C_DISH_CARRY);
				}
			}
			else if (state == STATE_REST_C_DISH_CARRY)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath = map.setmath_node[index];
				if (setMath.furniture_set == null)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				// Only a table that has taken its order, math state 4, can be served.
				if (setMath.state != 4)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				// Every targeted table gets dish state 6, not just the one being walked to.
				for (int j = 0; j < clerk_targetSmIndex.Size(); j++)
				{
					int smIndex = ((JInteger)clerk_targetSmIndex.ElementAt(j)).IntValue();
					apdat_.hm.ChangeDishState(map_id, smIndex, 6);
				}
				int side = GameUtil.Random(2);
				if (CLERK_ACT_CHAIRID == 0)
					side = 0;
				else if (CLERK_ACT_CHAIRID == 1)
					side = 1;
				// Same side-flipping search as STATE_REST_C_GET_OLDER, but the clerk carries the
				// dish tray during the walk and sets it down after a 10-tick stop.
				MoveNode[] moveNodeOnTable = map.GetMoveNodeOnTable(setMath, side, job);
				bool routed = false;
				for (int k = 0; k < moveNodeOnTable.Length; k++)
				{
					MoveNode moveNode = moveNodeOnTable[k];
					if (moveNode.edges_to.Size() == 0)
						routed = false;
					else
						routed = apdat_.hm.SetRouteStart(map, this, moveNode, MoveNode.LINE_MOVE);
					if (!routed)
						side = 1 - side;
					else
					{
						AddCommandFlagOn(FLG_TRAY_DISH);
						apdat_.hm.SetRouteEnd(map, this);
						if (side == 0)
							AddCommandChangeDirect(1);
						else if (side == 1)
							AddCommandChangeDirect(3);
						AddCommandWaitStop(10);
						AddCommandFlagOff(FLG_TRAY_DISH);
						AddCommandChangeState(STATE_REST_C_DISH_CARRY_FINISH);
						use_tableEntranceNode = moveNode;
						use_tableEntranceDirect = side;
						break;
					}
				}
				if (!routed)
				{
					AddCommandWait(60);
					AddCommandProcNextStateInit();
				}
			}
			else if (state == STATE_REST_C_DISH_CARRY_FINISH)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath = map.setmath_node[index];
				if (setMath.furniture_set == null)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				// The table is checked again on arrival, because its state may have changed during
				// the walk.
				if (setMath.state != 4)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_HALL_CARRYDISH])
					Proc_registFukidashi(0, HFMEM_HALL_CARRYDISH, GameUtil.Random(ef_fukiMessage[HFMEM_HALL_CARRYDISH].Length));
				// The finished table is popped from the head of the target list; any tables still
				// listed send the clerk back to dish carrying at the end.
				apdat_.hm.FinishDish(map_id, setMath.index);
				if (clerk_targetSmIndex.Size() > 0)
					clerk_targetSmIndex.RemoveElementAt(0);
				Vector humans = apdat_.hm.GetHumans_s(map_id);
				int dishWait = 0;
				for (int i = 0; i < humans.Size(); i++)
				{
					Human customer = (Human)humans.ElementAt(i);
					// Each customer waiting at this table sets the table to math state 5. Their
					// dish registration is placed between two half-waits of the register
					// animation, using the menu from the last `older_menu` entry. Members get the
					// leader's menu, and only the leader gets a state advance.
					if (customer.state == STATE_REST_WAITCOOK && customer.use_tableSetMath.index == setMath.index)
					{
						customer.ClearScript();
						customer.AddCommandWait(SEB_H_REGI_ANIME[1] / 2);
						customer.AddCommandSetMathChangeState(customer.use_tableSetMath.index, 5);
						int seatMax = customer.GetSeatMax();
						if (BitUtil.Check(setMath.furniture_set.flag_, 256))
							seatMax = 1;
						int[] array = (int[])customer.older_menu.LastElement();
						data.Menu menu = apdat_.menu_[array[0]];
						customer.AddCommandRegistTableOpt(0, menu.id_, customer.group_older, customer.GetChairId(), seatMax, customer.GetSeatIndex(), dishWait, index);
						dishWait += DISH_INTERVAL;
						customer.AddCommandWait(SEB_H_REGI_ANIME[1] / 2);
						customer.AddCommandFlagOn(FLG_EATING);
						if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_DISHCARRY])
							customer.AddCommandFukidashi(0, HFMEM_DISHCARRY, GameUtil.Random(ef_fukiMessage[HFMEM_DISHCARRY].Length));
						customer.AddCommandChangeNextState();
						if (customer.group != null)
						{
							for (int j = 0; j < customer.group.sub.Length; j++)
							{
								Human member = customer.group.sub[j];
								member.ClearScript();
								member.AddCommandWait(SEB_H_REGI_ANIME[1] / 2);
								seatMax = member.GetSeatMax();
								if (BitUtil.Check(setMath.furniture_set.flag_, 256))
									seatMax = 1;
								member.AddCommandRegistTableOpt(0, menu.id_, member.group_older, member.GetChairId(), seatMax, member.GetSeatIndex(), dishWait, index);
								dishWait += DISH_INTERVAL;
								member.AddCommandWait(SEB_H_REGI_ANIME[1] / 2);
								member.AddCommandFlagOn(FLG_EATING);
								if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_DISHCARRY])
									member.AddCommandFukidashi(0, HFMEM_DISHCARRY, GameUtil.Random(ef_fukiMessage[HFMEM_DISHCARRY].Length));
							}
						}
					}
				}
				AddCommandChangeSeb(SEB_H_REGI);
				AddCommandRegi(false);
				if (use_tableEntranceDirect == 0)
					AddCommandChangeDirect(1);
				else if (use_tableEntranceDirect == 1)
					AddCommandChangeDirect(3);
				// The clerk's stop covers every staggered dish plus WAIT_CAFINI_PRI.
				AddCommandWaitStop(dishWait + WAIT_CAFINI_PRI);
				AddCommandChangeSeb(SEB_C_BOW);
				AddCommandBow();
				AddCommandChangeSeb(SEB_H_WALK);
				AddCommandWaitStop(WAIT_CAFINI_AFTER);
				AddCommandClerkAddExp(2);
				if (clerk_targetSmIndex.Size() > 0)
				{
					AddCommandChangeSeb(SEB_H_WALK);
					AddCommandChangeState(STATE_REST_C_DISH_CARRY);
				}
				else
					AddCommandChangeState(STATE_REST_C_IDLE);
			}
			else if (state == STATE_REST_C_MOVE_PERFORMANCE)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath = map.setmath_node[index];
				if (setMath.furniture_set == null)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				if (setMath.state != 7)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				// The search starts from the side the seated customer entered by and tries at most
				// both sides of that customer's table.
				Human usingCustomer = setMath.GetUsingCustomer();
				int side = usingCustomer.use_tableEntranceDirect;
				bool routed = false;
				for (int l = 0; l < 2; l++)
				{
					MoveNode node = usingCustomer.use_tableSetMath.toTable_node[side];
					if (node.edges_to.Size() == 0)
					{
						side = 1 - side;
						continue;
					}
					routed = apdat_.hm.SetRouteStart(map, this, node, MoveNode.LINE_MOVE);
					if (routed)
					{
						apdat_.hm.SetRouteEnd(map, this);
						if (side == 0)
							AddCommandChangeDirect(1);
						else if (side == 1)
							AddCommandChangeDirect(3);
						// State 8 is queued here and checked by STATE_REST_C_PREPARE_PERFORMANCE;
						// STATE_REST_C_PERFORMANCE then expects 9 and sets 10.
						AddCommandSetMathChangeState(index, 8);
						AddCommandChangeState(STATE_REST_C_PREPARE_PERFORMANCE);
						use_tableEntranceNode = node;
						use_tableEntranceDirect = side;
						break;
					}
					else
						side = 1 - side;
				}
				// If neither side routes, the clerk goes idle and the table sends its customer
				// home.
				if (!routed)
				{
					ClearScript();
					AddCommandChangeState(STATE_REST_C_IDLE);
					setMath.Proc_customerReturn();
					return true;
				}
			}
			else if (state == STATE_REST_C_PREPARE_PERFORMANCE)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath = map.setmath_node[index];
				if (setMath.furniture_set == null)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				if (setMath.state != 8)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				// From here `Proc_decidePerformance` decides what the clerk queues next.
				Proc_decidePerformance(setMath);
			}
			else if (state == STATE_REST_C_PERFORMANCE)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath = map.setmath_node[index];
				if (setMath.furniture_set == null)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				if (setMath.state != 9)
				{
					AddCommandChangeState(STATE_REST_C_IDLE);
					return true;
				}
				// A fixed 100-tick performance, then the table moves to state 10, the chair is
				// released and experience type 4 is added.
				AddCommandWait(100);
				AddCommandSetMathChangeState(setMath.index, 10);
				Proc_registPartChair(this);
				AddCommandClerkAddExp(4);
				AddCommandChangeState(STATE_REST_C_IDLE);
			}
			else if (state == STATE_REST_C_MOVE_REGI)
			{
				// The map must provide a PROPERTY_REGI_CLERK node; the first one is used as the
				// clerk's register spot.
				Vector regiNodes = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_REGI_CLERK, false);
				MoveNode to = (MoveNode)regiNodes.ElementAt(0);
				ClearScript();
				AddCommandChangeSeb(SEB_H_WALK);
				apdat_.hm.SetRouteStart(map, this, to, MoveNode.LINE_MOVE);
				apdat_.hm.SetRouteEnd(map, this);
				AddCommandChangeDirect(1);
				AddCommandChangeState(STATE_REST_C_WAIT_REGI);
			}
			else if (state == STATE_REST_C_WAIT_REGI)
			{
				// After 30 ticks of standing, the clerk returns to idle; STATE_REST_C_REGI comes
				// back here when it finishes.
				AddCommandWaitStop(30);
				AddCommandChangeState(STATE_REST_C_IDLE);
			}
			else if (state == STATE_REST_C_REGI)
			{
				// The sound plays only when this human's store is the one currently shown, while
				// the effect is queued either way.
				if (map_id == apdat_.GetNowStoreIndex())
					apdat_.PlaySe(8);
				// The money effect is drawn 28 right of and 13 above the clerk's screen position.
				AddCommandEffect(15, map_id, 12, data.PlayerData.EFF_MONEY_TIME, screen_pos[0] + 28, screen_pos[1] - 13);
				AddCommandWait(7);
				AddCommandChangeSeb(SEB_H_REGI);
				AddCommandRegi(false);
				AddCommandChangeSeb(SEB_C_BOW);
				AddCommandBow();
				AddCommandChangeSeb(SEB_H_WALK);
				AddCommandClerkAddExp(3);
				AddCommandChangeState(STATE_REST_C_WAIT_REGI);
			}
			else if (state == STATE_REST_CK_IDLE)
			{
				if (clerk_targetSmIndex.Size() > 0)
					clerk_targetSmIndex.RemoveAllElements();
				// A `job_info` other than the two kitchen values queues nothing.
				if (job_info == JOB_INFO_KITCHEN)
					AddCommandIdleKitchen(IDLE_KITCHEN);
				else if (job_info == JOB_INFO_KITCHEN_TRIAL)
					AddCommandIdleKitchen(IDLE_KITCHEN_TRIAL);
				return true;
			}
			else if (state == STATE_REST_CK_CARRYDISH)
			{
				// The kitchen must contain a node with OPT_CK_ACT2 and one with OPT_CK_ACT3.
				// Otherwise routing starts from a null node.
				Vector kitchenNodes = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, false);
				// If several nodes carry a flag, the last one found wins. A node carrying both
				// flags is taken only as the OPT_CK_ACT2 node.
				MoveNode act2Node = null;
				MoveNode act3Node = null;
				for (int i = 0; i < kitchenNodes.Size(); i++)
				{
					MoveNode node = (MoveNode)kitchenNodes.ElementAt(i);
					if (BitUtil.Check(node.option, MoveNode.OPT_CK_ACT2))
						act2Node = node;
					else if (BitUtil.Check(node.option, MoveNode.OPT_CK_ACT3))
						act3Node = node;
				}
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				ClearScript();
				AddCommandWait(3);
				AddCommandChangeSeb(SEB_H_WALK);
				// The first leg is routed explicitly to the OPT_CK_ACT2 node, while the second leg
				// uses a move search to the OPT_CK_ACT3 node's id.
				apdat_.hm.SetRouteStart(map, this, act2Node, MoveNode.LINE_MOVE);
				apdat_.hm.SetRouteEnd(map, this);
				AddCommandChangeDirect(0);
				AddCommandChangeSeb(SEB_H_REGI);
				AddCommandRegi(false);
				AddCommandChangeSeb(SEB_H_WALK);
				// The dish state goes to 4 at pickup and to 5 once the cook is done, after which
				// the cook returns to kitchen idle.
				AddCommandChangeDishState(index, 4);
				AddCommandMoveSearch(act3Node.data[MoveNode.INFO_ID], MoveNode.LINE_MOVE);
				AddCommandChangeDirect(1);
				AddCommandChangeSeb(SEB_H_REGI);
				AddCommandRegi(false);
				AddCommandChangeSeb(SEB_H_WALK);
				if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_KIT_CARRYDISH])
					AddCommandFukidashi(0, HFMEM_KIT_CARRYDISH, GameUtil.Random(ef_fukiMessage[HFMEM_KIT_CARRYDISH].Length));
				AddCommandClerkAddExp(0);
				if (ChClerkTargetSmIndexSize())
					return true;
				AddCommandChangeDishState(index, 5);
				AddCommandChangeState(STATE_REST_CK_IDLE);
			}
			else if (state == STATE_REST_CK_SEASONING)
			{
				// The cook needs a kitchen node with OPT_CK_ANIME_LAST. If several have it, the last
				// one found is used.
				Vector kitchenNodes = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, false);
				MoveNode lastNode = null;
				for (int i = 0; i < kitchenNodes.Size(); i++)
				{
					MoveNode node = (MoveNode)kitchenNodes.ElementAt(i);
					if (BitUtil.Check(node.option, MoveNode.OPT_CK_ANIME_LAST))
						lastNode = node;
				}
				// The cook works on the head target. The dish goes to state 2 while the sparkle
				// effect runs and to state 3 when the cook walks away.
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				ClearScript();
				AddCommandWait(3);
				AddCommandChangeSeb(SEB_H_WALK);
				apdat_.hm.SetRouteStart(map, this, lastNode, MoveNode.LINE_MOVE);
				apdat_.hm.SetRouteEnd(map, this);
				// Moves the cook to kitchen animation position 5 after the routed walk.
				AddCommandMoveKitAnimePos(5);
				if (GameUtil.Random(EF_FUKIRATE_MAX) < ef_fukiRate[HFMEM_KIT_OLDER])
					AddCommandFukidashi(0, HFMEM_KIT_OLDER, GameUtil.Random(ef_fukiMessage[HFMEM_KIT_OLDER].Length));
				AddCommandKitAnimeSetParam(4, -1);
				AddCommandChangeDirect(2);
				AddCommandChangeSeb(SEB_H_REGI);
				AddCommandWait(10);
				AddCommandChangeDishState(index, 2);
				AddCommandEffect(14, map_id, 5, data.PlayerData.EFF_KIRAKIRA_TIME);
				AddCommandWait(50);
				AddCommandRegi(false);
				AddCommandChangeSeb(SEB_H_WALK);
				if (ChClerkTargetSmIndexSize())
					return true;
				AddCommandChangeDishState(index, 3);
				AddCommandChangeState(STATE_REST_CK_IDLE);
			}
			return true;
		}
		
		/// <summary>
		/// Counts every call in `ch_cnt`. It returns true and queues clerk idle when there are no
		/// target tables; callers must return at once on true, before reading element 0.
		/// </summary>
		public bool ChClerkTargetSmIndexSize()
		{
			ch_cnt++;
			if (clerk_targetSmIndex.Size() == 0)
			{
				AddCommandChangeState(STATE_REST_C_IDLE);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// The first reachable table node gets a route, a random wait of at least 30 and another
		/// decision command. The side is picked at random once for the whole list.
		/// </summary>
		public bool Proc_decideClerkAct()
		{
			Map map = apdat_.GetMaps()[map_id];
			Vector toTableNodes = apdat_.hm.GetToTableNodes(map, GameUtil.Random(2), job);
			// If no node routes, no command is queued at all.
			for (int i = 0; i < toTableNodes.Size(); i++)
			{
				MoveNode to = (MoveNode)toTableNodes.ElementAt(i);
				bool flag = apdat_.hm.SetRouteStart(map, this, to, MoveNode.LINE_MOVE);
				if (flag)
				{
					apdat_.hm.SetRouteEnd(map, this);
					AddCommandWait(GameUtil.Random(30) + 30);
					AddCommandDecideClerkAct();
					break;
				}
			}
			return true;
		}
		
		/// <summary>
		/// A diagonal move sets the direction by quadrant: dx&gt;0 and dy&gt;0 gives 0, dx&gt;0 and
		/// dy&lt;0 gives 1, both negative gives 2, and dx&lt;0 and dy&gt;0 gives 3. A straight move
		/// only turns the current facing to the nearest one that matches. For example, dx=0 and
		/// dy&gt;0 with direction 1 becomes 0, and with direction 2 becomes 3. A zero delta changes
		/// nothing.
		/// </summary>
		private void SetDirect(Human human, int[] to, int[] from)
		{
			int dx = to[0] - from[0];
			int dy = to[1] - from[1];
			if (dx != 0 && dy != 0)
			{
				if (dx > 0 && dy > 0)
					human.direct = 0;
				else if (dx > 0 && dy < 0)
					human.direct = 1;
				else if (dx < 0 && dy < 0)
					human.direct = 2;
				else if (dx < 0 && dy > 0)
					human.direct = 3;
			}
			else
			{
				if (dx == 0)
				{
					if (dy > 0)
					{
						if (human.direct == 1)
							human.direct = 0;
						if (human.direct == 2)
							human.direct = 3;
					}
					else if (dy < 0)
					{
						if (human.direct == 0)
							human.direct = 1;
						if (human.direct == 3)
							human.direct = 2;
					}
				}
				else if (dy == 0)
				{
					if (dx > 0)
					{
						if (human.direct == 3)
							human.direct = 0;
						if (human.direct == 2)
							human.direct = 1;
					}
					else if (dx < 0)
					{
						if (human.direct == 0)
							human.direct = 3;
						if (human.direct == 1)
							human.direct = 2;
					}
				}
			}
		}
		
		public int GetSeb()
		{
			return seb;
		}
		
		public void SetSeb(int seb)
		{
			this.seb = seb;
		}
		
		/// <summary>
		/// Stores the point and percentage in the `root` slot and recalculates `storeEva_guest`.
		/// Only a manage plan guest then shows a bubble with the before and after values.
		/// </summary>
		public void AddStoreEva(int point, int root, int parsent)
		{
			int before = storeEva_guest;
			temp_getStoreEva[root] = point;
			temp_getStoreEvaParsent[root] = parsent;
			SetStoreEvaGuest();
			if (managePlan_id_ != -1)
				apdat_.AddEffectStoreEvaFukidashi(map_id, data.PlayerData.EFF_STOREEVA_WAIT, id, before, storeEva_guest);
		}
	}
}
