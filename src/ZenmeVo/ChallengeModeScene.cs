/*
 * Runs the challenge-mode character selection screen. Start builds a one-state StateManager whose
 * enter handler creates the header, the character list and the footer, and Update forwards each
 * frame to it after handling Escape. The footer's start button reads the selected character id
 * from the name of the scroll content's first child. Its check callback returns true only when the
 * scroll has settled at x == 0 and the save data holds that character's item, and a per-frame
 * subscription greys the button otherwise. While tutorial progress is zero, a four-message dialog
 * steps through its text on each cancel and then advances the progress.
 */
using com.valmeto.lib.core;
using System;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace ZenmeVo
{
    public class ChallengeModeScene : MonoBehaviour
    {
        // ハンドラ
        private Canvas canvas;
        private State topState;

        // Prefab or assets
        private GameObject bg;
        private GameObject headerUi;
        private GameObject footerUi;

        // 生成したUIオブジェクト
        private GameObject panelObjectGroup; // キャラクター選択の画面
        private GameObject startButton; // スタートボタン

        // その他変数
        private int currentCharId;

        private StateManager states;

        // オブジェクト破棄管理
        private readonly ObjectDestruction releasePool = new ObjectDestruction();

        void Start()
        {

            // InitStates must run first so that states exists before the first Update call uses
            // it.
            InitStates();

            // スイカバトルBGM再生
            Singleton<SoundManager>.Instance.PlayBgm("sound/bgm_play");

            canvas = Util.GetMainCanvas();

            // 背景の生成
            UIUtil.SetTiledBg(ref bg, "2d/image/system/home_bg");

            // アチーブメントの表示
            RxUtil.DoNextFrame(() =>
            {
                Singleton<Popup>.Instance.ShowAchievement(true);
            });

        }

        void Update()
        {

            // Escape押したらHomeBack
            if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("achievement") == null)
            {
                // SEを鳴らす
                Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");

                // DialogObjectがあったらいったん閉じる
                GameObject dialogObject = GameObject.Find("BlackPanel(Clone)");

                // An open dialog found by its clone name is closed first, so a second Escape is
                // needed to leave the screen.
                if (dialogObject != null)
                {
                    Destroy(dialogObject);
                }
                else
                {
                    // チュートリアル中でなければホームへ戻る
                    if (Event.GetTutorialProgress() != 0)
                    {
                        Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Home, 0.15f);
                    }
                }
            }

            states.Update();
        }

        void EnterTop()
        {

            // The stored id is passed through Util.Clip with bounds 0 and the character count
            // before it is used to build the list.
            currentCharId = Util.Clip(GameStatus.ChallengeCharId, 0, OdsData.GetCharCount());

            // ステージ情報を削除
            GameStatus.ClearStage();

            // ヘッダーの生成
            SetHeaderUi(ref headerUi);

            // スイカ選択画面の生成
            SetTopMainUi(ref panelObjectGroup);

            // 「スタート」ボタンの生成
            SetFooterUi(ref footerUi);
            // Only while tutorial progress is 0 is the explanation dialog shown.
            if (Event.GetTutorialProgress() == 0)
            {
                string[] message = {
                    "チャレンジモードは\n好きなキャラクターを選んで\nどこまで進めるか挑戦するモードです",
                    "ストーリーモードとは違って\n<color=orange>コンティニューはできない</color>ので注意！",
                    "選べるキャラクターは\n<color=orange>ストーリーモード</color>をクリアするか\n<color=orange>ショップのミニゲーム</color>で入手できます",
                    "キャラクターを選んで\nスタートボタンを押したら\nゲームスタートです！"
                };
                // phase is the index of the next message. Show displays message[0] and sets phase
                // to 1. Each cancel shows message[phase] and increments it. After message[3] is
                // shown, phase is 4, which equals Length, so the next cancel destroys the dialog
                // and advances the tutorial.
                int phase = 0;
                RxUtil.DoNextFrame(() =>
                {
                    // dialog is captured by the cancel closure and assigned by builder.Show before
                    // any cancel can reach it.
                    GameObject dialog = null;
                    // "NoButton"ダイアログを id:"tutorialDialog" で作成
                    var builder = new DialogBuilder(DialogType.NoButton);
                    builder.SetName("tutorialDialog");
                    // テキストを設定
                    builder.SetText(message[phase]);
                    // 背景はデフォルト色
                    builder.SetBg(PanelBuilder.DefaultColor);
                    // キャンセルでメッセージを進め、最後まで読んだら閉じる
                    builder.SetOnCancel(() =>
                    {
                        if (message.Length > phase)
                        {
                            dialog.GetComponentInChildren<Text>().text = message[phase];
                            phase++;
                        }
                        else
                        {
                            Destroy(dialog);
                            Event.AdvanceTutorialProgress(true);
                        }
                    });
                    // ダイアログを表示
                    dialog = builder.Show();
                    phase++;
                });
            }
        }

        void UpdateTop()
        {

        }

        void ExitTop()
        {
            // Leaving the top state destroys whatever has been registered with releasePool.
            releasePool.Destroy();
        }

        /**
         * 戦うスイカを選ぶ部品を生成
         */
        void SetTopMainUi(ref GameObject parent)
        {
            // Any previous list is destroyed so repeated calls leave only one list, rebuilt around
            // currentCharId.
            if (parent != null)
            {
                Destroy(parent);
            }

            parent = UIUtil.CreateSelectCharList(currentCharId);
        }

        void StartStage(int charId)
        {
            // The challenge game state is prepared before the Game scene is loaded.
            GameStatus.ReadyToChallengeGameMode(charId);
            Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Game, 0.15f, 0.15f);
        }

        void SetHeaderUi(ref GameObject go)
        {
            // The header is built once. Later calls keep the existing object.
            if (go != null)
            {
                return;
            }

            go = CreateHeaderUi();
        }

        private GameObject CreateHeaderUi()
        {
            GameObject header = UIUtil.CreateEmpty("header", 0, 0, null);
            UIUtil.CreateModeTitle("2d/image/system/title_challenge", header.transform);
            UIUtil.CreateCoinWindow(header.transform);
            return header;
        }

        void SetFooterUi(ref GameObject go)
        {
            // Like the header, the footer is built only once.
            if (go != null)
            {
                return;
            }

            go = CreateFooterUi();
        }

        private GameObject CreateFooterUi()
        {
            GameObject footer = UIUtil.CreateEmpty("footer", 0, 0, null);
            // This must run after SetTopMainUi, because the code below reads the ScrollController
            // content under panelObjectGroup.
            UIUtil.CreateHomeButton(footer, false);
            // スキン選択
            RectTransform container = panelObjectGroup.GetComponentInChildren<ScrollController>().content;
            // charId is shared by both callbacks. It stays -1 until the check passes, and the
            // start callback reads the value that check stored.
            int charId = -1;
            ButtonBuilder builder = new ButtonBuilder();
            builder.SetImage("2d/image/system/icon_start");
            builder.SetSizeBySprite();
            builder.SetOrigin(TextAnchor.LowerCenter);
            builder.SetPosition(0, 10);
            builder.SetAction(() =>
            {
                // スワイプが終わるまで押せない
                if (container.localPosition.x == 0)
                {
                    // 選ばれたスキンのIDを取得
                    charId = int.Parse(container.GetChild(0).name.Split('_')[1]);
                    // 持ってたら押せる
                    if (Singleton<SaveManager>.Instance.Data.IsHaveItem(Event.CharIdToItemId(charId), 1))
                    {
                        return true;
                    }
                }
                return false;
            }, () =>
            {
                // スタート処理
                StartStage(charId);
            }
            );
            // The returned Image is tinted by the subscription below. Where, Take(1) and Repeat
            // resubscribe after each match, so the tint is re-evaluated every frame the list rests
            // at x == 0. AddTo ties the subscription to both start and container.
            Image start = builder.Show<Image>();
            // 押せなかったら色を変える

            Observable.EveryUpdate()
            .Where(_ => container.localPosition.x == 0)
            .Take(1)
            .Repeat()
            .Subscribe(_ =>
            {
                // 選ばれたスキンのIDを取得
                int selectedId = int.Parse(container.GetChild(0).name.Split('_')[1]);
                // スタート色調変更
                if (Singleton<SaveManager>.Instance.Data.IsHaveItem(Event.CharIdToItemId(selectedId), 1))
                {
                    start.color = Color.white;
                }
                else
                {
                    start.color = Color.gray;
                }
            }).AddTo(start).AddTo(container);
            // The option button is added to the footer after the start button.
            UIUtil.CreateOptionButton(footer);
            return footer;
        }

        private void InitStates()
        {
            // The scene has a single state, whose enter, update and exit handlers are the Top
            // methods.
            topState = new State(s => s.SetHandlers(EnterTop, UpdateTop, ExitTop));
            states = new StateManager(topState);
        }


    }
}
