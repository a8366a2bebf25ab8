/*
 * Id plus flag bitmask; Check is true if any given bit is set.
 */
namespace data
{
	public class BaseData
	{
		public int id_;
		public int flag_;

		public bool Check(int bit)
		{
			return (flag_&bit)!=0;
		}
	}
}
