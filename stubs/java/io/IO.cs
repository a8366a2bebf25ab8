// Replacement of the Java compatibility shims (java.io) of the maker's framework, written from src's callers.
namespace java.io
{
	public abstract class InputStream
	{
		/// <summary> The next byte (0..255), or -1 at the end. </summary>
		public abstract int Read();
		public virtual void Close() { }
	}

	public abstract class OutputStream
	{
		public abstract void Write(int b);
		public virtual void Close() { }
	}

	public class ByteArrayInputStream : InputStream
	{
		private readonly byte[] buf_;
		private int pos_;
		public ByteArrayInputStream(byte[] buf) { buf_ = buf; }
		public override int Read() { return pos_ < buf_.Length ? buf_[pos_++] : -1; }
	}

	public class ByteArrayOutputStream : OutputStream
	{
		private readonly System.IO.MemoryStream buf_ = new System.IO.MemoryStream();
		public override void Write(int b) { buf_.WriteByte((byte)b); }
		public byte[] ToByteArray() { return buf_.ToArray(); }
	}
}
