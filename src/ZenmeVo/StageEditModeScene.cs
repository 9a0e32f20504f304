/*
 * Portrait edit-mode screen run through a StateManager whose single top state builds a header, a
 * footer and a centre panel when entered. The centre panel lists saved private QR stage images in
 * an infinitely scrolling collection, with page numbers plus share and delete buttons. The
 * footer's create button requires at least three stage cubes across all stage items, then offers
 * sticker shooting before stage editing. Tutorial progress gates much of this: progress 0 or 1
 * runs a tap-through dialog sequence, which grants cubes and advances progress. Below 2, share and
 * delete are greyed out and Escape cannot leave the screen.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Anchan828;
using UniRx;
using UniRx.Triggers;
using com.valmeto.lib.core;

namespace ZenmeVo
{
	public class StageEditModeScene : MonoBehaviour
	{
    Canvas canvas;
    State topState;
    ObjectDestruction releasePool = new ObjectDestruction();

    GameObject bg;
    GameObject headerUi;
    GameObject footerUi;
    GameObject centerUi;
    /// <summary>
    /// Index of the next tutorial message: TutorialEvent shows text[tutorialIndex] and then
    /// increments it, so between taps it points one past the message on screen.
    /// </summary>
    int tutorialIndex = 0;
    StateManager states;

    void Start () {
      Util.SetPortrait();
      InitStates();
      SoundManager.Instance.PlayBgm("sound/bgm_edit", true);
      canvas = Util.GetMainCanvas(true);
      UIUtil.SetTiledBg(ref bg, "2d/image/system/home_bg");
    }

    void Update () {
      if (Input.GetKeyDown(KeyCode.Escape)) {
        SoundManager.Instance.PlaySe("sound/se_cancel");
        var dialog = GameObject.Find("BlackPanel(Clone)");
        if (dialog != null) {
          Destroy(dialog);
        } else if (Event.GetTutorialProgress() > 1) {
          SceneLoader.Instance.LoadScene(UnityScene.Home);
        }
      }

      states.Update();
    }

    void EnterTop () {
      SetHeaderUi(ref headerUi);
      SetFooterUi(ref footerUi);
      SetCenterUi(ref centerUi);

      // チュートリアルステージ(任意)
      if (Event.GetTutorialProgress() <= 1) {
        switch (Event.GetTutorialProgress()) {
        case 0:
          tutorialIndex = 0;
          break;
        case 1:
          tutorialIndex = 5;
          break;
        }
        TutorialEvent();
      }
    }

    /// <summary>
    /// Trace from progress 0: messages 0 to 5 show on successive taps. Showing 5 grants cubes and
    /// advances progress. The next tap (index 6) closes the dialog and points a finger at the
    /// create button. Pressing create at progress 1 calls this again for messages 6 to 8. The tap
    /// at index 9 closes it and opens the create flow.
    /// </summary>
    void TutorialEvent () {
      var text = new string[]
      {
        "エディットモードではオリジナルの\nステージを作ることができます",
        "作成したステージは\n中央の画像のような形で保存されます",
        "保存したステージは\nQRモードから遊ぶことができます",
        "ステージを作るには1回につき\nステージキューブが<color=orange>最低3個</color>必要です",
        "今回はチュートリアルなので\nステージキューブをプレゼント！",
        "さっそくステージを作ってみましょう！",
        "ステージの作成を始める前に\n写真を撮ってオリジナルの\n<color=orange>ステッカーを作る</color>ことができます",
        "これはステージ作成後に貼ることが\nできるのですが、作成した場合は\n必ず使用しなければなりませんので\n注意してくださいね",
        "今回は試しに写真を撮って\nステッカーを作ってみましょう！"
      };
      GameObject dialog = null;
      dialog = new DialogBuilder(DialogType.NoButton)
        .SetName("tutorial")
        .SetText(text[tutorialIndex])
        .SetBg(PanelBuilder.DefaultColor, false)
        .SetOnCancel(() => {
          // While the index-2 finger demo runs the panel is transparent, and taps are ignored
          // until the colour is restored.
          var image = dialog.GetComponent<Image>();
          if (image.color == Color.clear) {
            return;
          }
          // Indices 6 and 9 end a run of messages: the dialog is removed and a finger is shown
          // instead of another text.
          if (tutorialIndex == 6 || tutorialIndex == 9) {
            Destroy(dialog);
            Vector2 pivot;
            float rotate = 0;
            Vector2 offset;
            if (tutorialIndex == 6) {
              offset = new Vector2(0f, 110f);
              pivot = new Vector2(0.5f, 0f);
              rotate = 180f;
            } else {
              offset = new Vector2(0f, -25f);
              pivot = new Vector2(0.3f, 0.3f);
              CreateButtonAction();
            }
            UIUtil.ShowFinger(offset, pivot, rotate);
            return;
          }

          dialog.GetComponentInChildren<Text>().text = text[tutorialIndex];

          // Hides the message window for one second so the finger can point at the centre image,
          // then restores the panel colour and window.
          if (tutorialIndex == 2) {
            var window = dialog.transform.GetChild(0).gameObject;
            window.SetActive(false);
            image.color = Color.clear;
            var finger = UIUtil.ShowFinger(new Vector2(0, -200));
            RxUtil.DoAfter(1f, () => {
              Destroy(finger);
              image.color = PanelBuilder.DefaultColor;
              window.SetActive(true);
            });
          }

          if (tutorialIndex == 5) {
            // Gives 10 cubes spread over the first six stage item ids via i % 6. Ids 0 to 3 get
            // two each and ids 4 and 5 get one each. At least six ids must exist.
            var ids = OdsData.GetItemIds(ItemData.TypeStage);
            for (int i = 0; i < 10; i++) {
              SaveUtil.AddItem(ids[i % 6], 1, false);
            }

            Singleton<SaveManager>.Instance.Save();
            // After this, the create button's progress-1 branch continues the tutorial from
            // message 6.
            Event.AdvanceTutorialProgress();
          }

          tutorialIndex++;
        })
        .Show();
      // Makes the first tap show the following message rather than repeat the opening one.
      tutorialIndex++;
    }

    void UpdateTop () {}

    void ExitTop () {
      releasePool.Destroy();
    }
    
    // ヘッダー UIの作成
    void SetHeaderUi (ref GameObject go) {
      if (go != null) {
        return;
      }
      go = CreateHeaderUi(); 
    }

    GameObject CreateHeaderUi () {
      var go = UIUtil.CreateEmpty("header");
      UIUtil.CreateModeTitle("2d/image/system/title_edit", go.transform);
      UIUtil.CreateCoinWindow(go.transform);
      return go;
    }

    // フッター UIの作成
    void SetFooterUi (ref GameObject go) {
      if (go != null) {
        return;
      }
      go = CreateFooterUi();
    }

    GameObject CreateFooterUi () {
      var go = UIUtil.CreateEmpty("footer");
      var homeButton = UIUtil.CreateHomeButton(go, Event.GetTutorialProgress() <= 1).gameObject;
      var playButton = new ButtonBuilder()
        .SetImage("2d/image/system/icon_create")
        .SetSizeBySprite()
        .SetOrigin(TextAnchor.LowerCenter)
        .SetPosition(0, 10)
        .SetAction(() => {
          // At progress 1 the create button continues the tutorial dialogs instead of starting the
          // create flow.
          if (Event.GetTutorialProgress() == 1) {
            Destroy(GameObject.Find("finger"));
            TutorialEvent();
          } else {
            CreateButtonAction();

            if (Event.GetTutorialProgress() == 2) {
              UIUtil.ShowFinger(new Vector2(0, -25), new Vector2(0.3f, 0.3f));
            }
          }
        })
        .Show();
      UIUtil.CreateOptionButton(go, null);

      return go;
    }

    /// <summary>
    /// Sums owned counts across stage item ids and stops at the first id where the total reaches 3.
    /// Example: counts 1, 0, 2 reach 3 on the third id and open the dialog. If the loop ends below
    /// 3, the not-enough-cubes dialog shows instead.
    /// </summary>
    void CreateButtonAction () {
      int itemCount = 0;
      foreach (var itemId in OdsData.IterItemIds(ItemData.TypeStage)) {
        itemCount += Singleton<SaveManager>.Instance.Data.GetItemCount(itemId);
        if (itemCount >= 3) {
          var dialog = new DialogBuilder(DialogType.YesNo)
            .SetText("オリジナルステッカーを撮影しますか？")
            .SetButtonListener(0, () => {
              SceneLoader.Instance.LoadScene(UnityScene.OriginalStickerMaking);
            })
            .SetButtonListener(1, () => {
              // Declining at progress 1 re-points the finger and steps the index back, so the next
              // create press repeats the last message. At progress 2 it only removes the finger.
              // Only later progress goes straight to stage editing.
              switch (Event.GetTutorialProgress()) {
              case 1:
                Destroy(GameObject.Find("finger"));
                UIUtil.ShowFinger(new Vector2(0f, 110f), new Vector2(0.5f, 0f), 180);
                tutorialIndex--;
                break;
              case 2:
                Destroy(GameObject.Find("finger"));
                break;
              default:
                SceneLoader.Instance.LoadScene(UnityScene.EditGame);
                break;
              }
            });
          // The cancel handler is attached only during the tutorial, undoing the finger and index
          // the same way as declining.
          if (Event.GetTutorialProgress() <= 2) {
            dialog.SetOnCancel(() => {
              Destroy(GameObject.Find("finger"));
              if (Event.GetTutorialProgress() == 1) {
                UIUtil.ShowFinger(new Vector2(0f, 110f), new Vector2(0.5f, 0f), 180);
                tutorialIndex--;
              }
            });
          }
          dialog.Show();

          return;
        }
      }
      new DialogBuilder(DialogType.Ok)
        .SetText("ステージを作成するための\nキューブが足りません...")
        .Show();
    }

    // センター UIの作成
    void SetCenterUi (ref GameObject go) {
      if (go != null) {
        return;
      }
      go = CreateCenterUi();
    }

    GameObject CreateCenterUi () {
      var go = UIUtil.CreateEmpty("center");

      // ファイルの取得
      var snf = FileUtil.CreatePrivateQrFileManager();
      // RenameAll runs on the private store when the centre panel is destroyed, after any
      // deletions made through it.
      go.OnDestroyAsObservable()
        .Subscribe(_ => {
          snf.RenameAll();
        });

      // ステージ参照用コレクション
      var builder = new CollectionBuilder(0)
        .SetParent(go)
        .SetSize(500f, 397f)
        .SetUiSpacing(50f)
        .DisableBg(true)
        .InfinityScroll()
        .SetPosition(0, -10f)
        .SetArrowPosition(30, 0);

      // One image per stored file, named after the file; share and delete read that name back from
      // the collection's first content child.
      var fileCount = snf.GetFileCount();
      var fileInfos = snf.GetFileInfos();
      for (int i = 0; i < fileCount; i++) {
        builder.AppendBuilder(new RawImageBuilder(fileInfos[i].FullName, true)
          .SetName(fileInfos[i].Name)
          .SetSize(500, 397));
      }

      // ページ表示
      var collectionController = builder
        .Show()
        .GetComponentInChildren<ScrollController>();

      new ImageBuilder("2d/image/system/slash_01", -1, false)
        .SetSize(20, 40)
        .SetPosition(0, -270)
        .Show();

      var pageImage = new NumberImageBuilder(2, collectionController.page)
        .SetPivot(1f, 0.5f)
        .SetPosition(-25f, -270)
        .SetSize(50, 40)
        .Show<NumberImageController>();
      collectionController
        .ObserveEveryValueChanged(a => a.page)
        .Subscribe(page => {
          pageImage.Number = page;
        })
        .AddTo(collectionController)
        .AddTo(pageImage);

      var maxPageImage = new NumberImageBuilder(2, collectionController.maxPage)
        .SetPivot(0f, 0.5f)
        .SetPosition(25f, -270)
        .SetSize(50, 40)
        .Show<NumberImageController>();
      collectionController
        .ObserveEveryValueChanged(a => a.maxPage)
        .Subscribe(maxPage => {
          maxPageImage.Number = maxPage;
        })
        .AddTo(collectionController)
        .AddTo(maxPageImage);

      Image deleteButton = null;
      var shareButtonBuilder = new ButtonBuilder()
        .SetImage("2d/image/system/icon_shere")
        .SetSizeBySprite()
        .SetParent(go)
        .SetPosition(-150, 285);
      if (Event.GetTutorialProgress() >= 2) {
        shareButtonBuilder.SetAction(() => {
          var path = AppPath.GetPrivateQrPath(collectionController.content.GetChild(0).name);
          if (path != null) {
            AnalyticsUtil.PostShareEvent(ShareImageType.QrStage);
            SocialConnector.Share("#ころこれ", null, path);
          }
        });
      } else {
        shareButtonBuilder.SetColor(Color.gray);
      }
      shareButtonBuilder.Show();

      var deleteButtonBuilder = new ButtonBuilder()
        .SetImage("2d/image/system/icon_delete")
        .SetSizeBySprite()
        .SetPosition(150, 285)
        .SetParent(go);
      // The predicate blocks deletion when fewer than two stages remain. deleteButton is assigned
      // below, before any press can run the closure.
      if (Event.GetTutorialProgress() >= 2) {
        deleteButtonBuilder.SetAction(
          () => builder.GetBuilderCount() >= 2, 
          () => {
            new DialogBuilder(DialogType.YesNo)
              .SetText("ステージを削除しますか？")
              .SetButtonListener(0, () => {
                snf.Delete(collectionController.content.GetChild(0).name);

                new DialogBuilder(DialogType.NoButton)
                  .SetText("削除しました")
                  .Show();

                // Page is 1-based, so page - 1 removes the builder at the current position; the
                // button greys once fewer than two remain.
                builder.RemoveBuilder(collectionController.page - 1);
                if (builder.GetBuilderCount() < 2) {
                  deleteButton.color = Color.gray;
                }
              })
              .Show();
          });
      }
      if (Event.GetTutorialProgress() < 2 || builder.GetBuilderCount() < 2) {
        deleteButtonBuilder.SetColor(Color.gray);
      }
      deleteButton = deleteButtonBuilder.Show<Image>();


      return go;
    }

		void InitStates()
		{		
			// The only state: its handlers create the UI on enter and release the pool on exit.
			topState = new State(
        initEvent: (s)=>{
          s.SetHandlers(
            enterEvent: EnterTop,
            updateEvent: UpdateTop,
            exitEvent: ExitTop
          );
        }
      );

			states = new StateManager(topState);
		}
	}
}
