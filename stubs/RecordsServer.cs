// The game's records server (GlobalData.records_url: new_record.php, rankings.php), listening on 127.0.0.1 and keeping the records it is sent in memory
// (a record whose check is not the MD5 of name, id, points and the shared secret_key is refused);
// it also stands in for the cross-promotion server (GlobalData.promo_url: banner_server.php, one banner with a blank image)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class RecordsServer
{
	private class Record
	{
		public string id, name, level, team, temp, comp;
		public int points;
	}

	private static HttpListener listener;
	private static List<Record> records = new List<Record>();
	private static int lastId;
	public static string secret_key;
	// a blank 4x1 PNG, drawn at the banner's size
	private static readonly byte[] BlankPng = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 4, 0, 0, 0, 1, 8, 6, 0, 0, 0, 249, 60, 15, 205, 0, 0, 0, 11, 73, 68, 65, 84, 120, 218, 99, 96, 64, 3, 0, 0, 17, 0, 1, 125, 130, 113, 168, 0, 0, 0, 0, 73, 69, 78, 68, 174, 66, 96, 130 };

	public static string Start()
	{
		return Start(0);
	}

	public static string Start(int port)
	{
		Stop();
		if (port == 0) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		string url = "http://127.0.0.1:" + port + "/";
		lock (records) {
			records.Clear();
			lastId = 0;
		}
		listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		HttpListener current = listener;
		Thread thread = new Thread(() => Serve(current));
		thread.IsBackground = true;
		thread.Start();
		return url;
	}

	public static void Stop()
	{
		if (listener != null) {
			listener.Close();
			listener = null;
		}
	}

	private static void Serve(HttpListener current)
	{
		while (current.IsListening) {
			HttpListenerContext context;
			try {
				context = current.GetContext();
			} catch (Exception) {
				return;
			}
			string path = context.Request.Url.AbsolutePath;
			NameValueCollection query = context.Request.QueryString;
			object answer = null;
			byte[] image = null;
			lock (records) {
				if (path.EndsWith("/new_record.php"))
					answer = NewRecord(query);
				else if (path.EndsWith("/rankings.php"))
					answer = Rankings(query["id"]);
				else if (path.EndsWith("/banner_server.php"))
					answer = Banner(query["accion"]);
				else if (path == "/images/banners/banner1.png")
					image = BlankPng;
			}
			HttpListenerResponse response = context.Response;
			if (answer == null && image == null) {
				response.StatusCode = 404;
			} else {
				byte[] body = image ?? Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
				response.ContentType = image != null ? "image/png" : "application/json; charset=utf-8";
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
			}
			response.Close();
		}
	}

	private static object NewRecord(NameValueCollection q)
	{
		int points;
		if (string.IsNullOrEmpty(q["name"]) || string.IsNullOrEmpty(q["comp"]) || !int.TryParse(q["points"], out points)
		    || q["check"] != Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(q["name"] + q["id"] + q["points"] + secret_key))))
			return new Dictionary<string, string> { { "result", "-1" } };
		Record r = Find(q["id"]);
		if (r == null) {
			lastId++;
			r = new Record { id = lastId.ToString() };
			records.Add(r);
		}
		r.name = q["name"];
		r.level = q["level"] ?? "0";
		r.team = q["team"] ?? "";
		r.temp = q["temp"] ?? "";
		r.comp = q["comp"];
		r.points = points;
		return new Dictionary<string, string> { { "result", r.id } };
	}

	private static object Rankings(string id)
	{
		Record me = Find(id);
		List<Record> table = records.FindAll(r => me == null || r.comp == me.comp);
		table.Sort((a, b) => b.points.CompareTo(a.points));
		List<Dictionary<string, string>> lista = new List<Dictionary<string, string>>();
		for (int i = 0; i < table.Count && i < 100; i++) {
			Record r = table[i];
			lista.Add(new Dictionary<string, string> { { "name", r.name }, { "level", r.level }, { "comp", r.comp }, { "team", r.team }, { "temp", r.temp }, { "points", r.points.ToString() } });
		}
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["id"] = me == null ? "" : me.id;
		answer["posicion"] = me == null ? "" : (table.IndexOf(me) + 1).ToString();
		answer["name"] = me == null ? "" : me.name;
		answer["level"] = me == null ? "" : me.level;
		answer["competition"] = me == null ? "" : me.comp;
		answer["team"] = me == null ? "" : me.team;
		answer["seasons"] = me == null ? "" : me.temp;
		answer["points"] = me == null ? "" : me.points.ToString();
		answer["lista"] = lista;
		return answer;
	}

	private static object Banner(string accion)
	{
		if (accion == "impresion")
			return new Dictionary<string, string> { { "codigo", "1" }, { "id_banner", "1" }, { "titulo", "More football" }, { "descripcion", "Try our other football games." } };
		return new Dictionary<string, string> { { "codigo", accion == "click" ? "1" : "0" } };
	}

	private static Record Find(string id)
	{
		if (string.IsNullOrEmpty(id))
			return null;
		return records.Find(r => r.id == id);
	}
}
