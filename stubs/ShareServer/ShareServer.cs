// Stand-in for the game's online server (share.cgi, kuji.cgi, yandere2.php): plain HTTP on 127.0.0.1, answering GETs in
// origin or proxy form ("GET http://share-server.example/share.cgi?... HTTP/1.1") with what the game parses, kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ShareServer
{
	readonly TcpListener listener;
	readonly List<string[]> chats = new List<string[]>(); // time, uniqueStr, room, name, text (the chatOut record fields)
	readonly Dictionary<string, string> positions = new Dictionary<string, string>(); // room TAB "name:uniqueStr" -> "name:uniqueStr<>x,y,z,..."
	readonly List<string[]> cmds = new List<string[]>(); // id, sender, text, target
	int cmdNo;
	public int KujiNumber = new Random().Next(10000);

	public static ShareServer Start(int port) => new ShareServer(port);
	ShareServer(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(() => { try { while (true) { TcpClient c = listener.AcceptTcpClient(); ThreadPool.QueueUserWorkItem(_ => Serve(c)); } } catch (SocketException) { } }) { IsBackground = true }.Start();
	}
	public void Stop() => listener.Stop();

	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Console.WriteLine("ShareServer on http://127.0.0.1:" + args[0] + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	void Serve(TcpClient c)
	{
		using (c)
		using (NetworkStream s = c.GetStream()) {
			StreamReader r = new StreamReader(s, Encoding.UTF8);
			string[] line = (r.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(r.ReadLine())) { }
			string answer = null;
			if (line.Length > 1)
				lock (this) answer = Answer(line[1]);
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "Not Found");
			byte[] head = Encoding.ASCII.GetBytes((answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
				"\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			s.Write(head, 0, head.Length);
			s.Write(body, 0, body.Length);
		}
	}

	string Answer(string target)
	{
		if (target.StartsWith("http://")) target = target.IndexOf('/', 7) < 0 ? "/" : target.Substring(target.IndexOf('/', 7));
		int qi = target.IndexOf('?');
		string path = qi < 0 ? target : target.Substring(0, qi);
		Dictionary<string, string> q = new Dictionary<string, string>();
		if (qi >= 0)
			foreach (string kv in target.Substring(qi + 1).Split('&')) {
				int e = kv.IndexOf('=');
				if (e > 0) q[kv.Substring(0, e)] = WebUtility.UrlDecode(kv.Substring(e + 1));
			}
		string act = Get(q, "act"), val = Get(q, "val"), no = Get(q, "no");
		string[] v = val.Split(new[] { "<>" }, 3, StringSplitOptions.None);
		long now = (long)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds; // the game's own clock formula
		switch (path.Substring(path.LastIndexOf('/') + 1) + " " + act) {
		case "share.cgi add": // val = name<>uniqueStr:text
			string[] t = (v.Length > 1 ? v[1] : "").Split(new[] { ':' }, 2);
			chats.Add(new[] { now.ToString(), t[0], no, v[0], t.Length > 1 ? t[1] : "" });
			return "";
		case "share.cgi pos": // val = name:uniqueStr<>pos; answers the other players in the room, one "name:uniqueStr<>pos" a line
			positions[no + "\t" + v[0]] = val;
			List<string> others = new List<string>();
			foreach (KeyValuePair<string, string> p in positions)
				if (p.Key.StartsWith(no + "\t") && p.Key != no + "\t" + v[0]) others.Add(p.Value);
			return string.Join("\n", others);
		case "share.cgi set": // val = sender<>target<>text
			if (v.Length == 3) cmds.Add(new[] { (++cmdNo).ToString(), v[0], v[2], v[1] });
			return "";
		case "share.cgi chk": // val = target; records "id^sender^text" (text's own ^ give the further fields), TAB between
			List<string> recs = new List<string>();
			foreach (string[] m in cmds)
				if (m[3] == val) recs.Add(m[0] + "^" + m[1] + "^" + m[2]);
			return string.Join("\t", recs);
		case "share.cgi unset":
			cmds.RemoveAll(m => m[3] == val);
			return "";
		case "share.cgi chat": // the room's lines as the chat window shows them
			StringBuilder sb = new StringBuilder();
			foreach (string[] m in chats)
				if (m[2] == no) sb.Append(m[3] + ":" + m[4] + "\n");
			return sb.ToString();
		case "kuji.cgi kuji3":
			return KujiNumber.ToString();
		case "kuji.cgi kuji": // "upper": the number is above the pick
			int pick;
			if (!int.TryParse(val, out pick)) return "";
			return KujiNumber > pick ? "upper" : KujiNumber < pick ? "lower" : "好\0\0\0";
		case "yandere2.php chatOut": // records "time^uniqueStr^room^name^text" of the room since timer, TAB between
			long since;
			long.TryParse(Get(q, "timer"), out since);
			List<string> outs = new List<string>();
			foreach (string[] m in chats)
				if (m[2] == Get(q, "roomNo") && long.Parse(m[0]) >= since) outs.Add(string.Join("^", m));
			return string.Join("\t", outs);
		}
		return null;
	}

	static string Get(Dictionary<string, string> q, string k) => q.TryGetValue(k, out string s) ? s : "";
}
