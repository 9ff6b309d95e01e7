/*
 * Serializable enemy settings with one flag, canExitOfAttackDoorIfSelfHit, false by default.
 */
using System;

namespace Client
{
    [Serializable]
    public class EnemyConfig
    {
        public bool canExitOfAttackDoorIfSelfHit;
    }
}
