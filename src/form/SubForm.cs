using kairo.unity.ui;
using main;

namespace form
{
	/// <summary> A window over the store: an event, a guest's visit or a dialog. It closes after SHOW_TIME frames or a touch. </summary>
	public class SubForm : MyFormBase
	{
		public const int FORMID_DIALOG = 901;
		public const int SHOW_TIME = 180;
		public static readonly int SC_WINDOW_TITLE = Graphics.GetColorOfRGB(96, 48, 16);

		public int humanCharaIndex_ = -1;
		public int human_index = -1;
		public int nowStore_index = -1;
		public string title_;
		public string msg_ = string.Empty;
		private int cnt_;

		public SubForm(int id) : base(id)
		{
		}

		public override string ToString()
		{
			return "SubForm";
		}

		public static SubForm MakeDialog(string msg)
		{
			SubForm f = new SubForm(FORMID_DIALOG);
			f.msg_ = msg;
			return f;
		}

		public override bool Update()
		{
			if (++cnt_ >= SHOW_TIME) Close();
			return true;
		}

		/// <summary> Closing a guest's window serves the guest it is about: the guest orders. </summary>
		public void Close()
		{
			if (FormManager.GetInstance().GetTopForm() != this) return;
			FormManager.GetInstance().Pop();
			game.Human h = GetHuman();
			if (h != null && h.state == game.Human.STATE_REST_WAITCOOK && h.older_menu.Size() == 0) h.OrderPlanGuest();
		}

		/// <summary> The customer this window is about (human_index in the store nowStore_index), or null. </summary>
		public game.Human GetHuman()
		{
			return human_index == -1 ? null : AppData.GetInstance().hm.GetHuman(nowStore_index, human_index);
		}

		public override void Draw(Graphics g)
		{
			AppData apdat = AppData.GetInstance();
			apdat.DrawWindow(g, 200, 80, 0, title_);
			g.DrawString(msg_, 30, 110);
			game.Human h = GetHuman();
			if (h != null) g.DrawString(apdat.guest_[h.data_index].name_, 30, 126);
		}
	}
}
