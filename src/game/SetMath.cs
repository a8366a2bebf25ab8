namespace game
{
	/// <summary>
	/// A table with its furniture set. state: 0 free, 1 reserved, 2 seated, 3 order being taken, 4 ordered,
	/// 5 served, 7..10 a performance. toTable_node holds the node at each side where guests and clerks stand.
	/// </summary>
	public class SetMath
	{
		public const int CHAIR_MOVE_TIME = 8;

		public data.FurnitureSet furniture_set;
		public int index;
		public int state;
		public MoveNode[] toTable_node = new MoveNode[2];
		public int[] chairMove_ = new int[2];
		private Human usingCustomer_;

		public void SetUsingCustomer(Human h)
		{
			usingCustomer_ = h;
		}

		public Human GetUsingCustomer()
		{
			return usingCustomer_;
		}

		/// <summary> Frees the table: no customer, state 0, and its dishes leave the map's dish list. </summary>
		public void ClearTable(int mapId)
		{
			usingCustomer_ = null;
			state = 0;
			main.AppData.GetInstance().hm.FinishDish(mapId, index);
		}

		/// <summary> The chair is pulled out for CHAIR_MOVE_TIME frames. </summary>
		public void Start_chairMove(int chairId)
		{
			chairMove_[chairId] = CHAIR_MOVE_TIME;
		}

		/// <summary> A performance that cannot start gives the table back to its eating customer. </summary>
		public void Proc_customerReturn()
		{
			state = 5;
		}
	}
}
