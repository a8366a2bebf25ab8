using form;
using kairo.common.cfg;
using kairo.unity.ui;
using system.form;

namespace main
{
	/// <summary>
	/// The component the engine creates and calls: Start once, then Update and Draw every frame.
	/// </summary>
	public class Main : UnityEngine.MonoBehaviour
	{
		private static Main instance_ = null;

		public static Main GetInstance()
		{
			return instance_;
		}

		public Main()
		{
			instance_ = this;
		}

		/// <summary>
		/// Takes the debug flags from the game's config, makes the device key once, loads the slot played last
		/// from the newer of its manual and auto saves (a new game when it holds no save), reads the news and
		/// opens the store screen.
		/// </summary>
		public void Start()
		{
			Config.PRINT = cfg.MyConfig.PRINT;
			Config.DEBUG_CMD = cfg.MyConfig.DEBUG_CMD;
			if (LoginForm.GetKey() == null)
			{
				LoginForm.SetKey();
			}
			AppData apdat = AppData.GetInstance();
			apdat.frmGame_ = new GameForm();
			int slot = apdat.sysSave_.ints[8];
			int[] dates = apdat.sysSave_.ints;
			string[] times = apdat.sysSave_.strs;
			bool auto = dates[11 + slot] > dates[AppData.SYSSAVEI_SAVE1_DATE + slot]
				|| (dates[11 + slot] == dates[AppData.SYSSAVEI_SAVE1_DATE + slot] && PlayTime(times[8 + slot]) > PlayTime(times[4 + slot]));
			if (dates[(auto ? 11 : AppData.SYSSAVEI_SAVE1_DATE) + slot] != 0)
			{
				apdat.LoadGame(slot, auto);
			}
			else
			{
				apdat.NewGame(slot, "My Restaurant");
			}
			NewsForm.GetInstance().GetNewsData();
			FormManager.GetInstance().Push(apdat.frmGame_);
		}

		/// <summary> The play time that the system save keeps as a decimal string, 0 when none was saved. </summary>
		private static long PlayTime(string s)
		{
			return string.IsNullOrEmpty(s) ? 0 : long.Parse(s);
		}

		public void Update()
		{
			FormManager.GetInstance().GetTopForm().Update();
		}

		public void Draw(Graphics g)
		{
			FormManager.GetInstance().Draw(g);
		}
	}
}
