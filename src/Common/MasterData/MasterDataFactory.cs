/*
 * Base for holders of one cached IMasterData. Subclasses fill _data, GetData() returns it (null
 * until loaded), and Dispose clears it.
 */
using System;

namespace Hopscotch.Common.MasterData
{
    internal abstract class MasterDataFactory : IDisposable
    {
        protected IMasterData _data;
        internal abstract void GetData(Action<IMasterData> onData);
        protected virtual void OnSuccess(IMasterData obj)
        {
            // Storing the result here is what lets later GetData() calls return it.
            _data = obj;
        }

        protected virtual void OnFail(IMasterData obj)
        {
            
        }

        internal IMasterData GetData()
        {
            return _data;
        }

        private void Reset()
        {
            _data = null;
        }
        public virtual void Dispose()
        {
            Reset();
        }
    }
}
