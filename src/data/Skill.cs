using kairo.unity.util;
using main;

namespace data
{
	public class Skill : BaseData
	{
		public string name_;
		public int category_;
		public int effectId_;
		public int effectValue_;

		public Skill()
		{
		}

		/// <summary> Columns are id, name, category, effect id and effect value. </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_ = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.category_ = java.lang.JInteger.ParseInt(v[index++]);
			this.effectId_ = java.lang.JInteger.ParseInt(v[index++]);
			this.effectValue_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		/// <summary> Sum of the effect values of the clerk's equipped skills that have this effect id; 0 if none. </summary>
		public static int GetSkillEffect(int effectId, ClerkData clerk)
		{
			AppData apdat = AppData.GetInstance();
			int sum = 0;
			for (int i = 0; i < clerk.skill_equipId.Length; i++)
			{
				if (clerk.skill_equipId[i] == -1) continue;
				Skill skill = apdat.skill_[clerk.skill_equipId[i]];
				if (skill.effectId_ == effectId) sum += skill.effectValue_;
			}
			return sum;
		}
	}
}
