/*
 * Stand-in for TextMeshPro: the text label and the input field, each holding its text.
 */
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text;
    }
}
