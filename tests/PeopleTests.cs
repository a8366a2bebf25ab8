using System.Collections.Generic;
using data;
using game;
using main;
using Xunit;

/// <summary> The store's day, through HumanManager's update as the store screen drives it. </summary>
public class PeopleTests
{
	/// <summary>
	/// One customer arrives (a companion, if one comes, is sent away; with party, only a party is let in); every
	/// state change of it, its companion and the clerks is recorded until they have left, or until stop says so.
	/// </summary>
	private static Dictionary<Human, List<int>> Visit(AppData apdat, out Human customer, System.Func<Human, bool> stop = null, bool party = false)
	{
		Dictionary<Human, List<int>> states = new Dictionary<Human, List<int>>();
		apdat.hm.arriveWait_[0] = 200;
		customer = null;
		for (int f = 0; f < 6000 && (customer == null || apdat.hm.GetHumans_s(0).Size() > 0); f++)
		{
			apdat.frmGame_.Update();
			java.util.Vector humans = apdat.hm.GetHumans_s(0);
			if (customer == null && humans.Size() > 0)
			{
				customer = (Human)humans.ElementAt(0);
				if (party && customer.group == null)
				{
					humans.RemoveAllElements();
					customer = null;
					apdat.hm.arriveWait_[0] = 1;
					continue;
				}
				apdat.hm.arriveWait_[0] = int.MaxValue;
				if (!party && customer.group != null)
				{
					humans.RemoveElement(customer.group.sub[0]);
					apdat.hm.GetGroup_s(0).RemoveAllElements();
					customer.group = null;
				}
			}
			foreach (java.util.Vector v in new[] { humans, apdat.hm.GetClerks_s(0) })
			{
				for (int i = 0; i < v.Size(); i++)
				{
					Human h = (Human)v.ElementAt(i);
					if (!states.ContainsKey(h)) states[h] = new List<int>();
					if (states[h].Count == 0 || states[h][states[h].Count - 1] != h.state) states[h].Add(h.state);
				}
			}
			if (stop != null && customer != null && stop(customer)) break;
		}
		return states;
	}

	/// <summary> True when want appears in got in that order, other states between. </summary>
	private static bool InOrder(List<int> got, params int[] want)
	{
		int k = 0;
		foreach (int s in got) if (k < want.Length && s == want[k]) k++;
		return k == want.Length;
	}

