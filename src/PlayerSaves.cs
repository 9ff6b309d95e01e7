using System;
using System.Collections.Generic;
using UnityEngine;

namespace Client
{
    [System.Serializable]
    public sealed class PlayerSaves
    {
        /// <summary>
        /// Stored in the save data, so it persists between sessions.
        /// </summary>
        public int openUnitsCount;
        public int experience;
        public int experienceLevel;
        /// <summary>
        /// One flag per lock item of PlayerExperienceConfig, set once it is unlocked.
        /// </summary>
        public bool[] unlockPosMask;
        /// <summary>
        /// The projectile types the slingshot's queue slots take in turn.
        /// </summary>
        public Queue<BulletTypes> QueueType = new Queue<BulletTypes>((BulletTypes[])Enum.GetValues(typeof(BulletTypes)));
        public SlingshotLevel slingshotLevel = new SlingshotLevel();

        public bool HasLockUnits(int unitsCount)
        {
            return openUnitsCount < unitsCount;
        }

        /// <summary>
        /// The player's aim, the pointer's height in percent of the screen, mapped linearly from 0..100
        /// onto min..max.
        /// </summary>
        public float LinearRemap(float min, float max)
        {
            return Mathf.LerpUnclamped(min, max, PointerHeight / 100f);
        }

        /// <summary>
        /// The aim mapped from inMin..inMax percent onto outMin..outMax, held inside that range.
        /// </summary>
        public float LinearRemapClamped(float outMin, float outMax, float inMin, float inMax)
        {
            return Mathf.Lerp(outMin, outMax, Mathf.InverseLerp(inMin, inMax, PointerHeight));
        }

        private static float PointerHeight => Input.mousePosition.y / Screen.height * 100f;

        [Serializable]
        public sealed class SlingshotLevel
        {
            public SlingshotsQueue slingshotsQueue = new SlingshotsQueue();
        }

        /// <summary>
        /// Ids waiting to join a slingshot's queue, first one first.
        /// </summary>
        [Serializable]
        public sealed class SlingshotsQueue
        {
            public List<int> ids = new List<int>();
        }
    }
}
