/*
 * The popup kind that ShowPopupEvent carries; Help is its only value.
 */
namespace Client
{
    public enum PopupType
    {
        Help
    }
}
