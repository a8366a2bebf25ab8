using kairo.unity.util;

namespace data
{
	public class Guest : BaseData
	{
		public string name_;
		public int generation_;
		public int appetite_;
		public int storeEva_min_;
		public int storeEva_max_;
		public int[] face_;
		public int[] body_;
		public int init_state_;

		/// <summary> 0 while the guest does not come yet; any other value lets GetGuestId pick it. </summary>
		public int state_;
		public int come_num_;

		public Guest()
		{
		}

		/// <summary>
		/// Columns are id, name, generation, appetite, store rating min and max, face images, body images and
		/// the starting state.
		/// </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.generation_ = java.lang.JInteger.ParseInt(v[index++]);
			this.appetite_ = java.lang.JInteger.ParseInt(v[index++]);
			this.storeEva_min_ = java.lang.JInteger.ParseInt(v[index++]);
			this.storeEva_max_ = java.lang.JInteger.ParseInt(v[index++]);
			this.face_ = EventData.ReadScript(v[index++])[0];
			this.body_ = EventData.ReadScript(v[index++])[0];
			this.init_state_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		public void NewGame()
		{
			state_ = init_state_;
			come_num_ = 0;
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)state_);
			StreamUtil.WriteInt(os, come_num_);
		}

		public void Deserialize(java.io.InputStream stream)
		{
			state_ = StreamUtil.ReadShort(stream);
			come_num_ = StreamUtil.ReadInt(stream);
		}
	}
}
