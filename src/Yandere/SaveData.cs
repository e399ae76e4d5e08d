using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// Keeps whole objects in PlayerPrefs as JSON, one key each.
	/// </summary>
	public static class SaveData
	{
		public static T GetClass<T>(string key, T defaultValue)
		{
			string json = PlayerPrefs.GetString(key, "");
			if (json == "")
			{
				return defaultValue;
			}
			return JsonUtility.FromJson<T>(json);
		}

		public static void SetClass<T>(string key, T obj)
		{
			PlayerPrefs.SetString(key, JsonUtility.ToJson(obj));
			PlayerPrefs.Save();
		}
	}
}
