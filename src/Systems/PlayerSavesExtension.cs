/*
 * Works out experience totals and unlocked units from the per-level entries of the experience
 * config. Some methods read the global PlayerData instead of taking arguments, so their results
 * depend on its current state.
 */
using UnityEngine;

namespace Client.Systems {

    public static class PlayerSavesExtension {
        
        /// <summary>
        /// Reports the experience before and after a level's reward, the unlock position of that
        /// level, and whether the next level is reached.
        /// </summary>
        public struct AddExperienceResult {
            public int startExperience;
            public int endExperience;
            public int currentUnlockItemId;
            public bool isSuccess;
        }
        /// <summary>
        /// For a 1-based level, adds that level's experience to the saves. For example, with
        /// entries of 10, 20 and 30 and level 2, startExperience is 30, 20 is added and the unlock
        /// position of entry 1 is returned. The level just past the last entry adds nothing and
        /// returns endExperience 0 with isSuccess false.
        /// </summary>
        public static AddExperienceResult AddPlayerExperience(PlayerSaves playerSaves, PlayerExperienceConfig playerExperienceConfig, int level) {
            var result = new AddExperienceResult();

            result.isSuccess = false;
            
            var startExperience = GetExperienceWithLevel(level);

            result.startExperience = startExperience;
            result.endExperience = 0;

            //last level
            if(level == playerExperienceConfig.experiencePerLevel.Length + 1) {
                return result;
            }

            var edperience = playerExperienceConfig.experiencePerLevel[level - 1].experience;
            var unlockPos = playerExperienceConfig.experiencePerLevel[level - 1].pos;
            playerSaves.experience += edperience;
            result.endExperience = playerSaves.experience;
            result.currentUnlockItemId = unlockPos;
            // This check reads the global PlayerData, not the playerSaves passed in.
            result.isSuccess = IsExperianceForNextLevel(playerSaves.experience);

            return result;
        }

        /// <summary>
        /// Sums the experience of the first level entries, capped at the config's length. With
        /// entries of 10, 20 and 30, level 2 gives 30 and level 5 gives 60.
        /// </summary>
        public static int GetExperienceWithLevel(int level) {
            var result = 0;
            for(int i=0; i < level && i < PlayerData.Config.playerExperience.experiencePerLevel.Length; i++) {
                result += PlayerData.Config.playerExperience.experiencePerLevel[i].experience;
            }
            return result;
        }

        /// <summary>
        /// Проверяет опыта хватает на новый уровень
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static bool IsExperianceForNextLevel(int v) {
            // последний уровень
            if(PlayerData.Instance.Data.experienceLevel == PlayerData.Config.playerExperience.experiencePerLevel.Length) {
                return false;
            }

            // The stored experience is compared with the single entry at the current experience
            // level, not with a running total.
            var experienceNeed = PlayerData.Config.playerExperience.experiencePerLevel[PlayerData.Instance.Data.experienceLevel].experience;

            return PlayerData.Instance.Data.experience >= experienceNeed;
        }
    

        /// <summary>
        /// Проверяет все юниты по опыту, открыты ли они
        /// </summary>
        /// <param name="playerSaves"></param>
        /// <returns></returns>
        public static int GetUnlockUnitsCount(this PlayerSaves playerSaves, PlayerExperienceConfig config) {
            var result = 0;
            foreach(var item in config.experiencePerLevel) {
                if(playerSaves.unlockPosMask[item.pos]) {
                    result += 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Записывает под какой ID разблокируется <see cref="PlayerSaves.unlockPosMask"/>
        /// </summary>
        /// <param name="playerSaves"></param>
        /// <param name="config"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int GetRoundUnlockUnitId(this PlayerSaves playerSaves, PlayerExperienceConfig config, int id) {
            var result = -1;
            var count = 0;

            foreach(var item in config.experiencePerLevel) {
                if(playerSaves.unlockPosMask[item.pos]) {
                    count += 1;
                    if(count == id) {
                        result = item.pos;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
