/*
 * Holds app-wide build switches as static fields, with most debug and publish flags derived from
 * DEBUG and PTW. C# runs these initializers in textual order, so the derived flags copy DEBUG and
 * PTW once; assigning either later does not recompute them.
 */
namespace main {
	using kairo.common.cfg;

	public class MyConfig : Config {

		/// <summary>
		/// Protected, so only subclasses can create an instance; values are read through the static
		/// fields.
		/// </summary>
		protected MyConfig() {
		}

		// 主要フラグ
		public static int APPLI_TYPE = 2; // アプリタイプ
		public static bool DEBUG = true; // デバッグ版フラグ
		public static bool PTW = false; // WEB公開フラグ

		// パブリッシュ用（本番用）	
		public static bool COUNT_ENABLE = !DEBUG ? false : true; // 本番バージョン時に解析状況を送信しない
		public static bool PRINT = !DEBUG ? false : true;
		/// <summary>
		/// True only in a debug build not marked for web publishing, e.g. DEBUG true and PTW false
		/// gives true; DEBUG false always gives false.
		/// </summary>
		public static bool USE_UNUSE_CHECK = !DEBUG ? false : (!PTW); // 未使用アセットチェック
		/// <summary>
		/// The inverse of DEBUG: on in release builds, off in debug builds.
		/// </summary>
		public static bool NUMPADCONTROL = !DEBUG ? true : false;

		public static bool FAST_BRIGHTNESS = true;

		// 共通
		public static int LANGUAGE = -1;
		public static string BASE64_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_BASE64_PUBLIC_KEY"; // GooglePlay公開鍵


		public static bool TRACE_URL = true;
		public static bool DEBUG_UID = true;
		public static string UID = "YOUR_DEBUG_UID";
        public static bool REGIST_ENABLE = false; // 新規登録     
        public static bool TRIAL_VERSION = false; // 体験版有効   
        public static bool ADMOB_ENABLE = false; // 広告有効

        // デバッグ
        public static bool DEBUG_CMD = (!DEBUG ? false : true);
        /// <summary>
        /// Both branches yield 0, so this is false whatever DEBUG holds; SHOW_MEM and FPS_UNLIMITED
        /// follow the same pattern.
        /// </summary>
        public static bool DEBUG_SEND_SC = ((!DEBUG ? 0 : 0) != 0);
        public static bool DEBUG_CMD_DEV = (!DEBUG ? false : true);
        public static bool SHOW_DEBUG = (!DEBUG ? false : (!PTW));
        public static bool SHOW_FPS = (!DEBUG ? false : (!PTW));
        public static bool SHOW_MEM = ((!DEBUG ? 0 : 0) != 0);
        public static bool MUTE_SE = (!DEBUG ? false : (!PTW));
        public static bool FPS_UNLIMITED = ((!DEBUG ? 0 : 0) != 0);
        public static bool SHOW_GUIDEPOINT = (!DEBUG ? false : (!PTW));
        public static bool DEBUG_SLOW = (!DEBUG ? false : (!PTW));
        public static bool DEBUG_FAST = (!DEBUG ? false : true);
        public static bool DEBUG_MONEYUP = (!DEBUG ? false : (!PTW));
        // 値だけ管理
        public static int PID = 25; // 製品コード
		public static string APPLI_NAME = "ks_android_ja"; // アプリ名
	}
}
