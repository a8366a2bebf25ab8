using java.util;
using kairo.unity.m3d4.util3d;
using kairo.unity.util;
using data;

namespace game
{
	/// <summary>
	/// The script: each AddCommand puts {SCR_ code, arguments...} into script_, and Update runs the head command
	/// once a frame. A command that finishes at once lets the next one run in the same frame; commands queued
	/// while one runs go right after it (insertScriptIndex_), ahead of what was queued before.
	/// </summary>
	public partial class Human
	{
		static Human()
		{
			SEB_NAME = new string[] { "walk", "eat_f", "eat_b", "sit1_f", "sit2_f", "handup_f", "sit1_b", "sit2_b", "handup_b", "regi",
				"bow", "clean", "sit_f", "stop", "memo", "kitanime00", "kitanime01", "hand", "jamp", "-", "-", "-" };
			SEB_H_WALK_ASPEED = 4;
			SEB_C_WALK_ASPEED = 4;
			SEB_H_REGI_ANIME = new int[] { 0, 20, 30 };
			SEB_C_BOW_ANIME = new int[] { 0, 10, 20 };
			SEB_C_CLEAN_ANIME = new int[] { 0, 20, 40 };
			EAT_PARAM = new int[][] { new int[] { 30, 50, 70, 90, 100 }, new int[] { 20, 40, 60, 80, 100 } };
			IDLE_COMMON_WAIT = new int[][] { new int[] { 20, 60 }, new int[] { 10, 30 }, new int[] { 20, 60 } };
			IDLE_PARAM = new int[][] { new int[] { 20, 40, 60, 80, 100 }, new int[] { 20, 40, 60, 80, 100 }, new int[] { 20, 40, 60, 80, 100 } };
			IDLE_PARAM_CLERK = new int[][] { new int[] { 40, 70, 80, 100 }, new int[] { 40, 70, 80, 100 } };
			IDLE_PARAM_KITCHEN = new int[][] { new int[] { 30, 40, 50, 60, 70, 80, 90, 100 }, new int[] { 30, 40, 50, 60, 70, 80, 90, 100 } };
			IDLE_PARAM_KITSTUDY = new int[][] { new int[] { 20, 40, 60, 70, 80, 100 }, new int[] { 20, 40, 60, 70, 80, 100 } };
			// The states a customer goes through: at table service, and ordering and paying at the counter first.
			BUSINESS_FORM_STATE = new int[][] {
				new int[] { STATE_REST_START, STATE_REST_ENTRANCE, STATE_REST_MOVE_SEAT, STATE_REST_OLDER_YET, STATE_REST_OLDER,
					STATE_REST_WAITCOOK, STATE_REST_EATING, STATE_REST_MOVE_REGI, STATE_REST_REGI, STATE_REST_RETURN, STATE_REST_END },
				new int[] { STATE_REST_START, STATE_REST_ENTRANCE, STATE_REST_MOVE_REGI, STATE_REST_REGI, STATE_REST_MOVE_SEAT,
					STATE_REST_WAITCOOK, STATE_REST_EATING, STATE_REST_RETURN, STATE_REST_END } };
			SPEED_MIN = 0.5f;
			SPEED_MAX = 2.0f;
			HUMAN_SP_VALUE = 100;
			HALL_SP_VALUE = 100;
			KIT_SP_VALUE = 100;
			HUMAN_V = 500f;
			HUMAN_V_INTABLE = 150f;
			CLERK_V = 600f;
			CLERK_V_IDLE = 300f;
			CLERK_IDLE_DISPERSE = 70;
			// -1: the debug overrides are off and the pick stays random.
			HUMAN_USE_TABLEDIRECT = -1;
			HUMAN_SIT_CHAIRID = -1;
			CLERK_ACT_CHAIRID = -1;
			HUMAN_DISH = new int[][] { new int[] { -6, -4 }, new int[] { 6, -4 } };
			HUMAN_MENU = new int[][] { new int[] { -6, -6 }, new int[] { 6, -6 } };
			HUMAN_WATER = new int[][] { new int[] { -3, -5 }, new int[] { 3, -5 } };
			CLERK_TRAY = new int[][] { new int[] { 4, -10 }, new int[] { -4, -10 } };
			CLERK_TRAY_REGI = new int[][] { new int[] { 0, -12 }, new int[] { 0, -12 } };
			KITCHEN_FRYPAN = new int[] { 0, -8 };
			KITCHEN_PAN = new int[] { 0, -8 };
			KITCHEN_WATER = new int[] { 0, -6 };
			KITCHEN_VEGETABLE = new int[] { 0, -6 };
			KITCHEN_PACK = new int[] { 0, -6 };
			CLERK_OLDER_WAIT = 40;
			HUMAN_EATING_TIME = 300;
			COOK_TIME_BASE = 60;
			HUMAN_HOW_SIT = 2;
			DISP_STOREEVA = 60;
			ENERGY_ADD = 1;
			DISH_INTERVAL = 10;
			KITSTUDY_POS = new int[] { 31000, 44000, 56000, 66000, 81000 };
			WAIT_OLDER_PRI2 = 10;
			WAIT_OLDER_AFTER2 = 10;
			WAIT_CAFINI_PRI = 10;
			WAIT_CAFINI_AFTER = 10;
			// Speech bubbles by kind; the ones the states show carry their own lines.
			ef_fukiMessage = new string[34][];
			ef_fukiRate = new int[34];
			ef_fukidashiMessageLen = new int[34][];
			ef_fukiMessage_seb = new int[34][];
			ef_fukiMessage_seb_en = new int[34][];
			for (int i = 0; i < ef_fukiMessage.Length; i++)
			{
				ef_fukiMessage[i] = new string[] { "..." };
				ef_fukiRate[i] = 200;
			}
			ef_fukiMessage[13] = new string[] { "Looks good!", "Thank you!" };
			ef_fukiMessage[15] = new string[] { "Never mind.", "Maybe next time." };
			ef_fukiMessage[17] = new string[] { "Hmm...", "Let me try." };
			ef_fukiMessage[18] = new string[] { "Not bad!" };
			ef_fukiMessage[19] = new string[] { "Perfect!" };
			ef_fukiMessage[25] = new string[] { "Good morning!", "Let's work." };
			ef_fukiMessage[28] = new string[] { "See you tomorrow.", "Good work today." };
			ef_fukiMessage[29] = new string[] { "May I take your order?" };
			ef_fukiMessage[30] = new string[] { "Here you are." };
			ef_fukiMessage[32] = new string[] { "A pinch of salt..." };
			ef_fukiMessage[33] = new string[] { "Order up!" };
			for (int i = 0; i < ef_fukiMessage.Length; i++)
			{
				ef_fukidashiMessageLen[i] = new int[ef_fukiMessage[i].Length];
				ef_fukiMessage_seb[i] = new int[ef_fukiMessage[i].Length];
				ef_fukiMessage_seb_en[i] = new int[ef_fukiMessage[i].Length];
				for (int j = 0; j < ef_fukiMessage[i].Length; j++) ef_fukidashiMessageLen[i][j] = ef_fukiMessage[i][j].Length;
			}
			head_off = new int[][] { new int[] { 0, -16 }, new int[] { 0, -16 }, new int[] { 0, -16 }, new int[] { 0, -16 } };
			body_off = new int[][] { new int[] { 0, -8 }, new int[] { 0, -8 }, new int[] { 0, -8 }, new int[] { 0, -8 } };
			BOW_HEAD_F = new int[][] { new int[] { 0, 1, 2 }, new int[] { 0, 1, 2 } };
			MOVE_DIS = new Vector3D();
			CHASE_SPACE = 1500;
			SIT_SPACE = 1000;
			SEAT_EVAX = new int[][] { new int[] { 0, 0 }, new int[] { 0, 0 } };
			SEAT_EVAX_KYABA = new int[][] { new int[] { 0, 0 }, new int[] { 0, 0 } };
			decideMenu_v = new Vector();
		}

