/*
 * Turns the game's in-memory state into one save property, writes it to record storage, and
 * updates a system-wide save summary. SaveGame serializes each data group into its own slot of
 * save_.bins: delayed events, player, clerks, stores, tables, layouts, menus, recipes, food, jobs,
 * leader plans, guests, generations, food search, camera, human manager and maps. It then writes
 * save_ to a record picked by the auto flag and currentSaveSlot_. It also stores date, time and
 * shop name in sysSave_ and persists them through SaveSystem. A manual save ends by loading the
 * same slot back, and saveLine_ tracks how far saving got.
 */
using data;
using game;
using java.io;
using java.lang;
using kairo.common.cfg;
using kairo.unity.io;
using kairo.unity.util;
using java.util;

namespace main
{
	public partial class AppData
	{
		/// <summary> システムセーブ：１個目のセーブデータの日付(int)(yyyymmdd形式) </summary>
		public const int SYSSAVEI_SAVE1_DATE = 6;
		
		/// <summary> システムセーブデータ </summary>
		public Property sysSave_ = null;
		
		/// <summary> セーブ/ロードデータ </summary>
		public Property save_ = null;
		
		/// <summary> セーブ・ロード保持データ：イベント発生回数 </summary>
		public int[] eventNum_ = null;
		
		/// <summary> セーブ・ロード保持データ：遅延イベント </summary>
		public Vector/*<DelayEvent>*/ delayEvents_ = null;
		
		/// <summary>
		/// Serialized by SaveGame into save_.bins[14], so it must be set before any save.
		/// </summary>
		public HumanManager hm;
		
		/// <summary> 現在起動しているセーブスロット </summary>
		public static int currentSaveSlot_ = 0;
		
		/// <summary>
		/// Serialized by SaveGame into save_.bins[13], so it must be set before any save.
		/// </summary>
		public Camera camera;
		
		/// <summary> 保存した行 (セーブ失敗時の解析用)</summary>
		public int saveLine_ = 0;
		
		/// <summary> 店員データ </summary>
		public ClerkData[] clerkData_ = null;

		/// <summary> 店員職業データ </summary>
		public Job[] job_ = null;

		/// <summary>テーブルのデータ</summary>
		public FurnitureSet[] furnitureSet_ = null;

		/// <summary> 客データ </summary>
		public Guest[] guest_ = null;
		
		/// <summary> 世代データ </summary>
		public Generation[] generation_ = null;
		
		/// <summary>ストアのデータ</summary>
		public Store[] store_ = null;

		/// <summary>レイアウトのデータ</summary>
		public Layout[] layout_ = null;

		/// <summary>メニューのデータ</summary>
		public Menu[] menu_ = null;

		/// <summary>レシピのデータ</summary>
		public Recipe[] recipe_ = null;

		/// <summary>食材のデータ</summary>
		public Food[] food_ = null;

		/// <summary>食材探索データ</summary>
		public FoodSearch[] fs_ = null;

		/// <summary> 店長指示データ</summary>
		public ManagePlan[] mplan_ = null;

		/// <summary> マップ </summary>
		public static Map[] maps_ = null;

