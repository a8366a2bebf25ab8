using kairo.unity.util;

namespace data
{
	public class Menu : BaseData
	{
		public string name_;
		public int category_;
		public int menu_charm_;
		public int price_;
		public int init_state_;

		/// <summary> 0 while the menu is not developed yet. </summary>
		public int state_;
		public int sell_num_;

		public Menu()
		{
		}

		/// <summary> Columns are id, name, category, charm, price and the starting state. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.category_ = java.lang.JInteger.ParseInt(v[index++]);
			this.menu_charm_ = java.lang.JInteger.ParseInt(v[index++]);
			this.price_ = java.lang.JInteger.ParseInt(v[index++]);
			this.init_state_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		public void NewGame()
		{
			state_ = init_state_;
			sell_num_ = 0;
		}

		/// <summary> Price of one portion. </summary>
		public int GetMenuPrice()
		{
			return price_;
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)state_);
			StreamUtil.WriteInt(os, sell_num_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = StreamUtil.ReadShort(stream);
			sell_num_ = StreamUtil.ReadInt(stream);
		}
	}
}
