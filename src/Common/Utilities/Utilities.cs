/*
 * Shared helpers: a random pick from a list, a check for whether a GameObject has a component, and
 * time formatting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Hopscotch.Common.Utilities
{
    internal static class Utilities
    {
        internal static T Randomize<T>(List<T> list) {
            int curIndex = 0;
            int prevIndex = -1;
            return list[RandomizedIndex(prevIndex, curIndex, list)];
        }

        internal static int RandomizedIndex<T>(int prevIndex, int curIndex, List<T> list)
        {
            // The integer Range excludes its upper bound, so indexes run from 0 to Count-1; an
            // empty list gives 0, and the indexer in Randomize then throws.
            curIndex = UnityEngine.Random.Range(0, list.Count);
            // Randomize passes -1, so a match never happens there.
            if (curIndex == prevIndex)
            {
                curIndex = RandomizedIndex<T>(prevIndex, curIndex, list);
            }
            else
            {
                prevIndex = curIndex;
            }
            return curIndex;
        }

        internal static bool HasComponent<T>(this GameObject gameObject) where T : Component
        {
            return gameObject.GetComponent<T>() != null;
        }
        
        internal static string FormatTime(ulong seconds, ulong mins, ulong hours)
        {
            string timeValue = $"{hours}:{mins}:{seconds}";
            // For example, FormatTime(5, 3, 7) builds "7:3:5", which parses to 07:03:05. Values
            // above 23 hours or 59 minutes or seconds make Parse throw.
            DateTime parsedTime = DateTime.Parse(timeValue);
            return parsedTime.ToString("HH:mm:ss");
        }
    }
}
