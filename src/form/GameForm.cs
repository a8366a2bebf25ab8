using data;
using game;
using kairo.unity.form;
using kairo.unity.ui;
using main;

namespace form
{
	/// <summary>
	/// The store screen. It keeps the clock (save_.ints: year, month, day and the frame of the day), opens the
	/// store in business hours, runs the people of every map, and draws the shown map, the clock, the money, the
	/// news banner and the account-link button.
	/// </summary>
	public class GameForm : MyFormBase
	{
		public const int FORMID_GAME = 100;
		public const int VIEW_Y = 40;
		public const int DAY_FRAMES = 6000;
		public const int OPEN_FRAME = 300;
		public const int CLOSE_FRAME = 5100;
		public const int MONTH_DAYS = 30;
		public const int LOGIN_X = 170;
		public const int LOGIN_Y = 0;

		/// <summary> True from a touch down over a window until that tap ends. </summary>
		private bool windowTap_;

		public GameForm() : base(FORMID_GAME)
		{
		}

		public override string ToString()
		{
			return "GameForm";
		}

		/// <summary> True while the store is open: OPEN_FRAME up to CLOSE_FRAME of the day. </summary>
		public bool ChBusinessHour()
		{
			int t = AppData.GetInstance().save_.ints[AppData.SAVEI_TIME];
			return t >= OPEN_FRAME && t < CLOSE_FRAME;
		}

		/// <summary> One frame of the day; at its end the date moves on, delayed events count down and the game is auto-saved. </summary>
		public override bool Update()
		{
			AppData apdat = AppData.GetInstance();
			int[] ints = apdat.save_.ints;
			apdat.save_.lngs[0]++;
			for (int i = apdat.effects_.Size() - 1; i >= 0; i--)
			{
				if (--((int[])apdat.effects_.ElementAt(i))[5] <= 0) apdat.effects_.RemoveElementAt(i);
			}
			for (int i = 0; i < apdat.GetMaps().Length; i++)
			{
				apdat.hm.Update(i);
			}
			if (++ints[AppData.SAVEI_TIME] < DAY_FRAMES) return true;
			ints[AppData.SAVEI_TIME] = 0;
			if (++ints[AppData.SAVEI_DAY] > MONTH_DAYS)
			{
				ints[AppData.SAVEI_DAY] = 1;
				if (++ints[AppData.SAVEI_MONTH] > 12)
				{
					ints[AppData.SAVEI_MONTH] = 1;
					ints[AppData.SAVEI_YEAR]++;
				}
			}
			for (int i = apdat.delayEvents_.Size() - 1; i >= 0; i--)
			{
				DelayEvent de = (DelayEvent)apdat.delayEvents_.ElementAt(i);
				if (--de.wait_ > 0) continue;
				apdat.delayEvents_.RemoveElementAt(i);
				apdat.ExecEvent(de.eventId_, null, null);
			}
			apdat.SaveGame(true);
			return true;
		}

		/// <summary> "Y1 4/1 10:00": the frame of the day read as a 24-hour clock. </summary>
		public string GetClock()
		{
			int[] ints = AppData.GetInstance().save_.ints;
			int minutes = ints[AppData.SAVEI_TIME] * 24 * 60 / DAY_FRAMES;
			return "Y" + ints[AppData.SAVEI_YEAR] + " " + ints[AppData.SAVEI_MONTH] + "/" + ints[AppData.SAVEI_DAY] + " " + (minutes / 60) + ":" + (minutes % 60).ToString("00");
		}

