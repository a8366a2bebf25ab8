using kairo.unity.m3d4.util3d;
using kairo.unity.util;

namespace game
{
	/// <summary> The store view's scroll. World units: one tile is TILE wide, seen as a 32x16 isometric chip. </summary>
	public class Camera
	{
		public const int TILE = 10000;
		public const int ORIGIN_X = 120;
		public const int ORIGIN_Y = 40;

		public int x_;
		public int y_;

		/// <summary> World x/z to screen x/y through the current camera. </summary>
		public static void ConvertGlobalToScreen(Vector3D g, int[] screen)
		{
			Camera camera = main.AppData.GetInstance().camera;
			screen[0] = (int)((g.x_ - g.z_) * 16 / TILE) + ORIGIN_X - (camera == null ? 0 : camera.x_);
			screen[1] = (int)((g.x_ + g.z_) * 8 / TILE) + ORIGIN_Y - (camera == null ? 0 : camera.y_);
		}

		public void Serialize(java.io.OutputStream os)
		{
			StreamUtil.WriteInt(os, x_);
			StreamUtil.WriteInt(os, y_);
		}

		public void Deserialize(java.io.InputStream s)
		{
			x_ = StreamUtil.ReadInt(s);
			y_ = StreamUtil.ReadInt(s);
		}
	}
}
