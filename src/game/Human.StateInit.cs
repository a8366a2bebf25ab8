namespace game
{
	using kairo.unity.util;
	using java.lang;
	using java.util;
	
	public partial class Human
	{
		/// <summary>
		/// Runs once per state change and only queues commands for this human and, for a party
		/// leader, for each member of group.sub. The one false return is state 3 with no table;
		/// every other path returns true, including the early exits.
		/// </summary>
		public bool ProcNextStateInit()
		{
			Map map = apdat_.GetMaps()[map_id];
			if (state == 0)
				AddCommandChangeSeb(0);
			else if (state == 1 || state == 2)
			{
			}
			else if (state == 3)
			{
				if (use_tableSetMath == null)
					return false;
				data.PlayerData.CustomerGetStoreEva(0, this);
				AddCommandIdle(0);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
						group.sub[i].AddCommandIdle(0);
				}
			}
			else if (state == 4)
			{
				flag_ = BitUtil.Off(flag_, 8);
				AddCommandIdle(1);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
					{
						Human human = group.sub[i];
						int j = 0;
						// Only the first queued command of type 25 with argument 0 is removed from
						// each member; later ones stay.
						while (j < human.script_.Size())
						{
							int[] array = (int[])human.script_.ElementAt(j);
							if (array[0] == 25 && array[1] == 0)
							{
								human.script_.RemoveElementAt(j);
								j--;
								break;
							}
							else
								j++;
						}
						group.sub[i].flag_ = BitUtil.Off(group.sub[i].flag_, 8);
						group.sub[i].AddCommandIdle(1);
					}
				}
			}
			else if (state == 5)
			{
				// managePlan_id_ of -1 means an ordinary customer. Any other value is a plan
				// guest, for whom event forms run instead of menu selection.
				if (managePlan_id_ == -1)
				{
					int num = DecideMenu();
					// If no menu can be chosen, the party leaves without ordering. The leader goes
					// to state 10 and the members go to state 12. The early return skips the
					// seating steps below.
					if (num == -1)
					{
						ClearScript();
						AddCommandFlagOff(28);
						Proc_registPartChair(this);
						AddCommandChangeSeb(0);
						AddCommandChangeState(10);
						if (group != null)
						{
							for (int i = 0; i < group.sub.Length; i++)
							{
								Human human = group.sub[i];
								human.ClearScript();
								human.AddCommandFlagOff(28);
								human.Proc_registPartChair(human);
								human.AddCommandChangeSeb(0);
								human.AddCommandChangeState(12);
							}
						}
						return true;
					}
					int num2 = DecideMenuOlderNum(num, this);
					data.Menu menu = apdat_.menu_[p_data.now_store[map_id].menu_set[num]];
					// Leader and members all record the same {menu id, count} pair, so each member
					// serves and pays for the party's single choice.
					older_menu.AddElement(new int[]
					    {
							menu.id_, 
							num2
						});
					if (group != null)
					{
						for (int i = 0; i < group.sub.Length; i++)
							group.sub[i].older_menu.AddElement(new int[]
							    {
									menu.id_, 
									num2
								});
					}
					apdat_.hm.OlderDish(map_id, use_tableSetMath.index, menu.id_);
					data.PlayerData.CustomerGetStoreEva(1, this);
				}
				else
				{
					data.ManagePlan managePlan = apdat_.mplan_[managePlan_id_];
					data.Guest guest = apdat_.guest_[managePlan.taskOpt_obj_];
					form.SubForm subForm = apdat_.ExecEvent(59, null, null);
					subForm.humanCharaIndex_ = guest.id_;
					apdat_.ExecEvent(60, guest.name_, null);
					form.SubForm subForm2 = new form.SubForm(79);
					subForm2.nowStore_index = map_id;
					subForm2.human_index = id;
					apdat_.Push(subForm2);
				}
				// The script is cleared before sitting so nothing queued earlier runs ahead of the
				// seat and idle commands.
				ClearScript();
				AddCommandFlagOn(16);
				AddCommandBaseSit(GetChairId());
				AddCommandIdle(2);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
					{
						Human human = group.sub[i];
						human.ClearScript();
						human.AddCommandFlagOn(16);
						human.AddCommandBaseSit(human.GetChairId());
						human.AddCommandIdle(2);
					}
				}
			}
			else if (state == 6)
			{
				AddCommandFlagOff(24);
				AddCommandEat(0);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
					{
						Human human = group.sub[i];
						human.AddCommandFlagOff(24);
						human.AddCommandEat(0);
					}
				}
			}
			else if (state == 7)
			{
				ClearScript();
				AddCommandFlagOff(28);
				int chairId = GetChairId();
				// The animation for leaving the chair depends on whether the chair id is 0.
				if (chairId == 0)
					AddCommandChangeSeb(3);
				else
					AddCommandChangeSeb(6);
				AddCommandWait(10);
				Proc_registPartChair(this);
				AddCommandChangeSeb(0);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
					{
						Human human = group.sub[i];
						human.ClearScript();
						human.AddCommandFlagOff(28);
						chairId = human.GetChairId();
						if (chairId == 0)
							human.AddCommandChangeSeb(3);
						else
							human.AddCommandChangeSeb(6);
						human.AddCommandWait(10);
						human.Proc_registPartChair(human);
						human.AddCommandChangeSeb(0);
					}
				}
				// Only a customer with dishes goes to the customer register to pay. The others go
				// straight to state 10. If the map has no register node, nothing more is queued
				// here.
				if (dish_num > 0)
				{
					Vector moveNodeFromProperty = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_REGI_CUSTOMER, false);
					if (moveNodeFromProperty.Size() > 0)
					{
						MoveNode to = (MoveNode)moveNodeFromProperty.ElementAt(0);
						apdat_.hm.SetRouteStart(map, this, to, MoveNode.LINE_MOVE);
						apdat_.hm.SetRouteEnd(map, this);
						AddCommandChangeNextState();
					}
				}
				else
					AddCommandChangeState(10);
			}
			else if (state == 8)
			{
				data.PlayerData.CustomerGetStoreEva(3, this);
				// The income is computed once, so the floating effect and the money command show
				// the same amount.
				int olderIncome = GetOlderIncome(this);
				apdat_.AddEffectIncome(map_id, screen_pos[0], screen_pos[1] + main.AppData.EFF_INCOME_DIS_INIY, olderIncome, 4);
				AddCommandChangeDirect(3);
				AddCommandWaitStop(4);
				AddCommandChangeSeb(9);
				AddCommandMoney(olderIncome, map_id, -1, 0);
				AddCommandRegi(true);
				// The table is reset to state 0 only after the register command has been queued.
				AddCommandSetMathChangeState(use_tableSetMath.index, 0);
				AddCommandChangeSeb(0);
				AddCommandWaitStop(4);
				AddCommandChangeNextState();
			}
			else if (state == 9)
			{
				// 2076 is 2048 + 16 + 8 + 4, so this clears bit 8 (cleared in state 4), bit 16
				// (set in state 5), bit 4 (set while serving) and bit 2048 in one step. It is
				// cleared at once here, while state 10 queues the same clear.
				flag_ = BitUtil.Off(flag_, 2076);
				if (group != null)
				{
					for (int i = 0; i < group.sub.Length; i++)
						group.sub[i].flag_ = BitUtil.Off(group.sub[i].flag_, 2076);
				}
				Proc_return();
			}
			else if (state == 10)
			{
				AddCommandFlagOff(2076);
				if (use_tableSetMath != null)
					use_tableSetMath.ClearTable(map_id);
				// A plan guest reaching this state means the plan failed. Event 184 fires only the
				// first time, and the plan moves to its failure state.
				if (managePlan_id_ != -1)
				{
					form.SubForm subForm3 = apdat_.ExecEvent(67, null, null);
					data.ManagePlan managePlan2 = apdat_.mplan_[managePlan_id_];
					subForm3.humanCharaIndex_ = managePlan2.taskOpt_obj_;
					data.Guest guest2 = apdat_.guest_[managePlan2.taskOpt_obj_];
					if (!apdat_.CheckAlreadyEvent(184))
						apdat_.ExecEvent(184, guest2.name_, null);
					data.PlayerData.GetInstance().ChangeGuestState(0);
					managePlan2.ChangeState(managePlan2.nextState_fail_);
					apdat_.PlayBgm(1);
				}
				Proc_forceReturn();
			}
			else if (state == 11)
				AddCommandMoveSubStoreOut();
			else if (state == 12)
				AddCommandMoveSubStoreIn();
			else if (state == 17)
			{
				if (clerk_targetSmIndex.Size() > 0)
					clerk_targetSmIndex.RemoveAllElements();
				AddCommandIdleClerk(0);
			}
			else if (state == 18)
			{
				// CLERK_ACT_CHAIRID of 0 or 1 pins the table side. Any other value keeps the
				// random pick.
				int num = GameUtil.Random(2);
				if (game.Human.CLERK_ACT_CHAIRID == 0)
					num = 0;
				else if (game.Human.CLERK_ACT_CHAIRID == 1)
					num = 1;
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath = map.setmath_node[index];
				use_tableSetMath = setMath;
				MoveNode[] moveNodeOnTable = map.GetMoveNodeOnTable(setMath, num, job);
				bool flag = false;
				// A node with no outgoing edges, or one with no route to it, makes the clerk try
				// the other side on the next pass.
				for (int i = 0; i < moveNodeOnTable.Length; i++)
				{
					MoveNode moveNode = moveNodeOnTable[i];
					if (moveNode.edges_to.Size() == 0)
						flag = false;
					else
						flag = apdat_.hm.SetRouteStart(map, this, moveNode, MoveNode.LINE_MOVE);
					if (!flag)
						num = 1 - num;
					else
					{
						AddCommandFlagOn(512);
						apdat_.hm.SetRouteEnd(map, this);
						if (num == 0)
							AddCommandChangeDirect(1);
						else if (num == 1)
							AddCommandChangeDirect(3);
						AddCommandChangeState(19);
						// The node and side are stored so later states can face the table the same
						// way and reuse that side.
						use_tableEntranceNode = moveNode;
						use_tableEntranceDirect = num;
						break;
					}
				}
				if (flag)
				{
					// ef_fukiRate is a chance out of 2000: a rate of 200 shows the bubble about
					// one time in ten.
					if (GameUtil.Random(2000) < ef_fukiRate[29])
						Proc_registFukidashi(0, 29, GameUtil.Random(ef_fukiMessage[29].Length));
				}
				else
				{
					AddCommandWait(60);
					AddCommandProcNextStateInit();
				}
			}
			else if (state == 19)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath2 = map.setmath_node[index];
				if (setMath2.furniture_set == null)
				{
					AddCommandChangeState(17);
					return true;
				}
				// The table may have changed while the clerk walked over. If it has no furniture,
				// or is no longer in state 2, the clerk drops the task and idles.
				if (setMath2.state != 2)
				{
					AddCommandChangeState(17);
					return true;
				}
				AddCommandSetMathChangeState(setMath2.index, 3);
				Vector humans_ = apdat_.hm.GetHumans_s(map_id);
				Human human2 = null;
				for (int i = 0; i < humans_.Size(); i++)
				{
					human2 = (Human)humans_.ElementAt(i);
					// Only the first customer in state 3 at this table is advanced. That
					// customer's hall rating is taken from the clerk's evaluation parameter [1].
					if (human2.state == 3 && human2.use_tableSetMath.index == setMath2.index)
					{
						human2.ClearScript();
						human2.AddCommandChangeNextState();
						data.ClerkData clerkData = apdat_.clerkData_[data_index];
						human2.eva_hall = GameUtil.RateConvert(clerkData.GetEvaParam()[1], 0, 100, 0, 1000, true);
						human2.eva_hall_parsent = clerkData.GetEvaParam()[1];
						break;
					}
					human2 = null;
				}
				if (use_tableEntranceDirect == 0)
					AddCommandChangeDirect(1);
				else if (use_tableEntranceDirect == 1)
					AddCommandChangeDirect(3);
				AddCommandFlagOff(512);
				AddCommandSetMathChangeState(setMath2.index, 4);
				// Each order registered pushes the next one back by DISH_INTERVAL. The WaitStop
				// below then covers them all: with a party of three it waits 3 * DISH_INTERVAL.
				int num5 = 0;
				if (human2 != null)
				{
					int seatMax = human2.GetSeatMax();
					// Furniture flag 256 forces one seat, whatever the customer's own seat count.
					if (BitUtil.Check(setMath2.furniture_set.flag_, 256))
						seatMax = 1;
					AddCommandRegistTableOpt(2, -1, human2.group_older, human2.GetChairId(), seatMax, human2.GetSeatIndex(), num5, index);
					num5 += game.Human.DISH_INTERVAL;
					if (human2.group != null)
					{
						for (int i = 0; i < human2.group.sub.Length; i++)
						{
							Human human3 = human2.group.sub[i];
							seatMax = human3.GetSeatMax();
							if (BitUtil.Check(setMath2.furniture_set.flag_, 256))
								seatMax = 1;
							AddCommandRegistTableOpt(2, -1, human3.group_older, human3.GetChairId(), seatMax, human3.GetSeatIndex(), num5, index);
							num5 += game.Human.DISH_INTERVAL;
						}
					}
				}
				AddCommandWaitStop(num5);
				AddCommandChangeSeb(14);
				AddCommandWait(game.Human.CLERK_OLDER_WAIT);
				AddCommandWaitStop(game.Human.WAIT_OLDER_PRI2);
				AddCommandChangeSeb(10);
				AddCommandBow();
				AddCommandChangeSeb(0);
				AddCommandWaitStop(game.Human.WAIT_OLDER_AFTER2);
				AddCommandClerkAddExp(1);
				AddCommandKitAnimeSetParam(1, 1);
				AddCommandKitAnimeSetParam(4, 1);
				AddCommandChangeState(17);
			}
			else if (state == 20)
			{
				Vector moveNodeFromProperty2 = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_DISH_GET, false);
				if (moveNodeFromProperty2.Size() > 0)
				{
					MoveNode to2 = (MoveNode)moveNodeFromProperty2.ElementAt(0);
					bool flag2 = apdat_.hm.SetRouteStart(map, this, to2, MoveNode.LINE_MOVE);
					if (!flag2)
					{
						AddCommandWait(60);
						AddCommandProcNextStateInit();
						return true;
					}
					AddCommandFlagOn(1024);
					apdat_.hm.SetRouteEnd(map, this);
					AddCommandChangeDirect(3);
					AddCommandWaitStop(4);
					AddCommandFlagOff(1024);
					AddCommandChangeSeb(9);
					AddCommandRegi(false);
					AddCommandChangeSeb(0);
					AddCommandChangeState(21);
				}
			}
			else if (state == 21)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath3 = map.setmath_node[index];
				if (setMath3.furniture_set == null)
				{
					AddCommandChangeState(17);
					return true;
				}
				if (setMath3.state != 4)
				{
					AddCommandChangeState(17);
					return true;
				}
				// Every targeted table's dish goes to state 6 before the clerk leaves. Only the
				// first table's route is planned here.
				for (int j = 0; j < clerk_targetSmIndex.Size(); j++)
				{
					int index2 = ((JInteger)clerk_targetSmIndex.ElementAt(j)).IntValue();
					apdat_.hm.ChangeDishState(map_id, index2, 6);
				}
				int num6 = GameUtil.Random(2);
				if (game.Human.CLERK_ACT_CHAIRID == 0)
					num6 = 0;
				else if (game.Human.CLERK_ACT_CHAIRID == 1)
					num6 = 1;
				MoveNode[] moveNodeOnTable2 = map.GetMoveNodeOnTable(setMath3, num6, job);
				bool flag3 = false;
				for (int k = 0; k < moveNodeOnTable2.Length; k++)
				{
					MoveNode moveNode2 = moveNodeOnTable2[k];
					if (moveNode2.edges_to.Size() == 0)
						flag3 = false;
					else
						flag3 = apdat_.hm.SetRouteStart(map, this, moveNode2, MoveNode.LINE_MOVE);
					if (!flag3)
						num6 = 1 - num6;
					else
					{
						AddCommandFlagOn(256);
						apdat_.hm.SetRouteEnd(map, this);
						if (num6 == 0)
							AddCommandChangeDirect(1);
						else if (num6 == 1)
							AddCommandChangeDirect(3);
						AddCommandWaitStop(10);
						AddCommandFlagOff(256);
						AddCommandChangeState(22);
						use_tableEntranceNode = moveNode2;
						use_tableEntranceDirect = num6;
						break;
					}
				}
				if (!flag3)
				{
					AddCommandWait(60);
					AddCommandProcNextStateInit();
				}
			}
			else if (state == 22)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath5 = map.setmath_node[index];
				if (setMath5.furniture_set == null)
				{
					AddCommandChangeState(17);
					return true;
				}
				if (setMath5.state != 4)
				{
					AddCommandChangeState(17);
					return true;
				}
				if (GameUtil.Random(2000) < ef_fukiRate[30])
					Proc_registFukidashi(0, 30, GameUtil.Random(ef_fukiMessage[30].Length));
				// The finished table is removed from the front of the list, so the check at the
				// end sees only the tables still waiting.
				apdat_.hm.FinishDish(map_id, setMath5.index);
				if (clerk_targetSmIndex.Size() > 0)
					clerk_targetSmIndex.RemoveElementAt(0);
				Vector humans_ = apdat_.hm.GetHumans_s(map_id);
				int num = 0;
				for (int i = 0; i < humans_.Size(); i++)
				{
					Human human4 = (Human)humans_.ElementAt(i);
					if (human4.state == 5 && human4.use_tableSetMath.index == setMath5.index)
					{
						human4.ClearScript();
						// Each diner waits half of SEB_H_REGI_ANIME[1] before and after the dish
						// is placed, framing the clerk's serving animation.
						human4.AddCommandWait(game.Human.SEB_H_REGI_ANIME[1] / 2);
						human4.AddCommandSetMathChangeState(human4.use_tableSetMath.index, 5);
						int seatMax2 = human4.GetSeatMax();
						if (BitUtil.Check(setMath5.furniture_set.flag_, 256))
							seatMax2 = 1;
						// The dish shown is the last entry ordered in state 5. older_menu entries
						// are {menu id, count}.
						int[] array = (int[])human4.older_menu.LastElement();
						data.Menu menu2 = apdat_.menu_[array[0]];
						human4.AddCommandRegistTableOpt(0, menu2.id_, human4.group_older, human4.GetChairId(), seatMax2, human4.GetSeatIndex(), num, index);
						num += game.Human.DISH_INTERVAL;
						human4.AddCommandWait(game.Human.SEB_H_REGI_ANIME[1] / 2);
						human4.AddCommandFlagOn(4);
						if (GameUtil.Random(2000) < ef_fukiRate[13])
							human4.AddCommandFukidashi(0, 13, GameUtil.Random(ef_fukiMessage[13].Length));
						human4.AddCommandChangeNextState();
						if (human4.group != null)
						{
							for (int j = 0; j < human4.group.sub.Length; j++)
							{
								Human human5 = human4.group.sub[j];
								human5.ClearScript();
								human5.AddCommandWait(game.Human.SEB_H_REGI_ANIME[1] / 2);
								seatMax2 = human5.GetSeatMax();
								if (BitUtil.Check(setMath5.furniture_set.flag_, 256))
									seatMax2 = 1;
								human5.AddCommandRegistTableOpt(0, menu2.id_, human5.group_older, human5.GetChairId(), seatMax2, human5.GetSeatIndex(), num, index);
								num += game.Human.DISH_INTERVAL;
								human5.AddCommandWait(game.Human.SEB_H_REGI_ANIME[1] / 2);
								human5.AddCommandFlagOn(4);
								if (GameUtil.Random(2000) < ef_fukiRate[13])
									human5.AddCommandFukidashi(0, 13, GameUtil.Random(ef_fukiMessage[13].Length));
							}
						}
					}
				}
				AddCommandChangeSeb(9);
				AddCommandRegi(false);
				if (use_tableEntranceDirect == 0)
					AddCommandChangeDirect(1);
				else if (use_tableEntranceDirect == 1)
					AddCommandChangeDirect(3);
				// The clerk waits until the last diner's dish offset has passed, plus
				// WAIT_CAFINI_PRI, before bowing.
				AddCommandWaitStop(num + game.Human.WAIT_CAFINI_PRI);
				AddCommandChangeSeb(10);
				AddCommandBow();
				AddCommandChangeSeb(0);
				AddCommandWaitStop(game.Human.WAIT_CAFINI_AFTER);
				AddCommandClerkAddExp(2);
				// Any tables still waiting send the clerk back to state 21 for the next one.
				// Otherwise the clerk idles.
				if (clerk_targetSmIndex.Size() > 0)
				{
					AddCommandChangeSeb(0);
					AddCommandChangeState(21);
				}
				else
					AddCommandChangeState(17);
			}
			else if (state == 23)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath6 = map.setmath_node[index];
				if (setMath6.furniture_set == null)
				{
					AddCommandChangeState(17);
					return true;
				}
				if (setMath6.state != 7)
				{
					AddCommandChangeState(17);
					return true;
				}
				Human usingCustomer = setMath6.GetUsingCustomer();
				int num7 = usingCustomer.use_tableEntranceDirect;
				bool flag4 = false;
				// This tries at most two entrance nodes. It starts on the side the customer
				// entered from and flips to the other side after a failed route.
				for (int l = 0; l < 2; l++)
				{
					MoveNode moveNode3 = usingCustomer.use_tableSetMath.toTable_node[num7];
					if (moveNode3.edges_to.Size() == 0)
					{
						num7 = 1 - num7;
						continue;
					}
					flag4 = apdat_.hm.SetRouteStart(map, this, moveNode3, MoveNode.LINE_MOVE);
					if (flag4)
					{
						apdat_.hm.SetRouteEnd(map, this);
						if (num7 == 0)
							AddCommandChangeDirect(1);
						else if (num7 == 1)
							AddCommandChangeDirect(3);
						AddCommandSetMathChangeState(index, 8);
						AddCommandChangeState(24);
						use_tableEntranceNode = moveNode3;
						use_tableEntranceDirect = num7;
						break;
					}
					else
						num7 = 1 - num7;
				}
				// If neither side can be reached, the clerk goes back to idling and the table
				// hands its customer back through Proc_customerReturn.
				if (!flag4)
				{
					ClearScript();
					AddCommandChangeState(17);
					setMath6.Proc_customerReturn();
					return true;
				}
			}
			else if (state == 24)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath7 = map.setmath_node[index];
				if (setMath7.furniture_set == null)
				{
					AddCommandChangeState(17);
					return true;
				}
				if (setMath7.state != 8)
				{
					AddCommandChangeState(17);
					return true;
				}
				Proc_decidePerformance(setMath7);
			}
			else if (state == 25)
			{
				if (ChClerkTargetSmIndexSize())
					return true;
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				SetMath setMath8 = map.setmath_node[index];
				if (setMath8.furniture_set == null)
				{
					AddCommandChangeState(17);
					return true;
				}
				if (setMath8.state != 9)
				{
					AddCommandChangeState(17);
					return true;
				}
				AddCommandWait(100);
				AddCommandSetMathChangeState(setMath8.index, 10);
				Proc_registPartChair(this);
				AddCommandClerkAddExp(4);
				AddCommandChangeState(17);
			}
			else if (state == 26)
			{
				// This state requires at least one PROPERTY_REGI_CLERK node on the map, or
				// ElementAt(0) fails.
				Vector moveNodeFromProperty3 = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_REGI_CLERK, false);
				MoveNode to3 = (MoveNode)moveNodeFromProperty3.ElementAt(0);
				ClearScript();
				AddCommandChangeSeb(0);
				apdat_.hm.SetRouteStart(map, this, to3, MoveNode.LINE_MOVE);
				apdat_.hm.SetRouteEnd(map, this);
				AddCommandChangeDirect(1);
				AddCommandChangeState(27);
			}
			else if (state == 27)
			{
				AddCommandWaitStop(30);
				AddCommandChangeState(17);
			}
			else if (state == 28)
			{
				if (map_id == apdat_.GetNowStoreIndex())
					apdat_.PlaySe(8);
				AddCommandEffect(15, map_id, 12, data.PlayerData.EFF_MONEY_TIME, screen_pos[0] + 28, screen_pos[1] - 13);
				AddCommandWait(7);
				AddCommandChangeSeb(9);
				AddCommandRegi(false);
				AddCommandChangeSeb(10);
				AddCommandBow();
				AddCommandChangeSeb(0);
				AddCommandClerkAddExp(3);
				AddCommandChangeState(27);
			}
			else if (state == 30)
			{
				if (clerk_targetSmIndex.Size() > 0)
					clerk_targetSmIndex.RemoveAllElements();
				if (job_info == 2)
					AddCommandIdleKitchen(0);
				else if (job_info == 3)
					AddCommandIdleKitchen(1);
				return true;
			}
			else if (state == 31)
			{
				// The kitchen must contain a node with option bit 16 and one with bit 32.
				// Otherwise routing starts from a null node.
				Vector moveNodeFromProperty4 = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, false);
				MoveNode moveNode4 = null;
				MoveNode moveNode5 = null;
				for (int i = 0; i < moveNodeFromProperty4.Size(); i++)
				{
					MoveNode moveNode6 = (MoveNode)moveNodeFromProperty4.ElementAt(i);
					if (BitUtil.Check(moveNode6.option, 16))
						moveNode4 = moveNode6;
					else if (BitUtil.Check(moveNode6.option, 32))
						moveNode5 = moveNode6;
				}
				// This state reads the first target without calling ChClerkTargetSmIndexSize, so
				// the list must be non-empty on entry.
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				ClearScript();
				AddCommandWait(3);
				AddCommandChangeSeb(0);
				apdat_.hm.SetRouteStart(map, this, moveNode4, MoveNode.LINE_MOVE);
				apdat_.hm.SetRouteEnd(map, this);
				AddCommandChangeDirect(0);
				AddCommandChangeSeb(9);
				AddCommandRegi(false);
				AddCommandChangeSeb(0);
				AddCommandChangeDishState(index, 4);
				AddCommandMoveSearch(moveNode5.data[MoveNode.INFO_ID], MoveNode.LINE_MOVE);
				AddCommandChangeDirect(1);
				AddCommandChangeSeb(9);
				AddCommandRegi(false);
				AddCommandChangeSeb(0);
				if (GameUtil.Random(2000) < ef_fukiRate[33])
					AddCommandFukidashi(0, 33, GameUtil.Random(ef_fukiMessage[33].Length));
				AddCommandClerkAddExp(0);
				if (ChClerkTargetSmIndexSize())
					return true;
				AddCommandChangeDishState(index, 5);
				AddCommandChangeState(30);
			}
			else if (state == 32)
			{
				// The cook needs a kitchen node with option bit 2048. If several have it, the last
				// one found is used.
				Vector moveNodeFromProperty5 = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_KITCHEN, false);
				MoveNode moveNode7 = null;
				for (int i = 0; i < moveNodeFromProperty5.Size(); i++)
				{
					MoveNode moveNode8 = (MoveNode)moveNodeFromProperty5.ElementAt(i);
					if (BitUtil.Check(moveNode8.option, 2048))
						moveNode7 = moveNode8;
				}
				int index = ((JInteger)clerk_targetSmIndex.ElementAt(0)).IntValue();
				ClearScript();
				AddCommandWait(3);
				AddCommandChangeSeb(0);
				apdat_.hm.SetRouteStart(map, this, moveNode7, MoveNode.LINE_MOVE);
				apdat_.hm.SetRouteEnd(map, this);
				AddCommandMoveKitAnimePos(5);
				if (GameUtil.Random(2000) < ef_fukiRate[32])
					AddCommandFukidashi(0, 32, GameUtil.Random(ef_fukiMessage[32].Length));
				AddCommandKitAnimeSetParam(4, -1);
				AddCommandChangeDirect(2);
				AddCommandChangeSeb(9);
				AddCommandWait(10);
				// The dish moves to state 2 partway through the animation, and to state 3 only
				// after the target list has been checked again.
				AddCommandChangeDishState(index, 2);
				AddCommandEffect(14, map_id, 5, data.PlayerData.EFF_KIRAKIRA_TIME);
				AddCommandWait(50);
				AddCommandRegi(false);
				AddCommandChangeSeb(0);
				if (ChClerkTargetSmIndexSize())
					return true;
				AddCommandChangeDishState(index, 3);
				AddCommandChangeState(30);
			}
			return true;
		}
		
		/// <summary>
		/// This returns true when there is no target table left, after queuing state 17. Callers
		/// return straight away, so the checks below it can rely on clerk_targetSmIndex holding at
		/// least one entry. ch_cnt counts every call, whether the list is empty or not.
		/// </summary>
		public bool ChClerkTargetSmIndexSize()
		{
			ch_cnt++;
			if (clerk_targetSmIndex.Size() == 0)
			{
				AddCommandChangeState(17);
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
		/// Moves that are diagonal on the grid set one of four directions outright. For example,
		/// from (2,1) to (5,3) gives deltas 3 and 2, so direct becomes 0.
		/// </summary>
		private void SetDirect(Human human, int[] to, int[] from)
		{
			int num = to[0] - from[0];
			int num2 = to[1] - from[1];
			if (num != 0 && num2 != 0)
			{
				if (num > 0 && num2 > 0)
					human.direct = 0;
				else if (num > 0 && num2 < 0)
					human.direct = 1;
				else if (num < 0 && num2 < 0)
					human.direct = 2;
				else if (num < 0 && num2 > 0)
					human.direct = 3;
			}
			else
			{
				// A move along one axis keeps the facing on the other axis. With dx 0 and dy > 0,
				// direct 1 becomes 0 and 2 becomes 3. A zero move leaves direct as it was.
				if (num == 0)
				{
					if (num2 > 0)
					{
						if (human.direct == 1)
							human.direct = 0;
						if (human.direct == 2)
							human.direct = 3;
					}
					else if (num2 < 0)
					{
						if (human.direct == 0)
							human.direct = 1;
						if (human.direct == 3)
							human.direct = 2;
					}
				}
				else if (num2 == 0)
				{
					if (num > 0)
					{
						if (human.direct == 3)
							human.direct = 0;
						if (human.direct == 2)
							human.direct = 1;
					}
					else if (num < 0)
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
		
		public void AddStoreEva(int point, int root, int parsent)
		{
			// The old rating is saved before it is recomputed, so the effect can show the change
			// from before to after.
			int num = storeEva_guest;
			// Each root has one slot, so a second call for the same root replaces the earlier
			// point and percent.
			temp_getStoreEva[root] = point;
			temp_getStoreEvaParsent[root] = parsent;
			SetStoreEvaGuest();
			if (managePlan_id_ != -1)
				apdat_.AddEffectStoreEvaFukidashi(map_id, data.PlayerData.EFF_STOREEVA_WAIT, id, num, storeEva_guest);
		}
	}
}
