/*
 * Wraps one skill button, forwarding commands to its Circle object by SendMessage and toggling the
 * Bling, Shadow and Lock visuals. Finish plays the "CD" sound and shows Bling, while StartCD,
 * Restart and Refresh hide it. Lock is optional: when it is null, the lock branches are skipped
 * and Circle keeps its active state.
 */
using UnityEngine;

public class SkillUI : MonoBehaviour {
    
    
    public GameObject Bling;
    public GameObject Circle;
    public GameObject Shadow;
    public GameObject Lock;
    
    // Use this for initialization
    
    void Start () {
        Bling.SetActive(false);
    }
    
    void Finish () {
        SoundController.m_pIns.PlaySoundByName("CD");
        Bling.SetActive(true);
    }
    void StartCD () {
        Bling.SetActive(false);
    }
    void Restart () {
        // Circle ignores ReStartCD while it is counting, but the Bling and Shadow changes below
        // happen either way.
        Circle.SendMessage("ReStartCD");
        Bling.SetActive(false);
        Shadow.SetActive(true);
        if(Lock != null){
            Lock.SetActive(false);
            
            Lock.SetActive(false);
            Circle.SetActive(true);
        }
        
    }
    void Refresh () {
        Circle.SendMessage("Refresh");
        Bling.SetActive(false);
        if(Lock != null){
            Lock.SetActive(false);
            Lock.SetActive(false);
            Circle.SetActive(true);
        }
    }

    void Locked () {
        if(Lock != null){
            
            Lock.SetActive(true);
            Lock.SetActive(true);
            // Deactivating Circle also stops its Update, so its cooldown pauses until Restart or
            // Refresh reactivates it.
            Circle.SetActive(false);
        }
        Shadow.SetActive(true);
    }

    void CheckSKill () {
        Circle.SendMessage("CheckSkill");
    }

    void ShowShadow () {
        Shadow.SetActive(true);
    }

    void HideShadow () {
        Shadow.SetActive(false);
    }

    public void SetCD(float _cd)
    {
        // The float reaches Circle only if a component there has a matching SetCD method.
        Circle.SendMessage("SetCD", _cd);
    }
}
