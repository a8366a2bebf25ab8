using java.util;
using kairo.unity.util;
using data;
using main;

namespace game
{
	/// <summary>
	/// The people of each store map: customers (humans_s), clerks (clerks_s), parties (groups_s) and the ordered
	/// dishes (dishs, each {table index, menu id, state}). Dish states: 0 ordered, 1 to be cooked, 2 cooking,
	/// 3 cooked, 4 carried to the counter, 5 on the counter, 6 carried to the table.
	/// </summary>
	public class HumanManager
	{
		public const int MAP_NUM = 3;
		/// <summary> Frames between two arrivals: ARRIVE_INTERVAL plus up to as many again. </summary>
		public const int ARRIVE_INTERVAL = 150;
		public const int CUSTOMER_MAX = 6;
		/// <summary> One customer in GROUP_RATE comes with a companion. </summary>
		public const int GROUP_RATE = 4;

		public Vector[] humans_s = new Vector[MAP_NUM];
		public Vector[] clerks_s = new Vector[MAP_NUM];
		public Vector[] groups_s = new Vector[MAP_NUM];
		public Vector[] dishs = new Vector[MAP_NUM];
		public int[] arriveWait_ = new int[MAP_NUM];
		private int humanId_;

		public HumanManager()
		{
			for (int i = 0; i < MAP_NUM; i++)
			{
				humans_s[i] = new Vector();
				clerks_s[i] = new Vector();
				groups_s[i] = new Vector();
				dishs[i] = new Vector();
			}
		}

		public Vector GetHumans_s(int mapId) { return humans_s[mapId]; }
		public Vector GetClerks_s(int mapId) { return clerks_s[mapId]; }
		public Vector GetGroup_s(int mapId) { return groups_s[mapId]; }

		/// <summary> The customer of the map with that id, or null. </summary>
		public Human GetHuman(int mapId, int id)
		{
			for (int i = 0; i < humans_s[mapId].Size(); i++)
			{
				if (((Human)humans_s[mapId].ElementAt(i)).id == id) return (Human)humans_s[mapId].ElementAt(i);
			}
			return null;
		}

		/// <summary> A clerk of the map, at home (the clerks' return node, state 33) until the store opens. </summary>
		public void AddClerk(int map, int jobInfo, int id)
		{
			Map mapo = AppData.maps_[map];
			Human h = new Human();
			h.Init(humanId_++, map, Human.JOB_CLERK, jobInfo, id);
			MoveNode home = (MoveNode)mapo.GetMoveNodeFromProperty(MoveNode.PROPERTY_RETURN_CLERK, false).ElementAt(0);
			Place(h, home);
			h.flag_ = BitUtil.On(h.flag_, Human.FLG_NOTDISP);
			h.ChangeState(Human.STATE_REST_C_RETURN);
			clerks_s[map].AddElement(h);
		}

		private static void Place(Human h, MoveNode node)
		{
			h.moveNode_p1 = node;
			h.moveNode_p2 = node;
			h.pos.Set(node.global_pos);
			Camera.ConvertGlobalToScreen(h.pos, h.screen_pos);
		}

		public void OlderDish(int mapId, int smIndex, int menuId)
		{
			dishs[mapId].AddElement(new int[] { smIndex, menuId, 0 });
		}

		public void ChangeDishState(int mapId, int smIndex, int state)
		{
			for (int i = 0; i < dishs[mapId].Size(); i++)
			{
				int[] d = (int[])dishs[mapId].ElementAt(i);
				if (d[0] == smIndex) { d[2] = state; return; }
			}
		}

		public void FinishDish(int mapId, int smIndex)
		{
			for (int i = dishs[mapId].Size() - 1; i >= 0; i--)
			{
				if (((int[])dishs[mapId].ElementAt(i))[0] == smIndex) dishs[mapId].RemoveElementAt(i);
			}
		}

		/// <summary> For each table, its node on the given side. </summary>
		public Vector GetToTableNodes(Map map, int direct, int job)
		{
			Vector v = new Vector();
			for (int i = 0; i < map.setmath_node.Length; i++)
			{
				v.AddElement(map.setmath_node[i].toTable_node[direct]);
			}
			return v;
		}

