/*
 * Picks the kind of health bar: an enemy's or a boss's.
 */
namespace Client
{
    public enum HealthBarType
    {
        Enemy,
        Boss
    }
}
