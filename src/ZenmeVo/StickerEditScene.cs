/*
 * Runs the sticker-editing part of the edit-mode scene. Start loads the stage, or builds fixed
 * temporary data when none is set, and sets up a top-view camera, a goal gauge driven by the
 * camera centre and a hidden three-tab sticker list, then hands control to a four-state machine.
 * The top, select, setting and menu states each build their UI in an Enter handler, register it in
 * a shared release pool and destroy it in Exit, while Update forwards to the current state. A
 * StickerEditOperation shared by the states holds the edit mode and chosen item id, and the states
 * set its mode before changing state. While tutorial progress equals 2, most buttons and Escape
 * show tutorial dialogs instead of acting, and a chain of dialogs and fingers steers the player to
 * place the original sticker, id 100000.
 */
using System.Collections.Generic;
using System.IO;
using com.valmeto.lib.core;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenmeVo
{
    /// <summary>
    /// エディットモードシーンのうちのステッカー編集担当。
    /// </summary>
    public class StickerEditScene : MonoBehaviour
    {
        /// <summary>
        /// Each state's Enter handler fills this pool with the UI it creates, and each Exit handler
        /// calls Destroy on it, so the next state starts from an empty screen. Objects not added
        /// here, such as tutorial dialogs and the sticker list, outlive the state change.
        /// </summary>
        ObjectDestruction releasePool = new ObjectDestruction();
        /// <summary>
        /// Root of the three-tab sticker list returned by the toggle menu. It is created once in
        /// Start, kept hidden, and only shown between EnterSelect and ExitSelect; the tutorial code
        /// searches it for finger objects.
        /// </summary>
        GameObject stickerList;
        /// <summary>
        /// One list builder per tab: index 0 holds normal stickers, 1 rare stickers and 2 special
        /// stickers (id 100000 and ids whose thousands digit is 4). EnterTop replaces the data of
        /// index 0 after granting the tutorial gift.
        /// </summary>
        HeavyListBuilder<StickerContent, int>[] lb;

        /// <summary>
        /// Loaded with id 100000 in Start only when the original sticker file exists; otherwise it
        /// stays null.
        /// </summary>
        public UnityEngine.Sprite OriginalStickerSprite { get; private set; } 

        /// <summary>
        /// Order matters here: the stage data must exist before the map, the camera clip and the
        /// sticker placement read it. InitStates runs last because the state handlers use
        /// stickerList, lb and stickerEditOperation, which are built above it.
        /// </summary>
        void Start()
        {
            Singleton<SoundManager>.Instance.PlayBgm("sound/bgm_edit");

            // デフォルト設定。
            ButtonBuilder.SetDefaultSize(100, 100);

            var qrStageData = GameStatus.QrStageData;
            if (qrStageData == null)
            {
                // デバッグ時等 QrStageDataがセットされておらず遊べない場合はマス構成もステッカーも
                // ランダムな仮データを準備する。
                qrStageData = CreateTempStageData();
                // Registering the temporary data makes GameStatus.QrStageData non-null, and later
                // code such as the save button reads it directly.
                GameStatus.ReadyToQrGameMode(qrStageData);
            }

            // 仮でオーバーレイ表示したステッカーを一時保存用ファイルに保存するために、
            // 保存先ファイルが存在しないとエラーになるため全てのチュートリアル進行が初期状態の場合は
            // 空のステッカー画像をここで作っておく。
            if (Event.GetTutorialProgress() == 2 && !FileUtil.OriginalStickerExists())
            {
                File.WriteAllBytes(AppPath.GetOriginalStickerPath(), new Texture2D(256, 256).EncodeToPNG());
            }

            // This refresh comes after the possible write above, so the stage data's record of the
            // original sticker matches the file on disk at this point.
            qrStageData.UpdateOriginalStickerExists();

            // マップ用の準備。
            Util.LoadMap(qrStageData);

            // カメラ操作はトップビュー。
            CameraUtil.ChangeViewMode();
            CameraUtil.SetCameraOffset(3f, 10f, 3f);
            // The pan limits are derived from the stage's computed width and height, so this call
            // needs the stage data prepared above.
            CameraUtil.SetPositionClipForMapView(qrStageData.CalcWidth(), qrStageData.CalcHeight());
            CameraUtil.SetDefault(1);

            // カメラ位置調整。
            Camera.main.transform.position = new Vector3(0f, 10f, 0f);

            // トップビュー固定なので ステージ全体が画面に入るように調整。
            Camera.main.orthographicSize = 8;

            // SetGoalGaugeUi fills this in through the ref parameter, and the camera subscription
            // below reads its maxValue.
            Slider goalGauge = null;

            var processToGoal = new ReactiveProperty<float>();
            processToGoal.Value = 0f;

            UIUtil.SetGoalGaugeUi(ref goalGauge, processToGoal);

            // Every time the camera moves, the screen centre is cast onto the ground and its z is
            // turned into progress from startY to goalLineY. For example, with startY 0, goalLineY
            // 20 and a centre at z 5, p is 0.25, so a gauge with maxValue 100 shows 25. Points
            // before the start or past the goal clamp to 0 or to the full gauge. When the cast
            // misses, the gauge keeps its last value.
            Camera.main.ObserveEveryValueChanged(camera => camera.transform.position).Subscribe(pos =>
            {
                Vector3 center;
                if (Util.TryHitScreenPointToGround(new Vector2(Screen.width / 2, Screen.height / 2), out center, false))
                {
                    var p = Mathf.Clamp01((center.z - GameStatus.startY) / (GameStatus.goalLineY - GameStatus.startY));
                    processToGoal.Value = p * goalGauge.maxValue;
                }
            });

            // ゲーム中は環境光を明るくする。
            RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f);

            // ステッカーの配置。
            Singleton<StickerSetter>.Instance.Set(qrStageData, true);

            // A single edit operation, built from the current camera controller, serves every
            // state. It starts in View mode, and EnterSelect restores View whenever the list
            // opens.
            this.stickerEditOperation = new StickerEditOperation(CameraController.Get());
            this.stickerEditOperation.Mode = StickerEditOperation.OperationMode.View;

            UIUtil.CreateStickerNumberLabelUi();

            // オリジナルステッカー Sprite を作成。
            if (FileUtil.OriginalStickerExists())
            {
                OriginalStickerSprite = ResourceManager.GetStickerImage(100000);
            }

            // There is one id list per tab, in the same order as lb: 0 normal, 1 rare, 2 special.
            // The special list starts with three fixed entries, 100000 between two -1 entries,
            // ahead of any collected item.
            var lists = new[] { new List<int>(), new List<int>(), new List<int>() };
            lists[2].AddRange(new[] { -1, 100000, -1 });

            // Only items reported as collected are sorted into the tabs; all other items are
            // skipped.
            foreach (var itemId in OdsData.IterItemIds(1))
            {
                if (!SaveUtil.IsCollection(itemId))
                {
                    continue;
                }

                // コレクションモードでゲットしたものをリストに並べる。
                int index;
                // The thousands digit picks out special stickers. For 104010, 104010 / 1000 is 104
                // and 104 % 10 is 4, so it goes to the special list. For 101010 the digit is 1, so
                // it falls through to the rare check. The id 100000 is always special.
                if (itemId == 100000 || (itemId / 1000 % 10) == 4)
                {
                    // スペシャルのステッカーになっているもの*はスペシャルリストに並ばなければならない。
                    // * ここではオリジナルステッカーやモデルチェンジ後ステッカーのこと
                    index = 2;
                }
                else if (OdsData.GetItem(itemId).IsRare())
                {
                    index = 1;
                }
                else
                {
                    index = 0;
                }

                lists[index].Add(itemId);
            }

            // Sized to match the three tab lists; the loop below fills each slot.
            this.lb = new HeavyListBuilder<StickerContent, int>[3];

            // 上部ボタン：トグルメニュー作る
            var tb = new TogglemenuBuilder();

            // The tab images and panel backgrounds are indexed the same way as lists and lb.
            var togglebgSprites = new[] { "2d/image/system/sticker_character_tab", "2d/image/system/sticker_txt_tab", "2d/image/system/sticker_special_tab" };
            var bgSprites = new[] { "2d/image/system/window_sticker_character", "2d/image/system/window_sticker_txt", "2d/image/system/window_sticker_special" };

            // Every list gets the same size, position, scroller rect, padding and cell layout;
            // only the name, background and data differ. The name List_i lets the tutorial find
            // the special list as List_2.
            for (int i = 0; i < lb.Length; i++)
            {
                // リストビルダー作成
                lb[i] = new HeavyListBuilder<StickerContent, int>(Singleton<CollectionLoader>.Instance.Sample, 3, lists[i]);
                lb[i].SetName("List_" + i);
                lb[i].SetBgImage(bgSprites[i]);
                lb[i].SetSize(600f, 400f);
                lb[i].SetOrigin(TextAnchor.LowerCenter);
                lb[i].SetPosition(0f, 140f);
                lb[i].SetScrollerRect(15f, -20f, 510f, 360f);
                lb[i].SetPadding(left: 10, right: 10, top: 10, bottom: 10);
                lb[i].SetBarSize(50);
                lb[i].SetUiSpacing(10, 10);
                lb[i].SetUiSize(150, 150);

                #region トグルボタン作成
                // Each tab image is named Toggle_i, and the later GameObject.Find("Toggle_2")
                // calls rely on that name to point the finger at the special tab.
                var ib = new ImageBuilder(togglebgSprites[i], -1, false);
                ib.SetName("Toggle_" + i);
                ib.SetSizeBySprite();
                ib.SetAnchor(0.5f, 0);
                ib.SetPivot(0.5f, 1);
                // 135 * (i - 1) places the three tabs at x -135, 0 and 135 around the
                // bottom-centre anchor, each hanging from y 154 by its top-centre pivot.
                ib.SetPosition(135 * (i - 1), 154);

                // トグルとパネルを用意。
                tb.AppendToggle(ib, lb[i]);

                // スペシャルはオリジナルステッカーを入手するまではタップできないように制約。
                if (Event.GetTutorialProgress() == 2)
                {
                    // Captured per iteration so that each tab's callback knows whether it is the
                    // special tab. The callback is registered only when progress is 2 at Start.
                    var isSpecial = i == 2;
                    // Runs when a tab changes activation. On activation it removes whichever
                    // finger exists, then either shows a new finger inside the special list or
                    // points back at the special tab, so the finger keeps steering the player
                    // toward the original sticker.
                    tb.SetAction(i, active =>
                    {
                        if (stickerList == null || Event.GetTutorialProgress() > 2)
                        {
                            // メニューを閉じたりステージを閉じたりした後も動き続けているので、
                            // オブジェクトが破壊されていたら処理を中止する。

                            // QRモードのチュートリアル完了後はチュートリアルの処理がいらないので抜ける。
                            return;
                        }

                        if (active)
                        {
                            // すでに処理済みでも fingerParent が未作成の場合は探さずにここでボタンの親の親から探すように改良。
                            // （チュートリアル進行1の途中で起動したゲームで進行2を起動したときにエラーが出ていた。）
                            var specialList = stickerList.transform.Find("List_2");
                            Transform parent = null;
                            if (specialList != null)
                            {
                                parent = specialList.GetComponentInChildren<ScrollController>().content.parent.Find("fingerParent");
                            }

                            // Falls back to the finger placed directly under stickerList, which
                            // EnterSelect or a non-special tab creates.
                            if (parent == null)
                            {
                                // fingerParent が無い場合は指そのものを探す。
                                parent = stickerList.transform.Find("finger");
                            }

                            // 指を消す。
                            Destroy(parent.gameObject);

                            if (isSpecial)
                            {
                                var scroll = stickerList.GetComponentInChildren<ScrollController>();

                                // The fingerParent panel copies the content's size and anchored
                                // position, so a finger placed in it lines up with the list cells.
                                var parentBuilder = new UIBuilder();
                                parentBuilder.SetName("fingerParent");
                                parentBuilder.SetParent(scroll.content.parent);
                                parentBuilder.SetSize(scroll.content.sizeDelta);
                                parentBuilder.SetPosition(scroll.content.anchoredPosition);
                                // The finger offset below is the scroll rect size scaled by (-0.5,
                                // 0.5), that is half the width left and half the height up, plus
                                // (245, -145). For a 510 by 360 rect this gives (-255, 180) +
                                // (245, -145) = (-10, 35).
                                var panel = parentBuilder.Show<RectTransform>();

                                // 矢印の初期位置はスクロール矩形の左下の端から少し離したところにある。
                                UIUtil.ShowFinger(Vector2.Scale(scroll.GetComponent<RectTransform>().sizeDelta, new Vector2(-0.5f, 0.5f)) + new Vector2(90 + 155, -145), panel);

                                // スクロール位置に矢印が追従するようにする。
                                scroll.content.ObserveEveryValueChanged(content => content.anchoredPosition).TakeUntilDisable(scroll.content).Subscribe(pos =>
                                {
                                    // Copying the content's anchoredPosition keeps the finger over
                                    // the same cell while the list scrolls. The subscription stops
                                    // when the content is disabled, and AddTo ties it to the
                                    // panel, so destroying the panel also ends it.
                                    panel.anchoredPosition = pos;
                                }).AddTo(panel);
                            }
                            else
                            {
                                // On a non-special tab the finger goes back to 20 units below the
                                // special tab's position. It is parented to stickerList, so it
                                // hides along with the list.
                                UIUtil.ShowFinger(GameObject.Find("Toggle_2").GetComponent<RectTransform>().anchoredPosition - new Vector2(0, 20f), new Vector2(0.5f, 0f), 180f, stickerList.transform);
                            }
                        }
                    }
                    );
                }
                #endregion
            }

            // The toggle menu is created once and kept hidden; EnterSelect shows it and ExitSelect
            // hides it again.
            this.stickerList = tb.Show();
            stickerList.SetActive(false);
            // Starts the state machine in topState. It must come after stickerList and
            // stickerEditOperation are assigned, because the state handlers use both.
            InitStates();
        }

        void Update()
        {
            // All per-frame work goes through the current state's Update handler.
            UpdateStates();
        }

        /// <summary>
        /// The top state builds the sticker-menu and save/quit buttons. While tutorial progress is
        /// 2, it also runs one of two dialog chains, chosen by how many original stickers are
        /// placed. EnterSetting returns here after the first placement, so entering again picks the
        /// second chain.
        /// </summary>
        void EnterTop()
        {
            #region ボタン作成
            // 左下：ステッカー操作メニュー起動
            var bb = new ButtonBuilder();
            bb.SetOrigin(TextAnchor.LowerLeft);
            bb.SetPosition(10, 10);
            bb.SetImage("2d/image/system/icon_sticker");
            // Opens the select state, where the sticker list and edit tools appear.
            bb.SetAction(() => states.Change(selectState));
            releasePool.Add(bb.Show());

            // 右下：保存・断念 メニュー
            bb = new ButtonBuilder();
            bb.SetOrigin(TextAnchor.LowerRight);
            bb.SetPosition(-10, 10);
            bb.SetImage("2d/image/system/icon_menu");
            bb.SetAction(() =>
            {
                // During the tutorial the menu is blocked and the current reminder text is shown
                // instead.
                if (Event.GetTutorialProgress() == 2)
                {
                    ShowTutorialDialog();
                }
                else
                {
                    states.Change(menuState);
                }
            });
            releasePool.Add(bb.Show());
            #endregion

            #region チュートリアル感
            if (Event.GetTutorialProgress() == 2)
            {
                string[][] tutorialTexts = {
                    // オリジナルステッカー作成前
                    new[]
                    {
                        "おめでとうございます！\nステージが生成されました！",
                        "生成したステージには\n<color=orange>ステッカー</color>を貼ることができます",
                        "ステッカーは<color=orange>ストーリーモード</color>や\n<color=orange>チャレンジモード</color>を遊んだり\n<color=orange>ショップのミニゲーム</color>などから\n入手することができるので",
                        "たくさん遊んでいろんな種類の\nステッカーを集めましょう！",
                        "今回は<color=orange>オリジナルステッカー</color>を\n作成したのでそれを貼ってみましょう\n<color=orange>ステッカーアイコン</color>を\nタップしてください"
                    },
                    // オリジナルステッカー作成後
                    new []
                    {
                        "上手に貼れましたね！\nステッカーは<color=orange>最大20枚</color>まで\n自由に貼ることができます",
                        "ステッカーを貼ったら\nオリジナルステージの完成です！",
                        "完成したステージは\n忘れずに<color=orange>保存</color>しましょう。保存ボタンは\n<color=orange>メニューアイコン</color>の中にあります",
                        "ここで作成したステージは\n<color=orange>QRモード</color>から遊ぶことができます",
                        "エディットモードのチュートリアルは\nこれで終わりです\nステッカーをプレゼント！",
                    },
                };

                // The count of placed original stickers, capped at the last chain index, selects
                // the chain: 0 gives the before-creation texts, and 1 or more gives the
                // after-creation texts.
                var i = Mathf.Min(Singleton<StickerSetter>.Instance.Count(100000), tutorialTexts.Length - 1);
                // Shared with the action closure. The first text is shown below with index 0 and
                // index becomes 1; each dialog cancel then shows texts[index] and advances it.
                var index = 0;
                // Declared null first so the lambda can refer to itself and pass action on as the
                // next dialog's cancel handler.
                UnityAction action = null;

                if (i == 0)
                {
                    // オリジナルステッカー作成前
                    // ダイアログを出している間はダイアログ外をタップしても何も反応しないようにコールバックを差し替える。
                    action = () =>
                    {

                        // With five texts, cancels show indexes 1 to 3 through this branch. Index
                        // 4 then goes through the final branch, whose cancel removes the dialog
                        // and shows a finger at (60, 95); that finger is added to releasePool, so
                        // leaving the top state removes it.
                        if (index < tutorialTexts[0].Length - 1)
                        {
                            ShowTutorialDialog(tutorialTexts[0][index], action);
                            index++;
                        }
                        else
                        {
                            // go is assigned by the same statement that builds the closure, so
                            // when the closure later runs it reads the returned dialog.
                            GameObject go = null;
                            go = ShowTutorialDialog(tutorialTexts[0][index], () =>
                            {
                                Destroy(go);
                                releasePool.Add(UIUtil.ShowFinger(new Vector2(60f, 95f), Vector2.zero, 180f));
                            });
                        }
                    };

                    // チュートリアル後のダイアログ文言。ステッカーを貼ってください。
                    tutorialText = tutorialTexts[0][tutorialTexts[0].Length - 1];
                }
                else
                {
                    // オリジナルステッカー作成後
                    Destroy(GameObject.Find("finger"));

                    // ダイアログを出している間はダイアログ外をタップしても何も反応しないようにコールバックを差し替える。
                    action = () =>
                    {
                        if (index < tutorialTexts[1].Length - 1)
                        {
                            var dialog = ShowTutorialDialog(tutorialTexts[1][index], action);

                            // Index 3 is the QR mode text. Its dialog is shown but kept invisible
                            // for 1 second: the background turns clear, the first child window is
                            // hidden and a finger appears at (-60, 95). After the delay the colour
                            // and window return and the finger is removed. ShowTutorialDialog
                            // ignores cancels while the background is clear, so the chain cannot
                            // advance during that second.
                            if (index == 3)
                            {
                                var image = dialog.GetComponent<Image>();
                                var bgColor = image.color;
                                image.color = Color.clear;

                                var window = dialog.transform.GetChild(0).gameObject;
                                window.SetActive(false);

                                // QRモードで遊べることを伝える文言の前に、一時的にダイアログを隠して指を表示する。
                                var finger = UIUtil.ShowFinger(new Vector2(-60f, 95f), new Vector2(1f, 0f), 180f);

                                RxUtil.DoAfter(1.0f, () =>
                                {
                                    image.color = bgColor;
                                    window.SetActive(true);
                                    Destroy(finger);
                                });
                            }

                            index++;
                        }
                        else
                        {
                            // チュートリアル完了のプレゼントとしてステッカーを付与する。
                            var ids = new[] { 101010, 111010, 121010, 131010, 151010 };
                            foreach (var id in ids)
                            {
                                SaveUtil.AddItem(id, 2, false);
                            }

                            Singleton<SaveManager>.Instance.Save();

                            // The normal tab's data was built in Start before this gift, so it is
                            // rebuilt here. The filter matches the index 0 case there: collected,
                            // not 100000, thousands digit not 4, and not rare.
                            var newList = new List<int>();
                            foreach (var itemId in OdsData.IterItemIds(1))
                            {
                                if (!SaveUtil.IsCollection(itemId))
                                {
                                    continue;
                                }

                                // コレクションモードでゲットしたものをリストに並べる。
                                if (itemId == 100000 || (itemId / 1000 % 10 == 4) || OdsData.GetItem(itemId).IsRare())
                                {
                                    continue;
                                }
                                newList.Add(itemId);
                            }

                            lb[0].SetDatas(newList);

                            // Progress advances after the gift and the list update; the last
                            // dialog then closes itself on cancel with no further chain.
                            Event.AdvanceTutorialProgress();
                            GameObject go = null;
                            // i is 1 here, so this shows the final after-creation text.
                            go = ShowTutorialDialog(tutorialTexts[i][index], () => Destroy(go));
                        }
                    };
                }

                // Starts the chain with the first text; each later text is shown from a cancel
                // callback.
                ShowTutorialDialog(tutorialTexts[i][index], action);
                index++;
            }
            #endregion
        }

        /// <summary>
        /// Shows a no-button dialog named tutorial, first destroying any existing object with that
        /// name so that only one is found at a time. A null text falls back to tutorialText, the
        /// reminder each tutorial step sets. With no action, a cancel closes the dialog; with an
        /// action, the action runs and handles the next dialog or cleanup. The Escape handlers skip
        /// their work while an object named tutorial exists.
        /// </summary>
        GameObject ShowTutorialDialog(string text = null, UnityAction action = null)
        {
            if (text == null)
            {
                text = tutorialText;
            }
            // dialog first holds the old dialog, if there is one, and is reassigned to the new one
            // on return. The cancel closure captures the variable itself, so when a cancel arrives
            // it checks and destroys the new dialog.
            var dialog = GameObject.Find("tutorial");
            if (dialog != null) Destroy(dialog);
            var dialogBuilder = new DialogBuilder(DialogType.NoButton, true);
            dialogBuilder.SetName("tutorial");
            dialogBuilder.SetText(text);
            dialogBuilder.SetBg(PanelBuilder.DefaultColor, false);

            // 本来はダイアログ外をタップしたときには何も反応しないが、どの文章でもタップすれば文章は進む仕様に勝手に認識されてしまいそうなので、
            // きちんと次の文章に進む仕様にする。
            dialogBuilder.SetOnCancel(() =>
            {
                // The background is also clear while EnterTop hides the QR-mode text for one
                // second, so cancels are ignored during that time too.
                if (dialog.GetComponent<Image>().color == Color.clear)
                {
                    // キャンセル入力しても黒背景のアルファが0の場合はまだダイアログが表示されていないので、ダイアログ描画完了後になってからキャンセル処理をして、
                    // ダイアログが消えないようにして先のチュートリアルに進めないようにする。
                    return;
                }

                if (action != null)
                {
                    action();
                }
                else
                {
                    Destroy(dialog);
                }
            });

            return dialog = dialogBuilder.Show();
        }

        /// <summary>
        /// Fallback stage used when no QR data is set: fixed seeds and three cube rows, {0, 1}, {1}
        /// and {2}, with every cube weighted 1. The save button later subtracts these same ids from
        /// the inventory.
        /// </summary>
        QrStageData CreateTempStageData()
        {
            var qrStageData = new QrStageData();
            qrStageData.SetSeed(1000, 2000, 3000, 4000);

            qrStageData.stageCubes = new[]
            {
                new [] { 0, 1, },
                new [] { 1 },
                new [] { 2 },
            };
            qrStageData.stageCubeWeights = new[]
            {
                new [] { 1, 1 },
                new [] { 1 },
                new [] { 1 },
            };

            return qrStageData;
        }

        void RemoveAllStickers()
        {
            // Clears every placed sticker. Quitting, the remove-all button and ChangeScene all use
            // this.
            Singleton<StickerSetter>.Instance.RemoveAll();
        }

        /// <summary>
        /// Escape is ignored while a tutorial dialog exists. Otherwise it first closes an open
        /// black panel; if there is none, it shows the reminder during the tutorial or asks whether
        /// to quit.
        /// </summary>
        void UpdateTop()
        {
            // キャンセルキー操作では、ダイアログが表示されていない場合は下記メニューの処理をする。
            // ダイアログが表示中の場合は何もしないように処理する。
            if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("tutorial") == null)
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");
                var go = GameObject.Find("BlackPanel(Clone)");
                if (go != null)
                {
                    // ステッカーリストメニュー表示中ならそちらとブラックパネルのセットを削除する。
                    Destroy(go);
                }
                else
                {
                    if (Event.GetTutorialProgress() == 2)
                    {
                        ShowTutorialDialog();
                    }
                    else
                    {
                        ShowExitDialog();
                    }
                }
            }

            // Passes the frame's input to the edit operation, which is in View mode in this state.
            if (stickerEditOperation != null)
            {
                stickerEditOperation.Update();
            }
        }

        /// <summary>
        /// Removes the two top buttons and any tutorial finger that was added to the pool.
        /// </summary>
        void ExitTop()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// Button 0 discards the placed stickers and returns to the stage edit scene through
        /// ChangeScene.
        /// </summary>
        void ShowExitDialog()
        {
            var dialog = new DialogBuilder(DialogType.YesNo, true);
            dialog.SetText("作成したステージ情報を破棄して\n一覧へと戻ります。よろしいですか？");
            dialog.SetButtonListener(0, () =>
            {
                RemoveAllStickers();
                ChangeScene(UnityScene.StageEditMode);
            });
            dialog.Show();
        }

        /// <summary>
        /// The select state shows three tool buttons above the list, the sticker list itself and a
        /// close button that leads back to top.
        /// </summary>
        void EnterSelect()
        {
            // ステッカー操作メニュー全体
            var lgb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            lgb.SetSize(380, 111);
            lgb.SetSpace(20);
            lgb.SetOrigin(TextAnchor.LowerCenter);
            lgb.SetPosition(0, 550);

            // Sets the shared default size for the three tool buttons. ShowCloseButton resets it
            // to 100 by 100, so the close button made afterwards keeps its usual size.
            ButtonBuilder.SetDefaultSize(113, 111);

            // 戻す
            var bb = new ButtonBuilder();
            bb.SetImage("2d/image/system/icon_modosu");
            bb.SetAction(() =>
            {
                if (Event.GetTutorialProgress() == 2)
                {
                    ShowTutorialDialog();
                }
                else
                {
                    // Undo is passed to the edit operation, and the state stays the same.
                    stickerEditOperation.Undo();
                }
            });

            lgb.SetChild(bb);

            // 移動
            bb = new ButtonBuilder();
            bb.SetImage("2d/image/system/icon_ido");
            bb.SetAction(() =>
            {
                if (Event.GetTutorialProgress() == 2)
                {
                    ShowTutorialDialog();
                }
                else
                {
                    // ボタン押したフレームに同じ入力を検出しないように、次のフレーム等に処理する必要がある。
                    RxUtil.DoNextFrame(() =>
                    {
                        stickerEditOperation.Mode = StickerEditOperation.OperationMode.Move;
                        states.Change(settingState);
                    });
                }
            });
            lgb.SetChild(bb);

            // 剥がす
            bb = new ButtonBuilder();
            bb.SetImage("2d/image/system/icon_hagasu");
            bb.SetAction(() =>
            {
                if (Event.GetTutorialProgress() == 2)
                {
                    ShowTutorialDialog();
                }
                else
                {
                    // Uses the same one-frame delay as Move, so the tap that pressed this button
                    // is not picked up again once Remove mode starts.
                    RxUtil.DoNextFrame(() =>
                    {
                        stickerEditOperation.Mode = StickerEditOperation.OperationMode.Remove;
                        states.Change(settingState);
                    });
                }
            });
            lgb.SetChild(bb);

            releasePool.Add(lgb.Show());

            // Set back to View whenever the list opens, so a mode left over from the setting state
            // does not apply while the player is choosing.
            stickerEditOperation.Mode = StickerEditOperation.OperationMode.View;

            stickerList.SetActive(true);
            ShowCloseButton(topState);

            // During the tutorial a dialog explains the tabs, and its cancel shows a finger under
            // the special tab. tutorialText also changes, so any action blocked after this repeats
            // the sticker prompt.
            if (Event.GetTutorialProgress() == 2)
            {
                GameObject dialog = null;
                dialog = ShowTutorialDialog("ステッカーは種類ごとに\nタブで分類されています\nオリジナルステッカーは\nここにあるようです",
                                  () =>
                                  {
                                      Destroy(dialog);
                                      UIUtil.ShowFinger(GameObject.Find("Toggle_2").GetComponent<RectTransform>().anchoredPosition - new Vector2(0, 20f), new Vector2(0.5f, 0f), 180f, stickerList.transform);
                                  });
                // 戦略タブを開いたときに指を出したときの文章を用意する。
                tutorialText = "今回は<color=orange>オリジナルステッカー</color>を\n作成したのでそれを貼ってみましょう";
            }
        }

        /// <summary>
        /// Escape returns to top unless the tutorial is running or a tutorial dialog is showing.
        /// </summary>
        void UpdateSelect()
        {
            // キャンセルキー操作で前の状態に戻す。
            if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("tutorial") == null)
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");
                if (Event.GetTutorialProgress() == 2)
                {
                    ShowTutorialDialog();
                }
                else
                {
                    states.Change(topState);
                }
            }
        }

        void ExitSelect()
        {
            // The list is hidden rather than destroyed, so the same objects are reused on the next
            // visit.
            stickerList.SetActive(false);
            releasePool.Destroy();
        }

        /// <summary>
        /// ステッカーの選択処理が完了したらこれを呼ぶ。
        /// </summary>
        public void SelectSticker(int id)
        {
            // 1フレーム待って、 ボタンをタップしたフレームでの同じタップの検出を無視する。
            RxUtil.DoNextFrame(() =>
            {
                // During the tutorial only id 100000 is accepted. Any other pick shows the
                // reminder and leaves the state unchanged, while picking it removes the
                // special-list finger.
                if (Event.GetTutorialProgress() == 2)
                {
                    // 選択されたリストの要素がオリジナルステッカーではないならダイアログを表示する。
                    if (id != 100000)
                    {
                        ShowTutorialDialog();
                        return;
                    }
                    else
                    {
                        Destroy(GameObject.Find("fingerParent"));
                    }
                }
                // The id and Set mode are stored before the state change, because EnterSetting
                // reads them.
                stickerEditOperation.ItemId = id;
                stickerEditOperation.Mode = StickerEditOperation.OperationMode.Set;
                states.Change(settingState);
            });
        }

        /// <summary>
        /// The setting state shows, in Set mode, the chosen sticker and how many remain; in the
        /// other modes it shows a Move or Remove icon. In every mode a close button leads back to
        /// select.
        /// </summary>
        void EnterSetting()
        {
            ShowCloseButton(selectState);

            if (stickerEditOperation.Mode == StickerEditOperation.OperationMode.Set)
            {
                #region ステッカーのセット
                // 窓
                var b = new ImageBuilder("2d/image/system/setti_window", -1, false);
                b.SetSizeBySprite();
                b.SetOrigin(TextAnchor.LowerCenter);
                b.SetPosition(0f, 10f);
                var parent = b.Show();
                releasePool.Add(parent);

                // ステッカー画像
                b = new ImageBuilder(ResourceManager.GetStickerImage(stickerEditOperation.ItemId));
                b.SetSizeBySprite(100, 100);
                b.SetPosition(-90f, 0f);
                b.SetParent(parent);
                b.Show();

                // 所持数より実際の残数を表示する。
                var itemId = stickerEditOperation.ItemId;
                UIBuilder ub;
                // Original and rare stickers show an infinity sign as text instead of a number.
                if (itemId == 100000 || OdsData.GetItem(itemId).IsRare())
                {
                    // オリジナルステッカーとレア系はテクスチャ機能付きの数字イメージで無限記号も表示できないので、
                    // 無限記号はTextで表示してしまう。
                    var tb = new TextBuilder(" ∞ ");
                    tb.SetFontSize(70);
                    tb.ResizeForPreffedSize();

                    ub = tb;
                }
                else
                {
                    // All other stickers get a number image built from the owned count.
                    ub = new NumberImageBuilder(2, SaveUtil.GetItemCount(itemId));
                    ub.SetSize(70, 50);
                }
                ub.SetParent(parent);
                // 15 + 75 + 30 puts the first Show at x 120. The builder is then moved to x 15 and
                // shown again, and only that second result is asked for a NumberImageController.
                ub.SetPosition(15 + 75 + 30, -40);
                ub.Show();
                ub.SetPosition(15, -40);
                var nc = ub.Show<NumberImageController>();
                // The remaining count updates live only when that controller exists. It is the
                // owned count minus the placed count, so 3 owned and 1 placed shows 2. When it
                // reaches 0 or less, the mode returns to View and the state goes back to select.
                if (nc != null)
                {
                    nc.Number = SaveUtil.GetItemCount(itemId) - Singleton<StickerSetter>.Instance.Count(itemId);
                    nc.ObserveEveryValueChanged(_ => SaveUtil.GetItemCount(itemId) - Singleton<StickerSetter>.Instance.Count(itemId)).Subscribe(num =>
                    {
                        nc.Number = num;

                        if (num <= 0)
                        {
                            // ステッカーを配置できなくなったら選択状態に戻る。
                            stickerEditOperation.Mode = StickerEditOperation.OperationMode.View;
                            states.Change(selectState);
                        }
                    });
                }

                // There are two texts. Index 0 is shown below and index becomes 1, so the first
                // cancel goes straight to the final branch.
                if (Event.GetTutorialProgress() == 2)
                {
                    var tutorialTexts = new[]
                    {
                        "ステージの<color=orange>床をタップ</color>することで\nステッカーを貼ることができます",
                        "木など障害物がたくさんある場所だと\n上手に貼れないことがあるので\n注意してくださいね",
                    };

                    var index = 0;
                    UnityAction action = null;
                    action = () =>
                    {
                        if (index < tutorialTexts.Length - 1)
                        {
                            ShowTutorialDialog(tutorialTexts[index], action);
                        }
                        else
                        {
                            GameObject dialog = null;
                            dialog = ShowTutorialDialog(tutorialTexts[index],
                                           () =>
                            {
                                // After the last text, a fingerParent is built under the Map as a
                                // world-space canvas. It is rotated 90 degrees on x and placed at
                                // local (0, 0.5, 10), so the finger lies flat over the ground.
                                Destroy(dialog);
                                // 配置するときはフィールド上にステッカーを貼れるという説明をして、タップの指をステージに表示する。
                                ub = new UIBuilder();
                                ub.SetOrigin(TextAnchor.MiddleCenter);
                                ub.SetName("fingerParent");
                                ub.SetParent(FindObjectOfType<Map>().transform);
                                ub.SetRotation(90, 0, 0);
                                ub.SetScale(0.015f, 0.02f);
                                var parent2 = ub.Show();
                                parent2.transform.localPosition = new Vector3(0f, 0.5f, 10f);
                                // ここのキャンバスはレンダーモードを変えて回転させないと指がただの四角形になる。
                                var canvas = parent2.AddComponent<Canvas>();
                                canvas.renderMode = RenderMode.WorldSpace;
                                canvas.worldCamera = Camera.main;

                                var finger = UIUtil.ShowFinger(Vector2.zero, parent2.transform);
                                finger.transform.eulerAngles = new Vector3(90, 0, 0);
                            });
                        }
                    };

                    // ステッカーを使えるとわかったので配置を完了する方法を説明する。
                    ShowTutorialDialog(tutorialTexts[index], action);
                    index++;
                    // Reminder shown when other actions are blocked during this step.
                    tutorialText = "ステージの<color=orange>床をタップ</color>することで\nステッカーを貼り付けることができます";

                    System.IDisposable dispose = null;
                    // Watches how many original stickers are placed. On the first placement it
                    // removes the ground finger, disposes itself so it fires only once, and
                    // returns to top. There EnterTop counts one placed original sticker and starts
                    // the after-creation dialogs.
                    dispose = ObserveExtensions.ObserveEveryValueChanged(this, _ => Singleton<StickerSetter>.Instance.Count(100000)).Subscribe(count =>
                    {
                        if (count > 0)
                        {
                            Destroy(GameObject.Find("fingerParent"));
                            dispose.Dispose();
                            // エディット終了チュートリアルをやる制御は終了したので、編集モードを戻して戦略トップに戻る。
                            stickerEditOperation.Mode = StickerEditOperation.OperationMode.View;
                            states.Change(topState);
                        }
                    });
                }
                #endregion
            }
            else
            {
                #region ステッカーの剥がしと移動

                // Move and Remove share this branch; only the icon shown at the top of the screen
                // differs.
                string sprite = null;
                if (stickerEditOperation.Mode == StickerEditOperation.OperationMode.Remove)
                {
                    sprite = "2d/image/system/icon_hagasu";
                }
                else
                {
                    sprite = "2d/image/system/icon_ido";
                }
                var ib = new ImageBuilder(sprite, -1, false);
                ib.SetSizeBySprite();
                ib.SetOrigin(TextAnchor.UpperCenter);
                ib.SetPosition(0, -150);
                releasePool.Add(ib.Show());
                #endregion
            }
        }

        /// <summary>
        /// Escape goes back to select unless the tutorial is running or a tutorial dialog is
        /// showing. The edit operation then handles the frame's taps in the current mode.
        /// </summary>
        void UpdateSetting()
        {
            // キャンセルキー操作で前の状態に戻す。
            if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("tutorial") == null)
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");
                if (Event.GetTutorialProgress() == 2)
                {
                    ShowTutorialDialog();
                }
                else
                {
                    states.Change(selectState);
                }
            }

            if (stickerEditOperation != null)
            {
                stickerEditOperation.Update();
            }
        }

        void ExitSetting()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// The menu state shows a background window holding the save, remove-all and quit buttons,
        /// plus a close button back to top. Only the background goes into releasePool; the button
        /// layout is parented to it, so it is destroyed along with the background.
        /// </summary>
        void EnterMenu()
        {
            #region 窓作成
            // 背景
            var background = new ImageBuilder("2d/image/system/window_collection03", -1, false);
            background.SetSize(300, 500);

            var filler = background.Show();
            releasePool.Add(filler);
            #endregion

            #region ボタン配置
            // 全体レイアウト
            // スペースを調整して広く使えるようにする。
            var lgb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            lgb.SetParent(filler);
            lgb.SetSize(200, 400);
            lgb.SetSpace(50);

            // Shared default size for the three menu buttons; ShowCloseButton resets it
            // afterwards.
            ButtonBuilder.SetDefaultSize(200, 100);

            // 保存して編集終了
            var bb = new ButtonBuilder();
            bb.SetImage("2d/image/system/icon_save");
            bb.SetAction(() =>
            {
                // Saving is refused while an original sticker file exists but no original sticker
                // is placed.
                if (FileUtil.OriginalStickerExists() && !Singleton<StickerSetter>.Instance.IsSetOriginalSticker())
                {
                    // オリジナルステッカーが作成されているが貼られていない場合は
                    // 保存させずにここで弾いておく。

                    var warning = new DialogBuilder(DialogType.NoButton, true);
                    warning.SetText("オリジナルステッカーが貼られていません");
                    warning.Show();
                }
                else
                {
                    // 盤面保存
                    Singleton<StickerSetter>.Instance.Export(GameStatus.QrStageData);

                    // 保存する盤面のプレビュー画像を表示する。
                    var builder = new RawImageBuilder((GameObject)null);
                    builder.SetOrigin(TextAnchor.MiddleCenter);
                    builder.SetPosition(0, 192);
                    var size = Util.CalcSameRatioSizeByMax(856, 676, 512);
                    builder.SetSize(size.x, size.y);
                    var ri = builder.Show<RawImage>();
                    ri.gameObject.SetActive(false);

                    // 画像生成が完了したら表示する。
                    GameStatus.QrStageData.Export(tex =>
                    {
                        ri.texture = tex;
                        ri.rectTransform.SetAsLastSibling();
                        ri.gameObject.SetActive(true);
                    }, null);

                    // On Yes, the steps run in this order: a confirmation dialog whose destruction
                    // changes scene, the stage written with the preview texture, one unit of each
                    // stage cube and each placed sticker subtracted without saving, then one Save
                    // and an analytics event.
                    var intent = new DialogBuilder(DialogType.YesNo, true);
                    intent.SetPosition(0, -150);
                    intent.SetText("ステージを保存して\n作成を終了しますか？");
                    intent.SetButtonListener(0, () =>
                    {
                        // 保存完了が確実にされるように別ウィンドウを表示する。
                        var confirm = new DialogBuilder(DialogType.NoButton, true);
                        confirm.SetText("保存しました");
                        confirm.SetOnDestroy(() =>
                        {
                            ChangeScene(UnityScene.StageEditMode);
                        });

                        confirm.Show();

                        // 編集専用フォルダに保存。
                        QrStageData.ExportToPrivateQrDirectory(ri.texture as Texture2D);

                        // ステージに使ったキューブを消費。
                        if (GameStatus.QrStageData != null)
                        {
                            // Each id in every cube row is subtracted once, so an id that appears
                            // in two rows is subtracted twice.
                            foreach (var cube in GameStatus.QrStageData.stageCubes)
                            {
                                foreach (var id in cube)
                                {
                                    // Saving is turned off for each item; one Save
                                    // follows after all items are used.
                                    SaveUtil.AddItem(id, -1, doSave: false);
                                }
                            }
                        }

                        // 置いているステッカーを消費アイテムリストから消費。
                        foreach (var id in Singleton<StickerSetter>.Instance.EnumPlacedStickerIds())
                        {
                            SaveUtil.AddItem(id, -1, doSave: false);
                        }

                        Singleton<SaveManager>.Instance.Save();

                        AnalyticsUtil.PostStageEditCompletedEvent();
                    });
                    // When the save question is destroyed, the preview image is destroyed with it.
                    intent.SetOnDestroy(() => { Destroy(ri.gameObject); });

                    intent.Show();
                }
            });
            lgb.SetChild(bb);

            // ステッカー全剥がし
            bb = new ButtonBuilder();
            bb.SetImage("2d/image/system/icon_zenkeshi");
            // Asks before removing. On Yes every sticker is removed, the state returns to top
            // (which destroys this menu through ExitMenu), and a notice is shown.
            bb.SetAction(() =>
            {
                var intent = new DialogBuilder(DialogType.YesNo, true);
                intent.SetText("選択されたステッカーを\n全てはがします。よろしいですか？");
                intent.SetButtonListener(0, () =>
                {
                    RemoveAllStickers();

                    states.Change(topState);

                    var s = new DialogBuilder(DialogType.Ok, true);
                    s.SetText("ステッカーを全てはがしました");
                    s.Show();
                });

                intent.Show();
            });
            lgb.SetChild(bb);

            // やめる
            bb = new ButtonBuilder();
            bb.SetImage("2d/image/system/icon_yameru");
            bb.SetAction(() =>
            {
                ShowExitDialog();
            });

            lgb.SetChild(bb);

            lgb.Show();
            ShowCloseButton(topState);
            #endregion
        }

        /// <summary>
        /// Unlike the other states, Escape here is not blocked by a tutorial dialog.
        /// </summary>
        void UpdateMenu()
        {
            // キャンセルキー操作で元の状態に戻す。
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");
                var go = GameObject.Find("BlackPanel(Clone)");
                if (go != null)
                {
                    // ステッカーリストメニュー表示中ならそちらとブラックパネルのセットを削除する。
                    Destroy(go);
                }
                else
                {
                    states.Change(topState);
                }
            }
        }

        void ExitMenu()
        {
            releasePool.Destroy();
        }

        /// <summary>
        /// Common exit to another scene. Before loading, it removes the list parent, releases the
        /// map, removes the stickers, deletes the original sticker file and clears the QR game
        /// mode, so the next scene starts without this stage's data. Anything to keep must be saved
        /// before this runs, as the save button does.
        /// </summary>
        void ChangeScene(System.Enum scene)
        {
            Destroy(GameObject.Find("ListParent"));

            // 破棄。
            Singleton<Map>.Instance.ReleaseMap();
            RemoveAllStickers();
            // The original sticker file is deleted on every exit through here, saved or not.
            FileUtil.DeleteOriginalSticker();

            // コマが黄色くなる現象を防ぐためにクリア。
            GameStatus.ClearQrGameMode();

            Singleton<SceneLoader>.Instance.LoadScene(scene, 0.15f);
        }

        /// <summary>
        /// Places a close button at the bottom-left, the same spot as the top state's sticker
        /// button, leading to nextState. During the tutorial it shows the reminder instead. It goes
        /// into releasePool, so the calling state's Exit removes it.
        /// </summary>
        void ShowCloseButton(State nextState)
        {
            // 閉じるボタンをつくる。
            ButtonBuilder.SetDefaultSize(100, 100);
            var bb = new ButtonBuilder();
            bb.SetImage("2d/image/system/icon_close01");
            bb.SetOrigin(TextAnchor.LowerLeft);
            bb.SetPosition(10, 10);
            bb.SetAction(() =>
            {
                if (Event.GetTutorialProgress() == 2)
                {
                    ShowTutorialDialog();
                }
                else
                {
                    states.Change(nextState);
                }
            });
            releasePool.Add(bb.Show());
        }

        /// <summary>
        /// デバッグ用に編集モードとアイテムIDを表示する。
        /// </summary>
        void OnGui0()
        {
            // Four empty draws move the two debug lines down past the first rows.
            var ld = LinearLayoutDrawer.Create();
            ld.Draw();
            ld.Draw();
            ld.Draw();
            ld.Draw();

            if (stickerEditOperation != null)
            {
                ld.DrawStringf("編集モード:{0}", stickerEditOperation.Mode);
                ld.DrawStringf("アイテムID:{0}", stickerEditOperation.ItemId);
            }
        }

        /// <summary>
        /// Each state is built with its enter, update and exit handlers, and the manager starts in
        /// topState.
        /// </summary>
        void InitStates()
        {
            this.topState = new State(state =>
            {
                state.SetHandlers(EnterTop, UpdateTop, ExitTop);
            });
            this.selectState = new State(state =>
            {
                state.SetHandlers(EnterSelect, UpdateSelect, ExitSelect);
            });
            this.settingState = new State(state =>
            {
                state.SetHandlers(EnterSetting, UpdateSetting, ExitSetting);
            });
            this.menuState = new State(state =>
            {
                state.SetHandlers(EnterMenu, UpdateMenu, ExitMenu);
            });

            this.states = new StateManager(topState);
        }

        void UpdateStates()
        {
            states.Update();
        }
        /// <summary>
        /// Reminder text that ShowTutorialDialog uses when called without text; each tutorial step
        /// overwrites it.
        /// </summary>
        string tutorialText;
        State selectState;
        State settingState;
        State menuState;
        /// <summary>
        /// Shared by all states. It is null until Start builds it, and the Update handlers check it
        /// for null before use.
        /// </summary>
        StickerEditOperation stickerEditOperation;
        State topState;
        /// <summary>
        /// Driven from Update and assigned at the end of Start.
        /// </summary>
        StateManager states;
    }
}
