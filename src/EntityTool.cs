/*
 * Maps objects between a key–value profile store and other formats. Public instance properties of
 * int-family, string, float and List types, plus lists and dictionaries, are written to and read
 * from ProfileManager under keys built by joining a caller prefix, a type or collection name, a
 * member name and an index or dictionary key; each reader rebuilds values from those same keys.
 * Lists become numbered keys that readers walk until the first missing index, and dictionaries
 * keep a semicolon-joined key index under their bare name. A save and its load must use the same
 * prefix and names. The remaining methods convert entities to and from JSON with Newtonsoft.Json
 * and to and from XML with XmlSerializer and Unity's Resources folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 实体相关操作助手类
///
/// 1.存储实体类中成员为int string float类型，以及list类型的对象，只处理public类型的实例属性
///
/// 2.存储的字典集合中value值只能是int,string,float类型
///
/// 3.不支持子类，接口，基类类型的实体属性存储处理，如果实体类中包含实体子类，可以自己简单写递归处理方式，低效率
///
/// 4.依赖于ProfileManager,修改保存方式在该类中修改。
/// </summary>
public class EntityTool
{
	public EntityTool()
	{
	}

	/// <summary>
	/// 实体对象类中的值保存到Profile中。
	/// 如果相同的文件存率相同的属性，进行覆盖，不同之处会保存多个属性。
	/// </summary>
	/// <typeparam name="T">实体类类型名</typeparam>
	/// <param name="t">实体对象名</param>
	/// <param name="_profileKey">Profile中的键值</param>
	public static void Entity2Profile<T>(T t, string _profileKey) 
	{
		// Each key is _profileKey + typeof(T).Name + property name, so with prefix "save", a type
		// Player and a property Level the value goes to "savePlayerLevel". Properties of any type
		// outside the four branches below are skipped without a message.
		PropertyInfo[] p = typeof(T).GetProperties( BindingFlags.Instance | BindingFlags.Public );

		foreach (PropertyInfo tempPro in p)
		{
			string temptype=tempPro.PropertyType.ToString();
			string tempname=tempPro.Name;
			
			// Matching by type-name prefix means Int16 and Int64 also take this branch, so the
			// value is converted to int before it is stored.
			if (temptype.StartsWith("System.Int"))
			{
				ProfileManager.GetSingleton().SetInt(_profileKey + typeof(T).Name + tempPro.Name, Convert.ToInt32(tempPro.GetValue(t, null)));
			}
			else if (temptype.StartsWith("System.String"))
			{
				ProfileManager.GetSingleton().SetString(_profileKey + typeof(T).Name + tempPro.Name, (string)tempPro.GetValue(t, null));
			}
			else if (temptype.StartsWith("System.Single"))
			{
				ProfileManager.GetSingleton().SetFloat(_profileKey + typeof(T).Name + tempPro.Name, (float)tempPro.GetValue(t, null));
			}
			else if (temptype.StartsWith("System.Collections.Generic.List"))
			{
				System.Collections.IList list = (System.Collections.IList)tempPro.GetValue(t, null);
				
			
				// The list is stored with prefix _profileKey+typeof(T).Name and the property name
				// as list name, giving keys such as "savePlayerItems0" and "savePlayerItems1".
				// Profile2Entity and RemoveEntity walk these same keys.
				ListToProfile(list,tempPro.Name,_profileKey+typeof(T).Name);
				
			}
		}
	}
	
	/// <summary>
	/// 删除存储在ProfileManager中的实体对象
	/// </summary>
	/// <typeparam name="T">实体类类型名</typeparam>
	/// <param name="_profileKey">Profile中的键值</param>
	public static void RemoveEntity<T>(string _profileKey)
	{
		// Keys are built exactly as in Entity2Profile, so T and _profileKey must match the save
		// call for anything to be removed.
		PropertyInfo[] p = typeof(T).GetProperties( BindingFlags.Instance | BindingFlags.Public );
		
		foreach (PropertyInfo tempPro in p)
		{
			string tempname=tempPro.Name;
			
			// The scalar key is removed, and for list properties the items stored as key + index
			// are removed as well.
			ProfileManager.GetSingleton().DeleteKey(_profileKey + typeof(T).Name + tempPro.Name);
			
			if (tempPro.PropertyType.ToString().StartsWith("System.Collections.Generic.List"))
			{
				// Deletion walks indices from 0 and stops at the first missing key, the same rule
				// the loaders use to read lists.
				for (int i = 0; ProfileManager.GetSingleton().HasKey(_profileKey + typeof(T).Name + tempPro.Name + i); i++)
				{
					ProfileManager.GetSingleton().DeleteKey(_profileKey + typeof(T).Name + tempPro.Name + i);
				}
			}
		}
	}
	
	/// <summary>
	/// 将list集合存储到ProfileManager中
	/// </summary>
	/// <param name="list">集合</param>
	/// <param name="_listName">list的名称</param>
	/// <param name="_profileKey">Profile中的键值</param>
	public static void ListToProfile(IList list,string _listName,string _profileKey)
	{
		// An empty list writes nothing, and the element type is taken from list[0] alone, so every
		// item must share that type. Items from an earlier longer save are removed, since
		// loading reads until a missing index.
		if (list.Count > 0)
		{
			// The int-family test uses the runtime type name of list[0]. Each item then goes
			// through ToString and int.Parse, so a long outside the int range throws here.
			if (list[0].GetType().ToString().StartsWith("System.Int"))
			{
				for (int i = 0; i < list.Count; i++)
				{
					ProfileManager.GetSingleton().SetInt(_profileKey + _listName + i, int.Parse(list[i].ToString()));
				}
			}
			else if (list[0].GetType().Equals(typeof(string)))
			{
				for (int i = 0; i < list.Count; i++)
				{
					ProfileManager.GetSingleton().SetString(_profileKey + _listName + i, (string)list[i]);
				}
			}
			else if (list[0].GetType().Equals(typeof(float)))
			{
				for (int i = 0; i < list.Count; i++)
				{
					ProfileManager.GetSingleton().SetFloat(_profileKey + _listName + i, float.Parse(list[i].ToString()));
				}
			}
			else
			{
				// Nothing is written for any other element type, yet the cleanup loop below still
				// runs.
				Debug.LogWarning("List集合泛型类型不满足要求，请阅读EntityTool类的详细说明！");
			}
		}
		
		// Cleanup starts at list.Count: a list of 2 saved over an earlier list of 5 deletes
		// indices 2, 3 and 4. An empty list deletes every earlier item from index 0.
		for (int i = list.Count; ProfileManager.GetSingleton().HasKey(_profileKey + _listName + i); i++)
		{
			ProfileManager.GetSingleton().DeleteKey(_profileKey + _listName + i);
		}
	}
	
	/// <summary>
	/// 将字典集合存储到ProfileManager中
	/// 如果字典中的value值是实体类型，注意实体对象类中的属性个数以及类型是否完全相同，
	/// 如存在不同之处，会出现存储的过程中出现异常，但不会影响游戏的运行。
	/// </summary>
	/// <typeparam name="T">字典集合的泛型</typeparam>
	/// <param name="dir">字典集合</param>
	/// <param name="_dirname">字典名称</param>
	/// <param name="_profileKey">Profile中的键值</param>
	public static void Dictionary2Profile<T,E>(Dictionary<T,E> dir,string _dirname, string _profileKey)
	{
		// sb collects each stored key followed by ";", so keys 1 and 2 give "1;2;". That string
		// becomes the index Profile2Dictionary splits.
		StringBuilder sb=new StringBuilder();
		
		foreach (KeyValuePair<T,E> kvp in dir)
		{
			try
			{
				// The branch is chosen by each value's runtime type, and every scalar value is
				// stored at _profileKey+_dirname+key.
				if (kvp.Value.GetType().ToString().StartsWith("System.Int"))
				{
					ProfileManager.GetSingleton().SetInt(_profileKey+_dirname+kvp.Key, int.Parse(kvp.Value.ToString()));
				}
				else if (kvp.Value.GetType().Equals(typeof(string)))
				{
					ProfileManager.GetSingleton().SetString(_profileKey+_dirname+kvp.Key, kvp.Value.ToString());
				}
				else if (kvp.Value.GetType().Equals(typeof(float)))
				{
					ProfileManager.GetSingleton().SetFloat(_profileKey+_dirname+kvp.Key, float.Parse(kvp.Value.ToString()));
				}
				else
				{
					// Any other value is treated as an entity, so its properties land under
					// _profileKey+_dirname+key+typeof(E).Name+property. Profile2Entity<E> reads
					// them back from the same prefix.
					Entity2Profile<E>(kvp.Value, _profileKey+_dirname+kvp.Key);
				}
				
				// A key is appended only after its value was stored, so an entry whose store threw
				// is left out of the index and is not loaded back.
				sb.Append(kvp.Key.ToString());
				sb.Append(";");
			}
			catch
			{
				Debug.LogError("存储字典过程异常！");
			}
		}
		
		// The index is overwritten on each call, so a key absent from the current dictionary is no
		// longer read back, though its stored value remains. An empty dictionary stores "".
		ProfileManager.GetSingleton().SetString(_profileKey+_dirname,sb.ToString());
	}
	
	/// <summary>
	/// 从ProfileManager中获取实体对象
	/// </summary>
	/// <typeparam name="T">实体类类型名</typeparam>
	/// <param name="_profileKey">Profile中的键值</param>
	/// <returns>实体对象</returns>
	public static T Profile2Entity<T>(string _profileKey)
	{
		// CreateInstance<T> needs a public parameterless constructor. The new instance's property
		// values serve as fallbacks for keys that are absent.
		T entity = System.Activator.CreateInstance<T>();

		PropertyInfo[] p = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public );
		
		foreach (PropertyInfo tempPro in p)
		{
			string temptype=tempPro.PropertyType.ToString();
			string tempname=tempPro.Name;
			
			if (temptype.StartsWith("System.Int"))
			{
				// The stored int is turned back into the declared property type with
				// Convert.ChangeType, so a short or long property receives its own type. The
				// property's current value is passed as the fallback.
				tempPro.SetValue(entity, Convert.ChangeType(ProfileManager.GetSingleton().GetInt(_profileKey + typeof(T).Name + tempPro.Name, Convert.ToInt32(tempPro.GetValue(entity, null))), tempPro.PropertyType), null);
			}
			else if (temptype.StartsWith("System.String"))
			{
				tempPro.SetValue(entity, ProfileManager.GetSingleton().GetString(_profileKey + typeof(T).Name + tempPro.Name, (string)tempPro.GetValue(entity, null)), null);
			}
			else if (temptype.StartsWith("System.Single"))
			{
				tempPro.SetValue(entity, ProfileManager.GetSingleton().GetFloat(_profileKey + typeof(T).Name + tempPro.Name, (float)tempPro.GetValue(entity, null)), null);
			}
			else if (temptype.StartsWith("System.Collections.Generic.List"))
			{
				
				// Only single-argument generic types are handled; a List of an unsupported element
				// type keeps its constructor value after the warning.
				Type[] tempTypes=tempPro.PropertyType.GetGenericArguments();
				if (tempTypes.Length == 1)
				{
					int i=0;
					
					if (tempTypes[0].ToString().StartsWith("System.Int"))
				    {
						i=0;
						//创建一个新的list集合
						List<int> newList=new List<int>();
						
						// Items are read from index 0 until the first missing key, matching
						// ListToProfile's numbering. When no item key exists the property gets an
						// empty list, not null.
						while (ProfileManager.GetSingleton().HasKey(_profileKey + typeof(T).Name + tempPro.Name + i))
						{
							newList.Add(ProfileManager.GetSingleton().GetInt(_profileKey + typeof(T).Name + tempPro.Name + i, 0));
							
							i++;
						}
						
						tempPro.SetValue(entity, newList, null);
				    }
				    else if (tempTypes[0].Equals(typeof(string)))
				    {
						i=0;
						//创建一个新的list集合
						List<string> newList=new List<string>();
						
						while (ProfileManager.GetSingleton().HasKey(_profileKey + typeof(T).Name + tempPro.Name + i))
						{
							newList.Add(ProfileManager.GetSingleton().GetString(_profileKey + typeof(T).Name + tempPro.Name + i, null));
							
							i++;
						}
						
						tempPro.SetValue(entity, newList, null);
					}
					else if (tempTypes[0].Equals(typeof(float)))
					{
						i=0;
						//创建一个新的list集合
						List<float> newList=new List<float>();
						
						while (ProfileManager.GetSingleton().HasKey(_profileKey + typeof(T).Name + tempPro.Name + i))
						{
							newList.Add(ProfileManager.GetSingleton().GetFloat(_profileKey + typeof(T).Name + tempPro.Name + i, 0));
							
							i++;
						}
						
						tempPro.SetValue(entity, newList, null);
					}
					else
					{
						Debug.LogWarning("传入类型中存在不支持的属性，请阅读EntityTool类的详细说明！");
					}
				}
			}
		}
		
		return entity;
	}
	
	/// <summary>
	/// 将ProfileManager中的值转换成List集合
	/// </summary>
	/// <typeparam name="T">List的泛型</typeparam>
	/// <param name="_listName">List集合的名称</param>
	/// <param name="_profileKey">Profile中的键值</param>
	/// <returns>List集合</returns>
	public static IList Profile2List<T>(string _listName, string _profileKey)
	{
		// list stays null when T is not int-family, string or float, so the caller receives null
		// after the warning.
		IList list = null;
		
		int i=0;
		
		// For any int-family T the result is a List<int>. With prefix "save" and list name
		// "Scores", "saveScores0" and "saveScores1" are read, and reading stops at an absent
		// "saveScores2".
		if (typeof(T).ToString().StartsWith("System.Int"))
		{
			i=0;
			list=new List<int>();
			
			while (ProfileManager.GetSingleton().HasKey(_profileKey + _listName + i))
			{
				list.Add(ProfileManager.GetSingleton().GetInt(_profileKey + _listName + i, 0));
				
				i++;
			}
		}
		else if (typeof(T).Equals(typeof(string)))
		{
			i=0;
			list=new List<string>();
			
			while (ProfileManager.GetSingleton().HasKey(_profileKey + _listName + i))
			{
				list.Add(ProfileManager.GetSingleton().GetString(_profileKey + _listName + i, null));
				
				i++;
			}
		}
		else if (typeof(T).Equals(typeof(float)))
		{
			i=0;
			list=new List<float>();
			
			while (ProfileManager.GetSingleton().HasKey(_profileKey + _listName + i))
			{
				list.Add(ProfileManager.GetSingleton().GetFloat(_profileKey + _listName + i, 0));
				
				i++;
			}
		}
		else
		{
			Debug.LogWarning("传入泛型的类型不满足要求，请查看EntityTool类的详细说明！");
		}
	
		return list;
	}
	
	/// <summary>
	/// 将ProfileManager中的存储的值转换成字典集合
	/// </summary>
	/// <typeparam name="T">字典的key泛型</typeparam>
	/// <typeparam name="E">字典的value泛型</typeparam>
	/// <param name="_name">字典名称</param>
	/// <param name="_profileKey">Profile中的键值</param>
	/// <returns>字典集合</returns>
	public static Dictionary<T,E> Profile2Dictionary<T,E>(string _name, string _profileKey)
	{
		Dictionary<T,E> dir = new Dictionary<T, E>();
		IDictionary tempidir = null;
		
		//获取主键值
		string key=ProfileManager.GetSingleton().GetString(_profileKey+_name,string.Empty);
		
		// The index ends with ";", so "1;2;" splits into "1", "2" and a trailing empty string.
		// Each loop runs to keys.Length - 1 to skip that last element.
		string[] keys=key.Split(';');
		
		if (typeof(E).ToString().StartsWith("System.Int"))
	    {
			if (typeof(T).ToString().StartsWith("System.Int"))
				{
					tempidir=new Dictionary<int, int>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						// Keys are parsed back from their stored text with int.Parse or
						// float.Parse; string keys are used as they are.
						tempidir.Add(int.Parse(keys[i]), ProfileManager.GetSingleton().GetInt(_profileKey+_name+keys[i]));
					}
				}
				else if (typeof(T).Equals(typeof(float)))
				{
					tempidir=new Dictionary<float, int>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						tempidir.Add(float.Parse(keys[i]), ProfileManager.GetSingleton().GetInt(_profileKey+_name+keys[i]));
					}
				}
				else if (typeof(T).Equals(typeof(string)))
				{
					tempidir=new Dictionary<string, int>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						tempidir.Add(keys[i], ProfileManager.GetSingleton().GetInt(_profileKey+_name+keys[i]));
					}
				}
	    }
	    else if (typeof(E).Equals(typeof(string)))
		{
				if (typeof(T).ToString().StartsWith("System.Int"))
				{
					tempidir=new Dictionary<int, string>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						tempidir.Add(int.Parse(keys[i]), ProfileManager.GetSingleton().GetString(_profileKey+_name+keys[i]));
					}
				}
				else if (typeof(T).Equals(typeof(float)))
				{
					tempidir=new Dictionary<float, string>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						tempidir.Add(float.Parse(keys[i]), ProfileManager.GetSingleton().GetString(_profileKey+_name+keys[i]));
					}
				}
				else if (typeof(T).Equals(typeof(string)))
				{
					tempidir=new Dictionary<string, string>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						tempidir.Add(keys[i], ProfileManager.GetSingleton().GetString(_profileKey+_name+keys[i]));
					}
				}
		}
		else if (typeof(E).Equals(typeof(float)))
		{
				if (typeof(T).ToString().StartsWith("System.Int"))
				{
					tempidir=new Dictionary<int, float>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						tempidir.Add(int.Parse(keys[i]), ProfileManager.GetSingleton().GetFloat(_profileKey+_name+keys[i]));
					}
				}
				else if (typeof(T).Equals(typeof(float)))
				{
					tempidir=new Dictionary<float, float>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						tempidir.Add(float.Parse(keys[i]), ProfileManager.GetSingleton().GetFloat(_profileKey+_name+keys[i]));
					}
				}
				else if (typeof(T).Equals(typeof(string)))
				{
					tempidir=new Dictionary<string, float>();
					
					for (int i = 0; i < keys.Length - 1; i++)
					{
						tempidir.Add(keys[i], ProfileManager.GetSingleton().GetFloat(_profileKey+_name+keys[i]));
					}
				}
		}
		else
		{
			// For any other E, each value is rebuilt by Profile2Entity<E> with prefix
			// _profileKey+_name+key, mirroring the entity branch of Dictionary2Profile.
			if (typeof(T).ToString().StartsWith("System.Int"))
			{
				tempidir=new Dictionary<int, E>();
				
				for (int i = 0; i < keys.Length - 1; i++)
				{
					tempidir.Add(int.Parse(keys[i]), Profile2Entity<E>(_profileKey+_name+keys[i]));
				}
			}
			else if (typeof(T).Equals(typeof(float)))
			{
				tempidir=new Dictionary<float, E>();
				
				for (int i = 0; i < keys.Length - 1; i++)
				{
					tempidir.Add(float.Parse(keys[i]), Profile2Entity<E>(_profileKey+_name+keys[i]));
				}
			}
			else if (typeof(T).Equals(typeof(string)))
			{
				tempidir=new Dictionary<string, E>();
				
				for (int i = 0; i < keys.Length - 1; i++)
				{
					tempidir.Add(keys[i], Profile2Entity<E>(_profileKey+_name+keys[i]));
				}
			}
		}
		
		// tempidir stays null when T matches no branch, and the cast then yields null. Otherwise
		// the concrete dictionary built above must be exactly Dictionary<T,E> for the cast to
		// succeed.
		dir=(Dictionary<T,E>)tempidir;

		return dir;
	}
	
	/// <summary>
	/// 将实体对象类转换成Json字符串格式
	/// </summary>
	/// <typeparam name="T">实体类类型名</typeparam>
	/// <param name="t">实体对象</param>
	/// <returns>Json字符串格式</returns>
	public static string Entity2JsonString<T>(T t)
	{
		try
		{
			// A serialization failure is logged and turned into a null result instead of
			// propagating.
			return JsonConvert.SerializeObject(t);
		}
		catch (Exception ex)
		{
			Debug.LogError("实体类转换成Json字符串格式时异常" + ex.Message);
			return null;
		}
	}
	
	/// <summary>
	/// 将Json字符串格式解析成实体对象
	/// </summary>
	/// <typeparam name="T">实体类类型名</typeparam>
	/// <param name="_jsonStr">Json字符串格式</param>
	/// <returns>实体对象</returns>
	public static T JsonString2Entity<T>(string _jsonStr)
	{
		try
		{
			// A parse failure is logged, and default(T) is returned, which is null for reference
			// types.
			return JsonConvert.DeserializeObject<T>(_jsonStr);
		}
		catch (Exception ex)
		{
			Debug.LogError("Json格式字符串解析成实体对象时异常" + ex.Message);
			return default(T);
		}
	}
	
	/// <summary>
	/// 将XML节点中的数据转换成Json格式的字符串
	/// 注意：多级目录中取根节点，Resources.Load(_xmlName, typeof(TextAsset))中必须要写明文件的完整路径，如Resources.Load("config/0000", typeof(TextAsset))，
	/// _node中必须要写00000这一级节点，该方法才能解析到
	/// </summary>
	/// <param name="_xmlName">XML文件的名字</param>
	/// <param name="_node">XML节点名称</param>
	/// <returns>Json格式的字符串</returns>
	public static string XML2JsonString(string _xmlName, params string[] _node)
	{
		// Resources.Load takes a path relative to a Resources folder, without extension.
		TextAsset tx = (TextAsset)Resources.Load(_xmlName, typeof(TextAsset));
		XmlDocument doc = new XmlDocument();
		// With XmlResolver set to null, the document does not resolve external resources such as
		// DTDs while loading.
		doc.XmlResolver = null;
		
		doc.LoadXml(tx.text);
		XmlNode root = doc;
		
		// Each name is an XPath expression evaluated against the node the previous step selected,
		// so ("config", "item") picks the item child of the root config element. With no names,
		// the whole document is converted.
		for (int i = 0; i < _node.Length; i++)
		{
			root = root.SelectSingleNode(_node[i]);
		}
		
		// SerializeXmlNode keeps the selected node's name as the outer JSON property.
		return JsonConvert.SerializeXmlNode(root);
	}
	
	/// <summary>
	/// 将实体对象类转换成XML格式
	/// </summary>
	/// <typeparam name="T">实体类类型名</typeparam>
	/// <param name="t">实体对象</param>
	/// <param name="_filename">XML名字</param>
	public static void Entity2XML<T>(T t, string _filename)
	{
		// The file is written under Application.dataPath + "/Resources/", and FileMode.Create
		// replaces any file of that name. XML2Entity loads through Resources.Load, which takes the
		// name without extension, so a file saved as "level.xml" is read back as "level".
		using (FileStream fs = new FileStream(Application.dataPath + "/Resources/" + _filename, FileMode.Create, FileAccess.ReadWrite))
		{
			XmlWriterSettings setting = new XmlWriterSettings();
			
			setting.Encoding = Encoding.UTF8;
			setting.Indent = true;
			
			XmlWriter xw = XmlWriter.Create(fs, setting);
			
			XmlSerializer xz = new XmlSerializer(typeof(T));
			xz.Serialize(xw, t);
			
			fs.Close();
		}
	}
	
	/// <summary>
	/// XML格式文件转换成实体对象
	/// </summary>
	/// <typeparam name="T">实体类类型名</typeparam>
	/// <param name="_filename">XML名字</param>
	/// <returns>实体对象</returns>
	public static T XML2Entity<T>(string _filename)
	{
		T t;
		
		t = default(T);
		
		try
		{
			// The asset text is re-encoded as UTF-8 bytes so XmlSerializer can read it from a
			// stream. A missing asset or a deserialization error is caught and logged, leaving t
			// at default(T).
			TextAsset ta = (TextAsset)Resources.Load(_filename);
			byte[] data = Encoding.UTF8.GetBytes(ta.text);
			
			using (MemoryStream ms = new MemoryStream(data))
			{
				XmlSerializer xs = new XmlSerializer(typeof(T));
				
				t = (T)xs.Deserialize(ms);
				
				ms.Close();
			}
		}
		catch (Exception ex)
		{
			Debug.Log("XML文件反序列化过程中出现异常 :" + ex.Message);
		}
		
		return t;
	}
}
