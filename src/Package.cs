/*
 * A plain container for weapons, materials, skills, characters and the keys of equipped weapons.
 * The constructor only creates the empty collections.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武器仓库
/// </summary>
public class Package {
    public Dictionary<int, Weapon> weapons;
    public Dictionary<string, MaterialBase> materials;
    public List<int> currentEquips;
    public int MaxIndex;
    public Dictionary<string, Skill> skills;
    public Dictionary<int, Character> characters;

    public Package()
    {
        weapons = new Dictionary<int, Weapon>();
        materials = new Dictionary<string, MaterialBase>();
        // The 3 is only an initial capacity; the list still starts with no entries.
        currentEquips = new List<int>(3);
        skills = new Dictionary<string, Skill>();
        characters = new Dictionary<int, Character>();
    }
}
