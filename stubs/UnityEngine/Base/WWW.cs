// Stand-in for the Unity engine (headless, no rendering): WWW, a real HTTP GET through HttpClient (which honours http_proxy/HTTP_PROXY).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;
		byte[] data = new byte[0];
		public WWW(string url)
		{
			request = client.GetAsync(url).ContinueWith(t =>
			{
				try
				{
					var r = t.Result;
					data = r.Content.ReadAsByteArrayAsync().Result;
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.GetBaseException().Message; }
			});
		}
		// A coroutine yielding a WWW waits until this is true. Frames here take no wall time, so a check that finds the
		// request running waits up to one frame's time (20 ms) for it: game-time timeouts then last as long as in the engine.
		public bool isDone => request.Wait((int)(EngineHost.FrameTime * 1000));
		public string error { get; private set; }
		public string text => Encoding.UTF8.GetString(data);
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}
}
