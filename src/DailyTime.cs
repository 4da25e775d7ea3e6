/*
 * The server's clock for the day-bound features (friend helper cool-downs, chapter events). It keeps
 * the server time of its last sync (m_currentDateTime) and the local time at that moment
 * (m_currentLocalDateTime); readers take server "now" as
 * m_currentDateTime + (DateTime.Now - m_currentLocalDateTime), so changing the device clock alone
 * moves nothing. It syncs once, from the same server-time service ServerTime asks (ServerTime's
 * "DATE:" reply); until then, or when no reply comes, both times are the local start time, which
 * makes "now" the local clock.
 */
using System;
using System.Collections;
using UnityEngine;

public class DailyTime : MonoBehaviour
{
	public static DailyTime m_pIns;

	/// <summary>
	/// 服务器时间 (at the last sync)
	/// </summary>
	public DateTime m_currentDateTime;

	/// <summary>
	/// 同步时的本地时间
	/// </summary>
	public DateTime m_currentLocalDateTime;

	void Awake()
	{
		m_pIns = this;
		DontDestroyOnLoad(this);

		m_currentLocalDateTime = DateTime.Now;
		m_currentDateTime = m_currentLocalDateTime;
	}

	void Start()
	{
		StartCoroutine(SyncServerTime());
	}

	/// <summary>
	/// Waits for ServerTime, lets it ask the server once and takes its answer; GetServerTime hands
	/// back the date that request got (and keeps it for ServerTime.GetCurrentTime too).
	/// </summary>
	IEnumerator SyncServerTime()
	{
		while (ServerTime.m_pIns == null)
		{
			yield return null;
		}
		yield return StartCoroutine(ServerTime.m_pIns.RequestServerTime());

		string serverDate = ServerTime.m_pIns.GetServerTime();
		if (serverDate == string.Empty)
		{
			yield break;
		}
		try
		{
			DateTime serverNow = Convert.ToDateTime(serverDate);
			m_currentLocalDateTime = DateTime.Now;
			m_currentDateTime = serverNow;
		}
		catch (FormatException)
		{
			Debug.LogWarning("DailyTime: unreadable server time " + serverDate);
		}
	}
}
