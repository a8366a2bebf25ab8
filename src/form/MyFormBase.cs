using kairo.unity.form;

namespace form
{
	/// <summary> The game's forms: FormBase with the texts looked up for cfg.MyConfig.LANGUAGE. </summary>
	public class MyFormBase : FormBase
	{
		/// <summary> Japanese text and its English; LANGUAGE 1 shows the English. </summary>
		private static readonly string[][] TEXT = new string[][] {
			new string[] { "サーバーエラーが発生しました。", "A server error occurred." },
		};

		public MyFormBase(int formId) : base(formId)
		{
		}

		/// <summary> Each form opened counts as a page view, when the game's config sends them. </summary>
		public override bool Init()
		{
			if (cfg.MyConfig.COUNT_ENABLE) analytics.AnalyticsTracker.TrackPageView(false, "form", ToString());
			return base.Init();
		}

		/// <summary> The text in the configured language, or the text itself when the table has none. </summary>
		public string LT(string text)
		{
			if (cfg.MyConfig.LANGUAGE != 1) return text;
			for (int i = 0; i < TEXT.Length; i++)
			{
				if (TEXT[i][0] == text) return TEXT[i][1];
			}
			return text;
		}
	}
}
