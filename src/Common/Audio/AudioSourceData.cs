/*
 * A serializable entry that pairs an AudioSource with a name and a category set in the Inspector,
 * read through getters only.
 */
using UnityEngine;

namespace Hopscotch.Common.Audio
{
    [System.Serializable]
    internal class AudioSourceData
    {
        [SerializeField] private string _name;
        [SerializeField] private string _category;
        [SerializeField] private AudioSource _audioSource;

        internal AudioSource GetSource()
        {
            return _audioSource;
        }

        internal string GetName()
        {
            return _name;
        }

        internal string GetCategory()
        {
            return _category;
        }
    }
}
