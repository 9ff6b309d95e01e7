/*
 * Holds a list of slingshot items and a cursor, QueuePos, and the slot properties read around that
 * cursor modulo the list length. Get, Set, Add and Remove work on the list directly by index.
 */
using System.Collections.Generic;
using Leopotam.Ecs;
using UnityEngine;

namespace Client.Components {
    public struct SlingshotQueue : IEcsAutoReset<SlingshotQueue> {
        public List<Item> _list;
        public List<int> ids;
        public int QueuePos;
        public bool IsCharging;

        /// <summary>
        /// Count and the slot properties fail if _list is null, and the slots also fail on an empty
        /// list because they take a remainder by Count.
        /// </summary>
        public int Count => _list.Count;

        /// <summary>
        /// The slots shown around the queue position; the queue wraps around at both ends.
        /// </summary>
        public Item prevInSlot => _list[(QueuePos + Count - 1) % Count];
        public Item inbetweenQueueSlot => _list[QueuePos % Count];
        /// <summary>
        /// With 3 items and QueuePos 2, prev is index 1, the in-between slot is 2, and up wraps to
        /// 0.
        /// </summary>
        public Item upQueueSlot => _list[(QueuePos + 1) % Count];

        public Item Get(int i) {
            return _list[i];
        }

        public void Set(int i, Item item) {
            _list[i] = item;
        }

        public PlayerLockItemConfig GetLockItem(int i) {
            return _list[i].lockItem;
        }

        public void Add(Item item) {
            _list.Add(item);
        }

        /// <summary>
        /// Remove takes a list index, not an id, and later items shift down by one.
        /// </summary>
        public void Remove(int id) {
            _list.RemoveAt(id);
        }

        /// <summary>
        /// AutoReset leaves _list and ids unchanged and creates no lists.
        /// </summary>
        public void AutoReset(ref SlingshotQueue c) {
        }

        public struct Item {
            public PlayerLockItemConfig lockItem;
            public bool useOnce;
            public GameObject trailPrefab;
            public int popupColorState;

            /// <summary>
            /// An item without a lock item counts as an empty slot.
            /// </summary>
            public bool isEmpty => lockItem == null;

            public override string ToString() {
                return $"Item({lockItem}, {useOnce}, {trailPrefab}, {popupColorState})";
            }
        }
    }
}
