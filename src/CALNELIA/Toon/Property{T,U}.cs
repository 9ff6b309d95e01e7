/*
 * Extends Property<T> with a setter that writes a second value to a material along with the first.
 */
using UnityEngine;
#pragma warning disable 1591
namespace CALNELIA.Toon
{
    public abstract class Property<T, U> : Property<T>
    {
        public abstract void SetValue(Material material, T value, U secondValue);
    }
}
#pragma warning restore
