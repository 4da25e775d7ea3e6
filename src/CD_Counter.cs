/*
 * Counts down a skill cooldown of CD_Time seconds and fills CounterSlider from 0 to 1 as it runs.
 * Start and finish are reported to the object tagged SkillUIController by SendMessage, with the
 * message suffix chosen by SkillNumer 1, 2 or 3. The component does nothing unless
 * GameRunningData.m_pIns exists with isSkillCD_On. SetCD supplies the duration, so it must run
 * before a countdown starts.
 */
using UnityEngine;

public class CD_Counter : MonoBehaviour {

    public UIProgressBar CounterSlider;

    /// <summary>
    /// Cooldown length in seconds, set only through SetCD.
    /// </summary>
    private float CD_Time;
// Use this for initialization

	void Start () {
        if (GameRunningData.m_pIns == null || !GameRunningData.m_pIns.isSkillCD_On){ return;}
        // A huge counter with a full slider makes the skill look ready; Update does not count
        // while Rotation is false.
        m_Counter = 999999;
        CounterSlider.Value = 1;
	}

    public float m_Counter;

	// Update is called once per frame
	void Update () {
        if (GameRunningData.m_pIns == null || !GameRunningData.m_pIns.isSkillCD_On)
        {
            Debug.Log(":   dont work ");
            return;
        }
        // Rotation is the running flag: it is set by CheckSkill for skill 1, ReStartCD or Refresh,
        // and cleared by FinishCD.
        if (Rotation) {
            m_Counter -= Time.deltaTime;
            if(m_Counter > CD_Time){
                m_Counter = CD_Time;
            }
            // The counter is clamped into 0 to CD_Time.
            if(m_Counter < 0){
                m_Counter = 0;
            }
            // Fill fraction is the elapsed part; for example, CD_Time 10 and m_Counter 4 give
            // (10-4)/10 = 0.6.
            CounterSlider.Value = (CD_Time - m_Counter) / CD_Time;
        }else{
            return;
        }
        
        // Clearing Rotation first makes FinishCD fire only once per countdown.
        if(m_Counter <= 0 && Rotation){
            Rotation = false;
            FinishCD();
        }
        
	}

    
    public int SkillNumer;
    public bool Rotation;
    
    void CheckSkill () {
        // Only skill 1 starts the countdown here; skills 2 and 3 just send their create message
        // and rely on ReStartCD or Refresh.
        if (!Rotation) {
            GameObject SkillUIController = GameObject.FindWithTag("SkillUIController");
            if (SkillNumer == 1) {
                SkillUIController.SendMessage("CreateMagicCircle_01");
                Rotation = true;
		        CounterSlider.Value = 0;
		        m_Counter = CD_Time;
            }else if(SkillNumer == 2){
                SkillUIController.SendMessage("CreateMagicCircle_02");
            }else if(SkillNumer == 3){
                SkillUIController.SendMessage("CreateMagicCircle_03");
            }
        }
    }

    void ReStartCD () {
        // Ignored while a countdown is running, unlike Refresh, which restarts even mid-countdown.
        if(Rotation){
            return;
        }
        // FindWithTag needs an active object carrying this tag, or the SendMessage calls below
        // have no target.
        GameObject SkillUIController = GameObject.FindWithTag("SkillUIController");
        ShowShadow_02();
        Rotation = true;
        CounterSlider.Value = 0;
        m_Counter = CD_Time;
        if(SkillNumer == 1){
            SkillUIController.SendMessage("CDRestart_01");
            Rotation = true;
            m_Counter = CD_Time;
            CounterSlider.Value = 0;
        }else if(SkillNumer == 2){
            SkillUIController.SendMessage("CDRestart_02");
        }else if(SkillNumer == 3){
            SkillUIController.SendMessage("CDRestart_03");
        }
    }

    void ShowShadow () {
    }

    void Refresh () {
        Rotation = true;
        m_Counter = CD_Time;
        CounterSlider.Value = 0;
        ShowShadow_02();
        GameObject SkillUIController = GameObject.FindWithTag("SkillUIController");
        if(SkillNumer == 1){
            SkillUIController.SendMessage("CDRestart_01");
        }else if(SkillNumer == 2){
            SkillUIController.SendMessage("CDRestart_02");
        }else if(SkillNumer == 3){
            SkillUIController.SendMessage("CDRestart_03");
        }
    }

    void FinishCD () {
        Rotation = false;
        HideShadow_02();
        GameObject SkillUIController = GameObject.FindWithTag("SkillUIController");
        if(SkillNumer == 1){
            SkillUIController.SendMessage("CDFinish_01");
        }else if(SkillNumer == 2){
            SkillUIController.SendMessage("CDFinish_02");
        }else if(SkillNumer == 3){
            SkillUIController.SendMessage("CDFinish_03");
        }
    }

    public GameObject Shadow_02;

    void ShowShadow_02 () {
    }

    void HideShadow_02 () {
    }

    /// <summary>
    /// Sets the duration and fills the counter, but neither starts the countdown nor touches the
    /// slider.
    /// </summary>
    public void SetCD(float _cd)
    {
        CD_Time = _cd;
        m_Counter = CD_Time;
    }
}
