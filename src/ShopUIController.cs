/*
 * Fills the gem-pack count, price and discount labels from its arrays at start. Packs chosen
 * through Invoke_Purchase credit gems to GameRunningData's user only while freeGem is set.
 */
using UnityEngine;

public class ShopUIController : MonoBehaviour 
{
    public GameObject[] GemNums;
    public GameObject[] Moneys;
    [HideInInspector]
    public int[] gemNums = {20, 45, 80, 100, 150, 450};
    [HideInInspector]
    public float[] moneys = {0.99f, 1.99f, 3.99f, 5.99f, 9.99f, 19.99f};
    public GameObject[] Dis;
    public GameObject[] Discounts;
    [HideInInspector]
    public float[] discounts = { 1f, 1f, 1f, 1f, 0.4f, 1f};


    public static ShopUIController Instance;
    [HideInInspector]
    public int currentPurchaseIndex = -1;

    [HideInInspector]
    public bool freeGem = false;

    void Start () 
    {
        Instance = this;
        SetGemNums(gemNums);
        SetMoneys(moneys);
        SetDiscount(discounts);
        
    }

    /// <summary>
    /// Loops over the label arrays, so the arrays passed to this method and to SetMoneys must be at
    /// least as long.
    /// </summary>
    public void SetGemNums(int[] _nums)
    {
        for (int i = 0; i < GemNums.Length; i++)
        {
            SpriteText displayGemNum = GemNums[i].GetComponent<SpriteText>();
            displayGemNum.text = "" + _nums[i];
        }
    }

    public void SetMoneys(float[] _moneys)
    {
        for (int i = 0; i < Moneys.Length; i++)
        {
            SpriteText displayMoney = Moneys[i].GetComponent<SpriteText>();
            displayMoney.text = "$" + _moneys[i];
        }
    }

    /// <summary>
    /// Loops over _discount, so Dis and Discounts need at least as many entries. Exactly 1 hides
    /// the badge; any other value shows it, e.g. 0.4 prints as 40%.
    /// </summary>
    public void SetDiscount(float[] _discount)
    {
        for (int i = 0; i < _discount.Length; i++)
        {
            if (_discount[i] == 1)
            {
                Dis[i].SetActiveRecursively(false);
            }
            else
            {
                Dis[i].SetActiveRecursively(true);
                Discounts[i].GetComponent<SpriteText>().text = "" + (int)(_discount[i] * 100) + "%";
            }
        }
    }

    /// <summary>
    /// The index is 1-based: "1" selects gemNums[0], 20 gems. int.Parse throws on non-numeric text.
    /// </summary>
    public void Invoke_Purchase(string _index)
    {
        currentPurchaseIndex = int.Parse(_index);

        Purchase();
    }

    public void Purchase()
    {
        if (freeGem)
        {
            PurchaseGemSuccess();
            return;
        }
    }

    public void PurchaseGemSuccess()
    {
        // -1 means no pack was chosen, and nothing is credited.
        if (currentPurchaseIndex == -1)
            return;

        Debug.Log("Buy Gem" + gemNums[currentPurchaseIndex - 1] + "Succes!");

        GameRunningData.m_pIns.userInfo.gem += gemNums[currentPurchaseIndex-1];
    }


}
