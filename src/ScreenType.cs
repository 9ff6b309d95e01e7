/*
 * The screen that UiEventRegistry.HideScreen names in a HideScreenEvent.
 */
namespace Client
{
    public enum ScreenType
    {
        Settings
    }
}
