/*
 * Holds reusable objects of type T in a list. Get hands them out oldest first and creates new ones
 * through Activator when the list is empty. Get(Type) pulls the first pooled item of that exact
 * runtime type. Dispose clears and nulls the list: a later Get rebuilds it, but Add before that
 * drops the object.
 */
using System;
using System.Collections.Generic;

namespace Hopscotch.Common.Pool
{
    internal class Pool<T> : IDisposable where T : class
    {
        protected List<T> _pool;
        /// <summary>
        /// Only sets the list's initial capacity; nothing stops the pool growing past it.
        /// </summary>
        private int _maxCapacity;
        
        public Pool(int maxCapacity)
        {
            _pool = new List<T>(maxCapacity);
            _maxCapacity = maxCapacity;
        }

        //Add Method Processes objects before popping into pool
        internal virtual void Add(T obj)
        {
            if (obj != null)
            {
                _pool?.Add(obj);
            }
        }

        internal T Get()
        {
            if (_pool == null)
            {
                _pool = new List<T>(_maxCapacity);
            }
            
            T obj = default;

            if (_pool.Count == 0)
            {
                obj = CreateObject();
            }
            else
            {
                // Takes from the front, so objects come back in the order they were added.
                obj = _pool[0];
                _pool.Remove(obj);
            }

            return obj;
        }

        internal T Get(System.Type type)
        {
            if (_pool == null)
            {
                _pool = new List<T>(_maxCapacity);
            }
            
            T obj = default;
            
            // Matches the exact type only, so a subclass instance does not satisfy a request for
            // its base type. Breaking right after Remove keeps the foreach from reading the
            // modified list.
            foreach (var t in _pool)
            {
                if (t?.GetType() == type)
                {
                    obj = t;
                    _pool.Remove(t);
                    break;
                }
            }
            
            if(obj == null)
                obj = CreateObject(type);

            return obj;
        }

        private T CreateObject(Type type)
        {
            // Needs a public parameterless constructor, or Activator throws.
            return (T) Activator.CreateInstance(type);
        }
        
        protected virtual T CreateObject()
        {
            return CreateObject(typeof(T));
        }

        public virtual void Dispose()
        {
            _pool?.Clear();
            _pool = null;
        }
    }
}
