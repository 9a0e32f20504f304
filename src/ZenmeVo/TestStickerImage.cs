/*
 * Viewer for sticker images: it shows the selected id's sprite on the player object at the
 * sprite's pixel size, and lets the user pan, pinch-zoom, step through ids and reset. Start fills
 * stickerIds, then builds the buttons, loads index 0 and resets position. Every load goes through
 * LoadObjectByIndex, which records currentStickerIndex for the GUI readout and the file-name label
 * that are refreshed each frame. isRunningMenu is raised while the id list is open, so Update
 * ignores pointer and key input until a pick is made.
 */
using UnityEngine;
using com.valmeto.lib.core;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace ZenmeVo
{
    public class TestStickerImage : MonoBehaviour
    {
        const float DefaultOrthographicSize = 3.0f;

        /// <summary>
        /// True while the id list opened by the switch button is on screen; Update returns at the
        /// top while it is set, so drags, pinches and keys do not act behind the list.
        /// </summary>
        bool isRunningMenu;
        /// <summary>
        /// Fetched once in Start and used by Update, OnGUI and the scale buttons, while
        /// ResetPosition, LoadObject and ClearObject call Util.GetPlayer again on each use.
        /// </summary>
        GameObject player;
        int[] stickerIds;

        /// <summary>
        /// Zero-based position in stickerIds, not an id itself.
        /// </summary>
        int currentStickerIndex;

        void Start()
        {
            player = Util.GetPlayer();
            // Ids are loaded before InitUi because the list button and the file-name label read
            // stickerIds.
            stickerIds = OdsData.GetItemIds(1);

            InitUi();
            LoadObjectByIndex(0);
            ResetPosition();
        }

        void Update()
        {
            if (isRunningMenu)
            {
                return;
            }

            if (Singleton<GameInput>.Instance.IsPinching())
            {
                // The pinch change is scaled by 0.03 and added to x and y scale alike; a pinch
                // delta of 10 adds 0.3, and z is left as is.
                float delta = Singleton<GameInput>.Instance.GetDeltaPinchMagnitude() * 0.03f;
                RectTransform rt = player.GetComponent<RectTransform>();
                rt.localScale += new Vector3(delta, delta, 0);
            }
            else if (Singleton<GameInput>.Instance.IsButton(
                 0))
            {
                // Drag applies only when not pinching, so two fingers zoom without also panning;
                // the pointer deltas are applied one to one.
                float a = 0.25f;
                a = 1.0f;
                float dx = Singleton<GameInput>.Instance.GetDx() * a;
                float dy = Singleton<GameInput>.Instance.GetDy() * a;
                float dz = 0;

                // NOTE: ワールド座標移動
                // NOTE: スクリーン座標を考えると向きが逆だが…
                RectTransform rt = player.GetComponent<RectTransform>();
                rt.Translate(new Vector3(dx, dy, dz));
            }

            // J and Right step forward and K and Left step back, through the same path as the
            // arrow buttons.
            if (Input.GetKeyDown(KeyCode.J))
            {
                LoadNextObject(+1);
            }

            if (Input.GetKeyDown(KeyCode.K))
            {
                LoadNextObject(-1);
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                LoadNextObject(-1);
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                LoadNextObject(+1);
            }
        }

        void OnGUI()
        {
            LinearLayoutDrawer ld = LinearLayoutDrawer.Create();

            ld.Draw();
            ld.Draw();
            // The index shown is zero-based, so the first of 12 stickers reads 0/12.
            ld.DrawStringf("current:{0}/{1}", currentStickerIndex, stickerIds.Length);

            // The size and scale rows appear only when the player has an Image; the sprite size
            // row is skipped after ClearObject has nulled the sprite.
            Image image = player.GetComponent<Image>();
            if (image != null)
            {
                RectTransform rt = player.GetComponent<RectTransform>();
                ld.DrawStringf("image size: {0}, {1}", rt.sizeDelta.x, rt.sizeDelta.y);
                if (image.sprite != null)
                {
                    ld.DrawStringf("sprite size: {0}, {1}", image.sprite.rect.width, image.sprite.rect.height);
                }
                ld.DrawStringf("pos: {0}", rt.localPosition);
                ld.DrawStringf("scale: {0}", rt.localScale);
            }
        }

        void InitUi()
        {
            ButtonBuilder.SetDefaultSize(100, 100);
            // みんなのアプリ　↑キー　拡大　リセット

            LayoutGroupBuilder lgb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            lgb.SetPosition(-5, -5);
            lgb.SetOrigin(TextAnchor.UpperRight);
            lgb.SetChildAlignment(TextAnchor.UpperRight);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject parent = lgb.Show();

            ButtonBuilder bb = new ButtonBuilder();
            bb.SetParent(parent);

            bb.SetLabel("画像切替");
            bb.SetAction(() =>
            {
                // Raising the flag before the list opens freezes Update's input handling until the
                // pick callback lowers it.
                isRunningMenu = true;
                // The pick callback gets the chosen index and loads by index; the label callback
                // shows each entry as its index, a dash, then the id at that index.
                UIUtil.OpenDebugNumberList(stickerIds, (i, v) =>
                {
                    isRunningMenu = false;
                    LoadObjectByIndex(i);
                    return true;
                }, (i, v) =>
                {
                    return string.Format("{0} - {1}", i, stickerIds[i]);
                });
            });
            bb.Show();

            lgb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            lgb.SetParent(parent);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject empty = lgb.Show();
            bb.SetParent(empty);

            bb.SetLabel("←");
            // Auto-click on press is set on each of the four row buttons before Show, with the
            // same arguments.
            bb.SetAutoClickByPress(30, 4);
            bb.SetAction(() =>
            {
                LoadNextObject(-1);
            });
            bb.Show();

            bb.SetLabel("→");
            bb.SetAutoClickByPress(30, 4);
            bb.SetAction(() =>
            {
                LoadNextObject(+1);
            });
            bb.Show();

            lgb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            lgb.SetParent(parent);
            lgb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            empty = lgb.Show();
            bb.SetParent(empty);

            bb.SetLabel("縮小");
            bb.SetAutoClickByPress(30, 4);
            bb.SetAction(() =>
            {
                RectTransform rt = player.GetComponent<RectTransform>();
                // Each click subtracts 0.1 from x and y scale with no lower limit, so ten clicks
                // from 1.0 reach about 0, and further clicks make the scale negative.
                rt.localScale -= new Vector3(0.1f, 0.1f, 0);
            });
            bb.Show();

            bb.SetLabel("拡大");
            bb.SetAutoClickByPress(30, 4);
            bb.SetAction(() =>
            {
                RectTransform rt = player.GetComponent<RectTransform>();
                rt.localScale += new Vector3(0.1f, 0.1f, 0);
            });
            bb.Show();

            // A new builder is used here instead of bb, whose parent and auto-click setting were
            // set for the row, so this button goes back into the column.
            bb = new ButtonBuilder();
            bb.SetParent(parent);
            bb.SetLabel("リセット");
            bb.SetAction(() =>
            {
                ResetPosition();
            });
            bb.Show();

            // NOTE: File name
            TextBuilder tb = new TextBuilder(null);
            tb.SetOrigin(TextAnchor.LowerRight);
            tb.SetPosition(-5, 10);
            tb.SetColor(Color.white);
            tb.SetAlinment(TextAnchor.LowerRight);
            tb.SetFontSize(20);
            tb.SetText("path/to/file");
            GameObject go = tb.Show();

            Text text = go.GetComponent<Text>();
            // Rewritten every frame from the current id; the index check skips the write when
            // stickerIds is empty or the index is out of range, leaving the previous text.
            text.UpdateAsObservable().Subscribe(_ =>
            {
                if (!Util.IsValidIndex(stickerIds, currentStickerIndex))
                {
                    return;
                }

                text.text = AppPath.GetStickerImagePath(stickerIds[currentStickerIndex]);
            });
        }

        // 位置、スケール調整
        void ResetPosition()
        {
            // Looks the player up again instead of using the cached field, and does nothing if
            // none is found; position goes to the parent's origin and scale back to 1.
            GameObject go = Util.GetPlayer();
            if (go != null)
            {
                RectTransform rt = go.GetComponent<RectTransform>();
                rt.localPosition = Vector3.zero;
                rt.localScale = new Vector3(1, 1, 1);
            }
        }

        bool LoadNextObject(int addend)
        {
            // Util.Incr moves the index by addend within 0 and Length - 1; the result loads
            // through the same path as a list pick.
            int index = Util.Incr(currentStickerIndex, 0, stickerIds.Length - 1, addend);
            bool ret = LoadObjectByIndex(index);
            return ret;
        }

        bool LoadObjectByIndex(int index)
        {
            // The index is stored before loading, so the counter and file-name label move even
            // when the sprite fails to load.
            currentStickerIndex = index;

            bool ret = LoadObject(stickerIds[index]);
            if (!ret)
            {
                // On failure the old sprite is removed, so the previous image is not left showing
                // under the new index.
                ClearObject();
            }

            return ret;
        }

        /// <summary>
        /// Returns false without changing anything when the player, the sprite for id or the Image
        /// is missing.
        /// </summary>
        bool LoadObject(int id)
        {
            GameObject go = Util.GetPlayer();
            if (go == null)
            {
                return false;
            }

            Sprite sprite = ResourceManager.GetStickerImage(id);
            if (sprite == null)
            {
                return false;
            }

            Image image = go.GetComponent<Image>();
            if (image == null)
            {
                return false;
            }

            image.sprite = sprite;
            RectTransform rt = go.GetComponent<RectTransform>();
            // Sizes the rect to the sprite's pixel rect; for example, a 256 by 128 sprite gives
            // sizeDelta (256, 128), and the user's scale is kept.
            rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);

            return true;
        }

        void ClearObject()
        {
            GameObject go = Util.GetPlayer();
            if (go == null)
            {
                return;
            }

            Image image = go.GetComponent<Image>();
            if (image == null)
            {
                return;
            }

            // Only the sprite is cleared; sizeDelta keeps the last loaded size.
            image.sprite = null;
        }
        void CloseMenu(GameObject go)
        {
            isRunningMenu = false;
            Destroy(go);
        }
    }
}
