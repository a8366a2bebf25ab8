using kairo.unity.util;

namespace data
{
	public class Recipe : BaseData
	{
		public string name_;
		public int menu_id_;
		public int[] food_;
		public int init_state_;

		/// <summary> 0 while the recipe is not learned. </summary>
		public int state_;

		public Recipe()
		{
		}

		/// <summary> Columns are id, name, the menu it makes, its foods and the starting state. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.menu_id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.food_ = EventData.ReadScript(v[index++])[0];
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
