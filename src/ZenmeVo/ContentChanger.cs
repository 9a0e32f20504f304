/*
 * Base component for a view bound to a key. Init stores the key, runs the one-time InitContent and
 * then ChangeContent. Change only swaps the key and reruns ChangeContent.
 */
namespace ZenmeVo
{
    using UnityEngine;

    /// <summary>
    /// 複数の型で使いまわすのでdisplayなどの非アクティブは扱わない。
    /// </summary>
    /// <typeparam name="T">key</typeparam>
    public abstract class ContentChanger<T> : MonoBehaviour
    {
        protected abstract void InitContent();
        protected abstract void ChangeContent();
        // 初期化
        protected T key { get; private set; }

        public void Init(T key)
        {
            this.key = key;
            InitContent();
            ChangeContent();
        }

        // 目的のkeyに適応させる
        public void Change(T key)
        {
            this.key = key;
            ChangeContent();
        }

    }
}
