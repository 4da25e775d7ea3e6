/*
 * Stand-in for the studio's game-server client SDK: PGHighScoreBinding (every call a coroutine that
 * POSTs a WWWForm to "<ServerAddress>/<script>.php" and hands the reply to the EventResult
 * callbacks), PGGameInfo, PGSettings, HighscoreTools and Message. The server it talks to is
 * GameServerHost. Wire form of a reply: a first line "OK" or "FAIL", then one line per argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public class PGHighScoreBinding : MonoBehaviour
{
	public static PGHighScoreBinding sharedInstance;

	/// <summary>Base address of the scripts (WWW sends every address to the server stand-in).</summary>
	public string ServerAddress { set; get; }

	void Awake()
	{
		sharedInstance = this;
	}

	public IEnumerator autoCreatePlayerName()
	{
		// No callbacks: the new account's name and password go where the later logins read them.
		return Post("auto_create_player.php", new WWWForm(), delegate(string[] args)
		{
			PlayerPrefs.SetString("UserName", args[1]);
			PlayerPrefs.SetString("Password", args[2]);
		}, null);
	}

	public IEnumerator loginPlayerName(string name, string password, int type, EventResult ok, EventResult fail)
	{
		WWWForm form = new WWWForm();
		form.AddField("name", name);
		form.AddField("password", password);
		form.AddField("type", type);
		return Post("login_player.php", form, ok, fail);
	}

	public IEnumerator getMessage(string uid, EventResult ok, EventResult fail)
	{
		return Post("get_message.php", Form("uid", uid), ok, fail);
	}

	public IEnumerator postMessage(Dictionary<string, string> fields, EventResult ok, EventResult fail)
	{
		return Post("post_message.php", Form(fields), ok, fail);
	}

	public IEnumerator readMessage(string msgId, EventResult ok, EventResult fail)
	{
		return Post("read_message.php", Form("msgid", msgId), ok, fail);
	}

	public IEnumerator deleteMessage(string msgId, EventResult ok, EventResult fail)
	{
		return Post("delete_message.php", Form("msgid", msgId), ok, fail);
	}

	public IEnumerator GetGameControlInfo(string uid, string deviceId, EventResult ok, EventResult fail)
	{
		return Post("get_game_control.php", Form("uid", uid, "deviceid", deviceId), ok, fail);
	}

	public IEnumerator changeSkill(string uid, string s1, string s2, string s3)
	{
		return Post("change_skill.php", Form("uid", uid, "s1", s1, "s2", s2, "s3", s3), null, null);
	}

	public IEnumerator WeaponLock(string uid, string weaponId)
	{
		return Post("weapon_lock.php", Form("uid", uid, "weaponid", weaponId), null, null);
	}

	public IEnumerator GemBuyClick(string uid, string shopId, EventResult ok, EventResult fail)
	{
		return Post("gem_buy_click.php", Form("uid", uid, "shopid", shopId), ok, fail);
	}

	public IEnumerator GemBuyFinish(string uid, string orderId, string shopId, string checkCode, EventResult ok, EventResult fail)
	{
		return Post("gem_buy_finish.php", Form("uid", uid, "orderid", orderId, "shopid", shopId, "checkcode", checkCode), ok, fail);
	}

	public IEnumerator GetFriendHelper(string uid, string level, EventResult ok)
	{
		return Post("get_friend_helper.php", Form("uid", uid, "level", level), ok, null);
	}

	public IEnumerator RequestServer(string script, Dictionary<string, string> fields, EventResult ok, EventResult fail)
	{
		return Post(script, Form(fields), ok, fail);
	}

	public IEnumerator StageFinish(string uid, string friendId, string friendType, string subStage, string comboCoin, string info,
		string expRatio, string coinRatio, string kills, string checkCode, EventResult ok, EventResult fail)
	{
		return Post("stage_finish.php", Form("uid", uid, "friendid", friendId, "friendtype", friendType, "substage", subStage,
			"combocoin", comboCoin, "info", info, "expratio", expRatio, "coinratio", coinRatio, "kills", kills, "checkcode", checkCode), ok, fail);
	}

	public IEnumerator deleteInvite(string uid, string targetId)
	{
		return Post("delete_invite.php", Form("uid", uid, "targetid", targetId), null, null);
	}

	public IEnumerator addFriend(string uid, string friendId, EventResult ok, EventResult fail)
	{
		return Post("add_friend.php", Form("uid", uid, "friendid", friendId), ok, fail);
	}

	public IEnumerator deleteFriendBat(string uid, string jsonList, EventResult ok, EventResult fail)
	{
		return Post("delete_friend_bat.php", Form("uid", uid, "friends", jsonList), ok, fail);
	}

	public IEnumerator searchPlayer(string id, EventResult ok, EventResult fail)
	{
		return Post("search_player.php", Form("id", id), ok, fail);
	}

	public IEnumerator GetAwardInfo(string uid, EventResult ok, EventResult fail)
	{
		return Post("get_award_info.php", Form("uid", uid), ok, fail);
	}

	public IEnumerator Comment(string uid, string state, EventResult ok, EventResult fail)
	{
		return Post("comment.php", Form("uid", uid, "state", state), ok, fail);
	}

	public IEnumerator AcceptSystemAward(string uid, string msgId, EventResult ok, EventResult fail)
	{
		return Post("accept_system_award.php", Form("uid", uid, "msgid", msgId), ok, fail);
	}

	static WWWForm Form(params string[] pairs)
	{
		WWWForm form = new WWWForm();
		for (int i = 0; i + 1 < pairs.Length; i += 2)
		{
			form.AddField(pairs[i], pairs[i + 1]);
		}
		return form;
	}

	static WWWForm Form(Dictionary<string, string> fields)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> field in fields)
		{
			form.AddField(field.Key, field.Value);
		}
		return form;
	}

	IEnumerator Post(string script, WWWForm form, EventResult ok, EventResult fail)
	{
		WWW www = new WWW((ServerAddress ?? string.Empty).TrimEnd('/') + "/" + script, form);
		yield return www;

		if (www.error != null)
		{
			if (fail != null) fail("-1", www.error);
			yield break;
		}
		string[] lines = (www.text ?? string.Empty).Replace("\r", string.Empty).Split('\n');
		string[] args = new string[lines.Length - 1];
		Array.Copy(lines, 1, args, 0, args.Length);
		if (lines[0] == "OK")
		{
			if (ok != null) ok(args);
		}
		else if (lines[0] == "FAIL")
		{
			if (fail != null) fail(args);
		}
		else if (fail != null)
		{
			fail("-1", "bad reply: " + lines[0]);
		}
	}
}

/// <summary>Game settings the server sends (GetGameControlInfo), or the build's own when made with no text.</summary>
public class PGGameInfo
{
	public string serverAddress = string.Empty;
	public string version = PGSettings.bundleVersion;
	public string downloadURL = string.Empty;
	public string stageVersion = "0";
	public string shopVersion = "0";
	public int chapterProgress = 20;
	public int storyChapterId;
	public int festivalChapterId;

	public PGGameInfo()
	{
	}

	/// <summary>Reads the JSON object the server sends, e.g. {"version":"1.1.7","stageVersion":"1",...}.</summary>
	public PGGameInfo(string serverText)
	{
		using (JsonDocument doc = JsonDocument.Parse(serverText))
		{
			JsonElement root = doc.RootElement;
			serverAddress = Text(root, "serverAddress", serverAddress);
			version = Text(root, "version", version);
			downloadURL = Text(root, "downloadURL", downloadURL);
			stageVersion = Text(root, "stageVersion", stageVersion);
			shopVersion = Text(root, "shopVersion", shopVersion);
			chapterProgress = int.Parse(Text(root, "chapterProgress", chapterProgress.ToString()));
			storyChapterId = int.Parse(Text(root, "storyChapterId", storyChapterId.ToString()));
			festivalChapterId = int.Parse(Text(root, "festivalChapterId", festivalChapterId.ToString()));
		}
	}

	static string Text(JsonElement root, string key, string fallback)
	{
		JsonElement value;
		if (!root.TryGetProperty(key, out value)) return fallback;
		return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
	}
}

public class PGSettings
{
	/// <summary>The version of this build, compared with the server's through HighscoreTools.versionValue.</summary>
	public static string bundleVersion = "1.1.7";

	public static PGSettings sharedInstance = new PGSettings();

	/// <summary>This game's id on the server (the dev upload scripts' idg field).</summary>
	public string idgame = "1";
}

public class Message
{
	public int msgID;
	public string senderID;
	public string msgType;
	public string msgTitle;
	public string msgContent;
	public string others;
}

public static class HighscoreTools
{
	/// <summary>"1.2.3" → 1002003: up to three dot-separated numbers, each below 1000; a missing or bad part counts 0.</summary>
	public static int versionValue(string version)
	{
		int value = 0;
		string[] parts = (version ?? string.Empty).Split('.');
		for (int i = 0; i < 3; i++)
		{
			int part = 0;
			if (i < parts.Length) int.TryParse(parts[i], out part);
			value = value * 1000 + part;
		}
		return value;
	}

	/// <summary>code * 1000 + a three-digit check of code, so the server can verify it (IsCheckCode).</summary>
	public static int ComputeCurCheckCode(int code)
	{
		return unchecked(code * 1000 + (int)(((long)code * 7919 + 104729) % 997 + 997) % 997);
	}

	internal static bool IsCheckCode(string text)
	{
		int code;
		return int.TryParse(text, out code) && code >= 0 && ComputeCurCheckCode(code / 1000) == code;
	}

	/// <summary>Reads the getMessage rows [{IDMSG, MSGTITLE, MSGCONTENT, OTHERS, SENDERID, MSGTYPE}].</summary>
	public static List<Message> getMessageTransform(string json)
	{
		List<Message> list = new List<Message>();
		List<Dictionary<string, string>> rows = JsonSerializer.Deserialize<List<Dictionary<string, string>>>(json);
		foreach (Dictionary<string, string> row in rows)
		{
			Message msg = new Message();
			msg.msgID = int.Parse(row["IDMSG"], CultureInfo.InvariantCulture);
			row.TryGetValue("SENDERID", out msg.senderID);
			row.TryGetValue("MSGTYPE", out msg.msgType);
			row.TryGetValue("MSGTITLE", out msg.msgTitle);
			row.TryGetValue("MSGCONTENT", out msg.msgContent);
			row.TryGetValue("OTHERS", out msg.others);
			list.Add(msg);
		}
		return list;
	}
}
