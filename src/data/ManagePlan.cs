using kairo.unity.util;

namespace data
{
	/// <summary> A leader's instruction: a task with a target guest and a state. </summary>
	public class ManagePlan : BaseData
	{
		/// <summary> state_: 2 while the plan is in progress (its guest comes), 1 once it is done. </summary>
		public const int STATE_DONE = 1;
		public const int STATE_PROGRESS = 2;

		public string name_;
		public int taskOpt_obj_;
		public int taskOpt_storeEvaMax_;
		public int nextState_fail_;
		public int init_state_;

		public int state_;

		public ManagePlan()
		{
		}

		/// <summary> Columns are id, name, target guest (-1 for none), store rating max, state after a failure and the starting state. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.taskOpt_obj_ = java.lang.JInteger.ParseInt(v[index++]);
			this.taskOpt_storeEvaMax_ = java.lang.JInteger.ParseInt(v[index++]);
			this.nextState_fail_ = java.lang.JInteger.ParseInt(v[index++]);
			this.init_state_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		public void NewGame()
		{
			state_ = init_state_;
		}

		public void ChangeState(int state)
		{
			state_ = state;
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