	[Fact]
	public void CustomerVisitsOrdersEatsPaysAndLeaves()
	{
		AppData apdat = TestGame.NewGame();
		PlayerData pd = PlayerData.GetInstance();
		int money = pd.money_;
		Human customer;
		Dictionary<Human, List<int>> states = Visit(apdat, out customer);
		Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, states[customer]);
		Assert.Equal(0, apdat.hm.GetHumans_s(0).Size());
		int[] older = (int[])customer.older_menu.ElementAt(0);
		Assert.Equal(money + apdat.menu_[older[0]].GetMenuPrice() * older[1], pd.money_);
		Assert.Equal(older[1], pd.now_store[0].sell_num_);
		Assert.Equal(older[1], apdat.menu_[older[0]].sell_num_);
		Assert.Equal(1, customer.dish_num);
		Assert.Equal(0, customer.use_tableSetMath.state);
		Assert.True(pd.now_store[0].eva_num_ == 1);
	}

	[Fact]
	public void ClerksTakeTheOrderCookAndServe()
	{
		AppData apdat = TestGame.NewGame();
		Human customer;
		Dictionary<Human, List<int>> states = Visit(apdat, out customer);
		List<int> hall = new List<int>(), kitchen = new List<int>();
		foreach (KeyValuePair<Human, List<int>> kv in states)
		{
			if (kv.Key.job == Human.JOB_CLERK && kv.Value.Count > 2) (kv.Key.job_info == Human.JOB_INFO_FLOOR ? hall : kitchen).AddRange(kv.Value);
		}
		// Hall: to the table, take the order, then fetch the dish from the counter and serve it.
		Assert.True(InOrder(hall, 34, 17, 18, 19, 17, 20, 21, 22, 17), string.Join(",", hall));
		// Kitchen: season the dish, then carry it to the counter.
		Assert.True(InOrder(kitchen, 34, 30, 32, 30, 31, 30), string.Join(",", kitchen));
		Assert.True(apdat.clerkData_[0].exp_storage_ + apdat.clerkData_[2].exp_storage_ > PlayerData.EXP_KIND[1] + PlayerData.EXP_KIND[2]);
	}

	[Fact]
	public void PartyPaysAtTheRegisterAndLeavesTogether()
	{
		AppData apdat = TestGame.NewGame();
		Human customer, regi = null;
		int exp = 0;
		Dictionary<Human, List<int>> states = null;
		// A register clerk from the far side of the hall may come too late for one party: a few parties come.
		for (int visit = 0; visit < 4 && regi == null; visit++)
		{
			apdat.save_.ints[AppData.SAVEI_TIME] = form.GameForm.OPEN_FRAME;
			states = Visit(apdat, out customer, h =>
			{
				java.util.Vector clerks = apdat.hm.GetClerks_s(0);
				for (int i = 0; regi == null && i < clerks.Size(); i++)
				{
					Human c = (Human)clerks.ElementAt(i);
					if (c.state == Human.STATE_REST_C_REGI) { regi = c; exp = apdat.clerkData_[c.data_index].exp_storage_; }
				}
				return false;
			}, true);
			Assert.Equal(0, apdat.hm.GetHumans_s(0).Size());
			Assert.True(InOrder(states[customer.group.sub[0]], Human.STATE_REST_SUB_WALK_STOREIN, Human.STATE_REST_SUB_WALK_STOREOUT), string.Join(",", states[customer.group.sub[0]]));
		}
		Assert.NotNull(regi);
		Assert.True(InOrder(states[regi], Human.STATE_REST_C_MOVE_REGI, Human.STATE_REST_C_WAIT_REGI, Human.STATE_REST_C_REGI, Human.STATE_REST_C_WAIT_REGI), string.Join(",", states[regi]));
		Assert.True(apdat.clerkData_[regi.data_index].exp_storage_ >= exp + PlayerData.EXP_KIND[3]);
		Assert.Equal(0, apdat.GetMaps()[0].ps_regi.Size());
	}

	[Fact]
	public void IdleHallClerksKeepIdlingAndTheLastClosesUp()
	{
		AppData apdat = TestGame.NewGame();
		Map map = apdat.GetMaps()[0];
		java.util.Vector clerks = apdat.hm.GetClerks_s(0);
		apdat.hm.arriveWait_[0] = int.MaxValue;
		for (int f = 0; f < 2400; f++)
		{
			apdat.frmGame_.Update();
			for (int i = 0; i < clerks.Size(); i++)
			{
				Human c = (Human)clerks.ElementAt(i);
				Assert.False(c.state == Human.STATE_REST_C_IDLE && c.script_.Size() == 0, "an idle hall clerk without a script");
			}
		}
		apdat.save_.ints[AppData.SAVEI_TIME] = form.GameForm.CLOSE_FRAME;
		HashSet<Human> closers = new HashSet<Human>(), byDoor = new HashSet<Human>();
		for (int f = 0; f < 600; f++)
		{
			apdat.frmGame_.Update();
			for (int i = 0; i < clerks.Size(); i++)
			{
				Human c = (Human)clerks.ElementAt(i);
				if (Count(c, Human.SCR_MAPFLAG_ON) > 0) closers.Add(c);
				if (c.moveNode_p1.data[MoveNode.INFO_PROPERTY] == MoveNode.PROPERTY_CLERK_OPENAUTODOOR) byDoor.Add(c);
			}
		}
		Human closer = Assert.Single(closers);
		Assert.Equal(Human.JOB_INFO_FLOOR, closer.job_info);
		Assert.Contains(closer, byDoor);
		Assert.True(kairo.unity.util.BitUtil.Check(map.flag_, 4));
		for (int i = 0; i < clerks.Size(); i++) Assert.True(kairo.unity.util.BitUtil.Check(((Human)clerks.ElementAt(i)).flag_, Human.FLG_NOTDISP));
	}

	[Fact]
	public void EmptyMenuSendsSeatedPartiesHome()
	{
		AppData apdat = TestGame.NewGame();
		Store store = PlayerData.GetInstance().now_store[0];
		Human customer;
		Visit(apdat, out customer, h => h.state == Human.STATE_REST_OLDER_YET, true);
		SetMath table = customer.use_tableSetMath;
		for (int i = 0; i < store.menu_set.Length; i++) store.menu_set[i] = Store.MENU_NONE;
		Dictionary<Human, List<int>> states = Visit(apdat, out customer, null, true);
		Assert.True(InOrder(states[customer], Human.STATE_REST_FORCERETURN), string.Join(",", states[customer]));
		Assert.Equal(0, apdat.hm.GetHumans_s(0).Size());
		Assert.Equal(0, table.state);
		Assert.Equal(0, store.sell_num_);
	}

	private static int EventCount(AppData apdat, int id)
	{
		return apdat.eventNum_[EventData.Search(apdat.eventData_, id)];
	}

	[Fact]
	public void PlanGuestComesAloneAndEndsThePlanOrFailsItWhenSentHome()
	{
		AppData apdat = TestGame.NewGame(true);
		ManagePlan plan = apdat.mplan_[1];
		Assert.Equal(ManagePlan.STATE_PROGRESS, plan.state_);
		Human customer;
		Visit(apdat, out customer, h =>
		{
			// The player taps the guest's window away: the guest orders.
			form.SubForm top = form.FormManager.GetInstance().GetTopForm() as form.SubForm;
			if (top != null && top.GetHuman() == h)
			{
				apdat.frmGame_.Touch(kairo.unity.surface.TouchEvent.EVENT_DOWN, 120, 150);
				apdat.frmGame_.Touch(kairo.unity.surface.TouchEvent.EVENT_CLICK, 120, 150);
			}
			return false;
		});
		Assert.Equal(new[] { 1, plan.taskOpt_obj_ }, new[] { customer.managePlan_id_, customer.data_index });
		Assert.Equal(new[] { 1, 1, 0 }, new[] { EventCount(apdat, 59), EventCount(apdat, 60), EventCount(apdat, 67) });
		Assert.Equal(1, customer.dish_num);
		Assert.Equal(ManagePlan.STATE_DONE, plan.state_);
		Assert.Equal(0, apdat.hm.GetHumans_s(0).Size());

		// Again in progress: this time the menu empties while the guest is seated.
		plan.ChangeState(ManagePlan.STATE_PROGRESS);
		Visit(apdat, out customer, h => h.state == Human.STATE_REST_OLDER_YET);
		Store store = PlayerData.GetInstance().now_store[0];
		for (int i = 0; i < store.menu_set.Length; i++) store.menu_set[i] = Store.MENU_NONE;
		Visit(apdat, out customer);
		Assert.Equal(1, customer.managePlan_id_);
		Assert.Equal(1, EventCount(apdat, 67));
		Assert.Equal(plan.nextState_fail_, plan.state_);
		Assert.Equal(0, apdat.hm.GetHumans_s(0).Size());
	}

	private static int Count(Human h, int command)
	{
		int n = 0;
		for (int i = 0; i < h.script_.Size(); i++) if (((int[])h.script_.ElementAt(i))[0] == command) n++;
		return n;
	}

	private static Human NewHuman(Map map, int job, int node)
	{
		Human h = new Human();
		h.Init(90 + node, 0, job, job == Human.JOB_CLERK ? Human.JOB_INFO_FLOOR : Human.JOB_INFO_CUSTOMER, job == Human.JOB_CLERK ? 0 : -1);
		h.moveNode_p1 = map.GetObj(node);
		return h;
	}

	[Fact]
	public void SeatingKeepsTheSideItAskedForAndLeavingTakesOneExit()
	{
		AppData apdat = TestGame.NewGame();
		Map map = apdat.GetMaps()[0];
		// No procession reaches the small table's near side: the customer sits at the other table, on its near side.
		for (int i = 0; i < map.move_node.Length; i++)
		{
			MoveNode n = map.move_node[i];
			for (int j = 0; j < n.edges_to.Size(); j++) if (n.edges_to.ElementAt(j) == map.GetObj(6)) ((int[])n.edges_toParam.ElementAt(j))[0] = 0;
		}
		Human h = NewHuman(map, Human.JOB_CUSTOMER, 2);
		int direct = Human.HUMAN_USE_TABLEDIRECT;
		Human.HUMAN_USE_TABLEDIRECT = 0;
		try { Assert.True(h.Proc_decideSeat()); }
		finally { Human.HUMAN_USE_TABLEDIRECT = direct; }
		Assert.Same(map.setmath_node[1], h.use_tableSetMath);
		Assert.Equal(0, h.use_tableEntranceDirect);
		// Leaving from a table with two ways out to the street: one way is taken.
		map.GetObj(1).data[MoveNode.INFO_PROPERTY] = MoveNode.PROPERTY_LINENODE_APPEAR;
		h.moveNode_p1 = map.GetObj(8);
		h.moveNode_p2 = map.GetObj(5);
		h.ClearScript();
		h.Proc_return();
		Assert.Equal(1, Count(h, Human.SCR_STOREOUT));
	}

	[Fact]
	public void HallClerkOrdersOnlyForItsTableGoesRoundToTheOpenSideAndPlansOneWalk()
	{
		AppData apdat = TestGame.NewGame();
		Map map = apdat.GetMaps()[0];
		// An idle clerk's decision plans one walk and one next decision, however many tables it could walk to.
		Human idle = NewHuman(map, Human.JOB_CLERK, 3);
		idle.Proc_decideClerkAct();
		Assert.Equal(1, Count(idle, Human.SCR_DECIDE_CLERK_ACT));
		// Table 0 calls, but the only customer in the store sits at table 1: nobody's order is taken.
		Human other = NewHuman(map, Human.JOB_CUSTOMER, 8);
		other.state = Human.STATE_REST_OLDER_YET;
		other.use_tableSetMath = map.setmath_node[1];
		apdat.hm.GetHumans_s(0).AddElement(other);
		map.setmath_node[0].state = 2;
		Human clerk = NewHuman(map, Human.JOB_CLERK, 3);
		clerk.clerk_targetSmIndex.AddElement(new java.lang.JInteger(0));
		clerk.ChangeState(Human.STATE_REST_C_OLDER);
		Assert.Equal(0, Count(clerk, Human.SCR_SETMATH_REGIST_TABLEOPT));
		// The guest at table 0 came in on side 0, whose node leads nowhere: the clerk goes round to side 1.
		Human guest = NewHuman(map, Human.JOB_CUSTOMER, 6);
		guest.use_tableSetMath = map.setmath_node[0];
		guest.use_tableEntranceDirect = 0;
		map.setmath_node[0].SetUsingCustomer(guest);
		map.setmath_node[0].state = 7;
		map.GetObj(6).edges_to.RemoveAllElements();
		map.GetObj(6).edges_toParam.RemoveAllElements();
		clerk = NewHuman(map, Human.JOB_CLERK, 3);
		clerk.clerk_targetSmIndex.AddElement(new java.lang.JInteger(0));
		clerk.ChangeState(Human.STATE_REST_C_MOVE_PERFORMANCE);
		Assert.Same(map.GetObj(7), clerk.use_tableEntranceNode);
		Assert.Equal(7, map.setmath_node[0].state);
	}

	[Fact]
	public void FullCategorySkillDoublesADishsAppeal()
	{
		AppData apdat = TestGame.NewGame();
		Store store = PlayerData.GetInstance().now_store[0];
		// Curry (category 0) and Pancakes (category 2) have the same appeal, 5; skill 10 in category 0 makes Curry's 10.
		for (int i = 0; i < store.menu_set.Length; i++) store.menu_set[i] = Store.MENU_NONE;
		store.menu_set[0] = 1;
		store.menu_set[1] = 3;
		store.menuCateUp_skill_[0] = 10;
		Human h = NewHuman(apdat.GetMaps()[0], Human.JOB_CUSTOMER, 2);
		int curry = 0;
		for (int n = 0; n < 10000; n++) if (h.DecideMenu() == 0) curry++;
		Assert.InRange(curry, 6300, 7000);
	}

	[Fact]
	public void NextStateFollowsTheBusinessForm()
	{
		TestGame.NewGame();
		Human h = new Human();
		h.Init(0, 0, Human.JOB_CUSTOMER, Human.JOB_INFO_CUSTOMER);
		h.ChangeState(Human.STATE_REST_START);
		h.ChangeNextState();
		Assert.Equal(Human.STATE_REST_ENTRANCE, h.state);
		h.business_form = Human.BUSINESS_FORM_FASTFOOD;
		h.ChangeNextState();
		Assert.Equal(Human.STATE_REST_MOVE_REGI, h.state);
		// A state that is not in the form's list gives the list's second entry.
		h.state = Human.STATE_REST_C_IDLE;
		h.business_form = Human.BUSINESS_FORM_RESTAURANT;
		h.ChangeNextState();
		Assert.Equal(Human.STATE_REST_ENTRANCE, h.state);
	}
}