		/// <summary> Frames a speech bubble stays. </summary>
		public const int FUKIDASHI_TIME = 60;

		/// <summary> One frame: the head commands run until one has to go on next frame. </summary>
		public void Update()
		{
			state_cnt++;
			if (fadeInFrame_ < FADEIN_TIME) fadeInFrame_++;
			if (head_optCnt > 0) head_optCnt--;
			for (int guard = 0; guard < 64 && script_.Size() > 0; guard++)
			{
				int[] c = (int[])script_.ElementAt(0);
				insertScriptIndex_ = 1;
				bool done = RunCommand(c);
				insertScriptIndex_ = -1;
				if (!done) break;
				script_.RemoveElement(c);
			}
			Camera.ConvertGlobalToScreen(pos, screen_pos);
		}

		/// <summary> Runs one command; true when it is finished. </summary>
		private bool RunCommand(int[] c)
		{
			Map map = apdat_.GetMaps()[map_id];
			switch (c[0])
			{
				case SCR_MOVE:
					return MoveTo(map.GetObj(c[1]), job == JOB_CUSTOMER ? HUMAN_V : CLERK_V);
				case SCR_MOVE_SPEED:
					return MoveTo(map.GetObj(c[1]), c[2] == HUMAN_SPEED_CLERKIDLE ? CLERK_V_IDLE : CLERK_V);
				case SCR_MOVE_SEARCH:
					if (apdat_.hm.SetRouteStart(map, this, map.GetObj(c[1]), c[2])) apdat_.hm.SetRouteEnd(map, this);
					return true;
				case SCR_MOVE_SUBSTOREIN:
					// A companion follows the leader until the leader seats the party.
					if (group != null) WalkTo(group.leader.pos, HUMAN_V, CHASE_SPACE);
					return false;
				case SCR_MOVE_SUBSTOREOUT:
					if (group != null) WalkTo(group.leader.pos, HUMAN_V, CHASE_SPACE);
					return group == null || group.leader.state == STATE_REST_END;
				case SCR_MOVE_KITANIMEPOS:
					{
						Vector3D p = NearestKitAnimePos(map, c[1]);
						return p == null || WalkTo(p, CLERK_V, 0);
					}
				case SCR_MINIGAME_MOVEPOS:
					pos.x_ += c[2];
					if ((c[2] >= 0 && pos.x_ >= c[1]) || (c[2] < 0 && pos.x_ <= c[1]))
					{
						pos.x_ = c[1];
						return true;
					}
					return false;
				case SCR_WAIT:
				case SCR_WAIT_UNTILSEC:
					return --c[1] < 0;
				case SCR_CHANGE_STATE:
					ChangeState(c[1]);
					return true;
				case SCR_CHANGE_NEXTSTATE:
					ChangeNextState();
					return true;
				case SCR_PROC_NEXTSTATE_INIT:
					ProcNextStateInit();
					return true;
				case SCR_STOREOUT:
					state = STATE_REST_END;
					flag_ = BitUtil.On(flag_, FLG_NOTDISP);
					if (group != null && group.leader == this)
					{
						for (int i = 0; i < group.sub.Length; i++)
						{
							group.sub[i].ClearScript();
							group.sub[i].state = STATE_REST_END;
						}
					}
					return true;
				case SCR_STOREOUT_CLERK:
					flag_ = BitUtil.On(flag_, FLG_NOTDISP);
					return true;
				case SCR_SITCHAIR:
					return SitChair(map.GetObj(c[1]));
				case SCR_SITCHAIR_GROUP:
					SitChairGroup(map.GetObj(c[1]));
					return true;
				case SCR_PARTCHAIR:
					if (!Proc_partChair()) return false;
					moveNode_p1 = use_tableEntranceNode;
					moveNode_p2 = use_tableEntranceNode;
					return true;
				case SCR_REGI:
					return Proc_regi(c[1]);
				case SCR_BOW:
					return Proc_bow();
				case SCR_EAT:
					flag_ = BitUtil.On(flag_, FLG_EATING);
					// The leader (or a lone customer) stops eating after HUMAN_EATING_TIME frames of the state.
					if ((group == null || group.leader == this) && state == STATE_REST_EATING && state_cnt >= HUMAN_EATING_TIME)
					{
						flag_ = BitUtil.Off(flag_, FLG_EATING);
						AddCommandChangeNextState();
					}
					else
					{
						Proc_eat(c[1]);
					}
					return true;
				case SCR_IDLE:
					// The order is given once the table reaches state 4 and CLERK_OLDER_WAIT frames have passed; the
					// customer then waits for the dish.
					if (c[1] == IDLE_OLDER && (group == null || group.leader == this) && use_tableSetMath != null && use_tableSetMath.state >= 4
						&& state_cnt >= CLERK_OLDER_WAIT)
						AddCommandChangeNextState();
					else
						Proc_idle(c[1]);
					return true;
				case SCR_IDLE_CLERK:
					// No step found: the clerk idles on after the waits.
					if (!Proc_idleClerk(c[1])) AddCommandIdleClerk(IDLE_CLERK_NORMAL);
					return true;
				case SCR_IDLE_KITCHEN:
					Proc_idleKitchen(c[1]);
					return true;
				case SCR_IDLE_KITSTUDY:
					Proc_idleKitStudy(c[1]);
					return true;
				case SCR_CHANGE_SEB:
					seb = c[1];
					seb_opt = c[2];
					frame = 0;
					return true;
				case SCR_CHANGE_DIRECT:
					direct = c[1];
					return true;
				case SCR_CHANGE_DISHSTATE:
					apdat_.hm.ChangeDishState(map_id, c[1], c[2]);
					return true;
				case SCR_FLAG_ON:
					flag_ = BitUtil.On(flag_, c[1]);
					return true;
				case SCR_FLAG_OFF:
					flag_ = BitUtil.Off(flag_, c[1]);
					return true;
				case SCR_MAPFLAG_ON:
					map.flag_ = BitUtil.On(map.flag_, c[1]);
					return true;
				case SCR_SETFRAME:
					frame = c[1];
					return true;
				case SCR_EFFECT:
					apdat_.AddEffect(c[1], c[2], c[5], c[6], c[3], c[4]);
					return true;
				case SCR_MONEY:
					PlayerData.GetInstance().money_ += c[1];
					return true;
				case SCR_DECIDE_CLERK_ACT:
					Proc_decideClerkAct();
					return true;
				case SCR_SETMATH_CHANGESTATE:
					map.setmath_node[c[1]].state = c[2];
					return true;
				case SCR_SETMATH_REGIST_TABLEOPT:
					// Option 0 is a dish put in front of this customer.
					if (c[1] == 0) dish_num++;
					return true;
				case SCR_FUKIDASHI:
					Proc_registFukidashi(c[1], c[2], c[3]);
					return true;
				case SCR_KITACT_SETPARAM:
					Proc_KitAnimeSetParam(c[1], c[2]);
					return true;
				case SCR_CLERKADDEXP:
					PlayerData.GetInstance().GetExp(this, c[1]);
					return true;
			}
			return true;
		}

