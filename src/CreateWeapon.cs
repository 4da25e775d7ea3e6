/*
 * Drives a weapon picker with a text label. currentIndex wraps over 0–12, and color and star are
 * kept in step with two toggle buttons. Every change goes through check or its own rules, then
 * Createweapon rebuilds the label. CreatWp shows a result dialog.
 */
using UnityEngine;

public class CreateWeapon : MonoBehaviour
{
    int currentIndex;
    int color;
    int star;
    Weapon weapon;
    public UIStateToggleBtn colorBtn;
    public UIStateToggleBtn starBtn;

    public SpriteText text;

    public GameObject weaponSprite;

    private void Start()
    {
        currentIndex = 0;
        color = 1;
        star = 3;
        colorBtn.PlayAnim(1);
        text.Text = string.Empty;
        Createweapon();
    }

    void Next()
    {
        // Wraps forward: 12 goes to 0, so 13 indices exist.
        if (currentIndex >= 12)
        {
            currentIndex = 0;
        }
        else
        {
            currentIndex++;
        }
        // check runs before Createweapon so the label uses the color and star reset for the new
        // index.
        check();
        Createweapon();
    }

    void Pre()
    {
        if (currentIndex <= 0)
        {
            currentIndex = 12;
        }
        else
        {
            currentIndex--;
        }
        check();
        Createweapon();
    }

    /// <summary>
    /// Star ranges depend on index: 0 and 11 cycle 1–3, 12 cycles 2–4, and others 3–5. star is read
    /// back from the zero-based animation index plus one, so star 3 at index 5 plays anim 3 and
    /// becomes 4.
    /// </summary>
    void ChangeStar()
    {
        // Index 3 is locked to 5 stars on this button, as check sets it.
        if (currentIndex == 3)
        {
            starBtn.PlayAnim(4);
            star = 5;
            Createweapon();
            return;
        }
        else if (currentIndex == 0 || currentIndex == 11)
        {
            if (star >= 3)
            {
                starBtn.PlayAnim(0);
                star = 1;
            }
            else
            {
                starBtn.PlayAnim(++star - 1);  //因為是字串不是陣列是以0為開始
                star = starBtn.CurAnimIndex + 1;
            }

        }
        else if (currentIndex == 12)
        {

            if (star >= 4)
            {
                starBtn.PlayAnim(1);
                star = 2;               
            }
            else
            {               
                starBtn.PlayAnim(++star - 1);  //因為是字串不是陣列是以0為開始
                star = starBtn.CurAnimIndex + 1;
            }
        }
        else
        {
            if (star >= 5)
            {
                starBtn.PlayAnim(2);
                star = 3;                
            }
            else
            {
                starBtn.PlayAnim(++star - 1);  //因為是字串不是陣列是以0為開始
                star = starBtn.CurAnimIndex + 1;
            }
            
        }                
        Createweapon();
    }



    void ChangeColor()
    {

        // Index 3 stays white. This branch returns before Createweapon, so the label is not
        // refreshed.
        if (currentIndex == 3)
        {
            colorBtn.PlayAnim(0);
            color = 0;
            return;
        }
        else
        {

            // Colors 1–3 cycle, and the animation index equals the color value, so 3 wraps to 1.
            if (color == 3)
            {
                colorBtn.PlayAnim(1);
                color = 1;
            }
            else
            {
                colorBtn.PlayAnim(++color);  //因為是字串不是陣列是以0為開始
                color = colorBtn.CurAnimIndex;
            }
            Debug.Log(color);
        }
        Createweapon();
    }

    void check()
    {
        // Index 3 forces white (0) and 5 stars. Any other index leaves white for red and resets
        // the star to 3.
        if (currentIndex == 3)
        {
            colorBtn.PlayAnim(0);
            starBtn.PlayAnim(4);
            color = 0;
            star = 5;
        }
        else
        {
            if (color == 0)
            {
                colorBtn.PlayAnim(1);
                color = 1;
            }
            starBtn.PlayAnim(2);
            star = 3;
        }
    }



    void Createweapon()
    {
        // Pads to two digits: index 7, color 2, star 4 gives id "0724".
        string str = (currentIndex >= 10) ? string.Empty + currentIndex : "0" + currentIndex;

        string id = str + color + star;

        string name = string.Empty;
        switch (color)
        {
            case 0: name = "白"; break;
            case 1: name = "紅"; break;
            case 2: name = "藍"; break;
            case 3: name = "緑"; break;
            default: name = "白"; break;
        }

        text.Text = "武器 " + id + "：" + name + "色" + star + "星";
    }

    void CreatWp()
    {
        try
        {
            // Only the dialog call sits inside try, so the failure dialog appears only when this
            // first Init throws.
            DialogManager.instance.Init(string.Empty, "創建成功", null);

        }
        catch (System.Exception err)
        {
            Debug.Log(err.Message);
            DialogManager.instance.Init(string.Empty, "創建失敗", null);
        }
    }

}
