using kairo.unity.util;

namespace game
{
	/// <summary> An event that fires after wait_ more days. </summary>
	public class DelayEvent
	{
		public int eventId_;
		public int wait_;

		public DelayEvent()
		{
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteShort(os, (short)eventId_);
			StreamUtil.WriteShort(os, (short)wait_);
		}

		public void Deserialize(java.io.InputStream s)
		{
			eventId_ = StreamUtil.ReadShort(s);
			wait_ = StreamUtil.ReadShort(s);
		}
	}
}
