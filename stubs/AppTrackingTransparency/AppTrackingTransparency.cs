// Stand-in for the AppTrackingTransparency (iOS tracking consent) plugin: the request answers at once with a status and fires its done event.
using System;
using UnityEngine;

public static class AppTrackingTransparency
{
    private static bool? _answer = true;

    public static event Action<bool?> OnAuthorizationRequestDone;

    public static bool? Status { get; private set; }

    // The answer the "player" gives to later requests; null means the prompt gave no answer.
    public static void SetAnswerForTest(bool? answer)
    {
        _answer = answer;
    }

    // Drops an earlier run's status and subscribers (not the test answer); EngineLoop.Reset calls it.
    internal static void Reset()
    {
        Status = null;
        OnAuthorizationRequestDone = null;
    }

    public static void RequestAuthorization()
    {
        Status = _answer;
        Debug.Log("[AppTrackingTransparency] authorization " + (Status.HasValue ? Status.Value.ToString() : "none"));
        OnAuthorizationRequestDone?.Invoke(Status);
    }
}
