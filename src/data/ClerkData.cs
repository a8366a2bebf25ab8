/*
 * Models one staff member: Load parses the fixed definition from a tab-separated row, and NewGame
 * or Deserialize build the changing state on top of it. LvUp, SetClerkJobData and SetJob grow
 * v_param_, track per-job levels and mark skills learned, while Update_equipSkill keeps the
 * equipped slots in step. SetDispValue turns raw parameters into shown values. All of this reads
 * the AppData singleton's job_ and skill_ tables, and per-job and per-skill arrays are sized from
 * their lengths, so those tables must be loaded before Init, NewGame or Deserialize.
 */
using game;
using kairo.unity.util;
using main;

namespace data
{
	public class ClerkData : BaseData
	{
		public AppData apdat_;
		public string name_;
		public int sex_;
		public int faceImgId_;
		public int job_id_;
		public int[][] acquireJob_;
		public int p_energy_;
		/// <summary>
		/// Four {start, end} rows in PARAM_STR order, passed to GameUtil.RateConvert as the
		/// endpoints of growth over Job.LVUP_NUM level-ups.
		/// </summary>
		public int[][] p_param_;
		public int init_salary_;

		public int salary_;
		public int now_energy_;
		public int goWorkMonthNum_;
		public int exp_storage_;
		public int totalSalary_;
		public int jobInfo_;
		public int nowStoreIndex;
		public int lvUp_num_;
		public int study_num_;
		public Job job_;
		/// <summary>
		/// Level per job, indexed like AppData's job_ table; 0 means the job has no level yet.
		/// </summary>
		public int[] job_lv_;
		public int[] job_exp_;
		/// <summary>
		/// MAX_EQUIP_SKILL slots holding skill table indices, -1 for empty; SetJob puts the current
		/// job's own skill in slot 0.
		/// </summary>
		public int[] skill_equipId;
		/// <summary>
		/// Per-skill state indexed like AppData's skill_ table: SKILL_LEARNSTATE_NONE, GET
		/// (learned) or FIX (locked in slot 0).
		/// </summary>
		public int[] skill_learnState;
		public int state_;
		public bool new_;
		/// <summary>
		/// Returns the live array, so writes through it change this clerk.
		/// </summary>
		public int[] GetVParam()
		{
			return v_param_;
		}

		public int temp_flag;
		public int fs_barAni_index;
		public int fs_ary_index;
		public int fs_endEnergy;

		private int[] v_param_ = new int[4];
		public int[] human_img_ = new int[3];
		public int[] bonus_up = new int[4];

		public const int MAX_EQUIP_SKILL	= 3;
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED	= 1;

		//flags
		public const int FLG_TEMP_ANIME			= 0x01;

		public static readonly string[] JOBINFO_STR = new string[]{"ﾎｰﾙ", "ﾎｰﾙ", "ｷｯﾁﾝ", "ｷｯﾁﾝ"};

		public const int CLERK_NONE = -1;
		public const int DATA_NOTHING = -2;
		public const int FLG_INIT = 1;
		public const int FLG_KITCHEN = 2;
		public const int FLG_JOBOFFER_OFF = 2;

		public static readonly string[] PARAM_STR = new string[]{"速度", "魅力", "調理", "研究"};
		public const int PARAM_SPEED = 999;
		public const int PARAM_CHARM = 999;
		public const int PARAM_COOK = 99;
		public const int PARAM_STUDY = 99;
		public const int PARAM_STUDY_MIN = 3;
		public const int PARAM_STUDY_MAX = 99;
		public const int PARAM_ELSE_MAX = 999;

		public const int SKILL_LEARNSTATE_NONE = 0;
		public const int SKILL_LEARNSTATE_GET = 1;
		public const int SKILL_LEARNSTATE_FIX = 2;
		public const int BONUSUP_MAX = 4;

		/// <summary>
		/// One array shared by every clerk: each GetDispValue call overwrites the previous result,
		/// so callers that keep two results must copy.
		/// </summary>
		private static int[] dummy_dispV = new int[4];

