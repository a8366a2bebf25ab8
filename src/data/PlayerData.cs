using game;
using kairo.unity.util;
using main;

namespace data
{
	/// <summary> The player: money, the stores run in each map slot, the clerks in stock and the visit counts. </summary>
	public class PlayerData
	{
		public const int EFF_MONEY_TIME = 40;
		public const int EFF_KIRAKIRA_TIME = 30;
		public const int EFF_STOREEVA_WAIT = 20;
		public const int START_MONEY = 30000;
		/// <summary> Experience for idling, taking an order, serving, the register and a performance. </summary>
		public static readonly int[] EXP_KIND = new int[] { 1, 10, 10, 10, 10 };
		public const int EXP_LVUP = 100;
		public const int JOB_LV_MAX = 5;

		public static Human kitchen_clerk;
		public static ClerkData menuDev_selectClerk;

		private static PlayerData instance_ = null;

		public int money_;
		public Store[] now_store;
		public int nowStoreNum;
		public java.util.Vector clerks_stock;
		public int extendable_num_;
		/// <summary> Customers seated, per map and month (1..12). </summary>
		public int[][] player_restComeNum;
		public int player_restComeNumTotal;
		public int study_studyRank;
		public int guestState_;
		public int routeSearchNum_;

		public static PlayerData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new PlayerData();
			}
			return instance_;
		}

		/// <summary> The first store in slot 0, no clerks in stock, START_MONEY. </summary>
		public void NewGame()
		{
			AppData apdat = AppData.GetInstance();
			money_ = START_MONEY;
			now_store = new Store[3];
			now_store[0] = apdat.store_[0];
			nowStoreNum = 1;
			clerks_stock = new java.util.Vector();
			extendable_num_ = 0;
			player_restComeNum = java.util.JTool.MakeArray<int[][]>(new int[] { 3, 13 });
			player_restComeNumTotal = 0;
			study_studyRank = -1;
			guestState_ = 0;
		}

		public void ChangeGuestState(int state)
		{
			guestState_ = state;
		}

		/// <summary>
		/// Rates the store for a customer at one step of the visit: root 0 when seated (the table), 1 when
		/// ordering (the menu's charm) and 3 when paying (the hall clerk's service), each out of EVA_POINT_MAX.
		/// Paying also adds the customer's whole rating to the store.
		/// </summary>
		public static void CustomerGetStoreEva(int root, Human human)
		{
			AppData apdat = AppData.GetInstance();
			int point = 0;
			if (root == 0)
			{
				point = GameUtil.RateConvert(human.use_tableSetMath.furniture_set.capacity_, 1, 4, EVA_POINT_MAX / 2, EVA_POINT_MAX, true);
			}
			else if (root == 1)
			{
				int[] older = (int[])human.older_menu.LastElement();
				point = GameUtil.RateConvert(apdat.menu_[older[0]].menu_charm_, 0, 10000, 0, EVA_POINT_MAX, true);
			}
			else if (root == 3)
			{
				point = GameUtil.RateConvert(human.eva_hall, 0, 1000, 0, EVA_POINT_MAX, true);
			}
			human.AddStoreEva(point, root, point * Human.HFMEM_RATE / EVA_POINT_MAX);
			if (root == 3)
			{
				Store store = GetInstance().now_store[human.map_id];
				store.eva_sum_ += human.storeEva_guest;
				store.eva_num_++;
			}
		}
		public const int EVA_POINT_MAX = 3000;

		/// <summary> Adds EXP_KIND[kind] to the clerk's current job; every EXP_LVUP levels the job up, to JOB_LV_MAX. </summary>
		public void GetExp(Human human, int kind)
		{
			ClerkData cd = AppData.GetInstance().clerkData_[human.data_index];
			int job = cd.job_.id_;
			cd.job_exp_[job] += EXP_KIND[kind];
			cd.exp_storage_ += EXP_KIND[kind];
			if (cd.job_lv_[job] < JOB_LV_MAX && cd.job_exp_[job] >= cd.job_lv_[job] * EXP_LVUP)
			{
				cd.LvUp(cd.job_lv_[job]);
			}
		}

		/// <summary>
		/// Recomputes what the stores derive from the tables: the generation draw from each generation's
		/// popularity, and each menu category's bonus from the store's clerks' skills (effect 20 + category).
		/// </summary>
		public void RefreshStoreParam()
		{
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < now_store.Length; i++)
			{
				Store store = now_store[i];
				if (store == null) continue;
				store.popular_generationAry = new java.util.Vector();
				store.popular_sum = 0;
				for (int j = 0; j < apdat.generation_.Length; j++)
				{
					if (apdat.generation_[j].popular_ <= 0) continue;
					store.popular_sum += apdat.generation_[j].popular_;
					store.popular_generationAry.AddElement(new int[] { apdat.generation_[j].id_, store.popular_sum });
				}
				store.menuCateUp_skill_ = new int[MENU_CATEGORY_NUM];
				for (int c = 0; c < MENU_CATEGORY_NUM; c++)
				{
					AddCategorySkill(store, c, store.clerk_kitchen);
					AddCategorySkill(store, c, store.clerk_hall);
				}
			}
		}
		public const int MENU_CATEGORY_NUM = 4;

		private static void AddCategorySkill(Store store, int category, int[] clerks)
		{
			for (int k = 0; k < clerks.Length; k++)
			{
				if (clerks[k] == ClerkData.CLERK_NONE) continue;
				store.menuCateUp_skill_[category] += Skill.GetSkillEffect(20 + category, AppData.GetInstance().clerkData_[clerks[k]]);
			}
		}

		/// <summary> Debug record of one route search (RouteSearch calls it with Config.DEBUG_CMD). </summary>
		public void RouteSearchAdd(long st, long et, bool ck, MoveNode goal, Map map, MoveNode start, Human human)
		{
			routeSearchNum_++;
			Log.Info("route " + start.data[MoveNode.INFO_ID] + "->" + goal.data[MoveNode.INFO_ID] + " human " + human.id + (ck ? " found " : " none ") + (et - st) + "ms");
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteInt(os, money_);
			StreamUtil.WriteShort(os, (short)nowStoreNum);
			StreamUtil.WriteShort(os, (short)extendable_num_);
			for (int i = 0; i < now_store.Length; i++)
			{
				StreamUtil.WriteShort(os, (short)(now_store[i] == null ? -1 : now_store[i].id_));
			}
			StreamUtil.WriteShort(os, (short)clerks_stock.Size());
			for (int i = 0; i < clerks_stock.Size(); i++)
			{
				StreamUtil.WriteShort(os, (short)((java.lang.JInteger)clerks_stock.ElementAt(i)).IntValue());
			}
			for (int i = 0; i < player_restComeNum.Length; i++)
			{
				for (int j = 0; j < player_restComeNum[i].Length; j++) StreamUtil.WriteInt(os, player_restComeNum[i][j]);
			}
			StreamUtil.WriteInt(os, player_restComeNumTotal);
			StreamUtil.WriteShort(os, (short)guestState_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			AppData apdat = AppData.GetInstance();
			money_ = StreamUtil.ReadInt(stream);
			nowStoreNum = StreamUtil.ReadShort(stream);
			extendable_num_ = StreamUtil.ReadShort(stream);
			for (int i = 0; i < now_store.Length; i++)
			{
				int id = StreamUtil.ReadShort(stream);
				now_store[i] = id == -1 ? null : apdat.store_[id];
			}
			clerks_stock.RemoveAllElements();
			int n = StreamUtil.ReadShort(stream);
			for (int i = 0; i < n; i++)
			{
				clerks_stock.AddElement(new java.lang.JInteger(StreamUtil.ReadShort(stream)));
			}
			for (int i = 0; i < player_restComeNum.Length; i++)
			{
				for (int j = 0; j < player_restComeNum[i].Length; j++) player_restComeNum[i][j] = StreamUtil.ReadInt(stream);
			}
			player_restComeNumTotal = StreamUtil.ReadInt(stream);
			guestState_ = StreamUtil.ReadShort(stream);
		}
	}
}
