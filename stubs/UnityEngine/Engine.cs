// Stand-in for the game engine (UnityEngine): only the few members that src and main.Main use.
// It does not rebuild the engine. Coroutines run as the engine runs them: started at once up to their
// first yield, then one step a frame (RunFrame), an outer one waiting while it yields a Coroutine that
// has not finished.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
		public bool Finished { get { return stack_.Count == 0; } }

		/// <summary> One step; false once the routine has run to its end. </summary>
		internal bool Step()
		{
			while (stack_.Count > 0)
			{
				IEnumerator top = stack_.Peek();
				if (top.Current is Coroutine wait && !wait.Finished) return true;
				if (!top.MoveNext()) { stack_.Pop(); continue; }
				if (top.Current is IEnumerator nested) { stack_.Push(nested); continue; }
				return true;
			}
			return false;
		}
	}

	public class MonoBehaviour
	{
		private static readonly List<Coroutine> running_ = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.stack_.Push(routine);
			if (c.Step()) running_.Add(c);
			return c;
		}

		/// <summary> The engine's frame tick for coroutines: each running one takes one step. </summary>
		public static void RunFrame()
		{
			foreach (Coroutine c in running_.ToArray())
			{
				if (!c.Step()) running_.Remove(c);
			}
		}

		public static int RunningCount { get { return running_.Count; } }
	}

	public static class Application
	{
		/// <summary> The data folder: GAME_DATA_DIR, or save/ in the working directory. </summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = System.Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "save");
				System.IO.Directory.CreateDirectory(dir);
				return dir;
			}
		}
	}

	/// <summary> String values kept in one file (playerprefs.txt, key TAB value a line) in the data folder. </summary>
	public static class PlayerPrefs
	{
		private static string FilePath { get { return System.IO.Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		private static Dictionary<string, string> values_;
		private static string readFrom_;

		/// <summary> The values, read from the file once per data folder. </summary>
		private static Dictionary<string, string> ReadAll()
		{
			string path = FilePath;
			if (readFrom_ == path) return values_;
			values_ = new Dictionary<string, string>();
			readFrom_ = path;
			if (!System.IO.File.Exists(path)) return values_;
			foreach (string line in System.IO.File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values_[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
			return values_;
		}

		public static string GetString(string key, string defaultValue)
		{
			return ReadAll().TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> d = ReadAll();
			d[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in d) lines.Add(kv.Key + "\t" + kv.Value);
			System.IO.File.WriteAllLines(FilePath, lines);
		}
	}
}
