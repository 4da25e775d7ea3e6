/*
 * MaterialBase describes one crafting material whose id encodes its type, index and star rating.
 * Init decodes these values from a four-character id. The count is stored encoded through
 * DataEncry and read back through Num. GetPrice maps the star rating to a value, GetSaveId appends
 * the count to the id, and Clone copies the text fields, runs Init on the copy, then copies the count.
 */
using System.Xml.Serialization;
using UnityEngine;
using EasyMotion2D;

public class MaterialBase
{
    [XmlAttribute]
    public string       id;                         //材料id
    [XmlAttribute]
    public string       name;                       //材料名称
    public int          star;                       //材料星级
    public MATERIAL_TYPE type;                      //材料类型
    public int          index;                      //材料下标
    [XmlAttribute]
    public string       describe;                   //材料描述
    [XmlAttribute]
    public string       dropDescription;     //掉落描述
    private int         num;                        //材料个数

    public int Num
    {
        get { return DataEncry.IntDecry(num); }
        set { num = DataEncry.IntEncry(value); }
    }

    //从ID初始化数据
    public void Init()
    {
        // For example, id "0213" gives type 2, index 1 and star 3, and also sets Num to 1. Ids of
        // any other length leave every field unchanged.
        if(id.Length == 4)
        {
            // int.Parse throws if any of these characters is not a digit.
            type = (MATERIAL_TYPE)int.Parse(id.Substring(0,2));
            index = int.Parse(id.Substring(2,1));
            star = int.Parse(id.Substring(3,1));

            Num = 1;
        }
    }

    //获得材料的价值，
    public int GetPrice()
    {
        int price = 0;
        // Star 2 is worth 500, 3 is worth 1000, 4 is worth 2000 and 5 is worth 4000. Any other
        // rating, such as 0 or 1, is worth 500.
        switch(star)
        {
        case 2:
            price = 500;
            break;
        case 3:
            price = 1000;
            break;
        case 4:
            price = 2000;
            break;
        case 5:
            price = 4000;
            break;
        default:
            price = 500;
            break;
        }

        return price;
    }

    //返回用于保存的ID，包括数量
    public string GetSaveId()
    {
        // For example, id "0213" with Num 5 gives "02135". Counts of 10 or more add extra digits.
        return id + Num;
    }

    //克隆数据
    public MaterialBase Clone()
    {
        MaterialBase mat = new MaterialBase();
        mat.id = id;
        mat.describe = describe;
        mat.dropDescription = dropDescription;
        mat.name = name;
        mat.Init();
        mat.Num = Num;
        return mat;
    }
}
