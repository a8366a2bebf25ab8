using kairo.unity.util;
using main;

namespace data
{
	public class Store : BaseData
	{
		public const int WINTER = 0;
		public const int SPRING = 1;
		public const int AUTUMN = 2;
		/// <summary> menu_set value of an empty slot. </summary>
		public const int MENU_NONE = 99;

		public string name_;
		public int root_wall_;
		public int root_floor_;
		public int root_regi_;
		public int layout_id_;
		/// <summary> Menu, kitchen and hall seats for each extension level. </summary>
		public int[] capa_menuNum_;
		public int[] capa_kitNum_;
		public int[] capa_hallNum_;
		public int[] init_menu_;
		public int init_flag_;

		public int extend_num;
		public int[] menu_set;
		public int[] menu_stock;
		public int[] clerk_kitchen;
		public int[] clerk_hall;
		public int sell_num_;
		public int sell_lastMenuId_;
		public string sell_lastMenuName_;
		public int eva_sum_;
		public int eva_num_;

		/// <summary> Set by PlayerData.RefreshStoreParam: menu category bonus and the guests' generation draw. </summary>
		public int[] menuCateUp_skill_ = new int[0];
		public java.util.Vector popular_generationAry = new java.util.Vector();
		public int popular_sum;

		public Store()
		{
		}

		/// <summary>
		/// Columns are id, name, flag, wall, floor and counter variants, layout, menu, kitchen and hall seats per
		/// extension, and the menus set at start.
		/// </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.init_flag_ = java.lang.JInteger.ParseInt(v[index++]);
			this.root_wall_ = java.lang.JInteger.ParseInt(v[index++]);
			this.root_floor_ = java.lang.JInteger.ParseInt(v[index++]);
			this.root_regi_ = java.lang.JInteger.ParseInt(v[index++]);
			this.layout_id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.capa_menuNum_ = EventData.ReadScript(v[index++])[0];
			this.capa_kitNum_ = EventData.ReadScript(v[index++])[0];
			this.capa_hallNum_ = EventData.ReadScript(v[index++])[0];
			this.init_menu_ = EventData.ReadScript(v[index++])[0];
		}

		/// <summary> Extension 0 with the starting menus, full stock and no clerks. </summary>
		public void NewGame()
		{
			flag_ = init_flag_;
			extend_num = 0;
			menu_set = new int[capa_menuNum_[0]];
			menu_stock = new int[capa_menuNum_[0]];
			for (int i = 0; i < menu_set.Length; i++)
			{
				menu_set[i] = i < init_menu_.Length ? init_menu_[i] : MENU_NONE;
				menu_stock[i] = 999;
			}
			clerk_kitchen = NewSeats(capa_kitNum_[0]);
			clerk_hall = NewSeats(capa_hallNum_[0]);
			sell_num_ = 0;
			sell_lastMenuId_ = -1;
			sell_lastMenuName_ = string.Empty;
			eva_sum_ = 0;
			eva_num_ = 0;
		}

		private static int[] NewSeats(int num)
		{
			int[] seats = new int[num];
			for (int i = 0; i < num; i++) seats[i] = ClerkData.CLERK_NONE;
			return seats;
		}

		/// <summary> Counts what a customer bought: num portions, the last of them menuId. </summary>
		public void SetSellData(int menuId, string menuName, int num)
		{
			sell_num_ += num;
			sell_lastMenuId_ = menuId;
			sell_lastMenuName_ = menuName;
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteInt(os, flag_);
			StreamUtil.WriteShort(os, (short)extend_num);
			WriteArray(os, menu_set);
			WriteArray(os, menu_stock);
			WriteArray(os, clerk_kitchen);
			WriteArray(os, clerk_hall);
			StreamUtil.WriteInt(os, sell_num_);
			StreamUtil.WriteShort(os, (short)sell_lastMenuId_);
			StreamUtil.WriteInt(os, eva_sum_);
			StreamUtil.WriteInt(os, eva_num_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			flag_ = StreamUtil.ReadInt(stream);
			extend_num = StreamUtil.ReadShort(stream);
			menu_set = ReadArray(stream);
			menu_stock = ReadArray(stream);
			clerk_kitchen = ReadArray(stream);
			clerk_hall = ReadArray(stream);
			sell_num_ = StreamUtil.ReadInt(stream);
			sell_lastMenuId_ = StreamUtil.ReadShort(stream);
			sell_lastMenuName_ = sell_lastMenuId_ == -1 ? string.Empty : AppData.GetInstance().menu_[sell_lastMenuId_].name_;
			eva_sum_ = StreamUtil.ReadInt(stream);
			eva_num_ = StreamUtil.ReadInt(stream);
		}

		/// <summary> A short count, then each value as a short. </summary>
		private static void WriteArray(java.io.OutputStream os, int[] a)
		{
			StreamUtil.WriteShort(os, (short)a.Length);
			for (int i = 0; i < a.Length; i++) StreamUtil.WriteShort(os, (short)a[i]);
		}

		private static int[] ReadArray(java.io.InputStream stream)
		{
			int[] a = new int[StreamUtil.ReadShort(stream)];
			for (int i = 0; i < a.Length; i++) a[i] = StreamUtil.ReadShort(stream);
			return a;
		}
	}
}
