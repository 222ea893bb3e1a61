// A stand-in for the game's online score server: a small HTTP server on 127.0.0.1 that keeps the scores
// in memory. GET /addscore.php?name=&score=&hash= keeps a score whose hash is the MD5 of name + score +
// secret key; GET /display.php answers "true01" then the ten best "name score" lines, best first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

public class ScoreServer
{
	readonly HttpListener listener = new HttpListener();
	readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();
	readonly string secretKey;

	public ScoreServer (int port, string secretKey)
	{
		this.secretKey = secretKey;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public static void Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		new ScoreServer(port, args.Length > 1 ? args[1] : "SECRET_KEY_PLACEHOLDER");
		Console.WriteLine("score server on http://127.0.0.1:" + port + "/ ; Ctrl+C stops it");
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}

	public void Stop () { listener.Close(); }

	async Task Serve ()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string answer = Answer(context.Request);
			context.Response.StatusCode = answer == null ? 404 : 200;
			byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	string Answer (HttpListenerRequest request)
	{
		string name = request.QueryString["name"] ?? "", score = request.QueryString["score"] ?? "";
		int points;
		lock (scores)
			switch (request.Url.AbsolutePath)
			{
				case "/addscore.php":
					if (!int.TryParse(score, out points)) return "error: score";
					string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(name + score + secretKey))).ToLowerInvariant();
					if (request.QueryString["hash"] != hash) return "error: hash";
					scores.Add(new KeyValuePair<string, int>(name, points));
					return "true01";
				case "/display.php":
					return "true01" + string.Join("\n", scores.OrderByDescending(s => s.Value).Take(10).Select(s => s.Key + " " + s.Value));
				default:
					return null;
			}
	}
}