		/// <summary>
		/// Plans a route from the node the human stands on to goal, over edges whose line bits meet moveLine, into
		/// human.route_data; false when there is none. SetRouteEnd then queues the moves.
		/// </summary>
		public bool SetRouteStart(Map map, Human human, MoveNode goal, int moveLine)
		{
			human.route_data.RemoveAllElements();
			MoveNode start = human.moveNode_p1;
			if (start == null || goal == null) return false;
			if (start == goal) return true;
			RouteSearch rs = RouteSearch.GetInstance();
			rs.LoadNodeData(map);
			return rs.SetRouteMain(map, start, goal, human.route_data, moveLine, human);
		}

		/// <summary> Queues a move to each node of the planned route; mode 1 walks at the idle clerks' speed. </summary>
		public void SetRouteEnd(Map map, Human human, int mode = 0)
		{
			for (int i = 0; i < human.route_data.Size(); i++)
			{
				int id = ((java.lang.JInteger)human.route_data.ElementAt(i)).IntValue();
				if (mode == Human.HUMAN_SPEED_CLERKIDLE)
					human.AddCommandMoveOnSpeed(id, Human.HUMAN_SPEED_CLERKIDLE);
				else
					human.AddCommandMove(id);
			}
			human.route_data.RemoveAllElements();
		}

		/// <summary>
		/// One frame of a store map: clerks go to work or home with the business hours, customers arrive, the
		/// head of the entrance queue is seated, idle clerks are given tables and dishes, everyone's script runs,
		/// and customers who left are removed.
		/// </summary>
		public void Update(int mapId)
		{
			AppData apdat = AppData.GetInstance();
			Map map = AppData.maps_[mapId];
			if (map == null || PlayerData.GetInstance().now_store[mapId] == null) return;
			bool open = apdat.frmGame_.ChBusinessHour();

			for (int i = 0; i < clerks_s[mapId].Size(); i++)
			{
				Human c = (Human)clerks_s[mapId].ElementAt(i);
				if (open && c.state == Human.STATE_REST_C_RETURN && c.script_.Size() == 0)
					c.Proc_goingWork(0);
				else if (!open && humans_s[mapId].Size() == 0 && (c.state == Human.STATE_REST_C_IDLE || c.state == Human.STATE_REST_CK_IDLE))
					c.Proc_returnWork(c.job_info == Human.JOB_INFO_FLOOR && HallAtWork(mapId) == 1 ? 1 : 0);
			}
			if (open && --arriveWait_[mapId] <= 0)
			{
				arriveWait_[mapId] = ARRIVE_INTERVAL + GameUtil.Random(ARRIVE_INTERVAL);
				if (humans_s[mapId].Size() < CUSTOMER_MAX) Appear(map, mapId);
			}
			SeatEntrance(map, mapId, open);
			HandTasks(map, mapId);

			for (int i = 0; i < clerks_s[mapId].Size(); i++)
			{
				((Human)clerks_s[mapId].ElementAt(i)).Update();
			}
			for (int i = 0; i < humans_s[mapId].Size(); i++)
			{
				Human h = (Human)humans_s[mapId].ElementAt(i);
				// A companion that has left its chair while its leader goes to pay follows the leader out.
				if (h.group != null && h.group.leader != h && h.state != Human.STATE_REST_SUB_WALK_STOREOUT && h.script_.Size() == 0
					&& h.group.leader.state >= Human.STATE_REST_MOVE_REGI && h.group.leader.state <= Human.STATE_REST_FORCERETURN)
					h.ChangeState(Human.STATE_REST_SUB_WALK_STOREOUT);
				h.Update();
				if (h.state != Human.STATE_REST_END) h.Proc_chForceReturn();
				// A plan guest who has paid and leaves ends the plan.
				if (h.managePlan_id_ != -1 && h.state == Human.STATE_REST_RETURN) apdat.mplan_[h.managePlan_id_].ChangeState(ManagePlan.STATE_DONE);
			}
			for (int i = humans_s[mapId].Size() - 1; i >= 0; i--)
			{
				Human h = (Human)humans_s[mapId].ElementAt(i);
				if (h.state != Human.STATE_REST_END) continue;
				humans_s[mapId].RemoveElementAt(i);
				map.ps_entrance.RemoveElement(h);
				map.ps_regi.RemoveElement(h);
				if (h.group != null && h.group.leader == h) groups_s[mapId].RemoveElement(h.group);
			}
		}

