/*
 * Plays named clips of the loaded audio group on named audio sources, and keeps the sound and music
 * switches in PlayerPrefs, muting the sources of their category.
 */
using System.Collections.Generic;
using Hopscotch.Common.MasterData;
using UnityEngine;

namespace Hopscotch.Common.Audio
{
    internal class AudioManager : MonoBehaviour
    {
        #region Private Data
        [SerializeField] private List<AudioSourceData> _audioSources;
        private AudioGroupMasterData _audioGroupMasterData;
        private string _audioGroup;
        #endregion

        #region Internal Members
        internal bool GetSound => PlayerPrefs.GetInt(GlobalConstants.SOUND_KEY, 1) == 1;
        internal bool GetMusic => PlayerPrefs.GetInt(GlobalConstants.MUSIC_KEY, 1) == 1;
        #endregion

        #region Monobehaviour Methods
        private void Awake()
        {
            SetSound(GetSound);
            SetMusic(GetMusic);
        }
        #endregion

        #region Internal Methods
        internal void LoadAudioGroup(string groupName)
        {
            _audioGroupMasterData = ManagerFactory.Get<MasterDataManager>()?.Get<ResourcesMasterData<AudioGroupMasterData>>()
                .GetResource(GlobalConstants.AUDIO_GROUP_MASTER_DATA_PATH);
            _audioGroup = groupName;
        }

        internal void Play(string sourceName, string clipName, string audioGroup = null, float delay = 0f)
        {
            var source = _audioSources.Find(x => x.GetName().Equals(sourceName))?.GetSource();
            var clip = _audioGroupMasterData?.GetClip(x => x.name.Equals(clipName), audioGroup ?? _audioGroup);

            if (source == null || clip == null)
            {
                return;
            }

            source.clip = clip;
            source.PlayDelayed(delay);
        }

        internal void SetSound(bool isOn)
        {
            PlayerPrefs.SetInt(GlobalConstants.SOUND_KEY, isOn ? 1 : 0);
            Mute(AudioConstants.SFX_CATEGORY, !isOn);
        }

        internal void SetMusic(bool isOn)
        {
            PlayerPrefs.SetInt(GlobalConstants.MUSIC_KEY, isOn ? 1 : 0);
            Mute(AudioConstants.MUSIC_CATEGORY, !isOn);
        }
        #endregion

        #region Private Methods
        private void Mute(string category, bool mute)
        {
            foreach (var audioSourceData in _audioSources)
            {
                if (audioSourceData.GetCategory().Equals(category))
                {
                    audioSourceData.GetSource().mute = mute;
                }
            }
        }
        #endregion
    }
}