		public override void Draw(Graphics g)
		{
			AppData apdat = AppData.GetInstance();
			Map map = apdat.GetMaps()[apdat.GetNowStoreIndex()];
			Store store = PlayerData.GetInstance().now_store[apdat.GetNowStoreIndex()];
			for (int i = 0; map != null && i < map.chips_.Length; i++)
			{
				ChipModel model = map.chips_[i].GetModel();
				if (model == null) continue;
				ChipModel ground = model.GetGroundModel();
				if (ground != null) DrawChip(g, ground, store, map.chips_[i]);
				DrawChip(g, model, store, map.chips_[i]);
			}
			DrawPeople(g, apdat.hm.GetClerks_s(apdat.GetNowStoreIndex()));
			DrawPeople(g, apdat.hm.GetHumans_s(apdat.GetNowStoreIndex()));
			for (int i = 0; i < apdat.effects_.Size(); i++)
			{
				int[] e = (int[])apdat.effects_.ElementAt(i);
				if (e[1] == apdat.GetNowStoreIndex() && e[0] == AppData.EFFECT_INCOME) g.DrawString("+" + e[4], e[2], e[3] + VIEW_Y);
				// A guest's rating change shows once its wait is over.
				if (e[1] == apdat.GetNowStoreIndex() && e[0] == AppData.EFFECT_STOREEVA && e[5] <= Human.DISP_STOREEVA)
					g.DrawString((e[4] < 0 ? "" : "+") + e[4] + " rating", e[2], e[3] + VIEW_Y);
			}
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.DrawString(GetClock(), 2, 2);
			g.DrawString(PlayerData.GetInstance().money_ + "G", 2, 16);
			system.form.NewsForm news = system.form.NewsForm.GetInstance();
			if (news.isNewsActive())
			{
				Image bnr = news.GetBnrImgList()[0];
				g.DrawImage(bnr, 0, 300, 0, 0, bnr.GetWidth(), bnr.GetHeight());
			}
			system.form.LoginForm.DrawButton(g, LOGIN_X, LOGIN_Y);
		}

		/// <summary> The season of the game's month: winter 12-2, spring 3-5, autumn 9-11; summer is -1, which no chip has a variant for. </summary>
		public int GetSeason()
		{
			int month = AppData.GetInstance().save_.ints[AppData.SAVEI_MONTH];
			return month == 12 || month <= 2 ? Store.WINTER : (month <= 5 ? Store.SPRING : (month <= 8 ? -1 : Store.AUTUMN));
		}

		/// <summary> The chip's sprite with the image that the store's variant and the season give. </summary>
		private void DrawChip(Graphics g, ChipModel model, Store store, MapChip chip)
		{
			AppData apdat = AppData.GetInstance();
			Image[] imgs = model.root_ == ChipModel.ROOT_COMMON ? apdat.resCommonMapChip_.img : apdat.resChangeMapChip_.img;
			int[] sp = model.GetSeb().GetSprites(model.frame_)[0];
			g.DrawImage(imgs[model.GetImgId(store, GetSeason())], chip.drawX_ + sp[6], chip.drawY_ + VIEW_Y + sp[7], sp[2], sp[3], sp[4], sp[5]);
		}

		private void DrawPeople(Graphics g, java.util.Vector people)
		{
			AppData apdat = AppData.GetInstance();
			for (int i = 0; i < people.Size(); i++)
			{
				Human h = (Human)people.ElementAt(i);
				if (kairo.unity.util.BitUtil.Check(h.flag_, Human.FLG_NOTDISP)) continue;
				apdat.resCom_.seb[h.GetSeb()].DrawFrame(g, h.screen_pos[0], h.screen_pos[1] + VIEW_Y, apdat.resCom_.img, h.direct, -1);
				string line = h.GetFukidashi();
				if (line != null) g.DrawString(line, h.screen_pos[0], h.screen_pos[1] + VIEW_Y - 24);
			}
		}

		/// <summary>
		/// A touch on the screen: a tap on a window on top closes it with its click, and nothing of that tap reaches
		/// the store, even when the window has closed by itself meanwhile; any other touch goes to the touch area under it.
		/// </summary>
		public void Touch(int type, int x, int y)
		{
			FormBase top = FormManager.GetInstance().GetTopForm();
			if (top is SubForm || windowTap_)
			{
				windowTap_ = type == kairo.unity.surface.TouchEvent.EVENT_DOWN;
				if (top is SubForm && type == kairo.unity.surface.TouchEvent.EVENT_CLICK) ((SubForm)top).Close();
				return;
			}
			kairo.unity.surface.TouchEvent e = surface.GameView.GetInstance().Touch(type, x, y);
			if (e != null) system.form.LoginForm.OnTouchEvent(e);
		}
	}
}