		/// <summary> A customer, sometimes with a companion, appears at an appear node and walks to the entrance. </summary>
		private void Appear(Map map, int mapId)
		{
			Vector appear = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_LINENODE_APPEAR, true);
			Vector entrance = map.GetMoveNodeFromProperty(MoveNode.PROPERTY_ENTRANCE_CUSTOMER, false);
			if (appear.Size() == 0 || entrance.Size() == 0) return;
			MoveNode from = (MoveNode)appear.ElementAt(GameUtil.Random(appear.Size()));
			int plan = PlanGuest();
			Human leader = NewCustomer(mapId, from, plan);
			if (!SetRouteStart(map, leader, (MoveNode)entrance.ElementAt(0), MoveNode.LINE_PROCESSION)) return;
			humans_s[mapId].AddElement(leader);
			leader.ChangeState(Human.STATE_REST_START);
			SetRouteEnd(map, leader);
			leader.AddCommandChangeState(Human.STATE_REST_ENTRANCE);
			if (plan == -1 && GameUtil.Random(GROUP_RATE) == 0)
			{
				Group g = new Group();
				g.leader = leader;
				g.sub = new Human[] { NewCustomer(mapId, from, -1) };
				leader.group = g;
				g.sub[0].group = g;
				humans_s[mapId].AddElement(g.sub[0]);
				g.sub[0].ChangeState(Human.STATE_REST_SUB_WALK_STOREIN);
				groups_s[mapId].AddElement(g);
			}
		}

		/// <summary> The management plan in progress that brings its guest now, or -1: one plan guest is in the stores at a time. </summary>
		private int PlanGuest()
		{
			ManagePlan[] plans = AppData.GetInstance().mplan_;
			for (int m = 0; m < MAP_NUM; m++)
			{
				for (int i = 0; i < humans_s[m].Size(); i++)
				{
					if (((Human)humans_s[m].ElementAt(i)).managePlan_id_ != -1) return -1;
				}
			}
			for (int i = 0; i < plans.Length; i++)
			{
				if (plans[i].state_ == ManagePlan.STATE_PROGRESS && plans[i].taskOpt_obj_ != -1) return i;
			}
			return -1;
		}

		/// <summary> A customer of a guest type the store draws, or plan's guest when plan is not -1. </summary>
		private Human NewCustomer(int mapId, MoveNode node, int plan)
		{
			Human h = new Human();
			if (plan == -1)
			{
				h.Init(humanId_++, mapId, Human.JOB_CUSTOMER, Human.JOB_INFO_CUSTOMER);
			}
			else
			{
				h.Init(humanId_++, mapId, Human.JOB_CUSTOMER, Human.JOB_INFO_CUSTOMER, AppData.GetInstance().mplan_[plan].taskOpt_obj_);
				h.managePlan_id_ = plan;
			}
			AppData.GetInstance().guest_[h.data_index].come_num_++;
			Place(h, node);
			return h;
		}

		/// <summary> Those who reached the entrance queue up; the first leader or lone customer is seated when a table is free. </summary>
		private void SeatEntrance(Map map, int mapId, bool open)
		{
			for (int i = 0; i < humans_s[mapId].Size(); i++)
			{
				Human h = (Human)humans_s[mapId].ElementAt(i);
				if (h.state != Human.STATE_REST_ENTRANCE || h.script_.Size() > 0 || map.ps_entrance.IndexOf(h) != -1) continue;
				map.ps_entrance.AddElement(h);
				if (h.group != null)
				{
					for (int j = 0; j < h.group.sub.Length; j++) map.ps_entrance.AddElement(h.group.sub[j]);
				}
			}
			bool free = false;
			for (int i = 0; i < map.setmath_node.Length; i++)
			{
				if (map.setmath_node[i].state == 0) free = true;
			}
			// Proc_decideSeat refuses outside business hours: the customer then goes home.
			for (int i = 0; (free || !open) && i < map.ps_entrance.Size(); i++)
			{
				Human h = (Human)map.ps_entrance.ElementAt(i);
				if (h.group != null && h.group.leader != h) continue;
				if (!h.Proc_decideSeat()) h.ChangeState(Human.STATE_REST_FORCERETURN);
				break;
			}
		}

		/// <summary> Hall clerks not (yet) on their way home. </summary>
		private int HallAtWork(int mapId)
		{
			int count = 0;
			for (int i = 0; i < clerks_s[mapId].Size(); i++)
			{
				Human c = (Human)clerks_s[mapId].ElementAt(i);
				if (c.job_info == Human.JOB_INFO_FLOOR && c.state != Human.STATE_REST_C_RETURN) count++;
			}
			return count;
		}

