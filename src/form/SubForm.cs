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

		public void Close()
		{
			if (FormManager.GetInstance().GetTopForm() == this) FormManager.GetInstance().Pop();
		}

		public override void Draw(Graphics g)
		{
			AppData.GetInstance().DrawWindow(g, 200, 80, 0, title_);
			g.DrawString(msg_, 30, 110);
		}
	}
}