		/// <summary> Walks to a node and stands on it; true on arrival. </summary>
		private bool MoveTo(MoveNode node, float speed)
		{
			moveNode_p2 = node;
			SetDirect(this, new int[] { node.data[MoveNode.INFO_X], node.data[MoveNode.INFO_Y] },
				new int[] { moveNode_p1.data[MoveNode.INFO_X], moveNode_p1.data[MoveNode.INFO_Y] });
			if (!WalkTo(node.global_pos, speed, 0)) return false;
			moveNode_p1 = node;
			return true;
		}

		/// <summary> One step of at most speed toward goal, stopping space short of it; true once there. </summary>
		private bool WalkTo(Vector3D goal, float speed, float space)
		{
			old_pos.Set(pos);
			float dx = goal.x_ - pos.x_;
			float dz = goal.z_ - pos.z_;
			float dist = (float)System.Math.Sqrt(dx * dx + dz * dz);
			if (dist <= space + speed)
			{
				if (dist > space)
				{
					pos.x_ = goal.x_ - dx * space / dist;
					pos.z_ = goal.z_ - dz * space / dist;
				}
				return true;
			}
			pos.x_ += dx * speed / dist;
			pos.z_ += dz * speed / dist;
			return false;
		}

		private Vector3D NearestKitAnimePos(Map map, int kitAnimeId)
		{
			Vector3D best = null;
			float bestDis = float.MaxValue;
			for (int i = 0; i < map.kitanime_pos[kitAnimeId].Size(); i++)
			{
				Vector3D p = (Vector3D)map.kitanime_pos[kitAnimeId].ElementAt(i);
				float d = java.lang.JMath.Abs(p.x_ - pos.x_) + java.lang.JMath.Abs(p.z_ - pos.z_);
				if (d < bestDis) { bestDis = d; best = p; }
			}
			return best;
		}

