/*
 * Drives one skill button in the battle UI. It runs a cooldown that fills one bar and empties a
 * mask in 0.05 s steps. A highlight shows once the skill is ready, and a description panel slides
 * in for a buff's duration. isCd links these parts: StartCd sets it, the cooldown clears it and
 * then calls SetManaEnough, which highlights only while isCd is false.
 */
using UnityEngine;
using System.Collections;

public class WeaponSkillUI : MonoBehaviour
{
    public UIStateToggleBtn skillBtn;
    public UIStateToggleBtn skillIconBtn;
    public UIProgressBar cd_progressBar;
    public UIProgressBar mask_progressBar;
    public GameObject Bling;
    [HideInInspector]
    public bool isCd = false;
    private int mp;
    private int skillType;

    public SpriteText Text_skillName;
    public GameObject SkillDescribe;
    public UIProgressBar des_progressBar;
    public SpriteText buffEffect;

    public Fence fence;

    public EasyMotion2D.SpriteAnimation activeAnim;

    /// <summary>
    /// Makes the active animation and "CD" sound play once per ready state; SetManaLack and a new
    /// cooldown clear it.
    /// </summary>
    private bool isActiveShow = false;

    /// <summary>
    /// Seconds to skip, set by ReduceCd and consumed on the next cooldown step.
    /// </summary>
    private float reduceTime = 0.0f;

    void Awake()
    {
        cd_progressBar.Value = 0.0f;
        mask_progressBar.Value = 1.0f;
        reduceTime = 0.0f;
        Bling.SetActive(false);
        DescibeInit();
        isActiveShow = false;
    }

    void DescibeInit()
    {
        des_progressBar.Value = 1.0f;
    }

    public void SetUnLock()
    {
    }

    public void SetState(int _state)
    {
        skillIconBtn.SetState(_state);
    }


    public void StartCd(float _cd)
    {
        Bling.GetComponent<Animation>().Stop();
        Bling.SetActive(false);
        StartCoroutine(CdProgress(_cd));
    }

    IEnumerator CdProgress(float _cd)
    {
        isCd = true;
        isActiveShow = false;
        // The cooldown takes _cd × 20 steps of 0.05 s. Example: _cd 10 gives 200 steps, and at
        // step 100 both bars read 0.5. ReduceCd(2) jumps i forward by 40 steps.
        for (int i = 0; i < _cd * 20; i++)
        {
            if (reduceTime != 0f)
            {
                i += (int)(reduceTime * 20);
                reduceTime = 0f;
            }
            cd_progressBar.Value = 0.05f * i / _cd;
            mask_progressBar.Value = 1.0f - 0.05f * i / _cd;
            yield return new WaitForSeconds(0.05f);
        }
        reduceTime = 0f;
        isCd = false;
        SetManaEnough();
    }


    public void SetReleaseable()
    {
        cd_progressBar.Value = 1.0f;
        mask_progressBar.Value = 0.0f;
        isCd = false;

        SetManaEnough();
    }

    /// <summary>
    /// Ignored outside a cooldown, and a second call before the next step replaces the first.
    /// </summary>
    public void ReduceCd(float _time)
    {
        if (isCd)
        {
            reduceTime = _time;
        }
    }

    public void SetSkillName(string _name)
    {
        Text_skillName.Text = _name;
    }

    public void CheckSkill(int _type)
    {
        skillType = _type;
        if (_type == 0)
        {
            skillBtn.SetState(1);
        }
        else
        {
            skillBtn.SetState(0);
        }
    }

    public void SetManaEnough()
    {
        if (!isCd)
        {
            Bling.SetActive(true);
            Bling.GetComponent<Animation>().Play();

            if (!isActiveShow)
            {
                isActiveShow = true;
                activeAnim.StopAll();
                activeAnim.Play("skillUIAnimation");
                SoundController.m_pIns.PlaySoundByNameSolo("CD");
            }
        }
    }
    public void SetManaLack()
    {
        isActiveShow = false;
        Bling.SetActive(false);
    }

    public void SetPassvityMask()
    {
        skillBtn.SetState(2);
    }

    public void RemovePassvityMask()
    {
        skillBtn.SetState(1);
    }
    public void SetIconState(int _state)
    {
        skillBtn.SetState(_state);
    }

    IEnumerator StartDesContinue(float _time)
    {
        float time = 0.0f;
        // Counts fixed timesteps, so the bar runs from 1 to 0 over about _time seconds. Afterwards
        // the panel and this object move back by the amounts ShowSkillDescribe moved them, and
        // overlapping calls each restore their own offsets.
        while (time <= _time)
        {
            des_progressBar.Value = 1.0f - time / _time;
            yield return new WaitForFixedUpdate();
            time += Time.fixedDeltaTime;
        }
        transform.Translate(0f, 100f, 0f);
        SkillDescribe.transform.Translate(0f, -245f, 0f);
    }

    public void ShowSkillDescribe(float _time, string _text)
    {
        transform.Translate(0f, -100f, 0f);
        SkillDescribe.transform.Translate(0f, 245f, 0f);
        buffEffect.Text = _text;
        StartCoroutine(StartDesContinue(_time));
    }


}
