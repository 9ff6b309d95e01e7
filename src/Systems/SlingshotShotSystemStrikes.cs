using Client.Components;
using Client.View;
using UnityEngine;

namespace Client.Systems {
    sealed partial class SlingshotShotSystem {
        /// <summary>
        /// Clears the trails the used projectile drew, so its next flight starts a fresh one.
        /// </summary>
        void ResetTrail(Slingshot c, ref SlingshotQueue queue) {
            foreach (var trail in c.view.UsedArrow.GetComponentsInChildren<TrailRenderer>()) {
                trail.Clear();
            }
        }

        /// <summary>
        /// Strikes the arrow and spins it once, as the pop of a projectile does.
        /// </summary>
        Transform StrikeArrow(Slingshot c, SlingshotProjectile create, SpinAnimationObject spin) {
            const float spinSpeed = 15;

            var arrow = Strike(c, create);

            if (spin != null) {
                spin.AnimateSpinEffect(spinSpeed, 1);
            }

            return arrow;
        }

        Transform Stone(Slingshot c, SlingshotProjectile create) {
            return Strike(c, create);
        }

        /// <summary>
        /// Strikes the character, which becomes the character of the shot in flight.
        /// </summary>
        Transform StrikeStickman(Slingshot c, SlingshotProjectile create) {
            var stickman = Strike(c, create);

            BulletCollision.Instance.Character = create.View.GetComponent<CharacterView>();

            return stickman;
        }

        /// <summary>
        /// Puts the projectile at the spawn position facing the current target and orders its launch.
        /// </summary>
        Transform Strike(Slingshot c, SlingshotProjectile create) {
            var projectile = create.Transform;

            projectile.gameObject.SetActive(true);
            projectile.position = c.view.ArrowSpawnPosition.position;

            if (c.view.CurrentTarget.transform != null) {
                projectile.LookAt(c.view.CurrentTarget.transform);
            }

            c.view.BulletsOrdered.Enqueue(create);

            return projectile;
        }
    }
}
