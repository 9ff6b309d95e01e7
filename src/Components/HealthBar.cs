/*
 * Holds a health-bar canvas for an entity, a second canvas for a boss progress bar, and the bar's
 * type.
 */
using Leopotam.Ecs;

namespace Client.Components {
    public struct HealthBar : IEcsAutoReset<HealthBar> {
        public HealthBar_InstanceCanvas view;
        public HealthBar_InstanceCanvas BossProgressBar;
        public HealthBarType HealthBarType;

        /// <summary>
        /// Init sets only view; BossProgressBar and HealthBarType keep their values.
        /// </summary>
        public void Init(HealthBar_InstanceCanvas view) {
            this.view = view;
        }

        public void AutoReset(ref HealthBar c) {
        }
    }
}
