using UnityEngine;

namespace Client.Components.Ui
{
    /// <summary>
    /// The scene object an UI entity drives.
    /// </summary>
    public struct UiView
    {
        public GameObject instance;
    }

    /// <summary>
    /// The UI entity was made this frame.
    /// </summary>
    public struct UiNew
    {
    }

    /// <summary>
    /// The UI entity is closing; its view goes once it has finished hiding.
    /// </summary>
    public struct UiWillDestroy
    {
    }
}
