/*
 * Runs the first-stage story tutorial. Awake decides whether it applies, Start builds a hidden
 * finger hint, and TutorialEvent opens a dialog group when the rounded player z reaches the eventZ
 * entry for the current progress, then schedules a repeating finger hint. ShowDialog steps through
 * the lines of text[progress] on each tap and increments progress when a group ends, so eventZ and
 * text stay aligned by index. Group 3 points the camera at a placed item, group 4 opens when that
 * item is destroyed, and CheckTutorialItem rewinds to group 3 if the player walks past the item.
 * After the last group the saved tutorial progress advances and the tutorial switches off, while
 * outside the tutorial Start may instead show a single notice on stage 1.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;
using Random = UnityEngine.Random;
namespace ZenmeVo
{
    public class StoryTutorial : com.valmeto.lib.core.Singleton<StoryTutorial>
    {
        /// <summary>
        /// X and z of the tutorial item; SetItem compares only these, copying y from each
        /// candidate.
        /// </summary>
        private static readonly Vector3 itemPos = new Vector3(0f, 0f, 65f);
        /// <summary>
        /// Rounded player z that opens the dialog group of the same index; the non-positive entry
        /// at index 4 means group 4 has no position trigger and opens when the item is destroyed
        /// instead.
        /// </summary>
        private readonly int[] eventZ = new[] { 24, 32, 49, 62, -1, 91 };
        /// <summary>
        /// One group of dialog lines per progress step; each tap in ShowDialog moves to the next
        /// line of the current group.
        /// </summary>
        private readonly string[][] text =
        {
            new []{
                "どうやらキティは\nりんごを買いにいくみたいです\n" +
                "無事にゴールまで連れていくために\n基本操作を覚えましょう！",
                "画面<color=orange>タップ</color>で前へ進みます"
            },
            new []{
                "障害物は<color=orange>フリック</color>で避けよう！\n"+"画面<color=orange>フリック</color>で前後左右に転がります",
            },
            new []{
                "<color=orange>タップ</color>と<color=orange>フリック</color>を上手に使って\n"+
                "車を避けながら先へ進みましょう！"
            },

            new []{
                "おや？",
                "<color=orange>アイテム</color>が落ちているみたいです\nせっかくなので拾ってみましょう",
            },
            new []{
                "キティが<color=orange>無敵状態</color>になりました！\n" +
                "無敵状態は少しの間だけ\n<color=orange>ダメージを受けなくなる</color>ようです",
                "ステージには便利なアイテムが\n"+
                "落ちていることがあるので\n"+
                "見つけたらぜひ拾ってみましょう！",
            },
            new []{
                "基本操作の説明はこれで終わりです",

                "キャラクターの体力が0になると\n" +
                "ゲームオーバーになってしまうので\n" +
                "注意してくださいね",

                "それでは改めてキティを\n"+
                "ゴールまで連れていきましょう！",
            }

        };
        /// <summary>
        /// Holds whichever stage of the hint is current (waiting for dialogs to close, the 3 s
        /// delay, or the repeat interval) so EndIdle can dispose it.
        /// </summary>
        private IDisposable fingerAnim;
        private GameObject finger;
        private PlayerController pc;
        /// <summary>
        /// Index of the current dialog group into both eventZ and text, running from 0 up to
        /// text.Length.
        /// </summary>
        private int progress;
        private GameObject item;

        public bool IsStoryTutorial { get; private set; }
        protected override void Awake()
        {

            // The tutorial runs only in story mode, on stage 0, while the saved tutorial progress
            // is still below 1.
            IsStoryTutorial = GameStatus.GuessGameMode() == GameMode.Story
                             && Event.GetTutorialProgress() < 1
                             && GameStatus.StageId == 0;
            base.Awake();
        }
        void Start()
        {
            if (!IsStoryTutorial)
            {
                // Saved tutorial progress 2 on stage 1 shows a two-page notice about camera
                // viewpoint changes instead of the tutorial.
                if (Event.GetTutorialProgress() == 2 && GameStatus.StageId == 1)
                {
                    GameObject dialog = null;
                    var changed = false;
                    var db = new DialogBuilder(DialogType.NoButton);
                    db.SetName("tutorial");
                    db.SetText("ステージによっては\n視点が変わることがあります");
                    db.SetBg(PanelBuilder.DefaultColor);
                    // The first cancel swaps in the side-view controls text and sets changed; the
                    // second destroys the dialog and advances saved progress, so the notice does
                    // not come back at that progress.
                    db.SetOnCancel(()=>
                    {
                        if (changed)
                        {
                            UnityEngine.Object.Destroy(dialog);
                            Event.AdvanceTutorialProgress();
                        }
                        else
                        {
                            dialog.GetComponentInChildren<Text>().text = 
                            "横視点では\n画面右側をタップすると右方向へ\n画面左側をタップすると左方向へ\n" +
                            "進みます";
                            changed = true;
                        }
                    });
                    dialog = db.Show();
                }
                return;
            }
            // The finger hint is built once, anchored near the bottom centre, and kept hidden
            // until TutorialEvent schedules it; it ignores raycasts so taps still reach the game.
            pc = Util.GetPlayerController();
            var fingerBulider = new ImageBuilder("2d/image/system/icon_finger");
            fingerBulider.SetSizeBySprite();
            fingerBulider.NonRaycastTarget(true);
            fingerBulider.SetAnchor(0.5f, 0.15f);
            finger = fingerBulider.Show();
            finger.SetActive(false);
        }

        private void SetItem()
        {
            // Picks the first placed item whose x and z equal itemPos exactly; y is ignored
            // because it is copied from the item itself.
            foreach (var it in StageItemSetter.Instance.EnumPlacedItems())
            {
                var pos = StoryTutorial.itemPos;
                pos.y = it.transform.position.y;
                if (pos == it.transform.position)
                {
                    item = it;
                    break;
                }
            }
            // Picking up the item during group 4 opens that group's dialog; in every case the
            // world-space finger marker built in ShowDialog is removed and the reference cleared.
            item.OnDestroyAsObservable().Subscribe(_ =>
            {
                if (progress == 4)
                {
                   ShowDialog();
                }
                UnityEngine.Object.Destroy(GameObject.Find("fingerParent"));
                item = null;
            }).AddTo(Util.GetMain());
        }
        public void TutorialEvent()
        {
            if (!IsStoryTutorial)
                return;
            // Progress values past the end of eventZ, or with a non-positive entry, never open a
            // dialog here.
            if (progress < eventZ.Length && eventZ[progress] > 0)
            {
                if (Mathf.RoundToInt(pc.transform.position.z) == eventZ[progress])
                {
                    ShowDialog();
                }
            }

            // The hint runs in three stages, each replacing fingerAnim: wait for the first frame
            // with no dialog, wait 3 s, then replay the animation at a fixed interval.
            fingerAnim = this.UpdateAsObservable().First(_ =>
            {
                return !IsShowingDialog;
            }).Subscribe(_ =>
            {
                fingerAnim = RxUtil.DoAfter(3f, () =>
                {
                    UnityAction action;
                    var fingerPos = (Vector2)finger.transform.localPosition;
                    float interval;
                    // Checks the tile one move ahead: if it is passable and the item check allows
                    // it, a tap is hinted, otherwise a flick.
                    var z = pc.transform.position + new Vector3(0, 0, pc.moveDistance);
                    z.y = 0.5f + Map.Instance.GetHeightForChar(Mathf.RoundToInt(z.x), Mathf.RoundToInt(z.z));
                    if (MapUtil.IsPassiblePosition(z, Arrow.Empty, false, false) && CheckTutorialItem(false))
                    {
                        action = () =>
                        {
                            // Tap gesture: the finger rises 35 units and squashes to 0.8 height in
                            // 0.2 s, then returns after a 1 s pause; it replays every 2 s.
                            LeanTween.moveLocalY(finger, fingerPos.y + 35f, 0.2f)
                                     .setOnComplete(() => {
                                         LeanTween.moveLocalY(finger, fingerPos.y, 0.3f)
                                                  .setDelay(1f);
                                     });
                            LeanTween.scaleY(finger, 0.8f, 0.2f)
                                     .setOnComplete(() => {
                                         LeanTween.scaleY(finger, 1f, 0.3f)
                                                  .setDelay(1f);
                                     });
                        };
                        interval = 2f;
                    }
                    else
                    {
                        // Flick gesture: starting at x = -200 the finger eases to +200 while y
                        // follows fingerPos.y - cos(x/200 * π/2) * 50, e.g. 50 lower at x = 0 and
                        // back at fingerPos.y at either end, so it traces a dipping arc.
                        float movePos = 200f;
                        fingerPos.x = movePos * -1f;
                        finger.transform.localPosition = fingerPos;
                        action = () =>
                        {
                            LeanTween.moveLocalX(finger, movePos, 1f)
                                     .setEaseInQuart()
                                     .setOnUpdate((Vector2 pos) =>
                                     {
                                         var x = finger.transform.localPosition.x;
                                         finger.transform.localPosition = 
                                         new Vector2(x, fingerPos.y - Mathf.Cos(x / movePos * Mathf.PI / 2) * 50f);
                                     })
                                     .setOnComplete(() =>
                                     {
                                         // Flipping the target sends the next replay, 1.5 s later,
                                         // back the other way.
                                         movePos *= -1f;
                                     });
                        };
                        interval = 1.5f;
                    }
                    finger.SetActive(true);
                    action();
                    fingerAnim = Observable.Interval(TimeSpan.FromSeconds(interval)).Subscribe(__ =>
                    {
                        action();
                    }).AddTo(this);
                });
            }, onError =>
            {
                return;
            });
        }

        public void EndIdle()
        {
            // Resets the finger only when a hint was scheduled, returning it to its anchored
            // origin and normal scale before hiding it.
            if (fingerAnim != null)
            {
                fingerAnim.Dispose();
                fingerAnim = null;
                LeanTween.cancel(finger);
                var rect = finger.GetComponent<RectTransform>();
                rect.anchoredPosition = Vector2.zero;
                rect.localScale = Vector2.one;
                finger.SetActive(false);
            }
        }

        public bool CheckTutorialItem(bool move = true)
        {
            if (!IsStoryTutorial)
                return true;
            // During group 4, a player whose z reaches or passes the item's z has missed it; false
            // is returned, and with move set the next frame rewinds progress to 3 and reopens that
            // group's second line so the item is pointed out again.
            if (progress == 4)
            {
                var pos = pc.transform.position;
                if (pos.z >= item.transform.position.z)
                {
                    if(move)
                    {
                        RxUtil.DoNextFrame(() =>
                        {
                            if (!IsShowingDialog)
                            {
                                progress--;
                                ShowDialog(1);
                                // Raises the reopened dialog so the item stays visible below it.
                                GameObject.Find("tutorial").transform.GetChild(0).localPosition = new Vector2(0f, 150f);
                            }
                        });
                    }
                    return false;
                }

            }
            return true;
        }

        public bool IsShowingDialog
        {
            get
            {
                // Both tutorial dialogs are created with the name "tutorial", so this scene-wide
                // lookup detects either of them.
                return GameObject.Find("tutorial") != null;
            }
        }
        void ShowDialog(int index = 0)
        {
            // Taps within the first 0.5 s after opening are ignored, so an earlier tap does not
            // skip a line.
            var wait = true;
            RxUtil.DoAfter(0.5f, () =>
            {
                wait = false;
            });
            GameObject dialog = null;
            Image image = null;
            var db = new DialogBuilder(DialogType.NoButton);
            db.SetName("tutorial");
            db.SetBg(PanelBuilder.DefaultColor);
            db.SetText(text[progress][index]);
            db.SetOnCancel(() =>
            {
                if (wait)
                    return;
                image = image ?? dialog.GetComponent<Image>();
                // A clear background marks the 1 s item reveal below, during which taps are
                // ignored.
                if (image.color == Color.clear)
                    return;
                if (index < text[progress].Length) 
                {
                    dialog.GetComponentInChildren<Text>().text = text[progress][index];
                    //アイテム取得チュートリアル
                    if (progress == 3 && index == 1)
                    {
                        //アイテムを画面に映す処理
                        SetItem();
                        // Reveal: the camera follows the item, and a world-space canvas one unit
                        // above it carries a finger marker. The dialog's background and first
                        // child are hidden for 1 s, and the child is raised to y 150.
                        CameraController.Get()
                            .ChangeFollowMode(item);
                        var fingerDb = new UIBuilder();
                        fingerDb.SetName("fingerParent");
                        fingerDb.SetScale(0.01f, 0.015f);
                        var fingerParent = fingerDb.Show();
                        fingerParent.transform.SetParent(null, false);
                        fingerParent.transform.position = item.transform.position + new Vector3(0f, 1f, 0f);
                        var c = fingerParent.AddComponent<Canvas>();
                        c.renderMode = RenderMode.WorldSpace;
                        c.worldCamera = Camera.main;

                        UIUtil.ShowFinger(Vector2.zero, 180f, fingerParent.transform);

                        image.color = Color.clear;
                        //アイテムを拾うアニメーションの処理
                        var child = dialog.transform.GetChild(0).gameObject;
                        child.transform.localPosition = new Vector2(0f, 150f);
                        child.SetActive(false);
                        RxUtil.DoAfter(1f, () => 
                        {
                            image.color = PanelBuilder.DefaultColor;
                            child.SetActive(true);
                        });

                        // Once the dialog closes, the camera returns to the mode chosen by the
                        // stage's ScrollType.
                        dialog.OnDestroyAsObservable().Subscribe(_ => 
                        {
                            switch (OdsData.GetStage(GameStatus.StageId).ScrollType)
                            {
                                case 1:
                                    CameraUtil.ChangeSyncPlayerZ();
                                    break;
                                case 2:
                                    CameraUtil.ChangeForceScroll();
                                    break;
                                default:
                                    CameraUtil.ChangeFollowPlayerDepth();
                                    break;
                            }
                        }).AddTo(Util.GetMain());

                    }
                    index++;
                }
                else
                {
                    UnityEngine.Object.Destroy(dialog);
                    progress++;
                    // After the last group the saved tutorial progress advances, the tutorial flag
                    // turns off, and the hint finger is stopped and destroyed.
                    if (progress >= text.Length)
                    {
                        Event.AdvanceTutorialProgress();
                        IsStoryTutorial = false;
                        EndIdle();
                        UnityEngine.Object.Destroy(finger);
                    }
                }
            });
            dialog = db.Show();
            index++;
        }
    }
}
