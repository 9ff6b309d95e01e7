/*
 * ScriptableObject asset, created from the Configs menu, describing one item of kind Unit, Arrow,
 * Stone or Coin: the slingshot queue it belongs to, a character prefab, three sprites and text for
 * the win screen.
 */
using System;
using Client.View;
using UnityEngine;

namespace Client
{
    [CreateAssetMenu(menuName = "Configs/PlayerLockItemConfig")]
    public sealed class PlayerLockItemConfig : ScriptableObject
    {
        [Serializable]
        public enum Type
        {
            Unit,
            Arrow,
            Stone,
            Coin,
        }

        public Type type;
        /// <summary>
        /// The slingshot queue the item belongs to.
        /// </summary>
        public int queueId;
        [Space]
        public CharacterView characterPrefab;
        [Space]
        public Sprite sprite;
        public Sprite spriteBackground;
        public Sprite slingshotQueueSprite;
        [Space]
        public string textForWinScreen;
    }
}
