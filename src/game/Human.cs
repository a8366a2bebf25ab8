/*
 * Holds the state of one character on a store map, a customer or a clerk as chosen by the JOB_
 * codes. A Human is first built by the constructor, and then Init binds it to a map and job and,
 * for customers, picks a random face and body from the guest table. Saving runs Serialize. Loading
 * runs Deserialize, which reads the same fields in the same order but keeps group, move-node and
 * table references as raw ids. It then runs Deserialize2, which turns those ids into objects once
 * the map and its groups exist. The static AppData and PlayerData handles are shared by every
 * instance and are refetched on each construction, Init or Deserialize2.
 */
namespace game {
public partial class Human {
	/// <summary>
	/// Shared by all instances and refetched by every constructor call. Init reads guest data and
	/// save ints through it, and Serialize looks up the map's group list through it.
	/// </summary>
	private static main.AppData apdat_;
	private static kairo.unity.ui.Canvas canvas_;
	/// <summary>
	/// Set by Init and Deserialize2 from PlayerData.GetInstance, so it holds whatever that call
	/// returned most recently.
	/// </summary>
	private static data.PlayerData p_data;

	/// <summary>
	/// Command codes numbered 0 to 55 without gaps. If these values are kept inside script_
	/// entries, they must not be renumbered, because Serialize writes those int arrays verbatim and
	/// Deserialize reads them back without translation.
	/// </summary>
	public const int SCR_MOVE = 0;
	public const int SCR_MOVE_SPEED = 1;
	public const int SCR_MOVE_SEARCH = 2;
	public const int SCR_MOVE_SUB_CHASIT = 3;
	public const int SCR_MOVE_SUB_CHAPART = 4;
	public const int SCR_MOVE_SUBSTOREOUT = 5;
	public const int SCR_MOVE_SUBSTOREIN = 6;
	public const int SCR_MOVE_KITANIMEPOS = 7;
	public const int SCR_MOVE_NINJA = 8;
	public const int SCR_WAIT = 9;
	public const int SCR_WAIT_UNTILSEC = 10;
	public const int SCR_CHANGE_STATE = 11;
	public const int SCR_CHANGE_STUDY_STATE = 12;
	public const int SCR_CHANGE_NEXTSTATE = 13;
	public const int SCR_CHANGE_NEXTSTATE_HID = 14;
	public const int SCR_PROC_NEXTSTATE_INIT = 15;
	public const int SCR_STOREOUT = 16;
	public const int SCR_STOREOUT_CLERK = 17;
	public const int SCR_SITCHAIR = 18;
	public const int SCR_SITCHAIR_GROUP = 19;
	public const int SCR_PARTCHAIR = 20;
	public const int SCR_PARTCHAIR_GROUP = 21;
	public const int SCR_REGI = 22;
	public const int SCR_BOW = 23;
	public const int SCR_EAT = 24;
	public const int SCR_IDLE = 25;
	public const int SCR_IDLE_CLERK = 26;
	public const int SCR_IDLE_KITCHEN = 27;
	public const int SCR_IDLE_KITSTUDY = 28;
	public const int SCR_CHANGE_SEB = 29;
	public const int SCR_CHANGE_DIRECT = 30;
	public const int SCR_CHANGE_DISHSTATE = 31;
	public const int SCR_FLAG = 32;
	public const int SCR_FLAG_ON = 33;
	public const int SCR_FLAG_OFF = 34;
	public const int SCR_MAPFLAG_ON = 35;
	public const int SCR_MAPFLAG_OFF = 36;
	public const int SCR_SETFRAME = 37;
	public const int SCR_EFFECT = 38;
	public const int SCR_MONEY = 39;
	public const int SCR_DECIDE_CLERK_ACT = 40;
	public const int SCR_SETMATH_CHANGESTATE = 41;
	public const int SCR_SETMATH_REGIST_TABLEOPT = 42;
	public const int SCR_FUKIDASHI = 43;
	public const int SCR_KITALL_FUKIDASHI = 44;
	public const int SCR_KITACT_SETPARAM = 45;
	public const int SCR_CLERKALL_FUKIDASHI = 46;
	public const int SCR_MINIGAME_WAIT = 47;
	public const int SCR_MINIGAME_MOVEPOS = 48;
	public const int SCR_MINIGAME_MOVEPOS_XY = 49;
	public const int SCR_MANUAL_RESET = 50;
	public const int SCR_MANUAL_DISH = 51;
	public const int SCR_MINIGAME_MOVEPOS_JAMP = 52;
	public const int SCR_FS_SCRIPT = 53;
	public const int SCR_CLERKADDEXP = 54;
	public const int SCR_TITLEANIMEHOBJ_RESET = 55;

