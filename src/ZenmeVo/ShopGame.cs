/*
 * Hosts the shop mini game on top of the crane scene, which it loads additively and controls
 * through the callback it registers. It builds a prize table whose keys are stack-height rows,
 * shows a button for each prize row, and handles every state change the crane reports. On ready it
 * measures the tallest block and either ends the game or offers a coin-paid play, a prize list and
 * an exit. On finish it awards the prize for the reached row, or a consolation item, and reloads
 * the scene. A dialog-driven tutorial, advanced by tutorialIndex and the saved tutorial progress,
 * is woven through these ready and game steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using UnityEngine.Purchasing;
using UniRx;
using UniRx.Triggers;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class ShopGame : MonoBehaviour
    {
        /// <summary>
        /// One prize slot: an item plus a quantity, where a negative quantity marks an unlimited
        /// prize.
        /// </summary>
        private class PrizeData
        {
            public PrizeData(ItemData item, int num)
            {
                Item = item;
                Num = num;
            }
            public ItemData Item { get; private set; }
            public int Num { get; private set; }

            public bool IsInfinity()
            {
                // Rare prizes and the top-row prize are created with -1, which makes this true and
                // the panels show an infinity count.
                return Num < 0;
            }
        }
        private MiniGameBase miniGame;
        /// <summary>
        /// Maps row number to prize. getPrizeList fills keys downward from 7, so with n prizes the
        /// keys run from 7 down to 8 - n, and row 1 never holds one.
        /// </summary>
        Dictionary<int, PrizeData> prize;
        /// <summary>
        /// Tallest row the stack reached, recomputed on each ready; 0 means no block sits above the
        /// ground row.
        /// </summary>
        private int highest;
        [SerializeField] Image Line;

        /// <summary>
        /// Index of the next tutorial line to show; TutorialEvent and its tap handler move it
        /// forward, and the play dialog's No button moves it back one.
        /// </summary>
        private int tutorialIndex;

        private void Awake()
        {
            // Loading the crane scene in Awake lets Start find its MiniGameBase with
            // FindObjectOfType.
            Singleton<SceneLoader>.Instance.LoadSceneAdditive(UnityScene.MiniGameBase);
        }
        void Start()
        {
            Singleton<SoundManager>.Instance.PlayBgm("sound/bgm_minigame");
            miniGame = FindObjectOfType<MiniGameBase>();
            // From here on, every crane state change runs this class's ChangeState.
            miniGame.ChangeStateMethod = ChangeState;
            UIUtil.CreateCoinWindow(new Vector2(17.5f, -15f), TextAnchor.UpperLeft, null);

            var buttons = GameObject.Find("PrizeButtons");

            //ここで景品一覧作成
            getPrizeList();

            var bottomY = GameObject.Find("Ground").GetComponent<RectTransform>().anchoredPosition.y;

            foreach (var pair in prize)
            {
                ButtonBuilder builder = new ButtonBuilder();
                builder.SetImage(pair.Value.Item.ImagePath);
                builder.SetSizeBySprite(50f, 50f);
                // Row key times 72, plus the ground y, minus half a row, centres each button on
                // its row. For key 3 and a ground y of -400, y is 216 - 400 - 36 = -220.
                builder.SetPosition(-100, pair.Key * MiniGameBase.BLOCK_SIZE + (bottomY - MiniGameBase.BLOCK_SIZE / 2));
                // Each lambda captures its own pair, because a foreach variable is scoped to a
                // single iteration.
                builder.SetAction(() => ShowPrizePanel("2d/image/system/window_info", pair.Value, "{0}", true));
                builder.SetParent(buttons);
                builder.Show();
            }
        }

        /// <summary>
        /// Shows the tutorial line at tutorialIndex in a button-less dialog, then advances the
        /// index. Each tap on the dialog runs the handler below, which either shows the next line
        /// or closes the dialog at steps where the player must act.
        /// </summary>
        private void TutorialEvent()
        {
            var text = new string[] {
                "コインを使って\nミニゲームを遊ぶことができます",
                "キューブを落として積み上げて\n右側の景品をゲットしよう！",
                "積んでキューブを遊ぶには\n<color=orange>1回につき1コイン</color>が必要です",
                "今回はチュートリアルですので\nコインをプレゼント！",
                "さっそくミニゲームで遊んでみよう！",
                "クレーンが動いている間に\n<color=orange>落下ボタン</color>をタップすると\nキューブがその場で落下します",
                "キューブを1つ落とすと\n1プレイが終了します",
                "景品を獲得するには\nキューブを積みあげる必要があります\nもう一度キューブを落としましょう",
                "クレーンの動きをよく見て\nさっき落としたステージキューブの\n上に重なるように落としてみよう！",
                "上手にキューブは落とせたかな？\n高い位置にある景品ほど\nレアなアイテムとなっているので\nがんばって積みあげてみましょう！",
                "欲しい景品の高さまで積み上げたり\nミニゲーム自体を終了させたい場合は\n右上の<color=orange>終了ボタン</color>を押してね",
                "景品の高さまで積んでいない状態で\n終了してもプレイ報酬として\nランダムにアイテムがもらえます",
                "ショップミニゲームの\nチュートリアルはこれで終わりです\nさらにコインをプレゼント！"
            };
            GameObject dialog = null;
            DialogBuilder builder = new DialogBuilder(DialogType.NoButton, true);
            builder.SetText(text[tutorialIndex]);
            builder.SetBg(PanelBuilder.DefaultColor, false);
            builder.SetOnCancel(() =>
            {
                var image = dialog.GetComponent<Image>();
                // A clear background means a finger hint is on screen; taps are ignored until the
                // one-second hint restores the colour.
                if (image.color == Color.clear)
                    return;
                else if (tutorialIndex == text.Length)
                {
                    Destroy(dialog);
                    SaveUtil.AddCoin(5);
                    Event.AdvanceTutorialProgress(true);
                    //7.コイン5枚受け取る (size=5)
                }
                else if (tutorialIndex == 5 || tutorialIndex == 6 || tutorialIndex == 8 || tutorialIndex == 9)
                {
                    if (GameObject.Find("finger") == null)
                    {
                        UIUtil.ShowFinger(new Vector2(0, 115), new Vector2(0.5f, 0f), 180, GameObject.Find("Buttons").transform);
                    }
                    Destroy(dialog);
                }
                else
                {
                    dialog.GetComponentInChildren<Text>().text = text[tutorialIndex];
                    if (tutorialIndex == 2)
                    {
                        GameObject window = dialog.transform.GetChild(0).gameObject;
                        window.SetActive(false);
                        image.color = Color.clear;
                        var buttons = GameObject.Find("PrizeButtons").transform;
                        var list = UIUtil.CreateEmpty(null, 0, 0);

                        for (var i = 0; i < buttons.childCount; i++)
                        {

                            UIUtil.ShowFinger((buttons.GetChild(i) as RectTransform).anchoredPosition - new Vector2(20, 0), new Vector2(1, 0), -90, list.transform);
                        }
                        RxUtil.DoAfter(1, () =>
                        {
                            Destroy(list);
                            window.SetActive(true);
                            image.color = PanelBuilder.DefaultColor;
                        });
                    }
                    else if (tutorialIndex == 3)
                    {
                        SaveUtil.AddCoin(5);
                        Event.AdvanceTutorialProgress(true);
                        //6.コイン5枚をもらう (tuto_stepを1進める size=5)
                    }
                    else if (tutorialIndex == 11)
                    {
                        GameObject window = dialog.transform.GetChild(0).gameObject;
                        window.SetActive(false);
                        image.color = Color.clear;
                        var finger = UIUtil.ShowFinger(new Vector2(-65, -65), Vector2.one);
                        RxUtil.DoAfter(1, () =>
                        {
                            Destroy(finger);
                            window.SetActive(true);
                            image.color = PanelBuilder.DefaultColor;
                        });
                    }
                    tutorialIndex++;
                }


            });
            dialog = builder.Show();
            dialog.name = "tutorial";
            // The dialog always opens on the current index and leaves it pointing at the next
            // line, which the tap handler reads.
            tutorialIndex++;

        }
        void Update()
        {
            switch (miniGame.state)
            {
                case MiniGameBase.STATE.ready:
                    // Back is only handled while waiting in ready. An open panel is closed first;
                    // only once the tutorial progress is at least 2 does Back act like the exit
                    // button.
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");
                        var panel = GameObject.Find("BlackPanel(Clone)");
                        if (panel != null)
                        {
                            Destroy(panel);
                        }
                        else if (Event.GetTutorialProgress() >= 2)
                            FinishButtonAction();
                    }


                    break;
                case MiniGameBase.STATE.game:
                    break;
                case MiniGameBase.STATE.finish:
                    break;
                case MiniGameBase.STATE.failed:
                    break;
            }
        }

        /// <summary>
        /// Runs after every crane state change, through ChangeStateMethod, and branches on the
        /// state the crane has just entered.
        /// </summary>
        void ChangeState()
        {
            switch (miniGame.state)
            {
                case MiniGameBase.STATE.ready:
                    // Shuffles the type-2 item ids and skins the next block with the first one the
                    // save data holds, so the block art varies between rounds.
                    var pushIds = Util.Shuffle(OdsData.GetItemIds(2));
                    foreach (var pushId in pushIds)
                    {
                        if (Singleton<SaveManager>.Instance.Data.IsHaveItem(pushId, 1))
                        {
                            miniGame.ChangeBlockImage(OdsData.GetItem(pushId));
                            break;
                        }
                    }
                    highest = 0;
                    foreach (var o in miniGame.objList)
                    {
                        // Rows are the block's y divided by 72 and rounded up. A y of 100 gives
                        // ceil(1.39) = 2, while a y of 0 or below leaves highest at its starting
                        // 0.
                        highest = Mathf.Max
                        (
                            highest,
                            Mathf.CeilToInt(o.GetComponent<RectTransform>().anchoredPosition.y / MiniGameBase.BLOCK_SIZE)
                        );
                    }
                    // GetPrizeLine(7).Key is 7 when the top prize exists, and 0 when the table is
                    // empty. The Count check keeps an empty table, already sent home by
                    // getPrizeList, from finishing.
                    if (highest >= GetPrizeLine(7).Key)
                    {
                        if (prize.Count != 0)
                            miniGame.ChangeState(MiniGameBase.STATE.finish);
                    }
                    else
                    {
                        // Finds the highest prize row at or below the stack. With prizes on rows 3
                        // to 7 and highest 4, line is 4; with highest 2, line is 0 and no marker
                        // line is drawn.
                        var lineKeyValue = GetPrizeLine(highest);
                        int line = lineKeyValue.Key;
                        if (line > 0)
                        {
                            var bottomY = GameObject.Find("Ground").GetComponent<RectTransform>().anchoredPosition.y;
                            Line.GetComponent<FlashAnimation>().Restart(true);
                            // The marker sits on the top edge of that row, one full row per step
                            // above the ground y.
                            Line.rectTransform.anchoredPosition = new Vector2(0, line * MiniGameBase.BLOCK_SIZE + bottomY);
                        }
                        SetPrizeButtonsEnabled(true);

                        // This container groups the round's play, prize-list and exit buttons;
                        // starting a play or exiting destroys it as one.
                        GameObject buttons = UIUtil.CreateEmpty("Buttons", 0, 0);
                        miniGame.ShowGoButton("2d/image/system/icon_play", delegate
                        {
                            DialogBuilder builder = new DialogBuilder(DialogType.YesNo, true);
                            builder.SetText("コインを消費してプレイしますか？");
                            builder.SetButtonListener(0, () =>
                            {
                                // A play costs one coin. Only a successful charge moves the crane
                                // to game, and otherwise a notice is shown and the buttons stay.
                                if (Util.UseCoin(1))
                                {
                                    miniGame.ChangeState(MiniGameBase.STATE.game);
                                    Singleton<SoundManager>.Instance.PlaySe("sound/se_coin");
                                    Destroy(buttons);
                                }
                                else
                                {
                                    DialogBuilder b = new DialogBuilder(DialogType.NoButton, true);
                                    b.SetText("コインが足りません…");
                                    b.Show();
                                }
                            });
                            // During the tutorial, declining steps the index back one and reopens
                            // the line that was showing.
                            if (Event.GetTutorialProgress() < 2)
                            { 
                                builder.SetButtonListener(1, () => {
                                    tutorialIndex--;
                                    TutorialEvent();
                                });
                            }
                            builder.Show();
                        }, buttons.transform);


                        ButtonBuilder prizeButtonBuilder = new ButtonBuilder();
                        prizeButtonBuilder.SetImage("2d/image/system/icon_goods");
                        prizeButtonBuilder.SetSizeBySprite();
                        prizeButtonBuilder.SetOrigin(TextAnchor.LowerCenter);
                        prizeButtonBuilder.SetPosition(220, 20);
                        prizeButtonBuilder.SetParent(buttons);
                        prizeButtonBuilder.SetAction(() =>
                        {
                            PanelBuilder builder = new PanelBuilder();
                            builder.WillDestroyOnClick(true);
                            builder.ShowCloseButton(true);
                            var panel = builder.Show();
                            ImageBuilder imageBuilder = new ImageBuilder("2d/image/system/window_info");
                            imageBuilder.SetSize(600, 700);
                            imageBuilder.SetParent(panel);
                            var window = imageBuilder.Show();
                            TextBuilder textBuilder = new TextBuilder("景品一覧");
                            textBuilder.SetParent(window);
                            textBuilder.SetFontSize(55);
                            textBuilder.SetOrigin(TextAnchor.UpperCenter);
                            textBuilder.SetPosition(0, -20);
                            textBuilder.ResizeForPreffedSize();
                            textBuilder.Show();
                            // Rows are listed from the top prize down: row i shows key 7 - i at y
                            // = 210 - 100 * i, which relies on keys running contiguously downward
                            // from 7.
                            for (var i = 0; i < prize.Count; i++)
                            {
                                var y = 210 - i * 100;
                                imageBuilder = new ImageBuilder("2d/image/system/minigame_bar");
                                imageBuilder.SetAnchorMin(0, 0.5f);
                                imageBuilder.SetAnchorMax(1, 0.5f);
                                imageBuilder.SetPosition(0, y + 50);
                                imageBuilder.SetParent(window);
                                imageBuilder.SetSize(-30, 5);
                                imageBuilder.Show();
                                var item = prize[7 - i].Item;
                                imageBuilder = new ImageBuilder(item.ImagePath);
                                imageBuilder.SetPosition(-230, y);
                                imageBuilder.NonRaycastTarget(true);
                                imageBuilder.SetSizeBySprite(80, 80);
                                imageBuilder.SetParent(window);
                                imageBuilder.Show();
                                var itemName = item.Name;
                                var itemType = item.GetItemType();
                                if (itemType == 1)
                                {
                                    itemName = "ステッカー\n" + itemName;
                                }
                                textBuilder = new TextBuilder(itemName);
                                textBuilder.SetFontSize(25);
                                textBuilder.SetPivot(0, 0.5f);
                                textBuilder.SetPosition(-170, y);
                                textBuilder.ResizeForPreffedSize();
                                textBuilder.SetParent(window);
                                textBuilder.SetAlinment(TextAnchor.MiddleLeft);
                                textBuilder.Show();
                                // Type-2 items show no count. Rare items read as unlimited, and
                                // others show a two-digit count.
                                if (itemType != 2)
                                {
                                    if (item.IsRare())
                                    {
                                        textBuilder = new TextBuilder("× ∞ ");
                                    }
                                    else
                                    {
                                        textBuilder = new TextBuilder("×" + Util.Zfill(prize[7 - i].Num, 2));
                                    }
                                    textBuilder.SetFontSize(25);
                                    textBuilder.SetParent(window);
                                    textBuilder.SetPosition(250, y);
                                    textBuilder.ResizeForPreffedSize();
                                    textBuilder.Show();
                                }
                            }
                        });
                        prizeButtonBuilder.Show();
                        if (Event.GetTutorialProgress() <= 1)
                        {
                            //一回目だったら
                            if (highest == 0)
                            {
                                switch (Event.GetTutorialProgress())
                                {
                                    case 0:
                                        tutorialIndex = 0;
                                        break;
                                    case 1:
                                        tutorialIndex = 4;
                                        //3.UIにゲームプレイボタン表示
                                        break;
                                }
                            }
                            TutorialEvent();
                            // While the tutorial has seen fewer than two drops, the break leaves
                            // this case early, so no back or exit button is added and the player
                            // cannot leave yet.
                            if(miniGame.objList.Count < 2)
                                break;
                        }
                        // With nothing stacked, leaving uses a back button that goes straight to
                        // failed; otherwise the exit button offers to end and claim a prize.
                        if (highest == 0)
                        {
                            prizeButtonBuilder = new ButtonBuilder();
                            prizeButtonBuilder.SetImage("2d/image/system/icon_back");
                            prizeButtonBuilder.SetOrigin(TextAnchor.LowerCenter);
                            prizeButtonBuilder.SetSizeBySprite();
                            prizeButtonBuilder.SetParent(buttons);
                            prizeButtonBuilder.SetPosition(-220, 25);
                            prizeButtonBuilder.SetAction(() =>
                            {
                                FinishButtonAction();
                            });
                            prizeButtonBuilder.Show();
                        }
                        else
                        {

                            miniGame.ShowFinishButton(FinishButtonAction, buttons.transform);
                        }
                    }
                    break;
                case MiniGameBase.STATE.game:
                    // At progress 1 each play shows the next tutorial line, which points at the
                    // fall button.
                    if (Event.GetTutorialProgress() == 1)
                    {
                        TutorialEvent();
                    }
                    // Prize buttons and the marker are hidden during a drop; the next ready turns
                    // them back on.
                    SetPrizeButtonsEnabled(false);
                    Line.enabled = false;



                    break;
                case MiniGameBase.STATE.finish:

                    SetPrizeButtonsEnabled(false);
                    Line.enabled = false;
                    // The 1.5-second delay keeps the finish banner on screen before the prize
                    // panel replaces it.
                    RxUtil.DoAfter(1.5f, () =>
                    {
                        Destroy(GameObject.Find("finishImage"));
                        // Null here means the stack never reached the lowest prize row, so a
                        // consolation item is chosen instead.
                        PrizeData data = GetPrizeLine(highest).Value;
                        //もし獲得景品がなかったらハズレ景品指定
                        if (data == null)
                        {
                            // Collects the non-rare prize ids so the random pick can avoid items
                            // already on the board and fall back to them only if nothing else
                            // fits.
                            List<int> keys = new List<int>(7);
                            foreach (var pair in prize)
                            {
                                if (!pair.Value.Item.IsRare())
                                {
                                    keys.Add(pair.Value.Item.Id);
                                }
                            }
                            var items = Util.Shuffle(OdsData.GetItemIds(-1));
                            for (var i = 0; i < items.Length; i++)
                            {
                                if (ItemData.GetItemType(items[i]) == 2)
                                {
                                    continue;
                                }
                                if (keys.Contains(items[i]))
                                {
                                    continue;
                                }
                                var item = IsCanGet(items[i]);
                                if (item != null)
                                {
                                    if (item.IsRare())
                                    {
                                        continue;
                                    }
                                    // The quantity is a small random amount capped by how many
                                    // more of that item the save can take.
                                    data = new PrizeData(item, Mathf.Min(Util.RandomInt(1, 3), SaveUtil.MaxAddItem(items[i])));
                                    break;
                                }
                            }
                            if (data == null)
                            {
                                if (keys.Count > 0)
                                {
                                    var id = Util.RandomChoice(keys.ToArray());
                                    data = new PrizeData(OdsData.GetItem(id), Mathf.Min(Util.RandomInt(1, 3), SaveUtil.MaxAddItem(id)));
                                }
                                else
                                {
                                    DialogBuilder builder = new DialogBuilder(DialogType.NoButton, true);
                                    builder.SetText("何も獲得できませんでした...");
                            var dialog = builder.Show();
                            dialog.OnDestroyAsObservable()
                            .Subscribe(_ =>
                            {
                                Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Home, 0.15f, 0.15f);
                            });
                                    return;
                                }
                            }
                        }
                        string format = "{0}\nをゲットしました";
                        if (data.Item.GetItemType() == 2)
                        {
                            format = "ストーリーモードで\n{0}が\n遊べるようになりました！";
                        }
                        // The item is saved before the panel appears; closing the panel reloads
                        // the scene for a fresh board.
                        SaveUtil.AddItem(data.Item.Id, data.Num, true);
                        var bg = ShowPrizePanel("2d/image/system/window_info", data, format);
                        Singleton<SoundManager>.Instance.PlaySe("sound/se_keihin");
                        bg.OnDestroyAsObservable()
                        .Subscribe(_ =>
                        {
                            Singleton<SceneLoader>.Instance.Reload(0.15f);
                        }).AddTo(this);

                    });

                    break;
                case MiniGameBase.STATE.failed:

                    // Failed leaves the mini game for the home scene without any reward.
                    Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Home, 0.15f, 0.15f);
                    break;
            }
        }

        /// <summary>
        /// Builds a click-to-close overlay holding an icon window with the count and a caption
        /// window with the formatted name; the caller watches the returned panel's destruction.
        /// </summary>
        private GameObject ShowPrizePanel(string windowPath, PrizeData data, string format, bool showCloseButton = false)
        {

            PanelBuilder builder = new PanelBuilder();
            if (showCloseButton)
            {
                builder.ShowCloseButton(true);
            }
            builder.WillDestroyOnClick(true);
            var panel = builder.Show();
            WindowBuilder windowBuilder = new WindowBuilder();
            windowBuilder.SetImage(windowPath);
            windowBuilder.SetParent(panel);
            windowBuilder.SetIcon(-1);
            windowBuilder.SetPosition(0, 70);
            windowBuilder.SetSize(400, 400);
            windowBuilder.NonRaycastTarget(true);
            // Type-2 items show no count; the rest show an infinity mark for unlimited prizes or a
            // two-digit quantity such as 03.
            if (data.Item.GetItemType() != 2)
            {
                if (data.IsInfinity())
                    windowBuilder.SetText("× ∞ ");
                else
#pragma warning disable
                    windowBuilder.SetText(string.Format("×{0:00}", data.Num));
#pragma warning restore
                windowBuilder.SetFontSize(35);
                windowBuilder.SetTextOffset(290, -300);
            }
            var window = windowBuilder.Show();
            var imageBuilder = new ImageBuilder(data.Item.ImagePath, -1, false);
            imageBuilder.SetParent(window);
            imageBuilder.SetSizeBySprite(256f, 256f);
            imageBuilder.Show();
#pragma warning disable
            // format receives the item name as {0}; the board buttons pass "{0}" so only the name
            // is shown.
            var itemName = string.Format(format, data.Item.Name);
#pragma warning restore
            if (data.Item.GetItemType() == 1)
            {
                itemName = "ステッカー\n" + itemName;
            }
            windowBuilder = new WindowBuilder();
            windowBuilder.SetImage("2d/image/system/window_info");
            windowBuilder.SetText(itemName);
            windowBuilder.SetParent(panel);
            windowBuilder.SetFontSize(35);
            windowBuilder.NonRaycastTarget(true);
            windowBuilder.SetPosition(0, -230);
            windowBuilder.SetSize(600, 150);
            windowBuilder.Show();
            return panel;
        }

        /// <summary>
        /// With nothing stacked there is no prize, so the crane goes straight to failed and the
        /// home scene; otherwise a Yes confirmation leads to finish.
        /// </summary>
        private void FinishButtonAction()
        {
            if (highest <= 0)
            {
                miniGame.ChangeState(MiniGameBase.STATE.failed);
                Destroy(GameObject.Find("Buttons"));
                return;
            }
            DialogBuilder builder = new DialogBuilder(DialogType.YesNo, true);
            builder.SetText("ミニゲームを終了しますか？\n積み上げた高さの景品が獲得できます");
            builder.SetButtonListener(0, () =>
            {
                miniGame.ChangeState(MiniGameBase.STATE.finish);
                Destroy(GameObject.Find("Buttons"));
            });
            builder.Show();
        }

        /// <summary>
        /// Turns the Button components under the prize row buttons on or off; their graphics stay
        /// visible.
        /// </summary>
        private void SetPrizeButtonsEnabled(bool enabled)
        {
            var buttons = GameObject.Find("PrizeButtons").GetComponentsInChildren<Button>();

            foreach (var b in buttons)
            {
                b.enabled = enabled;
            }
        }

        /// <summary>
        /// Walks down from start to row 1 and returns the first row holding a prize. If none is
        /// found the loop ends at 0 and the pair is (0, null), which callers treat as no prize.
        /// </summary>
        private KeyValuePair<int, PrizeData> GetPrizeLine(int start)
        {
            int line;
            PrizeData prize = null;
            for (line = start; line > 0; line--)
            {
                if (this.prize.ContainsKey(line))
                {
                    prize = this.prize[line];
                    break;
                }
            }
            return new KeyValuePair<int, PrizeData>(line, prize);
        }

        /// <summary>
        /// Fills up to six rows keyed 7, 6, 5 and so on: first obtainable rare items, then the
        /// first obtainable type-2 item forced onto row 7, then non-rare items until six rows are
        /// filled.
        /// </summary>
        private void getPrizeList()
        {

            prize = new Dictionary<int, PrizeData>();
            var items = Util.Shuffle(OdsData.GetItemIds(-1));


            //レアのやつらを取得する
            for (var i = 0; prize.Count < 6 && i < items.Length; i++)
            {

                if (ItemData.GetItemType(items[i]) == 2)
                {
                    continue;
                }
                var item = IsCanGet(items[i]);
                if (item != null && item.IsRare())
                {
                    // Key 7 - Count gives the first added prize row 7, the next row 6, and so on,
                    // so keys stay contiguous.
                    prize.Add(7 - prize.Count, new PrizeData(item, -1));
                }

            }
            //最高パーツ用
            var push = OdsData.GetItemIds(2);
            for (var i = 0; i < push.Length; i++)
            {
                var item = IsCanGet(push[i]);
                if (item != null)
                {
                    // Assigning by key replaces whatever rare item took row 7; if that row was
                    // empty, it adds one to Count, and later keys continue below it.
                    prize[7] = new PrizeData(item, -1);
                    break;
                }
            }
            //レアじゃないやつら
            for (var i = 0; prize.Count < 6 && i < items.Length; i++)
            {
                var item = IsCanGet(items[i]);
                if (item != null && !item.IsRare())
                {
                    // Non-rare prizes get a random count capped by how many more of that item the
                    // save can take.
                    prize.Add(7 - prize.Count, new PrizeData(item, Mathf.Min(Util.RandomInt(3, 7), SaveUtil.MaxAddItem(items[i]))));
                }
            }
            // With no obtainable prize left, the player is told so and returned home once the
            // dialog closes.
            if (prize.Count == 0)
            {
                DialogBuilder builder = new DialogBuilder(DialogType.Ok, true);
                builder.SetText("すべての景品を獲得済みです");
                builder.SetOnDestroy(() =>
                {
                    Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Home, 0.15f);
                });
                builder.Show();
            }
        }

        /// <summary>
        /// Returns the item only when the save can take one more of it and the item passes
        /// CanGet(10); otherwise returns null.
        /// </summary>
        private ItemData IsCanGet(int id)
        {
            if (!SaveUtil.CanAddItem(id, 1))
            {
                return null;
            }
            var item = OdsData.GetItem(id);
            if (item.CanGet(10))
            {
                return item;
            }
            else
            {
                return null;

            }
        }
    }

}
