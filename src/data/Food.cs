/*
 * One food row: Load fills the fixed fields from a tab-separated line, NewGame resets stock_ to
 * the starting stock, and only stock_ is saved, so the other fields come only from Load.
 */
using kairo.unity.util;

namespace data
{
	public class Food : BaseData
	{
		public string name_;
		public int price_;
		public int init_stock_;

		public int stock_;

		public Food()
		{
		}

		/// <summary> Columns are id, name, price and the starting stock. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.price_ = java.lang.JInteger.ParseInt(v[index++]);
			this.init_stock_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		public void NewGame()
		{
			stock_ = init_stock_;
		}

		public void Serialize(java.io.OutputStream os)
		{
			// Written as an int, so Deserialize must read it back as an int.
			StreamUtil.WriteInt(os, stock_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			stock_ = StreamUtil.ReadInt(stream);
		}
	}
}
