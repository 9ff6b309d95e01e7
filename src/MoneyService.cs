using System;
using UnityEngine;

namespace Client {
    [Serializable]
    public class MoneyService
    {
        public bool isDirty;
        /// <summary>
        /// Coins the last add command spawns.
        /// </summary>
        public int countCoinsSpawn;
        /// <summary>
        /// The canvas whose coin labels show the balance; not saved.
        /// </summary>
        [NonSerialized] public Systems.CanvasView canvas;
        public int amount
        {
            get
            {
                return _amount;
            }
            set
            {
                // Reflects only the latest assignment: setting the same value again clears a
                // pending flag.
                isDirty = _amount != value;
                _amount = value;
            }
        }
        int _amount;

        /// <summary>
        /// An amount equal to the cost is enough.
        /// </summary>
        public bool IsSufices(int cost) => amount >= cost;

        /// <summary>
        /// Also true for negative balances, which Take can produce because it does no check.
        /// </summary>
        public bool IsZero() => amount <= 0;

        public void Add(int amount)
        {
            this.amount += amount;
        }

        /// <summary>
        /// Shows the balance on the coin labels; nothing is pending after it.
        /// </summary>
        public void UpdateMoneyText()
        {
            canvas.SetCoinValue(amount);
            isDirty = false;
        }

        public void Take(int amount)
        {
            this.amount -= amount;
        }

        /// <summary>
        /// Returning false leaves both the balance and isDirty unchanged.
        /// </summary>
        public bool TakeIfIsSufices(int amount)
        {
            if ( IsSufices(amount) ) {
                Take(amount);
                return true;
            } else {
                return false;
            }
        }
    }
}
