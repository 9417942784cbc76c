/*
 * Loads English strings from a JSON text asset in Resources into a dictionary on Awake and serves
 * lookups by key. The instance comes from ManagerFactory, so GetInstance returns null when no
 * Localizer is in the scene. GetLocalizedValue trims the key and returns it unchanged if the file
 * never loaded. A found value passes through GetStyledData; a missing key yields a "not found"
 * message.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Hopscotch.Common.Utilities
{
    internal class Localizer : MonoBehaviour
    {
        #region Private Data
        private Dictionary<string, string> englishLocalizedText;
        #endregion
        /// <summary>
        /// Not a stored field: every access goes through ManagerFactory.Get.
        /// </summary>
        private static Localizer _instance => ManagerFactory.Get<Localizer>();
        
        public static Localizer GetInstance()
        {
            return _instance;
        }

        #region Monobehaviour Methods
        private void Awake()
        {
            InitializeLocaliseData();
        }
        #endregion

        #region Initializers

        private void InitializeLocaliseData()
        {
            TextAsset textData = (TextAsset) Resources.Load(GlobalConstants.ENGLISH_TEXT_PATH, typeof(TextAsset));

            if (textData != null)
            {
                //Convert to Dictionary
                englishLocalizedText = JsonConvert.DeserializeObject<Dictionary<string, string>>(textData.text);

                // The text must be one flat JSON object mapping keys to string values for this
                // deserialization to succeed.
                Debug.LogFormat(StringColorExtension.ToGreen("English Data loaded, dictionary contains: {0} entries"),
                    englishLocalizedText.Count);
            }
            else
            {
                Debug.LogError(StringColorExtension.ToRed("English file not found!"));
            }
        }
        #endregion

        #region Helper Methods

        public string GetLocalizedValue(string key)
        {
            // A null key throws here. The lookup uses the trimmed key, but the not-found message
            // shows the key as passed, spaces included.
            string result = key.Trim();

            if (englishLocalizedText == null)
                return result;

            if (englishLocalizedText.ContainsKey(result))
            {
                result = GetStyledData(englishLocalizedText[result]);
                return result;
            }

            return $"Key: '{key}' not found!";
        }
        
        ///Handles All unique text types that are to be localised
        private string GetStyledData(string text)
        {
            // Returns the text unchanged; every found value passes through here.
            return text;
        }
        #endregion
    }
}
