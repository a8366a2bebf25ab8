/*
 * A node in a movement graph. It keeps its id, property, grid position and sub-cell in the data
 * array. Its outgoing edges are two parallel vectors of targets and per-edge parameters. The done,
 * cost and from fields are per-search state that RouteSearch resets and fills in.
 */
using System;
using java.lang;
using java.util;
using kairo.unity.m3d4.util3d;

namespace game
{
	public class MoveNode
	{
		public int ln_older		= 	OLDER_FIRST;
		public MoveNode ln_pair	= 	null;	// バディ（棚の反対側、見えない方はnull）

		public const int OPT_CK_MOVE1						= 	(1<<0);
		public const int OPT_CK_MOVE2						= 	(1<<1);
		public const int OPT_CK_MOVE3						= 	(1<<2);
		public const int OPT_CK_ACT1						= 	(1<<3);
		public const int OPT_CK_ACT2						= 	(1<<4);
		public const int OPT_CK_ACT3						= 	(1<<5);
		public const int OPT_CK_ANIME_FRYPAN				= 	(1<<6);
		public const int OPT_CK_ANIME_PAN					= 	(1<<7);
		public const int OPT_CK_ANIME_WATER					= 	(1<<8);
		public const int OPT_CK_ANIME_VEGETABLE				= 	(1<<9);
		public const int OPT_CK_ANIME_PACK					= 	(1<<10);
		public const int OPT_CK_ANIME_LAST					= 	(1<<11);
		public int option = 0;
		
		public static int DIV_NUM		=	4;
		
		public const int EDGEP_LINE	= 	0;
		public const int EDGEP_COST	= 	1;
		public const int OLDER_FIRST	= 	0;	// 後ろに人がいると進まない頭脳
		public const int OLDER_SECOND	= 	1;	// 後ろに待たれても無視して進んでいく
		
		/// <summary>
		/// Indexed by the INFO_ constants; INFO_END gives the length of 5.
		/// </summary>
		public int[] data = new int[INFO_END];
		public Vector edges_to = new Vector();
		/// <summary>
		/// Parallel to edges_to: entry i is the int[] for edge i, read with EDGEP_LINE and
		/// EDGEP_COST.
		/// </summary>
		public Vector edges_toParam = new Vector();

		public bool done;
		public int cost;
		public MoveNode from;
		public int[] screen_pos = new int[2];	
		public Vector3D global_pos = new Vector3D();
		public SetMath belong_setMath;
		public int clerkMove_priority;

		public static int 	INFO_ID 		= 0;
		public static int 	INFO_PROPERTY 	= 1;
		public static int 	INFO_X 			= 2;
		public static int 	INFO_Y 			= 3;
		public static int 	INFO_CELL 		= 4;
		public static int 	INFO_END 		= 5;
		
		public static int PROPERTY_NORMAL 			= 0;
		public static int PROPERTY_ENTRANCE_CUSTOMER= 1;
		public static int PROPERTY_DISH_GET			= 2;
		public static int PROPERTY_REGI_CUSTOMER	= 3;
		public static int PROPERTY_REGI_CLERK		= 4;
		public static int PROPERTY_TABLE			= 5;
		public static int PROPERTY_KITCHEN		= 6;
		public static int PROPERTY_LINENODE_APPEAR	= 7;
		public static int PROPERTY_LINENODE_MOVE	= 8;
		public static int PROPERTY_RETURN			= 9;
		public static int PROPERTY_RETURN_CLERK	= 10;
		public static int PROPERTY_CLERK_OPENAUTODOOR = 11;
		public static int PROPERTY_LINENODE_APPEAR2	= 12;
		/// <summary>
		/// Labels indexed by the PROPERTY_ values 0 through 12, so the 13 entries must stay in that
		/// order.
		/// </summary>
		public static readonly String[] PROPERTY_STR = {
			"移動ﾉｰﾄﾞ"
			,"入口_お客"
			,"料理受け取り"
			,"レジ_お客"
			,"レジ_店員"
			,"ﾃｰﾌﾞﾙ"
			,"ｷｯﾁﾝ"
			,"line_appear"
			,"line_move"
			,"return_お客"
			,"return_店員"
			,"自動ドア"
			,"line_appear_通行人"
		};
		
		// nodeのlineを引いたり消したりしてお客さんが行けるルートを管理する。
		public static int LINE_MOVE 				= 0x01;
		public static int LINE_PROCESSION 			= 0x01 | 0x02;
		public static int LINE_RETURN 				= 0x01 | 0x04;
		public static int LINE_PROCESSION_ONLY	 	= 0x02;
		public static int LINE_RETURN_ONLY		 	= 0x04;
		

		/// <summary>
		/// Manhattan distance on a grid refined DIV_NUM times per axis. The column is x*DIV_NUM
		/// plus INFO_CELL%DIV_NUM, and the row is y*DIV_NUM plus INFO_CELL/DIV_NUM. With DIV_NUM 4,
		/// a node at (1,0) cell 6 sits at (6,1), and one at (0,0) cell 0 sits at (0,0), giving 7.
		/// </summary>
		public static int GetMoveNodeDis( MoveNode p1, MoveNode p2){
			return JMath.Abs(p1.data[INFO_X]*DIV_NUM+p1.data[INFO_CELL]%DIV_NUM-(p2.data[INFO_X]*DIV_NUM+p2.data[INFO_CELL]%DIV_NUM))
				+JMath.Abs(p1.data[INFO_Y]*DIV_NUM+p1.data[INFO_CELL]/DIV_NUM-(p2.data[INFO_Y]*DIV_NUM+p2.data[INFO_CELL]/DIV_NUM));
		}
	}
}
