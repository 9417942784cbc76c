/*
 * Caches one scene instance per MonoBehaviour type, found with FindObjectOfType on first request.
 * SceneLoadManager calls Refresh after each scene load so references from the previous scene are
 * dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hopscotch.Common
{
    internal class ManagerFactory
    {
        private static Dictionary<System.Type, MonoBehaviour> _managers;
        private static GameObject _managerRootObj;
        
        public static T Get<T>() where T : MonoBehaviour
        {
            if (_managers == null)
            {
                _managers = new Dictionary<Type, MonoBehaviour>();
                // Looked up only on the first call; Refresh clears just the dictionary, so this is
                // not searched again.
                _managerRootObj =
                    GameObject.FindGameObjectWithTag(
                        GlobalConstants.INDESTRUCTIBLE);
            }

            T manager = default(T);

            // A null result is never cached, so a missing manager is searched for again on every
            // call.
            if (_managers.ContainsKey(typeof(T)))
            {
                manager = (T) _managers[typeof(T)];
            }
            else
            {
                manager = GameObject.FindObjectOfType<T>();

                if (manager != null)
                {
                    _managers.Add(typeof(T), manager);
                }
            }

            return manager;
        }

        internal static void Refresh()
        {
            _managers?.Clear();
        }
    }
}
