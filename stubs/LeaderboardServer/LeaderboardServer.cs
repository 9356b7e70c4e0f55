// Stand-in for the game's online leaderboard server (which cannot be had here): a small in-memory HTTP
// server that answers the four form POSTs FPS_Request sends, in the formats FPS_Request parses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LeaderboardServer
{
	/// <summary>
	/// Serves newscore.php, requestscores.php, Arena/newArenaWiner.php and Arena/requestArenaList.php
	/// on 127.0.0.1 at a free port. Scores and arena places live in memory only; the arena starts with
	/// ten bots at places 0..9.
	/// </summary>
	public class LeaderboardServer : IDisposable
	{
		/// <summary>Index the game reads as "not on the arena board".</summary>
		public const int OutOfBoardIndex = 100;
		/// <summary>Most score rows sent by requestscores.php.</summary>
		public const int MaxScoreRows = 30;

		class Score
		{
			public string Name;
			public int Value;
			public bool IsBAT;
		}

		class Place
		{
			public string Id;
			public string Name;
			public int Power;
		}

		readonly object m_Lock = new object();
		readonly Dictionary<string, Score> m_Scores = new Dictionary<string, Score>();
		readonly SortedDictionary<int, Place> m_Arena = new SortedDictionary<int, Place>();
		HttpListener m_Listener;
		Thread m_Thread;

		/// <summary>Base URL ending with "/", set by Start; null while stopped.</summary>
		public string Url { get; private set; }

		public LeaderboardServer()
		{
			for (int i = 0; i < 10; i++)
			{
				m_Arena[i] = new Place { Id = "BOT_" + i, Name = "Bot " + (i + 1), Power = 1000 - 100 * i };
			}
		}

		/// <summary>
		/// Starts listening at a free port, trying a few ports if one is taken meanwhile.
		/// </summary>
		public void Start()
		{
			if (m_Listener != null) return;
			for (int attempt = 0; ; attempt++)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				string url = "http://127.0.0.1:" + port + "/";
				HttpListener listener = new HttpListener();
				listener.Prefixes.Add(url);
				try
				{
					listener.Start();
				}
				catch (HttpListenerException)
				{
					listener.Close();
					if (attempt >= 4) throw;
					continue;
				}
				m_Listener = listener;
				Url = url;
				break;
			}
			m_Thread = new Thread(Serve) { IsBackground = true, Name = "LeaderboardServer" };
			m_Thread.Start(m_Listener);
		}

		public void Stop()
		{
			HttpListener listener = m_Listener;
			if (listener == null) return;
			m_Listener = null;
			Url = null;
			listener.Close();
			m_Thread.Join(1000);
			m_Thread = null;
		}

		public void Dispose()
		{
			Stop();
		}

		void Serve(object theListener)
		{
			HttpListener listener = (HttpListener)theListener;
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Handle(context);
				}
				catch (Exception)
				{
					// The client went away; keep serving.
				}
			}
		}

		void Handle(HttpListenerContext theContext)
		{
			string body;
			using (StreamReader reader = new StreamReader(theContext.Request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			Dictionary<string, string> form = ParseForm(body);
			int status = 200;
			string reply;
			lock (m_Lock)
			{
				switch (theContext.Request.Url.AbsolutePath)
				{
					case "/newscore.php": reply = NewScore(form); break;
					case "/requestscores.php": reply = RequestScores(form); break;
					case "/Arena/newArenaWiner.php": reply = NewArenaWiner(form); break;
					case "/Arena/requestArenaList.php": reply = RequestArenaList(form); break;
					default: reply = "not found"; status = 404; break;
				}
			}
			if (reply == null)
			{
				status = 400;
				reply = "bad request";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			theContext.Response.StatusCode = status;
			theContext.Response.ContentType = "text/plain; charset=utf-8";
			theContext.Response.ContentLength64 = bytes.Length;
			theContext.Response.OutputStream.Write(bytes, 0, bytes.Length);
			theContext.Response.Close();
		}

		static Dictionary<string, string> ParseForm(string theBody)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in theBody.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return form;
		}

		/// <summary>
		/// Trims theText and blanks out the row and column separators so a reply always splits right.
		/// </summary>
		static string Clean(string theText)
		{
			return (theText ?? "").Replace("_ROW_", " ").Replace("_COL_", " ").Trim();
		}

		static bool TryField(Dictionary<string, string> theForm, string theName, out string theValue)
		{
			theValue = theForm.TryGetValue(theName, out string raw) ? Clean(raw) : "";
			return theValue.Length > 0;
		}

		static bool TryInt(Dictionary<string, string> theForm, string theName, out int theValue)
		{
			theValue = 0;
			return TryField(theForm, theName, out string text) && int.TryParse(text, out theValue);
		}

		/// <summary>Fields ID, PlayerName, PlayerScore, PlayerOrBAT; keeps each ID's best score.</summary>
		string NewScore(Dictionary<string, string> theForm)
		{
			if (!TryField(theForm, "ID", out string id) || !TryInt(theForm, "PlayerScore", out int value)) return null;
			TryField(theForm, "PlayerName", out string name);
			TryField(theForm, "PlayerOrBAT", out string bat);
			if (!m_Scores.TryGetValue(id, out Score score))
			{
				score = new Score { Value = value };
				m_Scores[id] = score;
			}
			score.Value = Math.Max(score.Value, value);
			score.Name = name.Length > 0 ? name : id;
			score.IsBAT = bat == "1";
			return "ok";
		}

		/// <summary>
		/// Field ID. Row 0 is the row count ("0" alone when there are no scores), then the top rows,
		/// highest first: Index_COL_ID_COL_PlayerName_COL_PlayerScore_COL_Rank_COL_Group_COL_Flag,
		/// where Flag is 0 only on the asking ID's row.
		/// </summary>
		string RequestScores(Dictionary<string, string> theForm)
		{
			TryField(theForm, "ID", out string asker);
			List<KeyValuePair<string, Score>> top = m_Scores
				.OrderByDescending(theEntry => theEntry.Value.Value)
				.ThenBy(theEntry => theEntry.Key, StringComparer.Ordinal)
				.Take(MaxScoreRows)
				.ToList();
			List<string> rows = new List<string> { top.Count.ToString() };
			for (int i = 0; i < top.Count; i++)
			{
				int rank = i + 1;
				int group = 1 + (rank - 1) / 10;
				int flag = top[i].Key == asker ? 0 : 1;
				rows.Add(string.Join("_COL_", i, top[i].Key, top[i].Value.Name, top[i].Value.Value, rank, group, flag));
			}
			return string.Join("_ROW_", rows);
		}

		/// <summary>
		/// Fields ID, PlayerName, PowerValue, ArenaIndex; the player takes that place, leaving any
		/// place it held before.
		/// </summary>
		string NewArenaWiner(Dictionary<string, string> theForm)
		{
			if (!TryField(theForm, "ID", out string id) || !TryInt(theForm, "PowerValue", out int power)
				|| !TryInt(theForm, "ArenaIndex", out int index) || index < 0 || index >= OutOfBoardIndex) return null;
			TryField(theForm, "PlayerName", out string name);
			foreach (int held in m_Arena.Where(theEntry => theEntry.Value.Id == id).Select(theEntry => theEntry.Key).ToList())
			{
				m_Arena.Remove(held);
			}
			m_Arena[index] = new Place { Id = id, Name = name.Length > 0 ? name : id, Power = power };
			return "ok";
		}

		/// <summary>
		/// Field ID. One Id_COL_Index_COL_PlayerName_COL_PowerValue row per held place, by place, and
		/// last the asker's own row (Index 100 when it holds no place).
		/// </summary>
		string RequestArenaList(Dictionary<string, string> theForm)
		{
			TryField(theForm, "ID", out string asker);
			List<string> rows = new List<string>();
			string own = null;
			foreach (KeyValuePair<int, Place> entry in m_Arena)
			{
				string row = string.Join("_COL_", entry.Value.Id, entry.Key, entry.Value.Name, entry.Value.Power);
				rows.Add(row);
				if (entry.Value.Id == asker) own = row;
			}
			if (own == null)
			{
				string name = m_Scores.TryGetValue(asker, out Score score) ? score.Name : "You";
				own = string.Join("_COL_", asker.Length > 0 ? asker : "You", OutOfBoardIndex, name, 0);
			}
			rows.Add(own);
			return string.Join("_ROW_", rows);
		}
	}
}