	/// <summary>
	/// The constructor starts this at -1, and Serialize does not save it, so a loaded Human keeps
	/// the constructor value.
	/// </summary>
	private int insertScriptIndex_;
	public int id;
	public int map_id;
	public int frame;
	public int fadeInFrame_;
	public int direct;
	private int seb;
	private int seb_opt;
	/// <summary>
	/// For customers this is an index into apdat_.guest_ chosen by Init. It is saved as a short, so
	/// a value above 32767 would not survive a save and load.
	/// </summary>
	public int data_index;
	public int managePlan_id_;
	public int face_img;
	public int body_img;
	public Group group;
	public int group_older;
	public MoveNode moveNode_my;
	public MoveNode moveNode_p1;
	public MoveNode moveNode_p2;
	public int line_data;
	/// <summary>
	/// Bit set built from the FLG_ values below. It is saved as a full int, so high bits such as
	/// FLG_MANUAL_DISH (65536), which would not fit in a short, survive a save.
	/// </summary>
	public int flag_;
	public int state;
	public int state_index;
	public int state_cnt;
	public int business_form;
	public int dish_num;
	public int storeEva_guest;
	public int job;
	public int job_info;
	public SetMath use_tableSetMath;
	public MoveNode use_tableEntranceNode;
	public int use_tableEntranceDirect;
	public int use_chairId;
	public int clerk_idleMode;
	public int eva_hall;
	public int eva_hall_parsent;
	public int appear_month;

	/// <summary>
	/// Each FLG_ value is a distinct power of two, so several can be held in flag_ at once. For
	/// example, FLG_INSTORE | FLG_WATER gives 48, and (flag_ &amp; FLG_WATER) != 0 tests one bit.
	/// </summary>
	public const int FLG_NOTDISP = 1;
	public const int FLG_ANIME = 2;
	public const int FLG_EATING = 4;
	public const int FLG_MENUOPEN = 8;
	public const int FLG_WATER = 16;
	public const int FLG_INSTORE = 32;
	public const int FLG_KYABA = 64;
	public const int FLG_C_MEMO = 128;
	public const int FLG_TRAY_DISH = 256;
	public const int FLG_TRAY_WATER = 512;
	public const int FLG_TRAY_NOTHING = 1024;
	public const int FLG_FIRE = 2048;
	public const int FLG_MINIGAME_HEART = 4096;
	public const int FLG_KITSTUDY_FRYPAN = 8192;
	public const int FLG_FS_DISPBAR = 16384;
	public const int FLG_FS_TRESURE = 32768;
	public const int FLG_MANUAL_DISH = 65536;
	/// <summary>
	/// This value belongs to flag_debug_, not flag_, so sharing the value 1 with FLG_NOTDISP causes
	/// no clash.
	/// </summary>
	public const int FLG_DEBUG_DRAW_FURNITURE = 1;
	public int flag_debug_;

	/// <summary>
	/// State codes run from 0 to 34 without gaps, and STATE_PASSERBY sits apart at 999. state is
	/// saved as a short, which holds all of them.
	/// </summary>
	public const int STATE_REST_START = 0;
	public const int STATE_REST_ENTRANCE = 1;
	public const int STATE_REST_MOVE_SEAT = 2;
	public const int STATE_REST_OLDER_YET = 3;
	public const int STATE_REST_OLDER = 4;
	public const int STATE_REST_WAITCOOK = 5;
	public const int STATE_REST_EATING = 6;
	public const int STATE_REST_MOVE_REGI = 7;
	public const int STATE_REST_REGI = 8;
	public const int STATE_REST_RETURN = 9;
	public const int STATE_REST_FORCERETURN = 10;
	public const int STATE_REST_SUB_WALK_STOREOUT = 11;
	public const int STATE_REST_SUB_WALK_STOREIN = 12;
	public const int STATE_REST_SUB_SITCHAIR = 13;
	public const int STATE_REST_SUB_TABLE = 14;
	public const int STATE_REST_END = 15;
	public const int STATE_REST_C_START = 16;
	public const int STATE_REST_C_IDLE = 17;
	public const int STATE_REST_C_GET_OLDER = 18;
	public const int STATE_REST_C_OLDER = 19;
	public const int STATE_REST_C_DISH_CARRY_PRI = 20;
	public const int STATE_REST_C_DISH_CARRY = 21;
	public const int STATE_REST_C_DISH_CARRY_FINISH = 22;
	public const int STATE_REST_C_MOVE_PERFORMANCE = 23;
	public const int STATE_REST_C_PREPARE_PERFORMANCE = 24;
	public const int STATE_REST_C_PERFORMANCE = 25;
	public const int STATE_REST_C_MOVE_REGI = 26;
	public const int STATE_REST_C_WAIT_REGI = 27;
	public const int STATE_REST_C_REGI = 28;
	public const int STATE_REST_C_OPEN_AUTODOOR = 29;
	public const int STATE_REST_CK_IDLE = 30;
	public const int STATE_REST_CK_CARRYDISH = 31;
	public const int STATE_REST_CK_SEASONING = 32;
	public const int STATE_REST_C_RETURN = 33;
	public const int STATE_REST_C_GOINGWORK = 34;
	public const int STATE_PASSERBY = 999;

