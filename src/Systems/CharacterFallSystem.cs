/*
 * Animates fallen characters: the root turns toward its end rotation, or back upright while
 * getting up, and each bone turns toward its stored end rotation. Once the root is within 0.07
 * degrees of upright it snaps there and gets CharacterNavMeshReboot. When the bones' horizontal
 * spread exceeds twice targetBounds, the body is also shifted sideways toward x = 0 and vertically
 * toward EndSphere's centre.
 */
#region

using Client.Components;
using Leopotam.Ecs;
using UnityEngine;

#endregion

namespace Client.Systems
{
    internal sealed class CharacterFallSystem : IEcsRunSystem
    {
        private EcsFilter<Character, CharacterFall> _filter;
        private readonly EcsWorld _world = null;
        private GameService _gameService = null;

        void IEcsRunSystem.Run()
        {
            foreach (var idx in _filter)
            {
                var entity = _filter.GetEntity(idx);
                ref var characterFall = ref _filter.Get2(idx);
                
                if (characterFall.gettingUp)
                {
                    // The rates scale with frame time, so each frame closes about 14 × deltaTime
                    // of the remaining angle, for example 0.23 of it at 60 fps.
                    characterFall.transform.rotation=Quaternion.Slerp(characterFall.transform.rotation, Quaternion.Euler(Vector3.zero), Time.deltaTime*14);
                    if (Quaternion.Angle(characterFall.transform.rotation, Quaternion.Euler(Vector3.zero)) < 0.07f)
                    {
                        characterFall.transform.rotation=Quaternion.Euler(Vector3.zero);
                        entity.Get<CharacterNavMeshReboot>();
                    }
                }
                else
                    characterFall.transform.rotation=Quaternion.Slerp(characterFall.transform.rotation, characterFall.endRotation, Time.deltaTime*11);
                // endBonesRotations must hold at least as many entries as bones; bones turn faster
                // (22) while getting up than while falling (12).
                for (var i = 0; i < characterFall.bones.Length; i++)
                {
                    characterFall.bones[i].rotation=Quaternion.Slerp(characterFall.bones[i].rotation,
                        characterFall.endBonesRotations[i],
                        Time.deltaTime*(characterFall.gettingUp ? 22.0f : 12.0f));
                }
                // The bounds cover every child transform, inactive ones included, and only their
                // centre feeds the vertical offset.
                BoundsUtility.GetRoot(characterFall.transform.GetComponentsInChildren<Transform>(true), out Bounds bounds);
                var dist = characterFall.EndSphere.center - bounds.center;
                for (var i = 0; i < characterFall.bones.Length; i++)
                {
                    if(characterFall.bones[i] == characterFall.endRotationBone || characterFall.bones[i] == characterFall.body)
                        continue;
                    // minX and maxX live in the component and only ever widen here, so the spread
                    // grows over the whole fall.
                    if(characterFall.minX>characterFall.bones[i].position.x)
                        characterFall.minX=characterFall.bones[i].position.x;
                    if(characterFall.maxX<characterFall.bones[i].position.x)
                        characterFall.maxX=characterFall.bones[i].position.x;
                }

                // While the spread stays within twice targetBounds there is no shift at all, the
                // vertical one included.
                if (characterFall.maxX - characterFall.minX <= characterFall.targetBounds * 2)
                    continue;
                
                var delta = 0.0f;
                if (characterFall.minX < 0 && characterFall.maxX > 0)
                {
                    delta=0;
                }
                else
                {
                    // Example: targetBounds 0.5, minX 1.2 and maxX 2.6 give a spread of 1.4, above
                    // 1.0, and a delta of -0.5 - 1.2 = -1.7; bones all left of 0 push right
                    // instead.
                    delta = characterFall.maxX < 0
                        ? characterFall.targetBounds - characterFall.maxX
                        : -characterFall.targetBounds - characterFall.minX;
                }

                // Only the first computed delta is kept; a zero delta leaves it unset for a later
                // frame.
                if (characterFall.moveStep == 0)
                    characterFall.moveStep = delta;
                characterFall.transform.position+=new Vector3(delta*7*Time.deltaTime,dist.y*5*Time.deltaTime, 0);
            }
        }
    }
}
