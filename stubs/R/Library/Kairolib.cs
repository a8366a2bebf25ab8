// The library's account-link button sprites (R.Library), with blank placeholder art.
namespace R.Library
{
	public class KairolibSprite
	{
		private readonly kairo.unity.ui.Image img_;
		private readonly int[] sprite_;
		public KairolibSprite(int width, int height)
		{
			img_ = new kairo.unity.ui.Image(width, height);
			sprite_ = new int[] { 0, 0, 0, 0, width, height, 0, 0 };
		}
		/// <summary> {id, image, source x, source y, width, height, offset x, offset y}. </summary>
		public int[] GetSprite(int frame, int index) { return sprite_; }
		public void Draw(kairo.unity.ui.Graphics g, int x, int y)
		{
			g.DrawImage(img_, x, y, 0, 0, sprite_[4], sprite_[5]);
		}
	}

	public static class Kairolib
	{
		public static readonly KairolibSprite Linked = new KairolibSprite(160, 64);
		public static readonly KairolibSprite Unlinked = new KairolibSprite(160, 64);
	}
}
