/*
 * Keeps one Pool per prefab, keyed by the hash code of either a resource path or the prefab
 * object, and creates each pool the first time it is requested. Callers get instances and tune
 * counts through the public methods. Each time the Timer started in Start reports true in Update,
 * every pool is trimmed back to its PrepareCount. RemoveObjects with a single key instead destroys
 * all of that pool's objects, active ones included.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class ObjectPool : Singleton<ObjectPool>
    {
        /// <summary>
        /// Keys from path.GetHashCode and from prefab.GetHashCode share this one dictionary, so
        /// Count, RemoveObjects and SetCount must be called with the same kind of key the pool was
        /// created with.
        /// </summary>
        private Dictionary<int, Pool> poolDict = new Dictionary<int, Pool>();
        private Timer timer = new Timer();
        private int interval = 1;

        public ObjectPool() { }

        void Start()
        {
            timer.InitRealTimeLoop(interval);
        }

        void Update()
        {
            if (timer.Update())
            {
                RemoveObjects();
            }
        }

        public int Count(string path)
        {
            return Count(path.GetHashCode());
        }

        public int Count(int key)
        {
            if (!poolDict.ContainsKey(key))
            {
                return 0;
            }
            return poolDict[key].Count();
        }


        public void RemoveObjects()
        {
            foreach (KeyValuePair<int, Pool> element in poolDict)
            {
                element.Value.RemoveObjects();
            }
        }

        public void RemoveObjects(string path)
        {
            RemoveObjects(path.GetHashCode());
        }

        public void RemoveObjects(GameObject go)
        {
            RemoveObjects(go.GetHashCode());
        }

        public void RemoveObjects(int key)
        {
            if (!poolDict.ContainsKey(key))
            {
                return;
            }

            // Trims to zero with forceRemove set, so objects still in use are also destroyed and
            // dropped from the pool.
            poolDict[key].RemoveObjects(0, true);
        }

        public GameObject GetInstance(GameObject prefab, Transform parent = null)
        {
            return (GetPool(prefab)).GetInstance(parent);
        }

        public GameObject GetInstance(string path, Transform parent = null)
        {
            return (GetPool(path)).GetInstance(parent);
        }

        public void SetCount(GameObject prefab, int prepare, int max)
        {
            // Each GetPool call may create the pool on first use; prepare is the count that
            // periodic trimming keeps, and max caps how many objects GetInstance will ever create.
            GetPool(prefab).PrepareCount = prepare;
            GetPool(prefab).MaxCount = max;
        }

        public void SetCount(string path, int prepare, int max)
        {
            GetPool(path).PrepareCount = prepare;
            GetPool(path).MaxCount = max;
        }

        private Pool GetPool(string path)
        {
            int key = path.GetHashCode();
            if (!poolDict.ContainsKey(key))
            {
                // A path pool loads its prefab through ResourceManager once, when the pool is
                // created; InitPool then gives the three listed effect paths a PrepareCount of 5
                // instead of the default.
                GameObject asset = ResourceManager.GetPrefab(path);
                Pool newPool = new Pool(asset);
                poolDict[key] = newPool;
                InitPool(newPool, path);
            }

            return poolDict[key];
        }

        private Pool GetPool(GameObject prefab)
        {
            int key = prefab.GetHashCode();
            if (!poolDict.ContainsKey(key))
            {
                Pool newPool = new Pool(prefab);
                poolDict[key] = newPool;
            }

            return poolDict[key];
        }


        private void InitPool(Pool pool, string path)
        {
            if (this.IsWalkType(path))
            {
                pool.PrepareCount = 5;
            }
            else if (this.IsAlarmType(path))
            {
                pool.PrepareCount = 5;
            }
        }

        private bool IsWalkType(string path)
        {
            if (path == "prefabs/effect/WalkKitty")
            {
                return true;
            }
            return false;
        }

        private bool IsAlarmType(string path)
        {
            //電撃の範囲
            if (path == "prefabs/effect/LightKitty1")
            {
                return true;
            }
            if (path == "prefabs/effect/LightKitty2")
            {
                return true;
            }

            return false;
        }
    }
}
