// The library's account-link button sprites (R.Library), with blank placeholder art.
namespace R.Library
{
	public class KairolibSprite
	{
		private readonly kairo.unity.ui.Image img_;
		/// <summary> For each frame its sprites {id, image, source x, source y, width, height, offset x, offset y}. </summary>
		private readonly int[][][] frames_;
		public KairolibSprite(string name, int width, int height)
		{
			img_ = new kairo.unity.ui.Image(width, height, name);
			frames_ = new int[][][] { new int[][] { new int[] { 0, 0, 0, 0, width, height, 0, 0 } } };
		}
		/// <summary> Sprite index of that frame. </summary>
		public int[] GetSprite(int frame, int index) { return frames_[frame][index]; }
		/// <summary> Frame 0's sprites. </summary>
		public void Draw(kairo.unity.ui.Graphics g, int x, int y)
		{
			foreach (int[] p in frames_[0]) g.DrawImage(img_, x + p[6], y + p[7], p[2], p[3], p[4], p[5]);
		}
	}

	public static class Kairolib
	{
		public static readonly KairolibSprite Linked = new KairolibSprite("Linked", 160, 64);
		public static readonly KairolibSprite Unlinked = new KairolibSprite("Unlinked", 160, 64);
	}
}
