// Replacement of the maker's framework configuration (kairo.common.cfg.Config): the statics src reads.
// PRINT and DEBUG_CMD are copied from the game's config by the start (main.Main).
namespace kairo.common.cfg
{
	public class Config
	{
		public static bool PRINT = false;
		public static bool DEBUG_CMD = false;
		/// <summary> The game's server; GAME_SERVER_URL points requests at this machine (kairo.unity.io.Http). </summary>
		public static string NUMB_SERVER = "https://numb.example/";
		/// <summary> The account server that holds the my page. </summary>
		public static string KAIRO_ACOUNT_SERVER = "https://account.example/";
	}
}
