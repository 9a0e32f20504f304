/*
 * A Unity test scene for viewing a mesh chosen from MeshId.all: the chosen mesh replaces the
 * player object's children, together with an axes prefab and a BoxCollider, and is viewed through
 * an orthographic main camera. Start fetches the player, sets up the camera, builds the buttons
 * and label, and then calls ResetPosition to create a floor. Update revives the player after a
 * game over, shows the current mesh path, and applies pinch zoom unless the mesh list is open. The
 * isRunningMenu flag is shared between the switch button's callbacks and Update, and OnGUI draws
 * the player position and camera size each frame.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.GUILayout;

namespace ZenmeVo
{
    public class TestCollision : MonoBehaviour
    {
        #region property

        /// <summary>
        /// ResetPosition restores the camera to this size, and the zoom buttons step it by 0.3.
        /// </summary>
        private const float DefaultOrthographicSize = 5.0f;

        /** 現在表示しているMeshのid. */
        private int currentMeshId;

        /// <summary>
        /// True while the mesh list is open; Update skips pinch zoom then.
        /// </summary>
        private bool isRunningMenu;

        /// <summary>
        /// Collects objects made by ResetPosition so the next reset destroys them before a new
        /// floor is created.
        /// </summary>
        private ObjectDestruction releasePool = new ObjectDestruction();

        private PlayerController player;
        private Text label1;

        #endregion

        #region MonoBehaviour

        void Start()
        {
            player = Util.GetPlayerController();
            CameraUtil.ChangeFollowPlayer();
            CameraUtil.SetDefault();
            InitUi();
            Util.ChangePlayerCharacter(0);
            // Runs last because it needs the player fetched at the top of Start.
            ResetPosition();
        }

        void Update()
        {
            if (GameStatus.isGameOver)
            {
                GameStatus.Init();
                // GameStatus.Init clears the game-over flag first, so the revive runs once, and
                // the return skips the rest of that frame.
                player.Revive(5f, true);
                return;
            }

            if (label1 != null)
            {
                // Shows the path for currentMeshId, which stays 0 until LoadObject succeeds.
                label1.text = MeshId.all[currentMeshId];
            }

            // メニューが開いていたら以後の処理を処理しない.
            if (isRunningMenu)
                return;

            if (GameInput.Instance.IsPinching())
            {
                // The pinch delta is scaled by 0.03, so a delta of 100 lowers orthographicSize by
                // 3, zooming in.
                var delta = GameInput.Instance.GetDeltaPinchMagnitude() * 0.03f;
                Camera.main.orthographicSize -= delta;
            }
            else
            if (GameInput.Instance.IsButton(0))
            {
            }
        }

        #endregion

        #region Core

        void OnGUI()
        {
            var drawer = LinearLayoutDrawer.Create();

            drawer.Draw();
            drawer.Draw();
            if (player != null)
            {
                drawer.DrawStringf("position:{0}", player.transform.position);
            }

            drawer.DrawStringf("orthographicSize:{0}", Camera.main.orthographicSize);
            drawer.Draw();

            if (player != null)
            {
                var mesh = player.GetComponentInChildren<MeshFilter>();
                if (mesh != null)
                {
                }
            }
        }

        #endregion

        #region base

        /** ゲームシーンのUI生成. */
        private void InitUi()
        {
            float x = 0f;
            float y = 0f;

            var bb = new ButtonBuilder();
            bb.SetLabel("オブジェクト切替");
            // Anchor and pivot (1, 1) place each button from the top-right corner; negative y
            // moves it down one 100-unit row.
            bb.SetAnchor(1f, 1f);
            bb.SetPivot(1f, 1f);
            bb.SetPosition(x, y);
            bb.SetSize(100f, 100f);
            bb.SetAction(() =>
            {
                isRunningMenu = true;

                UIUtil.OpenMeshIdList((int i, int v) =>
                {
                    // The flag is cleared before the index check, so an invalid pick still
                    // re-enables zoom.
                    isRunningMenu = false;
                    if (!Util.IsValidIndex(MeshId.all, i)) return;

                    LoadObject(i);
                });
            });
            bb.Show();

            x = -100f;
            y -= 100f;
            bb = new ButtonBuilder();
            bb.SetLabel("ズームアウト");
            bb.SetAnchor(1f, 1f);
            bb.SetPivot(1f, 1f);
            bb.SetPosition(x, y);
            bb.SetSize(100f, 100f);
            bb.SetAction(() =>
            {
                Camera.main.orthographicSize += 0.3f;
            });
            bb.Show();

            // Reuses the zoom-out builder, giving it a new label, position and action, and shows
            // it again at x = 0 on the same row.
            x += 100f;
            bb.SetLabel("ズームイン");
            bb.SetAnchor(1f, 1f);
            bb.SetPivot(1f, 1f);
            bb.SetPosition(x, y);
            bb.SetSize(100f, 100f);
            bb.SetAction(() =>
            {
                Camera.main.orthographicSize -= 0.3f;
            });
            bb.Show();


            x = 0f;
            y -= 100f;
            bb = new ButtonBuilder();
            bb.SetLabel("リセット");
            bb.SetAnchor(1f, 1f);
            bb.SetPivot(1f, 1f);
            bb.SetPosition(x, y);
            bb.SetSize(100f, 100f);
            bb.SetAction(() =>
            {
                ResetPosition();
            });
            bb.Show();

            var tb = new TextBuilder();
            tb.SetAnchor(1f, 0f);
            tb.SetPivot(1f, 0f);
            tb.SetPosition(-5f, 10f);
            tb.SetColor(Color.white);
            tb.SetAlinment(TextAnchor.LowerRight);
            tb.SetFontSize(20);
            tb.SetText("path/to/file");

            var t = tb.Show();
            // Kept so Update can overwrite the text every frame.
            label1 = t.GetComponent<Text>();
        }

        #endregion

        #region action

        /** 全てのブロックをリセットする. */
        private void ResetPosition()
        {
            releasePool.Destroy();
            Camera.main.orthographicSize = DefaultOrthographicSize;

            var playerC = player.GetComponent<PlayerController>();
            playerC.Init();

            // floor
            {
                // Every floor goes into releasePool, so repeated resets leave only one.
                var o = Util.CreateMapObject(20, new Vector3(0f, 0f, 1f), null, true);
                releasePool.Add(o);
            }
        }

        /** ブロック生成. */
        private bool LoadObject(int oid)
        {
            var parent = Util.GetPlayer();
            if (parent == null) return false;

            var path = MeshId.all[oid];
            var prefab = ResourceManager.GetPrefab(path);

            if (prefab == null) return false;

            // Destroys every current child of the player, including the previous mesh and axes,
            // before the new ones are added.
            foreach (Transform o in parent.transform)
            {
                Destroy(o.gameObject);
            }

            var target = Instantiate(prefab);
            target.transform.SetParent(parent.transform, false);
            var renderer = target.GetComponentInChildren<MeshRenderer>();

            // The texture is looked up with the same path as the prefab.
            renderer.material.SetTexture("_MainTex", ResourceManager.GetMeshTexture(path));

            prefab = ResourceManager.GetPrefab("prefabs/Axes");
            var axo = Instantiate(prefab);
            axo.transform.SetParent(parent.transform, false);

            // Unity sizes a newly added BoxCollider to the object's mesh bounds.
            target.AddComponent<BoxCollider>();

            // Updated only on success; each early false return leaves the label on the previous
            // mesh.
            currentMeshId = oid;
            return true;
        }
        #endregion

        #region action handler
        /// <summary>
        /// Clears the menu flag and destroys the given menu object.
        /// </summary>
        private void CloseMenu(GameObject go)
        {
            isRunningMenu = false;
            Destroy(go);
        }
        #endregion
    }
}