		public int[] disp_v = new int[4];
		public int[] disp_v_nonSkill = new int[4];
		public int[] eva_param = new int[4];

		public ClerkData()
		{
		}

		/// <summary>
		/// apdat_ is set only by this constructor; Init, Update_equipSkill and
		/// GetSkillIdFromCategory read it, so objects from the parameterless one need it assigned
		/// first.
		/// </summary>
		public ClerkData(int no, string src)
		{
			apdat_ = AppData.GetInstance();
			Load(no, src);
		}

		/// <summary>
		/// Fifteen fields in order: id, name, sex, face image, job id, acquired jobs as
		/// "job,level&amp;job,level" or empty, energy, four start/end pairs, initial salary, flags.
		/// "2,3&amp;0,1" yields acquireJob_ {{2,3},{0,1}}.
		/// </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src, "\t");
			this.id_  = java.lang.JInteger.ParseInt(v[index++]);
			this.name_ = v[index++];
			this.sex_ = java.lang.JInteger.ParseInt(v[index++]);
			this.faceImgId_ = java.lang.JInteger.ParseInt(v[index++]);
			this.job_id_ = java.lang.JInteger.ParseInt(v[index++]);
			string acquireJobStr = v[index++];
			if(java.lang.StringEx.Length(acquireJobStr)==0){
				acquireJob_ = new int[0][];
			} else {
				string[] acquireJobStrs = StringUtil.Split(acquireJobStr, "&");
				acquireJob_ = java.util.JTool.MakeArray<int[][]>(new int[]{acquireJobStrs.Length, 2});
				for(int i=0; i<acquireJobStrs.Length; ++i){
					string[] strs = StringUtil.Split(acquireJobStrs[i], ",");
					acquireJob_[i][0] = java.lang.JInteger.ParseInt(strs[0]);
					acquireJob_[i][1] = java.lang.JInteger.ParseInt(strs[1]);
				}
			}
			p_energy_ = java.lang.JInteger.ParseInt(v[index++]);
			p_param_ = java.util.JTool.MakeArray<int[][]>(new int[]{ PARAM_STR.Length, 2});
			for(int i=0; i<p_param_.Length; ++i){
				p_param_[i][0] = java.lang.JInteger.ParseInt(v[index++]);
				p_param_[i][1] = java.lang.JInteger.ParseInt(v[index++]);
			}
			this.init_salary_ = java.lang.JInteger.ParseInt(v[index++]);
			this.flag_ = java.lang.JInteger.ParseInt(v[index++]);
		}

		/// <summary>
		/// Order matters: Init allocates the arrays later steps write, v_param_ must hold the base
		/// values before SetClerkJobData adds growth, and SetJob needs job levels in place to
		/// rebuild skills.
		/// </summary>
		public void NewGame()
		{
			AppData.GetInstance();
			Init();

			for(int i=0; i<skill_equipId.Length; ++i){
				skill_equipId[i] = -1;
			}
			for(int i=0; i<v_param_.Length; ++i){
				v_param_[i] = p_param_[i][0];
			}
			// Clerks flagged FLG_INIT start found, but new_ is cleared after ChangeState so they
			// are not shown as newly found.
			if(BitUtil.Check(flag_, FLG_INIT)){
				ChangeState(STATE_FINDED);
				this.new_ = false;
			}
			for(int i=0; i<acquireJob_.Length; ++i){
				job_lv_[acquireJob_[i][0]] = acquireJob_[i][1];
			}
			// Job 0 ends with at least level 1, whatever acquireJob_ held.
			if(job_lv_[0]==0){
				job_lv_[0] = 1;
			}
			SetClerkJobData();
			SetJob(this.job_id_);
			SetDispValue();
		}

