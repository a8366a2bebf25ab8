// Replacement of the Java compatibility shims (java.lang) of the maker's framework, written from src's callers.
// No String or Exception here: src imports System beside java.lang.
namespace java.lang
{
	public class JInteger
	{
		private readonly int value_;
		public JInteger(int value) { value_ = value; }
		public int IntValue() { return value_; }
		/// <summary> Like Java's parseInt: a malformed number throws. </summary>
		public static int ParseInt(string s) { return int.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture); }
		public override bool Equals(object o) { return o is JInteger j && j.value_ == value_; }
		public override int GetHashCode() { return value_; }
		public override string ToString() { return value_.ToString(); }
	}

	public static class JMath
	{
		public static float Abs(float v) { return System.Math.Abs(v); }
		public static int Abs(int v) { return System.Math.Abs(v); }
	}

	public static class JString
	{
		/// <summary> Bytes to text as UTF-8. </summary>
		public static string New(byte[] bytes) { return System.Text.Encoding.UTF8.GetString(bytes); }
		public static string ValueOf(long v) { return v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
	}

	public static class JSystem
	{
		public static void Arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			System.Array.Copy((System.Array)src, srcPos, (System.Array)dest, destPos, length);
		}
		public static long CurrentTimeMillis() { return System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
	}

	public static class StringEx
	{
		public static int Length(string s) { return s.Length; }
	}
}
