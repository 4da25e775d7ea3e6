/*
 * Runs three free-spin cooldown timers, each repeated once a second by Unity, and shows either a
 * free icon or a countdown for each slot. Start reads the server time, the local clock reading
 * taken at that moment, and the stored last-free timestamps, then schedules the three checks. Each
 * check estimates the current server time from how far the local clock has moved since that
 * reading, compares it with the slot's last free time, and flips the UI and profile flags.
 * OnApplicationPause refreshes both readings, so time spent in the background is measured against
 * a new pair. Slots one and two use step tables whose position persists in PlayerPrefs.
 */
using UnityEngine;
using System;

public class SlotFreeLogic : MonoBehaviour {

    //拉霸免費圖示特效
    public GameObject Par_slot1FreeTap;
    public GameObject Par_slot2FreeTap;
    public GameObject Par_slot3FreeTap;
    private string lastFreeTimeOne;
    private string lastFreeTimeTwo;
    private string lastFreeTimeThree;

    public string serverTime;//服务器时间
    public string serverLocalTime;//获取到的服务器时间时，本地的时间

    private string localCurTime;//当前手机时间
    public SpriteText slot1LeftTime;
    public SpriteText slot2LeftTime;
    public SpriteText slot3LeftTime;
    public bool isNextDay;

    /// <summary>
    /// Cooldowns in hours, picked by the PlayerPrefs "slotCD1" index: 0.005 h is 18 seconds and
    /// 0.166 h is about 9 minutes 58 seconds.
    /// </summary>
    private float[] slot1CD = { 0.005f, 0.166f, 0.5f, 1f, 3f, 6f, 12f };
    /// <summary>
    /// Hours for slot two, indexed by "slotCD2" the same way as slot one's table.
    /// </summary>
    private float[] slot2CD = { 0.005f, 1f,2f,4f,12f };
    /// <summary>
    /// Slot three has one fixed 12-hour cooldown, so it keeps no index.
    /// </summary>
    private float slot3CD = 12;

    // Use this for initialization
    void Start() {
        slot1LeftTime.Text = "00:00:00";
        slot2LeftTime.Text = "00:00:00";
        slot3LeftTime.Text = "00:00:00";

        serverTime = ServerTime.m_pIns.GetServerTime();
        serverLocalTime = ServerTime.m_pIns.localtime;
        lastFreeTimeOne = GameRunningData.m_pIns.userInfo.lastSlot1Time;
        lastFreeTimeTwo = GameRunningData.m_pIns.userInfo.lastSlot2Time;
        lastFreeTimeThree = GameRunningData.m_pIns.userInfo.lastSlot3Time;

        // Returning here skips the InvokeRepeating calls, so without a server time no countdown
        // ever starts and the labels stay at zero.
        if (serverTime == string.Empty)
        {
            slot1LeftTime.Text = "00:00:00";
            slot2LeftTime.Text = "00:00:00";
            slot3LeftTime.Text = "00:00:00";
            return;
        }

        System.DateTime tempTime = new System.DateTime();
        System.DateTime.TryParse(serverTime, out tempTime);

        // isNextDay is true only when the stored run date equals the server date as "yyyyMMdd",
        // for example "20240105" for a server time of 5 January.
        if (GameRunningData.m_pIns.userInfo.gameruningtime.Equals(tempTime.ToString("yyyyMMdd")))
        {
            isNextDay = true;
        }
        else
        {
            isNextDay = false;
        }

        if (isNextDay)
        {
            // Resetting to index 1 rather than 0 starts slot one at about 10 minutes and slot two
            // at 1 hour, not 18 seconds.
            PlayerPrefs.SetInt("slotCD1", 1);
            //調整時間設定
            PlayerPrefs.SetInt("slotCD2", 1);
            PlayerPrefs.SetInt("slotCD3", 1);
        }


        // Unity calls each method by name every second after a one-second delay and discards the
        // returned string.
        InvokeRepeating("Invoke_Slot1IsFree", 1, 1);
        InvokeRepeating("Invoke_Slot2IsFree", 1, 1);
        InvokeRepeating("Invoke_Slot3IsFree", 1, 1);

    }

