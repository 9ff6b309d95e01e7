/*
 * Whether shoot data lets the slingshot use a projectile type.
 */
namespace Client
{
    public enum SlingshotProjectileState
    {
        Available,
        Locked
    }
}
