/*
 * Three debug MonoBehaviours live here. TestImagePicker connects an Unimgpicker's events to a
 * coroutine that reads the picked file through WWW and shows it in a RawImage. TestInput polls the
 * GameInput singleton every frame in Update, keeps bounded logs and last-seen values, and OnGUI
 * draws them next to live input state, with a button that changes viewMode to pick which log is
 * shown. TestItemImage steps through OdsData item ids, puts each item's sprite on the player
 * object, and lets drag, pinch, keys and buttons move, scale, switch or count the current item.
 * Across TestItemImage, currentItemIndex is the state read by the buttons, OnGUI and the path
 * label, and isRunningMenu pauses Update input while the number list is open.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using Kakera;

namespace ZenmeVo
{
    /// <summary>
    /// Awake finds its UI by object name, so objects named RawImage, FilePathText and Button must
    /// exist by then, and GetComponent needs an Unimgpicker on this same GameObject.
    /// </summary>
    public class TestImagePicker : MonoBehaviour
    {
        Text text;
        private void Awake()
        {
            RawImage image = Util.FindComponent<RawImage>("RawImage");
            text = Util.FindComponent<Text>("FilePathText");
            text.text = "Load File Path";

            var imagePicker = GetComponent<Unimgpicker>();

            // The picker receives this GameObject's name and the two callback names as plain
            // strings, so renaming the GameObject changes what is passed here.
            imagePicker.SetListener(imagePicker.gameObject.name, "OnComplete", "OnFailure");

            // event callbacks.
            imagePicker.Completed += path =>
            {
                // The load runs as a coroutine owned by this MonoBehaviour, so Unity stops it if
                // this object is disabled or destroyed partway through.
                StartCoroutine( LoadImage(path, image));
            };
            imagePicker.Failed += message =>
            {
                // The label shows either the last URL being loaded or the last failure message,
                // whichever came last.
                text.text = message;
            };

            Button selectButton = Util.FindComponent<Button>("Button");
            selectButton.onClick.AddListener(()=>{
                // Every selection is given the same destination path under the temporary cache
                // folder, named "image".
                string imagePath = Path.Combine(Application.temporaryCachePath, "image"); 
                imagePicker.Show("Select Image", imagePath, 1024);
            });
        }

        /// <summary>
        /// Builds a file URL from the picked path, waits on WWW until the read completes, then puts
        /// the resulting texture on the given RawImage.
        /// </summary>
        IEnumerator LoadImage(string path, RawImage image)
        {
            string url = "file://" + path;

            WWW www = new WWW(url);
            text.text = url; // for debug
            // Yielding the WWW object suspends the coroutine until the request is done; texture is
            // read only after that point.
            yield return www;
            Texture2D texture = www.texture;

            if (texture == null)
            {
                Debug.LogError("Failed to load texture url:" + url);
            }

            image.texture = texture;
        }
    }

    /// <summary>
    /// Input debug overlay: Update gathers click, flick and down/up events from GameInput, and
    /// OnGUI draws them in two columns.
    /// </summary>
    public class TestInput : MonoBehaviour
    {
        /// <summary>
        /// DrawLeft switches on this: 1 shows touch details, 2 shows the flick log, and any other
        /// value shows the click log; DrawRight also uses a narrower offset when it is 0.
        /// </summary>
        int viewMode = 0;

        /// <summary>
        /// These stay null until the first down or up; C# string concatenation prints null as
        /// empty, so the labels show nothing until then.
        /// </summary>
        private string lastDownTime = null;
        private Vector3 lastDownPos = Vector3.zero;
        private string lastUpTime = null;
        private Vector3 lastUpPos = Vector3.zero;
        private Vector3 lastFlickVector = Vector3.zero;
        /// <summary>
        /// -1 means nothing found yet; each is overwritten only when the matching Find call returns
        /// a non-negative value, so it keeps the last one seen.
        /// </summary>
        private int lastFindClick = -1;
        private int lastFindDown = -1;
        private int lastFindUp = -1;
        /// <summary>
        /// eventLog/distanceLog and clickLog/clickPosLog are parallel pairs: the entry at index i
        /// of one belongs with index i of the other, and DrawLeft relies on that pairing.
        /// </summary>
        Queue<string> eventLog = new Queue<string>();
        Queue<Vector3> distanceLog = new Queue<Vector3>();
        Queue<string> clickLog = new Queue<string>();
        Queue<Vector3> clickPosLog = new Queue<Vector3>();
        Color[] lineColors = new Color[]{Color.red, Color.yellow};
        GlLineDrawer lineDrawer;

        void Start()
        {
            // The main camera may not carry a GlLineDrawer; Update skips line drawing when this is
            // null.
            lineDrawer = Camera.main.GetComponent<GlLineDrawer>();
            InitUi();
        }

        private void InitUi()
        {
            // The default size is set before any ButtonBuilder below is created.
            ButtonBuilder.SetDefaultSize(100f, 100f);

            LayoutGroupBuilder glb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            glb.SetPosition(0, -120);
            glb.SetOrigin(TextAnchor.UpperRight);
            glb.SetChildAlignment(TextAnchor.UpperRight);
            glb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            // The layout group returned here is used as the parent of the mode button.
            var parent = glb.Show();

            ButtonBuilder bb;

            bb = new ButtonBuilder();
            bb.SetParent(parent);
            bb.SetLabel("切替");
            bb.SetAction(()=>{
                // Util.Incr's result becomes the new viewMode that DrawLeft and DrawRight read on
                // the next OnGUI.
                viewMode = Util.Incr(viewMode, 1);
            });
            bb.Show();
        }

        /// <summary>
        /// Adds one flick entry and its trace vector to the paired queues.
        /// </summary>
        private void AddEventLog(string log, Vector3 v)
        {
            eventLog.Enqueue(log);
            distanceLog.Enqueue(v);

            // Both queues are trimmed together so their lengths stay equal; e.g. the 31st entry
            // raises the count to 31 and one oldest pair is dropped, leaving 30.
            while(30 < eventLog.Count)
            {
                eventLog.Dequeue();
                distanceLog.Dequeue();
            }
        }

        /// <summary>
        /// Adds one click entry and its position to the paired click queues.
        /// </summary>
        private void AddClickLog(string log, Vector3 v)
        {
            clickLog.Enqueue(log);
            clickPosLog.Enqueue(v);

            // Same cap of 30 as the event log, trimming both click queues in step.
            while(30 < clickLog.Count)
            {
                clickLog.Dequeue();
                clickPosLog.Dequeue();
            }
        }

        void Update()
        {
            
            // This is an else-if chain, so at most one click entry is logged per frame and the
            // first matching test decides the label; e.g. when IsClick with 10f and 400L holds,
            // "Click 2" with 100f and 500L is not logged that frame even if it would also hold.
            if(Singleton<GameInput>.Instance.IsClick(0, 10f, 400L, 0L))
            {
                AddClickLog("Click", Singleton<GameInput>.Instance.GetPos());
            }
            else if(Singleton<GameInput>.Instance.IsClick(0, 10f, 400L, 0L, false))
            {
                AddClickLog("Click false", Singleton<GameInput>.Instance.GetPos());
            }
            else if(0 <= Singleton<GameInput>.Instance.FindClick(0))
            {
                AddClickLog("Find Click", Singleton<GameInput>.Instance.GetPos());
            }
            else if(Singleton<GameInput>.Instance.IsClick(0, 100f, 500L, 0L))
            {
                AddClickLog("Click 2", Singleton<GameInput>.Instance.GetPos());
            }
            else if(Singleton<GameInput>.Instance.IsUp())
            {
                AddClickLog("Up", Singleton<GameInput>.Instance.GetPos());
            }

            // flick
            if(Singleton<GameInput>.Instance.IsLastFlickUp())
            {
                AddEventLog("Up", Singleton<GameInput>.Instance.GetTraceVector());
                Singleton<GameInput>.Instance.ClearLastFlick();
            }
            if(Singleton<GameInput>.Instance.IsLastFlickDown())
            {
                AddEventLog("Down", Singleton<GameInput>.Instance.GetTraceVector());
                Singleton<GameInput>.Instance.ClearLastFlick();
            }
            if(Singleton<GameInput>.Instance.IsLastFlickLeft())
            {
                AddEventLog("Left", Singleton<GameInput>.Instance.GetTraceVector());
                Singleton<GameInput>.Instance.ClearLastFlick();
            }
            if(Singleton<GameInput>.Instance.IsLastFlickRight())
            {
                AddEventLog("Right", Singleton<GameInput>.Instance.GetTraceVector());
                Singleton<GameInput>.Instance.ClearLastFlick();
            }
            if(Singleton<GameInput>.Instance.IsLastFlickUnknown())
            {
                AddEventLog("Unknown", Singleton<GameInput>.Instance.GetTraceVector());
                Singleton<GameInput>.Instance.ClearLastFlick();
            }

            // Down and up times are recorded as the frame number plus a formatted clock time, so
            // both frame order and elapsed time can be compared.
            if(Singleton<GameInput>.Instance.IsDown())
            {
                lastDownTime = string.Format("{0}, {1}",Time.frameCount, TimeUtil.NowToString("hh:mm:ss.fff"));
                lastDownPos = Singleton<GameInput>.Instance.GetPos();
            }
            if(Singleton<GameInput>.Instance.IsUp())
            {
                lastUpTime = string.Format("{0}, {1}",Time.frameCount, TimeUtil.NowToString("hh:mm:ss.fff"));
                lastUpPos = Singleton<GameInput>.Instance.GetPos();
            }
            // FindDown, FindUp and FindClick are each called twice, once to test and once to store
            // the value.
            if(0 <= Singleton<GameInput>.Instance.FindDown())
            {
                lastFindDown = Singleton<GameInput>.Instance.FindDown();
            }
            if(0 <= Singleton<GameInput>.Instance.FindUp())
            {
                lastFindUp = Singleton<GameInput>.Instance.FindUp();
            }
            if(0 <= Singleton<GameInput>.Instance.FindClick(0))
            {
                lastFindClick = Singleton<GameInput>.Instance.FindClick(0);
            }

            if(Vector3.zero != Singleton<GameInput>.Instance.GetFlickVector())
            {
                lastFlickVector = Singleton<GameInput>.Instance.GetFlickVector();
            }

            // The world-space position history is passed every frame under the same "TapHistory"
            // key with the two-color array.
            if(lineDrawer != null)
            {
                Vector3[] positions = Singleton<GameInput>.Instance.GetWorldPositionHistory();
                lineDrawer.Set("TapHistory", positions, lineColors, 1);
            }
        }

        /// <summary>
        /// Unity can call OnGUI more than once per frame for different events; both columns are
        /// rebuilt from the current state on each call.
        /// </summary>
        void OnGUI()
        {
            DrawLeft();
            DrawRight();
        }

        void DrawLeft()
        {
            var d = LinearLayoutDrawer.Create();
            d.Draw();
            d.DrawStringf("mode:{0}", viewMode);
            switch(viewMode)
            {
                case 1:
                    // On touch platforms, Unity's Input is read directly for three fixed slots;
                    // unused slots print empty labels, so the column keeps the same line count
                    // whatever the number of active touches.
                    if (Singleton<GameInput>.Instance.IsTouchPlatform())
                    {
                        d.DrawString("touchCount:"+Input.touchCount);
                        for (int i = 0; i < 3; i++)
                        {
                            d.DrawString("--------------------------------------");
                            if (i < Input.touchCount)
                            {
                                var touch = Input.GetTouch(i);
                                // Touch is a struct; passing it by ref avoids copying it again,
                                // and DrawTouchInfo only reads it.
                                DrawTouchInfo(d, i, ref touch);
                            }
                            else
                            {
                                d.DrawString(string.Format("{0} phase:", i));
                                d.DrawString(string.Format("{0} finger id:", i));
                                d.DrawString(string.Format("{0} position:", i));
                                d.DrawString(string.Format("{0} raw position:", i));
                                d.DrawString(string.Format("{0} delta position:", i));
                                d.DrawString(string.Format("{0} delta time:", i));
                                d.DrawString(string.Format("{0} tap count:", i));
                                d.DrawString(string.Format("{0} radius:", i));
                                d.DrawString(string.Format("{0} type", i));
                            }
                        }
                    }
                    else
                    {
                        // Off touch platforms, the count and a single Touch value come from
                        // GameInput instead of Unity's Input.
                        d.DrawString("touchCount:" + Singleton<GameInput>.Instance.GetTouchCount());
                        var touch = Singleton<GameInput>.Instance.GetTouch();
                        DrawTouchInfo(d, 0, ref touch);
                    }
                    break;
                case 2:
                    d.Draw();
                    // ToArray snapshots both queues; because AddEventLog keeps their lengths
                    // equal, ev[i] and dv[i] belong together.
                    var ev = eventLog.ToArray();
                    var dv = distanceLog.ToArray();
                    for(int i  = 0; i < ev.Length; i++)
                    {
                        // Coordinates are rounded to one decimal for display, e.g. 12.345 becomes
                        // 12.3.
                        d.DrawStringf("{0}, {1}, {2}", ev[i], Math.Round(dv[i].x, 1), Math.Round(dv[i].y, 1));
                    }
                    break;
                default:
                    d.Draw();
                    // Click log view, shown for viewMode 0 and any other value not handled above.
                    var c = clickLog.ToArray();
                    var cp = clickPosLog.ToArray();
                    for(int i  = 0; i < c.Length; i++)
                    {
                        d.DrawStringf("{0}, {1}, {2}", c[i], Math.Round(cp[i].x, 1), Math.Round(cp[i].y, 1));
                    }
                    break;
            }
        }

        void DrawRight()
        {
            // The right column starts at half the screen width, or at a third in mode 0; e.g. on a
            // 1080-wide screen that is 540, or 360 in mode 0.
            int windowX = Screen.width / 2;
            if(0 == viewMode)
            {
                windowX = Screen.width / 3;
            }
            var d = LinearLayoutDrawer.Create(windowX);
            d.DrawString(string.Format("SW,SH: {0},{1}", Screen.width, Screen.height));
            d.DrawString(string.Format("X,Y: {0},{1}", Singleton<GameInput>.Instance.GetX(),Singleton<GameInput>.Instance.GetY()));
            d.DrawString(string.Format("DX,DY: {0},{1}", Singleton<GameInput>.Instance.GetDx(),Singleton<GameInput>.Instance.GetDy()));
            d.DrawString("IsDown:"+Singleton<GameInput>.Instance.IsDown());
            d.DrawString("IsUp:"+Singleton<GameInput>.Instance.IsUp());
            d.DrawString("IsButton:"+Singleton<GameInput>.Instance.IsButton(0));
            d.DrawString("FindDown:"+Singleton<GameInput>.Instance.FindDown());
            d.DrawString("FindUp:"+Singleton<GameInput>.Instance.FindUp());
            d.Draw();
            d.DrawString("Last Down Time:"+lastDownTime);
            d.DrawString("Last Up Time:"+lastUpTime);
            d.DrawString("Last Down Pos:"+lastDownPos);
            d.DrawString("Last Down Pos2:"+Singleton<GameInput>.Instance.LastDownPos);
            d.DrawString("Last Up Pos:"+lastUpPos);
            d.DrawString("Last Diff:"+(lastDownPos-lastUpPos));
            d.DrawString("Flick Distance:"+Singleton<GameInput>.Instance.GetFlickDistance());
            d.DrawString("Last Button Press Time:"+Singleton<GameInput>.Instance.GetLastButtonTimeMillis());
            d.DrawString("Last Find Down:"+lastFindDown);
            d.DrawString("Last Find Up:"+lastFindUp);
            d.DrawString("Last FindClick:"+lastFindClick);
            d.DrawString("Last Flick Vector:"+Singleton<GameInput>.Instance.lastFlickVector);
            d.DrawString("Last Flick Direction:"+Singleton<GameInput>.Instance.lastFlickDirection);
            d.DrawString("Last Success Flick Vector:"+Singleton<GameInput>.Instance.lastSuccessFlickVector);
            d.DrawString("Last Success Flick Direction:"+Singleton<GameInput>.Instance.lastSuccessFlickDirection);
            d.DrawString("Flick Vector:"+Singleton<GameInput>.Instance.GetFlickVector());
            d.DrawString("Flick Direction:"+Singleton<GameInput>.Instance.GetFlickDirection());
            d.DrawString(string.Format("Swipe Distance: {0},{1}", Singleton<GameInput>.Instance.GetSwipeDistanceX(), Singleton<GameInput>.Instance.GetSwipeDistanceY()));
            d.DrawString(string.Format("Last Swipe Distance: {0},{1}", Singleton<GameInput>.Instance.GetLastSwipeDistanceX(), Singleton<GameInput>.Instance.GetLastSwipeDistanceY()));
            d.DrawString("Is Pinching:" + Singleton<GameInput>.Instance.IsPinching());
            d.DrawString("Pinch Magnitude:" + Singleton<GameInput>.Instance.GetPinchMagnitude());
            d.DrawString("Delta Pinch Magnitude:" + Singleton<GameInput>.Instance.GetDeltaPinchMagnitude());

            // A second drawer starts at half width at the Y where the first column ended, so the
            // position history continues below the state list.
            d = LinearLayoutDrawer.Create(Screen.width/2, d.CurrentY);
            d.Draw();
            Vector3[] poss = Singleton<GameInput>.Instance.GetPositionHistory();
            for(int i = 0; i < poss.Length; i++)
            {
                d.DrawString(string.Format("pos {0}: {1}", i, poss[i]));
            }
        }

        /// <summary>
        /// Prints nine Touch fields, each prefixed with the slot index n, matching the placeholder
        /// lines DrawLeft prints for empty slots.
        /// </summary>
        private void DrawTouchInfo(LinearLayoutDrawer d, int n, ref Touch t)
        {
            d.DrawString(string.Format("{0} phase: {1}", n, t.phase));
            d.DrawString(string.Format("{0} finger id: {1}", n, t.fingerId));
            d.DrawString(string.Format("{0} position: {1}", n, t.position));
            d.DrawString(string.Format("{0} raw position: {1}", n, t.rawPosition));
            d.DrawString(string.Format("{0} delta position: {1}", n, t.deltaPosition));
            d.DrawString(string.Format("{0} delta time: {1}", n, t.deltaTime));
            d.DrawString(string.Format("{0} tap count: {1}", n, t.tapCount));
            d.DrawString(string.Format("{0} radius: {1}", n, t.radius));
            d.DrawString(string.Format("{0} type: {1}", n, t.type));

        }
    }

    /// <summary>
    /// Item image viewer: shows each item's sprite on the player object, with drag, pinch, key and
    /// button controls and a per-item owned count.
    /// </summary>
    public class TestItemImage : MonoBehaviour
    {
        const float DefaultOrthographicSize = 3.0f;
        /// <summary>
        /// True while the debug number list is open; Update returns early then, and the list's
        /// selection callback sets it back to false.
        /// </summary>
        bool isRunningMenu = false;
        GameObject player;
        /// <summary>
        /// Ids loaded from OdsData in Start; currentItemIndex indexes this array.
        /// </summary>
        int[] itemIds;
        int currentItemIndex;

        void Start()
        {
            // player and itemIds must be set before InitUi, because the button actions and the
            // path label read them; LoadObjectByIndex(0) reads itemIds[0] directly, so a non-empty
            // id list is expected.
            player = Util.GetPlayer();
            itemIds = OdsData.GetItemIds();

            InitUi();
            LoadObjectByIndex(0);
            ResetPosition();
        }

        void Update()
        {
            if(isRunningMenu)
            {
                return;
            }

            // Pinch takes priority over drag through the else-if; the change in pinch magnitude is
            // scaled by 0.03, e.g. a change of 10 adds 0.3 to x and y scale, leaving z alone.
            if(Singleton<GameInput>.Instance.IsPinching())
            {
                var delta = Singleton<GameInput>.Instance.GetDeltaPinchMagnitude() * 0.03f;
                
                RectTransform rt = player.GetComponent<RectTransform>();
                rt.localScale = rt.localScale + new Vector3(delta,delta,0);

            }
            else if(Singleton<GameInput>.Instance.IsButton(0))
            {

                float speed = 0.25f;
                speed = 1f;
                // With speed at 1 the object moves by exactly GetDx and GetDy while button 0 is
                // held.
                float x = Singleton<GameInput>.Instance.GetDx() * speed;
                float y = Singleton<GameInput>.Instance.GetDy() * speed;
                float z = 0;

                RectTransform rt = player.GetComponent<RectTransform>();
                rt.Translate(new Vector3(x,y,z));
            }
            
            // J and RightArrow step forward, K and LeftArrow step back; these run every non-menu
            // frame, regardless of whether the object is being pinched or dragged.
            if(Input.GetKeyDown(KeyCode.J))
            {
                LoadNextObject(1);
            }
            if(Input.GetKeyDown(KeyCode.K))
            {
                LoadNextObject(-1);
            }
            if(Input.GetKeyDown(KeyCode.LeftArrow))
            {
                LoadNextObject(-1);
            }
            if(Input.GetKeyDown(KeyCode.RightArrow))
            {
                LoadNextObject(1);
            }
        }

        void OnGUI()
        {
            var ld = LinearLayoutDrawer.Create();
            ld.Draw();
            ld.Draw();
            // The index is shown zero-based against the total, e.g. the first of 25 items reads
            // "current:0/25".
            ld.DrawStringf("current:{0}/{1}", currentItemIndex, itemIds.Length);

            var icon = player.GetComponent<Image>();
            if(icon != null)
            {
                RectTransform rt = player.GetComponent<RectTransform>();
                ld.DrawStringf("image size: {0}, {1}", rt.sizeDelta.x, rt.sizeDelta.y);
                if(icon.sprite != null)
                {
                    ld.DrawStringf("sprite size: {0}, {1}", icon.sprite.rect.width, icon.sprite.rect.height);
                }
                ld.DrawStringf("pos: {0}", rt.localPosition);
                ld.DrawStringf("scale: {0}", rt.localScale);
            }
            // GetCurrentItemId gives -1 when the index is out of range, and the owned count line
            // is then skipped.
            int itemId = GetCurrentItemId();
            if(0 <= itemId)
            {
                ld.DrawStringf("own number: {0}", Singleton<SaveManager>.Instance.Data.GetItemCount(itemId));
            }
        }

        private void InitUi()
        {
            ButtonBuilder bb;

            float x = 0;
            float y = 0;
            bb = new ButtonBuilder();
            bb.SetLabel("画像切替");
            bb.SetAnchor(1,1);
            bb.SetPivot(1,1);
            bb.SetPosition(x, y);
            bb.SetSize(100, 100);
            // Opening the list sets isRunningMenu; choosing an entry clears it and loads that
            // index, and the label callback formats each row as index, id and item name.
            bb.SetAction(()=>{
                isRunningMenu = true;
                UIUtil.OpenDebugNumberList(itemIds, (i,v)=>{
                    isRunningMenu = false;
                    LoadObjectByIndex(i);
                    return true;
                }, (i,v)=>{
                    var data = OdsData.GetItem(itemIds[i]);
                    return string.Format("{0} - {1}\n{2}", i, itemIds[i], data.Name);
                }, 2);
            });
            bb.Show();

            // Buttons anchor and pivot at the top-right corner: x of 0 or -100 picks the column
            // and y drops 100 per row, giving rows for switch, arrows, shrink/enlarge, reset and
            // -/+.
            x = -100;
            y -= 100;
            bb = new ButtonBuilder();
            bb.SetLabel("←");
            bb.SetAnchor(1,1);
            bb.SetPivot(1,1);
            bb.SetPosition(x, y);
            bb.SetSize(100, 100);
            bb.SetAutoClickByPress();
            bb.SetAction(()=>{
                LoadNextObject(-1);
            });
            bb.Show();
            x += 100;

            bb = new ButtonBuilder();
            bb.SetLabel("→");
            bb.SetAnchor(1,1);
            bb.SetPivot(1,1);
            bb.SetPosition(x, y);
            bb.SetSize(100, 100);
            bb.SetAutoClickByPress();
            bb.SetAction(()=>{
                LoadNextObject(1);
            });
            bb.Show();

            x = -100;
            y -= 100;
            bb = new ButtonBuilder();
            bb.SetLabel("縮小");
            bb.SetAnchor(1,1);
            bb.SetPivot(1,1);
            bb.SetPosition(x, y);
            bb.SetSize(100, 100);
            bb.SetAutoClickByPress();
            bb.SetAction(()=>{
                RectTransform rt = player.GetComponent<RectTransform>();
                // Each press changes x and y scale by 0.1 with no limit applied here, so repeated
                // shrinking can reach zero or below.
                rt.localScale -= new Vector3(0.1f, 0.1f, 0);
            });
            bb.Show();
            x += 100;

            bb = new ButtonBuilder();
            bb.SetLabel("拡大");
            bb.SetAnchor(1,1);
            bb.SetPivot(1,1);
            bb.SetPosition(x, y);
            bb.SetSize(100, 100);
            bb.SetAutoClickByPress();
            bb.SetAction(()=>{
                RectTransform rt = player.GetComponent<RectTransform>();
                rt.localScale += new Vector3(0.1f, 0.1f, 0);
            });
            bb.Show();

            x = 0;
            y -= 100;
            bb = new ButtonBuilder();
            bb.SetLabel("リセット");
            bb.SetAnchor(1,1);
            bb.SetPivot(1,1);
            bb.SetPosition(x, y);
            bb.SetSize(100, 100);
            bb.SetAction(()=>{
                ResetPosition();
            });
            bb.Show();
            
            x = -100;
            y -= 100;
            bb = new ButtonBuilder();
            bb.SetLabel("-");
            bb.SetAnchor(1,1);
            bb.SetPivot(1,1);
            bb.SetPosition(x, y);
            bb.SetSize(100, 100);
            bb.SetAutoClickByPress();
            bb.SetAction(()=>{
                int id = GetCurrentItemId();
                // The -1 and +1 buttons change the saved count of the current item id through
                // SaveUtil.
                SaveUtil.AddItem(id, -1);
            });
            bb.Show();
            x += 100;
            bb = new ButtonBuilder();
            bb.SetLabel("+");
            bb.SetAnchor(1,1);
            bb.SetPivot(1,1);
            bb.SetPosition(x, y);
            bb.SetSize(100, 100);
            bb.SetAutoClickByPress();
            bb.SetAction(()=>{
                int id = GetCurrentItemId();
                SaveUtil.AddItem(id, 1);
            });
            bb.Show();

            // item image path
            TextBuilder tb = new TextBuilder(null);
            tb.SetAnchor(1, 0);
            tb.SetPivot(1, 0);
            tb.SetPosition(-5, 10);
            tb.SetColor(Color.white);
            tb.SetAlinment(TextAnchor.LowerRight);
            tb.SetFontSize(20);
            tb.SetText("path/to/file");

            var go = tb.Show();
            var text = go.GetComponent<Text>();
            text.UpdateAsObservable().Subscribe(_=>{
                // Reads itemIds[currentItemIndex] on every Update of the label, so the path
                // follows the current item immediately.
                ItemData item = OdsData.GetItem(itemIds[currentItemIndex]);
                text.text = item.ImagePath;
            });

        }

        /// <summary>
        /// Fetches the player again and null-checks it, then puts it back at the local origin with
        /// unit scale.
        /// </summary>
        private void ResetPosition()
        {
            var item = Util.GetPlayer();
            if(item != null)
            {
                RectTransform rt = item.GetComponent<RectTransform>();
                rt.localPosition = Vector3.zero;
                rt.localScale = new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// Returns the current item id, or -1 when the index is outside itemIds; e.g. index 5 with
        /// 5 ids gives -1.
        /// </summary>
        private int GetCurrentItemId()
        {
            int o = currentItemIndex;
            if(o < 0)
            {
                return -1;
            }
            if(itemIds.Length <= o)
            {
                return -1;
            }
            else
            {
                return itemIds[currentItemIndex];
            }
        }

        private bool LoadNextObject(int addend)
        {
            // The bounds passed to Util.Incr are the first and last valid indexes of itemIds.
            int nextIndex = Util.Incr(currentItemIndex, 0, itemIds.Length-1, addend);
            bool loaded = LoadObjectByIndex(nextIndex);
            return loaded;
        }

        /// <summary>
        /// The index is updated before loading, so after a failed load it still names the new item
        /// and the old sprite is cleared instead of kept.
        /// </summary>
        private bool LoadObjectByIndex(int index)
        {
            currentItemIndex = index;
            bool loaded = LoadObject(itemIds[index]);
            if(!loaded)
            {
                ClearObject();
            }
            return loaded;
        }

        /// <summary>
        /// Returns false when there is no player, no sprite for the item's ImagePath, or no Image
        /// component; on success the RectTransform size matches the sprite's pixel rect, e.g. a
        /// 128x64 sprite gives sizeDelta (128, 64), while scale is left as is.
        /// </summary>
        private bool LoadObject(int id)
        {
            GameObject go = Util.GetPlayer();
            if(go == null)
            {
                return false;
            }
            ItemData data = OdsData.GetItem(id);
            Sprite sprite = ResourceManager.GetSprite(data.ImagePath);
            if(sprite == null)
            {
                return false;
            }
            Image icon = go.GetComponent<Image>();
            if(icon == null)
            {
                return false;
            }
            else
            {
                icon.sprite = sprite;
                RectTransform rt = go.GetComponent<RectTransform>();
                rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
                return true;
            }
        }

        /// <summary>
        /// Only the sprite is removed; size, position and scale keep their last values.
        /// </summary>
        private void ClearObject()
        {
            GameObject go = Util.GetPlayer();
            if(go == null)
            {
                return;
            }
            Image icon = go.GetComponent<Image>();
            if(icon == null)
            {
                return;
            }
            else
            {
                icon.sprite = null;
            }
        }


    }
}
