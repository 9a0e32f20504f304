// Stand-in only: the host's `click`, `type` and `dump` commands on the UI stand-in.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public static class UIHost
    {
        /// <summary>Presses the active, interactable Button or Toggle (or an OnGUI button) whose object name,
        /// label text or sprite path ends with the text, as a finger would. False when there is none.</summary>
        /// <remarks>
        /// The finger lands on the centre of the part of the control that its masks leave visible; a
        /// control under a later raycast target of its canvas (a panel, a dialog, a child with a button of
        /// its own) cannot be reached. The press runs two frames, as a tap does: pointer enter and down, a
        /// frame held (the pointer is over the UI, EventSystem.IsPointerOverGameObject() is true), then
        /// pointer up, click (onClick, or the toggle flips) and exit, and the release frame.
        /// </remarks>
        public static bool Click(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            var index = DrawOrder(out var order);

            Selectable best = null;
            Vector2 bestPoint = default;
            int bestScore = 0, bestIndex = -1;
            string blocked = null;
            foreach (var go in order)
            {
                foreach (var s in go.GetComponents<Selectable>())
                {
                    if (!(s is Button || s is Toggle) || !s.isActiveAndEnabled || !s.IsInteractable()) continue;
                    int score = Match(s, text);
                    if (score == 0) continue;
                    if (!Reach(s.gameObject, order, index, out var point, out var why)) { blocked = why; continue; }
                    // Exact matches win over suffix matches; among equals the topmost (drawn last) wins.
                    if (score > bestScore || (score == bestScore && index[go] >= bestIndex))
                    {
                        best = s; bestPoint = point; bestScore = score; bestIndex = index[go];
                    }
                }
            }
            if (best == null)
            {
                if (blocked != null) EngineHost.Out.WriteLine("click: \"" + text + "\" " + blocked);
                return false;
            }
            Press(best.gameObject, bestPoint);
            return true;
        }

        /// <summary>Presses the pointer at one screen point, moves it in four even steps and releases it at
        /// the other (runs those frames): the pointer as for a tap (IsPointerOverGameObject() is true when the
        /// press lands on a raycast target), and the UI's events as the engine's event system sends them:
        /// down to the press handler under the first point, begin-drag, drag and end-drag to the drag
        /// handler there, then up.</summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            var index = DrawOrder(out var order);
            var hit = Hit(from, order, index);
            var ped = new PointerEventData(EventSystem.current)
            {
                button = PointerEventData.InputButton.Left,
                position = from,
            };
            EngineHost.PointerDown(from.x, from.y, hit != null);
            ped.pointerPress = ExecuteEvents.ExecuteHierarchy(hit, ped, ExecuteEvents.pointerDownHandler);
            ped.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(hit);
            EngineHost.RunFrames(1);
            for (int i = 1; i <= 4; i++)
            {
                var p = Vector2.Lerp(from, to, i / 4f);
                ped.position = p;
                EngineHost.PointerMove(p.x, p.y);
                if (i == 1)
                {
                    ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.beginDragHandler);
                }
                ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.dragHandler);
                EngineHost.RunFrames(1);
            }
            EngineHost.PointerUp();
            ExecuteEvents.Execute(ped.pointerPress, ped, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(ped.pointerDrag, ped, ExecuteEvents.endDragHandler);
            EngineHost.RunFrames(1);
        }

        /// <summary>Fills the active InputField whose object name ends with the name. False when there is none.</summary>
        public static bool Type(string name, string text)
        {
            InputField found = null;
            foreach (var go in Preorder())
            {
                var f = go.GetComponent<InputField>();
                if (f != null && f.isActiveAndEnabled && f.IsInteractable() && go.name.EndsWith(name ?? "", System.StringComparison.Ordinal)) found = f;
            }
            if (found == null) return false;
            found.TypeIn(text ?? "");
            return true;
        }

        /// <summary>Prints the active scene and its active UI: texts, buttons with their labels, toggles, sliders.</summary>
        public static void Dump(TextWriter writer)
        {
            writer.WriteLine("scene: " + EngineHost.ActiveScene);
            var order = Preorder();
            DriveCanvases(order);
            foreach (var go in order)
            {
                foreach (var c in go.GetComponents<Component>())
                {
                    if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                    string line = null;
                    switch (c)
                    {
                        case Button btn:
                            line = "button " + LabelOrSprite(btn) + " (" + go.name + ")" + (btn.IsInteractable() ? "" : " [not interactable]");
                            break;
                        case Toggle tg:
                            line = "toggle " + LabelOrSprite(tg) + (tg.isOn ? " on" : " off") + " (" + go.name + ")" + (tg.IsInteractable() ? "" : " [not interactable]");
                            break;
                        case Slider sl:
                            line = "slider value=" + Num(sl.value) + " min=" + Num(sl.minValue) + " max=" + Num(sl.maxValue) + " (" + go.name + ")";
                            break;
                        case InputField inf:
                            line = "input " + Quote(inf.text) + " (" + go.name + ")" + (inf.IsInteractable() ? "" : " [not interactable]");
                            break;
                        case Text t:
                            if (t.PlainText.Trim().Length > 0 && OwnerOf(t) == null) line = "text " + Quote(t.PlainText) + " (" + go.name + ")";
                            break;
                    }
                    if (line != null) writer.WriteLine(line);
                }
            }
            // The OnGUI labels of the last frame run.
            if (GUI.RecentLabelFrame == Time.frameCount)
                foreach (var l in GUI.RecentLabels) writer.WriteLine("gui " + Quote(l));
        }

        // ---------------------------------------------------------------- the press

        private static void Press(GameObject go, Vector2 point)
        {
            var ped = new PointerEventData(EventSystem.current)
            {
                button = PointerEventData.InputButton.Left,
                position = point,
            };
            EngineHost.PointerDown(point.x, point.y, true);
            var chain = new List<GameObject>();
            for (var t = go.transform; t != null; t = t.parent) chain.Add(t.gameObject);
            foreach (var g in chain) ExecuteEvents.Execute(g, ped, ExecuteEvents.pointerEnterHandler);
            var press = ExecuteEvents.ExecuteHierarchy(go, ped, ExecuteEvents.pointerDownHandler);
            if (press == null) press = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            ped.pointerPress = press;

            EngineHost.RunFrames(1);

            EngineHost.PointerUp();
            if (press != null) ExecuteEvents.Execute(press, ped, ExecuteEvents.pointerUpHandler);
            var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (press != null && ReferenceEquals(press, clickHandler))
                ExecuteEvents.Execute(clickHandler, ped, ExecuteEvents.pointerClickHandler);
            foreach (var g in chain) if (g != null) ExecuteEvents.Execute(g, ped, ExecuteEvents.pointerExitHandler);
            ped.pointerPress = null;

            EngineHost.RunFrames(1);
        }

        // ---------------------------------------------------------------- matching

        /// <summary>2 when the name, a label or the sprite equals the text, 1 when one ends with it, else 0.</summary>
        private static int Match(Selectable s, string text)
        {
            int score = 0;
            foreach (var candidate in Names(s))
            {
                if (candidate == null) continue;
                var c = candidate.Trim();
                if (c == text) return 2;
                if (c.EndsWith(text, System.StringComparison.Ordinal)) score = 1;
            }
            return score;
        }

        private static IEnumerable<string> Names(Selectable s)
        {
            yield return s.gameObject.name;
            foreach (var t in s.GetComponentsInChildren<Text>()) if (t.isActiveAndEnabled) yield return t.PlainText;
            var image = s.GetComponent<Image>();
            if (image != null && image.sprite != null) { yield return image.sprite.resourcePath; yield return image.sprite.name; }
            if (s.targetGraphic is Image ti && ti.sprite != null) { yield return ti.sprite.resourcePath; yield return ti.sprite.name; }
        }

        private static string LabelOrSprite(Selectable s)
        {
            var labels = new List<string>();
            foreach (var t in s.GetComponentsInChildren<Text>())
                if (t.isActiveAndEnabled && t.PlainText.Trim().Length > 0) labels.Add(Quote(t.PlainText));
            if (labels.Count > 0) return string.Join(" ", labels);
            var image = s.GetComponent<Image>();
            if (image != null && image.sprite != null) return "[" + (image.sprite.resourcePath ?? image.sprite.name) + "]";
            return "\"\"";
        }

        /// <summary>The button, toggle or input field whose label the text is (dump prints it with its owner).</summary>
        private static Selectable OwnerOf(Text t)
        {
            for (var tr = t.transform; tr != null; tr = tr.parent)
            {
                foreach (var s in tr.GetComponents<Selectable>())
                    if ((s is Button || s is Toggle || s is InputField) && s.isActiveAndEnabled) return s;
            }
            return null;
        }

        // ---------------------------------------------------------------- where a finger lands

        /// <summary>The active objects, parents before children, roots in creation order (later = drawn on top).</summary>
        private static List<GameObject> Preorder()
        {
            var list = new List<GameObject>();
            foreach (var go in Engine.Objects())
                if (go.transform.parent is null && go.activeInHierarchy) Walk(go.transform, list);
            return list;
        }

        /// <summary>The active objects in drawing order with their canvases laid out, and each one's place
        /// in that order.</summary>
        private static Dictionary<GameObject, int> DrawOrder(out List<GameObject> order)
        {
            order = Preorder();
            DriveCanvases(order);
            var index = new Dictionary<GameObject, int>();
            for (int i = 0; i < order.Count; i++) index[order[i]] = i;
            return index;
        }

        private static void Walk(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
            {
                var c = t.GetChild(i);
                if (c.gameObject.activeSelf) Walk(c, list);
            }
        }

        private static Canvas RootCanvas(GameObject go)
        {
            Canvas root = null;
            for (var t = go.transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<Canvas>();
                if (c != null && c.enabled) root = c;
            }
            return root;
        }

        private static Rect WorldRect(RectTransform rt)
        {
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            Vector2 min = corners[0], max = corners[0];
            foreach (var c in corners) { min = Vector2.Min(min, c); max = Vector2.Max(max, c); }
            return new Rect(min, max - min);
        }

        private static bool Intersect(Rect a, Rect b, out Rect r)
        {
            float xMin = Mathf.Max(a.xMin, b.xMin), yMin = Mathf.Max(a.yMin, b.yMin);
            float xMax = Mathf.Min(a.xMax, b.xMax), yMax = Mathf.Min(a.yMax, b.yMax);
            r = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
            return xMax > xMin && yMax > yMin;
        }

        /// <summary>The object's rect cut by the RectMask2D/Mask rects above it; false when nothing is left.</summary>
        private static bool VisibleRect(GameObject go, out Rect r)
        {
            r = default;
            if (!(go.transform is RectTransform rt)) return false;
            r = WorldRect(rt);
            for (var t = go.transform.parent; t != null; t = t.parent)
            {
                if (!(t is RectTransform prt)) continue;
                var m2 = t.GetComponent<RectMask2D>();
                var m = t.GetComponent<Mask>();
                if ((m2 != null && m2.enabled) || (m != null && m.enabled))
                {
                    if (!Intersect(r, WorldRect(prt), out r)) return false;
                }
            }
            return true;
        }

        /// <summary>Where a finger pressing the object lands, and whether the press reaches it there: the
        /// centre of its visible rect, unless the topmost raycast target there is drawn above it (later in its
        /// canvas, or in a screen canvas sorted above) and passes the click to another handler.</summary>
        private static bool Reach(GameObject go, List<GameObject> order, Dictionary<GameObject, int> index, out Vector2 point, out string why)
        {
            why = null;
            point = go.transform.position;
            var canvas = RootCanvas(go);
            if (canvas == null || !canvas.OnScreen || !(go.transform is RectTransform)) return true;
            if (!VisibleRect(go, out var visible)) { why = "is outside its mask (" + Path(go) + ")"; return false; }
            point = visible.center;
            var hit = Hit(point, order, index);
            if (hit == null || ReferenceEquals(ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit), go) || !Over(hit, go, index)) return true;
            why = "is covered by " + Path(hit);
            return false;
        }

        /// <summary>The topmost raycast target under a screen point (null: none, the press goes to the game
        /// world).</summary>
        private static GameObject Hit(Vector2 point, List<GameObject> order, Dictionary<GameObject, int> index)
        {
            GameObject top = null;
            foreach (var other in order)
            {
                var g = other.GetComponent<Graphic>();
                if (g == null || !g.raycastTarget || !g.isActiveAndEnabled) continue;
                var oc = RootCanvas(other);
                if (oc == null || !oc.OnScreen) continue;
                if (!VisibleRect(other, out var r) || !r.Contains(point)) continue;
                if (top == null || Over(other, top, index)) top = other;
            }
            return top;
        }

        /// <summary>Whether a is drawn above b: later in the same canvas, or in a screen canvas sorted above.</summary>
        private static bool Over(GameObject a, GameObject b, Dictionary<GameObject, int> index)
        {
            Canvas ca = RootCanvas(a), cb = RootCanvas(b);
            return ReferenceEquals(ca, cb) ? index[a] > index[b] : Above(ca, cb, index);
        }

        /// <summary>Whether screen canvas a is drawn above b: overlay canvases above camera ones, then by
        /// sorting order, then the later one.</summary>
        private static bool Above(Canvas a, Canvas b, Dictionary<GameObject, int> index)
        {
            int ka = a.renderMode == RenderMode.ScreenSpaceOverlay ? 1 : 0, kb = b.renderMode == RenderMode.ScreenSpaceOverlay ? 1 : 0;
            if (ka != kb) return ka > kb;
            if (a.sortingOrder != b.sortingOrder) return a.sortingOrder > b.sortingOrder;
            index.TryGetValue(a.gameObject, out var ia);
            index.TryGetValue(b.gameObject, out var ib);
            return ia > ib;
        }

        /// <summary>Lets every root screen canvas span the screen, as the engine keeps them.</summary>
        private static void DriveCanvases(List<GameObject> order)
        {
            foreach (var go in order)
            {
                if (!(go.transform.parent is null)) continue;
                var c = go.GetComponent<Canvas>();
                if (c != null) c.Drive();
            }
        }

        private static string Path(GameObject go)
        {
            var sb = new StringBuilder(go.name);
            for (var t = go.transform.parent; t != null; t = t.parent) sb.Insert(0, t.gameObject.name + "/");
            return sb.ToString();
        }

        private static string Num(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);

        private static string Quote(string s) => "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
    }
}
