using Client.Components;
using Leopotam.Ecs;

namespace Client
{
    /// <summary>
    /// Turns UI requests from MonoBehaviours into event entities for the UI systems of the world.
    /// </summary>
    public static class UiEventRegistry
    {
        public static void HideScreen(EcsWorld world, ScreenType screenType)
        {
            world.NewEntity().Get<HideScreenEvent>().screenType = screenType;
        }

        public static void ShowPopup(EcsWorld world, PopupType popupType, string text)
        {
            ref var popup = ref world.NewEntity().Get<ShowPopupEvent>();
            popup.popupType = popupType;
            popup.text = text;
        }
    }
}