	/// <summary>
	/// Two separate numbering sets: SEB_ codes go in seb and SEB_OPT_ codes go in seb_opt. Both
	/// start at 0, so their values overlap.
	/// </summary>
	public const int SEB_H_WALK = 0;
	public const int SEB_H_EATING_FRONT = 1;
	public const int SEB_H_EATING_BACK = 2;
	public const int SEB_H_SIT_WAIT1_FRONT = 3;
	public const int SEB_H_SIT_WAIT2_FRONT = 4;
	public const int SEB_H_SIT_HANDUP_FRONT = 5;
	public const int SEB_H_SIT_WAIT1_BACK = 6;
	public const int SEB_H_SIT_WAIT2_BACK = 7;
	public const int SEB_H_SIT_HANDUP_BACK = 8;
	public const int SEB_H_REGI = 9;
	public const int SEB_C_BOW = 10;
	public const int SEB_C_CLEAN = 11;
	public const int SEB_C_SIT_FRONT = 12;
	public const int SEB_C_STOP = 13;
	public const int SEB_C_MEMO = 14;
	public const int SEB_CK_KITANIME00 = 15;
	public const int SEB_CK_KITANIME01 = 16;
	public const int SEB_CK_HAND = 17;
	public const int SEB_CK_JAMP = 18;
	public const int SEB_OPT_NOTHING = 0;
	public const int SEB_OPT_FASTEAT = 1;
	public const int SEB_OPT_FASTESTEAT = 2;
	public const int SEB_OPT_KITA_FRYPAN = 3;
	public const int SEB_OPT_KITA_PAN = 4;
	public const int SEB_OPT_KITA_WATER = 5;
	public const int SEB_OPT_KITA_VEGETABLE = 6;
	public const int SEB_OPT_KITA_PACK = 7;
	public const int SEB_OPT_KITA_LAST = 8;
	public const int SEB_H_NUM = 22;
	public const int SEB_C_NUM = 18;
	public const int SEB_C_KIT_NUM = 13;
	public static readonly string[] SEB_NAME;
	public static int SEB_H_WALK_ASPEED;
	public static int SEB_C_WALK_ASPEED;
	public static int[] SEB_H_REGI_ANIME;
	public static int[] SEB_C_BOW_ANIME;
	public static int[] SEB_C_CLEAN_ANIME;

	public const int EAT_START = 0;
	public const int EAT_NORMAL = 1;
	public static int[][] EAT_PARAM;
	public static int[][] IDLE_COMMON_WAIT;
	public static int[][] IDLE_PARAM;
	public static int[][] IDLE_PARAM_CLERK;
	public static int[][] IDLE_PARAM_KITCHEN;
	public static int[][] IDLE_PARAM_KITSTUDY;
	public const int IDLE_YETOLDER = 0;
	public const int IDLE_OLDER = 1;
	public const int IDLE_YETDISH = 2;
	public const int IDLE_CLERK_CUSTOMER = 0;
	public const int IDLE_CLERK_NORMAL = 1;
	public const int IDLE_KITCHEN = 0;
	public const int IDLE_KITCHEN_TRIAL = 1;

	public const int BUSINESS_FORM_RESTAURANT = 0;
	public const int BUSINESS_FORM_FASTFOOD = 1;
	public static readonly int[][] BUSINESS_FORM_STATE;

	public const int JOB_CUSTOMER = 0;
	public const int JOB_CLERK = 1;
	public const int JOB_INFO_CUSTOMER = 0;
	public const int JOB_INFO_FLOOR = 1;
	public const int JOB_INFO_KITCHEN = 2;
	public const int JOB_INFO_KITCHEN_TRIAL = 3;

