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
		const int MaxScoreRows = 30;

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
					// A request it cannot read, or a client gone: no answer, keep serving.
					context.Response.Abort();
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
			form.TryGetValue("ID", out string id);
			lock (m_Lock)
			{
				switch (theContext.Request.Url.AbsolutePath)
				{
					case "/newscore.php": reply = NewScore(id, form["PlayerName"], int.Parse(form["PlayerScore"]), form["PlayerOrBAT"] == "1"); break;
					case "/requestscores.php": reply = RequestScores(id); break;
					case "/Arena/newArenaWiner.php": reply = NewArenaWiner(id, form["PlayerName"], int.Parse(form["PowerValue"]), int.Parse(form["ArenaIndex"])); break;
					case "/Arena/requestArenaList.php": reply = RequestArenaList(id); break;
					default: reply = "not found"; status = 404; break;
				}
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
		/// Keeps each ID's best score.
		/// </summary>
		string NewScore(string theId, string theName, int theValue, bool theIsBAT)
		{
			if (!m_Scores.TryGetValue(theId, out Score score))
			{
				score = new Score { Value = theValue };
				m_Scores[theId] = score;
			}
			score.Value = Math.Max(score.Value, theValue);
			score.Name = theName;
			score.IsBAT = theIsBAT;
			return "ok";
		}

		/// <summary>
		/// Row 0 is the row count ("0" alone when there are no scores), then the top rows,
		/// highest first: Index_COL_ID_COL_PlayerName_COL_PlayerScore_COL_Rank_COL_Group_COL_Flag,
		/// where Flag is 0 only on the asking ID's row.
		/// </summary>
		string RequestScores(string theAsker)
		{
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
				int flag = top[i].Key == theAsker ? 0 : 1;
				rows.Add(string.Join("_COL_", i, top[i].Key, top[i].Value.Name, top[i].Value.Value, rank, group, flag));
			}
			return string.Join("_ROW_", rows);
		}

		/// <summary>
		/// The player takes that place, leaving any place it held before.
		/// </summary>
		string NewArenaWiner(string theId, string theName, int thePower, int theIndex)
		{
			foreach (int held in m_Arena.Where(theEntry => theEntry.Value.Id == theId).Select(theEntry => theEntry.Key).ToList())
			{
				m_Arena.Remove(held);
			}
			m_Arena[theIndex] = new Place { Id = theId, Name = theName, Power = thePower };
			return "ok";
		}

		/// <summary>
		/// One Id_COL_Index_COL_PlayerName_COL_PowerValue row per held place, by place, and
		/// last the asker's own row (Index 100 when it holds no place).
		/// </summary>
		string RequestArenaList(string theAsker)
		{
			List<string> rows = new List<string>();
			string own = null;
			foreach (KeyValuePair<int, Place> entry in m_Arena)
			{
				string row = string.Join("_COL_", entry.Value.Id, entry.Key, entry.Value.Name, entry.Value.Power);
				rows.Add(row);
				if (entry.Value.Id == theAsker) own = row;
			}
			if (own == null)
			{
				string name = m_Scores.TryGetValue(theAsker, out Score score) ? score.Name : "You";
				own = string.Join("_COL_", theAsker, OutOfBoardIndex, name, 0);
			}
			rows.Add(own);
			return string.Join("_ROW_", rows);
		}
	}
}
