using Client.Components;
using Leopotam.Ecs;

namespace Client.Systems {
    /// <summary>
    /// Shows or hides health bars on damaged entities and fills them with the health left.
    /// </summary>
    sealed class HealthBarSystem : IEcsRunSystem {
        readonly EcsFilter<Damage, Health, HealthBar> _damageFilter;

        void IEcsRunSystem.Run() {
            DamageReaction();
        }

        void DamageReaction() {
            foreach (var i in _damageFilter) {
                ref readonly var health = ref _damageFilter.Get2(i);
                ref readonly var healthBar = ref _damageFilter.Get3(i);
                healthBar.view.fillAmount = (float) health.cur / health.max;

                // At zero or negative enemy health both bars hide, whatever the bar type.
                if (health.cur <= 0) {
                    healthBar.BossProgressBar?.gameObject.SetActive(false);
                    healthBar.view.gameObject.SetActive(false);

                    continue;
                }

                if (healthBar.HealthBarType == HealthBarType.Boss) {
                    // A boss shows its boss bar instead of the plain one.
                    healthBar.BossProgressBar.gameObject.SetActive(health.cur > 0);

                    continue;
                }

                healthBar.view.gameObject.SetActive(health.cur > 0);
            }
        }
    }
}
