/*
 * Writes an object to a file with BinaryFormatter, replacing any existing file, and reads it back.
 * Reading installs a binder that accepts only the requested root type and the item save-data
 * types. Any other type named in the stream stops deserialization with a SerializationException.
 */
using System;
using System.IO;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

public static class FileReadWrite
{
    public static void WriteToBinaryFile<T>(string filePath, T objectToWrite){
        using (Stream stream = File.Open(filePath, FileMode.Create))
        {
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.Serialize(stream, objectToWrite);
            stream.Close();
        }
    }
    /// <summary>
    /// FileMode.Open throws when the file is missing, so callers check that it exists first, as
    /// ItemSaveIO.LoadItems does.
    /// </summary>
    public static T ReadFromBinaryFile<T>(string filePath)
    {
        using (Stream stream = File.Open(filePath, FileMode.Open))
        {
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new SaveDataBinder(typeof(T));
            return (T)binaryFormatter.Deserialize(stream);
        }
    }

    private sealed class SaveDataBinder : SerializationBinder
    {
        private readonly Type[] allowedTypes;

        public SaveDataBinder(Type rootType)
        {
            allowedTypes = new Type[] { rootType, typeof(ItemContainerSaveData), typeof(ItemSlotSaveData), typeof(ItemSlotSaveData[]) };
        }

        /// <summary>
        /// Types are matched on full name alone; the assembly name in the stream is ignored.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in allowedTypes)
            {
                if (type.FullName == typeName)
                {
                    return type;
                }
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
