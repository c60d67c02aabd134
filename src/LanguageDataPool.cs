/*
 * Holds the loaded localization entries. Each Item carries a text value plus optional display
 * settings: font size, multipliers, x scale, offsets and a hidden flag. Lookups scan the item
 * array by key. The "_Global" item, cached on first access, supplies multipliers shared by all
 * labels. GetWordCount totals space-separated words over every value.
 */
using System;

using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class LanguageDataPool : ISerializable
{
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
    }

    /// <summary>
    /// Cached after the first read, so a later change to items does not replace it.
    /// </summary>
    Item globalSetup;
    public Item GlobalSetup
    {
        get
        {
            if (globalSetup == null)
            {
                // The item with key "_Global" supplies multipliers for all labels. If it is
                // absent, an item with no multipliers stands in.
                globalSetup = GetLocalizedItem("_Global") ?? new Item();
            }
            return globalSetup;
        }
    }
    
    [System.Serializable]
    public class Item : ISerializable
    {
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
        }

        /// <summary>
        /// Marks a numeric setting as unset. Languages compares against it and then falls back to
        /// the label's own scale or a factor of 1.
        /// </summary>
        public static float DEFAULT_ITEM_VALUE = -999f;

        public Item()
        {
        }

        public Item(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

		public string key = "key", value = "value";

		public float baseFontSize = DEFAULT_ITEM_VALUE,
            fontSizeMult = DEFAULT_ITEM_VALUE,
            xScale = DEFAULT_ITEM_VALUE;
        
        /// <summary>
        /// Default to 0. They are added to the label's current local position.
        /// </summary>
        public float xOffset, yOffset, zOffset;

        public bool hidden = false;
    }

    /// <summary>
    /// Starts empty, so a lookup on an unloaded pool finds nothing.
    /// </summary>
    public Item[] items = new Item[0];

    /// <summary>
    /// Linear scan. With duplicate keys, the first match wins. A missing key gives null.
    /// </summary>
    public Item GetLocalizedItem(string key)
    {
        foreach (var i in items)
        {
            if (i.key.Equals(key))
            {
                return i;
            }
        }

        return null;
    }

    public int GetWordCount()
    {
        int wordCount = 0;

        foreach (var item in items)
        {
            wordCount += CountWords(item.value);
        }

        return wordCount;
    }

    /// <summary>
    /// Splits on single spaces only. "a  b" counts 3 words and "" counts 1.
    /// </summary>
    private int CountWords(string value)
    {
        string[] words = value.Split(' ');
        return words.Length;
    }
}
