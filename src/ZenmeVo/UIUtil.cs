/*
 * Builds the game's uGUI screens from code. These include HUD pieces (HP, score, gauges, coin
 * counter, pause and option buttons), the pause and result panels, the ad-reward and
 * photo-purchase flows, the photo album, the character list, and a set of debug pickers. Most
 * widgets are made by configuring a builder and calling Show(), then binding the returned
 * GameObject to game state through UniRx subscriptions, usually disposed with that GameObject
 * through AddTo. Most Set* methods take a caller-owned ref field and build only while it is null,
 * so repeated calls are harmless; the Reset* methods destroy first to force a rebuild. Pause,
 * result and debug screens sit on a PanelBuilder panel, and destroying that panel ends the flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZenmeVo
{
    /// <summary>
    /// Has no static fields. Everything it creates is returned to the caller or kept in scene
    /// objects and subscriptions, and the state it reads or changes lives in GameStatus,
    /// SaveManager, SoundSettings and other singletons.
    /// </summary>
    public static class UIUtil
    {
        #region common
        /// <summary>
        /// Binds the window to the player's HpProperty, so the number shown follows that property
        /// and not a snapshot of the HP.
        /// </summary>
        public static void SetHpWindow(ref GameObject go, PlayerController player)
        {
            SetHpWindow(ref go, player.HpProperty);
        }

        /// <summary>
        /// Destroying and nulling go first is required because the Set overload returns early
        /// whenever go is non-null. Without this step the old window would stay bound to whatever
        /// property it was first given.
        /// </summary>
        public static void ResetHpWindow(ref GameObject go, PlayerController player)
        {
            if (go != null)
            {
                Object.Destroy(go);
                go = null;
            }
            SetHpWindow(ref go, player);
        }

        /// <summary>
        /// A non-null go counts as "already created". The existing window is kept and is not
        /// rebound to rp, even if rp is a different property.
        /// </summary>
        public static void SetHpWindow(ref GameObject go, UniRx.IntReactiveProperty rp)
        {
            if (go != null)
            {
                return;
            }

            go = CreateHpWindow(rp);
        }

        /// <summary>
        /// Default placement is offset (30, -30) from the UpperLeft origin, with no explicit
        /// parent.
        /// </summary>
        public static GameObject CreateHpWindow(UniRx.IntReactiveProperty rp)
        {
            return CreateHpWindow(rp, new Vector2(30f,-30f), TextAnchor.UpperLeft, null);
        }

        /// <summary>
        /// The text is seeded with "0", but the IntReactiveProperty subscription pushes the current
        /// value right away, so the placeholder is replaced at once. AddTo(go) disposes the
        /// subscription when the window is destroyed, so a longer-lived rp stops writing into a
        /// destroyed Text.
        /// </summary>
        public static GameObject CreateHpWindow(UniRx.IntReactiveProperty rp, Vector2 position, TextAnchor origin, Transform parent = null)
        {
            var builder = new WindowBuilder();
            builder.SetParent(parent);
            builder.SetImage("2d/image/system/window_sticker_txt");
            builder.SetSize(188f, 68f);
            builder.SetOrigin(origin);
            builder.SetPosition(position);
            builder.SetAlignment(TextAnchor.MiddleRight);
            builder.SetTextOffset(0f,0f,-20f,0f);
            builder.SetFontSize(30);
            builder.SetIcon(2);

            builder.SetText("0");
            var go = builder.Show();
            // The subscription writes to the first Text found under the window root, so the window
            // is assumed to hold exactly one label that matters.
            var text = go.GetComponentInChildren<UnityEngine.UI.Text>();

            rp.Subscribe((int x) => {
                text.text = string.Format("{0}", x);
            }).AddTo(go);

            return go;
        }

        public static void SetHpLabel(ref UnityEngine.UI.Text hpLabel, PlayerController player)
        {
            SetHpLabel(ref hpLabel, player.HpProperty);
        }

        /// <summary>
        /// The label is created only while hpLabel is null. An existing label is kept even when rp
        /// differs from the one it was bound to.
        /// </summary>
        public static void SetHpLabel(ref UnityEngine.UI.Text hpLabel, UniRx.IntReactiveProperty rp)
        {
            if (hpLabel != null)
            {
                return;
            }

            hpLabel = CreateHpLabel(rp);
        }

        /// <summary>
        /// Produces a 32pt label in the lower-left corner reading "HP:&lt;value&gt;". The
        /// subscription is tied to the label's own GameObject, so destroying the label ends the
        /// updates.
        /// </summary>
        public static UnityEngine.UI.Text CreateHpLabel(UniRx.IntReactiveProperty rp)
        {
            var builder = new TextBuilder((string)null);
            builder.SetOrigin(TextAnchor.LowerLeft);
            builder.SetAlinment(TextAnchor.LowerLeft);
            builder.SetPosition(0f, 0f);
            builder.SetFontSize(32);
            var go = builder.Show();
            var result = go.GetComponent<UnityEngine.UI.Text>();

            rp.Subscribe((int x) => {
                result.text = string.Format("HP:{0}", x);
            }).AddTo(result.gameObject);
            builder.SetText(string.Format("HP:{0}", rp.Value));

            return result;
        }

        /// <summary>
        /// The game mode is resolved through GameStatus.GuessGameMode when the button is pressed,
        /// not when it is created, so the same button opens the pause screen that matches the
        /// current mode.
        /// </summary>
        public static void SetPauseButton(ref GameObject go)
        {
            if (go != null)
            {
                return;
            }

            go = CreatePauseButton(() =>
            {
                CreatePauseUi(GameStatus.GuessGameMode());
            });
        }

        /// <summary>
        /// Wrapping the action in a lambda lets a null action give a button that does nothing,
        /// instead of registering null with the builder.
        /// </summary>
        static GameObject CreatePauseButton(UnityEngine.Events.UnityAction action)
        {
            var builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/icon_stop");
            builder.SetSizeBySprite();
            builder.SetOrigin(TextAnchor.UpperCenter);
            builder.SetPosition(0f, -30f);
            // The null check runs on each click, not once at creation.
            builder.SetAction(() =>
            {
                if (action != null) action();
            });
            return builder.Show();
        }

        public static void SetGameScoreText(ref GameObject go, PlayerController player)
        {
            if (go != null)
            {
                return;
            }

            go = CreateGameScoreText(player);
        }

        /// <summary>
        /// The score is polled every Update frame from player.GetScore() rather than pushed by a
        /// reactive property. The label is 60pt white with a dark grey outline offset (3, -3),
        /// placed 130 units below the top centre.
        /// </summary>
        static GameObject CreateGameScoreText(PlayerController player)
        {
            var builder = new TextBuilder((string)null);
            builder.SetOrigin(TextAnchor.UpperCenter);
            builder.SetAlinment(TextAnchor.MiddleCenter);
            builder.SetPosition(0, -130f);
            builder.SetColor(255, 255, 255);
            builder.SetOutline(Util.GetColor(64, 64, 64, 255), new Vector2(3, -3));
            builder.SetFontSize(60);
            var text = builder.Show<UnityEngine.UI.Text>();

            // This UpdateAsObservable stream is built on the label's own GameObject, so it runs
            // only while that object exists.
            text.gameObject.UpdateAsObservable().Subscribe(_ => 
            {
                text.text = player.GetScore().ToString();
            });
            return text.gameObject;
        }

        /// <summary>
        /// Places the top score at (15, -170) from the upper-left, with its children left-aligned.
        /// </summary>
        public static void SetTopScoreText(ref GameObject go, int charId)
        {
            if (go != null)
            {
                return;
            }

            go = CreateTopScoreText(charId, TextAnchor.UpperLeft, TextAnchor.MiddleLeft, 15, -170);
        }
        
        /// <summary>
        /// Same destroy-then-set pattern as ResetHpWindow. It is needed whenever the shown
        /// character, and so the stored top score, changes.
        /// </summary>
        public static void ResetTopScoreText(ref GameObject go, int charId)
        {
            if (go != null)
            {
                Object.Destroy(go);
                go = null;
            }
            SetTopScoreText(ref go, charId);
        }

        /// <summary>
        /// Lays out, left to right, the "top" label image and an image-digit number of the saved
        /// top score for charId. Each digit gets 35 units, so a score of 4821 has 4 digits and a
        /// 140-wide number, and the number's height is taken from the label image. The layout root
        /// is resized to the label's size.
        /// </summary>
        public static GameObject CreateTopScoreText(int charId, TextAnchor origin, TextAnchor alignment, int x, int y, GameObject parent = null)
        {
            var layout = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            // Uses Unity's GameObject-to-bool conversion, so a destroyed parent is treated the
            // same as null and the layout stays unparented.
            if (parent)
            {
                layout.SetParent(parent);
            }
            layout.SetPosition(x, y);
            layout.SetOrigin(origin);
            layout.SetChildAlignment(alignment);
            layout.SetSpace(20f);
            var window = layout.Show();

            var bg = new ImageBuilder("2d/image/system/txt_top");
            bg.SetParent(window);
            bg.SetSizeBySprite();
            var img = bg.Show();
            // The layout root takes the label image's size. The number that follows is sized from
            // that same image height, so both line up.
            UIUtil.SetUiSize(window, img);

            int totalScore = SaveUtil.GetTopScore(charId);
            int topLen = Util.CountDigits(totalScore);
            var builder = new NumberImageBuilder(topLen, totalScore);
            builder.SetParent(window);
            builder.SetSize(35 * topLen, UIUtil.GetUiHeight(img));
            builder.SetNumberImage("2d/image/system/0123456789_b");
            builder.Show();
            return window;
        }

        public static void SetGorogoroGaugeUi(ref UnityEngine.UI.Slider[] gorogoroGauge, PlayerController player)
        {
        }

        /// <summary>
        /// Creates two sliders at the same spot, 50 units above the bottom centre, one per player
        /// gauge index (0 and 1), each with range 0 to 100. Each slider is bound both ways:
        /// dragging calls player.SetGauge and the gauge property's changes set slider.value. The
        /// sliders are returned in index order.
        /// </summary>
        public static UnityEngine.UI.Slider[] CreateGorogoroGaugeUi(PlayerController player)
        {
            var gorogoroGauge = new UnityEngine.UI.Slider[2];
            {
				var cg = player.GetGaugeProperty(0);
                var builder = new SliderBuilder(null);
                builder.SetOrigin(TextAnchor.LowerCenter);
                builder.SetPosition(0f, 50f);
                // The slider starts at the property's current value. The later subscription also
                // pushes that value, so both agree from the first frame.
                builder.SetValue(cg.Value, 0f, 100f);
                builder.SetFill("2d/image/system/bar_goro_01");
                builder.SetAction((float x) =>
                {
                    player.SetGauge(0, x);
                });
                gorogoroGauge[0] = builder.Show().GetComponentInChildren<UnityEngine.UI.Slider>();

                // This local copy gives each block's lambda its own slider. Each block also
                // declares its own cg, so the two bindings never share a variable.
                var slider = gorogoroGauge[0];
                cg.Subscribe(x => slider.value = x).AddTo(gorogoroGauge[0].gameObject);
            }
            {
				var cg = player.GetGaugeProperty(1);
                var builder = new SliderBuilder(null);
                builder.SetOrigin(TextAnchor.LowerCenter);
                builder.SetPosition(0f, 50f);
                // The second gauge uses a plain white fill with bar_goro_00 as a foreground
                // overlay, unlike the first, which uses an image fill.
                builder.SetFill(Color.white);
                builder.SetFg("2d/image/system/bar_goro_00");
                builder.SetValue(cg.Value, 0f, 100f);
                builder.SetAction((float x) =>
                {
                    player.SetGauge(1, x);
                });
                gorogoroGauge[1] = builder.Show().GetComponentInChildren<UnityEngine.UI.Slider>();

                var slider = gorogoroGauge[1];
                cg.Subscribe(x => slider.value = x).AddTo(gorogoroGauge[1].gameObject);
            }
            return gorogoroGauge;
        }

        /// <summary>
        /// Keeps the goal gauge in step with GameStatus.hasGoalLine. When a goal line exists, it
        /// builds the gauge once. When there is none, it destroys any existing gauge and leaves the
        /// field null.
        /// </summary>
        public static void SetGoalGaugeUi(ref UnityEngine.UI.Slider goalGauge, UniRx.ReactiveProperty<float> frp)
        {
			if (GameStatus.hasGoalLine)
			{
				if (goalGauge != null)
				{
					return;
				}
			}
			else
			{
				if (goalGauge != null)
				{
					// Destroys the slider's parent rather than the slider, so the whole object
					// above the slider goes away and not only the slider itself.
					Object.Destroy(goalGauge.transform.parent.gameObject);
					goalGauge = null;
				}
				return;
			}

            goalGauge = CreateGoalGaugeUi(frp);
        }

        /// <summary>
        /// Places the gauge 140 units below the top centre with range 0 to 100. Dragging the handle
        /// writes frp.Value, and changes to frp move the slider.
        /// </summary>
        public static UnityEngine.UI.Slider CreateGoalGaugeUi(UniRx.ReactiveProperty<float> frp)
        {
            var builder = CreateGoalGaugeBuilder(null);
            builder.SetOrigin(TextAnchor.UpperCenter);
            builder.SetPosition(0f, -140f);
            builder.SetValue(frp.Value, 0f, 100f);
            builder.SetAction((float x) =>
            {
                frp.Value = x;
            });
            var go = builder.Show();
            var goalGauge = go.GetComponentInChildren<UnityEngine.UI.Slider>();
            // Disposal is tied to the gauge's root object, not to the slider, so the binding ends
            // when that whole object is destroyed.
            frp.Subscribe(x => goalGauge.value = x).AddTo(go);
            return goalGauge;
        }

        public static void SetStickerNumberLabelUi(ref GameObject go)
        {
            if (go != null)
            {
                return;
            }

            go = CreateStickerNumberLabelUi();
        }

        /// <summary>
        /// Lays out the sticker label, a two-digit image counter, a slash image and a second
        /// two-digit number fixed at 20. Both numbers are 70 wide and 10 units shorter than the
        /// label image, so a 60-tall label gives 50-tall digits.
        /// </summary>
        public static GameObject CreateStickerNumberLabelUi()
        {
            var layout = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            layout.SetPosition(5f,-10f);
            layout.SetOrigin(TextAnchor.UpperLeft);
            layout.SetChildAlignment(TextAnchor.MiddleLeft);
            var go = layout.Show();

            var builder = new ImageBuilder("2d/image/system/txt_settisu");
            builder.SetParent(go);
            builder.SetSizeBySprite();
            var bg = builder.Show();
            UIUtil.SetUiSize(go, bg);

            var nb = new NumberImageBuilder(2, 99);
            nb.SetParent(go);
            nb.SetSize(70,UIUtil.GetUiHeight(bg) - 10);
            var nic = nb.Show<NumberImageController>();
            // OnNumberChange is assigned, not added to. Each call replaces the previous handler,
            // so only the most recently created counter follows StickerSetter.
            StickerSetter.Instance.OnNumberChange = (int n) =>
            {
                nic.Number = n;
            };
            // Seeds the counter with the current count, because the handler above only runs on
            // later changes.
            nic.Number = StickerSetter.Instance.Count();

            builder = new ImageBuilder("2d/image/system/slash_02");
            builder.SetParent(go);
            builder.SetSizeBySprite();
            builder.Show();

            nb = new NumberImageBuilder(2, 20);
            nb.SetParent(go);
            nb.SetSize(70, UIUtil.GetUiHeight(bg) - 10);
            nb.Show();

            return go;
        }

        /// <summary>
        /// Builds the tiled background and two home_frame strips only on the first call, while go
        /// is null. go holds only the background, so the strips are not reachable through it.
        /// </summary>
        public static void SetTiledBg(ref GameObject go, string imageId, float dx = 1f, float dy = 1f)
        {
            if (go != null)
            {
                return;
			}

			go = CreateTiledBg(imageId, dx, dy);

			// Top strip: pivot at its top centre, anchors stretched along the top edge from (0,1)
			// to (1,1), width delta 0 and height 130, so it spans the parent's width.
			var builder = new ImageBuilder("2d/image/system/home_frame");
			builder.SetPivot(0.5f, 1f);
			builder.SetAnchorMax(Vector2.one);
			builder.SetAnchorMin(0f, 1f);
			builder.SetSize(0f, 130f);
			var img = builder.Show();

			// Bottom strip: the same image rotated 180 degrees and anchored along the bottom edge
			// from (0,0) to (1,0). The rotation turns the top pivot into the strip's bottom edge.
			builder = new ImageBuilder("2d/image/system/home_frame");
			builder.SetRotation(0f, 0f, 180f);
			builder.SetPivot(0.5f, 1f);
			builder.SetAnchorMax(1f,0f);
			builder.SetAnchorMin(Vector2.zero);
			builder.SetSize(0f, 130f);
			img = builder.Show();
		}

		/// <summary>
		/// Creates a 1705x1280 tiled image that starts at the saved offset GameStatus.bgX/bgY.
		/// While dx or dy is non-zero, each FixedUpdate adds (dx, dy), passes each axis through
		/// Util.Mod with the sprite's tile width or height, and writes the result both to the image
		/// and back to GameStatus. A background created later therefore starts where the previous
		/// one stopped.
		/// </summary>
		public static GameObject CreateTiledBg(string imageId, float dx = 1f, float dy = 1f)
        {
            var builder = new ImageBuilder(imageId);
            builder.SetSize(1705, 1280);
            builder.SetPosition(GameStatus.bgX, GameStatus.bgY);
            builder.SetImageType(UnityEngine.UI.Image.Type.Tiled);
            var img = builder.Show<UnityEngine.UI.Image>();
            // The tile size comes from the sprite rect, not the on-screen size, so it matches one
            // repeat of the tiled pattern.
            var tileW = img.sprite.rect.width;
            var tileH = img.sprite.rect.height;
            var rt = img.rectTransform;
            {
                // With dx and dy both 0, no subscription is made and the image stays at its saved
                // offset.
                if (dx != 0 || dy != 0) 
                {
                    img.FixedUpdateAsObservable().Subscribe(_ =>
                    {
                        Vector2 p = rt.anchoredPosition;
                        GameStatus.bgX = Util.Mod(p.x + dx, tileW);
                        GameStatus.bgY = Util.Mod(rt.anchoredPosition.y + dy, tileH);
                        rt.anchoredPosition = new Vector2(GameStatus.bgX, GameStatus.bgY);
                    });
                }
            }
            return img.gameObject;
        }

        /// <summary>
        /// Instantiates the EmptyUi prefab under parent, or under the main canvas from
        /// Util.GetMainCanvas(true) when parent is null. worldPositionStays is false, so x and y
        /// are local coordinates. The prefab's own local z is kept, and a null name leaves the
        /// instantiated object's default name unchanged.
        /// </summary>
        public static GameObject CreateEmpty(string name = null, float x = 0f, float y = 0f, Transform parent = null)
        {
            if (parent == null)
            {
                parent = Util.GetMainCanvas(true).transform;
            }
            var go = Object.Instantiate(ResourceManager.GetPrefab("prefabs/ui/EmptyUi"), parent, false);
			if (name != null)
			{
				go.name = name;
			}
			go.transform.localPosition = new Vector3(x,y,go.transform.localPosition.z);
            return go;
        }

        /// <summary>
        /// Default placement is (-10, 10) from the lower-right corner.
        /// </summary>
        public static GameObject CreateOptionButton(GameObject parent = null, UnityEngine.Events.UnityAction action = null)
        {
            return CreateOptionButton(-10f, 10f, TextAnchor.LowerRight, parent, action);
        }

        /// <summary>
        /// With no action given, the button opens the option UI without a title. Otherwise the
        /// given action replaces that behaviour entirely.
        /// </summary>
        public static GameObject CreateOptionButton(float x, float y, 
            TextAnchor origin=TextAnchor.LowerRight, 
            GameObject parent = null, UnityEngine.Events.UnityAction action = null)
        {
            var builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/icon_option");
            builder.SetOrigin(origin);
            builder.SetPosition(x, y);
            builder.SetSizeBySprite();
            if (parent != null)
            {
                builder.SetParent(parent);
            }
            if (action != null)
            {
                builder.SetAction(action);
            }
            else
            {
                builder.SetAction(() => CreateOptionUi(false));
            }
            return builder.Show();
        }

        /// <summary>
        /// Returns an unfinished builder so callers can add position, value and action before Show.
        /// Like the other gauge factories it only sets the parent when one is given. The goal bar's
        /// slider area is offset (13, 7) inside its background and sized (422, 5).
        /// </summary>
        public static SliderBuilder CreateGoalGaugeBuilder(GameObject parent = null)
        {
            var builder = new SliderBuilder("Goal Gauge");
            builder.SetBg("2d/image/system/bar_stage_00");
            builder.SetFill("2d/image/system/bar_stage_01");
            builder.SetSliderPos(13, 7);
            builder.SetSliderSize(422, 5);
            if (parent != null)
            {
                builder.SetParent(parent);
            }
            return builder;
        }

        /// <summary>
        /// Volume gauge variant with a foreground frame over the fill and a slider size of (-25,
        /// -10), and no background image.
        /// </summary>
        public static SliderBuilder CreateVolumeGaugeBuilder(GameObject parent = null)
        {
            var builder = new SliderBuilder("Volume Gauge");
            builder.SetFg("2d/image/system/bar_volume_00");
            builder.SetFill("2d/image/system/bar_volume_01");
            builder.SetSliderSize(-25,-10);
            if (parent != null)
            {
                builder.SetParent(parent);
            }
            return builder;
        }

        /// <summary>
        /// Interactive volume slider with a background, fill and draggable handle image. This
        /// builder is used twice by CreateOptionUi.
        /// </summary>
        public static SliderBuilder CreateVolumeSliderBuilder(GameObject parent = null)
        {
            var builder = new SliderBuilder("Volume Slider");
            builder.SetBg("2d/image/system/bar_option");
            builder.SetFill("2d/image/system/bar_volume_01");
            builder.SetSliderSizeBase(1);
            builder.SetHandle("2d/image/system/bar_icon01", 0f, 10f);
            if (parent != null)
            {
                builder.SetParent(parent);
            }
            return builder;
        }

        /// <summary>
        /// Gorogoro gauge variant with a foreground frame over the fill and a slider size of (-6,
        /// -6).
        /// </summary>
        public static SliderBuilder CreateGorogoroGaugeBuilder(GameObject parent = null)
        {
            var builder = new SliderBuilder("Gorogoro Gauge");
            builder.SetFg("2d/image/system/bar_goro_00");
            builder.SetFill("2d/image/system/bar_goro_01");
            builder.SetSliderSize(-6, -6);
            if (parent != null)
            {
                builder.SetParent(parent);
            }
            return builder;
        }

        /// <summary>
        /// Loading bar variant with a background and fill and no handle.
        /// </summary>
        public static SliderBuilder CreateLoadingGaugeBuilder(GameObject parent = null)
        {
            var builder = new SliderBuilder("Loading Gauge");
            builder.SetBg("2d/image/system/bar_load_00");
            builder.SetFill("2d/image/system/bar_load_01");
            builder.SetSliderSizeBase(1);
            if (parent != null)
            {
                builder.SetParent(parent);
            }
            return builder;
        }

        /// <summary>
        /// Opens a panel that closes on click and has a close button, with an album-style 410x460
        /// window holding two label-and-slider pairs for BGM and SE volume, each ranged 0 to 1. The
        /// vertical anchors work out to 0.88, 0.63, 0.45 and 0.20 after farPos is added. The method
        /// returns the panel, not the window.
        /// </summary>
        public static GameObject CreateOptionUi(bool showTitle = false)
        {
            var pb = new PanelBuilder();
            pb.WillDestroyOnClick(true);
            pb.ShowCloseButton(true);
            var panel = pb.Show();

            if (showTitle)
            {
                CreateModeTitle("2d/image/system/title_option", panel.transform);
            }

            var wb2 = new WindowBuilder();
            wb2.SetImage("2d/image/system/window_album");
            // Turning on the window's event trigger is set together with the panel's
            // destroy-on-click; presumably it lets taps on the window itself be handled apart from
            // the panel's.
            wb2.SetEventTrigger(true);
            wb2.SetSize(410, 460);
            wb2.SetParent(panel);
            var result = wb2.Show();

            // Shifts every row's vertical anchor down by 0.02 of the window height, so the whole
            // group moves together.
            float farPos = -0.02f;
            //BGM Text
            {
                var iBuilder = new ImageBuilder("2d/image/system/txt_bgm");
                float y = 0.9f;
                iBuilder.SetAnchor(0.1f, y + farPos);
                iBuilder.SetPivot(0f, 1f);
                iBuilder.SetSizeBySprite();
                iBuilder.SetParent(result);
                iBuilder.Show();
            }

            //BGM Gauge
            {
                var builder = CreateVolumeSliderBuilder(panel);
                // Gauge rows sit 0.25 below their label and are horizontally centred, while labels
                // are anchored at x 0.1 with a top-left pivot.
                float y = 0.9f - 0.25f;
                builder.SetAnchor(0.5f, y + farPos);
                builder.SetValue(SoundSettings.BgmVolume, 0f, 1f);
                // Writes straight to SoundSettings on every change while dragging. There is no
                // separate apply step.
                builder.SetAction((float x) =>
                {
                    SoundSettings.BgmVolume = x;
                });
                builder.SetParent(result);
                var slider = builder.Show().GetComponentInChildren<UnityEngine.UI.Slider>();
            }

            //SE Text
            {
                var iBuilder = new ImageBuilder("2d/image/system/txt_se");
                float y = 0.9f - 0.25f - 0.18f;
                iBuilder.SetAnchor(0.1f, y + farPos);
                iBuilder.SetPivot(0f, 1f);
                iBuilder.SetSizeBySprite();
                iBuilder.SetParent(result);
                iBuilder.Show();
            }

            //SE Gauge
            {
                // SE block repeats the BGM pattern 0.18 lower: label at 0.9-0.25-0.18 = 0.47 and
                // slider at 0.22, before the farPos shift.
                var builder = CreateVolumeSliderBuilder(panel);
                float y = 0.9f - 0.25f - 0.18f - 0.25f;
                builder.SetAnchor(0.5f, y + farPos);
                builder.SetValue(SoundSettings.SeVolume, 0f, 1f);
                builder.SetAction((float x) =>
                {
                    SoundSettings.SeVolume = x;
                });

                builder.SetParent(result);
                var slider = builder.Show().GetComponentInChildren<UnityEngine.UI.Slider>();
            }
            return panel;
        }

        /// <summary>
        /// Puts the title frame at (10, -30) from the upper-left and centres the given title image
        /// inside it, raised 5 units. It returns the frame so callers can attach more.
        /// </summary>
        public static GameObject CreateModeTitle(string imagePath, Transform parent = null)
        {
            var winbuilder = new ImageBuilder("2d/image/system/title_window");
            winbuilder.SetSizeBySprite();
            winbuilder.SetParent(parent);
            winbuilder.SetOrigin(TextAnchor.UpperLeft);
            winbuilder.SetPosition(10, -30);
            var result = winbuilder.Show();

            var tbuilder = new ImageBuilder(imagePath);
            tbuilder.SetSizeBySprite();
            tbuilder.SetPosition(0f, 5f);
            tbuilder.SetParent(result);
            tbuilder.Show();
            return result;
        }

        /// <summary>
        /// In tutorial mode the button is greyed out and gets no action, so pressing it does
        /// nothing. Otherwise it loads the Home scene with 0.15 second transitions.
        /// </summary>
        public static GameObject CreateHomeButton(GameObject parent = null, bool isTutorial = false)
        {
            var builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/icon_home");
            builder.SetOrigin(TextAnchor.LowerLeft);
            builder.SetPosition(10,10);
            builder.SetSizeBySprite();
            if (parent != null)
            {
                builder.SetParent(parent);
            }
            if (isTutorial)
            {
                builder.SetColor(Color.gray);
            }
            else
            {
                builder.SetAction(() =>
                {
                    SceneLoader.Instance.LoadScene(UnityScene.Home, 0.15f, 0.15f);
                });
            }
            return builder.Show();
        }

        /// <summary>
        /// Uses the default close icon. See the overload for the click order.
        /// </summary>
        public static void CreateCloseButton(GameObject target, UnityEngine.Events.UnityAction action=null)
        {
            CreateCloseButton(target, "2d/image/system/icon_close", action);
        }

        /// <summary>
        /// Adds a button at (10, 10) from the lower-left of target. On click it runs action first
        /// and then destroys target, which also removes the button, so action can still read
        /// target's state.
        /// </summary>
        public static void CreateCloseButton(GameObject target, string buttonName, UnityEngine.Events.UnityAction action = null)
        {
            var builder = new ButtonBuilder();
            builder.SetImage(buttonName);
            builder.SetOrigin(TextAnchor.LowerLeft);
            builder.SetPosition(10,10);
            builder.SetSizeBySprite();
            builder.SetParent(target);
            builder.SetAction(() =>
            {
                if (action != null) action();
                Object.Destroy(target);
            });
            builder.Show();
        }

        /// <summary>
        /// Builds the coin window once, at the default upper-right position, while go is null.
        /// </summary>
        public static void SetCoinWindow(ref GameObject go)
        {
            if (go == null)
            {
                go = CreateCoinWindow();
            }
        }

        /// <summary>
        /// Right-aligned coin count with text padding (65, 0, -25, 0) and the tag "CoinWindow".
        /// Best-fit is on with its maximum set to the font size, 30, so long numbers shrink but
        /// never grow. The count is polled each frame with ObserveEveryValueChanged and rewritten
        /// only when SaveManager's coin value changes.
        /// </summary>
        public static GameObject CreateCoinWindow(Vector2 position, TextAnchor origin, Transform parent = null)
        {
            var builder = new WindowBuilder();
            builder.SetImage("2d/image/system/coin_counter");
            builder.SetTag("CoinWindow");
            builder.SetPosition(position);
            builder.SetOrigin(origin);
            builder.SetAlignment(TextAnchor.MiddleRight);
            builder.SetTextOffset(65, 0, -25, 0);
            builder.SetFontSize(30);
            builder.SetParent(parent);
            var go = builder.Show();

            var text = go.GetComponentInChildren<UnityEngine.UI.Text>();
            // The binding is skipped if the window has no Text child, and the window is then
            // returned without a live count.
            if (text != null)
            {
                text.resizeTextForBestFit = true;
                text.resizeTextMaxSize = text.fontSize;
                // Sets the text at once as well; ObserveEveryValueChanged also emits the first
                // value, so this write and the first emission agree.
                text.text = SaveManager.Instance.Data.Coin.ToString();
                text.ObserveEveryValueChanged(_ => { return SaveManager.Instance.Data.Coin; })
                    .Subscribe(_ => {
                        text.text = SaveManager.Instance.Data.Coin.ToString();
                    });
            }
            return go;
        }

        public static GameObject CreateCoinWindow(Transform parent = null)
        {
            return CreateCoinWindow(new Vector2(-10, -30f), TextAnchor.UpperRight, parent);
        }

        /// <summary>
        /// Ticket button whose confirm dialog shows the ad at once if an interstitial is ready.
        /// Otherwise, when the network is connected, it shows a loading panel and waits up to 5
        /// seconds for readiness; with no network it shows a failure message straight away.
        /// </summary>
        public static GameObject CreateAdButton(AdManager ad)
        {
            var builder = new ButtonBuilder();
            builder.SetName("AdButton");
            builder.SetImage("2d/image/system/icon_ticket");
            builder.SetOrigin(TextAnchor.UpperCenter);
            builder.SetSizeBySprite();
            builder.SetPosition(35f, -10f);
            builder.SetAction(() =>
            {
                var db = new DialogBuilder(DialogType.YesNo, true);
                db.SetText("広告を見るとコインがもらえます。\n広告を見ますか？");
                db.SetButtonListener(0, () =>
                {
                    if (ad.CanShowInterstitial())
                    {
                        ShowAd(ad);
                    }
                    else if (NetworkUtil.IsNetworkConnected())
                    {
                        var pb = new PanelBuilder();
                        pb.SetName("AdLoading");
                        var panel = pb.Show();
                        // loader doubles as a flag shared by both lambdas. Whichever path runs
                        // first, readiness or the 5 second timeout, disposes it and sets it to
                        // null, so the other path sees null and does nothing.
                        IDisposable loader = null;
                        // Polls ad.CanShowInterstitial() every frame and emits only when the
                        // result changes. The first emission is the current value, which is false
                        // on this branch.
                        loader = ad.ObserveEveryValueChanged(a => a.CanShowInterstitial()).Subscribe(canShow => {
                            if (canShow)
                            {
                                ShowAd(ad);
                                Object.Destroy(panel);
                                loader.Dispose();
                                loader = null;
                            }
                        });
                        RxUtil.DoAfter(5f, () => 
                        {
                            if (loader != null) 
                            {
                                var d = new DialogBuilder(DialogType.NoButton, true);
                                d.SetText("広告の読み込みに失敗しました");
                                d.Show();
                                loader.Dispose();
                                loader = null;
                                Object.Destroy(panel);
                            }
                        });
                    }
                    else
                    {
                        var d = new DialogBuilder(DialogType.NoButton, true);
                        d.SetText("広告の読み込みに失敗しました");
                        d.Show();
                    }
                });
                db.Show();
            });
            return builder.Show();
        }

        /// <summary>
        /// Shows the interstitial. On its callback, a ticket is spent through
        /// SaveUtil.UseAdTicket(true); only if that succeeds is a reward given. With tickets left,
        /// loading of the next ad starts; with none left, the object named "AdButton" is destroyed.
        /// The popup and the single coin are deferred to the next frame through RxUtil.DoNextFrame.
        /// </summary>
        public static void ShowAd(AdManager ad)
        {
            ad.ShowInterstitial((System.Object sender, EventArgs e) => {
                if (SaveUtil.UseAdTicket(true))
                {
                    if (SaveUtil.HasAdTicket())
                    {
                        ad.StartInterstitialLoading(null);
                    }
                    else
                    {
                        Object.Destroy(GameObject.Find("AdButton"));
                    }
                    RxUtil.DoNextFrame(() => {
                        Popup.Instance.ShowAchievement("広告視聴報酬", 1000, 1);
                        SaveUtil.AddCoin(1);
                    });
                }
            });
        }

        /// <summary>
        /// Same button for the Adfurikun manager, but it does not wait for loading. The button is
        /// made non-interactable on every Update frame while no movie interstitial is prepared, and
        /// the dialog's yes action checks readiness again before playing.
        /// </summary>
        public static GameObject CreateAdButton(AdfurikunManager ad)
        {
            var builder = new ButtonBuilder();
            builder.SetName("AdButton");
            builder.SetImage("2d/image/system/icon_ticket");
            builder.SetOrigin(TextAnchor.UpperCenter);
            builder.SetSizeBySprite();
            builder.SetPosition(35f, -10f);
            builder.SetAction(() =>
            {
                var db = new DialogBuilder(DialogType.YesNo, true);
                db.SetText("広告を見るとコインがもらえます。\n広告を見ますか？");
                db.SetButtonListener(0, () =>
                {
                    if (ad.IsPreparedMovieInterstitial())
                    {
                        ShowAd(ad);
                    }
                });
                db.Show();
            });
			// The button is fetched as a Button component so the Update loop below can toggle
			// interactable without searching again.
			var button = builder.Show<UnityEngine.UI.Button>();
            button.gameObject.UpdateAsObservable().Subscribe(_ =>
            {
                if (ad.IsPreparedMovieInterstitial())
                {
                    button.interactable = true;
                }
                else
                {
                    button.interactable = false;
                }
            });
			return button.gameObject;
        }

		/// <summary>
		/// Both callbacks are registered before PlayMovieInterstitial so neither event can be
		/// missed. isFinished is captured by both lambdas: it is set only when playback finishes. A
		/// full view then pays 3 coins, while closing early pays 1, provided a ticket was spent.
		/// </summary>
		public static void ShowAd(AdfurikunManager ad)
        {
			var isFinished = false;
            ad.SetOnAdClose(() =>
            {
                if (SaveUtil.UseAdTicket(true))
                {
                    if (!SaveUtil.HasAdTicket())
                    {
                        Object.Destroy(GameObject.Find("AdButton"));
                    }
                    // The reward is computed inside the deferred action, so it reads isFinished
                    // after the close callback has run.
                    RxUtil.DoNextFrame(() => {
						int reward = 1;
						if (isFinished)
						{
							reward = 3;
						}

                        Popup.Instance.ShowAchievement("広告視聴報酬", 1000, reward);
                        SaveUtil.AddCoin(reward);
                    });
                }
            });
			ad.SetOnFinishedPlaying(() => {
				isFinished = true;
			});
            ad.PlayMovieInterstitial();
        }

        #endregion

        /// <summary>
        /// Pauses the game and opens a panel that is destroyed on click. Resume is tied to the
        /// panel's destruction, so every way the panel goes away, whether a tap, a dialog action or
        /// a scene change, resumes play. The panel gets a title image, a mode-specific info window,
        /// a mode-specific back button and the option button.
        /// </summary>
        static GameObject CreatePauseUi(GameMode gameMode)
        {
            var pb = new PanelBuilder();
            pb.WillDestroyOnClick(true);
            GameObject panel = pb.Show();
            Pauser.Pause();
            // This subscription is the only Resume path here. Leaving it out would keep the game
            // paused after the panel closes.
            panel.OnDestroyAsObservable().Subscribe(_ => Pauser.Resume());

            {
                var ib = new ImageBuilder("2d/image/system/txt_pause");
                ib.SetParent(panel);
                ib.SetSizeBySprite();
                ib.SetPosition(0, 320f);
                ib.Show();
            }

            // A mode other than Story, Challenge or Qr gets no info window.
            switch (gameMode)
            {
                case GameMode.Story: CreatePauseInfoWindowInStory(panel); break;
                case GameMode.Challenge: CreatePauseInfoWindowInChallenge(panel); break;
                case GameMode.Qr: CreatePauseInfoWindowInQr(panel); break;
            }

            //back
            var builder = new ButtonBuilder();
            // Story and Qr confirm and then leave to their mode scene. Challenge confirms and then
            // ends the run in place: it forces game over, runs one update, and destroys the panel,
            // which resumes play through the subscription above.
            switch (gameMode)
            {
                case GameMode.Story:
                    builder.SetImage("2d/image/system/icon_world_back");
                    builder.SetAction(() =>
                    {
                        CreateGoToStroyModeDialog(gameMode);
                    });
                    break;

                case GameMode.Challenge:
                    builder.SetImage("2d/image/system/icon_play_finish");
                    builder.SetAction(() =>
                    {
                        CreateGoToStroyModeDialog(gameMode, () =>
                        {
                            var pc = Util.GetPlayerController();
                            pc.ChangeGameOver();
                            pc.UpdateOnce(true);
                            Object.Destroy(panel);
                        });
                    });
                    break;

                case GameMode.Qr:
                    builder.SetImage("2d/image/system/icon_play_finish");
                    builder.SetAction(() =>
                    {
                        CreateGoToStroyModeDialog(gameMode);
                    });
                    break;
            }
            builder.SetParent(panel);
            builder.SetSizeBySprite();
            builder.SetOrigin(TextAnchor.LowerCenter);
            builder.SetPosition(0f, 20f);
            builder.Show();

            CreateOptionButton(panel);
            return panel;
        }

        /// <summary>
        /// Fills the Story info window from the current GameStatus character, world and stage.
        /// </summary>
        static void CreatePauseInfoWindowInStory(GameObject parent)
        {
            CreatePauseInfoWindowInStory(parent, GameStatus.character, GameStatus.WorldId, GameStatus.StageIndex, GameMode.Story);
        }

        /// <summary>
        /// 620x365 window with a header plate, character icon, sticker caption, difficulty badge
        /// and the stage's sticker slots. A "complete" mark is added when every sticker of the
        /// stage is already collected. The result screen reuses it unchanged.
        /// </summary>
        static void CreatePauseInfoWindowInStory(GameObject parent, int charId, int worldId, int stageIndex, GameMode gameMode)
        {
            //message panel
            {
                var builder = new WindowBuilder("2d/image/system/window_info");
                builder.SetSize(620, 365);
                builder.SetParent(parent);
                var window = builder.Show();

                var imgBuilder = new ImageBuilder("2d/image/system/message_window02");
                imgBuilder.SetSizeBySprite();
                imgBuilder.SetParent(window);
                imgBuilder.SetOrigin(TextAnchor.UpperCenter);
                imgBuilder.SetPosition(0, 90f);
                var header = imgBuilder.Show();

                {
                    var txtBuilder = new TextBuilder(CreatePauseInfoHeaderText(charId, stageIndex, gameMode));
                    txtBuilder.SetParent(header);
                    txtBuilder.SetFontSize(36);
                    // Best-fit plus a fixed 380x50 box keeps long character names inside the
                    // header plate.
                    txtBuilder.ResizeForBestFit();
                    txtBuilder.SetSize(380, 50);
                    txtBuilder.SetPosition(0f, 7.5f);
                    txtBuilder.SetColor(100, 100, 100);
                    txtBuilder.SetAlinment(TextAnchor.MiddleCenter);
                    txtBuilder.Show();
                }

                imgBuilder = new ImageBuilder(AppPath.GetCharacterIconPath(charId));
                imgBuilder.SetSizeBySprite();
                imgBuilder.SetScale(0.75f, 0.75f);
                imgBuilder.SetAnchor(0f, 0.5f);
                imgBuilder.SetParent(window);
                imgBuilder.SetPosition(80, 70f);
                imgBuilder.Show();

                {
                    var txtBuilder = new TextBuilder("GETしたステッカー");
                    txtBuilder.SetParent(window);
                    txtBuilder.SetFontSize(44);
                    txtBuilder.SetPosition(0f, 70f);
                    txtBuilder.SetColor(100, 100, 100);
                    txtBuilder.SetAlinment(TextAnchor.MiddleCenter);
                    txtBuilder.Show();
                }

                //Difficulty
                imgBuilder = new ImageBuilder(AppPath.GetDifficultyPath(GameStatus.IsEasyModeStage(stageIndex), true));
                imgBuilder.SetSizeBySprite();
                imgBuilder.SetOrigin(TextAnchor.MiddleRight);
                imgBuilder.SetParent(window);
                imgBuilder.SetPosition(-20, 70f);
                imgBuilder.Show();

                // items starts null, so SetStickerImage has nothing to destroy and simply fills
                // the array.
                GameObject[] items = null;
                SetStickerImage(window, OdsData.GetStage(worldId, stageIndex).ItemIds, ref items, -65, 170);

                if (IsCompleteStageSticker(worldId, stageIndex)) 
                {
                    imgBuilder = new ImageBuilder("2d/image/system/txt_complete");
                    imgBuilder.SetSizeBySprite();
                    imgBuilder.SetParent(window);
                    imgBuilder.SetPosition(0f, -175);
                    imgBuilder.Show();
                }
            }
        }

        /// <summary>
        /// Returns true only when every item id of the stage is in the saved collection. A stage
        /// with no item ids counts as complete.
        /// </summary>
        public static bool IsCompleteStageSticker(int worldId, int stageIndex)
        {
            var arr = OdsData.GetStage(worldId, stageIndex).ItemIds;
            foreach (var ids in arr)
            {
                if (!SaveUtil.IsCollection(ids))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Destroys any images from an earlier call, then creates one slot per id, centred on the
        /// parent and spaced width apart. The new array is written back through images. An obtained
        /// sticker shows its 100x100 picture and a "get" caption on the filled base; any other
        /// sticker shows the empty base.
        /// </summary>
        public static void SetStickerImage(GameObject parent, int[] ids, ref GameObject[] images, int dy = 0, int width = 150)
        {
            if (images != null)
            {
                for (int i = 0; i < images.Length; i++)
                {
                    Object.Destroy(images[i]);
                }
            }
            images = new GameObject[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                ImageBuilder builder;
                // A sticker counts as obtained if it is in the save data or was picked up during
                // the current run through StageItemSetter, so unsaved pickups already show.
                if (SaveManager.Instance.Data.IsCollection(ids[i]) || StageItemSetter.Instance.IsAquired(ids[i]))
                {
                    builder = new ImageBuilder("2d/image/system/collection_base_00");
                    var iBuilder = new ImageBuilder(OdsData.GetItem(ids[i]).ImagePath);
                    iBuilder.SetSizeBySprite(100f, 100f);
                    builder.SetChild(iBuilder);
                    var bgBuilder = new ImageBuilder("2d/image/system/txt_get");
                    bgBuilder.SetSizeBySprite();
                    bgBuilder.SetPosition(0f, -60f);
                    builder.SetChild(bgBuilder);
                }
                else
                {
                    builder = new ImageBuilder("2d/image/system/collection_base_01");
                }
                // x = width * (i - (n-1)/2). With 3 ids and width 170 the slots sit at -170, 0 and
                // 170; with 2 ids they sit at -85 and 85.
                builder.SetPosition(width * (i - ((ids.Length - 1) / 2f)), dy);
                builder.SetSizeBySprite();
                builder.SetParent(parent);
                images[i] = builder.Show();
            }
        }

        /// <summary>
        /// Story headers number stages within groups of four: stageIndex 5 gives 5 % 4 + 1 = 2, so
        /// "STAGE2 &lt;name&gt;". Every other mode shows only the character name.
        /// </summary>
        static string CreatePauseInfoHeaderText(int charId, int stageIndex, GameMode gameMode)
        {
            switch (gameMode)
            {
                case GameMode.Story: 
                    return string.Format("STAGE{0} {1}", stageIndex % 4 + 1, OdsData.GetCharName(charId));
                case GameMode.Challenge: 
                    return OdsData.GetCharName(charId);
                default: return OdsData.GetCharName(charId);
            }
        }

        /// <summary>
        /// 620x450 window, moved down 50 units plus dy. It holds a header, character icon, caption,
        /// a scroller with the stickers acquired this run, and a score block showing the current
        /// score and the saved top score as image digits.
        /// </summary>
        static void CreatePauseInfoWindowInChallenge(GameObject parent, int dy = 0)
        {
            int charId = GameStatus.character;

            //message panel
            {
                WindowBuilder windowBuilder = new WindowBuilder("2d/image/system/window_info");
                windowBuilder.SetParent(parent);
                windowBuilder.SetPosition(0f, -50 + dy);
                windowBuilder.SetSize(620, 450);
                var window = windowBuilder.Show();

                var imgBuilder = new ImageBuilder("2d/image/system/message_window02");
                imgBuilder.SetSizeBySprite();
                imgBuilder.SetParent(window);
                imgBuilder.SetOrigin(TextAnchor.UpperCenter);
                imgBuilder.SetPosition(0, 90f);
                var header = imgBuilder.Show();

                {
                    var txtBuilder = new TextBuilder(CreatePauseInfoHeaderText(charId, GameStatus.StageIndex, GameMode.Challenge));
                    txtBuilder.SetParent(header);
                    txtBuilder.SetFontSize(36);
                    txtBuilder.SetPosition(0f, 5f);
                    txtBuilder.SetColor(100, 100, 100);
                    txtBuilder.SetAlinment(TextAnchor.MiddleCenter);
                    txtBuilder.Show();
                }

                imgBuilder = new ImageBuilder(AppPath.GetCharacterIconPath());
                imgBuilder.SetSizeBySprite();
                imgBuilder.SetOrigin(TextAnchor.MiddleLeft);
                imgBuilder.SetParent(window);
                imgBuilder.SetPosition( 30, 90f );
                imgBuilder.Show();

                {
                    var txtBuilder = new TextBuilder("GETステッカー");
                    txtBuilder.SetParent(window);
                    txtBuilder.SetFontSize(44);
                    txtBuilder.SetPosition(0f, 90f);
                    txtBuilder.SetColor(100, 100, 100);
                    txtBuilder.SetAlinment(TextAnchor.MiddleCenter);
                    txtBuilder.Show();
                }

                var items = StageItemSetter.Instance.GetAqruiredItemIds(1);

                // The row is 500 wide, but items scroll inside a 400x100 rectangle offset 50 in
                // from its left edge, with 50 units between items.
                var cb = new CollectionBuilder(0);
                cb.SetParent(window);
                cb.DisableBg(true);
                cb.SetSize(500,100);
                cb.SetPosition(0,-30f);
                cb.SetScrollerRect(50f, 0f, 400f, 100f);
                cb.SetUiSpacing(50f);
                for (int i = 0; i < items.Length; i++)
                {
                    var iBuilder = new ImageBuilder(AppPath.GetItemImagePath(items[i]));
                    iBuilder.SetSize(100f, 100f);
                    cb.AppendBuilder(iBuilder);
                }
                cb.Show();

                // A 400x80 empty box at (0, -150): the labels are pinned to its upper-left and
                // lower-left corners and the numbers to its upper-right and lower-right, so each
                // number sits level with its label.
                var parentGo = new EmptyBuilder();
                parentGo.SetParent(window);
                parentGo.SetSize(400,80);
                parentGo.SetPosition(0f,-150f);
				var p = parentGo.Show();

				int fontSizeLabel = 36;
				{
					var txtBuilder = new TextBuilder("スコア");
                    txtBuilder.SetParent(p);
                    txtBuilder.SetOrigin(TextAnchor.UpperLeft);
					txtBuilder.SetAlinment(TextAnchor.MiddleLeft);
					txtBuilder.SetFontSize(fontSizeLabel);
					txtBuilder.Show();
				}

				int totalScore = Util.GetPlayerController().GetScore();
				int totalLen = Util.CountDigits(totalScore);
				{
					var builder = new NumberImageBuilder(totalLen, totalScore);
                    builder.SetParent(p);
                    builder.SetOrigin(TextAnchor.UpperRight);
                    // Each digit is 35 wide, so a score of 12345 gives a 175-wide number, 36 tall
                    // to match the label font size.
                    builder.SetSize(35 * totalLen, fontSizeLabel);
                    builder.SetNumberImage("2d/image/system/0123456789_b");
					builder.Show();
				}

				{
					var txtBuilder = new TextBuilder("TOPスコア");
                    txtBuilder.SetParent(p);
                    txtBuilder.SetOrigin(TextAnchor.LowerLeft);
					txtBuilder.SetAlinment(TextAnchor.MiddleLeft);
					txtBuilder.SetFontSize(fontSizeLabel);
					txtBuilder.Show();
				}

				int topScore = SaveUtil.GetTopScore(GameStatus.character);
				int topLen = Util.CountDigits(topScore);
				{
					var builder = new NumberImageBuilder(topLen, topScore);
                    builder.SetParent(p);
                    builder.SetOrigin(TextAnchor.LowerRight);
                    builder.SetSize(35 * topLen, fontSizeLabel);
                    builder.SetNumberImage("2d/image/system/0123456789_b");
					builder.Show();
				}
            }
        }

        static void CreatePauseInfoWindowInQr(GameObject parent)
        {
            CreatePauseInfoWindowInQr(parent, GameStatus.character);
        }

        /// <summary>
        /// Shows the stored QR texture, fitted within 512x512. charId is not used.
        /// </summary>
        static void CreatePauseInfoWindowInQr(GameObject parent, int charId)
        {
            {
                var builder = new RawImageBuilder(GameStatus.QrImage);
                builder.SetParent(parent);
                builder.SetSizeByTexture(512f, 512f);
                builder.Show();
            }
        }

        /// <summary>
        /// Default confirm action: find the mode's scene, save the items acquired this run with the
        /// argument false, then load the scene. The save must come first because loading leaves the
        /// stage.
        /// </summary>
        static GameObject CreateGoToStroyModeDialog(GameMode gameMode)
        {
            return CreateGoToStroyModeDialog(gameMode, () => {
                UnityScene next = GetNextSceneFromGame(gameMode);
                StageItemSetter.Instance.SaveAquiredItems(false);
                SceneLoader.Instance.LoadScene(next, 0.15f);
            });
        }

        /// <summary>
        /// Yes/no dialog whose wording depends only on whether the mode is Story. The action is
        /// bound to button 0.
        /// </summary>
        static GameObject CreateGoToStroyModeDialog(GameMode gameMode, UnityEngine.Events.UnityAction action)
        {
            var builder = new DialogBuilder(DialogType.YesNo, true);
            string message;
            if (gameMode == GameMode.Story)
            {
                message = "プレイを終了して\nワールドへ戻りますか？";
            }
            else 
            {
                message = "プレイを終了しますか？";
            }
            builder.SetText(message);
            builder.SetButtonListener(0, action);
            return builder.Show();
        }

        /// <summary>
        /// Maps each play mode to the scene it returns to. Any other mode falls back to Home.
        /// </summary>
        public static UnityScene GetNextSceneFromGame(GameMode gameMode)
        {
            switch (gameMode)
            {
                case GameMode.Story: return UnityScene.StoryMode;
                case GameMode.Challenge: return UnityScene.ChallengeMode;
                case GameMode.Qr: return UnityScene.QrMode;
            }
            return UnityScene.Home;
        }

        #region Result UI

        /// <summary>
        /// Builds the end-of-play panel. Challenge shows "RESULT" text with retry and back buttons;
        /// other modes show a stage-clear image, and the panel closes on any tap with a blinking
        /// tap-to-next hint. All modes get the mode's result window and the list of temporary
        /// photos for sale.
        /// </summary>
        public static GameObject CreateGameResultUi(GameMode gameMode)
        {
            int charId = GameStatus.character;
            var pb = new PanelBuilder();
            var panel = pb.Show();
            {
                if (gameMode == GameMode.Challenge)
                {
                    var builder = new TextBuilder("RESULT");
                    builder.SetColor(Color.white);
                    builder.SetParent(panel);
                    builder.SetFontSize(80);
                    builder.SetPosition(0f, 390f);
                    builder.SetAlinment(TextAnchor.MiddleCenter);
                    builder.Show();
                }
                else
                {
                    var builder = new ImageBuilder("2d/image/system/txt_stage_clear");
                    builder.SetParent(panel);
                    builder.SetSizeBySprite();
                    builder.SetPosition(0f, 320f);
                    builder.Show();
                }
            }

            switch (gameMode)
            {
                case GameMode.Story:
                    CreateResultWindowInStory(panel, charId, GameStatus.WorldId, GameStatus.StageIndex, gameMode); break;
                case GameMode.Challenge:
                    CreateResultWindowInChallenge(panel, 90); break;
                case GameMode.Qr:
                    CreateResultWindowInQr(panel, GameStatus.QrStageData.rewardItemId, 50); break;
            }

            CreateAlbumPhotoPurchaseList(panel);

            if (gameMode != GameMode.Challenge)
            {
                // Destroy-on-click is enabled only for non-Challenge modes, so the Challenge panel
                // can only be left through its two buttons.
                pb.WillDestroyOnClick(true);
                var builder = new ImageBuilder("2d/image/system/txt_tap_next");
                builder.SetSizeBySprite();
                builder.SetOrigin(TextAnchor.LowerCenter);
                builder.SetPosition(0f, 20f);
                builder.SetParent(panel);
                var img = builder.Show();
                // Blinks the hint toward half-transparent white at fade speed 0.5.
                var anim = img.AddComponent<FlashAnimation>();
                anim.animColor = new Color(1f, 1f, 1f, 0.5f);
                anim.fadeSpeed = 0.5f;
            }
            else
            {
                {
                    //retry
                    var builder = new ButtonBuilder();
                    // Retry and back both hang from the bottom centre: retry's pivot is its
                    // bottom-left with x +20, and back's pivot is its bottom-right with x -20, so
                    // they sit 40 units apart on either side of the centre line.
                    builder.SetImage("2d/image/system/icon_retry");
                    builder.SetSizeBySprite();
                    builder.SetAnchor(0.5f, 0f);
                    builder.SetPivot(Vector2.zero);
                    builder.SetPosition(20f, 10f);
                    builder.SetParent(panel);
                    builder.SetAction(() =>
                    {
                        var gc = Util.GetPlayerController();
                        // Resets play through the player controller, then removes the result panel
                        // so the new run is visible.
                        gc.Retry();
                        Object.Destroy(panel);
                    });
                    builder.Show();
                }

                {
                    var builder = new ButtonBuilder();
                    builder.SetImage("2d/image/system/icon_modoru");
                    builder.SetSizeBySprite();
                    builder.SetAnchor(0.5f, 0f);
                    builder.SetPivot(1f, 0f);
                    builder.SetPosition(-20f, 10f);
                    builder.SetParent(panel);
                    builder.SetAction(() =>
                    {
                        Object.Destroy(panel);
                    });
                    builder.Show();
                }
            }
            return panel;
        }

        /// <summary>
        /// The Story result reuses the pause info window unchanged.
        /// </summary>
        public static void CreateResultWindowInStory(GameObject parent, int charId, int worldId, int stageIndex, GameMode gameMode)
        {
            CreatePauseInfoWindowInStory(parent, charId, worldId, stageIndex, gameMode);
        }

        /// <summary>
        /// The Challenge result reuses the pause window moved by dy. The result screen passes 90,
        /// placing the window at -50 + 90 = 40.
        /// </summary>
        public static void CreateResultWindowInChallenge(GameObject parent, int dy)
        {
            CreatePauseInfoWindowInChallenge(parent, dy);
        }

        /// <summary>
        /// Shows the reward item in a 250x250 frame and a 600x150 message with its name. While the
        /// tutorial is at step 1 it also shows a two-step explanation dialog. dy is not used.
        /// </summary>
        public static void CreateResultWindowInQr(GameObject parent, int itemId, int dy)
        {
            var iData = OdsData.GetItem(itemId);
            {
                var wBuilder = new ImageBuilder("2d/image/system/window_info");
                wBuilder.SetSize(250, 250);
                wBuilder.SetPosition(0, 90);
                wBuilder.SetParent(parent);
                var window = wBuilder.Show();

                {
                    var iBuilder = new ImageBuilder("2d/image/system/txt_get01");
                    iBuilder.SetParent(window);
                    // These parts ignore raycasts, so taps pass through to the panel below.
                    iBuilder.NonRaycastTarget(true);
                    iBuilder.SetSizeBySprite();
                    iBuilder.SetAnchor(0.5f, 1);
                    iBuilder.Show();
                }

                {
                    var iBuilder = new ImageBuilder(AppPath.GetItemImagePath(itemId));
                    iBuilder.SetParent(window);
                    iBuilder.NonRaycastTarget(true);
                    iBuilder.SetSizeBySprite(128, 128);
                    iBuilder.Show();
                }

                {
                    var iBuilder = new WindowBuilder();
                    iBuilder.SetImage("2d/image/system/window_info");
                    iBuilder.SetIcon(-1);
                    iBuilder.NonRaycastTarget(true);
                    iBuilder.SetFontSize(35);
                    iBuilder.SetText(string.Format("{0}\nをゲットしました", iData.Name));
                    iBuilder.SetPosition(0, -125);
                    iBuilder.SetParent(parent);
                    iBuilder.SetSize(600, 150);
                    iBuilder.Show();
                }

                // The first cancel of the dialog replaces its text with a second message. The
                // second cancel closes it and advances the tutorial. textChanged and dialog are
                // shared with the handler, which needs dialog to be set, as it is on the next line
                // after Show.
                if (Event.GetTutorialProgress() == 1)
                {
                    bool textChanged = false;
                    GameObject dialog = null;

                    var builder = new DialogBuilder(DialogType.NoButton, true);
                    builder.SetBg(PanelBuilder.DefaultColor, false);
                    builder.SetText("QRモードのクリア報酬は\nステージごとに異なります");
                    builder.SetOnCancel(() => {
                        if (textChanged)
                        {
                            Object.Destroy(dialog);
                            Event.AdvanceTutorialProgress(true);
                        }
                        else
                        {
                            dialog.GetComponentInChildren<UnityEngine.UI.Text>().text = "もらえる報酬は\nステージデータ画像に載っているので\nいろんなステージで遊んでみよう！";
                            textChanged = true;
                        }
                    });
                    dialog = builder.Show();
                }
            }
        }

        /// <summary>
        /// Lists the temporary photos as a horizontal row of 150x120 buttons, 270 below centre.
        /// Tapping one opens a yes/no dialog with a 3:2 preview. On yes, the purchase check decides
        /// between buying, reporting too few coins, or offering to open the album when it is full.
        /// </summary>
        public static void CreateAlbumPhotoPurchaseList(GameObject parent = null)
        {
            var cb = new CollectionBuilder(0);
            cb.SetParent(parent);
            cb.DisableBg(true);
            cb.SetSize(500, 120);
            cb.SetPosition(0, -270);
            cb.SetUiSpacing(25);

            var snf = FileUtil.CreateTmpAlbumPhotoFileManager();

            for (int i = 0; i < snf.GetFileCount(); i++)
            {
                var iBuilder = new RawImageBuilder((GameObject)null);
                var path = snf.GetFilePath(i);
                // The photo texture is loaded from its file path for each button when the list is
                // built.
                iBuilder.SetTexture(path, true);
                iBuilder.SetSizeByTexture(120, 100);

                var ib = new ButtonBuilder();
                ib.SetImageLazy("2d/image/system/collection_base_00");
                ib.SetSize(150, 120);
                ib.SetChild(iBuilder);
                // The button itself is passed into the action so a successful purchase can cover
                // that exact button with the sold-out overlay.
                ib.SetActionWithButton((UnityEngine.UI.Button button) =>
                {
                    var builder = new DialogBuilder(DialogType.YesNo, true);
                    builder.SetPosition(0f,-64f);
                    builder.SetText("写真を購入しますか？\n1枚1コインです");
                    builder.SetButtonListener(0, () => {
                        switch (Util.CheckPhotoPurchase())
                        {
                            case 0:
                                //買えた
                                Util.PurchasePhoto(path);
                                WrapSoldoutPanel(button);

                                var doneBuilder = new DialogBuilder(DialogType.Ok, true);
                                doneBuilder.SetText("写真を購入しました\n購入した写真はアルバムに\n保存されます");
                                doneBuilder.Show();
                                break;
                            case 1:
                                {
                                    //コインがたりない
                                    var coinBuilder = new DialogBuilder(DialogType.Ok, true);
                                    coinBuilder.SetText("コインが足りません…");
                                    coinBuilder.Show();
                                }
                                break;
                            case 2:
                                {
                                    //アルバムが一杯
                                    var fullBuilder = new DialogBuilder(DialogType.YesNo, true);
                                    fullBuilder.SetText("アルバムが一杯です\n写真を購入するには\nアルバムから写真を削除してください");
                                    fullBuilder.SetButtonListener(0, () =>
                                    {
                                        var pb = new PanelBuilder();
                                        pb.ShowCloseButton(true);
                                        var panel = pb.Show();
                                        // The album opens with layoutType 1, its light-text style.
                                        // The result panel is hidden until the album's panel is
                                        // destroyed, so the two never show at once.
                                        CreateAlbumUi(panel, 1);
                                        if (parent!= null)
                                        {
                                            parent.SetActive(false);
                                            panel.OnDestroyAsObservable().Subscribe(_ => parent.SetActive(true));
                                        }
                                    });
                                    fullBuilder.Show();
                                }
                                break;

                        }
                    });
                    var p = builder.Show();
                    var ib2 = new RawImageBuilder((GameObject)null);
                    ib2.SetParent(p);
                    ib2.SetOrigin(TextAnchor.MiddleCenter);
                    ib2.SetTexture(path, false);
                    ib2.SetPosition(0f, 192);
                    // 512 * 3 / 4 is integer math and gives 384, which bounds the 3:2 preview size
                    // passed to Util.CalcSameRatioSizeByMax.
                    var size = Util.CalcSameRatioSizeByMax(3,2, 512 * 3/4);
                    ib2.SetSize(size.x, size.y);
                    var p2 = ib2.Show<UnityEngine.UI.RawImage>();
                });
                cb.AppendBuilder(ib);
            }
            cb.Show(0);
        }

        /// <summary>
        /// Covers the button with a 70% black panel and yellow "SOLD OUT" text tilted -15 degrees.
        /// The button's action is left in place.
        /// </summary>
        public static void WrapSoldoutPanel(UnityEngine.UI.Button button)
        {
            var builder = new PanelBuilder();
            builder.SetColor(new Color(0,0,0,0.7f));
            builder.SetParent(button);
            var panel = builder.Show();
            {
                var builder2 = new TextBuilder((string)null);
                builder2.SetParent(panel);
                builder2.SetOrigin(TextAnchor.MiddleCenter);
                builder2.SetAlinment(TextAnchor.MiddleCenter);
                builder2.SetColor(new Color(1, 1, 0));
                builder2.SetRotation(0, 0, -15f);
                builder2.SetFontSize(24);
                builder2.SetText("SOLD OUT");
                builder2.Show();
            }
        }

        /// <summary>
        /// Builds a paged, infinitely scrolling album, creating a host object when parent is null.
        /// Each page is a 2-column grid of up to 6 photo buttons. Tapping a photo opens a viewer
        /// with share and delete buttons. A live counter of saved photos and the current page
        /// number sit above and below the pager. It returns parent, not the scroller.
        /// </summary>
        public static GameObject CreateAlbumUi(GameObject parent = null, int layoutType = 0)
        {
            if (parent == null)
            {
                parent = CreateEmpty("PhotoAlbum");
            }
            var cb = new CollectionBuilder(0);
            cb.SetParent(parent);
            cb.SetSize(600, 620);
            cb.SetPadding(30, 30, 0, 0);
            cb.SetUiSpacing(60);
            cb.SetBgImage("2d/image/system/window_album");
            cb.SetScrollerRect(20f, -10f, 560, 600);
            cb.InfinityScroll(true);
            cb.SetArrowPosition(-20, 0);
            // snf and infos are captured by the delete handlers and kept in step with them; the
            // counter below reads infos.Count.
            SequentiallyNumberedFile snf = FileUtil.CreateAlbumPhotoFileManager();
            var infos = snf.GetFileInfos().ToList();
            ScrollController scrollController = null;
            List<GridListBuilder> listBuilder = new List<GridListBuilder>();

            // One page per 6 photos, rounded up: 13 photos give ceil(13 / 6) = 3 pages holding 6,
            // 6 and 1.
            for (int i = 0; i < Mathf.CeilToInt(infos.Count / 6f); i++)
            {
                listBuilder.Add(new GridListBuilder(2));
                listBuilder[i].SetSize(500, 600);
                listBuilder[i].SetPadding(10, 10, 15, 15);
                listBuilder[i].SetUiSpacing(20, 22.5f);
                listBuilder[i].DisableBg(true);
                listBuilder[i].JustFitSize(6);
                // Both bounds are needed: j < 6 limits a page, and i*6 + j < Count stops the last
                // page early.
                for (int j = 0; i * 6 + j < infos.Count && j < 6; j++)
                {
                    var info = infos[i * 6 + j];
                    var photoTex = AppPath.GetPhotoPath(info.Name, true);

                    ButtonBuilder builder = new ButtonBuilder();
                    builder.SetImage("2d/image/system/photo_window_00");
                    builder.SetAction(() =>
                    {
                        var pb = new PanelBuilder();
                        pb.ShowCloseButton(true);
                        pb.WillDestroyOnClick(true);
                        var panel = pb.Show();

                        var imgBuilder = new ImageBuilder("2d/image/system/photo_window_00");
                        imgBuilder.SetSize(450, 350);
                        imgBuilder.SetPosition(0f, 150f);
                        imgBuilder.SetParent(panel);
                        // The frame is kept as a Transform so the delete flow can move it out of
                        // the panel.
                        var frame = imgBuilder.Show<Transform>();

                        var iBuilder = new RawImageBuilder(photoTex, false);
                        iBuilder.SetSizeByTexture(400f, 300f);
                        iBuilder.SetParent(frame);
                        iBuilder.Show();

                        {
                            var bb = new ButtonBuilder();
                            bb.SetImage("2d/image/system/icon_shere");
                            bb.SetParent(panel);
                            bb.SetPosition(-75f, -100f);
                            bb.SetSizeBySprite();
                            bb.SetAction(() => 
                            {
                                Util.ShareAlbumPhoto(photoTex);
                            });
                            bb.Show();
                        }

                        {
                            var bb = new ButtonBuilder();
                            bb.SetImage("2d/image/system/icon_delete");
                            bb.SetParent(panel);
                            bb.SetPosition(75f, -100f);
                            bb.SetSizeBySprite();
                            bb.SetAction(() => 
                            {
                                var builder2 = new DialogBuilder(DialogType.YesNo, true);
                                builder2.SetText("この写真を削除しますか？");
                                builder2.SetPosition(0f, -150f);
                                // Runs however the confirm dialog closes, yes or no, so the
                                // detached frame is always cleaned up.
                                builder2.SetOnDestroy(() => {
                                    Object.Destroy(frame.gameObject);
                                });
                                builder2.SetButtonListener(0, () => {

                                    var d = new DialogBuilder(DialogType.Ok, true);
                                    d.SetText("削除しました");
                                    d.Show();

                                    //スクロールリストから削除＆Shift
                                    var listIndex = infos.IndexOf(info);
                                    // listIndex is taken before info leaves infos, so it is the
                                    // photo's overall position. For example, 7 means page 7/6 = 1,
                                    // slot 7%6 = 1.
                                    snf.Delete(photoTex);
                                    infos.Remove(info);

                                    // After removing that slot, each later page gives its first
                                    // item to the end of the page before it, keeping pages full.
                                    // With 13 photos and index 7 deleted, page 1 regains 6 items
                                    // and page 2 is left empty.
                                    listBuilder[listIndex / 6].RemoveBuilder(listIndex % 6);

                                    for (int settingIndex = listIndex / 6; settingIndex < listBuilder.Count -1 ; settingIndex++)
                                    {
                                        listBuilder[settingIndex].AppendBuilder( listBuilder[settingIndex + 1].GetBuilder(0));
                                        listBuilder[settingIndex + 1].RemoveBuilder(0);
                                    }

                                    // An emptied last page is removed from both the scroller and
                                    // the page list, so page count and scroll range shrink
                                    // together.
                                    if (listBuilder[listBuilder.Count-1].GetBuilderCount() == 0)
                                    {
                                        cb.RemoveBuilder(listBuilder.Count - 1);
                                        listBuilder.RemoveAt(listBuilder.Count - 1);
                                    }
                                });
                                builder2.Show();

                                // The frame is moved to the main canvas before the viewer panel is
                                // destroyed, so the photo stays visible behind the confirm dialog.
                                frame.SetParent(Util.GetMainCanvas(true).transform);
                                Object.Destroy(panel);
                            });
                            bb.Show();
                        }
                    });
                    var ib = new RawImageBuilder(photoTex, true);
                    ib.SetSizeByTexture(200, 150);
                    builder.SetChild(ib);
                    listBuilder[i].AppendBuilder(builder);
                }
                cb.AppendBuilder(listBuilder[i]);
            }
            var go = cb.Show();
            // The ScrollController comes from the built scroller; the page number below depends on
            // it.
            scrollController = go.GetComponentInChildren<ScrollController>();
            
            {
                // The spaces in the label leave room for the image-digit count drawn over it at x
                // -35. Both use y = 35 + 295 = 330, and the page row mirrors this at -330.
                var txtBuilder = new TextBuilder("保存数       枚");
                txtBuilder.SetParent(go);
                if (layoutType == 1) txtBuilder.SetColor(Color.white);
                txtBuilder.SetOrigin(TextAnchor.MiddleRight);
                txtBuilder.ResizeForPreffedSize();
                txtBuilder.SetPosition(0, 35 + 295);
                txtBuilder.SetFontSize(35);
                txtBuilder.Show();
            }

            {
                int total = infos.Count;

                var builder = new NumberImageBuilder(3, total);
                builder.SetParent(go);
                // layoutType 1 switches the digits to the _b image set and the text to white.
                if (layoutType == 1) builder.SetNumberImage("2d/image/system/0123456789_b");
                builder.SetOrigin(TextAnchor.MiddleRight);
                builder.SetPosition(-35f, 35f + 295);
                builder.SetSize(130f/2, 70f/2);

                var go2 = builder.Show();
                var nc = go2.GetComponent<NumberImageController>();
                // Polls infos.Count every frame, so the counter follows deletions without any
                // explicit update call.
                go2.ObserveEveryValueChanged(__ => infos.Count).Subscribe(count => 
                {
                    nc.Number = count;
                }).AddTo(nc);
            }
            
            {
                var builder = new ImageBuilder("2d/image/system/page");
                builder.SetParent(go);
                builder.SetSizeBySprite();
                builder.SetOrigin(TextAnchor.MiddleRight);
                builder.SetPosition(0f, -35f - 295);
                builder.Show();
            }
            
            {
                // The page number updates only when the page index differs from the last value
                // shown and the content has come to rest at local position zero, which skips
                // frames where the scroller is still moving.
                var builder = new NumberImageBuilder(2, scrollController.page);
                builder.SetParent(go);
                if (layoutType == 1) builder.SetNumberImage("2d/image/system/0123456789_b");
                builder.SetOrigin(TextAnchor.MiddleRight);
                builder.SetSize(130f/2, 36f);
                builder.SetPosition(-105f, -35f - 295f);

                int page = scrollController.page;
                var go3 = builder.Show();
                var nc = go3.GetComponent<NumberImageController>();
                scrollController.UpdateAsObservable()
                .Where(_ => page != scrollController.page && scrollController.content.localPosition == Vector3.zero)
                .Subscribe(_ =>
                {
                    page = scrollController.page;
                    nc.Number = scrollController.page;
                }).AddTo(nc);
            }
            return parent;
        }

        
        #endregion

        /// <summary>
        /// Builds an infinitely scrolling carousel with one 500x650 card per character, starting at
        /// startId and stepping with Util.Incr bounded by the last index. Owned characters are
        /// drawn in white with their ability text. Others are grey and show their unlock condition.
        /// A "所持数 owned / total" line counts how many are owned.
        /// </summary>
        public static GameObject CreateSelectCharList(int startId, Transform parent = null)
        {
            int counter = 0;
            var id = startId;
            var b = new CollectionBuilder(0);
            b.SetSize(550, 650);
            b.DisableBg(true);
            b.SetParent(parent);
            b.SetUiSpacing(75);
            b.SetPadding(25, 25, 0, 0);
            b.InfinityScroll(true);

            for (int i = 0; i < OdsData.GetCharCount(); i++)
            {
                // c is a fresh copy for this card, while id keeps advancing for the next one.
                int c = id;
                var cd = OdsData.GetChar(c);
                var worldId = Event.CharIdToWorldId(c);

                var col = Color.gray;
                var text = cd.Condition;
                if (SaveManager.Instance.Data.IsHaveItem(Event.CharIdToItemId(c), 1))
                {
                    col = Color.white;

                    text = cd.Ability;
                    counter++;
                }

                var iBuilder = new ImageBuilder((GameObject)null);
                iBuilder.SetName(string.Format("Char_{0}", c));
                iBuilder.SetSize(500, 650);
                // The card's own image is fully transparent and only serves as a sized container
                // for the face, name and text.
                iBuilder.SetAlpha(0f);

                {
                    var iBg = new ImageBuilder(AppPath.GetCharFacePath(c));
                    iBg.SetSizeBySprite();
                    iBg.SetScale(2f, 2f);
                    iBg.SetColor(col);
                    iBuilder.SetChild(iBg);

                    var iBg3 = new ImageBuilder(AppPath.GetCharNamePath(c));
                    iBg3.SetOrigin(TextAnchor.LowerCenter);
                    iBg3.SetColor(col);
                    iBg3.SetPosition(0f, 70f);
                    iBg3.SetSizeBySprite();
                    iBg3.SetScale(0.7f, 0.7f);
                    iBuilder.SetChild(iBg3);
                }

                {
                    var iText = new TextBuilder(text);
                    iText.SetOrigin(TextAnchor.LowerCenter);
                    iText.SetAlinment(TextAnchor.MiddleCenter);
                    iText.SetFontSize(25);
                    iText.SetSize(500, 50);
                    iText.SetColor(new Color32(255,255,255,255));
                    iText.SetOutline(new Color32(128, 0, 0, 192), 2);
                    iBuilder.SetChild(iText);
                }

                b.AppendBuilder(iBuilder);
                // Util.Incr is given count - 1 as its bound; the list starts at startId and runs
                // through GetCharCount() ids in that order.
                id = Util.Incr(id, OdsData.GetCharCount() - 1);
            }
            var go = b.Show();

            {
                // A 800x50 pink bar along the bottom, moved to first sibling so it draws behind
                // the cards.
                var builder = new ImageBuilder((GameObject)null);
                builder.SetParent(go);
                builder.SetOrigin(TextAnchor.LowerCenter);
                builder.SetColor(new Color32(0xfc,0x97,0xc4,0xff));
                builder.SetSize(800, 50);
                var tgo = builder.Show();
                tgo.transform.SetAsFirstSibling();
            }

            {
                var b2 = new TextBuilder(string.Format("所持数 {0} / {1}", counter, OdsData.GetCharCount()));
                b2.ResizeForPreffedSize();
                b2.SetFontSize(40);
                // The count line goes under parent when one is given, otherwise under the carousel
                // itself.
                b2.SetParent(parent ?? go.transform);
                b2.SetPosition(0,225+100);
                b2.Show();
            }
            return go;
        }

        /// <summary>
        /// Places a non-raycast finger icon, pivoted at its top centre and rotated by rot degrees.
        /// Every 1.2 seconds while active it slides 20 units in the direction rot + 90 over 0.3
        /// seconds, then back over 0.3 seconds. With rot 0 that direction is 90 degrees, straight
        /// up. The loop ends when the icon is destroyed.
        /// </summary>
        public static GameObject ShowFinger(Vector2 pos, Vector2 anchor, float rot, Transform parent = null)
        {
            var ib = new ImageBuilder("2d/image/system/icon_finger");
            ib.SetName("finger");
            ib.SetParent(parent);
            ib.SetPosition(pos);
            ib.SetRotation(0f, 0f, rot);
            ib.SetSizeBySprite();
            ib.SetAnchor(anchor);
            ib.NonRaycastTarget(true);
            ib.SetPivot(0.5f, 1f);
            var go = ib.Show();
            rot += 90f;
            rot = Util.Radian(rot);
            // start is read after Show, so it is the final local position set by the builder's
            // anchor and offset.
            Vector2 start = go.transform.localPosition;
            var move = start + new Vector2(Mathf.Cos(rot), Mathf.Sin(rot)) * 20f;

            Observable.Interval(System.TimeSpan.FromSeconds(1.2f)).TakeUntilDestroy(go).Where(_ => go.activeSelf).Subscribe(_ => 
            {
                LeanTween.moveLocal(go, move, 0.3f).setOnComplete( () => 
                {
                    LeanTween.moveLocal(go, start, 0.3f);
                });
            });

            return go;
        }

        /// <summary>
        /// Uses a centre anchor of (0.5, 0.5).
        /// </summary>
        public static GameObject ShowFinger(Vector2 pos, float rot, Transform parent = null)
        {
            return ShowFinger(pos, new Vector2(0.5f, 0.5f), rot, parent);
        }

        /// <summary>
        /// Uses no rotation, so the finger bobs straight up.
        /// </summary>
        public static GameObject ShowFinger(Vector2 pos, Vector2 anchor, Transform parent = null)
        {
            return ShowFinger(pos, anchor, 0f, parent);
        }

        /// <summary>
        /// Centre anchor and no rotation.
        /// </summary>
        public static GameObject ShowFinger(Vector2 pos, Transform parent = null)
        {
            return ShowFinger(pos, new Vector2(0.5f,0.5f), 0f, parent);
        }

        /// <summary>
        /// Writes into the first Text under the button. A button without text is left unchanged.
        /// </summary>
        public static void SetButtonText(UnityEngine.UI.Button button, string text)
        {
            var le = button.GetComponentInChildren<UnityEngine.UI.Text>();
            if (le == null) return;
            le.text = text;
        }

        /// <summary>
        /// A negative width or height keeps the current value for that axis, so SetUiSize(go, 200)
        /// changes only the width. A non-RectTransform object is ignored.
        /// </summary>
        public static void SetUiSize(GameObject go, float width=-1f, float height=-1f)
        {
            var rt = go.transform as RectTransform;
            if (rt == null) return;

            if (width<0) width = rt.sizeDelta.x;
            if (height < 0) height = rt.sizeDelta.y;
			rt.sizeDelta = new Vector2(width, height);
        }

		/// <summary>
		/// Component form of the same rule: negative means keep the current value.
		/// </summary>
		public static void SetUiSize(Component c, float width = -1f, float height = -1f)
		{
			var rt = c.transform as RectTransform;
			if (rt == null) return;

			if (width < 0) width = rt.sizeDelta.x;
			if (height < 0) height = rt.sizeDelta.y;
			rt.sizeDelta = new Vector2(width, height);
		}

		/// <summary>
		/// Sets localPosition, not anchoredPosition, so the result ignores anchors. A
		/// non-RectTransform is ignored.
		/// </summary>
		public static void SetUiLocalPosition(Component c, float x, float y)
		{
			var rt = c.transform as RectTransform;
			if (rt == null) return;
			rt.localPosition = new Vector2(x, y);
		}

		/// <summary>
		/// Keeps the current y and changes only x.
		/// </summary>
		public static void SetUiLocalPositionX(Component c, float x)
		{
			var rt = c.transform as RectTransform;
			if (rt == null) return;
			SetUiLocalPosition(c, x, rt.localPosition.y);
		}

		/// <summary>
		/// Keeps the current x and changes only y.
		/// </summary>
		public static void SetUiLocalPositionY(Component c, float y)
		{
			var rt = c.transform as RectTransform;
			if (rt == null) return;
			SetUiLocalPosition(c, rt.localPosition.x, y);
		}

		/// <summary>
		/// Copies sizeDelta only. If either side is not a RectTransform, nothing is copied.
		/// </summary>
		public static void SetUiSize(GameObject to, GameObject from)
        {
            var toRt = to.transform as RectTransform;
            var fromRt = from.transform as RectTransform;
            if (toRt == null || fromRt == null) return;
            toRt.sizeDelta = fromRt.sizeDelta;
        }

        /// <summary>
        /// Returns sizeDelta.x, or -1 when go has no RectTransform. With stretched anchors
        /// sizeDelta is an offset from the parent, not the drawn width.
        /// </summary>
        public static float GetUiWidth(GameObject go)
        {
            var rt = go.transform as RectTransform;
            if (rt == null) return -1f;
            return rt.sizeDelta.x;
        }

        /// <summary>
        /// Returns sizeDelta.y, or -1 without a RectTransform. Callers that subtract from it, as in
        /// GetUiHeight(bg) - 10, then get a negative size.
        /// </summary>
        public static float GetUiHeight(GameObject go)
        {
            var rt = go.transform as RectTransform;
            if (rt == null) return -1f;
            return rt.sizeDelta.y;
        }

        /// <summary>
        /// Debug picker over item ids of the given type. The exit buttons report index -1, which
        /// this wrapper filters out. Choosing an item passes its list index and id to onSelect and
        /// closes the list.
        /// </summary>
        public static void OpenItemList(UnityEngine.Events.UnityAction<int, int> onSelect, int type = -1)
        {
            OpenDebugNumberList(OdsData.GetItemIds(type), (int i, int v) => 
            {
                if (i < 0) return false;
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                var item = OdsData.GetItem(v);
                return string.Format("{0} - {1}", v, item.Name);
            }, 2);
        }

        /// <summary>
        /// Picker over all sticker ids, labelled with the item name. The wrapper returns true
        /// without checking the index, so onSelect is called even for the exit buttons' (-1, -1).
        /// </summary>
        public static void OpenStickerList(UnityEngine.Events.UnityAction<int, int> onSelect, int type = -1)
        {
            OpenDebugNumberList(OdsData.GetAllStickerIds(), (int i, int v) =>
            {
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                var item = OdsData.GetItem(v);
                return string.Format("{0} - {1}", v, item.Name);
            }, 2);
        }

        /// <summary>
        /// Character picker labelled "id - name". Exit is filtered and a selection closes the list.
        /// </summary>
        public static void OpenCharacterList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            OpenDebugNumberList(OdsData.GetCharIds(), (int i, int v) =>
            {
                if (i < 0) return false;
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                var item = OdsData.GetChar(v);
                return string.Format("{0} - {1}", item.Id, item.Name);
            },2);
        }

        /// <summary>
        /// Object picker in the same form as the character picker.
        /// </summary>
        public static void OpenObjectList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            OpenDebugNumberList(OdsData.GetObjectIds(), (int i, int v) =>
            {
                if (i < 0) return false;
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                var item = OdsData.GetObject(v);
                return string.Format("{0} - {1}", item.Id, item.Name);
            },2);
        }

        /// <summary>
        /// Terrain picker in the same form.
        /// </summary>
        public static void OpenTerrainList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            OpenDebugNumberList(OdsData.GetTerrainIds(), (int i, int v) =>
            {
                if (i < 0) return false;
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                var item = OdsData.GetTerrain(v);
                return string.Format("{0} - {1}", item.Id, item.Name);
            },2);
        }

        /// <summary>
        /// Stage picker in the same form.
        /// </summary>
        public static void OpenStageList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            OpenDebugNumberList(OdsData.GetStageIds(), (int i, int v) =>
            {
                if (i < 0) return false;
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                var item = OdsData.GetStage(v);
                return string.Format("{0} - {1}", item.Id, item.Name);
            },2);
        }

        /// <summary>
        /// World picker in the same form.
        /// </summary>
        public static void OpenWorldList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            OpenDebugNumberList(OdsData.GetWorldIds(), (int i, int v) =>
            {
                if (i < 0) return false;
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                var item = OdsData.GetWorld(v);
                return string.Format("{0} - {1}", item.Id, item.Name);
            },2);
        }

        /// <summary>
        /// Picker over indexes 0 to ImageId.all.Length - 1, labelled with the matching entry. Index
        /// and value are equal because the range starts at 0.
        /// </summary>
        public static void OpenImageIdList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            OpenDebugNumberList(0, ImageId.all.Length, (int i, int v) =>
            {
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                return string.Format("{0} - {1}", i, ImageId.all[i]);
            },2);
        }

        /// <summary>
        /// Same index picker over MeshId.all.
        /// </summary>
        public static void OpenMeshIdList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            OpenDebugNumberList(0, MeshId.all.Length, (int i, int v) =>
            {
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                return string.Format("{0} - {1}", i, MeshId.all[i]);
            },2);
        }

        /// <summary>
        /// Prefab picker labelled with each path's file name. For an out-of-range index such as the
        /// exit's -1 it returns true without calling onSelect.
        /// </summary>
        public static void OpenPrefabIdList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            var names = PrefabId.all;
            OpenDebugNumberList(0, names.Length, (int i, int v) =>
            {
                if (!Util.IsValidIndex(names, i)) return true;
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                return string.Format("{0} - {1}", i, System.IO.Path.GetFileName(names[i]));
            },2);
        }

        /// <summary>
        /// Keeps only prefab paths containing "/effect/", in their original order.
        /// </summary>
        public static string[] GetEffectPrefabPaths()
        {
            return PrefabId.all.Where(s => s.Contains("/effect/")).ToArray();
        }

        /// <summary>
        /// Same as the prefab picker, but over the effect subset. The index refers to
        /// GetEffectPrefabPaths, not to PrefabId.all.
        /// </summary>
        public static void OpenEffectPrefabIdList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            var names = GetEffectPrefabPaths();
            OpenDebugNumberList(0, names.Length, (int i, int v) =>
            {
                if (!Util.IsValidIndex(names, i)) return true;
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                return string.Format("{0} - {1}", i, System.IO.Path.GetFileName(names[i]));
            },2);
        }

        /// <summary>
        /// Offers indexes 0 to count - 1 as values, and the label looks each one up with GetChar as
        /// if it were an id.
        /// </summary>
        public static void OpenCharIdList(UnityEngine.Events.UnityAction<int, int> onSelect)
        {
            var ids = OdsData.GetCharIds();
            OpenDebugNumberList(0, ids.Length, (int i, int v) =>
            {
                onSelect(i, v);
                return true;
            }, (int i, int v) =>
            {
                var item = OdsData.GetChar(v);
                return string.Format("{0} - {1}", v, item.Name);
            },2);
        }

        /// <summary>
        /// Lists BGM names. With returnSelect false the list stays open after each pick, so several
        /// tracks can be tried in turn.
        /// </summary>
        public static void OpenBgmList(UnityEngine.Events.UnityAction<int, string> onSelect, bool returnSelect = true)
        {
            OpenTextList(SoundManager.Instance.IterBgmNames().ToArray(), onSelect,2,returnSelect);
        }

        /// <summary>
        /// Lists SE names with the same stay-open option.
        /// </summary>
        public static void OpenSeList(UnityEngine.Events.UnityAction<int, string> onSelect, bool returnSelect = true)
        {
            OpenTextList(SoundManager.Instance.IterSeNames().ToArray(), onSelect,2,returnSelect);
        }

        /// <summary>
        /// The returned value decides whether a pick closes the list. Exit is filtered here, since
        /// the exit button has already destroyed the panel.
        /// </summary>
        public static void OpenTextList(string[] labels, UnityEngine.Events.UnityAction<int, string> onSelect, int column=2, bool returnSelect = true)
        {
            OpenDebugNumberList(0, labels.Length, (int i, int v) =>
            {
                if (i < 0) return false;
                onSelect(i, labels[i]);
                return returnSelect;
            }, (int i, int v) =>
            {
                return string.Format("{0} - {1}", i, labels[i]);
            },column);
        }

        /// <summary>
        /// Plain number picker shown in 5 columns, labelled with the value only. onSelect receives
        /// the value, not the index.
        /// </summary>
        public static void OpenNumberList(int start, int count, UnityEngine.Events.UnityAction<int> onSelect)
        {
            OpenDebugNumberList(start, count, (int i, int v) =>
            {
                if (i < 0) return false;
                onSelect(v);
                return true;
            }, (int i, int v) =>
            {
                return string.Format("{0}", v);
            },5);
        }

        /// <summary>
        /// Expands to consecutive values: start 10 and count 3 give 10, 11 and 12, with indexes 0,
        /// 1 and 2.
        /// </summary>
        public static void OpenDebugNumberList(int start, int count, System.Func<int, int, bool> onSelect, System.Func<int, int, string> labelMake = null, int column = 2)
        {
            OpenDebugNumberList(Enumerable.Range(start, count).ToArray(), onSelect, labelMake, column);
        }

        /// <summary>
        /// Core list used by all debug pickers. A full first row of exit buttons, one per column,
        /// destroys the panel and reports (-1, -1). Each value then gets a button labelled by
        /// labelMake or "index - value". When onSelect returns true the panel is destroyed, and
        /// when it returns false it stays open.
        /// </summary>
        public static void OpenDebugNumberList(int[] values, System.Func<int, int, bool> onSelect, System.Func<int, int, string> labelMake = null, int column = 2)
        {
            var pb = new PanelBuilder();
            var panel = pb.Show();

            var builder = new GridListBuilder(1);
            builder.SetParent(panel);
            builder.SetColumn(column);
            builder.SetSize(600, 900);
            builder.SetBarSize(70);

            // One exit button per column fills the first row, so the real entries start on a new
            // row.
            for (int i = 0; i < column; i++)
            {
                builder.AppendButton("--- 終了 ---", () => 
                {
                    Object.Destroy(panel);
                    if (onSelect != null) onSelect(-1, -1);
                });
            }

            for (int i = 0; i < values.Length; i++)
            {
                int index = i; //indexはfor内でスコープを変えないといけない
                var value = values[i];
                {
                    string label = null;
                    if (labelMake != null)
                    {
                        label = labelMake(index, value);
                    }
                    else
                    {
                        label = string.Format("{0} - {1}", index, value);
                    }
                    builder.AppendButton(label, (UnityEngine.UI.Button button) =>
                    {
                        // onSelect is called with no null check here, so this overload needs a
                        // non-null callback; only the exit buttons allow for null.
                        if (onSelect(index, value))
                        {
                            Object.Destroy(panel);
                        }
                    });
                }
            }

            builder.Show();
        }

        /// <summary>
        /// Wraps the text box. onClose receives status 0 with the parsed number and null for valid
        /// input, 1 with 0 and the raw text when parsing fails, and -1 with 0 and the text on
        /// cancel.
        /// </summary>
        public static void OpenNumberBox(UnityEngine.Events.UnityAction<int, int, string> onClose)
        {
            OpenTextBox((int status, string s) =>
            {
                if (status == 0)
                {
                    int result;
                    if (Int32.TryParse(s, out result))
                    {
                        onClose(0, result, null);
                    }
                    else
                    {
                        onClose(1, 0, s);
                    }
                }
                else
                {
                    onClose(-1, 0, s);
                }
            });
        }

        /// <summary>
        /// Modal input field with OK and Cancel buttons at (-130, -100) and (130, -100). Both
        /// destroy the panel before calling onClose, with status 0 for OK and -1 for Cancel, and
        /// both pass the field's text.
        /// </summary>
        public static void OpenTextBox(UnityEngine.Events.UnityAction<int, string> onClose)
        {
            var pb = new PanelBuilder();
            var panel = pb.Show();

            var builder = new InputFieldBuilder((string)null);
            builder.SetParent(panel);
            builder.SetSize(350, 150);
            builder.SetPosition(0, 50);
            builder.SetOrigin(TextAnchor.MiddleCenter);
            var inf = builder.Show<UnityEngine.UI.InputField>();

            int x1, y1, x2, y2;
            x1 = -130;
            y1 = -100;
            x2 = -x1;
            y2 = y1;

            {
                ButtonBuilder bb = new ButtonBuilder();
                bb.SetParent(panel);
                bb.SetSize(200, 100);
                bb.SetOrigin(TextAnchor.MiddleCenter);
                bb.SetPosition(x1, y1);
                bb.SetLabel("決定", false);
                bb.SetAction(() =>
                {
                    Object.Destroy(panel);
                    onClose(0, inf.text);
                });
                bb.Show();
            }

            {
                ButtonBuilder bb = new ButtonBuilder();
                bb.SetParent(panel);
                bb.SetSize(200, 100);
                bb.SetOrigin(TextAnchor.MiddleCenter);
                bb.SetPosition(x2, y2);
                bb.SetLabel("キャンセル", false);
                bb.SetAction(() =>
                {
                    Object.Destroy(panel);
                    onClose(-1, inf.text);
                });
                bb.Show();
            }
        }
    }
}
