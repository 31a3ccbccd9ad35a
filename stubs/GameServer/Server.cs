// Stand-in for the game's server (a game's server is not rebuilt): it answers every protocol the
// game's client sends, computing each reply from the request and the account it keeps.
// One endpoint: an HTTP POST whose JSON body holds the request's fields and the header (comm = the
// protocol number, facebookid, userIndex...). The reply is the JSON of that protocol's Result_N,
// "ret" 1 for success. Accounts live in memory and are saved to a JSON file after each change.
// Plain: no anti-cheat, no payments (a cash purchase needs a receipt in the store stand-in's form, see Packages.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>Marks a handler with the protocol numbers it answers.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class P : Attribute
	{
		public int[] Numbers;
		public bool NoAccount;		// answers before an account exists (login, server state)
		public P(params int[] numbers) { Numbers = numbers; }
	}

	/// <summary>One request: its JSON body and the account it names.</summary>
	public class Req
	{
		public int Comm;
		public JObject J;
		public Account A;
		public int I(string k) { var t = J[k]; return t == null || t.Type == JTokenType.Null || t.ToString() == "" ? 0 : (int)Convert.ToDouble(t.ToString(), System.Globalization.CultureInfo.InvariantCulture); }
		public long L(string k) { var t = J[k]; return t == null || t.Type == JTokenType.Null || t.ToString() == "" ? 0 : (long)Convert.ToDouble(t.ToString(), System.Globalization.CultureInfo.InvariantCulture); }
		public string S(string k) { var t = J[k]; return t == null || t.Type == JTokenType.Null ? "" : t.ToString(); }
	}

	public partial class Server
	{
		public State St = new State();
		public Catalog Data;
		string stateFile, lastSaved;
		HttpListener listener;
		Thread thread;
		readonly object gate = new object();
		static readonly Dictionary<int, MethodInfo> handlers = typeof(Server)
			.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => m.GetCustomAttribute<P>() != null)
			.SelectMany(m => m.GetCustomAttribute<P>().Numbers.Select(n => (n, m)))
			.ToDictionary(x => x.n, x => x.m);

		public static long Now => new DateTimeOffset(UtcNow).ToUnixTimeMilliseconds();
		public static IEnumerable<int> Protocols => handlers.Keys.OrderBy(n => n);

		/// <summary>Loads the state file (if any) and the data folder, then listens on 127.0.0.1:port.</summary>
		public void Start(int port, string stateFile, string dataDir = null)
		{
			Load(stateFile, dataDir);
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			thread = new Thread(Loop) { IsBackground = true };
			thread.Start();
		}

		public void Load(string stateFile, string dataDir = null)
		{
			this.stateFile = stateFile;
			Data = new Catalog(dataDir ?? DefaultDataDir());
			if (stateFile != null && File.Exists(stateFile))
				St = JsonConvert.DeserializeObject<State>(File.ReadAllText(stateFile)) ?? new State();
		}

		public void Stop()
		{
			listener?.Stop();
			listener?.Close();
			thread?.Join(2000);
		}

		/// <summary>The game's data folder copied beside the program (Data/ItemData, Data/FishData...).</summary>
		public static string DefaultDataDir()
		{
			foreach (var d in new[] { "Data", "Resources/Data" })
			{
				string p = Path.Combine(AppContext.BaseDirectory, d);
				if (Directory.Exists(Path.Combine(p, "ItemData"))) return p;
			}
			return Path.Combine(AppContext.BaseDirectory, "Data");
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = listener.GetContext(); } catch { return; }
				string reply;
				try
				{
					using (var r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) reply = Handle(r.ReadToEnd());
				}
				catch (Exception e) { reply = "{\"ret\":0,\"error\":" + JsonConvert.ToString(e.Message) + "}"; }
				byte[] b = Encoding.UTF8.GetBytes(reply);
				c.Response.ContentType = "application/json; charset=utf-8";
				c.Response.ContentLength64 = b.Length;
				try { c.Response.OutputStream.Write(b, 0, b.Length); c.Response.Close(); } catch { }
			}
		}

		/// <summary>Answers one request body (the JSON the client POSTs) with the reply body.</summary>
		public string Handle(string body)
		{
			lock (gate)
			{
				var j = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
				var r = new Req { J = j };
				r.Comm = r.I("comm");
				if (!handlers.TryGetValue(r.Comm, out var m))
					return "{\"ret\":0,\"error\":\"unknown protocol\"}";
				r.A = FindAccount(r);
				object result;
				if (r.A == null && !m.GetCustomAttribute<P>().NoAccount) result = 0;
				else
				{
					if (r.A != null) Refill(r.A);
					try { result = m.Invoke(this, new object[] { r }); }
					catch (TargetInvocationException e) { throw e.InnerException; }
				}
				JObject o = result is int n ? new JObject { ["ret"] = n } : JObject.FromObject(result);
				if (o["ret"] == null) o.AddFirst(new JProperty("ret", 1));
				Save();
				return o.ToString(Formatting.None);
			}
		}

		void Save()
		{
			if (stateFile == null) return;
			string s = JsonConvert.SerializeObject(St, Formatting.Indented);
			if (s == lastSaved) return;
			File.WriteAllText(stateFile, s);
			lastSaved = s;
		}

		/// <summary>By the user index of the login reply; before it, by the sign-in id (guest id).</summary>
		Account FindAccount(Req r)
		{
			int idx = r.I("userIndex");
			if (idx > 0) return St.Accounts.FirstOrDefault(a => a.Index == idx);
			string key = LoginKey(r);
			return key == "" ? null : St.Accounts.FirstOrDefault(a => a.Key == key);
		}

		static string LoginKey(Req r)
		{
			string id = r.J["userid"]?.Type == JTokenType.String ? r.S("userid") : "";
			if (id == "" || id == "0" || id == "-1") id = r.S("facebookid");
			return id == "-1" ? "" : id;
		}

		public Account Other(int index) => St.Accounts.FirstOrDefault(a => a.Index == index);

		// Reply helpers.
		static object Ok(object data) => new { ret = 1, data };
	}
}
