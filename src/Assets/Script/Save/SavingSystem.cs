/*
 * Reads and writes the save as one JSON text file under Unity's persistent data path, overwriting
 * it whole on each save.
 */
using System.IO;
using UnityEngine;

public static class SavingSystem
{
    public static void SaveData(SaveManager _data)
    {
        SavedData data = new SavedData(_data);

        File.WriteAllText(Application.persistentDataPath + "/data.lol", JsonUtility.ToJson(data));
    }

    public static SavedData LoadData()
    {
        string path = Application.persistentDataPath + "/data.lol";
        // With no save file yet, null is returned rather than an empty SavedData.
        if (File.Exists(path))
        {
            SavedData data = JsonUtility.FromJson<SavedData>(File.ReadAllText(path));

            return data;
        }

        return null;
    }
}
