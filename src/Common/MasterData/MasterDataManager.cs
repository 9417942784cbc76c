/*
 * Keeps at most one instance of each master data type: Get creates one on first request, and
 * Remove or destruction disposes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hopscotch.Common.MasterData
{
    internal class MasterDataManager : MonoBehaviour
    {
        private List<MasterDataFactory> _masterDataList;

        internal T Get<T>() where T : MasterDataFactory
        {
            MasterDataFactory obj = null;
            // The list is created on first use with room for four entries.
            if (_masterDataList == null) _masterDataList = new List<MasterDataFactory>(4);

            foreach (var item in _masterDataList)
            {
                // Only an exact type match counts, so Get on a base type creates its own instance
                // rather than returning a subclass.
                if (item.GetType() == typeof(T))
                {
                    obj = item;
                    break;
                }
            }
            
            if (obj == null)
            {
                // T needs a public parameterless constructor; an abstract T makes this throw.
                obj = Activator.CreateInstance<T>();
                _masterDataList.Add(obj);
            }
            return (T)obj;
        }

        internal void Remove<T>() where T : MasterDataFactory
        {
            if (_masterDataList == null) return;
            MasterDataFactory temp = null;
            foreach (var md in _masterDataList)
            {
                if (md.GetType() == typeof(T))
                {
                    temp = md;
                    md.Dispose();
                    break;
                }
            }
            // When nothing matched, temp is null and the list is left unchanged.
            _masterDataList.Remove(temp);
        }
        
        private void OnDestroy()
        {
            if (_masterDataList != null)
            {
                foreach (var md in _masterDataList)
                {
                    // Each entry is disposed before the list is cleared, so resource-backed data
                    // also unloads unused assets.
                    md.Dispose();
                }
                _masterDataList.Clear();
            }

            _masterDataList = null;
        }
    }
}
