// Stand-in for the game's server and its sign-in service: it does not rebuild them. An HttpListener on
// 127.0.0.1 answers the URLs the game builds, from the files in serverdata/ (news list and banner images)
// and its own state (device keys linked to usr_obj_ids, kept while it runs). IDs are encrypted with AES under
// a key the server makes when it starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace server
{
	public class StandInServer
	{
		private readonly HttpListener listener_ = new HttpListener();
		private readonly string dataDir_;
		private readonly byte[] key_ = RandomNumberGenerator.GetBytes(32);
		private readonly Dictionary<string, string> links_ = new Dictionary<string, string>();
		private int nextUser_ = 1000;

		public StandInServer(int port, string dataDir)
		{
			dataDir_ = dataDir;
			listener_.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
			StandInServer s = new StandInServer(port, Path.Combine(AppContext.BaseDirectory, "serverdata"));
			s.Start();
			Console.WriteLine("server stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C stops it)");
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}

		public void Start()
		{
			listener_.Start();
			listener_.BeginGetContext(OnRequest, null);
		}

		public void Stop()
		{
			listener_.Close();
		}

		private void OnRequest(IAsyncResult ar)
		{
			HttpListenerContext ctx;
			try { ctx = listener_.EndGetContext(ar); } catch (Exception) { return; }
			listener_.BeginGetContext(OnRequest, null);
			int status = 200;
			byte[] body;
			try
			{
				body = Answer(ctx.Request, ref status);
			}
			catch (Exception e)
			{
				status = 500;
				body = Encoding.UTF8.GetBytes(e.Message);
			}
			ctx.Response.StatusCode = status;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		private byte[] Answer(HttpListenerRequest req, ref int status)
		{
			string path = req.Url.AbsolutePath;
			Dictionary<string, string> form = ReadForm(req);
			lock (links_)
			{
				if (path.EndsWith("/com/cgi/getNews.php"))
				{
					return File.ReadAllBytes(Path.Combine(dataDir_, "news.txt"));
				}
				if (path.EndsWith("/com/gm900/news/res/getImgData.php"))
				{
					string file = Path.Combine(dataDir_, "news", Path.GetFileName(req.QueryString["img"] ?? ""));
					if (File.Exists(file)) return File.ReadAllBytes(file);
					status = 404;
					return new byte[0];
				}
				if (path.EndsWith("/getEncKeyOpenSSL.php"))
				{
					string value = form.GetValueOrDefault("p0", "");
					return Encoding.UTF8.GetBytes(value.Length == 0 ? "" : Encrypt(value));
				}
				if (path.EndsWith("/getUsrObjId.php"))
				{
					return Encoding.UTF8.GetBytes(links_.GetValueOrDefault(form.GetValueOrDefault("p0", ""), ""));
				}
				if (path.EndsWith("/html/login.html"))
				{
					// What a person logging in does: the device key gets an account.
					string key = req.QueryString["keyword2"] ?? "";
					if (key.Length > 0 && !links_.ContainsKey(key)) links_[key] = "U" + (nextUser_++);
					return Page("Logged in", "Account " + links_.GetValueOrDefault(key, "(no key)") + " is linked to this device.");
				}
				if (path.EndsWith("/mypage.php"))
				{
					return Page("My page", "Account " + Decrypt(req.QueryString["keyword"] ?? ""));
				}
			}
			status = 404;
			return new byte[0];
		}

		private static Dictionary<string, string> ReadForm(HttpListenerRequest req)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			if (!req.HasEntityBody) return form;
			string text = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=', 2);
				form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
			}
			return form;
		}

		private static byte[] Page(string title, string text)
		{
			return Encoding.UTF8.GetBytes("<html><head><title>" + title + "</title></head><body>" + WebUtility.HtmlEncode(text) + "</body></html>");
		}

		/// <summary> AES-CBC under the server's key, the IV first, as base64. </summary>
		private string Encrypt(string value)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key_;
				byte[] iv = aes.IV;
				byte[] enc = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), iv);
				byte[] all = new byte[iv.Length + enc.Length];
				iv.CopyTo(all, 0);
				enc.CopyTo(all, iv.Length);
				return Convert.ToBase64String(all);
			}
		}

		private string Decrypt(string text)
		{
			byte[] all = Convert.FromBase64String(text);
			using (Aes aes = Aes.Create())
			{
				aes.Key = key_;
				return Encoding.UTF8.GetString(aes.DecryptCbc(all.AsSpan(16).ToArray(), all.AsSpan(0, 16).ToArray()));
			}
		}
	}
}
