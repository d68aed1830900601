// Stand-in for the game's online score server, the one RPServer and NorsaRio.Sytenix post their forms to.
// Answers every "api" Sytenix sends from memory, on loopback only, at http://127.0.0.1:PORT/ (any path);
// PORT is the first argument, else SCORE_SERVER_PORT, else 8787. One line per request goes to stdout.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

class User { public string uid, name = "", avatar = ""; public int platform; }
class Post { public string board; public User user; public int score; public DateTime day; }

static class ScoreServer
{
	static readonly Dictionary<string, User> users = new Dictionary<string, User>();
	static readonly Dictionary<string, User> sessions = new Dictionary<string, User>();
	static readonly List<Post> posts = new List<Post>();

	static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SCORE_SERVER_PORT") ?? "8787";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("ScoreServer listening on http://127.0.0.1:" + port + "/api/");
		while (true) {
			HttpListenerContext c = listener.GetContext();
			string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
			object answer = Answer(HttpUtility.ParseQueryString(body), c.Request.Url.GetLeftPart(UriPartial.Path));
			byte[] json = JsonSerializer.SerializeToUtf8Bytes(answer);
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(json);
			c.Response.Close();
		}
	}

	static object Answer(NameValueCollection f, string url)
	{
		string api = f["api"];
		if (api == "Auth" || api == "AuthAndUpdateInfo") {
			string uid = f["uid"] ?? "";
			if (!users.TryGetValue(uid, out User u))
				users[uid] = u = new User { uid = uid };
			u.platform = Int(f["platform"]);
			if (api == "AuthAndUpdateInfo") {
				u.name = f["name"] ?? "";
				u.avatar = f["avatar"] ?? "";
			}
			string key = Guid.NewGuid().ToString("N");
			sessions[key] = u;
			Console.WriteLine(api + " uid=" + uid + " name=" + u.name + " platform=" + u.platform + " iid=" + f["iid"]);
			return new { success = true, authUrl = url, authKey = key };
		}
		if (!sessions.TryGetValue(f["key"] ?? "", out User user)) {
			Console.WriteLine(api + " refused: not authenticated");
			return new { success = false, error = "Not authenticated." };
		}
		string board = f["_s"];
		switch (api) {
		case "UpdateUserInfo":
			user.name = f["name"] ?? "";
			user.avatar = f["avatar"] ?? "";
			Console.WriteLine(api + " uid=" + user.uid + " name=" + user.name);
			return new { success = true };
		case "PostScore":
			board = f["scoreboardID"];
			int score = Int(f["score"]);
			bool isNewHighscore = !posts.Any(p => p.board == board && p.user == user && p.score >= score);
			posts.Add(new Post { board = board, user = user, score = score, day = DateTime.Today });
			Console.WriteLine(api + " uid=" + user.uid + " board=" + board + " score=" + score + " new=" + isNewHighscore);
			return new { success = true, isNewHighscore };
		case "GetScores":
			int time = Int(f["_t"]), platform = Int(f["_p"]);
			DateTime.TryParse(f["_d"], out DateTime day);
			List<Post> best = Best(board, p => (time == 0 || p.day == day) && (platform == 0 || (p.user.platform & platform) != 0));
			Console.WriteLine(api + " uid=" + user.uid + " board=" + board + " time=" + time + " count=" + best.Count);
			return new { success = true, scores = best.Select((p, i) => Score(i + 1, p.user, p.score)) };
		case "GetUsersForNextTask":
		case "GetUsersForNextTask2":
			// The player stands at the current score among the others' bests (ahead of equal scores); the
			// target is the entry a score of _ts passes, shown with that score, as the game's offline board does.
			int cs = Int(f["_cs"]), ts = Int(f["_ts"]);
			List<Post> ranks = Best(board, p => p.user != user);
			int me = ranks.Count(p => p.score > cs);
			ranks.Insert(me, new Post { user = user, score = cs });
			int ti = ranks.FindIndex(p => p.score <= ts);
			if (ti < 0)
				ti = ranks.Count - 1;
			object At(int i) => i >= 0 && i < ranks.Count ? Score(i + 1, ranks[i].user, ranks[i].score) : null;
			object currentResult = At(me), targetResult = Score(ti + 1, ranks[ti].user, ts), topResult = At(0);
			Console.WriteLine(api + " uid=" + user.uid + " board=" + board + " current=" + cs + " target=" + ts + " rank=" + (me + 1));
			if (api == "GetUsersForNextTask")
				return new { success = true, currentResult, targetResult, topResult, middleResult = At((ti + me) / 2), afterResult = At(me + 1), afterAfterResult = At(me + 2) };
			return new {
				success = true, currentResult, targetResult, topResult,
				beforePlayerResults = Enumerable.Range(1, 5).Select(i => At(me - i)).Where(r => r != null),
				afterPlayerResults = Enumerable.Range(1, 5).Select(i => At(me + i)).Where(r => r != null)
			};
		}
		Console.WriteLine(api + " uid=" + user.uid + " unknown api");
		return new { success = false, error = "Unknown api." };
	}

	// Each user's best post on the board among those passing the filter, highest first; the earlier post wins a tie.
	static List<Post> Best(string board, Func<Post, bool> filter) =>
		posts.Where(p => p.board == board && filter(p)).GroupBy(p => p.user)
			.Select(g => g.OrderByDescending(p => p.score).First()).OrderByDescending(p => p.score).ThenBy(posts.IndexOf).ToList();

	static object Score(int rank, User u, int score) => new { rank, tag = u.uid, name = u.name, avatar = u.avatar, score };

	static int Int(string s) => int.TryParse(s, out int i) ? i : 0;
}
