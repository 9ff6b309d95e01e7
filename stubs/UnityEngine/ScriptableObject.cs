// Stand-in for UnityEngine's ScriptableObject (Unity is not on this machine): a data asset; CreateInstance sends Awake and OnEnable as Unity does.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Messages.Send(so, Msg.Awake);
            Messages.Send(so, Msg.OnEnable);
            return so;
        }
    }
}
