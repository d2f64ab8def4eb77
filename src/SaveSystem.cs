/*
 * Serializes the persistent data as JSON to player.pref under the platform's persistent data path
 * and reads it back. LoadPlayer returns null when the file is absent or JsonUtility throws
 * ArgumentException on its text. The caller then picks defaults.
 */
using System.IO;
using UnityEngine;

public static class SaveSystem
{
    public static void SaveData(persistentDataScript data)
    {
        string path = Application.persistentDataPath + "/player.pref";

        PlayerData pData = new PlayerData(data);

        File.WriteAllText(path, JsonUtility.ToJson(pData));
    }

    public static PlayerData LoadPlayer()
    {
        string path = Application.persistentDataPath + "/player.pref";
        if (File.Exists(path))
        {
            try
            {
                return JsonUtility.FromJson<PlayerData>(File.ReadAllText(path));
            }
            catch (System.ArgumentException)
            {
                Debug.LogError("Save file could not be read in " + path);
                return null;
            }
        }
        else
        {
            Debug.LogError("Save file not found in " + path);
            return null;
        }

    }

}
