/*
 * Specialises Pool for Unity objects: pooled items are GameObjects made by instantiating the first
 * prefab. Add reduces a GameObject or Component to its GameObject, stores it, deactivates it and
 * parks it under _parent with zero scale. Get<T> pops one, or makes a fresh instance if the popped
 * one is still active in the hierarchy, reactivates it under newParent with unit scale, and
 * returns the GameObject or a T component on it. Dispose destroys the pooled objects immediately.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hopscotch.Common.Pool
{
    internal class UnityPool : Pool<Object>
    {
        protected List<GameObject> _prefabList;
        protected Transform        _parent;

        internal UnityPool(GameObject prefab, int maxCapacity, Transform parent = null) : base(maxCapacity)
        {
            // CreateObject instantiates only index 0 of the prefab list.
            _prefabList = new List<GameObject>(1);
            _prefabList.Add(prefab);
            _parent = parent;
        }

        internal UnityPool(List<GameObject> prefabList, int maxCapacity, Transform parent = null) : base(maxCapacity)
        {
            _prefabList = new List<GameObject>(prefabList.Count);
            _prefabList.AddRange(prefabList);
            _parent = parent;
        }

        internal override void Add(Object obj)
        {
            if (obj == null)
                return;

            //Actions After popping objects into pool
            var gObj = obj is GameObject ? (GameObject) obj : ((Component) obj).gameObject;

            base.Add(gObj);

            gObj.SetActive(false);
            gObj.transform.SetParent(_parent);
            // Zero scale hides the object even if it is reactivated elsewhere; Get restores scale
            // to one.
            gObj.transform.localScale = Vector3.zero;
            gObj.transform.position = Vector3.zero;
            gObj.transform.rotation = Quaternion.identity;
        }

        protected override Object CreateObject()
        {
            return Object.Instantiate(_prefabList[0]);
        }

        ///Get Method handles objects which are active in hierarchy
        internal T Get<T>(Transform newParent = null, bool shouldSearchChildren = false) where T : Object
        {
            var obj = base.Get();

            // Add and CreateObject both produce GameObjects, so this cast holds for pooled items.
            // The active object found here is left where it is, not put back in the pool.
            if (((GameObject) obj).activeInHierarchy)
            {
                Debug.Log(StringColorExtension.ToRed("Object is already active getting new object"));
                obj = CreateObject();
            }
            
            var transform = ((GameObject) obj).transform;
            T component = default(T);

            if (typeof(T) != typeof(GameObject))
            {
                // Yields null when T is missing from the object, or from its children when
                // shouldSearchChildren is set, yet the object is still activated and reparented
                // below.
                component = shouldSearchChildren ? transform.GetComponentInChildren<T>() : transform.GetComponent<T>();
            }
            else
            {
                component = (T)obj;
            }
            
            ((GameObject) obj).SetActive(true);
            transform.SetParent(newParent);
            transform.localScale = Vector3.one;
            // World position and rotation are reset after reparenting, so callers must place the
            // object themselves.
            transform.position = Vector3.zero;
            transform.rotation = Quaternion.identity;

            return component;
        }

        public override void Dispose()
        {
            if (_pool == null)
                return;
            
            foreach (var obj in _pool)
            {
                if (obj != null)
                {
                    // DestroyImmediate acts at once rather than at frame end, so the objects are
                    // gone before base.Dispose clears the list.
                    GameObject.DestroyImmediate(obj);
                }
            }
            base.Dispose();
        }
    }
}
