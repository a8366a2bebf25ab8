using kairo.unity.util;

namespace data
{
	public class Generation : BaseData
	{
		public string name_;
		public int init_popular_;

		/// <summary> Weight of this generation when a store draws its next guest. </summary>
		public int popular_;

		public Generation()
		{
		}

		/// <summary> Columns are id, name and the starting popularity. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.init_popular_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		public void NewGame()
		{
			popular_ = init_popular_;
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteInt(os, popular_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			popular_ = StreamUtil.ReadInt(stream);
		}
	}
}
