/*
 * Adds a UnityMessageManager to this object when the scene starts.
 */
using UnityEngine;

namespace FlutterIntegration
{
    public class GameManager : MonoBehaviour
    {
        void Start()
        {
            gameObject.AddComponent<UnityMessageManager>();
        }

        void Update()
        {
        }
    }
}
