/*
 * Handles the shop's SendMessage calls for one weapon slot, toggling its equipped marker E, its
 * description group (the halo) and its gem price. The null checks let slots without E or a
 * description ignore those messages.
 */
using UnityEngine;

public class ShopUnit : MonoBehaviour 
{
    public GameObject E;

    public GameObject DescriptionGroup;
    public GameObject GemIcon;
    public GameObject GemNumber;

	void HideGemIcon()
	{
		GemIcon.active = false;
		GemNumber.active = false;
    }
    
    void HideGrayBackground()
    {
    }

	void ShowHalo()
    {
        if (DescriptionGroup != null)
        {
            DescriptionGroup.SetActiveRecursively(true);
        }     
    }

    void HideHalo()
    {
        if (DescriptionGroup != null)
        {
            DescriptionGroup.SetActiveRecursively(false);
        }  
    }

    void FreshNumber(int Number)
    {
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void ShowE()
    {
        if (E != null)
        {
            E.active = true;
        }
    }

    void HideE()
    {
        if (E != null)
        {
            E.active = false;
        }
    }

}
