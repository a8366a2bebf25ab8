using kairo.unity.util;

namespace data
{
	public class FurnitureSet : BaseData
	{
		public string name_;
		public int capacity_;
		public int userNumMin_;
		public int init_num_;

		/// <summary> How many the player owns. </summary>
		public int have_num_;

		public FurnitureSet()
		{
		}

		/// <summary> Columns are id, name, capacity, minimum users, flag and the number owned at start. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.capacity_ = java.lang.JInteger.ParseInt(v[index++]);
			this.userNumMin_ = java.lang.JInteger.ParseInt(v[index++]);
			this.flag_ = java.lang.JInteger.ParseInt(v[index++]);
			this.init_num_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		public void NewGame()
		{
			have_num_ = init_num_;
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)have_num_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			have_num_ = StreamUtil.ReadShort(stream);
		}
	}
}
