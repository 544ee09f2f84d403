using System;
using System.Globalization;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

namespace LANTAVAN.Utilities
{
    /// <summary>
    /// The game's own files under Application.persistentDataPath, in an optional sub-folder. Values are
    /// stored as JSON (LitJson); bytes are the JSON's UTF-8.
    /// </summary>
    public static class FileIO
    {
        #region Construction

        /// <summary>
        /// Dates are written in the round-trip format, so a saved DateTime reads back with its
        /// milliseconds and kind.
        /// </summary>
        static FileIO()
        {
            JsonMapper.RegisterExporter<DateTime>((value, writer) => writer.Write(value.ToString("o", CultureInfo.InvariantCulture)));
            JsonMapper.RegisterImporter<string, DateTime>(value => DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
        }

        #endregion

        #region Files

        /// <summary>
        /// The full path of a file, in the folder when one is given.
        /// </summary>
        public static string GetPath(string name, string folder = "")
        {
            return Path.Combine(Application.persistentDataPath, folder ?? string.Empty, name);
        }

        public static bool FileExists(string name, string folder = "")
        {
            return File.Exists(GetPath(name, folder));
        }

        /// <summary>
        /// Reads a file as a string or as byte[].
        /// </summary>
        public static T ReadFromDisk<T>(string name, string folder = "")
        {
            string path = GetPath(name, folder);
            if (typeof(T) == typeof(byte[]))
            {
                return (T)(object)File.ReadAllBytes(path);
            }
            return (T)(object)File.ReadAllText(path);
        }

        public static void WriteToDisk(string data, string name, string folder = "")
        {
            WriteToDisk(Encoding.UTF8.GetBytes(data), name, folder);
        }

        /// <summary>
        /// Creates the folder when needed and replaces the file.
        /// </summary>
        public static void WriteToDisk(byte[] data, string name, string folder = "")
        {
            string path = GetPath(name, folder);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        public static void DeleteFile(string name)
        {
            File.Delete(GetPath(name));
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Any value as JSON; a plain value (a date, a number, null) is written on its own.
        /// </summary>
        public static string SerializeToString(object value)
        {
            StringBuilder json = new StringBuilder();
            JsonMapper.ToJson(value, new JsonWriter(json) { Validate = false });
            return json.ToString();
        }

        public static byte[] SerializeToBytes(object value)
        {
            return Encoding.UTF8.GetBytes(SerializeToString(value));
        }

        /// <summary>
        /// Reads back what SerializeToString wrote. LitJson reads only arrays and objects at the top, so
        /// the value is read as the single entry of an array.
        /// </summary>
        public static T Deserialize<T>(string data)
        {
            return JsonMapper.ToObject<T[]>("[" + data + "]")[0];
        }

        public static T Deserialize<T>(byte[] data)
        {
            return Deserialize<T>(Encoding.UTF8.GetString(data));
        }

        #endregion
    }
}
