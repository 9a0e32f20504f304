/*
 * Builds the story-mode world select screen: a scrolling carousel with one page per world and four
 * stage buttons on each page, a stage popup with difficulty toggles and a start button, and a
 * footer story book for replaying comics that have been unlocked. Start sets up a single-state
 * machine whose enter handler picks the first world to show, then builds the header, the carousel
 * and the footer in that order, and may open tutorial dialogs. Update closes the topmost black
 * panel or returns to Home on Escape, then ticks the state machine. Several reactive subscriptions
 * wait until no objects named "achievement" or "tutorial" exist before they play the new-stage
 * animation, show the world-unlock dialog or open tutorial text. Static fields on GameStatus and
 * TestComicScene carry the chosen world, stage and comic between scenes.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine.UI;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class StoryModeScene : MonoBehaviour
    {
        private Canvas canvas;
        /// <summary>
        /// Destroyed in ExitTop when the top state is left.
        /// </summary>
        private ObjectDestruction releasePool = new ObjectDestruction();
        /// <summary>
        /// The only state this scene's state machine has.
        /// </summary>
        private State topState;
        private GameObject bg;
        /// <summary>
        /// World whose page appears first in the carousel. It is also the only world that can play
        /// the new-stage animation, and the world checked when deciding whether to show the unlock
        /// dialog.
        /// </summary>
        private int currentWorldId;

        /// <summary>
        /// The header and footer are built once and kept; SetHeaderUi and SetFooterUi return early
        /// when these are already set.
        /// </summary>
        private GameObject headerUi;
        private GameObject footerUi;

        /// <summary>
        /// Root object of the carousel. SetTopMainUi destroys and rebuilds it, and the footer's
        /// book button reads its ScrollController to find the visible page.
        /// </summary>
        private GameObject panelObjectGroup;

        /// <summary>
        /// InitStates runs first so that states exists before the first Update call ticks it.
        /// </summary>
        void Start()
        {
            InitStates();
            Singleton<SoundManager>.Instance.PlayBgm("sound/bgm_play");
            canvas = Util.GetMainCanvas();
            UIUtil.SetTiledBg(ref bg, "2d/image/system/home_bg");
            // The achievement popup opens one frame later. Many waits in this class hold back
            // until the object named "achievement" is gone.
            RxUtil.DoNextFrame(() => Singleton<Popup>.Instance.ShowAchievement(true));
        }

        void Update()
        {
            // Escape is ignored while an achievement popup is open.
            if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("achievement") == null)
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");

                // GameObject.Find only returns active objects. Hiding the first panel and
                // searching again therefore finds a second, stacked panel if one exists. That
                // panel is destroyed and the first is re-shown, so each press closes only one
                // panel.
                GameObject basePanel = GameObject.Find("BlackPanel(Clone)");
                if (basePanel != null)
                {
                    basePanel.SetActive(false);
                    var subPanel = GameObject.Find("BlackPanel(Clone)");
                    if (subPanel != null)
                    {
                        Destroy(subPanel);
                        basePanel.SetActive(true);
                    }
                    else
                    {
                        Destroy(basePanel);
                    }
                }
                else if (Event.GetTutorialProgress() >= 1)
                {
                    // When there is no panel to close, Escape goes to Home only once tutorial
                    // progress is at least 1; at progress 0 it only plays the cancel sound.
                    Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Home, 0.15f);
                }
            }
            // The state machine is ticked every frame, whether or not Escape was handled.
            states.Update();
        }

        private StateManager states;

        private void InitStates()
        {
            // Registers EnterTop, UpdateTop and ExitTop as the handlers of the single top state.
            topState = new State(s => s.SetHandlers(EnterTop, UpdateTop, ExitTop));
            states = new StateManager(topState);
        }

        private void EnterTop()
        {
            // After a comic, the world comes from TestComicScene.worldId, which StartStage or the
            // story book set before loading the comic. Otherwise it comes from GameStatus.WorldId.
            // Both values are clipped between 0 and the world count.
            if (GameStatus.previousSceneName == UnityScene.ComicScene.ToString())
            {
                currentWorldId = Util.Clip(TestComicScene.worldId, 0, OdsData.GetWorldCount());
            }
            else
            {
                currentWorldId = Util.Clip(GameStatus.WorldId, 0, OdsData.GetWorldCount());
            }
            GameStatus.ClearStage();

            // The order matters: CreateFooterUi reads the ScrollController under panelObjectGroup,
            // so SetTopMainUi must run before SetFooterUi.
            SetHeaderUi(ref headerUi);
            SetTopMainUi();
            SetFooterUi(ref footerUi);

            // Tutorial text is considered only at progress 0 or 1; TutorialEvent itself decides
            // which text, if any, to show.
            if (Event.GetTutorialProgress() <= 1)
            {
                TutorialEvent();
            }
        }

        /// チュートリアル
        private void TutorialEvent()
        {
            // At progress 0 the dialog gives the first instruction, and when it is destroyed a
            // finger points at the first stage. When world 0's stage progress is 1, it becomes a
            // two-page dialog driven by cancel. In every other case the method returns without
            // showing anything.
            DialogBuilder db = new DialogBuilder(DialogType.NoButton);
            db.SetName("tutorial");
            GameObject dialog = null;
            if (Event.GetTutorialProgress() == 0)
            {
                db.SetText("まずはストーリーモードを遊んで\n基本操作を覚えましょう！\nステージ1のアイコンをタップしてね");
                db.SetOnDestroy(() => UIUtil.ShowFinger(new Vector2(-180, -150)));
            }
            else if (Event.GetWorldStageProgress(0) == 1)
            {
                db.SetText("一度クリアしたステージは\n難易度が選択できるようになります");
                // Captured by the cancel handler: the first cancel swaps in the second page's
                // text, and the second cancel closes the dialog and advances the tutorial.
                bool changed = false;
                db.SetBg(PanelBuilder.DefaultColor, false);
                // dialog is assigned only inside the subscription below, so this handler relies on
                // the dialog having been shown before it can be cancelled.
                db.SetOnCancel(() =>
                {
                    if (changed)
                    {
                        Destroy(dialog);
                        Event.AdvanceTutorialProgress();
                    }
                    else
                    {
                        dialog.GetComponentInChildren<Text>().text
                            = "HARDはEASYに比べて\n少し難しくなっていますが\nぜひチャレンジしてみましょう！";
                        changed = true;
                    }
                });
            }
            else
            {
                return;
            }
            // Skip(1) ignores the first Update tick, and First fires on the first later frame with
            // no "achievement" object; only then is the dialog shown. Errors are discarded.
            this
                .UpdateAsObservable()
                .Skip(1)
                .First(_ => GameObject.Find("achievement") == null)
                .Subscribe(_ =>
                {
                    dialog = db.Show();
                },
                onError => { });
        }

        private void UpdateTop()
        {
        }

        private void ExitTop()
        {
            // Frees whatever was registered in releasePool when the top state exits.
            releasePool.Destroy();
        }

        /// <summary>
        /// Rebuilds the whole carousel. Pages start at currentWorldId and advance through every
        /// world; at tutorial progress 0 only that first page is built.
        /// </summary>
        void SetTopMainUi()
        {
            if (panelObjectGroup != null)
            {
                Destroy(panelObjectGroup);
            }

            // Separate cursor so that currentWorldId keeps naming the first page while the loop
            // moves forward.
            var worldIdCursor = currentWorldId;
            // ステージ画面
            var c = new CollectionBuilder(0);
            c.SetSize(580, 670);
            c.DisableBg(true);
            c.SetUiSpacing(75);
            c.SetPadding(40, 40, 0, 0);
            c.SetArrowPosition(-15, 0);
            c.InfinityScroll(true);
            for (var count = 0; count < OdsData.GetWorldCount(); count++)
            {
                // Copied per iteration so the button closures below capture this page's world and
                // not the cursor.
                var worldId = worldIdCursor;
                var wd = OdsData.GetWorld(worldId);
                var progress = Event.GetWorldStageProgress(worldId);
                // progress is the index of the next stage to play, clipped to -1..4, and -1 greys
                // out the whole page. For example, progress 2 enables stages 0, 1 and 2, tags
                // stage 2 NEW and greys stage 3; progress 4 enables all four stages with no NEW
                // tag.
                progress = Util.Clip(progress, -1, 4);
                Color color = Color.white;
                if (progress < 0)
                {
                    color = Color.gray;
                }
                var world = new ImageBuilder((GameObject)null);
                world.SetName($"World_{worldId}");
                world.SetSize(500, 670);
                world.SetAlpha(0);
                // パネル背景
                var worldPanel = new ImageBuilder(AppPath.GetWorldPanelPath(worldId));
                worldPanel.SetOrigin(TextAnchor.UpperCenter);
                worldPanel.SetColor(color);
                worldPanel.SetSize(400, 400);
                world.SetChild(worldPanel);
                // ワールド名
                var worldName = new ImageBuilder(AppPath.GetWorldNamePath(worldId));
                worldName.SetOrigin(TextAnchor.LowerCenter);
                worldName.SetPosition(0, 110);
                worldName.SetColor(color);
                worldName.SetSizeBySprite();
                world.SetChild(worldName);
                // キャラ名
                var worldCharName = new ImageBuilder(AppPath.GetCharNamePath(wd.CharIds));
                worldCharName.SetOrigin(TextAnchor.LowerCenter);
                worldCharName.SetColor(color);
                worldCharName.SetPosition(0, 60);
                worldCharName.SetSizeBySprite(330, 45);
                world.SetChild(worldCharName);
                // クローバー作成
                for (var i = 0; i < 4; i++)
                {
                    // Spaces the four buttons 120 apart: x is -180, -60, 60 and 180.
                    var x = i * 120 - 180;
                    var stageIndex = i;
                    // Unique name used to find the live button later, for example world 2, stage 3
                    // gives "Stage_203".
                    var buttonName = $"Stage_{worldId * 100 + i}";
                    var stage = new ButtonBuilder();
                    stage.SetName(buttonName);
                    stage.SetImage(AppPath.GetStageFlagPath(i));
                    stage.SetPosition(x, -120);
                    stage.SetSizeBySprite();
                    if (i <= progress)
                    {
                        // 新規ステージボタン
                        if (worldId == currentWorldId && i == progress && GameStatus.isNewStage)
                        {
                            RectTransform selected = null;
                            GameObject newImage = null;
                            // Runs at end of frame, after the button exists. It greys the button
                            // and hides its first child, kept as newImage, so that the animation
                            // below can reveal it.
                            RxUtil.DoEndOfFrame(() =>
                            {
                                selected = GameObject.Find(buttonName).GetComponent<RectTransform>();
                                selected.GetComponent<Image>().color = Color.gray;
                                newImage = selected.transform.GetChild(0).gameObject;
                                newImage.SetActive(false);
                            });
                            // ObserveEveryValueChanged emits its first value and then every
                            // change. After a 10-frame delay, First waits until neither an
                            // achievement nor a tutorial object exists, so the animation plays
                            // once, after the popups close.
                            this.ObserveEveryValueChanged(_ => GameObject.Find("achievement") == null && GameObject.Find("tutorial") == null)
                                .DelayFrame(10)
                                .First(_ => GameObject.Find("achievement") == null && GameObject.Find("tutorial") == null)
                                .Subscribe(_ =>
                                {
                                    // A clear full-screen panel blocks input for the rest of the
                                    // animation and is destroyed in the last callback.
                                    var pb = new PanelBuilder();
                                    pb.SetColor(Color.clear);
                                    var panel = pb.Show();
                                    LeanTween
                                        .color(selected, Color.white, 0.1f);
                                    LeanTween
                                        .scale(selected, new Vector2(1.5f, 1.5f), 0.1f)
                                        .setOnComplete(() =>
                                        {
                                            LeanTween
                                                .scale(selected, Vector2.one, 0.6f)
                                                .setDelay(0.3f)
                                                .setOnComplete(() =>
                                                {
                                                    newImage.SetActive(true);
                                                    Singleton<SoundManager>.Instance.PlaySe("sound/se_load");
                                                    Destroy(panel);
                                                });
                                        });
                                    Singleton<SoundManager>.Instance.PlaySe("sound/se_stage");
                                    // Cleared as soon as the animation starts, so a rebuild does
                                    // not replay it.
                                    GameStatus.isNewStage = false;
                                },
                                onError => { });
                        }
                        // Tapping an unlocked stage opens a popup that shows the stage title, the
                        // character, stickers, difficulty toggles and the start button.
                        stage.SetAction(() =>
                        {
                            var pb = new PanelBuilder();
                            pb.ShowCloseButton("2d/image/system/icon_close01");
                            pb.WillDestroyOnClick(true);
                            // During the first tutorial step, closing this panel runs
                            // TutorialEvent again.
                            if (Event.GetTutorialProgress() == 0)
                            {
                                pb.SetAction(() => TutorialEvent());
                            }
                            var panel = pb.Show();

                            // ウィンドウ
                            var window = new ImageBuilder("2d/image/system/window_info");
                            window.SetSize(600, 640);
                            window.SetPosition(0, -25);
                            window.SetEventTrigger(true);
                            window.SetParent(panel);
                            var wo = window.Show();

                            // ステージ表示
                            var title = new ImageBuilder("2d/image/system/message_window02");
                            title.SetParent(wo);
                            title.SetPosition(0, 335);
                            title.SetSizeBySprite();
                            title.Show();
                            var label_1 = new TextBuilder($"STAGE {stageIndex + 1}");
                            label_1.SetParent(wo);
                            label_1.SetFontSize(38);
                            label_1.SetPosition(-100, 340);
                            label_1.ResizeForPreffedSize();
                            label_1.Show();
                            var charId = OdsData.GetStage(worldId, stageIndex).CharId;
                            // キャラ名
                            var charName = new ImageBuilder(AppPath.GetCharNamePath(charId));
                            charName.SetSizeBySprite(190, 40);
                            charName.SetPosition(100, 340);
                            charName.SetParent(wo);
                            charName.Show();
                            // ステッカー表示
                            var stickerWindow = new ImageBuilder("2d/image/system/window_info");
                            stickerWindow.SetSize(400, 190);
                            stickerWindow.SetPosition(0, -80);
                            stickerWindow.SetEventTrigger(true);
                            stickerWindow.SetParent(wo);
                            stickerWindow.Show();
                            var charImage = new ImageBuilder(AppPath.GetCharFacePath(charId));
                            charImage.SetSizeBySprite(60, 60);
                            charImage.SetParent(wo);
                            charImage.SetPosition(-200, 220);
                            charImage.Show();
                            var label_2 = new TextBuilder("GETしたステッカー");
                            label_2.ResizeForPreffedSize();
                            label_2.SetParent(wo);
                            label_2.SetPosition(20, 220);
                            label_2.SetFontSize(45);
                            label_2.Show();
                            // 難易度選択
                            var label_3 = new TextBuilder("難易度選択");
                            label_3.ResizeForPreffedSize();
                            label_3.SetFontSize(30);
                            label_3.SetParent(wo);
                            label_3.SetPosition(0, -25);
                            label_3.Show();
                            // シール
                            GameObject[] stickers = null;
                            // Shows the normal-difficulty stickers first; the toggle callbacks
                            // replace the same stickers array when difficulty changes.
                            UIUtil.SetStickerImage(wo, OdsData.GetStage(worldId, stageIndex).ItemIds, ref stickers, 70, 150);
                            // Offset added to stageIndex: 0 for normal and 4 for hard, so hard
                            // stages sit four indices after their normal ones. For example, hard
                            // stage index 2 loads stage 6 of the world, both for stickers and in
                            // StartStage.
                            int difficult = 0;
                            
                            var toggleMenu = new TogglemenuBuilder();
                            toggleMenu.SetParent(wo);
                            Transform tf = null;
                            // j = 0 is the normal toggle at x -75 and j = 1 is the hard toggle at
                            // x 75.
                            for (int j = 0; j < 2; j++)
                            {
                                var isNormal = j == 0;
                                var toggleName = $"Toggle_{j}";
                                var spritePath = AppPath.GetDifficultyPath(isNormal, isNormal);
                                var buttonPosition = new Vector2(j * 150 - 75, -100);
                                // Hard is selectable only for a stage already cleared (stageIndex
                                // < progress); otherwise a greyed button with no action is added
                                // instead.
                                var active = isNormal || stageIndex < progress;
                                if (active)
                                {
                                    var button = new ImageBuilder(spritePath);
                                    button.SetName(toggleName);
                                    button.SetSizeBySprite();
                                    button.SetPosition(buttonPosition);
                                    Image image = null;
                                    // tf is assigned only after toggleMenu.Show below, so the live
                                    // Image is looked up a frame later. Until then image is null
                                    // and the callback skips the sprite swap.
                                    RxUtil.DoNextFrame(() =>
                                    {
                                        image = tf.Find(toggleName).GetComponent<Image>();
                                    });
                                    toggleMenu.AppendToggle(button, isActive =>
                                    {
                                        if (image != null)
                                        {
                                            // Swaps between the selected and unselected sprite for
                                            // this difficulty.
                                            image.sprite = ResourceManager.GetSprite(AppPath.GetDifficultyPath(isNormal, isActive));
                                        }
                                        if (isActive)
                                        {
                                            if (isNormal)
                                            {
                                                difficult = 0;
                                            }
                                            else
                                            {
                                                difficult = 4;
                                            }
                                            UIUtil.SetStickerImage(wo, OdsData.GetStage(worldId, stageIndex + difficult).ItemIds, ref stickers, 100, 150);
                                        }
                                    });
                                }
                                else
                                {
                                    var button = new ButtonBuilder();
                                    button.SetImage(spritePath);
                                    button.SetSizeBySprite();
                                    button.SetColor(Color.gray);
                                    button.SetPosition(buttonPosition);
                                    toggleMenu.SetChild(button);
                                }
                            }
                            tf = toggleMenu.Show<Transform>();

                            // スタートボタン
                            var start = new ButtonBuilder();
                            start.SetImage("2d/image/system/icon_start");
                            start.SetSizeBySprite();
                            start.SetOrigin(TextAnchor.LowerCenter);
                            start.SetPosition(0, 20);
                            start.SetParent(wo);
                            start.SetAction(() =>
                            {
                                // Reads difficult when tapped, so the last toggled difficulty is
                                // used.
                                StartStage(worldId, stageIndex + difficult);
                            });
                            start.Show();
                            // During the first tutorial step, the finger moves from the stage icon
                            // to the start button inside this panel.
                            if (Event.GetTutorialProgress() == 0)
                            {
                                Destroy(GameObject.Find("finger"));
                                UIUtil.ShowFinger(new Vector2(0, -300), panel.transform);
                            }
                        });
                    }
                    else
                    {
                        stage.SetColor(Color.gray);
                    }
                    world.SetChild(stage);

                    // NEW!
                    if (i == progress)
                    {
                        var text = new ImageBuilder("2d/image/system/txt_new");
                        text.SetSize(120, 40);
                        text.SetAnchor(0.5f, 0f);
                        text.SetPosition(0, 10);
                        text.NonRaycastTarget(true);
                        stage.SetChild(text);
                    }
                }

                // 王冠・大盾ステッカー表示
                if (Event.IsWorldCompletion(worldId))
                {
                    var name = $"Crown_{wd.CharId}";
                    var crown = default(ImageBuilder);
                    if (Event.IsAchievementCleared(300 + wd.CharId) && Event.IsAchievementCleared(350 + wd.CharId))
                    {
                        crown = new ImageBuilder("2d/image/system/icon_sticker_g");
                    }
                    else
                    {
                        crown = new ImageBuilder("2d/image/system/icon_sticker_b");
                        
                        // Polls every frame until both achievements are cleared, then swaps the
                        // sprite both in the builder and on the live object found by name.
                        // FirstOrDefault ends the subscription after that first match.
                        Observable.EveryUpdate()
                            .FirstOrDefault(_ => Event.IsAchievementCleared(300 + wd.CharId) && Event.IsAchievementCleared(350 + wd.CharId))
                            .Subscribe(_ =>
                            {
                                world.RemoveChild(crown);
                                crown.SetSprite("2d/image/system/icon_sticker_g");
                                world.SetChild(crown);
                                var image = GameObject.Find(name);
                                if (image != null)
                                {
                                    image.GetComponent<Image>().sprite = ResourceManager.GetSprite("2d/image/system/icon_sticker_g");
                                }
                            });
                    }
                    crown.SetName(name);
                    crown.SetOrigin(TextAnchor.LowerCenter);
                    crown.SetPosition(-220, 65);
                    crown.SetSizeBySprite();
                    world.SetChild(crown);
                }
                // 前提条件文
                var label = new TextBuilder(OdsData.GetChar(wd.CharId).Ability);
                label.SetOrigin(TextAnchor.LowerCenter);
                label.SetFontSize(25);
                label.SetAlinment(TextAnchor.MiddleCenter);
                label.SetSize(500, 50);
                label.SetOutline(new Color32(128, 0, 0, 192), 2);
                label.SetColor(Color.white);
                world.SetChild(label);
                c.AppendBuilder(world);
                // At tutorial progress 0 the loop stops after the first page.
                if (Event.GetTutorialProgress() == 0)
                {
                    break;
                }
                else
                {
                    // Moves the cursor to the next world, with WorldCount - 1 as Util.Incr's upper
                    // bound, so pages follow in order after the starting world.
                    worldIdCursor = Util.Incr(worldIdCursor, OdsData.GetWorldCount() - 1);
                }
            }

            panelObjectGroup = c.Show();

            // 背面板
            var board = new ImageBuilder((GameObject)null);
            board.SetParent(panelObjectGroup);
            board.SetOrigin(TextAnchor.LowerCenter);
            board.SetColor(new Color32(252, 151, 196, 255));
            board.SetSize(800, 50);
            // SetAsFirstSibling draws the board behind the pages.
            board.Show<Transform>().SetAsFirstSibling();

            // 解放
            if (GameStatus.isWorldClear)
            {
                var worldIds = OdsData.GetWorldIds();
                // The unlock dialog is shown only when world currentWorldId + 1 exists and its
                // Condition is the world just cleared.
                if (Array.IndexOf(worldIds, currentWorldId + 1) >= 0 && OdsData.GetWorld(currentWorldId + 1).Condition == currentWorldId)
                {
                    this.UpdateAsObservable()
                        .Skip(1)
                        .First(_ => GameObject.Find("achievement") == null)
                        .Subscribe(_ =>
                        {
                            var pb = new PanelBuilder();
                            pb.SetColor(Color.clear);
                            var panel = pb.Show();
                            // Invokes the click handler of the Button on the group's fourth child,
                            // with input blocked by the clear panel.
                            panelObjectGroup.transform.GetChild(3).GetComponent<Button>().onClick.Invoke();
                            // 成功するまでDelayとUpdateをかける
                            this.ObserveEveryValueChanged(__ => panelObjectGroup.GetComponentInChildren<ScrollController>().content.anchoredPosition.x == 0)
                                .Skip(1)
                                .First(isTrue => isTrue)
                                .DelayFrame(10)
                                .Subscribe(__ =>
                                {
                                    Destroy(panel);
                                    var db = new DialogBuilder(DialogType.Ok);
                                    db.SetText($"{OdsData.GetWorld(currentWorldId + 1).Name}が\n遊べるようになりました");
                                    db.Show();
                                    Singleton<SoundManager>.Instance.StopSe();
                                    Singleton<SoundManager>.Instance.PlayMe("sound/se_world_01");
                                },
                                onError => { });
                        },
                        onError => { });
                }
                // Both flags are reset even when no unlock dialog is shown, which also suppresses
                // the new-stage animation on the next rebuild.
                GameStatus.isWorldClear = false;
                GameStatus.isNewStage = false;
            }
        }

        /// <summary>
        /// Maps stage index to a comic: index 0 gives comic 1, index 3 gives comic 2, and every
        /// other index, including hard indices 4 to 7, gives none.
        /// </summary>
        void StartStage(int worldId, int stageIndex)
        {
            var comicId = 0;
            switch (stageIndex)
            {
                case 0:
                    comicId = 1;
                    break;
                case 3:
                    comicId = 2;
                    break;
                default:
                    comicId = -1;
                    break;
            }

            var curStaId = OdsData.GetWorldStageId(worldId, stageIndex);
            StageData stageData = OdsData.GetStage(curStaId);
            // An unknown stage id does nothing: no state is changed and no scene is loaded.
            if (stageData == null)
            {
                return;
            }
            // Stores the selection before any scene load so that the next scene can read it.
            GameStatus.ReadyToStoryGameMode(worldId, stageIndex, curStaId);

            // コミックシーン
            Enum sceneName;
            var isWinComic = comicId > 0;
            // The comic plays only if it is the next unseen one. For example, with comic progress
            // 0, stage 0 gives comic 1, so the comic scene loads; with progress 1 the same stage
            // goes straight to the game.
            if (isWinComic && comicId == Event.GetWorldComicProgress(worldId) + 1)
            {
                TestComicScene.worldId = worldId;
                TestComicScene.comicId = comicId;
                sceneName = UnityScene.ComicScene;
            }
            // ゲームシーンへ
            else
            {
                sceneName = UnityScene.Game;
            }
            Singleton<SceneLoader>.Instance.LoadScene(sceneName, 0.15f, 0.15f);
        }

        private void SetHeaderUi(ref GameObject go) { if (go != null) { return; } go = CreateHeaderUi(); }

        private GameObject CreateHeaderUi()
        {
            var go = UIUtil.CreateEmpty("header");

            UIUtil.CreateModeTitle("2d/image/system/title_story", go.transform);
            UIUtil.CreateCoinWindow(go.transform);

            return go;
        }

        private void SetFooterUi(ref GameObject go) { if (go != null) { return; } go = CreateFooterUi(); }

        private GameObject CreateFooterUi()
        {
            var go = UIUtil.CreateEmpty("footer");

            var home = UIUtil.CreateHomeButton(go, Event.GetTutorialProgress() == 0);
            UIUtil.CreateOptionButton(go, null);

            // Captured once; the book's action compares its position to tell whether scrolling has
            // settled.
            var content = panelObjectGroup.GetComponentInChildren<ScrollController>().content;

            // お話帳
            var book = new ButtonBuilder();
            book.SetImage("2d/image/system/icon_story_book");
            book.SetOrigin(TextAnchor.LowerCenter);
            book.SetPosition(0, 10);
            book.SetSizeBySprite();
            book.SetParent(go);

            // During the first tutorial step the book is greyed and has no action.
            if (Event.GetTutorialProgress() != 0)
            {
                book.SetAction(() =>
                {
                    // Taps are ignored while the carousel is mid-scroll (x not 0).
                    if (content.localPosition.x != 0)
                    {
                        return;
                    }
                    // Takes the world id from the first content child's name, for example
                    // "World_3" splits to give 3.
                    var worldId = int.Parse(panelObjectGroup.GetComponentInChildren<ScrollController>().content.GetChild(0).name.Split('_')[1]);
                    var wd = OdsData.GetWorld(worldId);
                    var pb = new PanelBuilder();
                    pb.WillDestroyOnClick(true);
                    pb.ShowCloseButton(true);
                    var panel = pb.Show();
                    UIUtil.CreateModeTitle("2d/image/system/title_story_book", panel.transform);
                    var title = new ImageBuilder("2d/image/system/message_window02");
                    title.SetParent(panel);
                    title.SetSizeBySprite();
                    title.SetPosition(0, 300);
                    var titleWindow = title.Show();
                    var world = new ImageBuilder(AppPath.GetWorldNamePath(worldId));
                    world.SetParent(titleWindow);
                    world.SetPosition(-100, 7.5f);
                    world.SetSizeBySprite(190, 120);
                    world.Show();
                    var charName = new ImageBuilder(AppPath.GetCharNamePath(wd.CharIds));
                    charName.SetParent(titleWindow);
                    charName.SetPosition(100, 7.5f);
                    charName.SetSizeBySprite(190, 35);
                    charName.Show();
                    var window = new ImageBuilder("2d/image/system/story_book_window");
                    window.SetPosition(0, -30);
                    window.SetParent(panel);
                    window.SetEventTrigger(true);
                    window.SetSizeBySprite();
                    GameObject windowObj = window.Show();
                    var layout = new LayoutGroupBuilder(LayoutGroupType.Vertical);
                    layout.SetSpace(30);
                    layout.SetSize(450, 270);
                    layout.SetParent(windowObj);
                    // Three comic slots. A slot is readable when its number is at or below the
                    // world's comic progress; otherwise it shows a placeholder label and has no
                    // action.
                    for (int i = 0; i < 3; i++)
                    {
                        var switchButton = new ButtonBuilder();
                        switchButton.SetImage("2d/image/system/story_button");
                        switchButton.SetSizeBySprite();
                        var num = i + 1;
                        if (num <= Event.GetWorldComicProgress(worldId))
                        {
                            switchButton.SetLabel(wd.ComicTitles[i], false);
                            switchButton.SetAction(() =>
                            {
                                var db = new DialogBuilder(DialogType.YesNo);
                                db.SetText("このコミックを読みますか？");
                                // Button 0 is the yes answer: it stores the world and comic in
                                // TestComicScene and loads the comic scene.
                                db.SetButtonListener(0, () =>
                                {
                                    TestComicScene.worldId = worldId;
                                    TestComicScene.comicId = num;
                                    Singleton<SceneLoader>.Instance.LoadScene(UnityScene.ComicScene, 0.15f, 0.15f);
                                });
                                db.Show();
                            });
                        }
                        else
                        {
                            switchButton.SetLabel("???????????????", false);
                        }
                        switchButton.SetFontSize(30);
                        layout.SetChild(switchButton);
                    }
                    layout.Show();
                });
            }
            else
            {
                // Greyed and left without an action while tutorial progress is 0.
                book.SetColor(Color.gray);
            }
            book.Show();

            return go;
        }
    }
}
