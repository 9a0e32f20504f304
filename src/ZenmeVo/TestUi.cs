/*
 * Builds a set of uGUI test screens, launched from a grid menu, on top of a two-state stack
 * machine. Start creates the states and Update forwards each frame to StateManager. The top state
 * builds the menu. The gorogoro screen pushes state0, whose per-frame handler drives a gauge with
 * two loop timers. Most screens are built with builder objects: configure, parent under a
 * full-screen panel, then Show. The gauge screens and the gorogoro logic share one
 * FloatReactiveProperty. Each screen subscribes to it so that several sliders and a label mirror
 * every change until their GameObject is destroyed.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace ZenmeVo
{
    // UI作成テスト
    public class TestUi : UnityEngine.MonoBehaviour
    {
        // ステート定義
        StateManager states; // ステートマシン
        /// <summary>
        /// topState and state0 are kept as fields because InitGorogoroGaugeUi pushes state0 by
        /// reference and OnGUI compares states.Current against both to label the active state.
        /// </summary>
        State topState;
        State state0;

        // 各ステートの初期化処理。

        // TOP
        private void InitTop(IState s)
        {
            // Registers the top state's handlers before the menu is built. Enter, Update and Exit
            // for this state are empty, so the menu itself is the only visible effect.
            s.SetHandlers(EnterTop, UpdateTop, ExitTop);

            // Built once from the state's initializer rather than from EnterTop. Re-entering the
            // top state after a Pop therefore does not build a second menu.
            InitTopUi();
        }
        private void EnterTop()
        { // 開始時の処理
        }
        private void UpdateTop()
        { // 毎フレーム実行
        }
        private void ExitTop()
        { // 終了時の処理
        }

        // ステート０
        private void Enter0()
        {
            // Runs on every push of state0, so the running flag and both timers are re-armed each
            // time the gorogoro screen opens.
            InitGorogoro();
        }
        private void Update0()
        {
            // Reached only while state0 is current, through states.Update in the MonoBehaviour
            // Update; the gauge timers do not advance on any other screen.
            UpdateGorogoro();
        }
        private void Exit0()
        {
        }


        // ステートマシンの作成
        public void InitStates()
        {
            // InitTop is passed as a method group and takes the IState to register on. state0
            // below does the same inline with a lambda.
            topState = new State(InitTop);
            state0 = new State((IState s) => {
                s.SetHandlers(Enter0, Update0, Exit0);
            });

            // The manager starts with topState; state0 is only entered later, when the gorogoro
            // menu button calls Push.
            states = new StateManager(topState);
        }


        // Components

        // 全部消すやつ
        private ObjectDestruction releasePool = new ObjectDestruction();

        // ボタン一覧
        private Button[] menuButtons = null;

        // ゴロゴロゲージ
        private bool isGorogoro = false;
        /// <summary>
        /// Bounds shared by every slider SetValue call and by AddGauge and SetGauge, so all gauge
        /// widgets use the 0 to 100 range.
        /// </summary>
        private const float GaugeMin = 0f;
        private const float GaugeMax = 100f;

        /// <summary>
        /// Both timers are created once per component and re-initialized in InitGorogoro, so their
        /// loop settings are reset on each entry into state0.
        /// </summary>
        private Timer gaugeRecoveryTimer = new Timer();
        private Timer gaugeConsumeTimer = new Timer();
        /// <summary>
        /// Single source of gauge value for every gauge screen. Writes from buttons, sliders or
        /// timers notify all live subscriptions.
        /// </summary>
        private FloatReactiveProperty gaugeData = new FloatReactiveProperty();
        // ゴロゴロゲージーend




        // MonoBehaviour
        void Start()
        {
            // Unity runs Start before the first Update, so states exists by the time Update calls
            // states.Update.
            InitStates();
        }
        void Update()
        {
            // Drives whichever state is on top; with state0 current this ends up in UpdateGorogoro
            // once per frame.
            states.Update();
        }

        // 仮表示
        void OnGUI()
        {
            // Debug overlay: the two bare Draw calls come before the label, and the label is
            // picked by comparing states.Current to the stored state references.
            LinearLayoutDrawer ld = LinearLayoutDrawer.Create();

            ld.Draw();
            ld.Draw();

            if (states.Current == topState)
            { ld.DrawStringf("top state"); }
            else if (states.Current == state0)
            { ld.DrawStringf("state0"); }
        }





        // トップ画面の初期化処理
        private void InitTopUi()
        {
            // 表示避けメニューボタンを生成
            GridListBuilder builder = new GridListBuilder(1);
            // Two columns; the buttons appended below fill it row by row in append order, which
            // ClickButton's indexes rely on.
            builder.SetColumn(2);
            builder.SetSize(500, 500);
            builder.SetUiSpacing(0, 5);
            builder.SetBarSize(50);

            // Each handler builds its screen when clicked; nothing here is created until then.
            builder.AppendButton("Red Panel", () => {
                PanelBuilder panel = new PanelBuilder();
                panel.SetColor(new Color(1, 0, 0, 0.5f));
                panel.WillDestroyOnClick(true);
                panel.Show();
            });

            // The panel is made invisible and the child image is attached to the GameObject that
            // Show returns, so the image sits inside the click-to-destroy panel.
            builder.AppendButton("No Image Panel\nand\nChild Image", () => {
                PanelBuilder panel = new PanelBuilder();
                panel.SetInvisible();
                panel.WillDestroyOnClick(true);
                GameObject go = panel.Show();

                // 子画像生成
                ImageBuilder child = new ImageBuilder((GameObject)null);
                child.SetParent(go.transform);
                child.Show();
            });

            builder.AppendButton("Window\nImage", () => {
                InitWindowImageUi();
            });

            builder.AppendButton("Message\nWindow", () => {
                InitMessageWindowUi();
            });

            builder.AppendButton("OK Dialog", () => {
                InitOkDialogUi();
            });
            builder.AppendButton("YesNo Dialog", () => {
                InitYesNoDialogUi();
            });

            builder.AppendButton("Gauge", () => {
                InitGaugeUi();
            });

            builder.AppendButton("ゴロゴロGauge", () => {
                InitGorogoroGaugeUi();
            });

            builder.AppendButton("オプション", () => {
                UIUtil.CreateOptionUi(false);
            });

            builder.AppendButton("ボタン長押し", () => {
                InitButtonUi();
            });

            builder.AppendButton("タイル背景", () => {
                InitTiledBg();
            });

            builder.AppendButton("縦型リスト", () => {
                InitVerticalList();
            });

            builder.AppendButton("横型リスト\nスクロールバー無し", () => {
                InitHorizontalList();
            });

            builder.AppendButton("コレクションテスト", () => {
                InitFitList();
            });

            builder.AppendButton("ヘルプテスト", () => {
                InitHelp();
            });

            builder.AppendButton("スナップテスト", () => {
                InitSnap();
            });

            builder.AppendButton("縦型リスト\n（無限スクロール）", () => {
                InitVerticalInfinityScroll();
            });

            builder.AppendButton("キャラ選択テスト", () => {
                TestCharSelect();
            });

            builder.AppendButton("タブテスト", () => {
                InitTab();
            });

            builder.AppendButton("規約テスト", () => {
                InitKiyaku();
            });

            builder.AppendButton("アナウンステスト", () => {
                InitAnnounce();
            });

            builder.AppendButton("スナップ２", () => {
                InitSnap2();
            });

            // Passed as a method group instead of a lambda; the effect is the same.
            builder.AppendButton("コイン購入表示", CoinShopLayout);

            builder.AppendButton("写真購入リスト", () => {
                InitAlbumPhotoList();
            });

            // Collects every Button under the shown grid, in hierarchy order. ClickMenuButton
            // indexes into this array, so the order of the AppendButton calls above matters.
            menuButtons = builder.Show().GetComponentsInChildren<Button>();
        }



        // 番号指定（負の数はリストに逆順アクセス -1 = buttons[buttons.Length-1]）でボタンをクリックさせる
        private void ClickButton(Button[] buttons, int index)
        {
            // Non-negative indexes are used as given. Negative ones count from the end: with 24
            // buttons, index -1 maps to 24 + -1 = 23, the last one. An index outside either range
            // throws.
            if (0 <= index) {
                buttons[index].onClick.Invoke();
                return;
            }
            // Invoking onClick runs the listeners directly, exactly as if the button had been
            // pressed.
            buttons[buttons.Length + index].onClick.Invoke(); 
        }
        private void ClickMenuButton(int index)
        {
            // Requires InitTopUi to have run first; until then menuButtons is null.
            ClickButton(menuButtons, index);
        }




        // ボタン
        private void InitButtonUi()
        {
            // パネル
            PanelBuilder panelB = new PanelBuilder();
            // Every widget below is parented to this panel, so the back button's Destroy(panel)
            // removes the whole screen and the closures tied to it.
            GameObject panel = panelB.Show();

            // 戻る
            ButtonBuilder builder = new ButtonBuilder();
            builder.SetLabel("戻る", false);
            builder.SetSize(100,100);
            builder.SetPosition(10, -10);
            builder.SetOrigin(TextAnchor.UpperLeft);
            builder.SetAction(() => {
                Destroy(panel);
            });
            builder.SetParent(panel.transform);
            builder.Show();


            // x and y carry over between the blocks. They place the counters at (-50,0), (50,0),
            // (-50,140), (50,140) and (-50,-140), each label 70 units above its button.
            int x;
            int y;
            {
                x = -50;
                y = 0;
                // 文字表示用
                TextBuilder txtB = new TextBuilder();
                txtB.SetAlinment(TextAnchor.MiddleCenter);
                txtB.SetFontSize(32);
                txtB.SetPosition(x, y + 70);
                txtB.SetColor(Color.red);
                txtB.SetParent(panel.transform);
                // Each block keeps its own counter and Text, and its closures capture them. The
                // five counters are independent.
                Text txtComp = txtB.Show().GetComponent<Text>();

                builder = new ButtonBuilder();
                builder.SetLabel("クリックで\n+1", false);
                builder.SetSize(100, 100);
                builder.SetPosition(x, y);

                int counter = 0;
                builder.SetAction(() => {
                    counter++;
                    // Plain click counter: each onClick adds 1 and rewrites the label.
                    txtComp.text = string.Format("{0}", counter);});

                txtComp.text = string.Format("{0}", counter);
            }
            // builder still refers to the click-counter button here, so this empty press action is
            // set on that button before it is shown.
            builder.SetPressAction((c, t)=> { });

            builder.SetParent(panel.transform);
            builder.Show();
            {
                x += 100;
                y = 0;
                // 文字表示用
                TextBuilder txtB = new TextBuilder();
                txtB.SetAlinment(TextAnchor.MiddleCenter);
                txtB.SetFontSize(32);
                txtB.SetPosition(x, y + 70);
                txtB.SetColor(Color.red);
                txtB.SetParent(panel.transform);
                Text txtComp = txtB.Show().GetComponent<Text>();

                builder = new ButtonBuilder();
                builder.SetLabel("押してる間\n+1", false);
                builder.SetSize(100, 100);
                builder.SetPosition(x, y);

                int counter = 0;
                txtComp.text = string.Format("{0}", counter);
                // The count rises inside the press callback, so it keeps climbing for as long as
                // the builder keeps calling it, not once per click.
                builder.SetPressAction((c, t) => {
                    counter++;
                    txtComp.text = string.Format("{0}", counter);
                });
            }
            builder.SetParent(panel.transform);
            builder.Show();

            {
                x = -50;
                y += 140;
                // 文字表示用
                TextBuilder txtB = new TextBuilder();
                txtB.SetAlinment(TextAnchor.MiddleCenter);
                txtB.SetFontSize(32);
                txtB.SetPosition(x, y + 70);
                txtB.SetColor(Color.red);
                txtB.SetParent(panel.transform);
                Text txtComp = txtB.Show().GetComponent<Text>();

                builder = new ButtonBuilder();
                builder.SetLabel("Clickで+1\n長押しで連打", false);
                builder.SetSize(100, 100);
                builder.SetPosition(x, y);

                int counter = 0;
                txtComp.text = string.Format("{0}", counter);
                // Auto-repeat is configured on the builder with 60 and 10. The action below is the
                // same +1 used for a single click.
                builder.SetAutoClickByPress(60, 10);
                builder.SetAction(() => {
                    counter++;
                    txtComp.text = string.Format("{0}", counter);
                });
            }
            builder.SetParent(panel.transform);
            builder.Show();
            {
                x += 100;
                // 文字表示用
                TextBuilder txtB = new TextBuilder();
                txtB.SetAlinment(TextAnchor.MiddleCenter);
                txtB.SetFontSize(32);
                txtB.SetPosition(x, y + 70);
                txtB.SetColor(Color.red);
                txtB.SetParent(panel.transform);
                Text txtComp = txtB.Show().GetComponent<Text>();

                builder = new ButtonBuilder();
                builder.SetLabel("Clickで+1\n長押しで連打\n(2)", false);
                builder.SetSize(100, 100);
                builder.SetPosition(x, y);

                int counter = 0;
                txtComp.text = string.Format("{0}", counter);

                Timer countUpTimer = new Timer();
                // A looping timer counts the repeats for this button by hand instead of using
                // SetAutoClickByPress. It only advances when Update is called in the press
                // callback.
                countUpTimer.InitCountDownLoop(10, () => {
                    counter++;
                });
                builder.SetPressAction((c, t) => {
                    // While the first callback argument is below 60, nothing happens. From 60 on,
                    // each call advances countUpTimer, and counter grows whenever its loop fires.
                    if (c < 60)
                    { return; }
                    countUpTimer.Update();
                    txtComp.text = string.Format("{0}", counter);

                }, (c, t) => {
                    // The second callback adds a single 1 only when the argument is below 60, so
                    // the +1 and the repeating phase never both apply to the same call.
                    if (60 <= c)
                    { return; }
                    counter++;
                    txtComp.text = string.Format("{0}", counter);

                });
            }
            builder.SetParent(panel.transform);
            builder.Show();

            {
                x = -50;
                y = -140;
                // 文字表示用
                TextBuilder txtB = new TextBuilder();
                txtB.SetAlinment(TextAnchor.MiddleCenter);
                txtB.SetFontSize(32);
                txtB.SetPosition(x, y + 70);
                txtB.SetColor(Color.red);
                txtB.SetParent(panel.transform);
                Text txtComp = txtB.Show().GetComponent<Text>();

                builder = new ButtonBuilder();
                builder.SetLabel("長押しで+1", false);
                builder.SetSize(100, 100);
                builder.SetPosition(x, y);
                int counter = 0;
                txtComp.text = string.Format("{0}", counter);

                // OneShotAction wraps the increment. The first callback calls Invoke on every call
                // once the argument reaches 60, and the second callback calls Reset.
                var action = new OneShotAction(() => {
                    counter++;
                });
                builder.SetPressAction((c, t) => {
                    if (c < 60)
                    { return; }
                    action.Invoke();
                    txtComp.text = string.Format("{0}", counter);
                }, (c, t)=>{
                        action.Reset();
                });
            }
            builder.SetParent(panel.transform);
            builder.Show();

        }



        // ウィンドウ画像
        private void InitWindowImageUi()
        {
            PanelBuilder panelB;
            panelB = new PanelBuilder();
            panelB.SetInvisible();
            panelB.WillDestroyOnClick(true);
            // The invisible panel is torn down when clicked, which also removes the image parented
            // to it below.
            GameObject panel = panelB.Show();

            // 画像配置
            ImageBuilder builder;
            builder = new ImageBuilder();
            // The size is set from the sprite, so SetSprite has to come before SetSizeBySprite.
            builder.SetSprite("2d/image/system/message_window");
            builder.SetSizeBySprite();
            builder.SetParent(panel.transform);
            builder.Show();
        }



        // メッセージウィンドウ
        void InitMessageWindowUi()
        {
            PanelBuilder panelB;
            panelB = new PanelBuilder();
            panelB.SetInvisible();
            panelB.WillDestroyOnClick(true);
            GameObject panel = panelB.Show();

            // One WindowBuilder variable is reassigned for each window. All four windows share the
            // same click-to-destroy panel.
            WindowBuilder builder;

            // 装飾無し
            builder = new WindowBuilder();
            builder.SetImage("2d/image/system/window_album");
            builder.SetSize(150, 100);
            builder.SetPosition(0, 0);
            builder.SetText("hello");
            builder.SetParent(panel);
            builder.Show();

            // 待機アイコン
            builder = new WindowBuilder();
            builder.SetImage("2d/image/system/window_info");
            builder.SetSize(200, 200);
            builder.SetOrigin(TextAnchor.UpperLeft);
            builder.SetText("あいう\nえお");
            builder.SetParent(panel);
            // Only this window gets SetIcon(1); the others are shown without an icon call.
            builder.SetIcon(1);
            builder.Show();

            // ヘルプ表示
            builder = new WindowBuilder();
            builder.SetImage("2d/image/system/window_help");
            builder.SetSize(200, 400);
            builder.SetOrigin(TextAnchor.LowerRight);
            builder.SetText("1,2,3,4,5\n\n6\n7");
            builder.SetParent(panel);
            builder.Show();

            // フレーム画像表示
            builder = new WindowBuilder();
            builder.SetImage("2d/image/system/window_photo");
            builder.SetSize(300, 100);
            builder.SetOrigin(TextAnchor.LowerLeft);
            builder.SetParent(panel);
            // No SetText here, so this window shows only its frame image.
            builder.Show();
        }



        // OKダイアログテスト
        private void InitOkDialogUi()
        {
            // releasePool keeps at most the dialog this test creates. Destroying it first means
            // that clicking the menu button again replaces the old dialog instead of stacking a
            // new one.
            releasePool.Destroy();

            DialogBuilder builder = new DialogBuilder();
            builder.SetText("メッセージテスト1\nメッセージテスト2\nメッセージテスト3");
            builder.SetDialogType(DialogType.Ok);
            builder.SetBg(Color.clear, true);
            // Listener index 0 is the only button of an Ok dialog. Pressing it destroys everything
            // in releasePool, including this dialog.
            builder.SetButtonListener(0, () =>
            {
                releasePool.Destroy();
            });
            // The GameObject from Show is registered so that both the listener and the next call
            // to a dialog test can remove it.
            releasePool.Add(builder.Show());
        }
        // YesNoダイアログテスト
        private void InitYesNoDialogUi()
        {
            releasePool.Destroy();

            // ダイアログ
            DialogBuilder builder = new DialogBuilder();
            builder.SetText("メッセージテスト1\nメッセージテスト2\nメッセージテスト3");
            builder.SetPosition(0, -100);
            builder.SetDialogType(DialogType.YesNo);
            builder.SetBg(PanelBuilder.DefaultColor, true);
            // Both YesNo buttons, indexes 1 and 0, do the same thing: clear releasePool and so
            // close the dialog.
            builder.SetButtonListener(1, () =>
            {
                releasePool.Destroy();
            });
            builder.SetButtonListener(0, () => {
                releasePool.Destroy();

            });
            releasePool.Add(builder.Show());
        }


        // ゲージ（スライダー）
        private void InitGaugeUi()
        {
            // パネル
            PanelBuilder panelB = new PanelBuilder();
            panelB.WillDestroyOnClick(true);
            GameObject panel = panelB.Show();


            // ボタン
            ButtonBuilder builder;
            builder = new ButtonBuilder();
            builder.SetPosition(50, 0);
            builder.SetSize(100, 100);
            builder.SetLabel("+1", false);
            // Both buttons auto-repeat while held and call AddGauge with ±1. The result goes
            // through Util.Inc with the gauge bounds, not through Clip.
            builder.SetAutoClickByPress(20, 3);
            builder.SetAction(() => {
                AddGauge(1);
            });
            builder.SetParent(panel.transform);
            builder.Show();

            // ボタン
            builder = new ButtonBuilder();
            builder.SetPosition(-50, 0);
            builder.SetSize(100, 100);
            builder.SetLabel("-1", false);
            builder.SetAutoClickByPress(20, 3);
            builder.SetAction(() => {
                AddGauge(-1);
            });
            builder.SetParent(panel.transform);
            builder.Show();


            // Sliders are stacked downward from y = 400: 400, 350, 300, 250, and then 180 for the
            // volume slider after the larger 70 step.
            int y = 400;

            // スライダー
            SliderBuilder sliderB = UIUtil.CreateGoalGaugeBuilder(panel);
            sliderB.SetPosition(0, y);
            // Each slider starts at the current shared value. Moving any of them calls SetGauge,
            // which runs the value through Util.Clip with the bounds and writes gaugeData.
            sliderB.SetValue(gaugeData.Value, GaugeMin, GaugeMax);
            sliderB.SetAction((x) =>
            {
                SetGauge(x);
            });
            var slider1 = sliderB.Show().GetComponentInChildren<Slider>();

            y -= 50;

            // スライダー
            sliderB = UIUtil.CreateVolumeGaugeBuilder(panel);
            sliderB.SetPosition(0, y);
            sliderB.SetValue(gaugeData.Value, GaugeMin, GaugeMax);
            sliderB.SetAction((x) =>
            {
                SetGauge(x);
            });
            var slider2 = sliderB.Show().GetComponentInChildren<Slider>();

            y -= 50;

            // スライダー
            sliderB = UIUtil.CreateGorogoroGaugeBuilder(panel);
            sliderB.SetPosition(0, y);
            sliderB.SetValue(gaugeData.Value, GaugeMin, GaugeMax);
            sliderB.SetAction((x) =>
            {
                SetGauge(x);
            });
            var slider3 = sliderB.Show().GetComponentInChildren<Slider>();

            y -= 50;

            // スライダー
            sliderB = UIUtil.CreateLoadingGaugeBuilder(panel);
            sliderB.SetPosition(0, y);
            sliderB.SetValue(gaugeData.Value, GaugeMin, GaugeMax);
            sliderB.SetAction((x) =>
            {
                SetGauge(x);
            });
            var slider4 = sliderB.Show().GetComponentInChildren<Slider>();

            y = y - 70; 

            // スライダー
            sliderB = UIUtil.CreateVolumeSliderBuilder(panel);
            sliderB.SetPosition(0, y);
            sliderB.SetValue(gaugeData.Value, GaugeMin, GaugeMax);
            sliderB.SetAction((x) =>
            {
                SetGauge(x);
            });
            var slider5 = sliderB.Show().GetComponentInChildren<Slider>();

            // 文字表示用
            TextBuilder txtB = new TextBuilder();
            txtB.SetAlinment(TextAnchor.MiddleLeft);
            txtB.SetFontSize(32);
            // GaugeMax is reused as the label's y position, 100.
            txtB.SetPosition(0, GaugeMax);
            txtB.SetColor(Color.red);
            txtB.SetParent(panel.transform);
            var txt = txtB.Show().GetComponent<Text>();


            // Pushes every new value into all five sliders and the label. The writes from a
            // slider's own SetAction come back here too, which keeps the other four in step.
            gaugeData
            .Subscribe(x =>
            {
                slider1.value = x;
                slider2.value = x;
                slider3.value = x;
                slider4.value = x;
                slider5.value = x;
                txt.text = string.Format("value:{0}", x);

            })
            .AddTo(slider1.gameObject);

        }



        // ゴロゴロゲージ
        private void InitGorogoroGaugeUi()
        {
            // 新たなステートにトランジション
            states.Push(state0);

            // パネル
            PanelBuilder panelB = new PanelBuilder();
            // This panel is not click-to-destroy, so the back button is the way out. That button
            // also pops state0.
            GameObject panel = panelB.Show();

            // ゴロゴロスタート
            ButtonBuilder builder;
            builder = new ButtonBuilder();
            builder.SetPosition(120, 0);
            builder.SetSize(100, 100);
            builder.SetLabel("ゴロゴロ開始", false);
            builder.SetAction(() => {
                StartGorogoro();
            });
            builder.SetParent(panel.transform);
            builder.Show();

            // ゲージクリア
            builder = new ButtonBuilder();
            builder.SetPosition(0, 0);
            builder.SetSize(100, 100);
            builder.SetLabel("ゲージクリア", false);
            builder.SetAction(() => {
                // GaugeMin - 100 is -100. SetGauge passes it through Util.Clip with 0 and 100
                // before storing it.
                SetGauge(GaugeMin - 100);
            });
            builder.SetParent(panel.transform);
            builder.Show();

            // ゲージMAX
            builder = new ButtonBuilder();
            builder.SetPosition(0, -120);
            builder.SetSize(100, 100);
            builder.SetLabel("ゲージMAX", false);
            builder.SetAction(() => {
                // GaugeMax * 20 is 2000. It goes through the same Util.Clip path, so the gauge is
                // set from far above the range.
                SetGauge(GaugeMax * 20);
            });
            builder.SetParent(panel.transform);
            builder.Show();


            // 戻る
            builder = new ButtonBuilder();
            builder.SetPosition(-120, 0);
            builder.SetSize(100, 100);
            builder.SetLabel("戻る", false);
            builder.SetAction(() => {
                // The panel is destroyed before Pop. Its subscription is tied to the slider inside
                // it, so the slider stops receiving values once the screen is gone.
                Destroy(panel);
                states.Pop();
            });
            builder.SetParent(panel.transform);
            builder.Show();

            // スライダー
            SliderBuilder sliderB = new SliderBuilder(null);
            // Built from scratch with SliderBuilder(null) instead of a UIUtil preset, then given
            // red background and green fill.
            sliderB.SetValue(gaugeData.Value, GaugeMin, GaugeMax);
            sliderB.SetPosition(0, 300);
            sliderB.SetBg(Color.red);
            sliderB.SetFill(Color.green);
            sliderB.SetAction((x) =>
            {
                SetGauge(x);
            });
            sliderB.SetParent(panel.transform);
            var slider = sliderB.Show().GetComponentInChildren<Slider>();

            // 文字表示用
            TextBuilder txtB = new TextBuilder();
            txtB.SetAlinment(TextAnchor.MiddleLeft);
            txtB.SetFontSize(32);
            txtB.SetPosition(0, GaugeMax);
            txtB.SetColor(Color.red);
            txtB.SetParent(panel.transform);
            var txt = txtB.Show().GetComponent<Text>();


            // Same mirroring as in InitGaugeUi: one slider and one label follow gaugeData until
            // the slider's GameObject is destroyed.
            gaugeData
            .Subscribe(x =>
            {
                slider.value = x;

                txt.text = string.Format("value:{0}", x);

            })
            .AddTo(slider.gameObject);

        }
        // ゴロゴロを開始する。
        // ゴロゴロが可能な状態のときにゴロゴロすることができる。
        // ゴロゴロ可能、ゴロゴロ開始のどちらも成功したらtrueが返る。失敗した場合はfalseが返る。
        private bool StartGorogoro()
        {
            // Starts only when the gauge is at or above GaugeMax. At 99.5 this returns false and
            // isGorogoro stays unchanged.
            if (!CanStartGorogoro()) 
            {
                return false;
            }
            isGorogoro = true;
            return true;
        }
        // ゴロゴロを開始できるか
        private bool CanStartGorogoro()
        {
            // Compares with <= against 100, so only a full gauge allows a start.
            return GaugeMax <= gaugeData.Value;
        }

        // ゴロゴロ状態開始時の処理
        private void InitGorogoro()
        {
            // Every push of state0 begins in the not-rolling phase, whatever the previous visit
            // left behind.
            isGorogoro = false;

            // ゴロゴロ回復タイマー
            gaugeRecoveryTimer.InitCountDownLoop(4, () => 
            {
                // Recovery step of +0.5 per loop fire, applied only while not rolling.
                AddGauge(0.5f);
            });

            // ゴロゴロ消費タイマー
            gaugeConsumeTimer.InitCountDownLoop(4, () => 
            {
                // Consumption step of -1.5 per loop fire, applied only while rolling. A full drain
                // from 100 takes at least 67 fires, since 66 × 1.5 = 99.
                AddGauge(-1.5f);
            });

        }
        // ゴロゴロ状態毎フレーム実行ゴロゴロイベント処理
        private void UpdateGorogoro()
        {
            // ゴロゴロ状態のとき
            if (isGorogoro)
            {
                // ゴロゴロ消費タイマー
                gaugeConsumeTimer.Update();

                // 値が0以下になったらゴロ終了
                if (gaugeData.Value <= 0)
                {
                    // The check runs after the timer step in the same frame. If the gauge reaches
                    // 0 or below here, rolling stops and recovery resumes from the next frame.
                    isGorogoro = false;
                }
            }

            // ゴロゴロしてないとき
            else
            {
                // ゴロゴロ回復タイマー
                gaugeRecoveryTimer.Update();
            }
        }

        // ゲージを加減する。値が範囲を超える場合は時計回りで調整される。
        private void AddGauge(float addend)
        {
            // The result depends on Util.Inc with the bounds and the addend. The timers and the ±1
            // buttons use this path, while the sliders and the clear/max buttons use SetGauge.
            gaugeData.Value = Util.Inc(gaugeData.Value, GaugeMin, GaugeMax, addend);
        }
        // ゲージをセットする。値が範囲を超える場合は最大最小どちらかの値となる。
        private void SetGauge(float value)
        {
            // Used wherever an absolute value is written, from sliders or the clear/max buttons,
            // as opposed to the relative steps in AddGauge.
            gaugeData.Value = Util.Clip(value, GaugeMin, GaugeMax);
        }

        // タイル状のシームレス背景
        private void InitTiledBg()
        {
            PanelBuilder panelB = new PanelBuilder();
            GameObject panel = panelB.Show();

            ImageBuilder imgB = new ImageBuilder((GameObject)null);
            // The image is sized 1705 by 1280 and set to Tiled. Offsetting its anchoredPosition by
            // less than one tile then looks like an endless scroll.
            imgB.SetSize(1705, 1280);
            imgB.SetPosition(0, 0);
            imgB.SetSprite("2d/image/system/home_bg");
            imgB.SetParent(panel.transform);
            imgB.SetImageType(Image.Type.Tiled);
            Image image = imgB.Show().GetComponent<Image>();
            // The tile size is read from the sprite rect. It is reassigned when the picker swaps
            // the sprite, because the per-frame wrap below uses these captured variables.
            float tileW = image.sprite.rect.width;
            float tileH = image.sprite.rect.height;

            RectTransform rt = (RectTransform)image.transform;


            // 戻る
            ButtonBuilder builder = new ButtonBuilder();
            builder.SetLabel("戻る", false);
            builder.SetSize(100, 100);
            builder.SetPosition(10, -10);
            builder.SetOrigin(TextAnchor.UpperLeft);
            builder.SetAction(() => {
                Destroy(panel);
            });
            builder.SetParent(panel.transform);
            builder.Show();

            // 文字表示用
            TextBuilder txtB = new TextBuilder();
            txtB.SetAlinment(TextAnchor.MiddleLeft);
            txtB.SetFontSize(32);
            txtB.SetPosition(0 - 100, 100);
            txtB.SetColor(Color.green);
            txtB.SetParent(panel.transform);
            Text text = txtB.Show().GetComponent<Text>();


            // Stop
            builder = new ButtonBuilder();
            builder.SetLabel("Stop");
            builder.SetSize(100, 100);
            builder.SetPosition(0, 0);
            builder.SetParent(panel.transform);
            // This Stop button's toggle is added straight to Button.onClick instead of through
            // SetAction. The listener flips isMoving and updates the label text to match.
            var btn = builder.Show().GetComponent<Button>();
            var label = btn.GetComponentInChildren<Text>();
            bool isMoving = true;
            btn.onClick.AddListener(() => {
                isMoving = !isMoving;
                if (isMoving)
                {
                    label.text = "Stop";
                }
                else
                {
                    label.text = "Start";
                }
            });

            // Reset
            builder.SetLabel("Reset");
            builder.SetSize(100, 100);
            builder.SetPosition(0, -110);
            builder.SetAction(() => {
                rt.anchoredPosition = Vector2.zero;
            });
            builder.SetParent(panel.transform);
            builder.Show();

            // 画像切替
            builder = new ButtonBuilder();
            builder.SetLabel("画像切替");
            builder.SetOrigin(TextAnchor.UpperRight);
            builder.SetPosition(-10, -10);
            builder.SetSize(100, 100);
            builder.SetAction(() => {
                PanelBuilder b = new PanelBuilder();
                GameObject innerPanel = b.Show();



                // The picker opens on a fresh panel of its own. Its two end buttons and each
                // sprite button destroy only that inner panel.
                GridListBuilder ib = new GridListBuilder(1);
                ib.SetParent(innerPanel.transform);
                ib.SetColumn(2);
                ib.SetSize(500,900);
                ib.SetBarSize(50);

                ib.AppendButton("--- 終了 ---", () => {
                    Destroy(innerPanel);
                });
                ib.AppendButton("--- 終了 ---", () => {
                    Destroy(innerPanel);
                });
                for ( int i = 0; i < ImageId.all.Length; i++ ) {
                    // j copies i because the for-loop variable is shared by all iterations.
                    // Without the copy every button would read ImageId.all at the final i, one
                    // past the end.
                    int j = i;
                    string s = string.Format("{0} - {1}", j, ImageId.all[j]);
                    ib.AppendButton(s, () => {
                        string id = ImageId.all[j];
                        var sprite = ResourceManager.GetSprite(id);
                        // If no sprite is found, the current sprite and tile size stay as they are
                        // and the picker stays open.
                        if (null == sprite)
                        {
                            return;
                        }
                        image.sprite = sprite;
                        tileW = image.sprite.rect.width;
                        tileH = image.sprite.rect.height;

                        Destroy(innerPanel);
                    });
                }

                ib.Show();
            });
            builder.SetParent(panel.transform);
            builder.Show();


            // Runs every frame until the panel is destroyed, via AddTo. It moves the tiled image
            // and wraps its position within one tile.
            this.UpdateAsObservable()
                .Subscribe(_ =>
                {
                    float x = rt.anchoredPosition.x;
                    float y = rt.anchoredPosition.y;

                    if (isMoving)
                    {
                        // While moving, the offset grows by 2 on x and 1 on y each frame.
                        x += 2;
                        y += 1;
                    }
                    else
                    {
                        // When stopped, H, J, K and L nudge the offset by 0.7 per frame while
                        // held. Opposite keys held together cancel out.
                        if (Input.GetKey(KeyCode.J))
                        {
                            y -= 0.7f;
                        }
                        if (Input.GetKey(KeyCode.K))
                        {
                            y += 0.7f;
                        }
                        if (Input.GetKey(KeyCode.H))
                        {
                            x -= 0.7f;
                        }
                        if (Input.GetKey(KeyCode.L))
                        {
                            x += 0.7f;
                        }

                    }


                    // Each axis goes through Util.Mod with the tile size. Starting the next frame
                    // from the wrapped value keeps the offset in that range instead of growing
                    // without end.
                    rt.anchoredPosition = new Vector2(Util.Mod(x, tileW), Util.Mod(y, tileH));

                    // x and y are the values before wrapping, so the position shown can be outside
                    // the tile for that frame.
                    text.text = string.Format("tile:{0,3}, {1,3}\nposition:{2,3}, {3,3}", tileW, tileH, x, y);

                })
                .AddTo(panel);




        }

        // 縦型リスト
        private void InitVerticalList()
        {
            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();

            VerticalListBuilder builder = new VerticalListBuilder();
            builder.SetParent(panel.transform);
            builder.SetSize(200,500);
            builder.JustFitWidth(true);

            for (int i = 0; i < 10; i++)
            {
                UIBuilder b = null;
                // The item type is drawn from Util.RandomInt(2). Whichever case matches supplies
                // the builder appended below.
                int kind = Util.RandomInt(2);
                switch(kind)
                {
                    case 0:
                        {
                            string txt = "text";
                            // Util.RandomInt(5) is evaluated again on every loop check, so the
                            // number of extra lines is not one fixed draw.
                            for (int j = 0; j < Util.RandomInt(5); j++)
                            {
                                txt += "\ntext" + j;
                            }
                            // The trailing newline is part of the text before ResizeForPreffedSize
                            // measures it.
                            txt += "\n";
                            var tb = new TextBuilder(txt);
                            tb.ResizeForPreffedSize();
                            b = tb;
                        }
                        break;

                    case 1:
                        b = new ImageBuilder(Util.RandomChoice(ImageId.all));
                        break;

                    case 2:
                        {
                            var bb = new ButtonBuilder();
                            bb.SetImage(Util.RandomChoice(ImageId.all));
                            b = bb;
                        }
                        break;

                    default:
                        break;
                }

                builder.AppendBuilder(b);
            }

            builder.Show();
        }
        // 横型リスト
        private void InitHorizontalList()
        {
            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();

            HorizontalListBuilder builder = new HorizontalListBuilder();
            builder.SetParent(panel.transform);
            builder.SetSize(500, 200);
            builder.ScrollBarHide(true);
            // Unlike the vertical list, this one hides its scroll bar, turns on infinite scrolling
            // and fits items to its height. Its content comes from the same random mix.
            builder.InfinityScroll(true);
            builder.JustFitHeight(true);

            for (int i = 0; i < 10; i++)
            {
                UIBuilder b = null;
                int kind = Util.RandomInt(2);
                switch (kind)
                {
                    case 0:
                        {
                            string txt = "text";
                            for (int j = 0; j < Util.RandomInt(5); j++)
                            {
                                txt += "\ntext" + j;
                            }
                            txt += "\n";
                            var tb = new TextBuilder(txt);
                            tb.ResizeForPreffedSize();
                            b = tb;
                        }
                        break;

                    case 1:
                        b = new ImageBuilder(Util.RandomChoice(ImageId.all));
                        break;

                    case 2:
                        {
                            var bb = new ButtonBuilder();
                            bb.SetImage(Util.RandomChoice(ImageId.all));
                            b = bb;
                        }
                        break;

                    default:
                        break;
                }

                builder.AppendBuilder(b);
            }

            builder.Show();
        }


        // サイズの整った縦横スクロール可能なリスト
        private void InitFitList()
        {

            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();


            CollectionBuilder builder = new CollectionBuilder(0);
            builder.SetParent(panel.transform);
            builder.DisableBg(true);
            builder.SetSize(300, 500);
            builder.SetPadding(10, 10, 0, 0);
            builder.SetUiSpacing(100);
            builder.InfinityScroll(true);

            // Makes between 10 and 20 random image ids, depending on Util.RandomInt's range. They
            // are then split into pages of six.
            var imgs = new string[Util.RandomInt(10, 20)];
            for ( int i = 0; i < imgs.Length; i++ ) {
                imgs[i] = Util.RandomChoice(ImageId.all);
            }

            // One grid per six images, rounded up. With 14 images, CeilToInt(14 / 6f) = 3 grids.
            for ( int i = 0; i < Mathf.CeilToInt(imgs.Length/6f); i++ ) {
                GridListBuilder grid = new GridListBuilder(1);
                grid.SetSize( 280, 500 );
                grid.JustFitSize(6);
                grid.SetColumn(2);
                grid.SetPadding(20,20,20,20);
                grid.SetUiSpacing(20,20);
                
                // The j loop stops at six or at the end of the array. With 14 images the third
                // grid (i = 2) takes indexes 12 and 13 only.
                for (int j = 0; i * 6 + j < imgs.Length && j < 6; j++) {
                    grid.AppendImage(imgs[ i * 6 + j ]);
                }
                builder.AppendBuilder(grid);
            }

            builder.Show();
        }




        // ヘルプ
        private void InitHelp()
        {
            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();

            VerticalListBuilder builder = new VerticalListBuilder();
            builder.SetSize(300, 400);
            builder.JustFitWidth(true);
            builder.SetParent(panel.transform);

            string[] keys = new string[]
            {
                "aa",
                "bb",
                "cc",
                "dd",
                "ee"
            };
            string[] values = new string[]
            {
                "aa\naaaaa\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\na",
                "b\nbbbbbbbb\nbbbbbb",
                "cccccc\ncccc\ncc\ncccc",
                "dd\ndddddd\ndddd\ndddddd\n",
                "eeeeeeee<color=red>ee</color>eeeeeeeeeeeeeeeeeeeeeeee"
            };

            // keys and values are paired by index, and the loop is bounded by keys.Length, so
            // values must have at least as many entries.
            for( int i = 0; i < keys.Length; i++ )
            {
                AccordionBuilder ab = new AccordionBuilder(keys[i], values[i]);
                // Each accordion gets a title from keys, a body from values and an animation
                // setting of 5. The bodies differ in height, with many blank lines or long
                // unbroken runs.
                ab.SetAnimation(5);
                builder.AppendBuilder(ab);
            }
            builder.Show();
        }



        // スナップ
        private void InitSnap()
        {
            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();

            // Three columns with 280 by 280 cells, spacing of 100, inside a 300 by 300 view with
            // snapping on. Nine random images fill a 3 by 3 grid.
            GridListBuilder builder = new GridListBuilder(3);
            builder.SetParent(panel.transform);
            builder.SetSize(300, 300);
            builder.SetUiSize(280, 280);
            builder.SetUiSpacing(100, 100);
            builder.SetPadding(10, 10, 10, 10);
            builder.ScrollSnap(true);
            builder.SetBarSize(50);

            for (int i = 0; i < 9; i++)
            {
                builder.AppendImage(Util.RandomChoice(ImageId.all));
            }
            builder.Show();
        }



        // 縦型リスト
        private void InitVerticalInfinityScroll()
        {
            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();

            VerticalListBuilder builder = new VerticalListBuilder();
            builder.SetParent(panel.transform);
            builder.SetSize(200, 200);
            builder.SetPadding(10, 10, 10, 10);
            builder.SetUiSpacing(10);
            builder.InfinityScroll(true);
            builder.ScrollSnap(true);


            // Three 180 by 180 images in a 200 by 200 view with padding of 10, looped by
            // InfinityScroll and aligned by ScrollSnap.
            for (int i = 0; i < 3; i++)
            {
                var b = new ImageBuilder(Util.RandomChoice(ImageId.all));
                b.SetSize(180, 180);
                builder.AppendBuilder(b);
            }
            builder.Show();
        }




        // キャラ選択テスト
        private void TestCharSelect()
        {
            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();

            // 上下左右スクロールのグリッドリスト
            CollectionBuilder builder = new CollectionBuilder(0);
            builder.SetParent(panel.transform);
            builder.DisableBg(true);
            builder.SetSize(400, 420);
            builder.SetPadding(50, 50, 0, 0);
            builder.SetUiSpacing(75);
            builder.SetArrowPosition(-160);
            builder.InfinityScroll(true);


            // キャラとそのパラメータを作成する
            for (int i = 0; i < 3; i++)
            {
                VerticalListBuilder grid = new VerticalListBuilder();
                grid.SetSize(300, 420);
                grid.SetUiSpacing(20);
                grid.DisableBg(true);

                ImageBuilder chara = new ImageBuilder(Util.RandomChoice(ImageId.all));
                chara.SetSize(300, 300);
                grid.AppendBuilder(chara);

                ImageBuilder param = new ImageBuilder(Util.RandomChoice(ImageId.all));
                param.SetSize(300, 100);
                grid.AppendBuilder(param);

                builder.AppendBuilder(grid);
            }
            builder.Show();
        }


        // タブ
        private void InitTab()
        {
            // グループ追加
            TogglemenuBuilder callTo = new TogglemenuBuilder();
            callTo.SetSize(140, 100);

            string[] image = new string[]
            {
                "2d/image/system/collection_character_window",
                "2d/image/system/collection_cube_window",
                "2d/image/system/collection_sticker_window"
            };

            // Item counts per tab, matched to image[] by index: tab 0 gets 20 cells, tab 1 gets
            // 300 and tab 2 gets 64.
            int[] dataSize = new int[] { 20, 300, 64 };

            // タブ追加
            for (int i = 0; i < 3; i++)
            {
                // タブ背景
                var onButton = new ImageBuilder(image[i]);
                onButton.SetSizeBySprite(100, 100);
                // Tab buttons are placed 105 apart on x, at 0, 105 and 210, all at y -400.
                onButton.SetPosition(i * 105, -400);

                // タブ表示の説明文
                var menu = new ImageBuilder(image[i]);
                menu.SetSizeBySprite();

                // 図鑑グリッド
                GridListBuilder list = new GridListBuilder(4);
                list.SetSize(600, 660);
                list.SetScrollerRect(0, -10, 550, 635);
                list.SetPadding(10, 30, 5, 0);
                list.SetBarSize(50);
                list.SetPosition(0, 50);
                list.DisableBg(true);
                list.SetUiSpacing(20, 10);

                // The grid is attached under the tab's menu image, so it is passed to AppendToggle
                // together with that image.
                menu.SetChild(list);

                // グリッドに図鑑を詰める
                for (int j = 0; j < dataSize[i]; j++)
                {
                    // デザインウィンドウ
                    ImageBuilder p = new ImageBuilder("2d/image/system/collection_base_00");

                    // 図鑑対象
                    var q = new ImageBuilder(Util.RandomChoice(ImageId.all));
                    q.SetSize(70, 70);

                    p.SetChild(q);

                    list.AppendBuilder(p);
                }
                callTo.AppendToggle(onButton, menu);
            }

            GameObject go = callTo.Show();
            ButtonBuilder builder = new ButtonBuilder();
            builder.SetLabel("Close", false);
            builder.SetOrigin(TextAnchor.LowerRight);
            // The Close button is created without SetParent and removes the toggle menu's
            // GameObject that callTo.Show returned.
            builder.WillDestroyOnClick(go);
            builder.Show();
        }



        /// <summary>
        /// Shows a YesNo2 dialog with a custom window image and an icon value of -1. A scrolling
        /// vertical list holding one long text is placed inside it. Both dialog buttons get empty
        /// listeners.
        /// </summary>
        private void InitKiyaku()
        {
            // Windowの中)
            DialogBuilder db = new DialogBuilder(DialogType.YesNo2, false);
            db.SetWindowImage("2d/image/system/kiyaku");
            db.SetWindowIcon(-1);
            db.SetButtonListener(0, () => { });
            db.SetButtonListener(1, () => { });
            var w = db.Show();

            VerticalListBuilder builder = new VerticalListBuilder();
            builder.SetSize(500, 390);
            builder.SetPosition(5, 12);
            // The list is parented to the dialog's GameObject so that it sits inside the window
            // image.
            builder.SetParent(w);
            builder.DisableBg(true);
            builder.SetBarSize(40);
            builder.SetPadding(5, 20, 0, 0);

            TextBuilder tb = new TextBuilder();
            tb.SetSize(475, 390);
            tb.SetWordWrap(HorizontalWrapMode.Wrap);
            tb.SetFontSize(30); // 標準のフォントサイズ
            tb.SetText(
@"<size=50>規約
</size>aaaaaa
a

bb<b>bold</b>bb<color=#008000>green</color><color=#00000040>半透明</color>b<size=20>small</size>bb<size=40>big</size>bbb


8iiiggggggggggiiii<i>i</i>iiiiiiiiiiiiiiii



asa






tese");
            // Resized to the text's preferred size after SetText, so the list's content matches
            // the size and colour tags and blank lines in the text.
            tb.ResizeForPreffedSize();
            builder.AppendBuilder(tb);


            builder.Show();


        }


        // アナウンス
        private void InitAnnounce()
        {
            // The canvas width sets both where the text starts and how far left it travels.
            var canvasRectTransform = Util.GetMainCanvas(true).GetComponent<RectTransform>();
            float canvasWidth = canvasRectTransform.sizeDelta.x;

            // パネル
            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();

            TextBuilder builder = new TextBuilder("アナウンステスト");
            builder.SetPosition(canvasWidth, 50);
            builder.SetColor(Color.white);
            builder.ResizeForPreffedSize();
            builder.SetOrigin(TextAnchor.LowerLeft);
            builder.SetParent(panel);
            var go = builder.Show();

            float time = 7.5f;
            var rt = go.GetComponent<RectTransform>();
            // Slides the text to x = -(canvasWidth / 2 + text width) over 7.5 seconds. With a 1280
            // canvas and 200-wide text the target is -840.
            LeanTween.moveLocalX(go, (canvasWidth / 2.0f + rt.sizeDelta.x) * -1.0f, time);

            // Every 7.5 seconds the text is moved back to local x = canvasWidth / 2 and the same
            // slide starts again, which makes a repeating ticker. The interval stops when the
            // text's GameObject is destroyed.
            Observable.Interval(TimeSpan.FromSeconds(time))
            .Subscribe(_ =>
            {
                rt.localPosition = new Vector2(canvasWidth / 2.0f, rt.localPosition.y);
                LeanTween.moveLocalX(go, (canvasWidth / 2.0f + rt.sizeDelta.x) * -1.0f, time);
            })
            .AddTo(go);


        }


        // スナップ２
        private void InitSnap2()
        {
            PanelBuilder panelBuilder = new PanelBuilder();
            panelBuilder.WillDestroyOnClick(true);
            GameObject panel = panelBuilder.Show();

            // 左右スクロールのリスト
            CollectionBuilder builder = new CollectionBuilder(0);
            builder.SetParent(panel.transform);
            builder.DisableBg(true);
            builder.SetSize(500, 100);
            // The scroller rectangle starts at 50 and is 400 wide inside the 500-wide collection,
            // and holds nine 100 by 100 images spaced 50 apart.
            builder.SetScrollerRect(50, 0, 400, 100);
            builder.SetUiSpacing(50);
            for (int i = 0; i < 9; i++)
            {
                ImageBuilder imgBuilder = new ImageBuilder(Util.RandomChoice(ImageId.all));
                imgBuilder.SetSize(100, 100);
                builder.AppendBuilder(imgBuilder);
            }
            // This screen calls the Show overload that takes an argument, with 2, unlike the other
            // screens.
            builder.Show(2);
        }

        // コイン
        private void CoinShopLayout()
        {
            PanelBuilder builder = new PanelBuilder();
            builder.WillDestroyOnClick(true);
            GameObject go = builder.Show();

            VerticalListBuilder vListbuilder = new VerticalListBuilder();
            vListbuilder.SetSize(600, 600);
            vListbuilder.SetScrollerRect(20, -130, 530, 450);
            vListbuilder.SetBgImage("2d/image/system/window_collection03");
            vListbuilder.JustFitWidth(true);
            vListbuilder.SetParent(go);
            vListbuilder.SetBarSize(30);
            vListbuilder.SetUiSpacing(20);
            vListbuilder.SetPadding(0, 10, 0, 0);

            int[] coinNum = new int[] { 10, 20, 30, 40, 50 };
            // Paired with coinNum by index for both the button text and the confirm message. Entry
            // 2 reads "30枚 ￥300".
            int[] prise = new int[] { 100, 200, 300, 400, 500 };


            for (int i = 0; i < coinNum.Length; i++)
            {
                ButtonBuilder coinBtnBuilder = new ButtonBuilder();
                coinBtnBuilder.SetSizeBySprite();
                TextBuilder txtBuilder = new TextBuilder("<color=white>" + coinNum[i] + "枚</color>\t￥" + prise[i]);
                txtBuilder.SetFontSize(45);
                txtBuilder.SetPosition(50, 0);
                txtBuilder.SetAlinment(TextAnchor.MiddleCenter);
                coinBtnBuilder.SetText(txtBuilder);
                // num copies i for the closure. Otherwise every button would read index 5 when
                // clicked, past the end of both arrays.
                int num = i;
                coinBtnBuilder.SetAction(() => { 
                    // 確認ダイアログ
                    DialogBuilder dialog = new DialogBuilder(DialogType.YesNo, true);
                    dialog.SetText("コイン" + coinNum[num] + "枚を\n" + prise[num] + "円で購入しますか?");
                    // Only listener 0 is set, and it does nothing.
                    dialog.SetButtonListener(0, () => { });

                    dialog.Show();
                });
                vListbuilder.AppendBuilder(coinBtnBuilder);
            }

            GameObject vListGo = vListbuilder.Show();


            ImageBuilder imgBuilder = new ImageBuilder("2d/image/system/shop_coin_title");
            // The title image is parented to the list's own GameObject and anchored upper-centre
            // at y -10.
            imgBuilder.SetParent(vListGo);
            imgBuilder.SetSizeBySprite();
            imgBuilder.SetOrigin(TextAnchor.UpperCenter);
            imgBuilder.SetPosition(0, -10);
            imgBuilder.Show();

        }


        // アルバム写真一覧購入UI作成
        public void InitAlbumPhotoList()
        {

            // パネル
            PanelBuilder panelB = new PanelBuilder();
            GameObject panel = panelB.Show();

            // レイアウトグループ
            LayoutGroupBuilder builder = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            // A vertical layout group at the upper right, sized to its preferred size. The buttons
            // added to it stack without explicit positions.
            builder.SetParent(panel);
            builder.SetPosition(-5, -20);
            builder.SetOrigin(TextAnchor.UpperRight);
            builder.SetChildAlignment(TextAnchor.UpperRight);
            builder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject buttonGroup = builder.Show();

            // 閉じるボタン
            ButtonBuilder buttonBuilder = new ButtonBuilder();
            buttonBuilder.SetParent(buttonGroup);
            buttonBuilder.SetSize(100, 100);
            buttonBuilder.SetLabel("閉じる", false);
            buttonBuilder.SetAction(() => {
                Destroy(panel);
            });
            buttonBuilder.Show();


            // リセットボタン
            buttonBuilder.SetLabel("リセット", false);
            buttonBuilder.SetAction(() => {
                Destroy(panel);
                // After closing this screen, the last menu button is clicked. With the 24 menu
                // entries and no other Button under the grid, that is the photo-list entry, so the
                // screen is rebuilt.
                ClickMenuButton(-1);
            });
            buttonBuilder.Show();

            // 中身
            UIUtil.CreateAlbumPhotoPurchaseList(panel);

        }


    }




}
