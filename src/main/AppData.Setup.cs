using data;
using game;
using java.util;
using kairo.common.cfg;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;

namespace main
{
	/// <summary>
	/// The game data: the tables loaded from res/ at start, the system save (record 0), the new game, and the
	/// effects, sounds and forms that the people of the store ask for.
	/// </summary>
	public partial class AppData
	{
		public const int EFF_INCOME_DIS_INIY = -20;
		/// <summary> Sizes of save_: pros, ints, lngs, strs, bins. </summary>
		public static int defSaveP_ = 1;
		public static int defSaveI_ = 20;
		public static int defSaveL_ = 1;
		public static int defSaveS_ = 1;
		public static int defSaveB_ = 19;
		/// <summary> Sizes of sysSave_: ints (dates at 6.. and 11.., current slot at 8), strs (names and times at 2..9). </summary>
		public const int SYSSAVE_INT_NUM = 16;
		public const int SYSSAVE_STR_NUM = 10;
		public const int FORMID_EVENT = 900;
		/// <summary> save_.ints: the date (year, month, day) and the frame of the day. </summary>
		public const int SAVEI_YEAR = 1;
		public const int SAVEI_MONTH = 2;
		public const int SAVEI_DAY = 3;
		public const int SAVEI_TIME = 4;

		public static AppData instance_ = null;
		public static Canvas canvas_ = Canvas.GetInstance();
		public static bool flg_bugIndex2on1 = false;

		public ChipModel[] changeChipModels_;
		public ChipModel[] commonChipModels_;
		public EventData[] eventData_;
		public Skill[] skill_;
		public ResourceSet resCom_;
		public ResourceSet resCommonMapChip_;
		public ResourceSet resChangeMapChip_;
		public form.GameForm frmGame_;
		/// <summary> Effects shown over the map: {kind, map, x, y, value, frames left}. </summary>
		public Vector effects_ = new Vector();
		public int bgm_ = -1;
		public int se_ = -1;
		private int nowStoreIndex_ = 0;

