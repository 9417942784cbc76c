/*
 * An asset listing audio groups. Lookups find a group by name regardless of case and then a
 * matching clip inside that group.
 */
using Hopscotch.Common.MasterData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hopscotch.Common.Audio
{
    [CreateAssetMenu(fileName = "AudioGroupMasterData", menuName = "ScriptableObjects/AudioGroupMasterData", order = 0)]
    internal class AudioGroupMasterData : ScriptableObject, IMasterData
    {
        [SerializeField] private List<AudioGroup> _audioGroups;

        internal AudioGroup GetGroup(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Both names are lower-cased, so "common" finds a group named "Common"; the first
            // match wins.
            return _audioGroups.Find(x => x.GetName().ToLower().Equals(name.ToLower()));
        }

        internal IEnumerable<AudioGroup> GetGroups()
        {
            return _audioGroups;
        }

        internal AudioClip GetClip(Predicate<AudioClip> match, string audioGroup)
        {
            if (string.IsNullOrEmpty(audioGroup)) return null;
            // Gives null when the group is missing or none of its clips match.
            return GetGroup(audioGroup)?.GetClip(match);
        }
    }
}
