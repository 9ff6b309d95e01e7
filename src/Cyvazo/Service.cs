/*
 * Each closed type such as Service<Config> has its own static slot, so each T holds at most one
 * instance.
 */
namespace Cyvazo
{
    /// <summary>
    /// Simple service locator
    /// </summary>
    public sealed class Service<T>
        where T : class
    {
        private static T _instance;

        public static T Get(bool createIfNotExists = false)
        {
            if (_instance == null && createIfNotExists)
            {
                // Needs a public parameterless constructor. Set(null) empties the slot again.
                _instance = (T)System.Activator.CreateInstance(typeof(T));
            }

            return _instance;
        }

        public static void Set(T instance)
        {
            _instance = instance;
        }

        public static bool IsRegistered => _instance != null;
    }
}
