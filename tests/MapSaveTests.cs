using data;
using game;
using main;
using Xunit;

/// <summary> The store map, routes, and saving and loading games. </summary>
public class MapSaveTests
{
	private static int[] Route(Human h)
	{
		int[] ids = new int[h.route_data.Size()];
		for (int i = 0; i < ids.Length; i++) ids[i] = ((java.lang.JInteger)h.route_data.ElementAt(i)).IntValue();
		return ids;
	}

	[Fact]
	public void RoutesFollowLineBitsAndAreCached()
	{
		AppData apdat = TestGame.NewGame();
		Map map = apdat.GetMaps()[0];
		Human h = new Human();
		h.Init(99, 0, Human.JOB_CLERK, Human.JOB_INFO_FLOOR, 0);
		h.moveNode_p1 = map.GetObj(2);
		// Entrance to table A's near side: through the hall node 3.
		Assert.True(apdat.hm.SetRouteStart(map, h, map.GetObj(6), MoveNode.LINE_PROCESSION));
		Assert.Equal(new[] { 3, 6 }, Route(h));
		Assert.Same(map.setmath_node[0], map.GetObj(6).belong_setMath);
		// The kitchen's edges carry no procession bit.
		Assert.False(apdat.hm.SetRouteStart(map, h, map.GetObj(16), MoveNode.LINE_PROCESSION_ONLY));
		Assert.True(apdat.hm.SetRouteStart(map, h, map.GetObj(16), MoveNode.LINE_MOVE));
		Assert.Equal(new[] { 21, 4, 5, 15, 17, 16 }, Route(h));
		apdat.hm.SetRouteEnd(map, h);
		Assert.Equal(6, h.script_.Size());
		// A route that begins at a street node is cached: from another start beside that node, no search is made.
		kairo.common.cfg.Config.DEBUG_CMD = true;
		h.moveNode_p1 = map.GetObj(0);
		Assert.True(apdat.hm.SetRouteStart(map, h, map.GetObj(2), MoveNode.LINE_PROCESSION));
		int searches = PlayerData.GetInstance().routeSearchNum_;
		h.moveNode_p1 = map.GetObj(23);
		Assert.True(apdat.hm.SetRouteStart(map, h, map.GetObj(2), MoveNode.LINE_MOVE));
		Assert.Equal(searches, PlayerData.GetInstance().routeSearchNum_);
		Assert.Equal(new[] { 1, 2 }, Route(h));
		// Any other route is not: kitchen 17 to 19 goes by 16, but from 18, beside 16, it goes straight on.
		h.moveNode_p1 = map.GetObj(17);
		Assert.True(apdat.hm.SetRouteStart(map, h, map.GetObj(19), MoveNode.LINE_MOVE));
		Assert.Equal(new[] { 16, 19 }, Route(h));
		h.moveNode_p1 = map.GetObj(18);
		Assert.True(apdat.hm.SetRouteStart(map, h, map.GetObj(19), MoveNode.LINE_MOVE));
		kairo.common.cfg.Config.DEBUG_CMD = false;
		Assert.Equal(new[] { 19 }, Route(h));
	}

	[Fact]
	public void StoreScreenDrawsTilesByVariantAndSeasonOverTheirGround()
	{
		AppData apdat = TestGame.NewGame();
		kairo.unity.ui.Graphics g = new kairo.unity.ui.Graphics();
		apdat.frmGame_.Draw(g);
		// April: the tree's spring image over its street ground chip, at the same place; counters of variant 0.
		int tree = g.calls.FindIndex(c => c.StartsWith("DrawImage common 211 "));
		Assert.True(tree > 0);
		Assert.Equal("DrawImage common 10" + g.calls[tree].Substring("DrawImage common 211".Length), g.calls[tree - 1]);
		Assert.Contains(g.calls, c => c.StartsWith("DrawImage change 2 "));
		Assert.Contains("DrawImage Unlinked 170,0 160x64", g.calls);
		// January at a store of counter variant 1: winter images and the variant's counter.
		PlayerData.GetInstance().now_store[0].root_regi_ = 1;
		apdat.save_.ints[AppData.SAVEI_MONTH] = 1;
		g.calls.Clear();
		apdat.frmGame_.Draw(g);
		tree = g.calls.FindIndex(c => c.StartsWith("DrawImage common 111 "));
		Assert.StartsWith("DrawImage common 110 ", g.calls[tree - 1]);
		Assert.Contains(g.calls, c => c.StartsWith("DrawImage change 102 "));
		Assert.DoesNotContain(g.calls, c => c.StartsWith("DrawImage change 2 "));
	}

