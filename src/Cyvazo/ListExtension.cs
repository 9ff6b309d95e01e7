/*
 * Weighted random picking and in-place shuffling helpers built on UnityEngine.Random. The generic
 * ChooseId asks each array element for its own weight through IPropability, collects the weights
 * into a list and hands them to the float-list ChooseId, which does the actual draw. Choose and
 * RandomItem both map the returned index back to an item.
 */
using System;
using System.Collections.Generic;
using Client;
using Random = UnityEngine.Random;

// ReSharper disable once CheckNamespace
namespace Cyvazo
{
    public static class ListExtension
    {
        public interface IPropability<T>
        {
            float Get(ref T item);
        }

        public static T Choose<T>(this T[] probs) where T : IPropability<T>
        {
            return probs[probs.ChooseId()];
        }

        public static int ChooseId<T>(this T[] probs) where T : IPropability<T>
        {
            var weights = new List<float>();
            for (var i = 0; i < probs.Length; i++)
            {
                // The element is passed by ref to its own Get, so each item reports its own
                // weight.
                weights.Add(probs[i].Get(ref probs[i]));
            }

            return weights.ChooseId();
        }

        public static int ChooseId(this List<float> probs)
        {
            var total = 0f;
            foreach (var weight in probs)
            {
                total += weight;
            }

            // Random.value lies in 0..1, so point falls between 0 and the sum of the weights.
            var point = Random.value * total;
            for (var i = 0; i < probs.Count; i++)
            {
                // Zero or negative weights are skipped. Example: weights [1, 0, 3], total 4, value
                // 0.5 gives point 2. Index 0 fails 2 <= 1 and leaves point 1, index 1 is skipped,
                // and index 2 passes 1 <= 3, so 2 is returned.
                if (probs[i] > 0 && point <= probs[i]) return i;
                point -= probs[i];
            }

            // Reached when no positive weight absorbs point, for example when all weights are 0.
            return probs.Count - 1;
        }

        /// <summary>
        /// Picks an item with a chance in proportion to its weight; the last one if all weigh 0.
        /// </summary>
        public static T RandomItem<T>(this IEnumerable<T> items, Func<T, float> weight)
        {
            var list = new List<T>(items);
            return list[list.ConvertAll(item => weight(item)).ChooseId()];
        }

        public static T GetLastItem<T>(this T[] a)
        {
            return a[a.Length - 1];
        }

        public static T GetRandItem<T>(this List<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }

        public static T GetRandItem<T>(this T[] array)
        {
            return array[Random.Range(0, array.Length)];
        }

        public static void Shuffle<T>(this T[] array)
        {
            // Fisher–Yates: each slot from the end is swapped with a random slot at or below it.
            for (var i = array.Length - 1; i > 0; i--)
            {
                var j = Random.Range(0, i + 1);
                (array[i], array[j]) = (array[j], array[i]);
            }
        }

        public static void Shuffle<T>(this List<T> list)
        {
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = Random.Range(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }
        }
    }
}
