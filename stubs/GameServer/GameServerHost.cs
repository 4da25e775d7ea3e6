/*
 * Stand-in for the game server: a small HTTP server on 127.0.0.1 answering the scripts that
 * PGHighScoreBinding posts to (reply: "OK" or "FAIL", then one argument a line) and the ones the
 * code names directly (servertime.php, get_stageinfo.php, get_shopinfo.php, friend_request.php,
 * and the dev uploads needexp2db.php, stage_xml2db.php, datatodb.php), from a GameServerStore.
 * RunForever is the start's "--server PORT DATAFOLDER" mode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Serves HTTP on the loopback address, keeping its state in a GameServerStore. Start opens the
/// store and, when given port 0, briefly binds a TcpListener to find a free port; a background
/// thread then runs Serve. Serve reads the query fields and then the form body, whose fields
/// replace query fields of the same name, and passes the script's file name to Handle under m_Lock.
/// Handle replies "OK" or "FAIL" with one argument per line, or null, which gives a 404; the store
/// is saved after each non-null reply, and an exception gives a 500 with its message. Stop closes
/// the listener, which makes GetContext throw and ends the loop.
/// </summary>
public class GameServerHost
{
	const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

	HttpListener m_Listener;
	Thread m_Thread;
	GameServerStore m_Store;
	readonly object m_Lock = new object();

	public int Port { get; private set; }
	public string Url { get { return "http://127.0.0.1:" + Port; } }

	/// <summary>Starts listening on 127.0.0.1:port (0 = a free port) with the store kept in dataFolder.</summary>
	public static GameServerHost Start(int port, string dataFolder)
	{
		GameServerHost host = new GameServerHost();
		host.m_Store = GameServerStore.Open(dataFolder);
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		host.Port = port;
		host.m_Listener = new HttpListener();
		host.m_Listener.Prefixes.Add(host.Url + "/");
		host.m_Listener.Start();
		host.m_Thread = new Thread(host.Serve);
		host.m_Thread.IsBackground = true;
		host.m_Thread.Start();
		return host;
	}

	public void Stop()
	{
		m_Listener.Close();
		m_Thread.Join(2000);
	}

	/// <summary>"--server PORT DATAFOLDER": start, print "LISTENING url", serve until standard input closes.</summary>
	public static int RunForever(string[] args)
	{
		int at = Array.IndexOf(args, "--server");
		int port;
		if (at < 0 || at + 2 >= args.Length || !int.TryParse(args[at + 1], out port))
		{
			Console.Error.WriteLine("usage: --server PORT DATAFOLDER");
			return 2;
		}
		GameServerHost host = Start(port, args[at + 2]);
		Console.Out.WriteLine("LISTENING " + host.Url);
		Console.Out.Flush();
		Console.In.ReadToEnd();
		host.Stop();
		return 0;
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = m_Listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			int status = 200;
			string body;
			try
			{
				Dictionary<string, string> fields = ReadFields(context.Request);
				string script = Path.GetFileName(context.Request.Url.AbsolutePath);
				lock (m_Lock)
				{
					body = Handle(script, fields);
					if (body == null)
					{
						status = 404;
						body = "no such script: " + script;
					}
					else
					{
						m_Store.Save();
					}
				}
			}
			catch (Exception e)
			{
				status = 500;
				body = e.Message;
			}
			try
			{
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = status;
				context.Response.ContentType = "text/plain; charset=utf-8";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
			catch (Exception)
			{
			}
		}
	}

	static Dictionary<string, string> ReadFields(HttpListenerRequest request)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string key in request.QueryString.AllKeys)
		{
			if (key != null) fields[key] = request.QueryString[key];
		}
		string body;
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
		{
			body = reader.ReadToEnd();
		}
		foreach (string pair in body.Split('&'))
		{
			if (pair.Length == 0) continue;
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			fields[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return fields;
	}

	static string Ok(params string[] args)
	{
		return args.Length == 0 ? "OK" : "OK\n" + string.Join("\n", Lines(args));
	}

	static string Fail(string code, string text)
	{
		return "FAIL\n" + code + "\n" + text.Replace("\n", " ");
	}

	static string[] Lines(string[] args)
	{
		string[] lines = new string[args.Length];
		for (int i = 0; i < args.Length; i++)
		{
			lines[i] = (args[i] ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
		}
		return lines;
	}

	static string Field(Dictionary<string, string> fields, string key)
	{
		string value;
		return fields.TryGetValue(key, out value) ? value : string.Empty;
	}

	static int Number(Dictionary<string, string> fields, string key)
	{
		int value;
		int.TryParse(Field(fields, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}

	static string Time(DateTime time)
	{
		return time.ToString(TimeFormat, CultureInfo.InvariantCulture);
	}

	/// <summary>Time since a login as total hours:minutes:seconds, e.g. "27:46:40".</summary>
	static string Interval(DateTime since)
	{
		TimeSpan span = DateTime.Now - since;
		if (span < TimeSpan.Zero) span = TimeSpan.Zero;
		return ((int)span.TotalHours).ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
	}

	/// <summary>The reply body of a script, or null when there is no such script.</summary>
	string Handle(string script, Dictionary<string, string> f)
	{
		GameServerStore s = m_Store;
		GameServerStore.Player me = s.Find(Field(f, "uid"));
		switch (script)
		{
			case "servertime.php":
				return "DATE:" + Time(DateTime.Now);

			case "needexp2db.php":
			case "stage_xml2db.php":
			case "datatodb.php":
				return Upload(script, f);

			case "auto_create_player.php":
			{
				GameServerStore.Player player = s.CreatePlayer(null, Guid.NewGuid().ToString("N").Substring(0, 8));
				return Ok(player.Id, player.Name, player.Password);
			}

			case "login_player.php":
				return Login(f);

			case "get_game_control.php":
				return GameControl(me, f);

			case "get_stageinfo.php":
			{
				List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
				foreach (GameServerStore.StageAp ap in s.StageAps)
				{
					rows.Add(Row("IDS", ap.Stage.ToString(), "FATIGUE", ap.Fatigue.ToString()));
				}
				return Ok(s.Settings.StageVersion + "|" + GameServerStore.Json(rows));
			}

			case "get_shopinfo.php":
				return Ok(s.Settings.ShopVersion + "|" + ShopRows());

			case "friend_request.php":
			{
				GameServerStore.Player asker = s.Find(Field(f, "idp"));
				GameServerStore.Player target = s.Find(Field(f, "idt"));
				if (asker == null || target == null || asker == target) return Fail("99", "no such player");
				if (asker.Friends.Contains(target.Id)) return Fail("-1", "already friends");
				if (!target.Requests.Contains(asker.Id)) target.Requests.Add(asker.Id);
				return Ok("0");
			}

			case "search_player.php":
			{
				GameServerStore.Player found = s.Find(Field(f, "id"));
				if (found == null) return Fail("99", "no such player");
				return Ok(GameServerStore.Json(Row("IDP", found.Id, "LAST_LOGIN_TIME", Time(found.LastLogin),
					"LEVEL", found.Level.ToString(), "NAME", found.Name, "WEAPON_ID", GameServerStore.ShownWeapon(found))));
			}

			case "add_friend.php":
			{
				if (me == null) return Fail("99", "no such player");
				GameServerStore.Player other = s.Find(Field(f, "friendid"));
				if (other == null || other == me) return Fail("99", "no such player");
				string error = s.MakeFriends(me, other);
				if (error == "-1")
				{
					me.Requests.Remove(other.Id);
					return Ok("0");
				}
				return error == null ? Ok("0") : Fail(error, error == "-2" ? "your friend list is full" : "their friend list is full");
			}

			case "delete_friend_bat.php":
			{
				if (me == null) return Fail("99", "no such player");
				List<string> ids = JsonSerializer.Deserialize<List<string>>(Field(f, "friends"));
				foreach (string id in ids)
				{
					GameServerStore.Player other = s.Find(id);
					me.Friends.Remove(id);
					if (other != null) other.Friends.Remove(me.Id);
				}
				return Ok("0", me.Friends.Count.ToString());
			}

			case "delete_invite.php":
				if (me == null) return Fail("99", "no such player");
				me.Requests.Remove(Field(f, "targetid"));
				return Ok("0");

			case "get_friend_helper.php":
			{
				if (me == null) return Fail("99", "no such player");
				if (Number(f, "level") > 0) me.Level = Number(f, "level");
				List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
				foreach (string id in me.Friends)
				{
					GameServerStore.Player friend = s.Find(id);
					if (friend == null) continue;
					rows.Add(Row("IDP", friend.Id, "TYPE", "1", "LAST_LOGIN_TIME", Time(friend.LastLogin), "LEVEL", friend.Level.ToString(),
						"INTER_VAL", Interval(friend.LastLogin), "NAME", friend.Name, "WEAPON_ID", GameServerStore.ShownWeapon(friend)));
				}
				return Ok(GameServerStore.Json(rows));
			}

			case "get_message.php":
			{
				if (me == null) return Fail("99", "no such player");
				return Ok("0", GameServerStore.Json(MailRows(me, null)));
			}

			case "post_message.php":
			{
				GameServerStore.Player receiver = s.Find(Field(f, "receiverid"));
				if (receiver == null) return Fail("99", "no such player");
				GameServerStore.Mail mail = s.AddMail(Field(f, "senderid"), receiver.Id, Field(f, "msgtype"), Field(f, "msgtitle"),
					Field(f, "msgcontent"), Field(f, "others"));
				return Ok(mail.Id.ToString());
			}

			case "read_message.php":
			{
				GameServerStore.Mail mail = s.FindMail(Field(f, "msgid"));
				if (mail == null) return Fail("99", "no such message");
				mail.Read = true;
				return Ok(mail.Id.ToString());
			}

			case "delete_message.php":
			{
				GameServerStore.Mail mail = s.FindMail(Field(f, "msgid"));
				if (mail == null) return Fail("99", "no such message");
				s.Mails.Remove(mail);
				return Ok(mail.Id.ToString());
			}

			case "get_award_info.php":
				return AwardInfo(me);

			case "accept_system_award.php":
				return AcceptSystemAward(me, f);

			case "comment.php":
				if (me == null) return Fail("99", "no such player");
				me.Comment = Number(f, "state");
				return Ok(me.Comment.ToString());

			case "change_skill.php":
				if (me == null) return Fail("99", "no such player");
				me.Skills = new int[] { Number(f, "s1"), Number(f, "s2"), Number(f, "s3") };
				return Ok("0");

			case "weapon_lock.php":
			{
				if (me == null) return Fail("99", "no such player");
				string weapon = Field(f, "weaponid");
				bool locked = !me.LockedWeapons.Remove(weapon);
				if (locked) me.LockedWeapons.Add(weapon);
				return Ok(locked ? "1" : "0");
			}

			case "stage_finish.php":
				return StageFinish(me, f);

			case "gem_buy_click.php":
			{
				if (me == null) return Fail("99", "no such player");
				GameServerStore.Order order = new GameServerStore.Order { Id = s.NextOrderId++, PlayerId = me.Id,
					ShopId = Field(f, "shopid"), State = "started", Time = DateTime.Now };
				s.Orders.Add(order);
				return Ok(order.Id.ToString());
			}

			case "gem_buy_finish.php":
			{
				// Billing never succeeds here, so no order is ever paid.
				if (me == null) return Fail("99", "no such player");
				if (!HighscoreTools.IsCheckCode(Field(f, "checkcode"))) return Fail("-4", "bad check code");
				foreach (GameServerStore.Order order in s.Orders)
				{
					if (order.Id.ToString() == Field(f, "orderid") && order.PlayerId == me.Id) order.State = "unpaid";
				}
				return Fail("-1", "payment not completed");
			}
		}
		return null;
	}

	static Dictionary<string, string> Row(params string[] pairs)
	{
		Dictionary<string, string> row = new Dictionary<string, string>();
		for (int i = 0; i + 1 < pairs.Length; i += 2)
		{
			row[pairs[i]] = pairs[i + 1];
		}
		return row;
	}

	string Upload(string script, Dictionary<string, string> f)
	{
		GameServerStore.Upload upload = new GameServerStore.Upload { Script = script, Game = Field(f, "idg"), Env = Field(f, "env"),
			Type = Field(f, "type"), Data = Field(f, "data"), Time = DateTime.Now };
		// The latest upload of a table replaces the one before it; a stage row names no stage, so
		// each is kept unless the same row comes again.
		m_Store.Uploads.RemoveAll(u => u.Script == upload.Script && u.Type == upload.Type && u.Game == upload.Game
			&& (script != "stage_xml2db.php" || u.Data == upload.Data));
		m_Store.Uploads.Add(upload);
		return "OK " + script + " stored " + upload.Data.Length + " chars";
	}

	string ShopRows()
	{
		List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
		foreach (GameServerStore.ShopItem item in m_Store.Shop)
		{
			rows.Add(Row("IDS", item.Id.ToString(), "SHOW_NUM", item.Gems.ToString(),
				"PRICE", item.Price.ToString(CultureInfo.InvariantCulture), "GIVE", item.Give.ToString(CultureInfo.InvariantCulture)));
		}
		return GameServerStore.Json(rows);
	}

	/// <summary>Messages of a player (only those of one type when type is given).</summary>
	List<Dictionary<string, string>> MailRows(GameServerStore.Player player, string type)
	{
		List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
		foreach (GameServerStore.Mail mail in m_Store.Mails)
		{
			if (mail.ReceiverId != player.Id || (type != null && mail.Type != type)) continue;
			rows.Add(Row("IDMSG", mail.Id.ToString(), "SENDERID", mail.SenderId, "MSGTYPE", mail.Type, "MSGTITLE", mail.Title,
				"MSGCONTENT", mail.Content, "OTHERS", mail.Others, "ISREAD", mail.Read ? "1" : "0"));
		}
		return rows;
	}

	/// <summary>
	/// type 0 logs in by name (a new name makes a new account, no name a new account named by the
	/// server), type 1 by id. Reply "0|" then the
	/// player id and nine sections joined by "str:": user, weapons, friends, shop, chapters,
	/// friend requests, materials, limit stages, award.
	/// </summary>
	string Login(Dictionary<string, string> f)
	{
		string name = Field(f, "name");
		string password = Field(f, "password");
		GameServerStore.Player player;
		if (Field(f, "type") == "1")
		{
			player = m_Store.Find(name);
		}
		else
		{
			player = name.Length > 0 ? m_Store.FindByName(name) : null;
			if (player == null) player = m_Store.CreatePlayer(name, password);
		}
		if (player == null) return Fail("99", "no such player");
		if (player.Password != password) return Fail("97", "wrong password");

		DateTime now = DateTime.Now;
		if (player.LastLogin.Date != now.Date)
		{
			player.TotalDays++;
			player.ContinuousDays = player.LastLogin.Date == now.Date.AddDays(-1) ? player.ContinuousDays + 1 : 1;
			player.MonthDays = player.LastLogin.Month == now.Month && player.LastLogin.Year == now.Year ? player.MonthDays + 1 : 1;
		}
		player.PreviousLogin = player.LastLogin;
		player.LastLogin = now;

		Dictionary<string, string> user = Row("IDP", player.Id, "LEVEL", player.Level.ToString(), "EXP", player.Exp.ToString(),
			"FATIGUE", player.Fatigue.ToString(), "GOLD", player.Gold.ToString(), "GEM", player.Gem.ToString(),
			"FRIEND_POINT", player.FriendPoint.ToString(), "IS_GEM_BOUGHT", "0",
			"CHAPTER_PROGRESS", player.ChapterProgress.ToString(), "STAGE_PROGRESS", player.StageProgress.ToString(),
			"TEACHING_NODE", player.TeachingNode.ToString(), "CONTINUOUS_DAY", player.ContinuousDays.ToString(),
			"TOTAL_DAY", player.TotalDays.ToString(), "FIRST_SKILL", player.Skills[0].ToString(),
			"SECOND_SKILL", player.Skills[1].ToString(), "THIRD_SKILL", player.Skills[2].ToString(),
			"LAST_LOGIN_TIME", Time(player.LastLogin), "MONTH_LOGIN_DAY", player.MonthDays.ToString(), "ACTIVITY_PROGRESS", "0",
			"FRIEND_COOPERATION", "0", "REBEL_COOPERATION", "0", "LAST_SERVER_TIME", Time(player.PreviousLogin),
			"BAG_ENLAGE_COUNT", "0", "FRIEND_ENLAGE_COUNT", "0", "VERSION", m_Store.Settings.Version,
			"FIRST_WEAPON", player.Equips[0].ToString(), "SECOND_WEAPON", player.Equips[1].ToString(),
			"THIRD_WEAPON", player.Equips[2].ToString());

		List<Dictionary<string, string>> weapons = new List<Dictionary<string, string>>();
		foreach (GameServerStore.Weapon weapon in player.Weapons)
		{
			weapons.Add(Row("WEAPON_ID", weapon.WeaponId, "BAG_ID", weapon.BagId.ToString()));
		}
		List<Dictionary<string, string>> friends = new List<Dictionary<string, string>>();
		foreach (string id in player.Friends)
		{
			GameServerStore.Player friend = m_Store.Find(id);
			if (friend == null) continue;
			friends.Add(Row("IDP", friend.Id, "LAST_LOGIN_TIME", Time(friend.LastLogin), "INTERVAL_LOGIN_TIME", Interval(friend.LastLogin),
				"LEVEL", friend.Level.ToString(), "LABEL", friend.Name, "STATE", "0", "WEAPON_ID", GameServerStore.ShownWeapon(friend)));
		}
		List<Dictionary<string, string>> requests = new List<Dictionary<string, string>>();
		foreach (string id in player.Requests)
		{
			GameServerStore.Player asker = m_Store.Find(id);
			if (asker == null) continue;
			requests.Add(Row("id", asker.Id, "name", asker.Name, "level", asker.Level.ToString(), "lastlogin", Time(asker.LastLogin),
				"inter", Interval(asker.LastLogin), "weapon", GameServerStore.ShownWeapon(asker)));
		}
		Dictionary<string, string> award = Row("returnAwardGem", "0", "nowServerTime", Time(now), "comment", player.Comment.ToString());

		string[] sections = new string[] { player.Id, GameServerStore.Json(user), GameServerStore.Json(weapons),
			GameServerStore.Json(friends), ShopRows(), "[]", GameServerStore.Json(requests), "[]", "[]", GameServerStore.Json(award) };
		return Ok("0|" + string.Join("str:", sections));
	}

	/// <summary>"0|<game settings JSON>|<events JSON>"; "102" with "999" while the server is in maintenance.</summary>
	string GameControl(GameServerStore.Player me, Dictionary<string, string> f)
	{
		GameServerStore.GameSettings g = m_Store.Settings;
		if (g.Maintenance) return Fail("102", "999");
		if (me != null) me.DeviceId = Field(f, "deviceid");
		Dictionary<string, object> info = new Dictionary<string, object>();
		info["serverAddress"] = Url;
		info["version"] = g.Version;
		info["downloadURL"] = g.DownloadUrl;
		info["stageVersion"] = g.StageVersion.ToString();
		info["shopVersion"] = g.ShopVersion.ToString();
		info["chapterProgress"] = g.ChapterProgress;
		info["storyChapterId"] = g.StoryChapterId;
		info["festivalChapterId"] = g.FestivalChapterId;
		return Ok("0|" + GameServerStore.Json(info) + "|" + GameServerStore.Json(g.Events));
	}

	/// <summary>
	/// "0|" then seven "Str:" sections: player id, achievements, daily tasks, achievement progress,
	/// today's counters, claimed tasks, system messages. The store holds no task tables, so those
	/// sections are "[]".
	/// </summary>
	string AwardInfo(GameServerStore.Player me)
	{
		if (me == null) return Fail("99", "no such player");
		GameServerStore.RollDay(me);
		Dictionary<string, string> counters = Row("FINISH_ANY_LEVEL_TIMES", me.StagesToday.ToString(),
			"KILL_ENEMY_COUNT", me.KillsToday.ToString(), "BE_INVITED_TIMES", me.InvitedToday.ToString());
		List<Dictionary<string, string>> mails = MailRows(me, "system");
		string[] sections = new string[] { me.Id, "[]", "[]", "[]", GameServerStore.Json(counters), "[]",
			mails.Count == 0 ? "[]" : GameServerStore.Json(mails) };
		return Ok("0|" + string.Join("Str:", sections));
	}

	/// <summary>
	/// Gives the gift of a system message and removes it: "2" gold, "3" friend points, "4" gems;
	/// six-character ids become weapons. Reply "Info|BagID:n,WeaponID:id;…" listing the weapons.
	/// </summary>
	string AcceptSystemAward(GameServerStore.Player me, Dictionary<string, string> f)
	{
		if (me == null) return Fail("99", "no such player");
		GameServerStore.Mail mail = m_Store.FindMail(Field(f, "msgid"));
		if (mail == null || mail.ReceiverId != me.Id) return Fail("99", "no such award");
		string weapons = string.Empty;
		foreach (string entry in mail.Others.Split(';'))
		{
			string[] pair = entry.Split(':');
			int count;
			if (pair.Length != 2 || !int.TryParse(pair[1], out count)) continue;
			if (pair[0] == "2") me.Gold += count;
			else if (pair[0] == "3") me.FriendPoint += count;
			else if (pair[0] == "4") me.Gem += count;
			else if (pair[0].Length == 6)
			{
				GameServerStore.Weapon weapon = new GameServerStore.Weapon { BagId = GameServerStore.NextBagId(me), WeaponId = pair[0] + "00000001" };
				me.Weapons.Add(weapon);
				weapons += "BagID:" + weapon.BagId + ",WeaponID:" + weapon.WeaponId + ";";
			}
		}
		m_Store.Mails.Remove(mail);
		return Ok("Info|" + weapons);
	}

	/// <summary>Counts the finished stage for the player and, when a helper came along, for the helper.</summary>
	string StageFinish(GameServerStore.Player me, Dictionary<string, string> f)
	{
		if (me == null) return Fail("99", "no such player");
		if (!HighscoreTools.IsCheckCode(Field(f, "checkcode"))) return Fail("-4", "bad check code");
		GameServerStore.RollDay(me);
		int kills = Math.Max(0, Number(f, "kills"));
		me.StageFinishes++;
		me.StagesToday++;
		me.Kills += kills;
		me.KillsToday += kills;
		me.LastStageInfo = Field(f, "info");
		GameServerStore.Player helper = Field(f, "friendtype") == "other" ? null : m_Store.Find(Field(f, "friendid"));
		if (helper != null)
		{
			GameServerStore.RollDay(helper);
			helper.InvitedToday++;
		}
		return Ok("0", me.StageFinishes.ToString(), me.Kills.ToString());
	}
}
