/*
 * Stand-in for the engine's SystemInfo (a device id made once per data folder and kept there)
 * and QualitySettings (the level the code sets).
 */
using System;
using System.IO;

namespace UnityEngine
{
	public static class SystemInfo
	{
		static string s_Fallback;

		/// <summary>A stable id for this device: made once and kept in Application.persistentDataPath.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "DeviceId.txt");
				try
				{
					if (File.Exists(path))
					{
						string id = File.ReadAllText(path).Trim();
						if (id.Length > 0) return id;
					}
					string made = Guid.NewGuid().ToString("N");
					Directory.CreateDirectory(Application.persistentDataPath);
					File.WriteAllText(path, made);
					return made;
				}
				catch (IOException)
				{
					if (s_Fallback == null) s_Fallback = Guid.NewGuid().ToString("N");
					return s_Fallback;
				}
			}
		}
	}

	public enum QualityLevel { Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5 }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}
}
