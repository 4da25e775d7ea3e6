/*
 * Stand-in for the game server's database: players (account, progress, weapons, friends, friend
 * requests), messages, gem orders, received dev uploads and the small tables the server hands out
 * (game settings, stage AP, gem shop). Kept as JSON in one file of the data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

public class GameServerStore
{
	public class Player
	{
		public string Id;
		public string Name;
		public string Password;
		public int Level = 1;
		public int Exp;
		public int Fatigue = 20;
		public int Gold;
		public int Gem;
		public int FriendPoint = 200;
		public int ChapterProgress = 1;
		public int StageProgress = 1;
		public int TeachingNode = 2;
		public int[] Skills = new int[] { 0, 1, 2 };
		public int[] Equips = new int[] { 0, 1, 2 };
		public List<Weapon> Weapons = new List<Weapon>();
		public List<string> LockedWeapons = new List<string>();
		public List<string> Friends = new List<string>();
		/// <summary>Ids of the players who asked to be this player's friend.</summary>
		public List<string> Requests = new List<string>();
		public DateTime LastLogin;
		public DateTime PreviousLogin;
		public int TotalDays;
		public int ContinuousDays;
		public int MonthDays;
		public int Comment;
		public string DeviceId = string.Empty;
		public int StageFinishes;
		public int Kills;
		public string LastStageInfo = string.Empty;
		/// <summary>The day that the counters below count (yyyy-MM-dd).</summary>
		public string CounterDay = string.Empty;
		public int StagesToday;
		public int KillsToday;
		public int InvitedToday;
	}

	public class Weapon
	{
		public int BagId;
		public string WeaponId;
	}

	public class Mail
	{
		public int Id;
		public string SenderId;
		public string ReceiverId;
		public string Type;
		public string Title;
		public string Content;
		public string Others;
		public bool Read;
		public DateTime Time;
	}

	public class Order
	{
		public int Id;
		public string PlayerId;
		public string ShopId;
		public string State;
		public DateTime Time;
	}

	public class Upload
	{
		public string Script;
		public string Game;
		public string Env;
		public string Type;
		public string Data;
		public DateTime Time;
	}

	public class GameSettings
	{
		/// <summary>Lowest client version the server takes as current.</summary>
		public string Version = "1.1.7";
		public string DownloadUrl = string.Empty;
		public int StageVersion = 1;
		public int ShopVersion = 1;
		public int ChapterProgress = 20;
		public int StoryChapterId;
		public int FestivalChapterId;
		public bool Maintenance;
		/// <summary>Event rows {eventid, param, begintime, endtime}.</summary>
		public List<Dictionary<string, string>> Events = new List<Dictionary<string, string>>();
	}

	public class StageAp
	{
		public int Stage;
		public int Fatigue;
	}

	public class ShopItem
	{
		public int Id;
		public int Gems;
		public float Price;
		public float Give;
	}

	public static readonly string[] StarterWeapons = new string[] { "111101000000", "000101000000", "122201000000" };

	public int NextPlayerId = 10001;
	public int NextMailId = 1;
	public int NextOrderId = 1;
	public Dictionary<string, Player> Players = new Dictionary<string, Player>();
	public List<Mail> Mails = new List<Mail>();
	public List<Order> Orders = new List<Order>();
	public List<Upload> Uploads = new List<Upload>();
	public GameSettings Settings = new GameSettings();
	public List<StageAp> StageAps = new List<StageAp>();
	public List<ShopItem> Shop = new List<ShopItem>();

	[System.Text.Json.Serialization.JsonIgnore]
	public string FilePath;

	static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
	{
		IncludeFields = true,
		WriteIndented = true,
		Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
	};

	/// <summary>Reads the store of dataFolder, or seeds a new one there.</summary>
	public static GameServerStore Open(string dataFolder)
	{
		Directory.CreateDirectory(dataFolder);
		string path = Path.Combine(dataFolder, "gameserver.json");
		GameServerStore store;
		if (File.Exists(path))
		{
			store = JsonSerializer.Deserialize<GameServerStore>(File.ReadAllText(path), s_Options);
		}
		else
		{
			store = new GameServerStore();
			store.Seed();
		}
		store.FilePath = path;
		store.Save();
		return store;
	}

	public void Save()
	{
		string temp = FilePath + ".tmp";
		File.WriteAllText(temp, JsonSerializer.Serialize(this, s_Options));
		File.Move(temp, FilePath, true);
	}

	static readonly JsonSerializerOptions s_ReplyOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	/// <summary>Compact JSON of a reply section (no '|' is added, non-ASCII kept as is).</summary>
	public static string Json(object value)
	{
		return JsonSerializer.Serialize(value, s_ReplyOptions);
	}

	void Seed()
	{
		for (int stage = 1; stage <= 30; stage++)
		{
			StageAps.Add(new StageAp { Stage = stage, Fatigue = 4 + (stage - 1) / 10 });
		}
		int[] gems = new int[] { 2, 10, 20, 130, 300, 570 };
		float[] prices = new float[] { 100f, 500f, 1000f, 6f, 12f, 20f };
		for (int i = 0; i < gems.Length; i++)
		{
			Shop.Add(new ShopItem { Id = i + 1, Gems = gems[i], Price = prices[i], Give = 0f });
		}
	}

	public Player Find(string id)
	{
		Player player;
		return id != null && Players.TryGetValue(id, out player) ? player : null;
	}

	public Player FindByName(string name)
	{
		foreach (Player player in Players.Values)
		{
			if (player.Name == name) return player;
		}
		return null;
	}

	/// <summary>A new account with the starter weapons.</summary>
	public Player CreatePlayer(string name, string password)
	{
		Player player = new Player();
		player.Id = (NextPlayerId++).ToString();
		player.Name = string.IsNullOrEmpty(name) ? "Player" + player.Id : name;
		player.Password = password ?? string.Empty;
		player.LastLogin = DateTime.Now;
		player.PreviousLogin = player.LastLogin;
		player.TotalDays = player.ContinuousDays = player.MonthDays = 1;
		for (int i = 0; i < StarterWeapons.Length; i++)
		{
			player.Weapons.Add(new Weapon { BagId = i, WeaponId = StarterWeapons[i] });
		}
		Players.Add(player.Id, player);
		return player;
	}

	public Mail AddMail(string sender, string receiver, string type, string title, string content, string others)
	{
		Mail mail = new Mail { Id = NextMailId++, SenderId = sender, ReceiverId = receiver, Type = type,
			Title = title, Content = content, Others = others ?? string.Empty, Time = DateTime.Now };
		Mails.Add(mail);
		return mail;
	}

	public Mail FindMail(string id)
	{
		foreach (Mail mail in Mails)
		{
			if (mail.Id.ToString() == id) return mail;
		}
		return null;
	}

	/// <summary>The friend cap of a level, by the same rule as the client's (without expansions).</summary>
	public static int FriendLimit(Player player)
	{
		return player.Level <= 6 ? 12 + player.Level : 17 + player.Level / 3;
	}

	/// <summary>The weapon a player shows to others: the one in the first equip slot.</summary>
	public static string ShownWeapon(Player player)
	{
		foreach (Weapon weapon in player.Weapons)
		{
			if (weapon.BagId == player.Equips[0]) return weapon.WeaponId;
		}
		return player.Weapons.Count > 0 ? player.Weapons[0].WeaponId : StarterWeapons[0];
	}

	public static int NextBagId(Player player)
	{
		int max = -1;
		foreach (Weapon weapon in player.Weapons)
		{
			max = Math.Max(max, weapon.BagId);
		}
		return max + 1;
	}

	/// <summary>Starts the day counters afresh on a new day.</summary>
	public static void RollDay(Player player)
	{
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		if (player.CounterDay != today)
		{
			player.CounterDay = today;
			player.StagesToday = 0;
			player.KillsToday = 0;
			player.InvitedToday = 0;
		}
	}

	/// <summary>
	/// Makes two players friends; "-2" when a's list is full, "-3" when b's is, "-1" when they
	/// already are, null when done. Their requests to each other are dropped.
	/// </summary>
	public string MakeFriends(Player a, Player b)
	{
		if (a.Friends.Contains(b.Id)) return "-1";
		if (a.Friends.Count >= FriendLimit(a)) return "-2";
		if (b.Friends.Count >= FriendLimit(b)) return "-3";
		a.Friends.Add(b.Id);
		b.Friends.Add(a.Id);
		a.Requests.Remove(b.Id);
		b.Requests.Remove(a.Id);
		return null;
	}
}
