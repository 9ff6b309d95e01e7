using System;
using UnityEngine;

namespace Client {
    [Serializable]
    public class MoneyService
    {
        public bool isDirty;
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