		public static AppData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new AppData();
				instance_.Load();
			}
			return instance_;
		}

		/// <summary> The tables, the placeholder art and the system save, or an empty one when record 0 was never written. </summary>
		private void Load()
		{
			string[] rows = ReadTable("chip_change");
			changeChipModels_ = new ChipModel[rows.Length];
			for (int i = 0; i < rows.Length; i++) changeChipModels_[i] = new ChipModel(i, ChipModel.ROOT_CHANGE, rows[i]);
			rows = ReadTable("chip_common");
			commonChipModels_ = new ChipModel[rows.Length];
			for (int i = 0; i < rows.Length; i++) commonChipModels_[i] = new ChipModel(i, ChipModel.ROOT_COMMON, rows[i]);
			rows = ReadTable("event");
			eventData_ = new EventData[rows.Length];
			for (int i = 0; i < rows.Length; i++) eventData_[i] = new EventData(rows[i]);
			EventData.LoadStringTable(System.IO.File.ReadAllText(ResPath("event_str.txt")));
			rows = ReadTable("job");
			job_ = new Job[rows.Length];
			for (int i = 0; i < rows.Length; i++) { job_[i] = new Job(); job_[i].Load(i, rows[i]); }
			rows = ReadTable("skill");
			skill_ = new Skill[rows.Length];
			for (int i = 0; i < rows.Length; i++) { skill_[i] = new Skill(); skill_[i].Load(i, rows[i]); }
			rows = ReadTable("furniture_set");
			furnitureSet_ = new FurnitureSet[rows.Length];
			for (int i = 0; i < rows.Length; i++) { furnitureSet_[i] = new FurnitureSet(); furnitureSet_[i].Load(i, rows[i]); }
			rows = ReadTable("guest");
			guest_ = new Guest[rows.Length];
			for (int i = 0; i < rows.Length; i++) { guest_[i] = new Guest(); guest_[i].Load(i, rows[i]); }
			rows = ReadTable("generation");
			generation_ = new Generation[rows.Length];
			for (int i = 0; i < rows.Length; i++) { generation_[i] = new Generation(); generation_[i].Load(i, rows[i]); }
			rows = ReadTable("store");
			store_ = new Store[rows.Length];
			for (int i = 0; i < rows.Length; i++) { store_[i] = new Store(); store_[i].Load(i, rows[i]); }
			rows = ReadTable("layout");
			layout_ = new Layout[rows.Length];
			for (int i = 0; i < rows.Length; i++) { layout_[i] = new Layout(); layout_[i].Load(i, rows[i]); }
			rows = ReadTable("menu");
			menu_ = new Menu[rows.Length];
			for (int i = 0; i < rows.Length; i++) { menu_[i] = new Menu(); menu_[i].Load(i, rows[i]); }
			rows = ReadTable("recipe");
			recipe_ = new Recipe[rows.Length];
			for (int i = 0; i < rows.Length; i++) { recipe_[i] = new Recipe(); recipe_[i].Load(i, rows[i]); }
			rows = ReadTable("food");
			food_ = new Food[rows.Length];
			for (int i = 0; i < rows.Length; i++) { food_[i] = new Food(); food_[i].Load(i, rows[i]); }
			rows = ReadTable("food_search");
			fs_ = new FoodSearch[rows.Length];
			for (int i = 0; i < rows.Length; i++) { fs_[i] = new FoodSearch(); fs_[i].Load(i, rows[i]); }
			rows = ReadTable("manage_plan");
			mplan_ = new ManagePlan[rows.Length];
			for (int i = 0; i < rows.Length; i++) { mplan_[i] = new ManagePlan(); mplan_[i].Load(i, rows[i]); }
			rows = ReadTable("clerk");
			clerkData_ = new ClerkData[rows.Length];
			for (int i = 0; i < rows.Length; i++) clerkData_[i] = new ClerkData(i, rows[i]);

			resCom_ = LoadResource("com", 32, 32);
			resCommonMapChip_ = LoadResource("common", 8, ImgNum(commonChipModels_));
			resChangeMapChip_ = LoadResource("change", 8, ImgNum(changeChipModels_));

			sysSave_ = new Property(0, SYSSAVE_INT_NUM, 0, SYSSAVE_STR_NUM, 0);
			byte[] sys = RecordStore.ReadRecord(0, 0);
			if (sys != null) sysSave_.Load(sys);
		}

		public static string ResPath(string file)
		{
			return System.IO.Path.Combine(System.AppContext.BaseDirectory, "res", file);
		}

		/// <summary> The rows of res/NAME.tsv, without blank lines and the '#' header. </summary>
		private static string[] ReadTable(string name)
		{
			Vector v = new Vector();
			foreach (string line in System.IO.File.ReadAllLines(ResPath(name + ".tsv")))
			{
				if (line.Length == 0 || line[0] == '#') continue;
				v.AddElement(line);
			}
			string[] rows = new string[v.Size()];
			for (int i = 0; i < rows.Length; i++) rows[i] = (string)v.ElementAt(i);
			return rows;
		}

		/// <summary>
		/// imgNum blank placeholder images, each named for its id ("change 207"), and sebNum sprite sets of 4 frames,
		/// set i covering image i whole.
		/// </summary>
		private static ResourceSet LoadResource(string name, int sebNum, int imgNum)
		{
#pragma warning disable 618
			Image blank = Image.Load(System.IO.File.ReadAllBytes(ResPath("blank.png")), Image.Format.PNG, Image.Filter.NEAREST);
#pragma warning restore 618
			Image[] img = new Image[imgNum];
			for (int i = 0; i < imgNum; i++) img[i] = new Image(blank.GetWidth(), blank.GetHeight(), name + " " + i);
			Seb[] seb = new Seb[sebNum];
			for (int i = 0; i < sebNum; i++)
			{
				int[][][] frames = new int[4][][];
				for (int f = 0; f < frames.Length; f++)
				{
					frames[f] = new int[][] { new int[] { 0, i, 0, 0, blank.GetWidth(), blank.GetHeight(), 0, 0 } };
				}
				seb[i] = new Seb(frames);
			}
			return new ResourceSet(img, seb);
		}

		/// <summary> One more than the largest image id that the chips give for any store and season (-1 is summer). </summary>
		private int ImgNum(ChipModel[] models)
		{
			int num = 0;
			foreach (ChipModel m in models)
			{
				foreach (Store s in store_)
				{
					for (int season = -1; season <= Store.AUTUMN; season++) num = System.Math.Max(num, m.GetImgId(s, season) + 1);
				}
			}
			return num;
		}

		/// <summary>
		/// A fresh game in the slot: every table back to its start, the player with the first store, the date and
		/// shop name in save_, the maps, the people (clerks flagged FLG_INIT take the store's seats, the rest wait
		/// in stock) and no events yet.
		/// </summary>
		public void NewGame(int slot, string name)
		{
			currentSaveSlot_ = slot;
			flg_bugIndex2on1 = false;
			save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			save_.ints[SAVEI_YEAR] = 1;
			save_.ints[SAVEI_MONTH] = 4;
			save_.ints[SAVEI_DAY] = 1;
			save_.strs[0] = name;
			eventNum_ = new int[eventData_.Length];
			delayEvents_ = new Vector();
			for (int i = 0; i < job_.Length; i++) job_[i].NewGame();
			for (int i = 0; i < furnitureSet_.Length; i++) furnitureSet_[i].NewGame();
			for (int i = 0; i < guest_.Length; i++) guest_[i].NewGame();
			for (int i = 0; i < generation_.Length; i++) generation_[i].NewGame();
			for (int i = 0; i < store_.Length; i++) store_[i].NewGame();
			for (int i = 0; i < layout_.Length; i++) layout_[i].NewGame();
			for (int i = 0; i < menu_.Length; i++) menu_[i].NewGame();
			for (int i = 0; i < recipe_.Length; i++) recipe_[i].NewGame();
			for (int i = 0; i < food_.Length; i++) food_[i].NewGame();
			for (int i = 0; i < fs_.Length; i++) fs_[i].NewGame();
			for (int i = 0; i < mplan_.Length; i++) mplan_[i].NewGame();
			for (int i = 0; i < clerkData_.Length; i++) clerkData_[i].NewGame();
			PlayerData pd = PlayerData.GetInstance();
			pd.NewGame();
			camera = new Camera();
			hm = new HumanManager();
			maps_ = new Map[3];
			maps_[0] = new Map(0);
			nowStoreIndex_ = 0;

			Store store = pd.now_store[0];
			for (int i = 0; i < clerkData_.Length; i++)
			{
				ClerkData cd = clerkData_[i];
				if (!BitUtil.Check(cd.flag_, ClerkData.FLG_INIT)) continue;
				int[] seats = BitUtil.Check(cd.flag_, ClerkData.FLG_KITCHEN) ? store.clerk_kitchen : store.clerk_hall;
				int seat = System.Array.IndexOf(seats, ClerkData.CLERK_NONE);
				if (seat == -1)
				{
					pd.clerks_stock.AddElement(new java.lang.JInteger(i));
					continue;
				}
				seats[seat] = i;
				cd.jobInfo_ = seats == store.clerk_kitchen ? Human.JOB_INFO_KITCHEN : Human.JOB_INFO_FLOOR;
				hm.AddClerk(0, cd.jobInfo_, i);
			}
			pd.RefreshStoreParam();
		}

		/// <summary> Writes the system save to record 0. </summary>
		public void SaveSystem()
		{
			RecordStore rs = RecordStore.OpenRecordStore(0);
			try
			{
				rs.WriteRecord(0, sysSave_.ToByteArray());
			}
			finally
			{
				rs.CloseRecordStore();
			}
		}

		public Map[] GetMaps()
		{
			return maps_;
		}

		public int GetNowStoreIndex()
		{
			return nowStoreIndex_;
		}

		public void SetNowStoreIndex(int index)
		{
			nowStoreIndex_ = index;
		}

		/// <summary>
		/// After the maps were re-read for a repaired slot layout: a table that no customer of its map uses any more
		/// is free again. It runs before Deserialize2, so a customer's table is the index it was saved with.
		/// </summary>
		public void ChSetTable()
		{
			for (int m = 0; m < maps_.Length; m++)
			{
				if (maps_[m] == null) continue;
				for (int i = 0; i < maps_[m].setmath_node.Length; i++)
				{
					SetMath sm = maps_[m].setmath_node[i];
					bool used = false;
					for (int j = 0; j < hm.humans_s[m].Size(); j++)
					{
						if (((Human)hm.humans_s[m].ElementAt(j)).GetSavedTableIndex() == sm.index) used = true;
					}
					if (!used) sm.ClearTable(m);
				}
			}
		}

		public bool CheckAlreadyEvent(int eventId)
		{
			int index = EventData.Search(eventData_, eventId);
			return index != -1 && eventNum_[index] > 0;
		}

		/// <summary>
		/// Counts the event and shows it: a sub form with the event's name as title and its string as text, where
		/// "&lt;0&gt;" and "&lt;1&gt;" take s1 and s2. An id missing from the table still shows an empty form.
		/// </summary>
		public form.SubForm ExecEvent(int eventId, string s1, string s2)
		{
			int index = EventData.Search(eventData_, eventId);
			form.SubForm f = new form.SubForm(FORMID_EVENT);
			if (index != -1)
			{
				eventNum_[index]++;
				f.title_ = eventData_[index].name_;
				f.msg_ = index < EventData.stringTable_.Length ? StringUtil.Replace(EventData.stringTable_[index], s1 ?? string.Empty, s2 ?? string.Empty) : string.Empty;
			}
			Push(f);
			return f;
		}

		public void Push(form.SubForm f)
		{
			form.FormManager.GetInstance().Push(f);
		}

		public void PlayBgm(int id)
		{
			bgm_ = id;
		}

		public void PlaySe(int id)
		{
			se_ = id;
		}

		/// <summary> An effect shown over the map for time frames (GameForm counts it down). </summary>
		public void AddEffect(int kind, int mapId, int x, int y, int value, int time)
		{
			effects_.AddElement(new int[] { kind, mapId, x, y, value, time });
		}

		public void AddEffectIncome(int mapId, int x, int y, int income, int opt)
		{
			AddEffect(EFFECT_INCOME, mapId, x, y, income, PlayerData.EFF_MONEY_TIME);
		}
		public const int EFFECT_INCOME = 100;
		public const int EFFECT_STOREEVA = 101;

		/// <summary> The change of a guest's rating over the guest, shown after wait frames for Human.DISP_STOREEVA frames. </summary>
		public void AddEffectStoreEvaFukidashi(int mapId, int wait, int humanId, int before, int after)
		{
			Human h = hm.GetHuman(mapId, humanId);
			if (h != null) AddEffect(EFFECT_STOREEVA, mapId, h.screen_pos[0], h.screen_pos[1] + EFF_INCOME_DIS_INIY, after - before, wait + Human.DISP_STOREEVA);
		}

		public static int Clamp(int v, int min, int max)
		{
			return v < min ? min : (v > max ? max : v);
		}

		public static int ClampMin(int v, int min)
		{
			return v < min ? min : v;
		}

		public static int ClampMax(int v, int max)
		{
			return v > max ? max : v;
		}

		/// <summary> Screen x of grid cell (xi, yi): the isometric chips are 32x16. </summary>
		public int GetIsometricX(int xi, int yi)
		{
			return (xi - yi) * 16 + Camera.ORIGIN_X;
		}

		public int GetIsometricY(int xi, int yi)
		{
			return (xi + yi) * 8 + Camera.ORIGIN_Y;
		}
	}
}
