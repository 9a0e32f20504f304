/*
 * A scrollbar that reports through IsDrag whether a pointer is pressed on it, set on pointer down
 * and cleared on pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenmeVo
{

    public class ScrollbarChecker : Scrollbar
    {
        public bool IsDrag { get; private set; }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            IsDrag = true;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            IsDrag = false;
        }
    }
}
