// Replacement of the maker's framework storage and HTTP (kairo.unity.io). Records and named files are kept
// as files in the data folder (UnityEngine.Application.persistentDataPath); HTTP is real, with HttpClient.
using System.IO;

namespace kairo.unity.io
{
	/// <summary> Numbered records of a store, one file each: record_{store}_{no}.dat. </summary>
	public class RecordStore
	{
		private readonly int id_;
		private RecordStore(int id) { id_ = id; }

		private static string FilePath(int id, int recordNo)
		{
			return Path.Combine(UnityEngine.Application.persistentDataPath, "record_" + id + "_" + recordNo + ".dat");
		}
		public static RecordStore OpenRecordStore(int id) { return new RecordStore(id); }
		/// <summary> The record's bytes, or null when it was never written. </summary>
		public static byte[] ReadRecord(int id, int recordNo)
		{
			string f = FilePath(id, recordNo);
			return File.Exists(f) ? File.ReadAllBytes(f) : null;
		}
		public void WriteRecord(int recordNo, byte[] data) { File.WriteAllBytes(FilePath(id_, recordNo), data); }
		public void CloseRecordStore() { }
	}

	/// <summary> Named files under storage/ in the data folder. </summary>
	public class Storage
	{
		public const int INTERNAL_LOCAL = 0;
		private Storage() { }

		private static string FilePath(string key)
		{
			return Path.Combine(UnityEngine.Application.persistentDataPath, "storage", key);
		}
		public static Storage Open(int place, bool flag, string key) { return new Storage(); }
		public bool Exists(string key) { return File.Exists(FilePath(key)); }
		public void Close() { }
		/// <summary> The file's bytes, or null when there is none. </summary>
		public static byte[] Read(int place, bool flag, string key)
		{
			string f = FilePath(key);
			return File.Exists(f) ? File.ReadAllBytes(f) : null;
		}
		public static void Write(int place, bool flag, string key, byte[] data)
		{
			string f = FilePath(key);
			Directory.CreateDirectory(Path.GetDirectoryName(f));
			File.WriteAllBytes(f, data);
		}
	}

	public static class Http
	{
		private static readonly System.Net.Http.HttpClient client_ = new System.Net.Http.HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };

		/// <summary>
		/// GAME_SERVER_URL (e.g. http://127.0.0.1:8765/) replaces scheme, host and port of the URL, so requests
		/// reach the server stand-in on this machine; without it the URL is used as it is.
		/// </summary>
		internal static string ServerUrl(string url)
		{
			string server = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server)) return url;
			System.Uri u = new System.Uri(url);
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		/// <summary> GET, or POST of the bytes when post is given; a failing request or status throws. </summary>
		public static byte[] Connect(string url, byte[] post, bool flag)
		{
			return Send(url, post == null ? null : new System.Net.Http.ByteArrayContent(post));
		}

		internal static byte[] Send(string url, System.Net.Http.HttpContent content)
		{
			url = ServerUrl(url);
			System.Net.Http.HttpResponseMessage res = content == null
				? client_.GetAsync(url).GetAwaiter().GetResult()
				: client_.PostAsync(url, content).GetAwaiter().GetResult();
			res.EnsureSuccessStatusCode();
			return res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
		}
	}
}