		/// <summary>
		/// When auto is true, the autosave record and autosave summary slots are used. When it is
		/// false, the manual ones are used and the slot is reloaded afterwards. There is no catch:
		/// an exception propagates after the finally block, leaving saveLine_ at the last step
		/// reached and skipping the reload.
		/// </summary>
		public void SaveGame(bool auto)
		{

			//解析用
			saveLine_ = 0;


			// Declared outside the try so the finally block can close whichever stream or record
			// store is open when an exception is thrown.
			RecordStore rs = null;
			ByteArrayOutputStream baos = null;
			if (Config.PRINT)
				if (save_ == null) Log.Info("■AppData.java saveGame() save_ == null");
			try
			{
				save_.ints[15] = 1;//ロード完了フラグ
				saveLine_ = 0;
				save_.pros[0].ints = eventNum_;
				saveLine_ = 1;

				//遅延イベント保持データ
				baos = new ByteArrayOutputStream();
				// Writes a count prefix and then each event's serialized bytes, so a reader knows
				// how many DelayEvent entries follow.
				StreamUtil.WriteInt(baos, delayEvents_.Size());
				for (int i = 0; i < delayEvents_.Size(); i++)
				{
					saveLine_ = 2;
					DelayEvent de = (DelayEvent)delayEvents_.ElementAt(i);

					saveLine_ = 3;
					de.Serialize(baos);
				}
				save_.bins[18] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() 遅延イベント_size = " + save_.bins[18].Length);
				baos.Close();

				// Player data goes into bins[0], ahead of the per-array groups that fill bins[1]
				// through bins[12].
				saveLine_ = 4;
				baos = new ByteArrayOutputStream();
				PlayerData.GetInstance().Serialize(baos);
				save_.bins[0] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() プレイヤーデータ_size = " + save_.bins[0].Length);
				baos.Close();

				//店員データ
				saveLine_ = 5;
				baos = new ByteArrayOutputStream();
				// The entries of this and the following array groups are written back to back with
				// no count prefix, so reading them back depends on each array having the same
				// length as when it was saved.
				for (int i = 0; i < clerkData_.Length; i++)
				{
					clerkData_[i].Serialize(baos);
				}
				save_.bins[1] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() 店員データ_size = " + save_.bins[1].Length);
				baos.Close();

				saveLine_ = 6;
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < store_.Length; i++)
				{
					store_[i].Serialize(baos);
				}
				save_.bins[2] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() ストアデータ_size = " + save_.bins[2].Length);
				baos.Close();

				saveLine_ = 7;
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < furnitureSet_.Length; i++)
				{
					furnitureSet_[i].Serialize(baos);
				}
				save_.bins[3] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() テーブルデータ_size = " + save_.bins[3].Length);
				baos.Close();

				saveLine_ = 8;
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < layout_.Length; i++)
				{
					layout_[i].Serialize(baos);
				}
				save_.bins[4] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() レイアウトデータ_size = " + save_.bins[4].Length);
				baos.Close();