		/// <summary>
		/// Hands waiting tables and dishes to idle clerks: orders, ready dishes and the register to the hall, cooking
		/// and carrying to the kitchen. A customer who comes to pay joins ps_regi; a clerk waiting at the register
		/// rings up the first of them who is paying.
		/// </summary>
		private void HandTasks(Map map, int mapId)
		{
			Human regi = null;
			for (int i = 0; i < humans_s[mapId].Size(); i++)
			{
				Human h = (Human)humans_s[mapId].ElementAt(i);
				if (h.state == Human.STATE_REST_MOVE_REGI && h.dish_num > 0 && map.ps_regi.IndexOf(h) == -1) map.ps_regi.AddElement(h);
			}
			for (int i = 0; i < clerks_s[mapId].Size(); i++)
			{
				Human c = (Human)clerks_s[mapId].ElementAt(i);
				if (c.state >= Human.STATE_REST_C_MOVE_REGI && c.state <= Human.STATE_REST_C_REGI) regi = c;
			}
			if (regi == null && map.ps_regi.Size() > 0)
			{
				regi = IdleClerk(mapId, Human.JOB_INFO_FLOOR);
				if (regi != null) regi.ChangeState(Human.STATE_REST_C_MOVE_REGI);
			}
			if (regi != null && regi.state == Human.STATE_REST_C_WAIT_REGI && map.ps_regi.Size() > 0
				&& ((Human)map.ps_regi.ElementAt(0)).state == Human.STATE_REST_REGI)
			{
				map.ps_regi.RemoveElementAt(0);
				regi.ClearScript();
				regi.ChangeState(Human.STATE_REST_C_REGI);
			}
			for (int i = 0; i < map.setmath_node.Length; i++)
			{
				SetMath sm = map.setmath_node[i];
				if (sm.state != 2 || Targeted(mapId, sm.index)) continue;
				Human c = IdleClerk(mapId, Human.JOB_INFO_FLOOR);
				if (c == null) break;
				Assign(c, sm.index, Human.STATE_REST_C_GET_OLDER);
			}
			Human hall = IdleClerk(mapId, Human.JOB_INFO_FLOOR);
			if (hall != null)
			{
				int carry = AppData.GetInstance().clerkData_[hall.data_index].GetDishCarryNum();
				for (int i = 0; i < dishs[mapId].Size() && hall.clerk_targetSmIndex.Size() < carry; i++)
				{
					int[] d = (int[])dishs[mapId].ElementAt(i);
					if (d[2] == 5 && !Targeted(mapId, d[0])) hall.clerk_targetSmIndex.AddElement(new java.lang.JInteger(d[0]));
				}
				if (hall.clerk_targetSmIndex.Size() > 0)
				{
					hall.ClearScript();
					hall.ChangeState(Human.STATE_REST_C_DISH_CARRY_PRI);
				}
			}
			for (int i = 0; i < dishs[mapId].Size(); i++)
			{
				int[] d = (int[])dishs[mapId].ElementAt(i);
				if (d[2] != 0 && (d[2] != 3 || Targeted(mapId, d[0]))) continue;
				Human k = IdleClerk(mapId, Human.JOB_INFO_KITCHEN);
				if (k == null) break;
				if (d[2] == 0)
				{
					d[2] = 1;
					Assign(k, d[0], Human.STATE_REST_CK_SEASONING);
				}
				else
				{
					Assign(k, d[0], Human.STATE_REST_CK_CARRYDISH);
				}
			}
		}

		private static void Assign(Human clerk, int smIndex, int state)
		{
			clerk.clerk_targetSmIndex.AddElement(new java.lang.JInteger(smIndex));
			clerk.ClearScript();
			clerk.ChangeState(state);
		}

		/// <summary> An idle clerk at work: hall (state 17) for JOB_INFO_FLOOR, kitchen (state 30) otherwise. </summary>
		private Human IdleClerk(int mapId, int jobInfo)
		{
			for (int i = 0; i < clerks_s[mapId].Size(); i++)
			{
				Human c = (Human)clerks_s[mapId].ElementAt(i);
				if (c.clerk_targetSmIndex.Size() > 0) continue;
				if (jobInfo == Human.JOB_INFO_FLOOR ? (c.job_info == Human.JOB_INFO_FLOOR && c.state == Human.STATE_REST_C_IDLE)
					: (c.job_info != Human.JOB_INFO_FLOOR && c.state == Human.STATE_REST_CK_IDLE))
					return c;
			}
			return null;
		}

