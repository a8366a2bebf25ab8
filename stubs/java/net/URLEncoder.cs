// Replacement of the Java compatibility shim java.net.URLEncoder: form encoding as Java does it
// (UTF-8, space as '+', letters, digits and . - * _ kept).
using System.Text;

namespace java.net
{
	public static class URLEncoder
	{
		public static string Encode(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_')
					sb.Append(c);
				else if (c == ' ')
					sb.Append('+');
				else
					sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}