	public static float SPEED_MIN;
	public static float SPEED_MAX;
	public static int HUMAN_SP_VALUE;
	public static int HALL_SP_VALUE;
	public static int KIT_SP_VALUE;
	public const int HUMAN_IMG_W = 12;
	public const int HUMAN_IMG_H = 22;
	public static float HUMAN_V;
	public static float HUMAN_V_INTABLE;
	public static float CLERK_V;
	public static float CLERK_V_IDLE;
	public static int CLERK_IDLE_DISPERSE;
	public static int HUMAN_USE_TABLEDIRECT;
	public static int HUMAN_SIT_CHAIRID;
	public static int CLERK_ACT_CHAIRID;
	public static int[][] HUMAN_DISH;
	public static int[][] HUMAN_MENU;
	public static int[][] HUMAN_WATER;
	public static int[][] CLERK_TRAY;
	public static int[][] CLERK_TRAY_REGI;
	public static int[] KITCHEN_FRYPAN;
	public static int[] KITCHEN_PAN;
	public static int[] KITCHEN_WATER;
	public static int[] KITCHEN_VEGETABLE;
	public static int[] KITCHEN_PACK;
	public static int CLERK_OLDER_WAIT;
	public static int HUMAN_EATING_TIME;
	public static int COOK_TIME_BASE;
	public static int HUMAN_HOW_SIT;
	public static int DISP_STOREEVA;
	public static int ENERGY_ADD;
	public bool flg_disp;
	public int clerk_tempDis;
	public int depth_off;
	public static int DISH_INTERVAL;
	public int head_opt;
	public int head_optCnt;
	public int manual_dishIcon;

	/// <summary>
	/// These are indices into draw_param, whose length of 11 is the highest index, DRAW_HAT_IMG
	/// (10), plus one. Adding a slot means growing that array too.
	/// </summary>
	public const int DRAW_HEAD_OX = 0;
	public const int DRAW_HEAD_OY = 1;
	public const int DRAW_HEAD_SEB = 2;
	public const int DRAW_HEAD_IMG = 3;
	public const int DRAW_HEAD_F = 4;
	public const int DRAW_BODY_OX = 5;
	public const int DRAW_BODY_OY = 6;
	public const int DRAW_BODY_SEB = 7;
	public const int DRAW_BODY_IMG = 8;
	public const int DRAW_BODY_F = 9;
	public const int DRAW_HAT_IMG = 10;

	public static readonly int[] KITSTUDY_POS;
	public const int KITSTUDY_VX = 1000;
	public static int WAIT_OLDER_PRI2;
	public static int WAIT_OLDER_AFTER2;
	public static int WAIT_CAFINI_PRI;
	public static int WAIT_CAFINI_AFTER;
	public static int[][] ef_fukidashiMessageLen;
	public static readonly string[][] ef_fukiMessage;
	public static readonly int[][] ef_fukiMessage_seb;
	public static readonly int[][] ef_fukiMessage_seb_en;

	/// <summary>
	/// The HFMEM_ codes skip 9 to 11, and HFMEM_TIME_FAST has the value 12, the same as HFMEM_SIT.
	/// Values from the two groups cannot be told apart by number alone.
	/// </summary>
	public const int HFMEM_EATING = 0;
	public const int HFMEM_PERFORMANCE_PRI = 1;
	public const int HFMEM_PERFORMANCE = 2;
	public const int HFMEM_STOREOUT_PROCESSION = 3;
	public const int HFMEM_OLDER_WAIT = 4;
	public const int HFMEM_OLDER = 5;
	public const int HFMEM_DISH_WAIT = 6;
	public const int HFMEM_SOUT_PS_TIMEOVER = 7;
	public const int HFMEM_SOUT_WALK = 8;
	public const int HFMEM_SIT = 12;
	public const int HFMEM_DISHCARRY = 13;
	public const int HFMEM_AFTEREATING = 14;
	public const int HFMEM_FORCERETURN = 15;
	public const int HFMEM_REOLDER = 16;
	public const int HFMEM_STUDY_MOVE = 17;
	public const int HFMEM_STUDY_ST1 = 18;
	public const int HFMEM_STUDY_ST2 = 19;
	public const int HFMEM_STUDY_START = 20;
	public const int HFMEM_STUDY_RETURN = 21;
	public const int HFMEM_STUDY_FINISH = 22;
	public const int HFMEM_STUDY_FAIL = 23;
	public const int HFMEM_HALL_IDLE = 24;
	public const int HFMEM_HALL_GOWORK = 25;
	public const int HFMEM_HALL_PRIOPEN = 26;
	public const int HFMEM_HALL_OPEN = 27;
	public const int HFMEM_HALL_CLOSE = 28;
	public const int HFMEM_HALL_GOOLDER = 29;
	public const int HFMEM_HALL_CARRYDISH = 30;
	public const int HFMEM_KIT_IDLE = 31;
	public const int HFMEM_KIT_OLDER = 32;
	public const int HFMEM_KIT_CARRYDISH = 33;
	public const int HFMEM_TIME_NORMAL = 40;
	public const int HFMEM_TIME_FAST = 12;
	public const int HFMEM_RATE = 100;
	public const int EF_FUKIRATE_MAX = 2000;
	public static readonly int[] ef_fukiRate;

