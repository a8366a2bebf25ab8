using java.util;
using kairo.unity.surface;
using kairo.unity.ui;

namespace surface
{
	/// <summary>
	/// The game's view of the screen's touches: forms register touch areas as they draw (AddTouch), and a touch
	/// at (x, y) becomes the TouchEvent of the area under it.
	/// </summary>
	public class GameView
	{
		private static GameView instance_ = null;
		/// <summary> {touch id, value, x, y, w, h} in screen pixels. </summary>
		private Vector areas_ = new Vector();
		private int[] pressed_ = null;

		public static GameView GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new GameView();
			}
			return instance_;
		}

		/// <summary> Registers the area at (x, y) from the graphics' origin; an area with the same id and value is replaced. </summary>
		public static void AddTouch(Graphics g, int touchId, int x, int y, int w, int h, int value)
		{
			GameView gv = GetInstance();
			for (int i = gv.areas_.Size() - 1; i >= 0; i--)
			{
				int[] a = (int[])gv.areas_.ElementAt(i);
				if (a[0] == touchId && a[1] == value) gv.areas_.RemoveElementAt(i);
			}
			gv.areas_.AddElement(new int[] { touchId, value, g.originX + x, g.originY + y, w, h });
		}

		/// <summary> True while that area is held down. </summary>
		public bool CheckTouch(int touchId, int value)
		{
			return pressed_ != null && pressed_[0] == touchId && pressed_[1] == value;
		}

		/// <summary>
		/// The event for a touch of that type at (x, y), or null when no area is there. EVENT_DOWN holds the area
		/// down until the click or long click that ends the touch.
		/// </summary>
		public TouchEvent Touch(int type, int x, int y)
		{
			for (int i = areas_.Size() - 1; i >= 0; i--)
			{
				int[] a = (int[])areas_.ElementAt(i);
				if (x < a[2] || y < a[3] || x >= a[2] + a[4] || y >= a[3] + a[5]) continue;
				pressed_ = type == TouchEvent.EVENT_DOWN ? a : null;
				return new TouchEvent(type, new TouchComponent(a[0], a[1]));
			}
			pressed_ = null;
			return null;
		}
	}
}
