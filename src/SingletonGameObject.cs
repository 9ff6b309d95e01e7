using UnityEngine;

namespace Client
{
    /// <summary>
    /// A MonoBehaviour of which the scene holds one; Instance creates its object when none exists.
    /// </summary>
    public abstract class SingletonGameObject<T> : MonoBehaviour where T : SingletonGameObject<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = (T)this;
            }
        }
    }
}
