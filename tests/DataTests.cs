/*
 * Builds a game through TestGame.NewGame and checks its starting state, clerk level-ups and the
 * save round trip of each table. The first fact checks the starting store, money, save name and
 * month, which clerks are seated where, clerk stats, an unfound clerk, and event 76 before and
 * after ExecEvent. The second raises a clerk four times and checks the skills learned and
 * equipped. The third changes one value in many tables, serializes each one, runs NewGame again,
 * deserializes each from its own bytes and checks that every changed value came back.
 */
using System;
using data;
using java.io;
using main;
using Xunit;

/// <summary> Game data: the tables, a new game and the clerks. </summary>
public class DataTests
{
	[Fact]
	public void NewGameSeatsStartingClerksWithTheirJobAndStats()
	{
		AppData apdat = TestGame.NewGame();
		PlayerData pd = PlayerData.GetInstance();
		// Comparing two object arrays checks five values in one assert; the last is the month
		// stored in save_.ints at SAVEI_MONTH, expected to be 4.
		Assert.Equal(new object[] { "Corner Diner", 1, PlayerData.START_MONEY, "Test Diner", 4 },
			new object[] { pd.now_store[0].name_, pd.nowStoreNum, pd.money_, apdat.save_.strs[0], apdat.save_.ints[AppData.SAVEI_MONTH] });
		// The starting store is expected to list clerks 0 and 2 in clerk_hall and clerk 1 in
		// clerk_kitchen.
		Assert.Equal(new[] { 0, 2 }, pd.now_store[0].clerk_hall);
		Assert.Equal(new[] { 1 }, pd.now_store[0].clerk_kitchen);
		ClerkData aki = apdat.clerkData_[0];
		Assert.Equal("Waiter", aki.job_.name_);
		// The doc comment's example: speed (200+0) * rate 150 / 100.
		Assert.Equal(300, aki.disp_v[0]);
		// Ben's study, 10 to 25 at the cook's rate 100, shows as it is.
		Assert.InRange(apdat.clerkData_[1].disp_v[3], 10, 25);
		// Clerk 3 is in neither list and is expected to stay STATE_UNFINDED.
		Assert.Equal(ClerkData.STATE_UNFINDED, apdat.clerkData_[3].state_);
		Assert.Equal(3, apdat.hm.GetClerks_s(0).Size());
		// Event 76 must read as not done before ExecEvent runs with null arguments, and as done
		// after it.
		Assert.False(apdat.CheckAlreadyEvent(76));
		apdat.ExecEvent(76, null, null);
		Assert.True(apdat.CheckAlreadyEvent(76));
	}

	[Fact]
	public void LevelFiveGrantsTheJobSkillsAndTheAwardSkill()
	{
		AppData apdat = TestGame.NewGame();
		ClerkData aki = apdat.clerkData_[0];
		int speed = aki.disp_v[0];
		// Four calls, with lv from 1 to 4; the next assert expects job level 5 after them.
		for (int lv = 1; lv < 5; lv++) aki.LvUp(lv);
		Assert.Equal(5, aki.job_lv_[0]);
		// Waiter: skills 0, 1, 2 at levels 2, 3, 5 and the award skill 5.
		foreach (int skill in new[] { 0, 1, 2, 5 })
			Assert.Equal(ClerkData.SKILL_LEARNSTATE_GET, aki.skill_learnState[skill]);
		// Skill 3 is not among the waiter's, so it must stay unlearned.
		Assert.Equal(ClerkData.SKILL_LEARNSTATE_NONE, aki.skill_learnState[3]);
		// The speed read before the level-ups must have risen.
		Assert.True(aki.disp_v[0] > speed);
		// The award skill holds slot 0; the first two learned fill the other slots.
		Assert.Equal(new[] { 5, 0, 1 }, aki.skill_equipId);
	}

