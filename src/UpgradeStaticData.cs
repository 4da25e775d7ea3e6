/*
 * Loads per-weapon upgrade coefficients from the Weapon/WeaponGridUpgrade resource into a static
 * dictionary keyed by id. Lookups use the first two characters of the id they are given. The
 * instance is created lazily by Instance, whose constructor does the load.
 */
using System.Collections.Generic;

using System.Xml.Serialization;
using UnityEngine;

public class UpgradeStaticData : MonoBehaviour
{

    private static UpgradeStaticData m_Instance;


    private static Dictionary<string, ConfigUpgradeCoefficient> grid;

    public UpgradeStaticData()
    {
        List<ConfigUpgradeCoefficient> gridInfo = EntityTool.XML2Entity<List<
            ConfigUpgradeCoefficient>>("Weapon/WeaponGridUpgrade");

        grid = new Dictionary<string, ConfigUpgradeCoefficient>();

        foreach (ConfigUpgradeCoefficient var in gridInfo)
        {
            // A duplicate id throws and stops the load.
            grid.Add(var.id, var);
        }
    }

    public static UpgradeStaticData Instance()
    {
        if (object.ReferenceEquals(m_Instance, null))
        {
            m_Instance = new UpgradeStaticData();
        }

        return m_Instance;
    }


    void Start()
    {

    }

    /// <summary>
    /// "0305" looks up "03". An unknown prefix returns null, and an id shorter than two characters
    /// throws.
    /// </summary>
    public ConfigUpgradeCoefficient GetWeaponGridInfo(string _id)
    {
        if (grid.ContainsKey(_id.Substring(0, 2)))
        {
            return grid[_id.Substring(0, 2)];
        }
        return null;
    }
}

/// <summary>
/// One entry of the XML; each field is read from the attribute of the same name.
/// </summary>
public class ConfigUpgradeCoefficient
{

    [XmlAttribute]
    public string id;

    [XmlAttribute]
    public float grid_baseAttack;
    [XmlAttribute]
    public float grid_attackAddition;
    [XmlAttribute]
    public float grid_baseRate;
    [XmlAttribute]
    public float grid_rateAddition;

    [XmlAttribute]
    public float grid_basecrit;
    [XmlAttribute]
    public float grid_critAddition;
}
