/*
 * Checks pieces of data and game code that are built straight from one tab-separated row or from
 * field setters, with no game set up. The row tests expect each column, in order, to land in one
 * field, and '&' and ',' to split a column into a list of number pairs. The other facts check a
 * chip's image id from store roots and season flags, the distance between two move nodes, and a
 * page view that reaches the analytics stub.
 */
using data;
using game;
using Xunit;

/// <summary> The first commit's own jobs that need nothing of the rest of the game. </summary>
public class FirstCommitTests
{
	[Fact]
	public void ChipModelRowParsesEveryColumnInOrder()
	{
		ChipModel m = new ChipModel();
		// Ten columns; the expected array lists the fields in the same order as the columns.
		m.Load(0, "7\tWall\t1\t2\t3\t4\t5\t106\tPlain wall\t16384");
		Assert.Equal(new object[] { 7, "Wall", 1, 2, 3, 4, 5, 106, "Plain wall", 16384 },
			new object[] { m.id_, m.name_, m.category_, m.seb_, m.img_, m.frame_, m.depth_revise_, m.groundChip_, m.explain_, m.flag_ });
	}

	[Fact]
	public void ClerkDataRowParsesJobsParamsAndAnEmptyJobColumn()
	{
		ClerkData c = new ClerkData();
		// Column 6, "1,2&0,1", is split on '&' into pairs and on ',' into numbers, giving
		// {{1,2},{0,1}}; the eight columns from 1 to 8 become four pairs in p_param_.
		c.Load(0, "3\tDan\t0\t4\t1\t1,2&0,1\t90\t1\t2\t3\t4\t5\t6\t7\t8\t2600\t2");
		Assert.Equal(new[] { new[] { 1, 2 }, new[] { 0, 1 } }, c.acquireJob_);
		Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3, 4 }, new[] { 5, 6 }, new[] { 7, 8 } }, c.p_param_);
		Assert.Equal(new object[] { 3, "Dan", 0, 4, 1, 90, 2600, 2 }, new object[] { c.id_, c.name_, c.sex_, c.faceImgId_, c.job_id_, c.p_energy_, c.init_salary_, c.flag_ });
		// The same row with column 6 empty must give no pairs at all, not one empty pair.
		c.Load(0, "3\tDan\t0\t4\t1\t\t90\t1\t2\t3\t4\t5\t6\t7\t8\t2600\t2");
		Assert.Empty(c.acquireJob_);
	}

	[Fact]
	public void EventDataParsesScriptsChecksAndSearches()
	{
		// Columns: id 76, name, 0, the term script "11,2&3,1" and the exec script "15,1".
		EventData e = new EventData("76\tSecond store\t0\t11,2&3,1\t15,1");
		Assert.Equal(new[] { new[] { 11, 2 }, new[] { 3, 1 } }, e.termsScript_);
		Assert.True(EventData.CheckScript(e.termsScript_, EventData.TERM_YEAR));
		Assert.False(EventData.CheckScript(e.execsScript_, EventData.SCR_MONEY));
		// An empty string and null must both give an empty script.
		Assert.Empty(EventData.ReadScript(""));
		Assert.Empty(EventData.ReadScript(null));
		Assert.Empty(new EventData("1\tx\t0\t\t").execsScript_);
		EventData[] events = { new EventData("5\ta\t0\t\t"), e };
		// Search is expected to return the position in the array (1), not the id, and -1 when no
		// event has the id.
		Assert.Equal(1, EventData.Search(events, 76));
		Assert.Equal(-1, EventData.Search(events, 77));
	}

	[Fact]
	public void ChipImageFollowsStoreVariantAndSeason()
	{
		Store store = new Store { root_wall_ = 2, root_floor_ = 3, root_regi_ = 4 };
		ChipModel change = new ChipModel { root_ = ChipModel.ROOT_CHANGE, img_ = 7, flag_ = ChipModel.FLAG_CHANGE_WALL | ChipModel.FLAG_CHANGE_FLOOR };
		// 207 is wall root 2 times 100 plus img 7, so with both wall and floor flags set the wall
		// root is used; with only the counter flag, 407 uses root_regi_ 4.
		Assert.Equal(207, change.GetImgId(store, Store.WINTER));
		change.flag_ = ChipModel.FLAG_CHANGE_COUNTER;
		Assert.Equal(407, change.GetImgId(store, Store.WINTER));
		ChipModel common = new ChipModel { root_ = ChipModel.ROOT_COMMON, img_ = 7, flag_ = ChipModel.FLAG_WINTER | ChipModel.FLAG_AUTUMN };
		// A common chip is expected to give 107 in winter and 307 in autumn, and just its img 7 in
		// spring, which has no flag set.
		Assert.Equal(107, common.GetImgId(store, Store.WINTER));
		Assert.Equal(7, common.GetImgId(store, Store.SPRING));
		Assert.Equal(307, common.GetImgId(store, Store.AUTUMN));
	}

	[Fact]
	public void MoveNodeDistanceCountsSubCells()
	{
		MoveNode a = new MoveNode(), b = new MoveNode();
		a.data[MoveNode.INFO_X] = 2; a.data[MoveNode.INFO_CELL] = 5;
		b.data[MoveNode.INFO_X] = 0; b.data[MoveNode.INFO_Y] = 1; b.data[MoveNode.INFO_CELL] = 0;
		// a: x 2*4+1 = 9, y 1; b: x 0, y 4.
		Assert.Equal(9 + 3, MoveNode.GetMoveNodeDis(a, b));
	}

	[Fact]
	public void PageViewReachesAnalyticsAsOneJoinedName()
	{
		// Calls the analytics.AnalyticsTracker wrapper and reads the static lastPage of the
		// kairo.unity.analytics stub, which joins the page names with "/"; with no names the
		// joined text is empty.
		analytics.AnalyticsTracker.TrackPageView(false, "menu", "shop");
		Assert.Equal("menu/shop", kairo.unity.analytics.AnalyticsTracker.lastPage);
		analytics.AnalyticsTracker.TrackPageView(false);
		Assert.Equal("", kairo.unity.analytics.AnalyticsTracker.lastPage);
	}
}
