/*
 * Two data structs: a screen type to hide, a popup type with text.
 */
namespace Client.Components
{
    public struct HideScreenEvent
    {
        public ScreenType screenType;
    }

    public struct ShowPopupEvent
    {
        public PopupType popupType;
        public string text;
    }
}
