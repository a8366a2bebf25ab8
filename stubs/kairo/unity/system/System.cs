// Replacement of the maker's framework application services (kairo.unity.system). Server calls are real
// HTTP through kairo.unity.io.Http. KairoService (the device's friend id) and Language (the device's
// language) are plain stand-ins for the device.
using System.Collections;
using System.Collections.Generic;

namespace kairo.unity.system
{
	public class IApplication
	{
		public delegate object UIMethod();

		private static readonly IApplication app_ = new IApplication();
		private static string ret_ = string.Empty;

		public static IApplication GetCurrentApp() { return app_; }

		/// <summary> The reply of the last DoProcOnSrv, "" when it failed. </summary>
		public static string GetRetOfSrvProc() { return ret_; }

		/// <summary> Posts the parameters as form fields p0, p1, ... and keeps the reply text for GetRetOfSrvProc. </summary>
		public IEnumerator DoProcOnSrv(string url, string[] prm)
		{
			List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
			for (int i = 0; i < prm.Length; i++) fields.Add(new KeyValuePair<string, string>("p" + i, prm[i] ?? string.Empty));
			try
			{
				ret_ = System.Text.Encoding.UTF8.GetString(kairo.unity.io.Http.Send(url, new System.Net.Http.FormUrlEncodedContent(fields)));
			}
			catch (System.Exception e)
			{
				kairo.unity.util.Log.Info("DoProcOnSrv " + url + ": " + e.Message);
				ret_ = string.Empty;
			}
			yield break;
		}

		public object RunOnUiThread(UIMethod method, bool wait) { return method(); }
	}

	public static class KairoBase
	{
		public static byte[] Connect(string url, byte[] post) { return kairo.unity.io.Http.Connect(url, post, false); }
	}

	/// <summary> Stand-in for the device service: a friend id made once and kept in PlayerPrefs. </summary>
	public class KairoService
	{
		private static readonly KairoService instance_ = new KairoService();
		public static KairoService GetInstance() { return instance_; }
		public string GetFriendId()
		{
			string id = UnityEngine.PlayerPrefs.GetString("FRIEND_ID", null);
			if (id == null)
			{
				id = System.Guid.NewGuid().ToString("N").Substring(0, 10);
				UnityEngine.PlayerPrefs.SetString("FRIEND_ID", id);
			}
			return id;
		}
	}

	/// <summary> Stand-in for the device's language setting. </summary>
	public static class Language
	{
		public static string GetLanguageCode()
		{
			string name = System.Globalization.CultureInfo.CurrentUICulture.Name;
			return string.IsNullOrEmpty(name) ? "en-US" : name;
		}
	}
}
