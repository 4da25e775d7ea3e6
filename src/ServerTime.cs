/*
 * Fetches the time from a web service and records the local clock when the answer arrives.
 * GetCurrentTime can then report the server time advanced by the local time that has passed since.
 * The component survives scene loads and requests once at Start. RequestServerTime stores its
 * results in private fields, and GetServerTime copies them into curServerTime and localtime.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class ServerTime : MonoBehaviour
{
    public static ServerTime m_pIns;

    private static string KEY = "YOUR_SERVER_TIME_KEY";
    void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        GetServerTime();
    }
    #region Attr
    string curServerTime;
    public string localtime;
    #endregion

    #region Other method
    float waitTime = 20.0f;
    float yieldWait = 0.5f;
    private string dateString = string.Empty;
    private string dateLocalString = string.Empty;
    /// <summary>
    /// The whole chain of requests shares this budget, allowing at most three retries after the
    /// first request over the component's life.
    /// </summary>
    private int requestTimes = 3;

    public string GetServerTime()
    {
        StartCoroutine(RequestServerTime());
        curServerTime = dateString;
        localtime = dateLocalString;
        return dateString;
    }

    public IEnumerator RequestServerTime()
    {
        string baseUrl = "http://plugin.servertime.example/servertime.php";
        string url = baseUrl + "?key=" + KEY;
        Debug.Log("GetServerTime:" + baseUrl);
        WWW wwwPost = new WWW(url);
        var stop = Time.time + waitTime;
        // Polls every 0.5 s for up to 20 s.
        while (!wwwPost.isDone && stop > Time.time)
        {
            yield return new WaitForSeconds(yieldWait);
        }
        if (!wwwPost.isDone)
	    {
            dateString = string.Empty;
	    }
	    else if (wwwPost.error != null)
	    {
		    dateString = string.Empty;
	    }
	    else if (wwwPost.text.StartsWith("DATE:"))
	    {
			dateString = wwwPost.text.Replace("DATE:", string.Empty);
            // The local clock is recorded only on success, in the invariant format that
            // GetCurrentTime parses.
            dateLocalString = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            Debug.Log("Get Server Time:" + dateString);
	    }
	    else
	    {
		    dateString = string.Empty;
	    }
        wwwPost.Dispose();
        // A failed request starts a fresh coroutine, and this one ends here.
        if (dateString == string.Empty && requestTimes > 0)
        {
            requestTimes--;
            StartCoroutine(RequestServerTime());
        }
    }

    public DateTime GetCurrentTime()
    {
        if (curServerTime == string.Empty)
        { 
            return DateTime.Now;
        }
		try
		{
	        var serTime = Convert.ToDateTime(curServerTime, CultureInfo.InvariantCulture);
            var localtime2 = DateTime.Now;
            // Example: the server sent 10:00:00 while the local clock read 09:58:00. At local
            // 10:05:00, seven minutes have passed, so the result is 10:07:00. A parse failure
            // falls back to the local clock.
            return serTime.Add(localtime2.Subtract(Convert.ToDateTime(localtime, CultureInfo.InvariantCulture)));
		}
		catch
		{
			return DateTime.Now;
		}
    }
    #endregion
}