		/// <summary> Steps from the table's node into the chair (chair 0 left, 1 right) and sits down. </summary>
		private bool SitChair(MoveNode node)
		{
			Vector3D chair = new Vector3D();
			chair.x_ = node.global_pos.x_ + (GetChairId() == 0 ? -SIT_SPACE : SIT_SPACE);
			chair.z_ = node.global_pos.z_ - SIT_SPACE;
			if (!WalkTo(chair, HUMAN_V_INTABLE, 0)) return false;
			seb = GetChairId() == 0 ? SEB_H_SIT_WAIT1_FRONT : SEB_H_SIT_WAIT1_BACK;
			direct = GetChairId() == 0 ? 2 : 0;
			return true;
		}

		/// <summary> The leader reached the table: each companion takes the next chair and its place in the order. </summary>
		private void SitChairGroup(MoveNode node)
		{
			group_older = 0;
			if (group == null) return;
			for (int i = 0; i < group.sub.Length; i++)
			{
				Human h = group.sub[i];
				h.ClearScript();
				h.pos.Set(node.global_pos);
				h.moveNode_p1 = node;
				h.moveNode_p2 = node;
				h.use_chairId = (use_chairId + i + 1) % 2;
				h.group_older = i + 1;
				h.AddCommand(new int[] { SCR_SITCHAIR, node.data[MoveNode.INFO_ID] });
			}
		}

