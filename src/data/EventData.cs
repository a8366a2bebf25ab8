/*
 * Holds one event definition parsed from a tab-separated row of id, name, type and two scripts,
 * plus static helpers to parse, query and look up events. Each script is a list of integer
 * commands whose first number is the command id that CheckScript matches. stringTable_ is one
 * static table shared by every event, replaced whole by LoadStringTable.
 */
using java.lang;
using kairo.unity.util;

namespace data
{
	public class EventData : BaseData
	{
		public string name_;
		public int type_;
		public int[][] termsScript_;
		public int[][] execsScript_;

		public const int TYPE_SYSTEM = 0;
		
		public const int TERM_NG = 0;
		public const int TERM_MONEY = 1;
		public const int TERM_EVENT = 2;
		public const int TERM_YEAR = 3;
		public const int TERM_MONTH = 4;
		public const int TERM_WEEK = 5;
		public const int TERM_HOUR = 6;
		public const int TERM_STORESCORE = 7;
		public const int TERM_MEET = 8;
		public const int TERM_CLERK_NUM = 9;
		public const int TERM_MENU_NUM	= 10;
		public const int TERM_STORE_NUM = 11;
		public const int TERM_TOWN_OLDER = 12;

		public const int SCR_MONEY = 0;
		public const int SCR_EVENT = 1;
		public const int SCR_TALK = 2;
		public const int SCR_NEWS = 3;
		public const int SCR_EVTMSG = 4;
		public const int SCR_DELAY = 5;
		public const int SCR_WAIT = 6;
		public const int SCR_FLAG_ON = 7;
		public const int SCR_FLAG_OFF = 8;
		public const int SCR_TABLE = 9;
		public const int SCR_LAYOUT = 10;
		public const int SCR_JOBOFFER = 11;
		public const int SCR_JOBOFFER2 = 12;
		public const int SCR_ADVERTISE = 13;
		public const int SCR_REFORM = 14;
		public const int SCR_NEWOPEN = 15;
		public const int SCR_MOVE = 16;
		public const int SCR_GUEST = 17;
		public const int SCR_MPLAN_NEWGUEST = 18;
		public const int SCR_STORE_POPULAR = 19;
		public const int SCR_RECIPE = 20;
		public const int SCR_FOOD = 21;
		public const int SCR_PUMPKIN = 22;
		public const int SCR_FSTRESURE_KEY = 23;
		public const int SCR_STORE_EXTEND = 24;
		public const int SCR_STORE_MOVE = 25;
		public const int SCR_MENU = 26;
		public const int SCR_STOREATTRACT = 27;
		public const int SCR_STOREATTRACT_ALL = 28;
		public const int SCR_SYSMSG = 29;
		public static string[] stringTable_;

		public EventData()
		{
		}

		public EventData(string src)
		{
			Load(src);
		}

		/// <summary>
		/// Reads five fields in order; a row with fewer throws on the missing index.
		/// </summary>
		public void Load(string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src,"\t");
			this.id_
				= JInteger.ParseInt(v[index++]);
			this.name_
				= v[index++];
			this.type_
				= JInteger.ParseInt(v[index++]);
			termsScript_
				= ReadScript(v[index++]);
			execsScript_
				= ReadScript(v[index++]);
		}

		/// <summary>
		/// Commands are split on "&amp;" and arguments on ",": "1,500&amp;7,3" gives
		/// {{1,500},{7,3}}. Null or empty text gives a zero-length array, for which CheckScript
		/// returns false.
		/// </summary>
		public static int[][] ReadScript(string source)
		{
			if(source == null || StringEx.Length(source) == 0){
				return new int[0][];
			}
			string[] v = StringUtil.Split(source, "&");
			int[][] scripts = new int[v.Length][];
			for(int i=0; i<v.Length; ++i){
				string[] w = StringUtil.Split(v[i], ",");
				var script = new int[w.Length];
				for(int j=0; j<w.Length; ++j){
					script[j] = JInteger.ParseInt(w[j]);
				}
				scripts[i] = script;
			}
			return scripts;
		}
		
		/// <summary>
		/// True when any command's first number equals scrId; later numbers are not checked.
		/// </summary>
		public static bool CheckScript(int[][] script, int scrId)
		{
			for(int i=0; i<script.Length; ++i){
				if(script[i][0] == scrId){
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Linear scan returning the first index whose id_ matches, or -1 when none does.
		/// </summary>
		public static int Search(EventData[] events, int id)
		{
			for(int i=0; i<events.Length; ++i){
				if(events[i].id_==id){
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Splits on newline; each call replaces the table for all events.
		/// </summary>
		public static void LoadStringTable(string src)
		{
			stringTable_ = StringUtil.Split(src, "\n");
		}
	}
}
