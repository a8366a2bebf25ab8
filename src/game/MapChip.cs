/*
 * One map cell at grid indices xi_, yi_. On construction it caches its isometric draw position
 * from the shared AppData instance. Afterwards it holds a chip model, picked by numeric id from
 * one of two AppData tables, together with a frame number.
 */
using java.util;
using data;

namespace game
{
	public class MapChip
	{
		private static main.AppData apdat_;
		
		public ChipModel model_;
		private int frame_ = 0;
		public Vector underStack_;	// buildする前に何があったか記録
		public int xi_;
		public int yi_;
		public int drawX_; // iso座標に変えた後の座標
		public int drawY_; // iso座標に変えた後の座標
		public int mood_;	// お客の雰囲気
		// routeのために親の座標を入れる
		public int parentXi_;
		public int parentYi_;
		
		public MapChip() : this(0,0){}
		public MapChip(int xi, int yi)
		{
			Init(xi,yi);
		}
		private void Init(int xi, int yi)
		{
			// The field is static, so AppData is fetched once and shared by every MapChip.
			if(apdat_==null){
				apdat_ = main.AppData.GetInstance();
			}
			this.xi_ = xi;
			this.yi_ = yi;
			// -1 marks that no parent has been set for this cell.
			parentXi_ = parentYi_ = -1;
			this.drawX_ = apdat_.GetIsometricX( xi , yi );
			this.drawY_ = apdat_.GetIsometricY( xi , yi );
			this.underStack_ = new Vector();
		}
		
		public ChipModel GetModel()
		{
			return this.model_;
		}
		public int GetModelId()
		{
			return GetModelId(true);
		}
		public int GetModelId(bool building)
		{
			ChipModel chipModel = GetModel();
			if(chipModel==null){
				return -1;
			}else{
				return chipModel.id_;
			}
		}
		public void SetModelId(int id)
		{
			// Keeps the current frame and changes only the model.
			SetModelId(id,this.frame_);
		}
		public void SetModelId(int id ,int frame)
		{
			ChipModel model = null;
			// -1 clears the model, ids below 100 index changeChipModels_ directly, and 100 or more
			// index commonChipModels_ by the last two digits, so 105 selects commonChipModels_[5].
			if(id==-1){
				model = null;
			}else if(id<100){
				model = apdat_.changeChipModels_[id];
			}else{
				model = apdat_.commonChipModels_[id%100];
			}
			// 既に設定済み
			if((object)model==(object)this.model_ && frame == this.frame_) return;
			this.model_ = model;
			this.frame_ = frame;
		}
		
		public static int[][] RUMPPOS_OS10 = new int[][]{
			new int[2]{ 23, -58}
			, new int[2]{ 39, -51}
		};
		public static int[][] RUMPPOS_OS15 = new int[][]{
			new int[2]{ 37, -61}
			, new int[2]{ 53, -54}
		};
		public static int[][] RUMPPOS_OS12 = new int[][]{
			new int[2]{ 8, -44}
			, new int[2]{ 53, -54}
		};

	}
}
