// A stand-in for the game's server: the four endpoints aBackendController posts to (bb_2l.php load
// a user's record, bb_2u.php update it, bb_2af.php add friends, bb_2f.php the friends' records),
// over HTTP on 127.0.0.1. Users and friend links are kept in a text file. Fields are read and
// answers written with the game's own calvovo.Tool.Encrypt/Decrypt and keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using calvovo;

namespace Backend
{
	public class Server
	{
		// The code and keys the game is built with (aBackendController).
		const string code = "API_CODE_PLACEHOLDER";
		const string keyId = "KEY_ID_PLACEHOLDER";
		const string keySessionCurrent = "KEY_SESSION_CURRENT_PLACEHOLDER";
		const string keySessionPrev = "KEY_SESSION_PREV_PLACEHOLDER";
		const string keyScore = "KEY_SCORE_PLACEHOLDER";
		const string keyLevel = "KEY_LEVEL_PLACEHOLDER";
		const string keyDate = "KEY_DATE_PLACEHOLDER";
		const string keyStats = "KEY_STATS_PLACEHOLDER";
		const string keyInfo = "KEY_INFO_PLACEHOLDER";

		// A user's record: what the last update that was taken sent.
		class User
		{
			public string name, sessionId, score, level, dateInfo, stats;
		}

		readonly string storeFile;
		readonly Dictionary<string, User> users = new Dictionary<string, User>();
		readonly List<string[]> links = new List<string[]>();
		HttpListener listener;
		Thread thread;

		public int Port { get; private set; }

		public string Url
		{
			get { return "http://127.0.0.1:" + Port + "/"; }
		}

		// Port 0 takes a free one.
		public Server(int port, string storeFile)
		{
			if(port == 0) {
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			this.storeFile = storeFile;
		}

		public void Start()
		{
			Load();
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
			thread.Join();
		}

		void Serve()
		{
			while(true) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				}
				catch(Exception) {
					return; // stopped
				}
				int status = 200;
				string answer;
				try {
					lock(users)
						answer = Answer(context.Request.Url.AbsolutePath.TrimStart('/'), ReadForm(context.Request));
				}
				catch(Exception e) {
					status = 400;
					answer = e.Message;
				}
				if(answer == null) {
					status = 403;
					answer = "refused";
				}
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			foreach(string pair in body.Split('&')) {
				int eq = pair.IndexOf('=');
				if(eq > 0)
					form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return form;
		}

		// The answer to a request; null refuses it (wrong code or unknown endpoint).
		string Answer(string endpoint, Dictionary<string, string> form)
		{
			string c, b, bb;
			form.TryGetValue("b", out b);
			form.TryGetValue("bb", out bb);
			if(!form.TryGetValue("c", out c) || c != code || b == null)
				return null;
			
			switch(endpoint) {
				case "bb_2l.php":
					return Tool.Encrypt(Record(Tool.Decrypt(b, keyId)), keyInfo);
				case "bb_2u.php":
					return Tool.Encrypt(Update(b.Split('=')), keyInfo);
				case "bb_2af.php":
					return AddFriends(Tool.Decrypt(b, keyId), Tool.Decrypt(bb ?? "", keyInfo).Split(',')).ToString();
				case "bb_2f.php":
					return Tool.Encrypt(Friends(Tool.Decrypt(b, keyId)), keyInfo);
			}
			return null;
		}

		// "sessionId;score;level;dateInfo;stats", or "" for a user the server does not know.
		string Record(string id)
		{
			User u;
			if(!users.TryGetValue(id, out u))
				return string.Empty;
			return u.sessionId + ";" + u.score + ";" + u.level + ";" + u.dateInfo + ";" + u.stats;
		}

		// "userName=prevSessionId=sessionId=dateInfo=stats=level=userId=score". Taken only when its
		// previous session is the one held, so a device cannot overwrite a save it has not seen.
		string Update(string[] f)
		{
			if(f.Length != 8)
				throw new ArgumentException("bb_2u.php: 8 fields expected");
			string id = Tool.Decrypt(f[6], keyId);
			User u;
			if(!users.TryGetValue(id, out u) || u.sessionId == Tool.Decrypt(f[1], keySessionPrev)) {
				if(u == null)
					users[id] = u = new User();
				u.name = f[0];
				u.sessionId = Tool.Decrypt(f[2], keySessionCurrent);
				u.dateInfo = Tool.Decrypt(f[3], keyDate);
				u.stats = Tool.Decrypt(f[4], keyStats);
				u.level = Tool.Decrypt(f[5], keyLevel);
				u.score = Tool.Decrypt(f[7], keyScore);
				Save();
			}
			return Record(id);
		}

		// Links the user with each friend both ways; answers how many links are new.
		int AddFriends(string id, string[] friendIds)
		{
			int added = 0;
			foreach(string friendId in friendIds) {
				if(friendId.Length == 0 || friendId == id || IsLinked(id, friendId))
					continue;
				links.Add(new string[] { id, friendId });
				added++;
			}
			if(added > 0)
				Save();
			return added;
		}

		bool IsLinked(string a, string b)
		{
			foreach(string[] link in links)
				if((link[0] == a && link[1] == b) || (link[0] == b && link[1] == a))
					return true;
			return false;
		}

		// "id,name,score,level;..." for the user's friends that have a record.
		string Friends(string id)
		{
			List<string> list = new List<string>();
			foreach(string[] link in links) {
				string friendId = link[0] == id ? link[1] : link[1] == id ? link[0] : null;
				User u;
				if(friendId != null && users.TryGetValue(friendId, out u))
					list.Add(friendId + "," + u.name + "," + u.score + "," + u.level);
			}
			return string.Join(";", list);
		}

		// One line a user "user<TAB>id<TAB>name<TAB>sessionId<TAB>score<TAB>level<TAB>dateInfo<TAB>stats",
		// one a link "friend<TAB>id<TAB>friendId".
		void Load()
		{
			if(!File.Exists(storeFile))
				return;
			foreach(string line in File.ReadAllLines(storeFile)) {
				string[] f = line.Split('\t');
				if(f[0] == "user" && f.Length == 8)
					users[f[1]] = new User { name = f[2], sessionId = f[3], score = f[4], level = f[5], dateInfo = f[6], stats = f[7] };
				else if(f[0] == "friend" && f.Length == 3)
					links.Add(new string[] { f[1], f[2] });
			}
		}

		void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach(KeyValuePair<string, User> p in users)
				sb.Append("user\t" + p.Key + "\t" + p.Value.name + "\t" + p.Value.sessionId + "\t" + p.Value.score + "\t" + p.Value.level + "\t" + p.Value.dateInfo + "\t" + p.Value.stats + "\n");
			foreach(string[] link in links)
				sb.Append("friend\t" + link[0] + "\t" + link[1] + "\n");
			File.WriteAllText(storeFile, sb.ToString());
		}
	}
}