    /// <summary>
    /// 判断一拉霸是否免费
    /// </summary>
    public string Invoke_Slot1IsFree()
    {
        

        // The local clock is written out and parsed back with the same pattern, which drops
        // fractions of a second before the subtraction below.
        localCurTime = System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");

        System.DateTime serTime = new System.DateTime();
        System.DateTime.TryParse(serverTime, out serTime);

        // serverLocalTime must match "MM/dd/yyyy HH:mm:ss" exactly, or ParseExact throws and this
        // tick does nothing further.
        DateTime localDatetime = DateTime.ParseExact(serverLocalTime, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);//最初获取到的时间（本地）
        // The last free time is parsed with the current culture, the same culture that
        // DateTime.ToString used when the value was stored below.
        DateTime firstDatetime = System.Convert.ToDateTime(lastFreeTimeOne);//上次免费储存的时间点
        DateTime currentDatetime = DateTime.ParseExact(localCurTime, "MM/dd/yyyy HH:mm:ss", null);//当前时间（本地）

        //防止场景未加载玩
        if (UISlot.m_pIns == null || UISlot.m_pIns.Pic_SlotFree1 == null)
        {
            return string.Empty;
        }

        // Example: server time 10:00, local clock 09:58 when it was read, local now 10:03; elapsed
        // is 5 minutes, so the estimate is 10:05 whatever the phone's own clock says.
        TimeSpan subLocal = currentDatetime.Subtract(localDatetime);
        currentDatetime = serTime.Add(subLocal);//根据手机的时间差进行加减之后的新时间



        TimeSpan totalHour = currentDatetime.Subtract(firstDatetime);

        // PlayerPrefs.GetInt returns 0 for a missing key, so before any reset the first cooldown
        // is the 18-second entry.
        int inde1 = PlayerPrefs.GetInt("slotCD1");

        // Once the cooldown has passed, the slot stays in the free state on every tick until a
        // press is seen.
        if (totalHour.TotalHours >= slot1CD[inde1])
        {
            UISlot.m_pIns.Pic_SlotFree1.SetActive(true);
            UISlot.m_pIns.slot1Price.SetActive(false);
            ProfileManager.GetSingleton().SetInt("isSlot1Free", 0);
            RefreshSlotTip();
            Par_slot1FreeTap.SetActive(false);
            // A press consumes the free spin: the current estimate becomes the new last-free time,
            // so the next tick counts down again with the next table entry.
            if (GameRunningData.m_pIns.slot1Press)
            {
                lastFreeTimeOne = currentDatetime.ToString();
                GameRunningData.m_pIns.userInfo.lastSlot1Time = currentDatetime.ToString();
                UISlot.m_pIns.Pic_SlotFree1.SetActive(false);
                UISlot.m_pIns.slot1Price.SetActive(true);
                ProfileManager.GetSingleton().SetInt("isSlot1Free", 1);
                RefreshSlotTip();
                ProfileManager.GetSingleton().SaveUserInfo();
                // After the last entry (12 h) the index wraps to 1, so index 0 is only used while
                // the key is unset or 0.
                if (inde1 >= slot1CD.Length - 1)
                {
                    PlayerPrefs.SetInt("slotCD1", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("slotCD1", inde1 + 1);
                    
                }
            }
            return string.Empty;
        }

        Par_slot1FreeTap.SetActive(true);
        // The remaining time is last free time plus the cooldown minus now; for example, 12 h
        // minus 10 h 25 min 3 s leaves 1 h 34 min 57 s.
        TimeSpan countDown = firstDatetime
            .AddHours(slot1CD[inde1])
            .Subtract(currentDatetime);
        // Each part is padded to two digits, giving "01:34:57"; Hours excludes whole days, which
        // the 12-hour maximum keeps at zero.
        string formatHour = countDown.Hours < 10 ? "0" + countDown.Hours + ":" : countDown.Hours + ":";
        string formatMin = countDown.Minutes < 10 ? "0" + countDown.Minutes + ":" : countDown.Minutes+":";
        string formatSec = countDown.Seconds < 10 ? "0" + countDown.Seconds : countDown.Seconds + "";
        string formatString = formatHour + formatMin + formatSec;
        slot1LeftTime.Text = formatString;
        return formatString;

    }

    /// <summary>
    /// 判断二拉霸是否免费
    /// </summary>
    public string Invoke_Slot2IsFree()
    {
        

        localCurTime = System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");

        System.DateTime serTime = new System.DateTime();
        System.DateTime.TryParse(serverTime, out serTime);

        DateTime localDatetime = DateTime.ParseExact(serverLocalTime, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);//最初获取到的时间（本地）
        DateTime firstDatetime = System.Convert.ToDateTime(lastFreeTimeTwo);//上次免费储存的时间点
        DateTime currentDatetime = DateTime.ParseExact(localCurTime, "MM/dd/yyyy HH:mm:ss", null);//当前时间（本地）

        //防止场景未加载玩
        if (UISlot.m_pIns == null || UISlot.m_pIns.Pic_SlotFree1 == null)
        {
            return string.Empty;
        }

        TimeSpan subLocal = currentDatetime.Subtract(localDatetime);
        currentDatetime = serTime.Add(subLocal);//根据手机的时间差进行加减之后的新时间



        TimeSpan totalHour = currentDatetime.Subtract(firstDatetime);
        int index = PlayerPrefs.GetInt("slotCD2");
        // Same flow as slot one, but it uses the slot2CD table and the "slotCD2" key.
        if (totalHour.TotalHours >= slot2CD[index])
        {
            UISlot.m_pIns.Pic_SlotFree2.SetActive(true);
            UISlot.m_pIns.slot2Price.SetActive(false);
            ProfileManager.GetSingleton().SetInt("isSlot2Free", 0);
            RefreshSlotTip();
            Par_slot2FreeTap.SetActive(false);
            // On a press the timestamp, UI and "isSlot2Free" flag are reset, and "slotCD2"
            // advances or wraps to 1 after the 12-hour entry.
            if (GameRunningData.m_pIns.slot3Press)
            {
                lastFreeTimeTwo = currentDatetime.ToString();
                GameRunningData.m_pIns.userInfo.lastSlot2Time = currentDatetime.ToString();
                UISlot.m_pIns.Pic_SlotFree2.SetActive(false);
                UISlot.m_pIns.slot2Price.SetActive(true);
                ProfileManager.GetSingleton().SetInt("isSlot2Free", 1);
                RefreshSlotTip();
                ProfileManager.GetSingleton().SaveUserInfo();
                if (index >= slot2CD.Length - 1)
                {
                    PlayerPrefs.SetInt("slotCD2", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("slotCD2", index + 1);

                }
            }
            return string.Empty;

        }
        Par_slot2FreeTap.SetActive(true);
        TimeSpan countDown = firstDatetime
            .AddHours(slot2CD[index])
            .Subtract(currentDatetime);
        string formatHour = countDown.Hours < 10 ? "0" + countDown.Hours + ":" : countDown.Hours + ":";
        string formatMin = countDown.Minutes < 10 ? "0" + countDown.Minutes + ":" : countDown.Minutes + ":";
        string formatSec = countDown.Seconds < 10 ? "0" + countDown.Seconds : countDown.Seconds + "";
        string formatString = formatHour + formatMin + formatSec;
        slot2LeftTime.Text = formatString;
        return formatString;

    }

    /// <summary>
    /// 判断三拉霸是否免费
    /// </summary>
    public string Invoke_Slot3IsFree()
    {
       

        localCurTime = System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");

        System.DateTime serTime = new System.DateTime();
        System.DateTime.TryParse(serverTime, out serTime);

        DateTime localDatetime = DateTime.ParseExact(serverLocalTime, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);//最初获取到的时间（本地）
        DateTime firstDatetime = System.Convert.ToDateTime(lastFreeTimeThree);//上次免费储存的时间点
        DateTime currentDatetime = DateTime.ParseExact(localCurTime, "MM/dd/yyyy HH:mm:ss", null);//当前时间（本地）

        //防止场景未加载玩
        if (UISlot.m_pIns == null || UISlot.m_pIns.Pic_SlotFree1 == null)
        {
            return string.Empty;
        }

        TimeSpan subLocal = currentDatetime.Subtract(localDatetime);
        currentDatetime = serTime.Add(subLocal);//根据手机的时间差进行加减之后的新时间



        TimeSpan totalHour = currentDatetime.Subtract(firstDatetime);

        // Without an index, every slot-three cycle waits the same 12 hours.
        if (totalHour.TotalHours >= slot3CD)
        {
            UISlot.m_pIns.Pic_SlotFree3.SetActive(true);
            UISlot.m_pIns.slot3Price.SetActive(false);
            ProfileManager.GetSingleton().SetInt("isSlot3Free", 0);
            RefreshSlotTip();
            Par_slot3FreeTap.SetActive(false);
            // On a press, only the timestamp, UI and profile flag are reset; there is no step to
            // advance.
            if (GameRunningData.m_pIns.slot2Press)
            {
                lastFreeTimeThree = currentDatetime.ToString();
                GameRunningData.m_pIns.userInfo.lastSlot3Time = currentDatetime.ToString();
                UISlot.m_pIns.Pic_SlotFree3.SetActive(false);
                UISlot.m_pIns.slot3Price.SetActive(true);
                ProfileManager.GetSingleton().SetInt("isSlot3Free", 1);
                RefreshSlotTip();
                ProfileManager.GetSingleton().SaveUserInfo();
            }
            return string.Empty;
        }
        Par_slot3FreeTap.SetActive(true);
        TimeSpan countDown = firstDatetime.AddHours(slot3CD).Subtract(currentDatetime);
        string formatHour = countDown.Hours < 10 ? "0" + countDown.Hours + ":" : countDown.Hours + ":";
        string formatMin = countDown.Minutes < 10 ? "0" + countDown.Minutes + ":" : countDown.Minutes + ":";
        string formatSec = countDown.Seconds < 10 ? "0" + countDown.Seconds : countDown.Seconds + "";
        string formatString = formatHour + formatMin + formatSec;
        slot3LeftTime.Text = formatString;
        return formatString;

    }


    /// <summary>
    /// Unity calls this on both pause and resume, and refreshing the server time together with its
    /// local reading keeps the elapsed-time estimate anchored.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        string newServerTime = ServerTime.m_pIns.GetServerTime();
        // On failure the old pair is kept, so the next ticks still estimate from the previous
        // reading.
        if (newServerTime == string.Empty)
        {
            Debug.LogError("获取服务器时间失败");
            slot1LeftTime.Text = "00:00:00";
            slot2LeftTime.Text = "00:00:00";
            slot3LeftTime.Text = "00:00:00";
            return;
        }
        serverTime = newServerTime;
        serverLocalTime = ServerTime.m_pIns.localtime;
        ShopUIManager.instance.Processing_Mask.SetActive(false);
    }

    /// <summary>
    /// 刷新拉霸可用提示
    /// </summary>
    void RefreshSlotTip()
    {
        // Runs after every change to a slot's free flag so that the menu's slot counter picks up
        // the new state.
        NewMenuUIController.m_pIns.RefreshSlotNum();
    }

}
