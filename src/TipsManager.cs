/*
 * Loads menu and battle loading tips from the bundled Xml/TipsInfo text asset and hands out random
 * ones. GetInstance creates the single instance lazily, and the constructor parses the file, so
 * both lists are filled before any GetTips call.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class TipsManager {

    /// <summary>
    /// Singleton instance
    /// </summary>
    private static TipsManager instance;

    /// <summary>
    /// Database in menu
    /// </summary>
    private List<string> menuTips;

    /// <summary>
    /// Database in battle
    /// </summary>
    private List<string> battleTips;

    public TipsManager() {
        ReadXMl();
    }

    /// <summary>
    /// Get Singleton Tips Manager.
    /// </summary>
    /// <returns></returns>
    public static TipsManager GetInstance() {
        if (instance == null) {
            instance = new TipsManager();
        }
        return instance;
    }

    /// <summary>
    /// Get a Random Tips String
    /// </summary>
    /// <returns></returns>
    public string GetTips() {
        int menuCnt = menuTips.Count;
        int battleCnt = battleTips.Count;
        // One index covers both lists, so every tip is equally likely. For example, with 3 menu
        // and 5 battle tips, 0 to 2 pick menu tips and 3 to 7 pick battleTips[n-3].
        int ranNum = UnityEngine.Random.Range(0, menuCnt + battleCnt);
        if (ranNum < menuCnt) {
            return menuTips[ranNum];
        } else {
            return battleTips[ranNum - menuCnt];
        }
    }

    public string GetTips(int type) {
        // Type 1 picks from the menu tips and type 2 from the battle tips; any other value returns
        // an empty string.
        switch (type) {
            case 1:
                return menuTips[UnityEngine.Random.Range(0, menuTips.Count)];
            case 2:
                return battleTips[UnityEngine.Random.Range(0, battleTips.Count)];
            default:
                return "";
        }
    }

    private void ReadXMl() {
        XmlDocument xmlDoc = new XmlDocument();
        // With a null resolver, the parser fetches no external references while loading.
        xmlDoc.XmlResolver = null;
        menuTips = new List<string>();
        battleTips = new List<string>();
        TextAsset textAsset = (TextAsset)Resources.Load("Xml/TipsInfo", typeof(TextAsset));
        xmlDoc.LoadXml(textAsset.text);
        XmlNode xn = xmlDoc.SelectSingleNode("Tips");

        XmlNodeList menuNodes = xn.SelectSingleNode("Menu").ChildNodes;
        XmlNodeList battleNodes = xn.SelectSingleNode("Battle").ChildNodes;
        foreach (XmlNode xn1 in menuNodes) {
            // Only element nodes named exactly "tips" are kept, so comments and whitespace under
            // Menu or Battle are skipped.
            if (typeof(XmlElement).Equals(xn1.GetType()) && "tips".Equals(xn1.Name)) {
                menuTips.Add(xn1.InnerText);
            }
        }
        foreach (XmlNode xn1 in battleNodes) {
            if (typeof(XmlElement).Equals(xn1.GetType()) && "tips".Equals(xn1.Name)) {
                battleTips.Add(xn1.InnerText);
            }
        }
    }
}
