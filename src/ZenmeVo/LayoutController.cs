/*
 * Base component that reruns a layout every LateUpdate. It collects the rect's direct children,
 * optionally skipping inactive ones, and hands them to the subclass's LayoutCheck. Unless
 * DontFitSize is set, it then sets the rect's sizeDelta to the size returned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeVo
{
    public abstract class LayoutController : MonoBehaviour
    {
        protected RectTransform rt;
        public RectOffset padding;
        public bool checkActiveOnly;
        public bool DontFitSize;

        public abstract Vector2 space { get; }

        void Start()
        {
            rt = gameObject.GetComponent<RectTransform>();
        }

        protected abstract Vector2 LayoutCheck(RectTransform[] children);

        public void LayoutSet()
        {
            // rt is also fetched here because LayoutSet can be called directly before Start has
            // run, for example right after AddComponent.
            if( rt == null )
            {
                rt = gameObject.GetComponent<RectTransform>();
            }

            var children = new List<RectTransform>();
            for ( int i = 0; i < rt.childCount; i++)
            {
                var child = (RectTransform)rt.GetChild(i);
                if( checkActiveOnly && ! child.gameObject.activeSelf )
                {
                    continue;
                }
                children.Add(child);
            }

            var size = LayoutCheck(children.ToArray());

            if (!DontFitSize)
            {
                rt.sizeDelta = size;
            }
        }

        void LateUpdate()
        {
            LayoutSet();
        }
    }
}
