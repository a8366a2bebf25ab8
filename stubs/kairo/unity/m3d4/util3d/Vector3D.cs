// Replacement of the maker's framework 3D vector (kairo.unity.m3d4.util3d.Vector3D).
namespace kairo.unity.m3d4.util3d
{
	public class Vector3D
	{
		public float x_;
		public float y_;
		public float z_;
		public Vector3D() { }
		public void Set(Vector3D v) { x_ = v.x_; y_ = v.y_; z_ = v.z_; }
	}
}