		/// <summary>
		/// Resets runtime state to start values and reallocates every array, so call it before
		/// anything that fills them; state_ 0 is STATE_UNFINDED.
		/// </summary>
		public void Init()
		{
			this.salary_ = init_salary_;
			now_energy_ = 0;
			this.goWorkMonthNum_ = 0;
			this.exp_storage_ = 0;
			this.totalSalary_ = 0;
			this.jobInfo_ = 0;
			this.nowStoreIndex = 0;
			this.lvUp_num_ = 0;
			this.study_num_ = 99;
			v_param_ = new int[4];
			human_img_ = new int[3];
			bonus_up = new int[4];

			job_lv_ = new int[apdat_.job_.Length];
			job_exp_ = new int[apdat_.job_.Length];
			skill_equipId = new int[MAX_EQUIP_SKILL];
			skill_learnState = new int[apdat_.skill_.Length];

			state_ = 0;
			this.new_ = false;
			this.temp_flag=0;
			this.fs_barAni_index=0;
			this.fs_ary_index=0;
			this.fs_endEnergy=0;
			disp_v = new int[4];
			disp_v_nonSkill = new int[4];
		}

		/// <summary>
		/// Writes runtime state in a fixed order that Deserialize reads back field for field, so a
		/// change here must be mirrored there. Values written as shorts must fit -32768..32767, and
		/// Deserialize uses the stored job_.id_ as an index into AppData's job_ table, so a job's
		/// id must equal its position there.
		/// </summary>
		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteShort(		os,	(short)jobInfo_);
			StreamUtil.WriteShort(		os,	(short)nowStoreIndex);
			StreamUtil.WriteInt(		os,	p_energy_);
			StreamUtil.WriteInt(		os,	salary_);
			StreamUtil.WriteInt(		os,	now_energy_);
			StreamUtil.WriteInt(		os,	exp_storage_);
			StreamUtil.WriteShort(		os,	(short)goWorkMonthNum_);
			StreamUtil.WriteInt(		os,	totalSalary_);
			for(int i=0; i<v_param_.Length; i++)	StreamUtil.WriteShort(	os,	(short)v_param_[i]);
			StreamUtil.WriteShort(		os,	(short)lvUp_num_);
			StreamUtil.WriteShort(		os,	(short)study_num_);
			for(int i=0; i<human_img_.Length; i++)	StreamUtil.WriteShort(	os,	(short)human_img_[i]);
			for(int i=0; i<bonus_up.Length; i++)	StreamUtil.WriteShort(	os,	(short)bonus_up[i]);
			StreamUtil.WriteShort(		os,	(short)job_.id_);
			for(int i=0; i<job_lv_.Length; i++)		StreamUtil.WriteShort(	os,	(short)job_lv_[i]);
			for(int i=0; i<job_exp_.Length; i++)	StreamUtil.WriteInt(	os,	job_exp_[i]);
			for(int i=0; i<skill_equipId.Length; i++)	StreamUtil.WriteShort(	os,	(short)skill_equipId[i]);
			for(int i=0; i<skill_learnState.Length; i++)	StreamUtil.WriteShort(	os,	(short)skill_learnState[i]);
			StreamUtil.WriteShort(		os,	(short)state_);
			StreamUtil.WriteBoolean(	os,	new_);
		}

		/// <summary>
		/// Per-job and per-skill arrays are reallocated from the current table lengths, so the
		/// stream must come from tables of the same sizes. v_param_, human_img_ and bonus_up are
		/// read into their existing arrays of lengths 4, 3 and 4.
		/// </summary>
		public void Deserialize(java.io.InputStream stream)
		{
			AppData apdat = AppData.GetInstance();
			jobInfo_		= (StreamUtil.ReadShort(stream));
			nowStoreIndex = (StreamUtil.ReadShort(stream));
			p_energy_    = (StreamUtil.ReadInt(stream));
			salary_      = (StreamUtil.ReadInt(stream));
			now_energy_ = (StreamUtil.ReadInt(stream));
			exp_storage_      = (StreamUtil.ReadInt(stream));
			goWorkMonthNum_ = (StreamUtil.ReadShort(stream));
			totalSalary_ = (StreamUtil.ReadInt(stream));
			for(int i=0; i<v_param_.Length; i++)	v_param_[i] = (StreamUtil.ReadShort(stream));
			lvUp_num_ = (StreamUtil.ReadShort(stream));
			study_num_ = (StreamUtil.ReadShort(stream));
			for(int i=0; i<human_img_.Length; i++)	human_img_[i] = (StreamUtil.ReadShort(stream));
			for(int i=0; i<bonus_up.Length; i++)	bonus_up[i] = (StreamUtil.ReadShort(stream));

			int job_index = (StreamUtil.ReadShort(stream));
			job_ = apdat.job_[job_index];

			job_lv_ = new int[apdat.job_.Length];
			job_exp_ = new int[apdat.job_.Length];
			skill_equipId = new int[MAX_EQUIP_SKILL];
			skill_learnState = new int[apdat.skill_.Length];

			for(int i=0; i<job_lv_.Length; i++)
				job_lv_[i] = (StreamUtil.ReadShort(stream));
			for(int i=0; i<job_exp_.Length; i++)
				job_exp_[i] = (StreamUtil.ReadInt(stream));
			for(int i=0; i<skill_equipId.Length; i++)
				skill_equipId[i] = (StreamUtil.ReadShort(stream));
			for(int i=0; i<skill_learnState.Length; i++)
				skill_learnState[i] = (StreamUtil.ReadShort(stream));
			state_ = StreamUtil.ReadShort(stream);
			new_ = StreamUtil.ReadBoolean(stream);

			// SetJob rebuilds skill_learnState from job_lv_, replacing the states just read, and
			// recomputes the equipped slots, human_img_ and display values.
			SetJob(job_index);
			SetDispValue();

			if(job_lv_[0]==0){
				job_lv_[0] = 1;
			}
		}

		/// <summary>
		/// new_ turns true only on the move from STATE_UNFINDED to STATE_FINDED; other changes
		/// leave it as it is.
		/// </summary>
		public void ChangeState(int state)
		{
			if(state_==STATE_UNFINDED && state==STATE_FINDED){
				new_ = true;
			}
			state_ = state;
		}

		/// <summary>
		/// Switches to a job and rebuilds derived state from job_lv_. A job still at level 0 first
		/// gets one LvUp, reaching level 1 and one growth step. Then every learned-skill state is
		/// recomputed, slot 0 is set to the job's own skill, the other slots are refreshed, and
		/// human image and display values are reloaded.
		/// </summary>
		public void SetJob(int job_index)
		{
			AppData apdat = AppData.GetInstance();
			job_ = apdat.job_[job_index];
			if(job_lv_[job_index]==0){
				LvUp(job_lv_[job_index]);
			}

			for(int i=0; i<this.skill_learnState.Length; i++){
				this.skill_learnState[i] = SKILL_LEARNSTATE_NONE;
			}

			for(int i=0; i<job_lv_.Length; ++i){
				if(job_lv_[i]==0 || job_lv_[i]==1){
					continue;
				}
				// A job at level n marks learn_skillId[1] through [n-1], e.g. level 3 marks [1]
				// and [2]; reaching level 5 also marks the job's own skill at [0].
				for(int j=2; j<=job_lv_[i]; ++j){
					int learn_skillId = apdat.job_[i].learn_skillId[j-1];
					if(learn_skillId==-1){ continue; }
					this.skill_learnState[learn_skillId] = SKILL_LEARNSTATE_GET;
					if(j==5){
						int awardSkill = apdat.job_[i].learn_skillId[0];
						if(awardSkill != -1){
							this.skill_learnState[awardSkill] = SKILL_LEARNSTATE_GET;
						}
					}
				}
			}

			// Slot 0 gets the job's own skill, or the highest-index learned skill of its category
			// when that index is at least as high; the chosen one is marked FIX, which
			// Update_equipSkill and GetSkillIdFromCategory then pass over.
			if(job_.learn_skillId[0] != -1){		//User skill
				this.skill_equipId[0] = job_.learn_skillId[0];

				int category_proSkillId = GetSkillIdFromCategory(apdat.skill_[job_.learn_skillId[0]].category_);
				if(category_proSkillId != -1 && category_proSkillId >= skill_equipId[0]){
					this.skill_equipId[0] = category_proSkillId;
				}

				skill_learnState[this.skill_equipId[0]] = SKILL_LEARNSTATE_FIX;
			}

			Update_equipSkill(false);

			for(int i=0; i<3; i++){
				human_img_[i] = job_.human_img_[sex_][i];
			}
			// Jobs whose face entry is -1 use the clerk's own faceImgId_.
			if(human_img_[1]==-1){
				human_img_[1] = faceImgId_;
			}
			SetDispValue();
		}

		/// <summary>
		/// Skill effect 1 sets the count; any effect below 1 falls back to 10.
		/// </summary>
		public int GetDishCarryNum()
		{
			int effectValue = Skill.GetSkillEffect(1, this);
			if(effectValue < 1){
				effectValue = 10;
			}
			return effectValue;
		}

		/// <summary>
		/// disp_v = (base + bonus) * job rate / 100, so (200+0)*150/100 = 300, kept within 0..999 (study
		/// 3..99). disp_v_nonSkill
		/// keeps the value before skill effects 12 and 11 are added to cook and study.
		/// </summary>
		public void SetDispValue()
		{
			for(var i=0; i<disp_v.Length; i++){
				disp_v[i] = (v_param_[i] + bonus_up[i]) * job_.clerkParam_rate_[i] / 100;
				if(i==3){
					disp_v[i] = AppData.Clamp(disp_v[i], PARAM_STUDY_MIN, PARAM_STUDY_MAX);
				}else{
					disp_v[i] = AppData.Clamp(disp_v[i],0,PARAM_ELSE_MAX);
				}

				disp_v_nonSkill[i] = disp_v[i];

				if(i==2){
					int nowContinue = Skill.GetSkillEffect(12, this);
					disp_v[i] = AppData.Clamp(disp_v[i] + nowContinue, 0, PARAM_ELSE_MAX);
				} else if(i==3){
					int effectV = Skill.GetSkillEffect(11, this);
					disp_v[i] = AppData.Clamp(disp_v[i] + effectV, PARAM_STUDY_MIN, PARAM_STUDY_MAX);
				}
			}
		}

		/// <summary>
		/// Previews values for another job without bonus_up or skill effects, clamped like
		/// SetDispValue, and returns the shared dummy_dispV array.
		/// </summary>
		public int[] GetDispValue(Job select_job)
		{
			for(var i=0; i<dummy_dispV.Length; i++){
				dummy_dispV[i] = v_param_[i] * select_job.clerkParam_rate_[i] / 100;
				if(i==3){
					dummy_dispV[i] = AppData.Clamp(dummy_dispV[i], 3, PARAM_STUDY_MAX);
				}else{
					dummy_dispV[i] = AppData.Clamp(dummy_dispV[i],0,PARAM_ELSE_MAX);
				}
			}
			return dummy_dispV;
		}

		/// <summary>
		/// Builds parameters and skill states from job_lv_ at new game. lvUp_num_ becomes the sum
		/// of all job levels, v_param_ gains the growth from 0 to that count, and each job adds its
		/// clerkLvUp_bonus_ once per level above 1. It adds to v_param_, so it expects base values
		/// there and a single call.
		/// </summary>
		public void SetClerkJobData()
		{
			AppData apdat = AppData.GetInstance();
			int lvUp_num = 0;
			for(int i=0;i<job_lv_.Length;++i){
				int jobLv=job_lv_[i];
				lvUp_num += jobLv;
			}
			this.lvUp_num_ = lvUp_num;
			for(int i=0; i<v_param_.Length; ++i){
				// Growth is the difference between RateConvert at the new count and at zero,
				// between the parameter's start and end values.
				int now_param = GameUtil.RateConvert(0, 0,Job.LVUP_NUM, p_param_[i][0],p_param_[i][1],true);
				int next_param = GameUtil.RateConvert(lvUp_num_,0,Job.LVUP_NUM, p_param_[i][0],p_param_[i][1],true);
				v_param_[i] += next_param-now_param;
			}
			for(int i=0; i<job_lv_.Length;++i){
				Job job = apdat.job_[i];
				// Levels 0 and 1 both give no bonus, since the loop runs level minus one times.
				int jobLvUp_num = job_lv_[i]-1;
				for(int k=0;k<jobLvUp_num;++k){
					for(int j=0; j<v_param_.Length; ++j){
						v_param_[j] += job.clerkLvUp_bonus_[j];
					}
				}
				// Level 5 marks every listed skill including [0]; lower levels mark [1] through
				// [level-1].
				if(job_lv_[i] == 5){
					for(int j=0;j<job.learn_skillId.Length;++j){
						if(job.learn_skillId[j] != -1){
							int skill_index = job.learn_skillId[j];
							Skill skill = apdat.skill_[skill_index];
							skill_learnState[skill.id_] = SKILL_LEARNSTATE_GET;
						}
					}
				} else {
					for(int j=0;j<job_lv_[i];++j){
						int skill_index = job.learn_skillId[j];
						if((j!=0 &&
						    skill_index != -1)){
							Skill skill = apdat.skill_[skill_index];
							skill_learnState[skill.id_] = SKILL_LEARNSTATE_GET;
						}
					}
				}
			}
		}

		/// <summary>
		/// Raises job_ by one level; job_lv must be its present level, job_lv_[job_.id_], since
		/// that slot becomes job_lv+1 afterwards. Adds the RateConvert difference between lvUp_num_
		/// and lvUp_num_+1 plus job_'s level-up bonus to each parameter, and marks
		/// learn_skillId[job_lv]; going from 4 to 5 also marks [0]. Example: job_lv 2 marks [2] and
		/// leaves level 3, matching what SetJob rebuilds.
		/// </summary>
		public void LvUp(int job_lv)
		{
			AppData apdat = AppData.GetInstance();
			for(int i=0; i<v_param_.Length; ++i){
				int now_param = GameUtil.RateConvert(lvUp_num_, 0,Job.LVUP_NUM, p_param_[i][0],p_param_[i][1],true);
				int next_param = GameUtil.RateConvert((lvUp_num_+1),0,Job.LVUP_NUM, p_param_[i][0],p_param_[i][1],true);
				v_param_[i] += next_param-now_param;
				v_param_[i] += job_.clerkLvUp_bonus_[i];
			}

			if(job_lv>=1 && job_lv < job_.learn_skillId.Length){
				if(job_.learn_skillId[job_lv] != -1){
					int skill_index = job_.learn_skillId[job_lv];
					Skill skill = apdat.skill_[skill_index];
					skill_learnState[skill.id_] = SKILL_LEARNSTATE_GET;
					Update_equipSkill(true);
				}
				if(job_lv == 4 && job_.learn_skillId[0] != -1){
					Skill skill = apdat.skill_[job_.learn_skillId[0]];
					this.skill_learnState[skill.id_] = SKILL_LEARNSTATE_GET;
					Update_equipSkill(true);
				}
			}

			lvUp_num_=lvUp_num_+1;
			job_lv_[job_.id_] = job_lv+1;

			SetDispValue();
		}

		/// <summary>
		/// Refreshes equipped skills in up to three passes. If slot 0 is FIX, other slots sharing
		/// its category are emptied. Each other slot, and slot 0 when not FIX, is swapped for the
		/// highest-index learned skill of its category when one exists. With flg_insert, each empty
		/// slot is filled from the lowest category whose best learned skill matches no other slot's
		/// category, and filled slots are refreshed again.
		/// </summary>
		public void Update_equipSkill(bool flg_insert)
		{
			//Get common skill
			if(skill_equipId[0]!=-1){
				Skill skill = apdat_.skill_[skill_equipId[0]];
				if(skill_learnState[skill.id_]==SKILL_LEARNSTATE_FIX){
					for(int i=1; i<skill_equipId.Length; i++){
						if(skill_equipId[i]!=-1){
							Skill skill2 = apdat_.skill_[skill_equipId[i]];
							if(skill.category_==skill2.category_){
								skill_equipId[i] = -1;
							}
						}
					}
				}
			}

			for(int i=0; i<skill_equipId.Length; i++){
				if(skill_equipId[i]!=-1){
					Skill skill = apdat_.skill_[skill_equipId[i]];
					if(i!=0 || skill_learnState[skill.id_]!=SKILL_LEARNSTATE_FIX){
						int new_skillId = GetSkillIdFromCategory(skill.category_);
						if(new_skillId!=-1){
							skill_equipId[i] = new_skillId;
						}
					}
				}
			}

			if(flg_insert==false){ return; }
			for(int i=0; i<skill_equipId.Length; i++){
				if(skill_equipId[i]==-1){
					// Only categories 0 to 21 are tried, so skills of higher categories are never
					// inserted here.
					for(int catg=0; catg<22; ++catg){
						int new_skillId = GetSkillIdFromCategory(catg);
						if(new_skillId != -1){
							Skill skill = apdat_.skill_[new_skillId];
							bool flg_break = false;
							for(int j=0; j<skill_equipId.Length; j++){
								if(i != j &&
								   skill_equipId[j] != -1){
									Skill skill2 = apdat_.skill_[skill_equipId[j]];
									if(skill.category_ == skill2.category_){//identical category skill exist.
										flg_break = true;
										break;
									}
								}
							}
							if(flg_break==false){
								skill_equipId[i] = new_skillId;
								break;
							}
						}
					}
				} else {
					Skill skill = apdat_.skill_[skill_equipId[i]];
					if(i!=0 || skill_learnState[skill.id_]!=SKILL_LEARNSTATE_FIX){
						int new_skillId = GetSkillIdFromCategory(skill.category_);
						if(new_skillId != -1){
							skill_equipId[i] = new_skillId;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the highest index whose state is GET in that category, or -1: skills 4 and 9
		/// learned in category 2 give 9. FIX and NONE skills never count.
		/// </summary>
		public int GetSkillIdFromCategory(int skill_category)
		{
			int skillId = -1;
			for(int i=0;i<skill_learnState.Length; ++i){
				if(skill_learnState[i]==SKILL_LEARNSTATE_GET && apdat_.skill_[i].category_==skill_category){
					skillId = i;
				}
			}
			return skillId;
		}

		/// <summary>
		/// Converts display values into the instance's eva_param, returned as that same array and
		/// overwritten by each call. Study (index 3) goes through RateConvert from 3..30 onto
		/// 0..100; others below 256 from 0..256 onto 0..80, the rest from 256..999 onto 80..100.
		/// </summary>
		public int[] GetEvaParam()
		{
			for(var i=0; i<this.eva_param.Length; i++){
				this.eva_param[i] = disp_v[i];
			}
			for(int i=0; i<this.eva_param.Length; i++){
				if(i==3){
					this.eva_param[i] = GameUtil.RateConvert(this.eva_param[i], 3, 30, 0, 100, true);
				}  else if (this.eva_param[i] < 256){
					this.eva_param[i] = GameUtil.RateConvert(this.eva_param[i], 0, 256, 0, 80, true);
				} else {
					this.eva_param[i] = GameUtil.RateConvert(this.eva_param[i], 256, 999, 80, 100, true);
				}
			}
			return this.eva_param;
		}
	}
}
