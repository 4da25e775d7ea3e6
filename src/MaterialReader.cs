/*
 * The catalogue of evolution materials. The first Instance() call reads Material/MaterialInfo
 * (an XmlSerializer List<MaterialBase>: <ArrayOfMaterialBase><MaterialBase id name describe
 * dropDescription/>) through EntityTool.XML2Entity and decodes each four-digit id with Init.
 * GetMaterialById hands out a fresh clone with Num 1 on every call, since callers change Num on
 * what they get; an id the catalogue lacks gives null.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialReader
{
	#region property
	private static MaterialReader instance;

	private Dictionary<string, MaterialBase> materialPool;
	#endregion

	private MaterialReader()
	{
		materialPool = new Dictionary<string, MaterialBase>();

		List<MaterialBase> list = EntityTool.XML2Entity<List<MaterialBase>>("Material/MaterialInfo");
		if (list == null)
		{
			Debug.LogError("MaterialReader: Material/MaterialInfo could not be read");
			return;
		}

		foreach (MaterialBase material in list)
		{
			if (string.IsNullOrEmpty(material.id))
			{
				continue;
			}
			material.Init();
			// A repeated id keeps the later entry.
			materialPool[material.id] = material;
		}
	}

	public static MaterialReader Instance()
	{
		if (instance == null)
		{
			instance = new MaterialReader();
		}
		return instance;
	}

	/// <summary>
	/// A new object each call (Num 1), or null for an unknown or empty id.
	/// </summary>
	public MaterialBase GetMaterialById(string _id)
	{
		if (string.IsNullOrEmpty(_id) || !materialPool.ContainsKey(_id))
		{
			return null;
		}
		return materialPool[_id].Clone();
	}
}
