using Client.Components;
using Leopotam.Ecs;
using System.Linq;
using UnityEngine;

namespace Client.Systems {
    /// <summary>
    /// Расширени для LEO ecs
    /// </summary>
    public static class EcsExtension {
        /// <summary>
        /// Returns the level count of the first group marked forRounds. The receiver is unused, and
        /// First throws when no group has that flag.
        /// </summary>
        public static int GetRoundCount(this LevelSaves self, Config config) {
            return config.levelGroupConfig.groups.Where(c => c.forRounds).First().levels.Length;
        }

        /// <summary>
        /// Устанавливает кастомный таргет, в теперь за цель мы берем только его, вместо перебора LO
        /// </summary>
        /// <param name="c">Компонент видимости</param>
        /// <param name="transform">Цель обзора</param>
        /// <param name="ecsEntity">Цель обзор, альтернатива трансформу</param>
        public static void SetCustomTarget(this ref EyeArea2 c, Transform transform, EcsEntity ecsEntity) {
            c.isActive = true;
            c.isCustomTargetActive = true;
            c.customTarget = transform;
            c.customEntity = ecsEntity;
        }

        public static void UpdateTarget(this ref EyeArea2 c) {
            if(c.isCustomTargetActive) {
                c.target = c.customTarget;
                c.targetEntity = c.customEntity;
            }
            c.isTargetFound = c.target != null;
            c.isNoDead = c.isTargetFound && c.targetEntity.IsAlive();
        }

        /// <summary>
        /// Moves the first amount ids from the saved queue into slingshotQueue in order. It throws
        /// when the saved queue holds fewer than amount ids.
        /// </summary>
        public static void AddQueueId(this ref Slingshot c, ref SlingshotQueue slingshotQueue, int amount) {
            for(int i=0; i < amount; i++) {
                slingshotQueue.ids.Add(PlayerData.Instance.Data.slingshotLevel.slingshotsQueue.ids[0]);
                PlayerData.Instance.Data.slingshotLevel.slingshotsQueue.ids.RemoveAt(0);
            }
        }

        /// <summary>
        /// Finds the slingshot whose in-between queue slot holds an item of queue slotId.
        /// </summary>
        public static bool TryGetInbetweenIndex(this EcsFilter<Slingshot, SlingshotQueue> filter, int slotId, out int index) {
            foreach(var i in filter) {
                ref var queue = ref filter.Get2(i);
                if(queue.Count > 0 && !queue.inbetweenQueueSlot.isEmpty && queue.inbetweenQueueSlot.lockItem.queueId == slotId) {
                    index = i;
                    return true;
                }
            }
            index = -1;
            return false;
        }

        /// <summary>
        /// True while currentId is still a valid index into points.
        /// </summary>
        public static bool IsWaveIdNotMax(this ref WavePoint c) {
            return c.currentId < c.points.Length;
        }
    }
}
