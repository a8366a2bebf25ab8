// The library's account-link button sprites (R.Library), with blank placeholder art.
namespace R.Library
{
	public class KairolibSprite
	{
		private readonly kairo.unity.ui.Image[] img_;
		private readonly kairo.unity.ui.Seb seb_;
		public KairolibSprite(string name, int width, int height)
		{
			img_ = new kairo.unity.ui.Image[] { new kairo.unity.ui.Image(width, height, name) };
			seb_ = new kairo.unity.ui.Seb(new int[][][] { new int[][] { new int[] { 0, 0, 0, 0, width, height, 0, 0 } } });
		}
		/// <summary> Sprite index of that frame: {id, image, source x, source y, width, height, offset x, offset y}. </summary>
		public int[] GetSprite(int frame, int index) { return seb_.GetSprites(frame)[index]; }
		/// <summary> Frame 0's sprites. </summary>
		public void Draw(kairo.unity.ui.Graphics g, int x, int y) { seb_.DrawFrame(g, x, y, img_, 0, -1); }
	}

	public static class Kairolib
	{
		public static readonly KairolibSprite Linked = new KairolibSprite("Linked", 160, 64);
		public static readonly KairolibSprite Unlinked = new KairolibSprite("Unlinked", 160, 64);
	}
}
