/*
 * Card display for one material. Init picks one of three frames from the star rating, turns on
 * that many star objects, writes the count and the name, and plays the material's animation
 * through MaterialManager at 0.3 scale. The two-argument Init stores the index and material first,
 * then runs the shared Init. RefreshNum changes only the count text.
 */
using UnityEngine;
using EasyMotion2D;

public class MaterialSprite : DisplaySpirit
{
	public GameObject		goldFrame;		//金色底纹
	public GameObject		silverFrame;	//银色底纹
	public GameObject		copperFrame;	//铜色底纹
	public GameObject[]		stars;			//星星集
	public SpriteText		nameText;		//材料名称文字
	public SpriteText		countText;		//材数量
	public SpriteAnimation	animation;		//动画

	public MaterialBase		material;		//材料实例
    public UIButton         mask;           //遮罩

    public void Init(string _index, MaterialBase _material)
    {
        index = _index;
        material = _material;
        Init();
    }

    public override void Init ()
    {
        // Stars 0 to 2 show the copper frame, 3 shows silver, and 4 or more show gold.
        if (material.star <= 2)
        {
            copperFrame.SetActive(true);
            goldFrame.SetActive(false);
            silverFrame.SetActive(false);
        }
        else if (material.star == 3)
        {
            copperFrame.SetActive(false);
            goldFrame.SetActive(false);
            silverFrame.SetActive(true);
        }
        else if (material.star > 3)
        {
            copperFrame.SetActive(false);
            goldFrame.SetActive(true);
            silverFrame.SetActive(false);
        }
        // All five stars are turned off first, then the first star-count ones are turned on. So
        // stars needs at least five entries, and a rating above the array length would index past
        // its end.
        for (int i = 0; i < 5; ++i)
        {
            stars[i].SetActive(false);
        }
        for (int i = 0; i < material.star; ++i)
        {
            stars[i].SetActive(true);
        }

        // The count text is optional here, while nameText and the animation are always used.
        if (countText != null)
        {
            countText.Text = "x" + material.Num;
        }

        nameText.Text = material.name;

        //设置动画
        MaterialManager.instacne.CreateMaterial(animation, new Vector3(0.3f,0.3f,0f), material);
    }

    public void RefreshNum(int _num)
    {
        countText.Text = "x" + _num;
    }
}
