// Replacement of the maker's framework utilities (kairo.unity.util), written from src's callers.
using System.Collections.Generic;
using java.io;
using kairo.unity.m3d4.util3d;

namespace kairo.unity.util
{
	public static class BitUtil
	{
		public static bool Check(int flag, int bit) { return (flag & bit) != 0; }
		public static int On(int flag, int bit) { return flag | bit; }
		public static int Off(int flag, int bit) { return flag & ~bit; }
	}

	public static class Log
	{
		public static void Info(object msg, object context = null)
		{
			System.Console.WriteLine(msg);
		}
	}

	public static class StringUtil
	{
		/// <summary> Splits on the whole separator and keeps empty fields: "a,,b" by "," gives a, "", b. </summary>
		public static string[] Split(string src, string sep)
		{
			return src.Split(sep);
		}

		/// <summary> Puts args[i] where "&lt;i&gt;" stands. </summary>
		public static string Replace(string src, params string[] args)
		{
			for (int i = 0; i < args.Length; i++) src = src.Replace("<" + i + ">", args[i]);
			return src;
		}
	}

	/// <summary> Big-endian reads and writes like Java's DataInput/DataOutput streams. </summary>
	public static class StreamUtil
	{
		private static int ReadByte(InputStream s)
		{
			int b = s.Read();
			if (b < 0) throw new System.IO.EndOfStreamException();
			return b;
		}
		public static int ReadInt(InputStream s)
		{
			return (ReadByte(s) << 24) | (ReadByte(s) << 16) | (ReadByte(s) << 8) | ReadByte(s);
		}
		public static short ReadShort(InputStream s)
		{
			return (short)((ReadByte(s) << 8) | ReadByte(s));
		}
		internal static long ReadLong(InputStream s)
		{
			return ((long)ReadInt(s) << 32) | (uint)ReadInt(s);
		}
		public static bool ReadBoolean(InputStream s) { return ReadByte(s) != 0; }
		public static Vector3D ReadVector3D(InputStream s)
		{
			Vector3D v = new Vector3D();
			v.x_ = System.BitConverter.Int32BitsToSingle(ReadInt(s));
			v.y_ = System.BitConverter.Int32BitsToSingle(ReadInt(s));
			v.z_ = System.BitConverter.Int32BitsToSingle(ReadInt(s));
			return v;
		}
		/// <summary> The old layout kept whole numbers. </summary>
		public static Vector3D ReadVector3D_iOS_OLD(InputStream s)
		{
			Vector3D v = new Vector3D();
			v.x_ = ReadInt(s);
			v.y_ = ReadInt(s);
			v.z_ = ReadInt(s);
			return v;
		}
		public static void WriteInt(OutputStream os, int v)
		{
			os.Write(v >> 24); os.Write(v >> 16); os.Write(v >> 8); os.Write(v);
		}
		public static void WriteShort(OutputStream os, short v)
		{
			os.Write(v >> 8); os.Write(v);
		}
		internal static void WriteLong(OutputStream os, long v)
		{
			WriteInt(os, (int)(v >> 32)); WriteInt(os, (int)v);
		}
		public static void WriteBoolean(OutputStream os, bool v) { os.Write(v ? 1 : 0); }
		public static void WriteVector3D(OutputStream os, Vector3D v)
		{
			WriteInt(os, System.BitConverter.SingleToInt32Bits(v.x_));
			WriteInt(os, System.BitConverter.SingleToInt32Bits(v.y_));
			WriteInt(os, System.BitConverter.SingleToInt32Bits(v.z_));
		}
		internal static string ReadString(InputStream s)
		{
			int len = ReadInt(s);
			if (len < 0) return null;
			byte[] b = new byte[len];
			for (int i = 0; i < len; i++) b[i] = (byte)ReadByte(s);
			return System.Text.Encoding.UTF8.GetString(b);
		}
		internal static void WriteString(OutputStream os, string v)
		{
			if (v == null) { WriteInt(os, -1); return; }
			byte[] b = System.Text.Encoding.UTF8.GetBytes(v);
			WriteInt(os, b.Length);
			foreach (byte x in b) os.Write(x);
		}
	}

	/// <summary>
	/// Five arrays (pros, ints, lngs, strs, bins) kept as one record. ToByteArray writes each array's length and
	/// its values; Load reads them back, keeping the constructor's sizes where the stored arrays are shorter.
	/// </summary>
	public class Property
	{
		public Property[] pros;
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[][] bins;

		public Property(int p, int i, int l, int s, int b)
		{
			pros = new Property[p];
			for (int k = 0; k < p; k++) pros[k] = new Property(0, 0, 0, 0, 0);
			ints = new int[i];
			lngs = new long[l];
			strs = new string[s];
			for (int k = 0; k < s; k++) strs[k] = string.Empty;
			bins = new byte[b][];
		}

		public byte[] ToByteArray()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			Write(os);
			return os.ToByteArray();
		}

		private void Write(OutputStream os)
		{
			StreamUtil.WriteInt(os, pros.Length);
			foreach (Property p in pros) p.Write(os);
			StreamUtil.WriteInt(os, ints.Length);
			foreach (int v in ints) StreamUtil.WriteInt(os, v);
			StreamUtil.WriteInt(os, lngs.Length);
			foreach (long v in lngs) StreamUtil.WriteLong(os, v);
			StreamUtil.WriteInt(os, strs.Length);
			foreach (string v in strs) StreamUtil.WriteString(os, v);
			StreamUtil.WriteInt(os, bins.Length);
			foreach (byte[] v in bins)
			{
				if (v == null) { StreamUtil.WriteInt(os, -1); continue; }
				StreamUtil.WriteInt(os, v.Length);
				foreach (byte x in v) os.Write(x);
			}
		}

		public void Load(byte[] data)
		{
			Read(new ByteArrayInputStream(data));
		}

		private void Read(InputStream s)
		{
			int n = StreamUtil.ReadInt(s);
			if (n > pros.Length) System.Array.Resize(ref pros, n);
			for (int k = 0; k < n; k++) { pros[k] = new Property(0, 0, 0, 0, 0); pros[k].Read(s); }
			n = StreamUtil.ReadInt(s);
			if (n > ints.Length) System.Array.Resize(ref ints, n);
			for (int k = 0; k < n; k++) ints[k] = StreamUtil.ReadInt(s);
			n = StreamUtil.ReadInt(s);
			if (n > lngs.Length) System.Array.Resize(ref lngs, n);
			for (int k = 0; k < n; k++) lngs[k] = StreamUtil.ReadLong(s);
			n = StreamUtil.ReadInt(s);
			if (n > strs.Length) System.Array.Resize(ref strs, n);
			for (int k = 0; k < n; k++) strs[k] = StreamUtil.ReadString(s);
			n = StreamUtil.ReadInt(s);
			if (n > bins.Length) System.Array.Resize(ref bins, n);
			for (int k = 0; k < n; k++)
			{
				int len = StreamUtil.ReadInt(s);
				if (len < 0) { bins[k] = null; continue; }
				bins[k] = new byte[len];
				for (int j = 0; j < len; j++) bins[k][j] = (byte)s.Read();
			}
		}
	}
}
