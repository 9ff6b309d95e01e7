/*
 * Shared constants for team ids, physics layer numbers and animator parameter hashes, so systems
 * use these instead of literal numbers and strings.
 */
namespace Client
{
    public static class Idents
    {
        public static class Team
        {
            public const int PlayerId = 0;
            public const int EnemyId = 1;
        }

        public static class Layers
        {
            public const int CharacterId = 10;
            public const int GroundId = 0;
            /// <summary>
            /// GameService.GetEyeAreaLayerForTeam gives A to the player team's eye areas and B to
            /// every other team's.
            /// </summary>
            public const int EyeAreaDetectA = 14;
            public const int EyeAreaDetectB = 15;
            public const int CharacterPuppet = 8;
        }

        public static class Anim
        {
            /// <summary>
            /// The animator parameters' hashes, each parameter named as its field.
            /// </summary>
            public static int arrowHit, fall, reset, isAttack, isWalk, playMusic, die;

            /// <summary>
            /// The static constructor fills the hashes once before first use, so Animator calls
            /// take these ints without hashing the names again.
            /// </summary>
            static Anim()
            {
                arrowHit = UnityEngine.Animator.StringToHash("arrowHit");
                fall = UnityEngine.Animator.StringToHash("fall");
                reset = UnityEngine.Animator.StringToHash("reset");
                isAttack = UnityEngine.Animator.StringToHash("isAttack");
                isWalk = UnityEngine.Animator.StringToHash("isWalk");
                playMusic = UnityEngine.Animator.StringToHash("playMusic");
                die = UnityEngine.Animator.StringToHash("die");
            }
        }
    }
}
