/*
 * Extends Unity's ScrollRect with three behaviours: easing the content onto the nearest child
 * after a drag or scrollbar drag, recycling children from one end to the other so the list scrolls
 * without end, and tracking a page number counted from 1. Update drives both the snap motion, by
 * spending snapMovePos a step at a time, and the wrap loop, whose offset builds up in scrollSize
 * until no drag is running. A LayoutController found under the content positions the children. It
 * is switched off a frame after Start, and IsMoving turns it back on while it counts moving
 * content, which pauses wrapping. The drag callbacks reset the snap state and, on release, wait
 * for inertia to slow before snapping.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UniRx;
using UniRx.Triggers;
using System;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class ScrollController : ScrollRect
    {
        /// <summary>
        /// Largest distance, in content units, that the snap motion covers in one frame.
        /// </summary>
        [Range(0.1f, 100)]public float snapSpeed = 30;

        /// <summary>
        /// True between OnBeginDrag and OnEndDrag; while set, the wrap offset in scrollSize is held
        /// back instead of applied.
        /// </summary>
        private bool isDrag;
        /// <summary>
        /// Remembers that a scrollbar was held last frame, so the frame after release can start a
        /// snap.
        /// </summary>
        private bool scrollbarDrag;
        public bool scrollSnap = false;
        /// <summary>
        /// Distance the content still has to travel to finish snapping; zero means no snap motion
        /// is running.
        /// </summary>
        private Vector2 snapMovePos;
        public bool infinity = false;   //無限スクロール

        private LayoutController layout;
        /// <summary>
        /// Number of IsMoving(true) calls not yet matched by IsMoving(false).
        /// </summary>
        private int movingContents = 0;

        /// <summary>
        /// Offset owed to the content by wrapped children; it grows during a drag and is added to
        /// anchoredPosition once the drag is over.
        /// </summary>
        private Vector2 scrollSize;

        /// <summary>
        /// Current page, counted from 1; wrapping steps it with Util.Incr and Util.Decr, and
        /// snapping without infinity sets it from the child index.
        /// </summary>
        public int page;
        public int maxPage;
        
        public bool dontDragMove = false;

        /// <summary>
        /// Called on a horizontal wrap while fewer children exist than maxPage, with +1 or -1 for
        /// the direction and the position the wrapped child would have taken; that child is then
        /// destroyed.
        /// </summary>
        public UnityEngine.Events.UnityAction<int, Vector2> pageChange;

        protected override void Start() {
            base.Start();
            // maxPage is raised to at least 1 before page goes through Util.Clip with bounds 1 and
            // maxPage, so the bounds never cross.
            maxPage = Mathf.Max(maxPage, 1);
            page = Util.Clip(page, 1, maxPage);

            // The search includes inactive objects; the layout runs once now, and the callback
            // given to RxUtil.DoNextFrame disables it afterwards, which lets Update's wrap loop
            // run.
            layout = content.GetComponentInChildren<LayoutController>(true);
            if (layout != null){
                layout.LayoutSet();
                RxUtil.DoNextFrame(() => {
                    if (layout != null) layout.enabled = false;
                });
            }
        }

        /// <summary>
        /// layout is only found in Start, so this re-runs the layout on later enables, not on the
        /// first one that comes before Start.
        /// </summary>
        protected override void OnEnable() {
            base.OnEnable();
            if (layout != null) ResetLayout();
        }

        void Update(){
            // With no children there is nothing to snap to or wrap, and GetChild(0) below would
            // throw.
            if (content.childCount == 0) return;

            // Any assigned scrollbar must be a ScrollbarChecker, or this cast throws. While either
            // one is held, snapping is cancelled; the first frame after release snaps if
            // scrollSnap is on.
            if (horizontalScrollbar != null && ((ScrollbarChecker)horizontalScrollbar).IsDrag
                || verticalScrollbar != null && ((ScrollbarChecker)verticalScrollbar).IsDrag) {
                scrollbarDrag = true;
                snapMovePos = Vector2.zero;
            }
            else if (scrollbarDrag){
                scrollbarDrag = false;
                if (scrollSnap) GetSnapMovePos();
            }

            // Velocity is zeroed each step so ScrollRect inertia does not fight the snap. Example:
            // snapMovePos (75,0) with snapSpeed 30 moves the content 30, 30 and 15 over three
            // frames; at zero the target is recomputed, so a target that shifted meanwhile is
            // followed.
            if (snapMovePos != Vector2.zero){
                velocity = Vector2.zero;
                var snapMove = Vector2.ClampMagnitude (snapMovePos, snapSpeed);
                content.anchoredPosition += snapMove;
                snapMovePos -= snapMove;
                if (snapMovePos == Vector2.zero){
                    GetSnapMovePos();
                }
            }

            // infinity needs a LayoutController, since layout is read here without a null check.
            // The loop repeats so that a fast scroll past several children in one frame wraps each
            // of them before the frame ends.
            if (infinity && !layout.enabled){
                bool move;
                do {
                    move = false;

                    // pos measures how far the content has scrolled past its first child,
                    // including wraps not yet applied; x is negated because scrolling right lowers
                    // localPosition.x, while y grows as content moves up.
                    Vector2 pos = Vector2.Scale(content.localPosition + (Vector3)scrollSize, new Vector2(-1, 1));
                    var first = (RectTransform)content.GetChild(0);
                    var last = (RectTransform)content.GetChild(content.childCount - 1);
                    if (horizontal){
                        float width = first.sizeDelta.x + layout.space.x;
                        if (pos.x >= width){
                            scrollSize += new Vector2(width, 0);
                            // The child jumps by the span of all children plus one gap: with
                            // content width 320, space.x 10 and no horizontal padding it moves 330
                            // units right, landing after the last child.
                            Vector2 pos2 = first.localPosition + new Vector3(content.sizeDelta.x + layout.space.x - layout.padding.horizontal, 0);
                            // With a callback set and fewer children than maxPage, the callback
                            // gets the direction and target position, and the outgoing child is
                            // destroyed instead of reused.
                            if (pageChange != null && content.childCount < maxPage){
                                pageChange(1, pos2);
                                DestroyImmediate(first.gameObject);
                            }
                            else {
                                first.localPosition = pos2;
                                first.SetAsLastSibling();
                            }
                            page = Util.Incr(page, 1, maxPage, 1);
                            move = true;
                        }
                        else if (pos.x < 0){
                            // Mirror case: scrolled before the first child, so the last child
                            // moves to the front and the owed offset shrinks by its width plus
                            // spacing.
                            scrollSize -= new Vector2(last.sizeDelta.x + layout.space.x, 0);
                            var pos2 = last.localPosition - new Vector3(content.sizeDelta.x + layout.space.x - layout.padding.horizontal, 0);
                            if (pageChange != null && content.childCount < maxPage){
                                pageChange(-1, pos2);
                                DestroyImmediate(last.gameObject);
                            }
                            else {
                                last.localPosition = pos2;
                                last.SetAsFirstSibling();
                            }
                            page = Util.Decr(page, 1, maxPage, 1);
                            move = true;
                        }
                    }   
                    // Vertical wrapping has the same shape but makes no pageChange call, and its
                    // signs are flipped because UI y grows upwards.
                    if (vertical){
                        float height = first.sizeDelta.y + layout.space.y;
                        if (pos.y >= height){
                            scrollSize -= new Vector2(0, height);
                            first.localPosition -= new Vector3(0, content.sizeDelta.y + layout.space.y - layout.padding.vertical);
                            first.SetAsLastSibling();
                            page = Util.Incr(page, 1, maxPage, 1);
                            move = true;
                        }
                        else if (pos.y < 0){
                            scrollSize += new Vector2(0, last.sizeDelta.y + layout.space.y);
                            last.localPosition += new Vector3(0, content.sizeDelta.y + layout.space.y - layout.padding.vertical);
                            last.SetAsFirstSibling();
                            page = Util.Decr(page, 1, maxPage, 1);
                            move = true;
                        }
                    }
                } while (move);

                // The owed offset is applied only once no drag is running; the layout is then
                // rebuilt from the new sibling order.
                if (!isDrag && scrollSize != Vector2.zero){
                    content.anchoredPosition += scrollSize;
                    scrollSize = Vector2.zero;
                    ResetLayout();
                }
            }
        }
        
        /// <summary>
        /// A new drag cancels any snap motion and drops any pending wrap offset.
        /// </summary>
        public override void OnBeginDrag (PointerEventData eventData){
            base.OnBeginDrag(eventData);
            isDrag = true;
            snapMovePos = Vector2.zero;
            scrollSize = Vector2.zero;
        }

        public override void OnDrag(PointerEventData eventData){
            // With dontDragMove set the content does not follow the pointer, but begin and end
            // still run, so snapping still happens on release.
            if (!dontDragMove) base.OnDrag(eventData);
        }

        public override void OnEndDrag (PointerEventData eventData) {
            base.OnEndDrag(eventData);
            isDrag = false;

            // The first Update tick is skipped, then the first frame with speed under 750 units
            // per second stops the content and computes the target. TakeUntilDestroy ends the wait
            // if the object is destroyed first; First then reports an error, which the empty
            // handler absorbs.
            if (scrollSnap && (horizontal || vertical)){
                this.UpdateAsObservable()
                    .TakeUntilDestroy(this)
                    .Skip(1)
                    .First(_ => velocity.magnitude < 750)
                    .Subscribe(_ => {
                        velocity = Vector2.zero;
                        GetSnapMovePos();
                    }, onError => { });
            }
        }

        /// <summary>
        /// half turns the content pivot into the viewport centre: with pivot (0,1) and a 400x300
        /// viewport it is (200,-150). With anchoredPosition (-350,0) the look point is (550,-150);
        /// a nearest centre of (500,-150) gives snapMovePos (50,0).
        /// </summary>
        void GetSnapMovePos(Vector2 changePos){
            Vector2 half;
            half = Vector2.Scale(viewport.rect.size, new Vector2(0.5f, 0.5f) - content.pivot);
            Vector2 pos = content.anchoredPosition * -1 + changePos + half;
            Vector2 center = GetNearRect(pos).center;
            snapMovePos = (center - half) * -1 - content.anchoredPosition;

            // Past the wrapped region the target is pushed by half the first child, one gap and
            // half the last child; with both 100 wide and space.x 10 that is 110.
            if (infinity){
                if (horizontal && pos.x < scrollSize.x){
                    snapMovePos.x += ((RectTransform)content.GetChild(0)).sizeDelta.x / 2
                                    + layout.space.x
                                    + ((RectTransform)content.GetChild(content.childCount - 1)).sizeDelta.x / 2;
                }
                if (vertical && pos.y > scrollSize.y){
                    snapMovePos.y -= ((RectTransform)content.GetChild(0)).sizeDelta.y / 2
                                    + layout.space.y
                                    + ((RectTransform)content.GetChild(content.childCount - 1)).sizeDelta.y / 2;
                }
            }
            else {
                // A child's rect is built around its anchoredPosition, so only the chosen child's
                // position equals center; page becomes its index plus one, and stays unchanged if
                // nothing matches.
                for (int i = 0; i < content.childCount; i++){
                    if (((RectTransform)content.GetChild(i)).anchoredPosition == center){
                        page = i + 1;
                        break;
                    }
                }
            }
        }

        void GetSnapMovePos() {
            GetSnapMovePos(Vector2.zero);
        }

        public void PageScroll(int moveX){
            // Runs only while nothing moves. The look point is shifted past half the nearest rect
            // plus one gap and one unit, so the next child becomes nearest: a 200-wide child with
            // space.x 10 and moveX 1 gives 111. Only the x axis moves.
            if (snapMovePos == Vector2.zero && velocity == Vector2.zero)
                GetSnapMovePos(new Vector2((GetNearRect(content.anchoredPosition).width / 2 + layout.space.x + 1) * moveX, 0));
        }

        Rect GetNearRect(Vector2 pos){
            // The starting rect sits at float.MaxValue, whose squared distance overflows to
            // infinity, so any child at a finite distance replaces it; if every child is skipped
            // it is returned as is.
            Rect near = new Rect(float.MaxValue, float.MaxValue, 0, 0);
            for (int i = 0; i < content.childCount; i++){
                var child = (RectTransform)content.GetChild(i);
                // Without infinity, children closer than half the viewport to either content edge
                // are skipped, since centring them would scroll past the ends.
                if (!infinity){
                    Vector2 diff = Vector2.Min(child.anchoredPosition, content.sizeDelta - child.anchoredPosition);
                    if ((horizontal && Mathf.Abs(diff.x) < viewport.rect.width / 2)
                        || (vertical && Mathf.Abs(diff.y) < viewport.rect.height / 2)) continue;
                }

                Rect rect = new Rect(child.anchoredPosition - child.sizeDelta / 2, child.sizeDelta);
                // A rect that contains the point wins at once, before closer centres are checked.
                if (rect.Contains(pos)) return rect;

                Vector2 diff2 = rect.center - pos;
                if (diff2.sqrMagnitude < (near.center - pos).sqrMagnitude) near = rect;
            }
            return near;
        }
    
        /// <summary>
        /// The first true turns the layout on, and a false that brings the count to zero or below
        /// turns it off, which also pauses and resumes the wrap loop in Update.
        /// </summary>
        public void IsMoving(bool moving){
            if (layout == null) return;
            if (moving){
                movingContents++;
                if (!layout.enabled) layout.enabled = true;
            }
            else {
                movingContents = Util.Dec(movingContents);
                if (layout.enabled && movingContents <= 0) layout.enabled = false;
            }
        }

        public void ResetLayout(){
            if (layout != null) layout.LayoutSet();
        }
    }
}
