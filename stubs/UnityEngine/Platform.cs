// Stand-in for the Unity engine's platform services: Application, SystemInfo, Debug, WWW/WWWForm (a real HTTP
// POST), and the phone (AndroidJavaClass/AndroidJavaObject, Handheld), which only records what is asked of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";

		// Where the game keeps its files: the GAME_DATA_PATH setting, else a folder in the user's local data.
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "hvz");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		// The level is built at the end of the frame by the builder the host registered under its name.
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
	}

	public static class SystemInfo
	{
		// The GAME_DEVICE_ID setting, else one made from the machine's name.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
				return string.IsNullOrEmpty(id) ? "device-" + Environment.MachineName : id;
			}
		}
	}

	public static class Debug
	{
		static readonly bool verbose = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
		public static void LogError(object message) { if (verbose) Console.Error.WriteLine("error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Handheld
	{
		public static int VibrateCount;
		public static void Vibrate() { VibrateCount++; }
	}

	// The phone's Java side: every call is recorded in Calls and does nothing else, except SetPhoneNumber, which
	// answers at once as the Java side does through UnitySendMessage: the phone's number (the GAME_PHONE_NUMBER
	// setting; none when unset) goes to MainRoot's SetUserNumber.
	public class AndroidJavaObject
	{
		public static readonly List<string> Calls = new List<string>();
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Calls.Add(methodName);
			string number = Environment.GetEnvironmentVariable("GAME_PHONE_NUMBER");
			if (methodName != "SetPhoneNumber" || string.IsNullOrEmpty(number)) return;
			GameObject root = GameObject.Find("MainRoot");
			if (root != null) root.SendMessage("SetUserNumber", number, SendMessageOptions.DontRequireReceiver);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
	}

	// A real HTTP request. The GAME_URL_MAP setting ("host=127.0.0.1:port,...") sends a URL's host to this machine.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;
		public string url;

		public WWW(string url, WWWForm form)
		{
			this.url = MapUrl(url);
			request = Send(this.url, form);
		}

		async Task<string> Send(string target, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await client.GetAsync(target)
					: await client.PostAsync(target, new FormUrlEncodedContent(form.fields));
				return await r.Content.ReadAsStringAsync();
			}
			catch (Exception) { return ""; }
		}

		public static string MapUrl(string url)
		{
			string map = Environment.GetEnvironmentVariable("GAME_URL_MAP");
			if (string.IsNullOrEmpty(map)) return url;
			Uri u = new Uri(url);
			foreach (string pair in map.Split(','))
			{
				string[] kv = pair.Split('=');
				if (kv.Length == 2 && kv[0].Trim() == u.Host) return "http://" + kv[1].Trim() + u.PathAndQuery;
			}
			return url;
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompleted ? request.Result : ""; } }
	}
}
