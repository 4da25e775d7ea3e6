/*
 * Runs the bomb button during battle. A release passes three checks first: the cooldown flag, the
 * bomb stock and, in survive mode, a limit of three uses. It then starts two coroutines that run
 * side by side. One plays a timed sequence of warning, slow motion and explosion that kills
 * ordinary enemies and damages elites and bosses; the other refills the cooldown bar. With no
 * bombs left, it pauses the game and opens a purchase panel whose callbacks resume play.
 */
using Core.Assets;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using Core;
using Core.Audio;
using Core.Resource;
using Core.Info;
public class NBombSkill : MonoBehaviour
{
    public UIProgressBar cdBar;

    public SpriteText numText;

    public Animation bling;

    /// <summary>
    /// True while the cooldown coroutine runs; release requests are ignored in that time.
    /// </summary>
    bool iscd;

    public AudioSource audio;
    public AudioClip waring;

    public AudioClip explode;

    /// <summary>
    /// Counts every successful release in this component's lifetime, in any mode, but only survive
    /// mode compares it against 3.
    /// </summary>
    int surviveBombNumLimit = 0;
    public GameObject BombNumLimitTip;

    private void Start()
    {
        iscd = false;
        cdBar.Value = 1f;

        numText.Text = "x" + GameRunningData.m_pIns.userInfo.NBombNum;

        if (GameRunningData.m_pIns.userInfo.NBombNum <= 0)
        {
            bling.gameObject.SetActive(false);

        }
        else
        {
            bling.gameObject.SetActive(true);
            bling.Play();
        }

        if (audio != null)
        {
            audio.volume = GameRunningData.m_pIns.volum_Audio;
        }

        // Sub-stage 0 forces the stock to exactly one bomb; the highlight is then shown for that
        // bomb.
        if (GameRunningData.m_pIns.currentSubStage == 0)
        {
            GameRunningData.m_pIns.userInfo.NBombNum = 1;
            numText.Text = "x" + GameRunningData.m_pIns.userInfo.NBombNum;
            bling.gameObject.SetActive(true);
            bling.Play();
        }
    }

    IEnumerator cdProgress(float _cd)
    {
        iscd = true;
        bling.gameObject.SetActive(false);

        // The bar fills in 0.05-second steps: for a 5-second cooldown, 100 steps give 0, 0.01 and
        // so on up to 0.99. WaitForSeconds uses scaled time, so while the bomb sequence holds time
        // scale at 0.5 the cooldown takes longer in real time.
        for (int i = 0; i < _cd * 20; i++)
        {
            cdBar.Value = 0.05f * i / _cd;
            yield return new WaitForSeconds(0.05f);
        }

        iscd = false;

        if (GameRunningData.m_pIns.userInfo.NBombNum <= 0)
        {
            bling.gameObject.SetActive(false);
        }
        else
        {
            bling.gameObject.SetActive(true);
            bling.Play();
        }
    }

    void Invoke_Release()
    {
        if (iscd)
        {
            return;
        }
        else
        {
            if (GameRunningData.m_pIns.userInfo.NBombNum > 0)
            {
                // With the counter already at 3 the tip shows and no bomb is spent, so three uses
                // is the most allowed.
                if (GameRunningData.m_pIns.isSurviveMode&&surviveBombNumLimit>=3)
                {
                    StartCoroutine(ShowBombNumLimitTip());
                    Debug.LogError("survive mode Bomb only use 3");
                    return;
                }
                StartCoroutine(NBombExplode());

                StartCoroutine(cdProgress(5f));

                // The stock is decremented and saved at once, before the explosion sequence has
                // finished.
                GameRunningData.m_pIns.userInfo.NBombNum--;

                surviveBombNumLimit++;
                Debug.LogError("surviveBombNumLimit:"+surviveBombNumLimit);

                numText.Text = "x" + GameRunningData.m_pIns.userInfo.NBombNum;
                ProfileManager.GetSingleton().SaveUserInfo();

                if (GameRunningData.m_pIns.currentSubStage == 0)
                {
                    SkillManager.instance.TutorialNBomb_End();
                }
            }
            else
            {
                // Time stays frozen while the panel is open; either callback restores normal speed
                // and refreshes the label from user info.
                Time.timeScale = 0.0f;
                BattleUIControler.m_pIns.ShowBoughtNBombPanel(delegate ()
                    {
                        Time.timeScale = 1;
                        numText.Text = "x" + GameRunningData.m_pIns.userInfo.NBombNum;
                    }, delegate ()
                    {
                        Time.timeScale = 1;
                        numText.Text = "x" + GameRunningData.m_pIns.userInfo.NBombNum;
                    });
            }
        }
    }

