namespace Client.Components
{
    /// <summary>
    /// Marks a stone that the projectile stone system moves.
    /// </summary>
    public struct ProjectileStoneMotion
    {
    }
}
