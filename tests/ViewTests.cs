/*
 * Builds small view objects by hand on a reset engine and checks them frame by frame: the tweener,
 * switching ragdoll states, the help pointer's bounce and tween, and the character view's
 * top-effect offset. The Body helper creates a named object under a parent with an Animator and a
 * child rigidbody called Hips, which serves as the ragdoll's bone.
 */
using System.Collections.Generic;
using Client.View;
using Example;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class ViewTests
    {
        private static GameObject Body(string name, Transform parent, out Rigidbody bone, out Animator animator)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            animator = go.AddComponent<Animator>();
            bone = new GameObject("Hips").AddComponent<Rigidbody>();
            bone.transform.SetParent(go.transform);
            return go;
        }

        [Fact]
        public void MoveToLateInTheLevelMovesOverItsDuration()
        {
            TestHost.Reset();
            var tweener = new GameObject("Tweener").AddComponent<Tweener>();
            var item = new GameObject("Item").transform;
            // 180 frames pass before MoveTo, so the move starts late in the run. 31 frames into a
            // move with duration 1 the item must be about halfway, between 4.5 and 5.5 of the 10
            // units.
            Program.Frames(180);
            tweener.MoveTo(item, new Vector3(10, 0, 0), 1);
            Program.Frames(31);
            Assert.InRange(item.position.x, 4.5f, 5.5f);
        }

        [Fact]
        public void RagdollsGoLimpAsPuppetsAndStandUpUnderAnimation()
        {
            TestHost.Reset();
            var root = new GameObject("Wrapper");
            // The root stays inactive while the components and their fields are set, so their
            // start-up code runs only when the root is activated below, once everything is wired.
            root.SetActive(false);
            var wrapper = root.AddComponent<CharacterRagdollWrapper>();
            wrapper.ragdoll1 = Body("Ragdoll1", root.transform, out var bone1, out _).AddComponent<CharacterRagdoll>();
            // Arrays left unset in the inspector come empty, not null.
            wrapper.ragdoll1.rbBones = new Rigidbody[0];
            wrapper.ragdoll1.blendBones = new Transform[0];
            // bone1 starts kinematic, so finding it non-kinematic after one frame shows that
            // start-up switched the first ragdoll to physics while making the second one's bone
            // kinematic.
            bone1.isKinematic = true;
            wrapper.ragdoll2 = Body("Ragdoll2", root.transform, out var bone2, out var animator2).AddComponent<CharacterRagdoll2>();
            wrapper.ragdoll2.blendBones = wrapper.ragdoll2.blendPosition = new Transform[0];
            root.SetActive(true);
            Program.Frames(1);
            Assert.False(bone1.isKinematic);
            Assert.True(bone2.isKinematic);

            // Puppet mode hands bone2 to physics and turns its animator off; standing up reverses
            // both.
            wrapper.SetStatePuppet();
            Assert.False(bone2.isKinematic);
            Assert.False(animator2.enabled);

            wrapper.ragdoll2.SetStateStandUp();
            Assert.True(bone2.isKinematic);
            Assert.True(animator2.enabled);
        }

        [Fact]
        public void HelpPointerBouncesWithinItsRangeAndTweensThroughEachPoint()
        {
            TestHost.Reset();
            var holder = new GameObject("Holder");
            holder.transform.SetParent(new GameObject("Root").transform);
            var pointer = new GameObject("Pointer");
            pointer.transform.SetParent(holder.transform);
            var help = pointer.AddComponent<UiHelpPointer>();
            // With a default scale of 1 and a range of 0.2, the scale must stay within 1 to 1.2 on
            // every one of the 90 frames.
            help.bounceSpeed = 4;
            help.bounceScaleDefault = 1;
            help.bounceScaleRange = 0.2f;
            help.tweenMoveSpeed = 1;
            help.SetState(UiHelpPointer.State.Bounce);
            for (var i = 0; i < 90; i++)
            {
                Program.Frames(1);
                Assert.InRange(pointer.transform.localScale.x, 1f, 1.2f);
            }

            // After 65 frames at tween speed 1, the pointer must be near the second point, (10,
            // 0), and not yet heading up toward (10, 10).
            help.SetTweenPointsOfWorld(new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 10, 0) });
            help.SetState(UiHelpPointer.State.Tween);
            Program.Frames(65);
            Assert.InRange(pointer.transform.position.x, 9.5f, 10.5f);
            Assert.InRange(pointer.transform.position.y, 0f, 0.5f);
        }

        [Fact]
        public void TopFxOffsetIsOfferedOnlyWithAnEyeArea()
        {
            TestHost.Reset();
            var view = new GameObject("Character").AddComponent<CharacterView>();
            // Only a top effect point is set and no eye area, so the view must not offer to
            // override the slingshot offset.
            view.topFxPoint = new GameObject("TopFx").transform;
            Assert.False(view.CanOverrideSlingshotRabberOffset());
        }
    }
}
