/*
 * Loads one asset of type T from Resources on the first request and caches it in _data.
 */
using System;
using UnityEngine;

namespace Hopscotch.Common.MasterData
{
    internal class ResourcesMasterData<T> : MasterDataFactory where T : UnityEngine.Object, IMasterData
    {
        internal override void GetData(Action<IMasterData> onData)
        {

        }

        internal T GetResource(string path)
        {
            // The path matters only while nothing is cached; later calls return the first asset
            // whatever path they pass.
            if(_data == null)
            {
                // Resources.Load returns null when nothing is at the path, so the next call tries
                // again.
                _data = Resources.Load<T>(path);
            }
            
            return (T)_data;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Runs after the cache is cleared, so the released asset can be unloaded if nothing
            // else references it.
            Resources.UnloadUnusedAssets();
        }
    }
}
