// Stand-in for UniRx.Toolkit.ObjectPool: a queue of inactive components; Rent activates, Return deactivates.
using System.Collections.Generic;
using UnityEngine;

namespace UniRx.Toolkit
{
    public abstract class ObjectPool<T> where T : Component
    {
        Queue<T> q;

        /// <summary>Makes a new instance when the pool is empty.</summary>
        protected abstract T CreateInstance();

        /// <summary>Activates the instance before it is handed out.</summary>
        protected virtual void OnBeforeRent(T instance)
        {
            instance.gameObject.SetActive(true);
        }

        /// <summary>Deactivates the instance as it comes back.</summary>
        protected virtual void OnBeforeReturn(T instance)
        {
            instance.gameObject.SetActive(false);
        }

        /// <summary>Destroys a pooled instance that Clear drops.</summary>
        protected virtual void OnClear(T instance)
        {
            if (instance == null)
                return;
            var go = instance.gameObject;
            if (go == null)
                return;
            UnityEngine.Object.Destroy(go);
        }

        /// <summary>A pooled instance, or a new one from CreateInstance, activated.</summary>
        public T Rent()
        {
            q ??= new Queue<T>();
            var instance = q.Count > 0 ? q.Dequeue() : CreateInstance();
            OnBeforeRent(instance);
            return instance;
        }

        /// <summary>Deactivates the instance and keeps it for the next Rent (no null or duplicate check).</summary>
        public void Return(T instance)
        {
            q ??= new Queue<T>();
            OnBeforeReturn(instance);
            q.Enqueue(instance);
        }

        /// <summary>Destroys every pooled instance (activating each first when asked).</summary>
        public void Clear(bool callOnBeforeRent = false)
        {
            if (q == null)
                return;
            while (q.Count > 0)
            {
                var instance = q.Dequeue();
                if (callOnBeforeRent)
                    OnBeforeRent(instance);
                OnClear(instance);
            }
        }
    }
}
