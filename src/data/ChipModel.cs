/*
 * Describes one map chip parsed from a tab-separated row and resolves its resources through the
 * AppData singleton. root_ selects whether the chip's Seb comes from the common or the change chip
 * resources, and groundChip_ points into one of AppData's two chip model tables. GetImgId turns
 * the base image id into the variant for a store's chosen wall, floor or counter, or for the
 * season, by adding hundreds.
 */
using kairo.unity.ui;
using kairo.unity.util;
using main;

namespace data
{
	public class ChipModel : BaseData
	{
		internal AppData apdat_;
		public string name_;
		public int category_;
		public int seb_;
		public int img_;
		public int frame_;
		public int depth_revise_;
		public int groundChip_;
		public string explain_;

		public int root_;
		public const int ROOT_CHANGE = 0;
		public const int ROOT_COMMON = 1;

		/// <summary>
		/// Single-bit flags held in flag_ and tested with Check or BitUtil.Check; a chip can carry
		/// several, combined with |.
		/// </summary>
		public const int FLAG_INIT						= 1<< 0;
		public const int FLAG_GROUND					= 1<< 1;
		public const int FLAG_DISHSTAND					= 1<< 2;
		public const int FLAG_ENTRANCE_L				= 1<< 3;
		public const int FLAG_ENTRANCE_R				= 1<< 4;
		public const int FLAG_INFLOOR					= 1<< 5;
		public const int FLAG_INFLOOR_GROUND			= 1<< 6;
		public const int FLAG_ANIME_FRYPAN				= 1<< 7;
		public const int FLAG_ANIME_PAN					= 1<< 8;
		public const int FLAG_ANIME_WATER				= 1<< 9;
		public const int FLAG_ANIME_VEGETABLE			= 1<<10;
		public const int FLAG_ANIME_PACK				= 1<<11;
		public const int FLAG_ANIME_LAST				= 1<<12;
		public const int FLAG_CHANGE_FLOOR				= 1<<13;
		public const int FLAG_CHANGE_WALL				= 1<<14;
		public const int FLAG_CHANGE_COUNTER			= 1<<15;
		public const int FLAG_CHANGE_COMCOUNTER			= 1<<16;
		public const int FLAG_RUMP_OS10					= 1<<17;
		public const int FLAG_RUMP_OS15					= 1<<18;
		public const int FLAG_RUMP_OS12					= 1<<19;
		public const int FLAG_WINTER					= 1<<20;
		public const int FLAG_SPRING					= 1<<21;
		public const int FLAG_AUTUMN					= 1<<22;

		public ChipModel()
		{
		}

		/// <summary>
		/// apdat_ is set only here; a chip built with the parameterless constructor needs it
		/// assigned before GetSeb or GetGroundModel.
		/// </summary>
		public ChipModel(int no, int root, string src)
		{
			apdat_ = AppData.GetInstance();
			root_ = root;
			Load(no, src);
		}

		/// <summary>
		/// Reads ten fields in order: id, name, category, seb, img, frame, depth_revise,
		/// groundChip, explain, flags; a shorter row throws on the missing index.
		/// </summary>
		public void Load(int no, string src)
		{
			int index = 0;
			string[] v = StringUtil.Split(src,"\t");
			this.id_
				= java.lang.JInteger.ParseInt(v[index++]);
			this.name_
				= v[index++];
			this.category_
				= java.lang.JInteger.ParseInt(v[index++]);
			this.seb_
				= java.lang.JInteger.ParseInt(v[index++]);
			this.img_
				= java.lang.JInteger.ParseInt(v[index++]);
			this.frame_
				= java.lang.JInteger.ParseInt(v[index++]);
			this.depth_revise_
				= java.lang.JInteger.ParseInt(v[index++]);
			this.groundChip_
				= java.lang.JInteger.ParseInt(v[index++]);
			this.explain_
				= v[index++];
			this.flag_
                  = java.lang.JInteger.ParseInt(v[index++]);
		}

		public Seb GetSeb()
		{
			if(root_==ROOT_COMMON){
				return apdat_.resCommonMapChip_.seb[seb_];
			}else{
				return apdat_.resChangeMapChip_.seb[seb_];
			}
		}

		public ChipModel GetGroundModel()
		{
			if(groundChip_==-1){
				return null;
			}
			// Values below 100 index the change table, others the common table less 100: 7 gives
			// changeChipModels_[7], 105 gives commonChipModels_[5].
			if(groundChip_<100){
				return apdat_.changeChipModels_[groundChip_];
            }else{
				return apdat_.commonChipModels_[groundChip_-100];
			}
		}

		public int GetImgId(Store store, int season)
		{
			int id = img_;
			// Only the first matching flag counts, checked wall, floor, then counter: img_ 12 with
			// root_wall_ 2 gives 212.
			if(root_==ROOT_CHANGE){
				if(BitUtil.Check(flag_, FLAG_CHANGE_WALL)){
					id = img_ + 100*store.root_wall_;
				}else if(BitUtil.Check(flag_, FLAG_CHANGE_FLOOR)){
					id = img_ + 100*store.root_floor_;
				}else if(BitUtil.Check(flag_, FLAG_CHANGE_COUNTER)){
					id = img_ + 100*store.root_regi_;
				}
			}else{
				// Common chips switch only when the season matches and the chip has that season's
				// flag; otherwise img_ is returned unchanged.
				if(season==Store.WINTER &&
				   BitUtil.Check(flag_, FLAG_WINTER)){
					id = img_ + 100;
				}else if(season==Store.SPRING &&
				         BitUtil.Check(flag_, FLAG_SPRING)){
					id = img_ + 200;
				}else  if(season==Store.AUTUMN &&
				          BitUtil.Check(flag_, FLAG_AUTUMN)){
					id = img_ + 300;
				}
			}
			return id;
		}
	}
}
