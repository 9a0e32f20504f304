/*
 * Holds the GameObjects instantiated from one prefab and hands them out again once they have been
 * deactivated, creating new ones only while below MaxCount. Trimming walks the list in order and
 * destroys null or inactive entries, or any entry when forced, until only the given count remain
 * or the list ends. The defaults for new pools are set once in the static constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

namespace ZenmeVo
{
    internal class Pool
    {
        public List<GameObject> objects = new List<GameObject>();
        public static int DefaultPrepareCount { get; set; }
        public static int DefaultMaxCount { get; set; }

        public GameObject Prefab { get; private set; }
        public int MaxCount { get; set; }
        public int PrepareCount { get; set; }

        static Pool()
        {
            DefaultPrepareCount = 2; 
            DefaultMaxCount = 50;
        }

        public Pool(GameObject prefab)
        {
            this.Prefab = prefab;
            this.MaxCount = DefaultMaxCount;
            this.PrepareCount = DefaultPrepareCount;
        }

        public GameObject GetInstance(Transform parent = null)
        {
            // Destroyed objects compare equal to null in Unity, so they are dropped here before a
            // free object is looked for.
            this.objects.RemoveAll((obj) => (obj == null));

            foreach (GameObject obj in this.objects)
            {
                if (!obj.activeInHierarchy)
                {
                    obj.SetActive(true);
                    return obj;
                }
            }

            // The count includes active objects, so with MaxCount 50 and 50 objects in use the
            // call returns null.
            if (this.objects.Count < this.MaxCount)
            {
                var newObj = GameObject.Instantiate(Prefab);
                newObj.SetActive(true);
                // Only new objects get this parent; a reused object keeps its current one.
                newObj.transform.parent = parent;
                objects.Add(newObj);
                return newObj;
            }

            return null;
        }

        public int Count()
        {
            return objects.Count;
        }

        public void RemoveObjects(bool forceRemove = false)
        {
            this.RemoveObjects(this.PrepareCount, forceRemove);
        }

        public void RemoveObjects(int max, bool forceRemove = false)
        {
            if (this.objects.Count <= max)
            {
                return;
            }

            //削除するタマ数
            int removeCount = this.objects.Count - max;

            foreach (GameObject obj in this.objects.ToArray())
            {
                if (removeCount == 0)
                {
                    break;
                }

                if (obj == null)
                {
                    this.RemoveObject(obj);
                    removeCount--;
                    continue;
                }
                
                if (!obj.activeSelf || forceRemove)
                {
                    this.RemoveObject(obj);
                    removeCount--;
                    continue;
                }
            }
        }

        private void RemoveObject(GameObject obj)
        {
            this.objects.Remove(obj);
            GameObject.Destroy(obj);
        }
    }
}
