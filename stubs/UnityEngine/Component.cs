// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity is not on this machine): lookups through the owning GameObject, enabled state, Awake/OnEnable/OnDisable and coroutines.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Only these lookups exist in this stub; Unity's Component also offers CompareTag,
    /// TryGetComponent, GetComponents and SendMessage.
    /// </summary>
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner?.transform;

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        internal override string GetName() => owner is null ? base.GetName() : owner.name;

        internal override void SetName(string value)
        {
            if (!(owner is null))
            {
                owner.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        internal bool awoken;
        internal bool started;
        internal bool isOn;
        internal bool destroying;
        internal int order;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue != value)
                {
                    enabledValue = value;
                    RefreshState();
                }
            }
        }

        public bool isActiveAndEnabled => isOn;

        // Awake once the object is first active, then OnEnable/OnDisable whenever "enabled and active" flips.
        internal void RefreshState()
        {
            if (destroyed)
            {
                return;
            }
            var active = !destroying && owner.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Messages.Send(this, Msg.Awake);
                active = !destroyed && !destroying && owner.activeInHierarchy;
            }
            var on = active && enabledValue;
            if (on != isOn)
            {
                isOn = on;
                Messages.Send(this, on ? Msg.OnEnable : Msg.OnDisable);
            }
            if (!active && this is MonoBehaviour mb)
            {
                EngineLoop.StopCoroutines(mb);
            }
        }
    }

    /// <summary>
    /// Only StartCoroutine with an IEnumerator exists here; Unity's MonoBehaviour also has
    /// StopCoroutine, StopAllCoroutines and Invoke.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine);
        }
    }
}
