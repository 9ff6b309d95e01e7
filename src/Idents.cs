namespace Client
{
    public static class Idents
    {
        public static class Team
        {
            /// <summary>
            /// Team ids are 0 and 1, so one int can index per-team data.
            /// </summary>
            public const int PlayerId = 0;
            public const int EnemyId = 1;
        }

        public static class Layers
        {
            public const int CharacterId = 10;
            public const int GroundId = 0;
            /// <summary>
            /// Each team has its own eye-area layer, 14 for A and 15 for B.
            /// </summary>
            public const int EyeAreaDetectA = 14;
            public const int EyeAreaDetectB = 15;
            public const int CharacterPuppet = 8;
        }

        public static class Anim
        {
            /// <summary>
            /// Static, not readonly, so these hold 0 until something assigns them.
            /// </summary>
            public static int arrowHit, fall, reset, isAttack, isWalk, playMusic, die;
        }
    }
}
