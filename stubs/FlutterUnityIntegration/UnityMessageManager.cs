/*
 * Stand-in for the Flutter plug-in's UnityMessageManager: a plain MonoBehaviour, as the host app's
 * messages reach the scene through GameObject.SendMessage.
 */
using UnityEngine;

public class UnityMessageManager : MonoBehaviour
{
}
