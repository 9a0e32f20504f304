/*
 * Keeps one static UniRx pool of trigger objects, all built from a single prefab. Callers rent an
 * object and position it, and it returns itself to the pool when the Player enters its trigger.
 * The prefab is loaded on the first instance creation and reused after that.
 */
using System;
using UniRx.Toolkit;
using UnityEngine;

namespace ZenmeVo
{
    public class DamageOncePool : ObjectPool<DamageOnceController>
    {

        private GameObject prefab;
        
        protected override DamageOnceController CreateInstance()
        {
            if (this.prefab == null) {
                this.prefab = ResourceManager.GetPrefab("prefabs/mapobject/DamageOnce");
            }
            return UnityEngine.Object.Instantiate(this.prefab).GetComponent<DamageOnceController>();
        }
    }

    public class DamageOnceController : MonoBehaviour
    {
        /// <summary>
        /// Static, so every controller in the process shares this one pool.
        /// </summary>
        private static DamageOncePool pool = new DamageOncePool();

        public static DamageOnceController Rent()
        {
            return pool.Rent();
        }
        
        public static void Return(DamageOnceController c)
        {
            // Null is ignored, so callers may pass a reference they never rented.
            if (c == null)
                return;
            pool.Return(c);
        }

        public static void Clear()
        {
            pool.Clear(false);
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.tag == "Player") {
                Return(this);
            }
        }
    }
}
