using System;
using System.Collections.Generic;
using Client;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace
namespace Cyvazo
{
    public static class ListExtension
    {
        /// <summary>
        /// Lets an element type report its own weight for the weighted picks below.
        /// </summary>
        public interface IPropability<T>
        {
            /// <summary>
            /// Takes the item by ref, so struct elements are not copied on each weight read.
            /// </summary>
            float Get(ref T item);
        }

        public static T Choose<T>(this T[] probs) where T : IPropability<T>
        {
            return default;
        }

        public static int ChooseId<T>(this T[] probs) where T : IPropability<T>
        {
            return default;
        }

        public static int ChooseId(this List<float> probs)
        {
            return default;
        }

        public static T GetLastItem<T>(this T[] a)
        {
            return default;
        }

        public static T GetRandItem<T>(this List<T> list)
        {
            return default;
        }

        public static T GetRandItem<T>(this T[] list)
        {
            return default;
        }

        /// <summary>
        /// Returns nothing, so any reordering happens in place on the caller's array.
        /// </summary>
        public static void Shuffle<T>(this T[] array)
        {
        }

        public static void Shuffle<T>(this List<T> array)
        {
        }
    }
}