		/// <summary>
		/// A plan guest orders once the player has closed its window: the menu it decides, as a customer orders in
		/// state 5. With no menu to decide, it is sent home.
		/// </summary>
		public void OrderPlanGuest()
		{
			int menuSet_index = DecideMenu();
			if (menuSet_index == -1)
			{
				SetForceReturn();
				return;
			}
			Menu menu = apdat_.menu_[p_data.now_store[map_id].menu_set[menuSet_index]];
			older_menu.AddElement(new int[] { menu.id_, DecideMenuOlderNum(menuSet_index, this) });
			apdat_.hm.OlderDish(map_id, use_tableSetMath.index, menu.id_);
			PlayerData.CustomerGetStoreEva(1, this);
		}

		/// <summary> The table's index as loaded, before Deserialize2 turns it into use_tableSetMath; -1 for none. </summary>
		public int GetSavedTableIndex()
		{
			return use_smId;
		}

		/// <summary> The chair this person sits on: 0 or 1. </summary>
		public int GetChairId()
		{
			return use_chairId;
		}

		/// <summary> How many of the party sit on this person's chair side. </summary>
		public int GetSeatMax()
		{
			Human leader = group == null ? this : group.leader;
			int count = leader.use_chairId == use_chairId ? 1 : 0;
			if (group != null)
			{
				for (int i = 0; i < group.sub.Length; i++)
				{
					if (group.sub[i].use_chairId == use_chairId) count++;
				}
			}
			return count;
		}

