/*
 * Serializable records for saved containers: an array of slots, each holding one item ID. Static
 * helpers write and read these records as files named after a container under the persistent data
 * path.
 */
using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;




[System.Serializable]
public class ItemSlotSaveData
{
    public ItemSlotSaveData(string id)
    {
        ItemID = id;
    }
    public string ItemID;

}
[System.Serializable]
public class ItemContainerSaveData
{
    public ItemSlotSaveData[] SavedSlots;

    /// <summary>
    /// Every entry starts as null, so a slot that is never filled stays null in the file.
    /// </summary>
    public ItemContainerSaveData (int numItems)
    {
        SavedSlots = new ItemSlotSaveData[numItems];
    }
}

public static class ItemSaveIO
{
    private static readonly string baseSavePath;

    static ItemSaveIO()
    {
        baseSavePath = Application.persistentDataPath;
    }

    public static void SaveItems(ItemContainerSaveData items, string fileName)
    {
        // For fileName "Inventory", the file is persistentDataPath + "/Inventory.dat".
        FileReadWrite.WriteToBinaryFile(baseSavePath + "/" + fileName + ".dat", items);
        
    }

    /// <summary>
    /// Returns null when nothing has been saved under that name yet; read errors still propagate to
    /// the caller.
    /// </summary>
    public static ItemContainerSaveData LoadItems(string fileName)
    {
        string path = baseSavePath + "/" + fileName + ".dat";

        if (File.Exists(path))
        {
           
                return FileReadWrite.ReadFromBinaryFile<ItemContainerSaveData>(path);


        } else
        {
            return null;
        }
    }
}
