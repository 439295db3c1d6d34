using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// Base of the saved records. A record is kept as JSON in PlayerPrefs under its key; only its
/// public instance fields are written, so the static prefsKey stays out of the record.
/// </summary>
public class RWData
{
    /// <summary>
    /// An absent key gives a new record, which GameData.InitData treats as a first launch.
    /// </summary>
    public static T Load<T>(string key) where T : RWData, new()
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return new T();
        }
        return JsonMapper.ToObject<T>(PlayerPrefs.GetString(key));
    }

    /// <summary>
    /// Sets the key only; GameData.Save flushes PlayerPrefs once after all records.
    /// </summary>
    public void Save(string key)
    {
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        FieldInfo[] fields = GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < fields.Length; i++)
        {
            writer.WritePropertyName(fields[i].Name);
            JsonMapper.ToJson(fields[i].GetValue(this), writer);
        }
        writer.WriteObjectEnd();
        PlayerPrefs.SetString(key, writer.ToString());
    }
}
