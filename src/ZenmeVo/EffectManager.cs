/*
 * Plays particle effects taken from the shared ObjectPool by resource path, and stops them by
 * deactivating their GameObjects so that the pool can hand them out again. Objects on layer 9 also
 * switch on a UI particle camera through Util. They destroy themselves once their particle system
 * stops playing, and they switch that camera off when destroyed.
 */
using System;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public static class EffectManager
    {
        public static ParticleSystem Play(string path, Transform parent = null)
        {
            // Returns null when the pool for this path already holds MaxCount objects and every
            // one of them is active.
            var go = Singleton<ObjectPool>.Instance.GetInstance(path, parent);
            if (go == null)
            {
                return null;
            }

            ParticleSystem ps = go.GetComponent<ParticleSystem>();
            if (ps != null)
            {
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
            }

            //uGUIなParticleSystem対応ね
            if (go.layer == 9)
            {
                Util.ActivateUiParticleCamera();

                //パーティクルがDestroyされたら、カメラもDestroyするだぜ
                go.UpdateAsObservable().Subscribe(_ =>
                    {
                        if (!ps.isPlaying)
                        {
                            //アクティブでないと何回も来ちゃう事があるので、破棄する
                            UnityEngine.Object.Destroy(go);
                        }
                    });
                
                go.OnDestroyAsObservable().Subscribe(_ => Util.DestroyUiParticleCamera());
            }

            return ps;
        }

        public static ParticleSystem Play(string path, Vector3 pos, Transform parent = null)
        {
            ParticleSystem effect = Play(path, parent);

            if (effect == null)
            {
                return null;
            }

            // The pool only sets the parent on newly created objects, so setting it here also
            // covers a reused object; pos is then applied relative to that parent.
            effect.gameObject.transform.parent = parent;
            effect.gameObject.transform.localPosition = pos;
            return effect;
        }


        public static void Stop(ParticleSystem[] pss)
        {
            for (int i = 0; i < pss.Length; i++)
            {

                Stop(pss[i]);
                pss[i] = null;
            }
        }

        public static void Stop(ParticleSystem ps)
        {
            if (ps == null)
            {
                return;
            }

            // Deactivating the object, rather than destroying it, is what lets Pool.GetInstance
            // hand it out again.
            ps.gameObject.SetActive(false);
        }

        public static void Stop(ref ParticleSystem ps)
        {
            Stop(ps);
            ps = null;
        }
    }
}
