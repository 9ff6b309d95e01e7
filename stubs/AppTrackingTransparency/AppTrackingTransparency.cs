// Stand-in for the AppTrackingTransparency (iOS tracking consent) plugin: the request is granted at once and fires its done event.
using System;
using UnityEngine;

public static class AppTrackingTransparency
{
    public static event Action<bool?> OnAuthorizationRequestDone;

    // Drops an earlier run's subscribers; EngineLoop.Reset calls it.
    internal static void Reset()
    {
        OnAuthorizationRequestDone = null;
    }

    public static void RequestAuthorization()
    {
        Debug.Log("[AppTrackingTransparency] authorization True");
        OnAuthorizationRequestDone?.Invoke(true);
    }
}
