/*
 * Saves and loads the game's [Serializable] data classes with all their fields, private ones and
 * dictionaries included, as JSON text.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

public static class SerializationHelpers
{
    private static readonly JsonSerializerSettings kSettings = new JsonSerializerSettings
    {
        ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false }
    };

    public static void SerializeObjectToFile<T>(string path, T obj)
    {
        File.WriteAllText(path, JsonConvert.SerializeObject(obj, kSettings));
    }

    public static T DeserializeDataFromFile<T>(string path) where T : class
    {
        if (!File.Exists(path))
        {
            return null;
        }
        return DeserializeData<T>(File.ReadAllBytes(path));
    }

    public static T DeserializeData<T>(byte[] data) where T : class
    {
        try
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data), kSettings);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Could not read " + typeof(T).Name + ": " + e.Message);
            return null;
        }
    }
}
