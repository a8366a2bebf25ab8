using kairo.unity.util;

namespace data
{
	/// <summary> A place where foods are searched for. </summary>
	public class FoodSearch : BaseData
	{
		public string name_;
		public int cost_;
		public int init_state_;

		/// <summary> 0 while the place is closed. </summary>
		public int state_;

		public FoodSearch()
		{
		}

		/// <summary> Columns are id, name, cost and the starting state. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.cost_ = java.lang.JInteger.ParseInt(v[index++]);
			this.init_state_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		public void NewGame()
		{
			state_ = init_state_;
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)state_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = StreamUtil.ReadShort(stream);
		}
	}
}
