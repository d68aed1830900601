// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient, run in the background;
// a coroutine that yields the WWW resumes once it is done.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	}

	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		byte[] body = new byte[0];
		public string url { get; }
		public string error { get; private set; }
		public bool isDone => task.IsCompleted;
		public override bool keepWaiting => !isDone;
		public byte[] bytes => body;
		public string text => Encoding.UTF8.GetString(body);
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) req.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (var h in headers)
					if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
						req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			task = Send(req);
		}
		async Task Send(HttpRequestMessage req)
		{
			try
			{
				using HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false);
				body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				// Only the response headers are copied, with upper-cased keys; Unity's WWW also
				// puts the status line under a STATUS key.
				foreach (var h in res.Headers.Concat(res.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (System.Exception e) { error = e.Message; }
		}

		public static string EscapeURL(string s) => System.Uri.EscapeDataString(s ?? "").Replace("%20", "+");
	}
}
