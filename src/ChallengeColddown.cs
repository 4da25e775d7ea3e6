/*
 * Runs the challenge-mode cooldown. The time of the last challenge is stored as text through
 * ProfileManager, and a once-a-second tick compares it with server time and pushes the remaining
 * time to ChallengeDisplayViews. Awake sets the key and the ten-minute length, then starts the
 * tick. When the cooldown ends, the tick cancels itself and clears the stored time.
 */
using UnityEngine;


public class ChallengeColddown : MonoBehaviour {
	//-----------------2.5——挑战模式CD---------------------//
	public static ChallengeColddown instance = null;
	private string lastChallengeKey = "";
	private int coldtimeMinutes = 0;
	
	void Awake(){
		instance = this;
		//初始化一些数据
		InitSomeValues ();
		//处理CD逻辑
		HandleColdLogic ();		
	}
	
	//--------------------表现控制--------------------//

	//处理模式按钮的CD锁
	public void HandleColdLogic(){
		InvokeRepeating("DoesDisplayCold",0f,1f);

	}

	//------------------界面显示-------------------//

	//CD是否结束
	public bool IsColdDownOver(){
		//获取上次挑战的记录
		string lastTime = GetLastChallengeTime ();
		// An empty record means there is no cooldown. Otherwise the stored text is parsed back
		// with Convert.ToDateTime, so it must stay in the format that SetLastChallengeTime()
		// writes with DateTime.ToString().
		if(lastTime.Equals(string.Empty) || ((GetCurrentTime().Subtract(System.Convert.ToDateTime(lastTime))).TotalMinutes) >= coldtimeMinutes){
						return true;	
		}
		return false;
	}
	
	//初始化数据
	private void InitSomeValues(){
		lastChallengeKey = "ChallengeMode_LastRecord";
		coldtimeMinutes = 10;
	}
	
	//刷新剩余时间
	private void RefreshColdTime(bool _isover , string _times){
		//调用view 刷新，是否显示
		ChallengeDisplayViews.instance.DisplayColdtime (_isover,_times);
		// Ending stops the repeating tick and erases the record, so later checks see an empty
		// string. Only HandleColdLogic starts the tick again.
		if(_isover){
			CancelInvoke("DoesDisplayCold");
			SetLastChallengeTime(string.Empty);
		}
	}
	
	//判断时间差是否小于10分钟,是否显示时间，显示的时间？
	private void DoesDisplayCold(){
		if(IsColdDownOver()){
			RefreshColdTime(true,string.Empty);
			return;
		}
		System.DateTime nowTime = GetCurrentTime();
		System.DateTime lastTime = System.Convert.ToDateTime (GetLastChallengeTime ());
		System.DateTime outTime = lastTime.AddMinutes (coldtimeMinutes);
		System.TimeSpan passTimeSpan = nowTime.Subtract (lastTime);
		System.TimeSpan despTimeSpan = outTime.Subtract (nowTime);
		bool whetherClear = passTimeSpan.TotalMinutes >= coldtimeMinutes ? true : false;
		// Pads each part to two digits as mm:ss. For example, last 12:00:00 and now 12:03:25 give
		// outTime 12:10:00 and 6 min 35 s left, shown as "06:35".
		string minutesFormat = despTimeSpan.Minutes >= 10 ? despTimeSpan.Minutes + ":" : "0" + despTimeSpan.Minutes + ":";
		string secondsFormat = despTimeSpan.Seconds >= 10 ? despTimeSpan.Seconds + "" : "0" + despTimeSpan.Seconds;
		RefreshColdTime(whetherClear,minutesFormat+secondsFormat);
	}
	
	//------------------对外公共访问方法----------------//

	
	//获取上次挑战的时间
	private string GetLastChallengeTime(){
		return ProfileManager.GetSingleton().GetString(lastChallengeKey,string.Empty);
	}
	
	//记录时间为当前	10.10.10
	public void SetLastChallengeTime(){
		ProfileManager.GetSingleton().SetString(lastChallengeKey, GetCurrentTime().ToString());
	}
	//记录时间为某个特定值
	public void SetLastChallengeTime(string _time){
		ProfileManager.GetSingleton().SetString(lastChallengeKey,_time);
	}
	//获取当前服务器的时间
	private System.DateTime GetCurrentTime(){
		return ServerTime.m_pIns.GetCurrentTime();
	}
	
	//Challenge now!---->10.10.10
	public void Invoke_ChallengeNow(){
		// Clearing the record first makes the immediate DoesDisplayCold call see an ended
		// cooldown, which hides the timer and stops the tick.
		SetLastChallengeTime(string.Empty);
		DoesDisplayCold ();
	}
}
