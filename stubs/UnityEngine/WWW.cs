// Stand-in for the Unity engine's WWW and WWWForm: real HTTP requests (HttpClient). A request runs
// in the background; its result is taken in at a frame boundary (a coroutine that yields the WWW
// resumes on the next frame, waiting for the answer there), so runs repeat.
// Written from the game's callers, not from Unity's source; only the members the scripts use.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public sealed class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public sealed class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		readonly Task<string[]> request;
		bool done;
		string ownText, ownError;
		Texture2D ownTexture;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form) {
			request = Send(url, form);
		}

		// { text, error }; an unreachable host gives an error text, as on a phone offline.
		static async Task<string[]> Send(string url, WWWForm form) {
			try {
				HttpResponseMessage response = form == null
					? await client.GetAsync(url).ConfigureAwait(false)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
				byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
				return new string[] { Encoding.UTF8.GetString(body), error };
			}
			catch(Exception e) {
				Exception inner = e;
				while(inner.InnerException != null)
					inner = inner.InnerException;
				return new string[] { "", inner.Message };
			}
		}

		// Called by the coroutine scheduler at a frame boundary: waits for the answer and takes it in.
		internal bool Complete() {
			if(!done) {
				string[] result = request.GetAwaiter().GetResult();
				ownText = result[0];
				ownError = result[1];
				if(ownError == null && ownText.Length > 0)
					ownTexture = new Texture2D("www");
				done = true;
			}
			return true;
		}

		public string error { get { return ownError; } }
		public string text { get { return ownText; } }
		public Texture2D texture { get { return ownTexture; } }
	}
}
