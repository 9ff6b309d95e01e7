/*
 * A slingshot shooting state; None is its only value.
 */
namespace Client
{
    public enum ShootState
    {
        None
    }
}
