/*
 * A shared wave settings asset. It holds the range of score added per wave item and the rule that
 * turns a wave's starting unit count into the count used once the player's units level is high
 * enough. Method A offsets the start count by the level. Method B ignores the start count and adds
 * a random term to the level. OnValidate clamps the nested settings whenever the asset is edited.
 */
using UnityEngine;

namespace Client {
    [CreateAssetMenu(fileName = "WavePointSharedConfig", menuName = "Configs/WavePointSharedConfig", order = 51)]
    public sealed class WavePointSharedConfig : ScriptableObject {
        public GetWaveUnitsCountConfig getWaveUnitsCountConfig;
        /// <summary>
        /// Added to a wave item's score, growing from min to max with the wave.
        /// </summary>
        public float minScoreAdd;
        public float maxScoreAdd;

        /// <summary>
        /// Unity calls OnValidate only on the asset itself, so it is passed on by hand to the
        /// nested serializable classes.
        /// </summary>
        private void OnValidate() {
            getWaveUnitsCountConfig.OnValidate();
        }

        /// <summary>
        /// The player's upgrade a wave item is scored by: its level, counted from 1.
        /// </summary>
        public float GetScore(UpgradeSaves upgradeSaves, ScoreType scoreType) {
            switch(scoreType) {
                case ScoreType.Hp:
                    return upgradeSaves.hpLevel + 1;
                case ScoreType.Damage:
                    return upgradeSaves.damageLevel + 1;
                default:
                    // The default branch covers Units and any other value.
                    return upgradeSaves.unitsLevel + 1;
            }
        }

        public enum ScoreType {
            Units,
            Hp,
            Damage
        }

        [System.Serializable]
        public sealed class GetWaveUnitsCountConfig {
            public int needPlayerUnitsLevelForApply;
            [Space]
            public Method method;
            public MethodAConfig methodAConfig;
            public MethodBConfig methodBConfig;

            public int Get(int startCount, int playerUnitsLevel) {
                // Below the threshold the start count is kept. For example, with 3 needed and
                // level 2, the count stays at startCount.
                if(playerUnitsLevel < needPlayerUnitsLevelForApply)
                    return startCount;
                switch(method) {
                    case Method.A_StartCount_PlayerUnitsLevel:
                        return methodAConfig.GetCount(startCount, playerUnitsLevel);
                    default:
                        // The default branch covers method B and any other value.
                        return methodBConfig.GetCount(playerUnitsLevel);
                }
            }

            public void OnValidate() {
                methodAConfig.OnValidate();
                methodBConfig.OnValidate();
            }

            public enum Method {
                A_StartCount_PlayerUnitsLevel,
                B_PlayerUnitsLevel_Random
            }

            [System.Serializable]
            public sealed class MethodAConfig {
                public int unitsLevelMinuend;

                public void OnValidate() {
                    // The minuend is clamped to 0 or more, so method A never adds units through a
                    // negative subtraction.
                    unitsLevelMinuend = Mathf.Max(0, unitsLevelMinuend);
                }

                public int GetCount(int startCount, int playerUnitsLevel) {
                    // For example, a start count of 5, level 4 and minuend 2 give 7.
                    return startCount + playerUnitsLevel - unitsLevelMinuend;
                }
            }

            [System.Serializable]
            public sealed class MethodBConfig {
                public int termMin;
                public int termMax;

                public void OnValidate() {
                    // termMax is raised to termMin so the random range is never inverted.
                    termMax = Mathf.Max(termMin, termMax);
                }

                public int GetCount(int playerUnitsLevel) {
                    // Random.Range excludes its int maximum, so the +1 lets termMax be drawn. For
                    // example, level 3 with terms 1 to 2 gives 4 or 5.
                    return playerUnitsLevel + Random.Range(termMin, termMax + 1);
                }
            }
        }
    }
}