		/// <summary> This person's place among those on the same chair side, from 0. </summary>
		public int GetSeatIndex()
		{
			if (group == null) return 0;
			int index = 0;
			if (group.leader != this && group.leader.use_chairId == use_chairId) index++;
			for (int i = 0; i < group.sub.Length && group.sub[i] != this; i++)
			{
				if (group.sub[i].use_chairId == use_chairId) index++;
			}
			return index;
		}

		public void ClearScript()
		{
			script_.RemoveAllElements();
			if (insertScriptIndex_ != -1) insertScriptIndex_ = 0;
		}

		private void AddCommand(int[] command)
		{
			if (insertScriptIndex_ == -1 || insertScriptIndex_ > script_.Size())
			{
				script_.AddElement(command);
			}
			else
			{
				script_.InsertElementAt(command, insertScriptIndex_++);
			}
		}

		/// <summary> The human h will step from node into its chair. </summary>
		public void Proc_registSitChair(Human h, MoveNode node)
		{
			h.AddCommand(new int[] { SCR_SITCHAIR, node.data[MoveNode.INFO_ID] });
		}

		/// <summary> The human h will step into its chair from its table node. </summary>
		public void Proc_registSitChair2(Human h)
		{
			h.AddCommand(new int[] { SCR_SITCHAIR, h.use_tableEntranceNode.data[MoveNode.INFO_ID] });
		}

		/// <summary> The human h will leave its chair for its table node. </summary>
		public void Proc_registPartChair(Human h)
		{
			h.AddCommand(new int[] { SCR_PARTCHAIR });
		}

		/// <summary> Shows a speech bubble of that kind at once. </summary>
		public void Proc_registFukidashi(int a, int msgKind, int msgIndex)
		{
			head_opt = msgKind * 100 + msgIndex;
			head_optCnt = FUKIDASHI_TIME;
		}

		public void Proc_registStudyFukidashi(int a, int msgKind, int msgIndex)
		{
			Proc_registFukidashi(a, msgKind, msgIndex);
		}

		/// <summary> The line of the bubble shown now, or null. </summary>
		public string GetFukidashi()
		{
			if (head_optCnt <= 0) return null;
			return ef_fukiMessage[head_opt / 100][head_opt % 100];
		}

