/*
 * Stand-in for the engine's WWW and WWWForm: real HTTP (GET, or a url-encoded POST with a form),
 * started in the constructor and polled through isDone. Whatever host the code names, the request
 * goes to the server stand-in on this machine that EngineLoop.ServerUrl names, keeping the path
 * and query; with no ServerUrl the request fails at once and nothing leaves the machine.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient();
		static readonly List<Task> s_InFlight = new List<Task>();

		volatile bool m_Done;
		string m_Text = "";
		string m_Error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			string target = Redirect(url);
			if (target == null)
			{
				m_Error = "no server configured";
				m_Done = true;
				return;
			}
			Task task = Task.Run(() => Fetch(target, form));
			lock (s_InFlight) s_InFlight.Add(task);
		}

		/// <summary>
		/// Waits (up to the timeout) for the replies to the requests made so far: the player loop calls
		/// it before each frame, so a reply from the server on this machine arrives by the next frame
		/// however fast the frames run.
		/// </summary>
		internal static void AwaitInFlight(int millisecondsTimeout)
		{
			Task[] pending;
			lock (s_InFlight)
			{
				s_InFlight.RemoveAll(t => t.IsCompleted);
				pending = s_InFlight.ToArray();
			}
			if (pending.Length > 0) Task.WaitAll(pending, millisecondsTimeout);
		}

		/// <summary>Nothing to release here: the request runs to its end on its own.</summary>
		public void Dispose() { }

		public bool isDone { get { return m_Done; } }

		/// <summary>The reply body ("" until done).</summary>
		public string text { get { return m_Done ? m_Text : ""; } }

		/// <summary>Null on success, else why the request failed.</summary>
		public string error { get { return m_Done ? m_Error : null; } }

		/// <summary>The url on the server stand-in: ServerUrl plus the url's path and query; null when no server is set.</summary>
		static string Redirect(string url)
		{
			string server = EngineLoop.ServerUrl;
			if (string.IsNullOrEmpty(server)) return null;
			string rest = url ?? "";
			int scheme = rest.IndexOf("://", StringComparison.Ordinal);
			if (scheme >= 0)
			{
				int slash = rest.IndexOf('/', scheme + 3);
				rest = slash < 0 ? "/" : rest.Substring(slash);
			}
			if (!rest.StartsWith("/")) rest = "/" + rest;
			return server.TrimEnd('/') + rest;
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage reply = form == null
					? await s_Client.GetAsync(url)
					: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
				m_Text = await reply.Content.ReadAsStringAsync();
				if (!reply.IsSuccessStatusCode)
					m_Error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_Done = true;
		}
	}
}
