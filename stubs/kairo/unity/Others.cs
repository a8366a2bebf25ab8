// Replacement of the maker's framework form base, touch types and analytics. AnalyticsTracker is the plain
// stand-in for the analytics service: it logs the page and keeps the last one.
namespace kairo.unity.form
{
	public class FormBase
	{
		public int formId_;
		public FormBase(int formId) { formId_ = formId; }
		public virtual bool Init() { return true; }
		public virtual bool Finish() { return true; }
		public virtual bool Update() { return true; }
		public virtual void Draw(kairo.unity.ui.Graphics g) { }
		public virtual int GetTouchValue(int type, int index) { return 0; }
		public virtual void SetTouchValue(int type, int value) { }
	}
}

namespace kairo.unity.surface
{
	public class TouchComponent
	{
		public int id;
		public int value;
		public TouchComponent(int id, int value) { this.id = id; this.value = value; }
	}

	public class TouchEvent
	{
		public const int EVENT_CLICK = 1;
		public const int EVENT_DOWN = 2;
		public const int EVENT_LONG_CLICK = 3;
		public int type;
		public TouchComponent component;
		public TouchEvent(int type, TouchComponent component) { this.type = type; this.component = component; }
	}
}

namespace kairo.unity.analytics
{
	public static class AnalyticsTracker
	{
		public static string lastPage;
		public static void TrackPageView(bool packageName, string id, string[] p)
		{
			lastPage = string.Join("/", p);
			kairo.unity.util.Log.Info("[analytics] " + id + " " + lastPage);
		}
	}
}
