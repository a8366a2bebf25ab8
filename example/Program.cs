// Does the engine's part and no more: creates main.Main as the engine would, calls its start, runs frames
// (Update, Draw and the coroutines), delivers a click on the account-link button through GameView (closing
// any window that is up first, as a player would), saves the game in slot 0, and prints what a player would see.
using System;
using kairo.unity.surface;
using kairo.unity.ui;

public static class Program
{
	public static void Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : form.GameForm.DAY_FRAMES;
		main.Main app = new main.Main();
		app.Start();
		main.AppData apdat = main.AppData.GetInstance();
		data.PlayerData pd = data.PlayerData.GetInstance();
		Console.WriteLine("start   " + apdat.frmGame_.GetClock() + "  money " + pd.money_ + "  store " + pd.now_store[0].name_);

		Graphics g = new Graphics();
		int calls = 0;
		kairo.unity.form.FormBase shown = null;
		for (int f = 0; f < frames; f++)
		{
			app.Update();
			g.calls.Clear();
			app.Draw(g);
			calls = g.calls.Count;
			UnityEngine.MonoBehaviour.RunFrame();
			// Each window as it comes up over the store (a window pauses the store until it closes).
			kairo.unity.form.FormBase open = form.FormManager.GetInstance().GetTopForm();
			if (open != shown && open is form.SubForm)
			{
				form.SubForm w = (form.SubForm)open;
				Console.WriteLine("window  " + apdat.frmGame_.GetClock() + " " + (w.GetHuman() == null ? w.title_ + ": " + w.msg_.Replace("\n", " ")
					: "guest: " + apdat.guest_[w.GetHuman().data_index].name_) + "  (draw calls " + calls + ")");
			}
			shown = open;
		}
		Console.WriteLine("after " + frames + " frames: " + apdat.frmGame_.GetClock() + "  money " + pd.money_
			+ "  customers seated " + pd.player_restComeNumTotal + ", portions sold " + pd.now_store[0].sell_num_
			+ ", in the store now " + apdat.hm.GetHumans_s(0).Size());
		for (int i = 0; i < apdat.hm.GetClerks_s(0).Size(); i++)
		{
			game.Human c = (game.Human)apdat.hm.GetClerks_s(0).ElementAt(i);
			data.ClerkData cd = apdat.clerkData_[c.data_index];
			Console.WriteLine("clerk   " + cd.name_ + " (" + cd.job_.name_ + " lv " + cd.job_lv_[cd.job_.id_] + ", exp " + cd.exp_storage_ + ") "
				+ (kairo.unity.util.BitUtil.Check(c.flag_, game.Human.FLG_NOTDISP) ? "at home" : "at work, state " + c.state));
		}
		system.form.NewsForm news = system.form.NewsForm.GetInstance();
		if (news.isNewsActive())
		{
			for (int i = 0; i < news.GetIntroList().Length; i++)
				Console.WriteLine("news    " + news.GetIntroList()[i] + " (" + news.GetBnrImgList()[i].GetWidth() + "x" + news.GetBnrImgList()[i].GetHeight() + ")");
		}
		else
		{
			Console.WriteLine("news    none");
		}
		for (int i = 0; i < apdat.mplan_.Length; i++)
		{
			if (apdat.mplan_[i].state_ == data.ManagePlan.STATE_PROGRESS || apdat.mplan_[i].state_ == data.ManagePlan.STATE_DONE)
				Console.WriteLine("plan    " + apdat.mplan_[i].name_ + (apdat.mplan_[i].state_ == data.ManagePlan.STATE_DONE ? ": done" : ": in progress"));
		}
		Console.WriteLine("account " + (system.form.LoginForm.IsLogined() ? "linked" : "not linked"));

		// The player taps away any window that is up, then clicks the account-link button where the store screen drew it.
		int x = form.GameForm.LOGIN_X + 10, y = form.GameForm.LOGIN_Y + 10;
		while (form.FormManager.GetInstance().GetTopForm() is form.SubForm)
		{
			apdat.frmGame_.Touch(TouchEvent.EVENT_DOWN, x, y);
			apdat.frmGame_.Touch(TouchEvent.EVENT_CLICK, x, y);
		}
		apdat.frmGame_.Touch(TouchEvent.EVENT_DOWN, x, y);
		apdat.frmGame_.Touch(TouchEvent.EVENT_CLICK, x, y);
		for (int f = 0; f < 10 && UnityEngine.MonoBehaviour.RunningCount > 0; f++) UnityEngine.MonoBehaviour.RunFrame();
		Console.WriteLine("browser " + (Canvas.openedUrls.Count > 0 ? Canvas.openedUrls[Canvas.openedUrls.Count - 1] : "(nothing opened)"));
		Console.WriteLine("account " + (system.form.LoginForm.IsLogined() ? "linked as " + system.form.LoginForm.GetUsrObjId() : "not linked") + " after the click");
		kairo.unity.form.FormBase top = form.FormManager.GetInstance().GetTopForm();
		if (top is form.SubForm) Console.WriteLine("dialog  " + ((form.SubForm)top).msg_.Replace("\n", " "));

		apdat.SaveGame(false);
		Console.WriteLine("saved   slot " + main.AppData.currentSaveSlot_ + " on " + apdat.frmGame_.GetClock() + "  draw calls last frame " + calls);
	}
}
