/*
 * An asset holding a named list of audio clips that can be searched by predicate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hopscotch.Common.Audio
{
    [CreateAssetMenu(fileName = "AudioGroup", menuName = "ScriptableObjects/AudioGroup", order = 0)]
    internal class AudioGroup : ScriptableObject
    {
        [SerializeField] private string _name;
        [SerializeField] private List<AudioClip> _audioClips;

        internal IEnumerable<AudioClip> GetClips()
        {
            return _audioClips;
        }

        internal AudioClip GetClip(Predicate<AudioClip> match)
        {
            if (_audioClips == null) return null;
            // Find returns the first clip that matches, or null when none does; a missing list
            // also gives null.
            return _audioClips.Find(match);
        }

        internal string GetName()
        {
            return _name;
        }
    }
}
