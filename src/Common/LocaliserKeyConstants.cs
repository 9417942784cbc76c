/*
 * Lists keys for Localizer.GetLocalizedValue. Each value equals its name and must match a key in
 * the loaded English JSON; otherwise the lookup returns a "not found" message.
 */
namespace Hopscotch.Common
{
    internal class LocaliserKeyConstants
    {
        #region Panel Strings
        
        internal const string OKAY   = "OKAY";
        internal const string CANCEL = "CANCEL";
        internal const string OFF = "OFF";
        internal const string ON = "ON";
        /// <summary>
        /// EXIT and QUIT are separate keys, and each needs its own JSON entry.
        /// </summary>
        internal const string ARE_YOU_SURE_YOU_WANT_TO_EXIT_THE_GAME = "ARE_YOU_SURE_YOU_WANT_TO_EXIT_THE_GAME";
        internal const string ARE_YOU_SURE_YOU_WANT_TO_QUIT_THE_GAME = "ARE_YOU_SURE_YOU_WANT_TO_QUIT_THE_GAME"; 
        internal const string WARNING = "WARNING";
        internal const string YES = "YES";
        internal const string NO = "NO";
        
        #endregion

        #region GamePlay
        internal const string STEPS_REMAINING = "STEPS_REMAINING";
        #endregion
        
        internal const string COINS_COLLECTED = "COINS_COLLECTED";
        internal const string CASH_WON        = "CASH_WON";

    }
}
