/*
 * Names audio categories, groups, sources and navigation identifiers as string constants.
 * GameManager passes COMMON_GROUP to AudioManager.LoadAudioGroup, and LevelManager passes
 * GAMEPLAY_GROUP.
 */
namespace Hopscotch.Common
{
    public class AudioConstants
    {
        #region Audio Categories
        internal const string SFX_CATEGORY   = "SFX";
        internal const string MUSIC_CATEGORY = "Music";
        #endregion

        #region Audio Groups
        /// <summary>
        /// These values go straight to AudioManager.LoadAudioGroup, so renaming one changes which
        /// group gets requested.
        /// </summary>
        internal const string COMMON_GROUP   = "CommonAudioGroup";
        internal const string GAMEPLAY_GROUP = "GameplayAudioGroup";
        #endregion

        #region Audio Sources
        internal const string COMMON_SOURCE          = "Common";
        internal const string GAMEPLAY_NORMAL_SOURCE = "GameplayNormal";
        internal const string GAMEPLAY_ONESHOT_SOURCE = "GameplayOneShot";
        internal const string MUSIC_SOURCE = "Music";
        #endregion
        
        #region Other
        internal const string MENU_NAVIGATION     = "MenuNavigation";
        internal const string GAMEPLAY_NAVIGATION = "GameplayNavigation";
        #endregion
    }
}