	[Fact]
	public void EveryTableRoundTripsTheStateTheGameChanges()
	{
		AppData apdat = TestGame.NewGame();
		PlayerData pd = PlayerData.GetInstance();
		// Each assignment here sets a value that the asserts at the end expect to see again after
		// the save and load.
		apdat.job_[2].state_ = 1;
		apdat.furnitureSet_[1].have_num_ = 5;
		apdat.guest_[3].state_ = 1; apdat.guest_[3].come_num_ = 7;
		apdat.generation_[2].popular_ = 77;
		apdat.layout_[0].state_ = 0;
		apdat.menu_[4].state_ = 1; apdat.menu_[4].sell_num_ = 12;
		apdat.recipe_[2].state_ = 0;
		apdat.food_[1].stock_ = 3;
		apdat.fs_[1].state_ = 1;
		apdat.mplan_[2].ChangeState(2);
		Store store = apdat.store_[0];
		store.extend_num = 1; store.menu_set[3] = 4; store.menu_stock[0] = 5; store.SetSellData(1, "Curry", 6);
		pd.money_ = 123; pd.clerks_stock.AddElement(new java.lang.JInteger(3)); pd.player_restComeNum[0][4] = 9;
		// One level-up, so the clerk's job level saved here is 2.
		apdat.clerkData_[0].LvUp(1);

		// One byte array per table, in a fixed order that the load array below must follow.
		byte[][] saved = {
			Save(os => apdat.job_[2].Serialize(os)), Save(os => apdat.furnitureSet_[1].Serialize(os)), Save(os => apdat.guest_[3].Serialize(os)),
			Save(os => apdat.generation_[2].Serialize(os)), Save(os => apdat.layout_[0].Serialize(os)), Save(os => apdat.menu_[4].Serialize(os)),
			Save(os => apdat.recipe_[2].Serialize(os)), Save(os => apdat.food_[1].Serialize(os)), Save(os => apdat.fs_[1].Serialize(os)),
			Save(os => apdat.mplan_[2].Serialize(os)), Save(os => store.Serialize(os)), Save(os => pd.Serialize(os)),
			Save(os => apdat.clerkData_[0].Serialize(os)) };
		apdat.NewGame(0, "");
		// Entry i must read the same object that saved[i] wrote, because the loop pairs them only
		// by index.
		Action<InputStream>[] load = {
			s => apdat.job_[2].Deserialize(s), s => apdat.furnitureSet_[1].Deserialize(s), s => apdat.guest_[3].Deserialize(s),
			s => apdat.generation_[2].Deserialize(s), s => apdat.layout_[0].Deserialize(s), s => apdat.menu_[4].Deserialize(s),
			s => apdat.recipe_[2].Deserialize(s), s => apdat.food_[1].Deserialize(s), s => apdat.fs_[1].Deserialize(s),
			s => apdat.mplan_[2].Deserialize(s), s => store.Deserialize(s), s => pd.Deserialize(s), s => apdat.clerkData_[0].Deserialize(s) };
		// Each reader gets its own stream over its own bytes, so one table reading too much or too
		// little cannot shift the next table.
		for (int i = 0; i < load.Length; i++) load[i](new ByteArrayInputStream(saved[i]));

		Assert.Equal(new object[] { 1, 5, 1, 7, 77, 0, 1, 12, 0, 3, 1, 2 }, new object[] { apdat.job_[2].state_, apdat.furnitureSet_[1].have_num_,
			apdat.guest_[3].state_, apdat.guest_[3].come_num_, apdat.generation_[2].popular_, apdat.layout_[0].state_, apdat.menu_[4].state_,
			apdat.menu_[4].sell_num_, apdat.recipe_[2].state_, apdat.food_[1].stock_, apdat.fs_[1].state_, apdat.mplan_[2].state_ });
		Assert.Equal(new object[] { 1, 4, 5, 6, "Curry" }, new object[] { store.extend_num, store.menu_set[3], store.menu_stock[0], store.sell_num_, store.sell_lastMenuName_ });
		// The last value expects pd.now_store[0] to equal store, the apdat.store_[0] object
		// changed above.
		Assert.Equal(new object[] { 123, 1, 9, store }, new object[] { pd.money_, pd.clerks_stock.Size(), pd.player_restComeNum[0][4], pd.now_store[0] });
		Assert.Equal(2, apdat.clerkData_[0].job_lv_[0]);
	}

	/// <summary>
	/// Runs one writer against a new ByteArrayOutputStream and returns the bytes it wrote, so each
	/// table's save can be replayed on its own.
	/// </summary>
	private static byte[] Save(Action<OutputStream> write)
	{
		ByteArrayOutputStream os = new ByteArrayOutputStream();
		write(os);
		return os.ToByteArray();
	}
}