    IEnumerator NBombExplode()
    {
        audio.volume = AudioManager.m_pIns.soundVolume;
        audio.clip = waring;
        audio.Play();
        yield return new WaitForSeconds(0.3f);


        // Half speed doubles the real length of the scaled waits that follow.
        Time.timeScale = 0.5f;
        float oriSoundVolume = AudioManager.m_pIns.soundVolume;

        AudioManager.m_pIns.musicVolume = 0;
        AudioManager.m_pIns.soundVolume = 0;

        MusicController.m_pIns.audioSource[0].volume = 0;

        EffectFactory.m_pInstance.CreateBossEffect(EFFECT_TYPE.Effect_NBomb, new Vector3(70, -70, 0));

        yield return new WaitForSeconds(0.5f);


        audio.clip = explode;
        audio.Play();

        yield return new WaitForSeconds(0.2f);

        Camera.main.GetComponent<Animation>().Play("NBomb");

        yield return new WaitForSeconds(0.4f);

        // Enemies are copied into a snapshot, so kills made during the loop don't iterate the
        // manager's collection directly.
        List<EnemyBase> lists = new List<EnemyBase>();
        foreach (EnemyBase en in EnemyManager.m_pInstance.aliveEnemyList)
        {
            lists.Add(en);
        }
        for (int i = 0, e = lists.Count; i < e; i++)
        {
            EnemyBase enemy = lists[i];
            if (enemy == null|| enemy.m_bDead || enemy.tag == "InDeadList")
            {
                continue;
            }
            // Elites survive and take 30% of base HP, e.g. base HP 1000 gives 300. Ordinary
            // enemies are tagged, killed outright and counted toward stage success.
            if (enemy.infomation.isElite)
            {
                MsgItemFireBomb msg = new MsgItemFireBomb();
                msg.m_Power = (int)(enemy.m_BaseHP * 0.3f);
                enemy.MSG_Game(msg);
            }
            else
            {
                enemy.tag = "InDeadList";
                enemy.Head.tag = "None";
                BattleRunningData.instance.EnemyKilled++;
                EnemyManager.m_pInstance.JudgeStageSuccess();
                enemy.ChangeState(ENEMY_STATE.ENEMY_DIE);
                enemy.EnemyDead();
            }
        }


        List<BossBase> bosslists = new List<BossBase>();
        foreach (BossBase boss in EnemyManager.m_pInstance.bossList)
        {
            bosslists.Add(boss);
        }
        for (int i = 0; i < bosslists.Count; i++)
        {
            MsgItemFireBomb msg = new MsgItemFireBomb();
            // Bosses take 20% of base HP, truncated to int: 2500 gives 500.
            msg.m_Power = (int)(bosslists[i].baseHP * 0.2f);
            bosslists[i].MSG_Game(msg);
        }

        // Sound ramps up from zero in four steps, to 0, 20, 40 and 60% of the saved volume, before
        // GetVolume is called.
        for (int i = 0; i < 4; i++)
        {
            AudioManager.m_pIns.soundVolume = oriSoundVolume / 5 * i;
            yield return new WaitForSeconds(0.1f);
        }
        GameConstant_StandAlone.GetVolume();
        Time.timeScale = 1.0f;
    }


    IEnumerator ShowBombNumLimitTip()
    { 
        BombNumLimitTip.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        BombNumLimitTip.SetActive(false);
    }
}
