/*
 * Persists objects as BinaryFormatter files, one per name, in a folder under
 * Application.persistentDataPath. Save creates the folder on first use, and Clear deletes the
 * folder and resets that flag, so the next Save creates it again. Load returns default(T) when no
 * file exists.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Cyvazo
{
    public static class SaveUtility
    {
        static private BinaryFormatter  formatter;
        private const string nameFolder = "/CyvazoSaves";
        static                  bool    _cacheCheckForder;

        private static string GetPath(string name)
        {
            return Application.persistentDataPath + nameFolder + "/" + name;
        }
        
        private static void CheckFolder()
        {
            // After the first call CreateDirectory is not run again, until Clear resets the flag.
            if (_cacheCheckForder) return;
            Directory.CreateDirectory(Application.persistentDataPath + nameFolder);
            _cacheCheckForder = true;
        }

        public static void Clear()
        {
            var path = Application.persistentDataPath + nameFolder;
            if (Directory.Exists(path)) Directory.Delete(path, true);
            _cacheCheckForder = false;
        }


        public static void Save(object graph, string name)
        {
            CheckFolder();
            // A single formatter is created lazily and shared by Save and Load.
            formatter ??= new BinaryFormatter();
            using (var stream = File.Create(GetPath(name)))
            {
                formatter.Serialize(stream, graph);
            }
        }

        
        public static T Load<T>(string name)
        {
            var path = GetPath(name);
            // A missing file gives default(T), null for reference types, rather than an exception.
            if (!File.Exists(path)) return default(T);
            formatter ??= new BinaryFormatter();
            using (var stream = File.OpenRead(path))
            {
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