	public float temp_dis;
	/// <summary>
	/// Raw ids read by Deserialize and held until Deserialize2 can resolve them against the group
	/// list and the map. The value -1 stands for no reference.
	/// </summary>
	private int group_id;
	private int mn_p1;
	private int mn_p2;
	private int use_smId;
	private int use_mnId;
	public bool flg_effect;
	public int effect_wait;
	private static int[] camera_pos_shadow_staticRender;
	public const int LAYER_HEAD_FRONT = 0;
	public const int LAYER_HEAD_BACK = 1;
	public const int FADEIN_TIME = 15;
	public static int[][] head_off;
	public static int[][] body_off;
	public static readonly int[][] BOW_HEAD_F;
	private static kairo.unity.m3d4.util3d.Vector3D MOVE_DIS;
	public const int MOVE_DISZ_RATE = 1;
	public const int HUMAN_SPEED_NORMAL = 0;
	public const int HUMAN_SPEED_CLERKIDLE = 1;
	public static int CHASE_SPACE;
	public static int SIT_SPACE;
	public static readonly int[][] SEAT_EVAX;
	public static readonly int[][] SEAT_EVAX_KYABA;
	private static int ch_cnt;
	private static java.util.Vector decideMenu_v;

	/// <summary>
	/// Holds int arrays of any length. Serialize writes each array's length ahead of its contents,
	/// so entries may differ in size.
	/// </summary>
	public java.util.Vector script_ = new java.util.Vector();

	public kairo.unity.m3d4.util3d.Vector3D pos = new kairo.unity.m3d4.util3d.Vector3D();
	public kairo.unity.m3d4.util3d.Vector3D old_pos = new kairo.unity.m3d4.util3d.Vector3D();
	public kairo.unity.m3d4.util3d.Vector3D goal_pos = new kairo.unity.m3d4.util3d.Vector3D();
	/// <summary>
	/// Each entry is cast to an int array, and Serialize saves its first two ints as shorts.
	/// </summary>
	public java.util.Vector older_menu = new java.util.Vector();
	/// <summary>
	/// Holds JInteger boxes. Serialize unboxes each one with IntValue and writes it as a short, and
	/// Deserialize wraps each value read in a new box.
	/// </summary>
	public java.util.Vector clerk_targetSmIndex = new java.util.Vector();

	public kairo.unity.m3d4.util3d.Vector3D v = new kairo.unity.m3d4.util3d.Vector3D();
	public kairo.unity.m3d4.util3d.Vector3D a = new kairo.unity.m3d4.util3d.Vector3D();

	public int[] disp_pos = new int[2];
	public int[] screen_oldPos = new int[2];
	public int[] screen_pos = new int[2];
	public int[] effect_pos = new int[2];
	public int[] draw_param = new int[11];

	public java.util.Vector route_data = new java.util.Vector();
	
	/// <summary>
	/// Six slots that Init zeroes each time the instance is bound to a new character.
	/// </summary>
	public int[] temp_getStoreEva = new int[6];
	public int[] temp_getStoreEvaParsent = new int[6];
	internal kairo.unity.m3d4.util3d.Vector3D temp_mkitA_gpos = new kairo.unity.m3d4.util3d.Vector3D();
	internal int[] temp_mkitA_spos = new int[2];
	internal kairo.unity.m3d4.util3d.Vector3D TEMP_GOAL_GSUB = new kairo.unity.m3d4.util3d.Vector3D();
	internal int[] sit_num = new int[2];