				saveLine_ = 9;
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < menu_.Length; i++)
				{
					menu_[i].Serialize(baos);
				}
				save_.bins[5] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() メニューデータ_size = " + save_.bins[5].Length);
				baos.Close();

				saveLine_ = 10;
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < recipe_.Length; i++)
				{
					recipe_[i].Serialize(baos);
				}
				save_.bins[6] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() レシピデータ_size = " + save_.bins[6].Length);
				baos.Close();

				saveLine_ = 11;
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < food_.Length; i++)
				{
					food_[i].Serialize(baos);
				}
				save_.bins[7] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() 食材データ_size = " + save_.bins[7].Length);
				baos.Close();

				saveLine_ = 12;
				//職業データ
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < job_.Length; i++)
				{
					job_[i].Serialize(baos);
				}
				save_.bins[8] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() 職業データ_size = " + save_.bins[8].Length);
				baos.Close();

				saveLine_ = 13;
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < mplan_.Length; i++)
				{
					mplan_[i].Serialize(baos);
				}
				save_.bins[9] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() ﾘｰﾀﾞｰ指示データ_size = " + save_.bins[9].Length);
				baos.Close();

				saveLine_ = 14;
				//客データ
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < guest_.Length; i++)
				{
					guest_[i].Serialize(baos);
				}
				save_.bins[10] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() ゲストデータ_size = " + save_.bins[10].Length);
				baos.Close();

				saveLine_ = 15;
				//世代データ
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < generation_.Length; i++)
				{
					generation_[i].Serialize(baos);
				}
				save_.bins[11] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() 世代データ_size = " + save_.bins[11].Length);
				baos.Close();

				saveLine_ = 16;
				//食材探索データ
				baos = new ByteArrayOutputStream();
				for (int i = 0; i < fs_.Length; i++)
				{
					fs_[i].Serialize(baos);
				}
				save_.bins[12] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() 食材探索データ_size = " + save_.bins[12].Length);
				baos.Close();

				saveLine_ = 17;
				baos = new ByteArrayOutputStream();
				// The camera and the human manager each fill a single slot of their own, bins[13]
				// and bins[14].
				camera.Serialize(baos);
				save_.bins[13] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() カメラ_size = " + save_.bins[13].Length);
				baos.Close();

				saveLine_ = 18;
				//ヒューマンマネージャー
				baos = new ByteArrayOutputStream();
				hm.Serialize(baos);
				save_.bins[14] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() HManager_size = " + save_.bins[14].Length);
				baos.Close();

				saveLine_ = 19;
				baos = new ByteArrayOutputStream();
				PlayerData pd = PlayerData.GetInstance();
				// Each map writes an int header: its nowStoreIndex, or -1 when the map is null.
				// The map body follows only when both maps_[i] and the player's now_store[i] are
				// non-null. For example, a loaded map whose now_store[i] is null writes just its
				// header.
				for (int i = 0; i < maps_.Length; i++)
				{
					saveLine_ = 20;
					if (maps_[i] == null)
						StreamUtil.WriteInt(baos, -1);
					else
						StreamUtil.WriteInt(baos, maps_[i].nowStoreIndex);

					if (pd.now_store[i] == null) continue;
					if (maps_[i] == null) continue;
					maps_[i].Serialize(baos);
				}
				save_.bins[15] = baos.ToByteArray();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() マップ_size = " + save_.bins[15].Length);
				baos.Close();




				saveLine_ = 21;
				if (Config.PRINT) Log.Info("■AppData.java saveGame() save_.toByteArray().length = " + save_.ToByteArray().Length);

				//Recordへ書き出し
				rs = RecordStore.OpenRecordStore(0);
				// Manual saves use record 1+slot and autosaves use 3+slot; slot 0 manual gives
				// record 1, and slot 1 auto gives record 4. This only works for slots 0 and 1,
				// since 3+slot would otherwise collide with the manual range.
				rs.WriteRecord((auto ? 3 : 1) + currentSaveSlot_, save_.ToByteArray());







				//コンティニュー画面用
				saveLine_ = 31;
				// Packs save_.ints[1], [2] and [3] into one int as value1*10000 + value2*100 +
				// value3; for example 1, 4 and 9 give 10409. Manual saves write at 6+slot,
				// matching SYSSAVEI_SAVE1_DATE, and autosaves at 11+slot.
				sysSave_.ints[(auto ? 11 : 6) + currentSaveSlot_] = save_.ints[1] * 10000 + save_.ints[2] * 100 + save_.ints[3];//セーブした日付
				// The time string goes to index 4+slot for manual saves and 8+slot for autosaves.
				// The shop name below goes to 2+slot and 6+slot respectively.
				sysSave_.strs[(auto ? 8 : 4) + currentSaveSlot_] = JString.ValueOf(save_.lngs[0]);//現在の時刻
				sysSave_.strs[(auto ? 6 : 2) + currentSaveSlot_] = save_.strs[0];//店の名前

				saveLine_ = 32;
				// Runs only after the record write has succeeded, so the summary is updated only
				// for a save that reached storage.
				this.SaveSystem();
				if (Config.PRINT) Log.Info("■AppData.java saveGame() currentSaveSlot_ = "
					+ currentSaveSlot_ + ", sysSave_.ints[SYSSAVEI_SAVE1_DATE+currentSaveSlot_] = " + sysSave_.ints[6 + currentSaveSlot_]);


				if (Config.PRINT)
				{
					int size = save_.ToByteArray().Length;
					// The size is shown in kilobytes with two digits of fraction. For example,
					// 1536 bytes gives 1536/1024 = 1 and 512*100/1024 = 50, printed as "1.50kb".
					Log.Info("save:" + size + "byte (" + size / 1024 + "." + (size % 1024 * 100 / 1024).ToString("00") + "kb)");
				}
			}
			finally
			{
				// On the normal path the last stream was already closed above; this block also
				// covers the case where an exception left one open.
				if (baos != null)
				{
					baos.Close();
				}
				baos = null;
				if (rs != null)
				{
					rs.CloseRecordStore();
				}
				rs = null;
			}
			// Only manual saves reload the slot just written; this is reached only when no
			// exception escaped the try.
			if (!auto)
				LoadGame(currentSaveSlot_);

		}

		public void LoadGame(int slot)
		{
			// Delegates to the two-argument overload, passing false.
			LoadGame(slot, false);
		}
	}
}
