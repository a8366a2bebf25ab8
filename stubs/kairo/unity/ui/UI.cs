// Stand-in for the maker's renderer (kairo.unity.ui). It draws nothing: it keeps the state that src reads
// back (origin, matrix and blend stacks, a font's string width, an image's size from its PNG header) and adds
// each draw call, with the name of the image it draws, to a list that a run can print. Canvas.OpenBrowser is
// the stand-in for the device browser: it logs the URL and loads it once, as a browser would.
using System.Collections.Generic;

namespace kairo.unity.ui
{
	public class Image
	{
		public enum Format { PNG = 0 }
		public enum Filter { NEAREST = 0, LINEAR = 1 }

		private readonly int width_;
		private readonly int height_;
		/// <summary> The name or id the placeholder was loaded for, which the draw calls show; null when none. </summary>
		public readonly string name;
		public Image(int width, int height, string name = null) { width_ = width; height_ = height; this.name = name; }
		public int GetWidth() { return width_; }
		public int GetHeight() { return height_; }

		/// <summary> Reads the size from the PNG header (IHDR, big-endian width and height at bytes 16 and 20). </summary>
		[System.Obsolete("Load with format and filter is kept for old callers.")]
		public static Image Load(byte[] data, Format format, Filter filter)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				throw new System.ArgumentException("not a PNG image");
			return new Image(BigEndian(data, 16), BigEndian(data, 20));
		}
		private static int BigEndian(byte[] d, int at)
		{
			return (d[at] << 24) | (d[at + 1] << 16) | (d[at + 2] << 8) | d[at + 3];
		}
	}

	/// <summary>
	/// A sprite set: for each frame a list of sprites {id, image index, source x, source y, width, height,
	/// offset x, offset y}.
	/// </summary>
	public class Seb
	{
		private readonly int[][][] frames_;
		public Seb(int[][][] frames) { frames_ = frames; }
		public int[][] GetSprites(int frame) { return frames_[frame]; }
		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame, int opt)
		{
			foreach (int[] p in frames_[frame])
				g.DrawImage(imgs[p[1]], x + p[6], y + p[7], p[2], p[3], p[4], p[5]);
		}
	}

	/// <summary> Images and sprite sets loaded together. </summary>
	public class ResourceSet
	{
		public Image[] img;
		public Seb[] seb;
		public ResourceSet(Image[] img, Seb[] seb) { this.img = img; this.seb = seb; }
	}

	public class Font
	{
		private readonly int size_;
		public Font(int size) { size_ = size; }
		/// <summary> Half the size per character. </summary>
		public int StringWidth(string s) { return s.Length * size_ / 2; }
	}

	public static class Matrix
	{
		/// <summary> A 2D affine matrix {a, b, c, d, tx, ty} scaling about (cx, cy). </summary>
		public static int[] ScaleTemporary(float sx, float sy, int cx, int cy)
		{
			return new int[] { (int)(sx * 1000), 0, 0, (int)(sy * 1000), (int)(cx - cx * sx), (int)(cy - cy * sy) };
		}
	}

	public class Graphics
	{
		public enum BlendMode { NORMAL = -1, ADD = 0 }

		private static readonly Font defFont_ = new Font(12);
		public readonly List<string> calls = new List<string>();
		public readonly Stack<int[]> origins = new Stack<int[]>();
		public readonly Stack<int[]> matrices = new Stack<int[]>();
		public readonly Stack<int[]> blends = new Stack<int[]>();
		public int color;
		public int originX;
		public int originY;

		public static int GetColorOfRGB(int r, int g, int b) { return (r << 16) | (g << 8) | b; }
		public Font GetFont(string name) { return defFont_; }
		public void SetColor(int color) { this.color = color; }

		/// <summary> relative true adds to the current origin, false sets it. </summary>
		public void PushOrigin(int x, int y, bool relative)
		{
			origins.Push(new int[] { originX, originY });
			if (relative) { originX += x; originY += y; } else { originX = x; originY = y; }
		}
		public void PopOrigin() { int[] o = origins.Pop(); originX = o[0]; originY = o[1]; }
		public void PushMatrix(int[] m) { matrices.Push(m); }
		public void PopMatrix() { matrices.Pop(); }
		public void PushBlendMode(BlendMode mode, int r, int g, int b, int a) { blends.Push(new int[] { (int)mode, r, g, b, a }); }
		public void PopBlendMode() { blends.Pop(); }

		private void Call(string what) { calls.Add(what); }
		public void DrawImage(Image img, float x, float y, int sx, int sy, int sw, int sh) { Call("DrawImage " + (img.name == null ? "" : img.name + " ") + x + "," + y + " " + sw + "x" + sh); }
		public void DrawString(string s, float x, float y) { Call("DrawString " + s); }
		public void DrawLine(float x1, float y1, float x2, float y2, float width) { Call("DrawLine"); }
		public void DrawRect(float x, float y, float w, float h) { Call("DrawRect"); }
		public void FillRect(float x, float y, float w, float h) { Call("FillRect"); }
		public void DrawArc(float x, float y, float w, float h, float start, float angle, float width) { Call("DrawArc"); }
		public void FillArc(float x, float y, float w, float h, float start, float angle) { Call("FillArc"); }
	}

	public class Canvas
	{
		private static readonly Canvas instance_ = new Canvas();
		/// <summary> The URLs the browser stand-in was asked to open, last one last. </summary>
		public static readonly List<string> openedUrls = new List<string>();
		public bool linearFilter;

		public static Canvas GetInstance() { return instance_; }
		public void SetLinearFilterEnable(bool enable) { linearFilter = enable; }

		public static void OpenBrowser(string url)
		{
			kairo.unity.util.Log.Info("[browser] " + url);
			openedUrls.Add(url);
			try { kairo.unity.io.Http.Connect(url, null, false); }
			catch (System.Exception e) { kairo.unity.util.Log.Info("[browser] " + e.Message); }
		}
	}
}
