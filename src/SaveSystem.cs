/*
 * Writes and reads each character's PlayerData with BinaryFormatter at
 * persistentDataPath/Player.character followed by a slot suffix, and deletes such files. Loading
 * returns null when no file exists and limits deserialization through a nested binder.
 */
using System;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


public static class SaveSystem {

    public static void SavePlayer (PlayerStats playerStats, PlayerLeveling playerLeveling, string pathEnding, int charClass)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        string path = Application.persistentDataPath + "/Player.character" + pathEnding;
        // FileMode.Create overwrites any earlier save for the same suffix.
        using FileStream stream = new FileStream(path, FileMode.Create);

        PlayerData data = new PlayerData(playerStats, playerLeveling, charClass);

        formatter.Serialize(stream, data);

        stream.Close();
    }

    /// <summary>
    /// With the default empty suffix it reads Player.character with no slot number.
    /// </summary>
    public static PlayerData LoadPlayer(string pathEnding = "")
    {
        string path = Application.persistentDataPath + "/Player.character" + pathEnding;

        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // Only the types a save file holds may be deserialized
            formatter.Binder = new PlayerDataBinder();
            using FileStream stream = new FileStream(path, FileMode.Open);

            // The as cast gives null if the file holds some other root object.
            PlayerData data = formatter.Deserialize(stream) as PlayerData;
            stream.Close();

            return data;
            
        }else
        {
            Debug.Log("Save file not found in " + path);
            return null;
        }

    }

    public static void DeleteFile(string pathEnding)
    {
        try
        {
            File.Delete(Application.persistentDataPath + "/Player.character" + pathEnding); // Dot instead of _ for command to work
        }
        catch
        {
            Debug.LogError("Failed to delete a savefile");
        }
    }

    private sealed class PlayerDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only the simple assembly name is compared; the version and key parts after the first
            // comma are ignored.
            bool fromGame = assemblyName != null && assemblyName.Split(',')[0] == typeof(PlayerData).Assembly.GetName().Name;
            if ((fromGame && (typeName == typeof(PlayerData).FullName || typeName.StartsWith(typeof(ItemSlot).FullName)))
                || typeName == typeof(int).FullName || typeName == typeof(int[]).FullName)
            {
                // Returning null lets the formatter resolve the allowed type itself. PlayerData
                // and names starting with the ItemSlot type name must come from the game assembly,
                // while int and int[] may come from any assembly.
                return null;
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

}
