namespace game
{
	/// <summary> A party of customers: the leader decides, orders and pays; the others follow. </summary>
	public class Group
	{
		public Human leader;
		public Human[] sub;
	}
}
