/*
 * Picks items at random with probability proportional to their weights. ItemWeight pairs an item
 * with its weight. WeightedRandom stores these pairs, and on the first Next after any change it
 * rebuilds parallel lists of items and running weight sums, guarded by the dirty flag. Next draws
 * a value up to the total weight and returns the first item whose running sum reaches it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BrivaVia
{
    /// <summary>
    /// One item with its relative weight. Weights are not checked, and they only mean something
    /// relative to the other weights in the same WeightedRandom.
    /// </summary>
    public class ItemWeight<T>
    {
        public T item;
        public float weight;
        public static ItemWeight<T> FromItemWeight(T item, float weight)
        {
            return new ItemWeight<T> { item = item, weight = weight };
        }
    }

	public class WeightedRandom<T>
    {
        /// <summary>
        /// The pairs as given. weightsList and itemsList are rebuilt from this list only when dirty
        /// is set.
        /// </summary>
        List<ItemWeight<T>> weights = new List<ItemWeight<T>>();

        /// <summary>
        /// Running weight sums, index-aligned with itemsList. For example, weights 1, 1 and 0.1
        /// give 1, 2 and 2.1.
        /// </summary>
        List<float> weightsList = new List<float>();
        List<T> itemsList = new List<T>();

        /// <summary>
        /// Starts true so that the first Next builds the lists. Every mutator sets it again.
        /// </summary>
        bool dirty = true;

        public void SetWeights(List<ItemWeight<T>> weights)
        {
            ClearWeights();

            // The caller's list is copied, but the ItemWeight objects stay shared. Changing a
            // weight on one of them afterwards does not set dirty, so the change is not seen until
            // some other change forces a rebuild.
            this.weights = new List<ItemWeight<T>>(weights);

            dirty = true;
        }

        public void SetWeights(ItemWeight<T>[] weights)
        {
            ClearWeights();

            foreach (var w in weights)
            {
                AddWeight(w);
            }

            dirty = true;
        }

        public void AddWeight(ItemWeight<T> weight)
        {
            this.weights.Add(weight);
            dirty = true;
        }

        public void AddWeight(T item, float weight)
        {
            this.weights.Add(ItemWeight<T>.FromItemWeight(item, weight));
            dirty = true;
        }

        public void ClearWeights()
        {
            this.weights.Clear();
            dirty = true;
        }

        void RemakeLists()
        {
            weightsList.Clear();
            itemsList.Clear();

            float weightSum = 0;

            foreach (var item in weights)
            {
                weightSum += item.weight;
                this.weightsList.Add(weightSum);

                itemsList.Add(item.item);
            }
        }

        /// <summary>
        /// Next calls this first, so a batch of AddWeight calls costs one rebuild.
        /// </summary>
        void RefreshLists()
        {
            if (dirty)
            {
                RemakeLists();
                dirty = false;
            }
        }

        public T Next()
        {
            RefreshLists();

            // Needs at least one weight: with none, index Count - 1 is -1 and the list access
            // throws. The float Random.Range includes its maximum, the total weight.
            float randomVal = UnityEngine.Random.Range(0f, weightsList[weightsList.Count - 1]);

            // For example, the Test weights give sums 1, 2, 2.1, 4.6 and 5. A draw of 3.2 first
            // meets 4.6 and returns item 3. An item of weight 0 placed after another item has the
            // same sum as its predecessor, so it is never picked.
            for (int i = 0; i < weightsList.Count; i++)
            {
                if (randomVal <= weightsList[i])
                {
                    return itemsList[i];
                }
            }

            // Reached only if the drawn value is above every running sum.
            Debug.LogWarning("WeightedRandom - Random weight out of bounds! Returning the first item.");
            return itemsList[0];
        }

        /// <summary>
        /// The test weights total 5, so each logged label shows the expected share (weight / 5)
        /// next to the observed count out of 1000 draws.
        /// </summary>
        public static void Test()
        {
            WeightedRandom<int> deck = new WeightedRandom<int>();
            deck.AddWeight(0, 1f);
            deck.AddWeight(1, 1f);
            deck.AddWeight(2, .1f);
            deck.AddWeight(3, 2.5f);
            deck.AddWeight(4, .4f);

            int[] test = new int[5];

            for (int i = 0; i < 1000; i++)
            {
                test[deck.Next()]++;
            }

            Debug.Log("Weight 1f/5f (20%) -> "+test[0] +" in 1000 ("+test[0]/10f+"%)");
            Debug.Log("Weight 1f/5f (20%) -> " + test[1] + " in 1000 (" + test[1] / 10f + "%)");
            Debug.Log("Weight .1f/5f (2*) -> " + test[2] + " in 1000 (" + test[2] / 10f + "%)");
            Debug.Log("Weight 2.5f/5f (50%) -> " + test[3] + " in 1000 (" + test[3] / 10f + "%)");
            Debug.Log("Weight .4f/5f (8%) -> " + test[4] + " in 1000 (" + test[4] / 10f + "%)");
        }
	}
}