		public void AddCommandMove(int nodeId) { AddCommand(new int[] { SCR_MOVE, nodeId }); }
		public void AddCommandMoveOnSpeed(int nodeId, int speed) { AddCommand(new int[] { SCR_MOVE_SPEED, nodeId, speed }); }
		public void AddCommandMoveSearch(int nodeId, int moveLine) { AddCommand(new int[] { SCR_MOVE_SEARCH, nodeId, moveLine }); }
		public void AddCommandMoveSubStoreOut() { AddCommand(new int[] { SCR_MOVE_SUBSTOREOUT }); }
		public void AddCommandMoveSubStoreIn() { AddCommand(new int[] { SCR_MOVE_SUBSTOREIN }); }
		public void AddCommandMoveKitAnimePos(int kitAnimeId) { AddCommand(new int[] { SCR_MOVE_KITANIMEPOS, kitAnimeId }); }
		public void AddCommandMGMoveX(int x, int vx) { AddCommand(new int[] { SCR_MINIGAME_MOVEPOS, x, vx }); }
		public void AddCommandWait(int frames) { AddCommand(new int[] { SCR_WAIT, frames }); }
		public void AddCommandWaitStop(int frames) { AddCommand(new int[] { SCR_WAIT_UNTILSEC, frames }); }
		public void AddCommandChangeState(int state) { AddCommand(new int[] { SCR_CHANGE_STATE, state }); }
		public void AddCommandChangeNextState() { AddCommand(new int[] { SCR_CHANGE_NEXTSTATE }); }
		public void AddCommandProcNextStateInit() { AddCommand(new int[] { SCR_PROC_NEXTSTATE_INIT }); }
		public void AddCommandStoreOut() { AddCommand(new int[] { SCR_STOREOUT }); }
		public void AddCommandStoreOutClerk() { AddCommand(new int[] { SCR_STOREOUT_CLERK }); }
		public void AddCommandSitChairGroup(int nodeId) { AddCommand(new int[] { SCR_SITCHAIR_GROUP, nodeId }); }
		public void AddCommandRegi(bool flag) { AddCommand(new int[] { SCR_REGI, flag ? 1 : 0 }); }
		public void AddCommandBow() { AddCommand(new int[] { SCR_BOW }); }
		public void AddCommandEat(int eatMode) { AddCommand(new int[] { SCR_EAT, eatMode }); }
		public void AddCommandIdle(int idleMode) { AddCommand(new int[] { SCR_IDLE, idleMode }); }
		public void AddCommandIdleClerk(int idleMode) { AddCommand(new int[] { SCR_IDLE_CLERK, idleMode }); }
		public void AddCommandIdleKitchen(int idleMode) { AddCommand(new int[] { SCR_IDLE_KITCHEN, idleMode }); }
		public void AddCommandIdleKitStudy(int idleMode) { AddCommand(new int[] { SCR_IDLE_KITSTUDY, idleMode }); }
		public void AddCommandChangeSeb(int seb) { AddCommand(new int[] { SCR_CHANGE_SEB, seb, SEB_OPT_NOTHING }); }
		public void AddCommandChangeSeb(int seb, int sebOpt) { AddCommand(new int[] { SCR_CHANGE_SEB, seb, sebOpt }); }
		/// <summary> The sitting pose of that chair. </summary>
		public void AddCommandBaseSit(int chairId) { AddCommandChangeSeb(chairId == 0 ? SEB_H_SIT_WAIT1_FRONT : SEB_H_SIT_WAIT1_BACK); }
		public void AddCommandChangeDirect(int direct) { AddCommand(new int[] { SCR_CHANGE_DIRECT, direct }); }
		public void AddCommandChangeDishState(int smIndex, int state) { AddCommand(new int[] { SCR_CHANGE_DISHSTATE, smIndex, state }); }
		public void AddCommandFlagOn(int bits) { AddCommand(new int[] { SCR_FLAG_ON, bits }); }
		public void AddCommandFlagOff(int bits) { AddCommand(new int[] { SCR_FLAG_OFF, bits }); }
		public void AddCommandMapFlagOn(int bits) { AddCommand(new int[] { SCR_MAPFLAG_ON, bits }); }
		public void AddCommandSetFrame(int frame) { AddCommand(new int[] { SCR_SETFRAME, frame }); }
		public void AddCommandEffect(int effectId, int mapId, int a, int time, int x = 0, int y = 0) { AddCommand(new int[] { SCR_EFFECT, effectId, mapId, a, time, x, y }); }
		public void AddCommandMoney(int money, int mapId, int a, int b) { AddCommand(new int[] { SCR_MONEY, money, mapId, a, b }); }
		public void AddCommandDecideClerkAct() { AddCommand(new int[] { SCR_DECIDE_CLERK_ACT }); }
		public void AddCommandSetMathChangeState(int smIndex, int state) { AddCommand(new int[] { SCR_SETMATH_CHANGESTATE, smIndex, state }); }
		public void AddCommandRegistTableOpt(int a, int menuId, int groupOlder, int chairId, int seatMax, int seatIndex, int wait, int smIndex)
		{
			AddCommand(new int[] { SCR_SETMATH_REGIST_TABLEOPT, a, menuId, groupOlder, chairId, seatMax, seatIndex, wait, smIndex });
		}
		public void AddCommandFukidashi(int a, int msgKind, int msgIndex) { AddCommand(new int[] { SCR_FUKIDASHI, a, msgKind, msgIndex }); }
		public void AddCommandKitAnimeSetParam(int kitAnimeId, int mode) { AddCommand(new int[] { SCR_KITACT_SETPARAM, kitAnimeId, mode }); }
		public void AddCommandClerkAddExp(int kind) { AddCommand(new int[] { SCR_CLERKADDEXP, kind }); }
	}
}
