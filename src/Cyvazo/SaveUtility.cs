using System.Runtime.Serialization.Formatters.Binary;

namespace Cyvazo
{
    public static class SaveUtility
    {
        /// <summary>
        /// One formatter shared by every save and load call.
        /// </summary>
        static private BinaryFormatter  formatter;
        /// <summary>
        /// Has a leading slash, so Path.Combine would treat it as rooted and drop any base path
        /// given before it.
        /// </summary>
        private const string nameFolder = "/CyvazoSaves";
        static                  bool    _cacheCheckForder;

        private static string GetPath(string name)
        {
            return null;
        }
        
        private static void CheckFolder()
        {
        }

        public static void Clear()
        {
        }


        public static void Save(object graph, string name)
        {
        }

        
        public static T Load<T>(string name)
        {
            return default(T);
        }
    }
}
