using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Loads the JSON data tables shipped under Resources/Data and saves the options.
/// Objects come back as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as int,
/// long or double.
/// </summary>
public class FileIO
{
	private static FileIO inst = null;
	public static FileIO Instance()
	{
		if (inst == null)
			inst = new FileIO();
		return inst;
	}

	/// <summary>
	/// A language-dependent table: the path ends with '/' and the file is named after the current
	/// app language, e.g. "Data/Popup/" reads Data/Popup/EN. A language whose file is absent reads
	/// the English file.
	/// </summary>
	public Dictionary<string, object> loadJsonData(string path)
	{
		TextAsset text = Resources.Load<TextAsset>(path + GlobalData.langStrPath[GlobalData.AppLanguage]);
		return Parse(text != null ? text : Resources.Load<TextAsset>(path + "EN"));
	}

	public Dictionary<string, object> loadJsonDataTxt(string path)
	{
		return Parse(Resources.Load<TextAsset>(path));
	}

	static Dictionary<string, object> Parse(TextAsset text)
	{
		using (JsonDocument doc = JsonDocument.Parse(text.text))
		{
			return ToObject(doc.RootElement) as Dictionary<string, object>;
		}
	}

	public void OptionSave()
	{
		SettingData.Instance().SaveData();
	}

	static object ToObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dic[p.Name] = ToObject(p.Value);
				return dic;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				int i;
				long l;
				if (e.TryGetInt32(out i)) return i;
				if (e.TryGetInt64(out l)) return l;
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
