using kairo.unity.util;

namespace data
{
	public class Job : BaseData
	{
		/// <summary> Level-ups that take a clerk's params from p_param_[i][0] to p_param_[i][1]. </summary>
		public static int LVUP_NUM = 20;

		public string name_;
		public int[] clerkParam_rate_;
		public int[] clerkLvUp_bonus_;
		/// <summary> [0] the award skill, [1..4] the skills learned at levels 2..5; -1 is none. </summary>
		public int[] learn_skillId;
		/// <summary> Per sex, the three body/face/hat images; -1 takes the clerk's own face. </summary>
		public int[][] human_img_;
		public int init_state_;

		public int state_;

		public Job()
		{
		}

		/// <summary>
		/// Columns are id, name, param rates, level-up bonuses, learned skills, images per sex ("a,b,c&amp;d,e,f")
		/// and the starting state.
		/// </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.clerkParam_rate_ = EventData.ReadScript(v[index++])[0];
			this.clerkLvUp_bonus_ = EventData.ReadScript(v[index++])[0];
			this.learn_skillId = EventData.ReadScript(v[index++])[0];
			this.human_img_ = EventData.ReadScript(v[index++]);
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
