/*
 * Build switches and identifiers for the app, held as public static fields so any code can read or
 * reassign them at runtime.
 */
using kairo.common.cfg;

namespace cfg
{
	public class MyConfig : Config
	{
		public static int      APPLI_TYPE            = 2;            // TYPE_NONE = 0, TYPE_GOOGLE = 1, TYPE_DOCOMO = 2, TYPE_AU = 3, TYPE_SBMB = 4, TYPE_APPSTORE = 5

	    public static bool   DEBUG  = false;
	    public static bool   PTW    = false;

		/// <summary>
		/// Static initializers run in textual order, so these copy DEBUG and PTW as set above when
		/// the type initializes; reassigning DEBUG later does not change them.
		/// </summary>
		public static bool   COUNT_ENABLE           = DEBUG;                 // アクセス解析する
		public static bool   PRINT                  = DEBUG;                 // DebugPrintする
		public static bool   USE_UNUSE_CHECK        = DEBUG & !PTW;

		public static int    LANGUAGE = 1;						// Japanese = 0,  English = 1
		public static bool   LOWDEPTH_TEST          = false;                 // 低画質板仕様テストを行う
		public static bool   FULLSCREEN = false;

		public static int    AD_SIZE = 0;                        // AD表示
		public static bool   LOCALIZE_FONT_SCALE    = false;                 // 現地化してフォントにパディンググリッド入れてるとき

		public static bool   ICLOUD                 = true;

		public static string BASE64_PUBLIC_KEY           = "YOUR_BASE64_PUBLIC_KEY";
		public static bool   TRACE_URL              = true;
	    public static bool         DEBUG_UID        = true;
		public static string UID                    = "NULLGWDOCOMO";
		public static bool   REGIST_ENABLE          =true;                   // ユーザ登録するかどうか
		public static bool   TRIAL_VERSION          =false;                  // trial版

	    public static bool   ADMOB_ENABLE                               = false;
	    /// <summary>
	    /// Like the flags above, these are fixed from DEBUG and PTW once, at type initialization;
	    /// SHOW_DEBUG and SHOW_FPS are on only with DEBUG set and PTW clear.
	    /// </summary>
	    public static bool   DEBUG_CMD = DEBUG;
	    public static bool   SHOW_DEBUG = (DEBUG & !PTW);
	    public static bool   SHOW_FPS = (DEBUG & !PTW);
	    /// <summary>
	    /// Evaluates to false whichever value DEBUG has.
	    /// </summary>
	    public static bool   SHOW_MEM = (DEBUG ? false : false);
	    public static bool   MUTE_SE = false;

	    public static bool   UNITY_EDITOR = false;

	    public static int    PID                    = 43;
	    public static string APPLI_NAME             = "restaurant_en";
	    public static string OUTPUT_CSV_NAME = "Cafe Nippon";
	}
}
