/*
 * Stand-in for Unity's built-in components and assets: Transform, RectTransform, Camera,
 * AudioSource, and the Sprite, AudioClip, TextAsset and ScriptableObject assets. A transform keeps
 * one position, with no offset from its parent; a RectTransform's anchoredPosition is that position.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount => _children.Count;

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void SetParent(Transform newParent)
        {
            _parent?._children.Remove(this);
            _parent = newParent;
            newParent?._children.Add(this);
            if (newParent == null)
            {
                gameObject._scene = Engine._activeScene;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax = new Vector2(1, 1);

        public Vector2 anchoredPosition
        {
            get { return position; }
            set { position = new Vector3(value.x, value.y, position.z); }
        }
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        /// <summary>Stands in for the speaker: prints what would be heard.</summary>
        public void PlayDelayed(float delay)
        {
            if (!mute && clip != null)
            {
                Console.WriteLine($"{gameObject.name} plays {clip.name}");
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