	/// <summary>
	/// The constructor only prepares references; Init or Deserialize sets the ids and data.
	/// moveNode_my gets a fresh node, while the two path nodes start null, which Serialize writes
	/// as -1.
	/// </summary>
	public Human (){
		apdat_ = main.AppData.GetInstance();
		canvas_ = kairo.unity.ui.Canvas.GetInstance();
		moveNode_my = new MoveNode();
		moveNode_p1 = null;
		moveNode_p2 = null;
		insertScriptIndex_ = -1;
	}
	/// <summary>
	/// Same as the five-argument overload with tempDataIndex = -1, so a customer gets its guest
	/// index from GetGuestId.
	/// </summary>
	public void Init ( int id , int map_id , int job , int job_info ){
		
		Init( id , map_id , job , job_info , -1 );
	}
	/// <summary>
	/// Rebinds this Human to a map and job. A previous order list is emptied and the evaluation
	/// scratch array is zeroed, so an instance can be reused. Fields it does not touch, such as
	/// pos, state and script_, keep their old values.
	/// </summary>
	public void Init ( int id , int map_id , int job , int job_info , int tempDataIndex ){
		p_data = data.PlayerData.GetInstance();
		// now_store is indexed by map_id, so map_id must be a valid store slot even when no guest
		// id is chosen.
		data.Store store = p_data.now_store[map_id];
		
		int index = 0;
		// Only a customer with -1 gets a guest chosen from the store. Any other value is used as
		// given, so a clerk passed -1 ends up with data_index -1.
		if( tempDataIndex == -1 && job == JOB_CUSTOMER ){
			index = GetGuestId( store );
		}else{
			index = tempDataIndex;
		}

		managePlan_id_ = -1;
		this.id			= id;
		this.map_id		= map_id;
		this.job		= job;
		this.job_info	= job_info;
		data_index		= index;
		business_form	= BUSINESS_FORM_RESTAURANT;
		// Face and body are each picked at random from the guest's own arrays by length, so an
		// empty array leaves no entry to index. Clerks keep whatever face_img and body_img they
		// already had.
		if( job == JOB_CUSTOMER ){
			data.Guest guest = apdat_.guest_[index];
			face_img = guest.face_[( GameUtil.Random( guest.face_.Length ) )];
			body_img = guest.body_[( GameUtil.Random( guest.body_.Length ) )];
		
		}
		storeEva_guest	= 0;
		if( older_menu.Size() > 0 ) older_menu.RemoveAllElements();
		
		for( int i = 0 ; i < temp_getStoreEva.Length ; i ++ ){
			temp_getStoreEva[i] = 0;
		}
		
		// Records the value of save slot 2 at the moment this character is initialised.
		appear_month = apdat_.save_.ints[ 2 ];
	}
	/// <summary>
	/// Writes fields in a fixed order that Deserialize reads back one by one. Adding, removing or
	/// reordering a write here without the matching read there shifts every later field in the
	/// stream. Values cast to short keep only their low 16 bits.
	/// </summary>
	public void Serialize ( java.io.OutputStream os ){

		kairo.unity.util.StreamUtil.WriteShort( os , (short)id );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)map_id );
		kairo.unity.util.StreamUtil.WriteInt( os , frame );
		kairo.unity.util.StreamUtil.WriteInt( os , fadeInFrame_ );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)direct );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)seb );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)seb_opt );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)data_index );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)managePlan_id_ );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)face_img );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)body_img );
		
		//	script
		kairo.unity.util.StreamUtil.WriteInt( os , script_.Size() );
		// Each script entry is stored as its length followed by its ints, so entries of different
		// sizes can be read back.
		for( int i = 0 ; i < script_.Size() ; i ++ ){
			int[] data = (int[])script_.ElementAt( i );
			kairo.unity.util.StreamUtil.WriteInt( os , data.Length );
			for( int j = 0 ; j < data.Length ; j ++ ){
				kairo.unity.util.StreamUtil.WriteInt( os , data[j] );
			}
		}
		
		//	POS
		kairo.unity.util.StreamUtil.WriteVector3D( os , pos );
		kairo.unity.util.StreamUtil.WriteVector3D( os , old_pos );
		kairo.unity.util.StreamUtil.WriteVector3D( os , goal_pos );
		
		//	Group
		if( group == null ){
			kairo.unity.util.StreamUtil.WriteInt( os , -1 );
		}else{
			java.util.Vector v = apdat_.hm.GetGroup_s( map_id );
			kairo.unity.util.StreamUtil.WriteInt( os , v.IndexOf( group ) );
		}
		kairo.unity.util.StreamUtil.WriteInt( os , group_older );
		
		// Move nodes are saved by their INFO_ID so that Deserialize2 can look them up again with
		// map.GetObj.
		if( moveNode_p1 == null ){
			kairo.unity.util.StreamUtil.WriteInt( os , -1 );
		}else{
			kairo.unity.util.StreamUtil.WriteInt( os , moveNode_p1.data[ MoveNode.INFO_ID ] );
		}
		if( moveNode_p2 == null ){
			kairo.unity.util.StreamUtil.WriteInt( os , -1 );
		}else{
			kairo.unity.util.StreamUtil.WriteInt( os , moveNode_p2.data[ MoveNode.INFO_ID ] );
		}
		
		kairo.unity.util.StreamUtil.WriteInt( os , line_data );
		
		kairo.unity.util.StreamUtil.WriteInt( os , flag_ );
		
		kairo.unity.util.StreamUtil.WriteShort( os , (short)state );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)state_index );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)state_cnt );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)business_form );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)dish_num );
		
		kairo.unity.util.StreamUtil.WriteInt( os , storeEva_guest );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)older_menu.Size() );
		for( int i = 0 ; i < older_menu.Size() ; i ++ ){
			int[] data = (int[])older_menu.ElementAt( i );
			kairo.unity.util.StreamUtil.WriteShort( os , (short)data[0] );
			kairo.unity.util.StreamUtil.WriteShort( os , (short)data[1] );
		}
		// seb_opt is written a second time here. Deserialize has a matching second read, so
		// removing either one alone misaligns every later field.
		kairo.unity.util.StreamUtil.WriteShort( os , (short)seb_opt );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)job );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)job_info );
		// The table is saved by its index and its entrance node by INFO_ID, each as -1 when unset.
		// Deserialize2 maps them back through map.setmath_node and map.GetObj.
		if( use_tableSetMath == null ){
			kairo.unity.util.StreamUtil.WriteShort( os , (short)-1 );
		}else{
			kairo.unity.util.StreamUtil.WriteShort( os , (short)use_tableSetMath.index );
		}
		if( use_tableEntranceNode == null ){
			kairo.unity.util.StreamUtil.WriteShort( os , (short)-1 );
		}else{
			kairo.unity.util.StreamUtil.WriteShort( os , (short)use_tableEntranceNode.data[ MoveNode.INFO_ID ] );
		}
		kairo.unity.util.StreamUtil.WriteShort( os , (short)use_tableEntranceDirect );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)use_chairId );
		kairo.unity.util.StreamUtil.WriteShort( os , (short)clerk_targetSmIndex.Size() );
		for( int i = 0 ; i < clerk_targetSmIndex.Size() ; i ++ ){
			kairo.unity.util.StreamUtil.WriteShort( os , (short)((java.lang.JInteger)clerk_targetSmIndex.ElementAt( i )).IntValue() );
		}
		kairo.unity.util.StreamUtil.WriteShort( os , (short)clerk_idleMode );
		
		kairo.unity.util.StreamUtil.WriteInt( os , eva_hall );
		kairo.unity.util.StreamUtil.WriteInt( os , eva_hall_parsent );
		kairo.unity.util.StreamUtil.WriteInt( os , appear_month );
	}
	/// <summary>
	/// Reads fields in the exact order Serialize wrote them. Scripts, orders and clerk targets are
	/// appended to whatever those lists already hold. Object references are kept as ids for
	/// Deserialize2.
	/// </summary>
	public void Deserialize ( java.io.InputStream stream ){
		
		id = kairo.unity.util.StreamUtil.ReadShort( stream );
		map_id = kairo.unity.util.StreamUtil.ReadShort( stream );
		frame = kairo.unity.util.StreamUtil.ReadInt( stream );
		fadeInFrame_ = kairo.unity.util.StreamUtil.ReadInt( stream );
		direct = kairo.unity.util.StreamUtil.ReadShort( stream );
		seb = kairo.unity.util.StreamUtil.ReadShort( stream );
		seb_opt = kairo.unity.util.StreamUtil.ReadShort( stream );
		data_index = kairo.unity.util.StreamUtil.ReadShort( stream );
		managePlan_id_ = kairo.unity.util.StreamUtil.ReadShort( stream );
		face_img = kairo.unity.util.StreamUtil.ReadShort( stream );
		body_img = kairo.unity.util.StreamUtil.ReadShort( stream );
		
		//	script
		int c = kairo.unity.util.StreamUtil.ReadInt( stream );
		for( int i = 0 ; i < c ; i ++ ){
			int len = kairo.unity.util.StreamUtil.ReadInt( stream );
			int[] temp = new int[len];
			for( int j = 0 ; j < len ; j ++ )
				temp[j] = kairo.unity.util.StreamUtil.ReadInt( stream );
			script_.AddElement( temp );
		}
		
		//	POS
		if( apdat_.save_.ints[ 16 ] == 1 ){
			pos			= kairo.unity.util.StreamUtil.ReadVector3D_iOS_OLD( stream );
			old_pos		= kairo.unity.util.StreamUtil.ReadVector3D_iOS_OLD( stream );
			goal_pos	= kairo.unity.util.StreamUtil.ReadVector3D_iOS_OLD( stream );
		}else{
			pos			= kairo.unity.util.StreamUtil.ReadVector3D( stream );
			old_pos		= kairo.unity.util.StreamUtil.ReadVector3D( stream );
			goal_pos	= kairo.unity.util.StreamUtil.ReadVector3D( stream );
		}
		
		//	Group
		group_id = kairo.unity.util.StreamUtil.ReadInt( stream );
		group_older = kairo.unity.util.StreamUtil.ReadInt( stream );
		
		mn_p1 = kairo.unity.util.StreamUtil.ReadInt( stream );
		mn_p2 = kairo.unity.util.StreamUtil.ReadInt( stream );
		
		line_data = kairo.unity.util.StreamUtil.ReadInt( stream );
		
		flag_ = kairo.unity.util.StreamUtil.ReadInt( stream );
		
		state = kairo.unity.util.StreamUtil.ReadShort( stream );
		state_index = kairo.unity.util.StreamUtil.ReadShort( stream );
		state_cnt = kairo.unity.util.StreamUtil.ReadShort( stream );
		business_form = kairo.unity.util.StreamUtil.ReadShort( stream );
		dish_num = kairo.unity.util.StreamUtil.ReadShort( stream );
		storeEva_guest = kairo.unity.util.StreamUtil.ReadInt( stream );
		
		int c2 = kairo.unity.util.StreamUtil.ReadShort( stream );
		for( int i = 0 ; i < c2 ; i ++ ){
			int[] temp = new int[2];
			temp[0] = kairo.unity.util.StreamUtil.ReadShort( stream );
			temp[1] = kairo.unity.util.StreamUtil.ReadShort( stream );
			older_menu.AddElement( temp );
		}
		
		// Second read of seb_opt, which overwrites the first and mirrors the duplicate write in
		// Serialize.
		seb_opt = kairo.unity.util.StreamUtil.ReadShort( stream );
		job = kairo.unity.util.StreamUtil.ReadShort( stream );
		job_info = kairo.unity.util.StreamUtil.ReadShort( stream );
		use_smId = kairo.unity.util.StreamUtil.ReadShort( stream );
		use_mnId = kairo.unity.util.StreamUtil.ReadShort( stream );
		use_tableEntranceDirect = kairo.unity.util.StreamUtil.ReadShort( stream );
		use_chairId = kairo.unity.util.StreamUtil.ReadShort( stream );
		c2 = kairo.unity.util.StreamUtil.ReadShort( stream );
		for( int i = 0 ; i < c2 ; i ++ ){
			clerk_targetSmIndex.AddElement( new java.lang.JInteger( kairo.unity.util.StreamUtil.ReadShort( stream ) ) );
		}
		clerk_idleMode = kairo.unity.util.StreamUtil.ReadShort( stream );
		eva_hall = kairo.unity.util.StreamUtil.ReadInt( stream );
		eva_hall_parsent = kairo.unity.util.StreamUtil.ReadInt( stream );

		appear_month = kairo.unity.util.StreamUtil.ReadInt( stream );
		
		// Recomputes screen_pos from the loaded global position, because screen coordinates are
		// not saved.
		Camera.ConvertGlobalToScreen( pos ,screen_pos );
	}
	/// <summary>
	/// Second load step, run after Deserialize once the map and the group list exist. It turns the
	/// saved ids back into objects, and -1 becomes null.
	/// </summary>
	public void Deserialize2 ( java.util.Vector groups , Map map ){
		p_data = data.PlayerData.GetInstance();
			// An empty group list forces null before group_id is used, so ElementAt is not called
			// on an empty list. A non-empty list must contain the saved index.
			if( groups.Size() == 0 ){
				group = null;
			}else{
				if( group_id == -1 ){
					group = null;
				}else{
					group = (Group)groups.ElementAt( group_id );
				}
			}
			if( mn_p1 == -1 ){
				moveNode_p1 = null;
			}else{
				moveNode_p1 = map.GetObj( mn_p1 );
			}
			if( mn_p2 == -1 ){
				moveNode_p2 = null;
			}else{
				moveNode_p2 = map.GetObj( mn_p2 );
			}
			if( use_smId == -1 ){
				use_tableSetMath = null;
			}else{
				// use_smId indexes setmath_node directly, so it must fall within that array.
				use_tableSetMath = map.setmath_node[use_smId];
			}
			if( use_mnId == -1 ){
				use_tableEntranceNode = null;
			}else{
				use_tableEntranceNode = map.GetObj( use_mnId );
			}
	}
}
}
