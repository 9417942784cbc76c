/*
 * Gathers shared constants: a tag, input axes, Resources paths, PlayerPrefs keys, scene names and
 * gameplay limits. Scene names are compared with Scene.name by GameManager and LevelManager and
 * passed to SceneLoadManager, so they must equal the scene names in the build.
 */
namespace Hopscotch.Common
{
    internal class GlobalConstants
    {
        #region Constants
        /// <summary>
        /// ManagerFactory looks up the manager root GameObject by this tag.
        /// </summary>
        internal const string INDESTRUCTIBLE = "Indestructible";
        internal const string HORIZONTAL_AXIS = "Horizontal";
        internal const string VERTICAL_AXIS = "Vertical";
        internal const string GAME_CAMERA = "MainCamera";
        #endregion
        
        #region Resources
        /// <summary>
        /// Resources.Load path without a file extension; Localizer reads its JSON text from here.
        /// </summary>
        internal const string ENGLISH_TEXT_PATH = "Languages/english";
        internal const string AUDIO_GROUP_MASTER_DATA_PATH = "MasterData/AudioGroupMasterData";
        internal const string LEVEL_CHUNK_DATA_PATH = "LevelData/LevelChunkData";
        #endregion
        
        #region PlayerPrefKeys
        internal const string SOUND_KEY = "SoundKey";
        internal const string MUSIC_KEY = "MusicKey";
        internal const string NOTIFICATION_KEY = "NotificationKey";
        #endregion
        
        #region Scene Names
        internal const string INIT = "Init";
        internal const string MAIN_MENU = "MainMenu";
        internal const string TUTORIAL = "Tutorial";
        internal const string GAME_PLAY = "Gameplay";
        internal const string CUSTOM_BINGO = "CustomBingo";
        internal const string MEMORY_BOX = "MemoryBox";
        #endregion
        
        internal const float MIN_DRAG_THRESHOLD = 150f;
        /// <summary>
        /// Tile.Init appends the matrix index to this prefix to name a tile's GameObject, and
        /// Tile.Reset restores the bare prefix.
        /// </summary>
        internal const string TILE = "Tile";
        internal const string DRAGGABLE_ITEM = "DraggableItem";
        internal const ushort MAX_BINGO_LENGTH = 5;
        internal const string MEMORY = "Memory";
        #region Panel Constants
        /// <summary>
        /// Used only as the initial capacity of PanelManager's list, which can still grow past it.
        /// </summary>
        internal const ushort MAX_PANEL_CAPACITY = 5;
        #endregion
        
        internal const float GAME_START_DELAY = 3f;
        
    }
}