	[Fact]
	public void SavedSlotsLoadBackAfterARestart()
	{
		AppData apdat = TestGame.NewGame();
		for (int f = 0; f < 1500; f++) apdat.frmGame_.Update();
		PlayerData pd = PlayerData.GetInstance();
		apdat.camera.x_ = 12;
		apdat.delayEvents_.AddElement(new DelayEvent { eventId_ = 76, wait_ = 3 });
		apdat.save_.strs[0] = "Slot Zero";
		Assert.NotEqual(0, apdat.hm.GetHumans_s(0).Size());
		string[] saved0 = Snapshot(apdat);
		apdat.SaveGame(false);
		Assert.Equal(saved0, Snapshot(apdat));

		AppData.currentSaveSlot_ = 1;
		apdat.save_.strs[0] = "Slot One";
		pd.money_ += 1000;
		apdat.GetMaps()[0].setmath_node[1].state = 4;
		string[] saved1 = Snapshot(apdat);
		apdat.SaveGame(false);

		apdat = TestGame.Restart();
		Assert.Equal(new[] { "Slot Zero", "Slot One" }, new[] { apdat.sysSave_.strs[2], apdat.sysSave_.strs[3] });
		Assert.Equal(10401, apdat.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE]);
		Assert.Equal(1, apdat.sysSave_.ints[8]);
		apdat.LoadGame(0);
		Assert.Equal(saved0, Snapshot(apdat));
		apdat.LoadGame(1);
		Assert.Equal(saved1, Snapshot(apdat));
		// The loaded day goes on.
		for (int f = 0; f < 1500; f++) apdat.frmGame_.Update();
	}

	[Fact]
	public void StartContinuesADaySavedOnlyByItsEndOfDaySave()
	{
		TestGame.NewDataDir();
		AppData.instance_ = null;
		kairo.unity.analytics.AnalyticsTracker.lastPage = null;
		new main.Main().Start();
		// The game's config sends no page views.
		Assert.Null(kairo.unity.analytics.AnalyticsTracker.lastPage);
		AppData apdat = AppData.GetInstance();
		for (int f = 0; f < form.GameForm.DAY_FRAMES; f++) apdat.frmGame_.Update();
		int money = PlayerData.GetInstance().money_;
		AppData.instance_ = null;
		new main.Main().Start();
		Assert.Equal("Y1 4/2 0:00", AppData.GetInstance().frmGame_.GetClock());
		Assert.Equal(money, PlayerData.GetInstance().money_);
	}

	/// <summary> What a save must bring back, as text. </summary>
	private static string[] Snapshot(AppData apdat)
	{
		PlayerData pd = PlayerData.GetInstance();
		Store store = pd.now_store[0];
		Map map = apdat.GetMaps()[0];
		string people = "";
		foreach (java.util.Vector v in new[] { apdat.hm.GetHumans_s(0), apdat.hm.GetClerks_s(0) })
		{
			for (int i = 0; i < v.Size(); i++)
			{
				Human h = (Human)v.ElementAt(i);
				people += h.id + ":" + h.state + ":" + h.data_index + ":" + h.script_.Size() + ":" + (int)h.pos.x_ + ":" + (h.group == null ? -1 : apdat.hm.GetGroup_s(0).IndexOf(h.group))
					+ ":" + (h.use_tableSetMath == null ? -1 : h.use_tableSetMath.index) + ":" + (h.moveNode_p1 == null ? -1 : h.moveNode_p1.data[MoveNode.INFO_ID]) + " ";
			}
		}
		string tables = "";
		foreach (SetMath sm in map.setmath_node) tables += sm.state + " ";
		ClerkData aki = apdat.clerkData_[0];
		return new[] {
			apdat.save_.strs[0], string.Join("/", apdat.save_.ints[1], apdat.save_.ints[2], apdat.save_.ints[3], apdat.save_.ints[4]),
			pd.money_ + " " + pd.player_restComeNumTotal + " " + pd.clerks_stock.Size(),
			aki.exp_storage_ + " " + aki.job_exp_[0] + " " + aki.disp_v[0],
			string.Join(",", store.menu_set) + " " + store.sell_num_ + " " + apdat.menu_[0].sell_num_,
			tables, people, apdat.hm.dishs[0].Size() + " " + apdat.hm.GetGroup_s(0).Size(),
			apdat.camera.x_ + " " + apdat.delayEvents_.Size() };
	}

	[Fact]
	public void MapSavedForASmallerExtensionShrinksTheStoreOnLoad()
	{
		AppData apdat = TestGame.NewGame();
		PlayerData pd = PlayerData.GetInstance();
		Store store = pd.now_store[0];
		// The store claims extension 1 (three tables, two kitchen seats) but its map still has extension 0's two tables.
		store.extend_num = 1;
		store.clerk_kitchen = new[] { 1, 3 };
		apdat.clerkData_[3].ChangeState(ClerkData.STATE_FINDED);
		apdat.SaveGame(true);

		apdat = TestGame.Restart();
		apdat.LoadGame(0, true);
		store = pd.now_store[0];
		Assert.Equal(0, store.extend_num);
		Assert.Equal(1, pd.extendable_num_);
		Assert.Equal(2, apdat.GetMaps()[0].setmath_node.Length);
		Assert.Equal(new[] { 1 }, store.clerk_kitchen);
		Assert.Equal(store.capa_menuNum_[0], store.menu_set.Length);
		Assert.Equal(3, ((java.lang.JInteger)pd.clerks_stock.ElementAt(0)).IntValue());
	}

	[Fact]
	public void SecondStoreInSlotTwoMovesToSlotOneKeepingTheTablesInUse()
	{
		AppData apdat = TestGame.NewGame();
		PlayerData pd = PlayerData.GetInstance();
		for (int f = 0; f < 3000 && apdat.hm.dishs[0].Size() == 0; f++) apdat.frmGame_.Update();
		pd.now_store[2] = apdat.store_[1];
		pd.nowStoreNum = 2;
		AppData.maps_[2] = new Map(2);
		string[] saved = Snapshot(apdat);
		apdat.SaveGame(true);

		apdat = TestGame.Restart();
		apdat.LoadGame(0, true);
		Assert.Same(apdat.store_[1], pd.now_store[1]);
		Assert.Null(pd.now_store[2]);
		Assert.Equal(saved[5] + saved[7], Snapshot(apdat)[5] + Snapshot(apdat)[7]);
		// A one-store game afterwards saves and loads as any other.
		apdat.NewGame(1, "One Store");
		apdat.SaveGame(false);
		Assert.Null(pd.now_store[1]);
	}

	/// <summary> Slot 1 holds the first store again; slot 2 the second store at extension 1, with a map of extension mapExtension. </summary>
	private static AppData LoadDuplicateSave(int mapExtension)
	{
		AppData apdat = TestGame.NewGame();
		PlayerData pd = PlayerData.GetInstance();
		pd.now_store[1] = pd.now_store[0];
		pd.now_store[2] = apdat.store_[1];
		pd.nowStoreNum = 3;
		AppData.maps_[1] = new Map(1);
		apdat.store_[1].extend_num = mapExtension;
		AppData.maps_[2] = new Map(2);
		AppData.maps_[2].flag_ = 4;
		apdat.store_[1].extend_num = 1;
		apdat.SaveGame(true);

		apdat = TestGame.Restart();
		apdat.LoadGame(0, true);
		Assert.Same(apdat.store_[1], pd.now_store[1]);
		Assert.Null(pd.now_store[2]);
		return apdat;
	}

	[Fact]
	public void DuplicateStoreSlotIsDetachedAndTheStoreAfterItLoadsWithItsMap()
	{
		// The duplicate's map is read past: the store after it keeps its extension and its own map.
		AppData apdat = LoadDuplicateSave(1);
		Assert.Equal(1, apdat.store_[1].extend_num);
		Assert.Equal(3, AppData.maps_[1].setmath_node.Length);
		Assert.Equal(4, AppData.maps_[1].flag_);
		// Its map saved for extension 0: a second pass reads it, past the slot the first pass detached.
		apdat = LoadDuplicateSave(0);
		Assert.Equal(0, apdat.store_[1].extend_num);
		Assert.Equal(2, AppData.maps_[1].setmath_node.Length);
	}

	[Fact]
	public void MapThatNoExtensionReadsIsLeftNewAndTheNextMapStillLoads()
	{
		AppData apdat = TestGame.NewGame();
		PlayerData pd = PlayerData.GetInstance();
		// The first store's map has extension 1's three tables, though the store has no extension to give back.
		pd.now_store[0].extend_num = 1;
		AppData.maps_[0] = new Map(0);
		pd.now_store[0].extend_num = 0;
		pd.now_store[1] = apdat.store_[1];
		pd.nowStoreNum = 2;
		AppData.maps_[1] = new Map(1);
		AppData.maps_[1].flag_ = 4;
		apdat.SaveGame(true);

		apdat = TestGame.Restart();
		apdat.LoadGame(0, true);
		Assert.Equal(2, AppData.maps_[0].setmath_node.Length);
		Assert.Same(apdat.store_[1], pd.now_store[1]);
		Assert.Equal(4, AppData.maps_[1].flag_);
	}
}