		private bool Targeted(int mapId, int smIndex)
		{
			for (int i = 0; i < clerks_s[mapId].Size(); i++)
			{
				if (((Human)clerks_s[mapId].ElementAt(i)).clerk_targetSmIndex.IndexOf(new java.lang.JInteger(smIndex)) != -1) return true;
			}
			return false;
		}

		/// <summary>
		/// Per map: customers, clerks, parties (the leader's and members' places in humans_s) and dishes. Human.Serialize
		/// writes a party as its place in groups_s, so the parties are read back in the same order.
		/// </summary>
		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteInt(os, humanId_);
			for (int m = 0; m < MAP_NUM; m++)
			{
				WriteHumans(os, humans_s[m]);
				WriteHumans(os, clerks_s[m]);
				StreamUtil.WriteInt(os, groups_s[m].Size());
				for (int i = 0; i < groups_s[m].Size(); i++)
				{
					Group g = (Group)groups_s[m].ElementAt(i);
					StreamUtil.WriteInt(os, humans_s[m].IndexOf(g.leader));
					StreamUtil.WriteInt(os, g.sub.Length);
					for (int j = 0; j < g.sub.Length; j++) StreamUtil.WriteInt(os, humans_s[m].IndexOf(g.sub[j]));
				}
				StreamUtil.WriteInt(os, dishs[m].Size());
				for (int i = 0; i < dishs[m].Size(); i++)
				{
					int[] d = (int[])dishs[m].ElementAt(i);
					for (int j = 0; j < 3; j++) StreamUtil.WriteInt(os, d[j]);
				}
				StreamUtil.WriteInt(os, arriveWait_[m]);
			}
		}

		private static void WriteHumans(java.io.OutputStream os, Vector v)
		{
			StreamUtil.WriteInt(os, v.Size());
			for (int i = 0; i < v.Size(); i++) ((Human)v.ElementAt(i)).Serialize(os);
		}

		private static void ReadHumans(java.io.InputStream s, Vector v)
		{
			v.RemoveAllElements();
			int n = StreamUtil.ReadInt(s);
			for (int i = 0; i < n; i++)
			{
				Human h = new Human();
				h.Deserialize(s);
				v.AddElement(h);
			}
		}

		public void Deserialize(java.io.InputStream s)
		{
			humanId_ = StreamUtil.ReadInt(s);
			for (int m = 0; m < MAP_NUM; m++)
			{
				ReadHumans(s, humans_s[m]);
				ReadHumans(s, clerks_s[m]);
				groups_s[m].RemoveAllElements();
				int n = StreamUtil.ReadInt(s);
				for (int i = 0; i < n; i++)
				{
					Group g = new Group();
					g.leader = (Human)humans_s[m].ElementAt(StreamUtil.ReadInt(s));
					g.sub = new Human[StreamUtil.ReadInt(s)];
					for (int j = 0; j < g.sub.Length; j++) g.sub[j] = (Human)humans_s[m].ElementAt(StreamUtil.ReadInt(s));
					groups_s[m].AddElement(g);
				}
				dishs[m].RemoveAllElements();
				n = StreamUtil.ReadInt(s);
				for (int i = 0; i < n; i++)
				{
					dishs[m].AddElement(new int[] { StreamUtil.ReadInt(s), StreamUtil.ReadInt(s), StreamUtil.ReadInt(s) });
				}
				arriveWait_[m] = StreamUtil.ReadInt(s);
			}
		}

		/// <summary> Once the maps are loaded: each person's saved ids become the party, nodes and table again. </summary>
		public void Deserialize2()
		{
			for (int m = 0; m < MAP_NUM; m++)
			{
				Map map = AppData.maps_[m];
				if (map == null) continue;
				for (int i = 0; i < humans_s[m].Size(); i++) ((Human)humans_s[m].ElementAt(i)).Deserialize2(groups_s[m], map);
				for (int i = 0; i < clerks_s[m].Size(); i++) ((Human)clerks_s[m].ElementAt(i)).Deserialize2(groups_s[m], map);
			}
		}
	}
}
