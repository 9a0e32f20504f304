/*
 * Runs an endless-map play session for testing. Start sets up sound, the player, the HUD, the map
 * tiles and the camera, then Reset brings the game status, the player and a fresh
 * EndlessMapGenerator back to a start state. The generator advances on every frame from Update
 * even while a picker menu is open, whereas pinch zoom and the R key are skipped during menus.
 * Menu buttons swap the player's mesh or character; a character change runs the full Reset and
 * then rebuilds the HP and top-score widgets.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UniRx;
using UniRx.Triggers;

namespace ZenmeVo
{
    /// <summary>
    /// エンドレスマップ生成テスト
    /// </summary>
    public class TestEndlessMap : MonoBehaviour
    {
        int currentMeshId;

        /// <summary>
        /// Set while an id picker is open and cleared in its callback; Update skips input handling
        /// while it is set.
        /// </summary>
        bool isRunningMenu;

        PlayerController player;

        EndlessMapGenerator mapGenerator;

        /// <summary>
        /// 解放漏れ検査をするオブジェクト
        /// Resetのたびに解放する
        /// </summary>
        ObjectDestruction releasePool = new ObjectDestruction();

        GameObject pauseButton;
        GameObject coinWindow;
        GameObject scoreText;
        GameObject topScoreText;
        GameObject hpLabel;
        Slider[] gorogoroGauge;

        void Start()
        {
			Singleton<SoundManager>.Instance.PlayBgm("sound/bgm_main", true);

			GameStatus.character = 0;

            var am = AdfurikunManager.Instance;
            // The player must be fetched before InitUi, because the HP, gauge and score widgets
            // are bound to it.
            this.player = Util.GetPlayerController();

            InitUi();

            Map.Instance.Init();
            Map.Instance.TileTexture = ResourceManager.GetTileTexture();
            Util.SetPlayerMovableRange(21, 20, 0);
            CameraUtil.ChangeForceScroll(3);
            CameraUtil.SetDefault(1);
            Util.SetCameraBackground(GameStatus.WorldId);

            Reset();
        }

        void ResetMap()
        {
            Map.Instance.Init();
            this.mapGenerator = new EndlessMapGenerator();
            // Each reset gets a new generator whose cube-type source is chosen from the player's
            // current CharId, so this runs after ResetPosition has initialised the player.
            this.mapGenerator.NextCubeType = NextCubeTypeGenerator.CreateGeneratorByCharId(this.player.CharId);
        }

        void Update()
        {
            if (this.mapGenerator != null)
            {
                // Runs before the menu check, so the map keeps generating while a picker is open.
                this.mapGenerator.Update();
            }

            if (this.isRunningMenu)
            {
                return;
            }
            if (GameInput.Instance.IsPinching())
            {
                float d = GameInput.Instance.GetDeltaPinchMagnitude();
                // A pinch delta of 10 becomes 0.3 and is subtracted from orthographicSize; a
                // negative delta enlarges it.
                d *= 0.03f;
                Camera.main.orthographicSize -= d;
            }
            else if (GameInput.Instance.IsButton())
            {
            }
            // GetKey is true on every frame the key is held, so holding R resets once per frame.
            if (Input.GetKey(KeyCode.R))
            {
                Reset();
            }
        }

        void OnApplicationPause(bool pauseStatus)
        {
            Pauser.OnApplicationPause(pauseStatus);
        }

        void OnGUI()
        {
            var d = LinearLayoutDrawer.Create();
            d.DrawBlank(10);
            if (this.player != null)
            {
                d.DrawStringf("position:{0}", this.player.transform.position);
            }
            d.DrawStringf("orthographicSize:{0}", Camera.main.orthographicSize);
            d.Draw();

            if (this.player != null)
            {
                var mf = this.player.GetComponentInChildren<MeshFilter>();
                if (mf != null)
                {
                }
            }

        }

        void InitUi()
        {
            ButtonBuilder.SetDefaultSize(100, 100);
            ButtonBuilder b;

            var group = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            group.SetPosition(-5, -20);
            group.SetOrigin(TextAnchor.UpperRight);
            group.SetChildAlignment(TextAnchor.UpperRight);
            group.SetFitMode(
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize,
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize
                );
            var parent = group.Show();

            b = new ButtonBuilder();
            b.SetParent(parent);
            b.SetLabel("オブジェクト切り替え");
            b.SetAction(() => {
                this.isRunningMenu = true;
                UIUtil.OpenMeshIdList(delegate (int index, int id) {
                    this.isRunningMenu = false;
                    // An index outside MeshId.all only closes the menu, because LoadObject does
                    // not check bounds itself.
                    if (!Util.IsValidIndex(MeshId.all, index))
                    {
                        return;
                    }
                    this.LoadObject(index);
                });
            });
            b.Show();

            b.SetLabel("キャラ切り替え");
            b.SetAction(() =>
            {
                this.isRunningMenu = true;
                UIUtil.OpenCharIdList(delegate (int index, int id) {
                    this.isRunningMenu = false;
                    // The chosen id is stored before Reset, which reads GameStatus.character when
                    // reinitialising the player; the widgets are rebuilt afterwards.
                    GameStatus.character = id;
                    Reset();
                    UIUtil.ResetHpWindow(ref hpLabel, this.player);
                    UIUtil.ResetTopScoreText(ref topScoreText, GameStatus.character);
                });
            });
            b.Show();

            var group0 = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            group0.SetParent(parent);
            group0.SetFitMode(
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize,
                UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize
                );
            var parent0 = group0.Show();
            b.SetParent(parent0);

            b.SetLabel("ズームアウト");
            b.SetAction(() => {
                Camera.main.orthographicSize += 0.3f;
            });
            b.Show();

            b.SetLabel("ズームイン");
            b.SetAction(() => {
                Camera.main.orthographicSize -= 0.3f;
            });
            b.Show();

            b.SetParent(parent);
            b.SetLabel("リセット");
            b.SetAction(() => {
                Reset();
            });
            b.Show();

            var t = new TextBuilder();
            t.SetOrigin(TextAnchor.LowerRight);
            t.SetPosition(-5, 10);
            t.SetColor(Color.white);
            t.SetAlinment(TextAnchor.LowerRight);
            t.SetFontSize(20);
            t.SetText("path/to/file");
            UnityEngine.UI.Text text = t.Show<UnityEngine.UI.Text>();

            // Rewrites the label on every frame with the name of the mesh currently attached to
            // the player.
            text.gameObject.UpdateAsObservable()
                .Subscribe(_ => { text.text = MeshId.all[currentMeshId]; });

            // These helpers take the fields by ref, so each can store the widget it builds; the
            // character-change callback passes hpLabel and topScoreText back in to rebuild them.
            UIUtil.SetPauseButton(ref pauseButton);
            UIUtil.SetHpWindow(ref hpLabel, this.player);
            UIUtil.SetCoinWindow(ref coinWindow);
            UIUtil.SetGorogoroGaugeUi(ref gorogoroGauge, this.player);
            UIUtil.SetGameScoreText(ref scoreText, this.player);
            UIUtil.SetTopScoreText(ref topScoreText, GameStatus.character);
        }

        /// <summary>
        /// Game status is reinitialised first, then the player, and the map last, because its
        /// generator reads the player's CharId.
        /// </summary>
        void Reset()
        {
            GameStatus.Init();
            ResetPosition();
            ResetMap();
        }

        void ResetPosition()
        {
            // Objects queued in releasePool during the previous run are destroyed on every reset.
            this.releasePool.Destroy();

            var pc = this.player.GetComponent<PlayerController>();
            pc.Init(GameStatus.character);
            // Shifts the player one unit along negative z from where Init left it.
            pc.transform.position += new Vector3(0, 0, -1);

            Util.ChangePlayerCharacter(GameStatus.character);
        }

        /// <summary>
        /// 投げキャラのmeshを指定する
        /// </summary>
        /// <returns><c>true</c>, if object was loaded, <c>false</c> otherwise.</returns>
        /// <param name="oid">Oid.</param>
        bool LoadObject(int oid)
        {
            GameObject player = Util.GetPlayer();
            if (player == null)
            {
                return false;
            }

            // No bounds check here; the menu callback checks the index against MeshId.all first.
            var mid = MeshId.all[oid];
            GameObject prefab = ResourceManager.GetPrefab(mid);
            if (prefab == null)
            {
                return false;
            }

            // Every child of the player is destroyed before the new mesh is attached; Destroy
            // takes effect at the end of the frame, so removing children while iterating is
            // allowed.
            foreach (Transform t in player.transform)
            {
                GameObject.Destroy(t.gameObject);
            }

            var g = (GameObject)GameObject.Instantiate(prefab);
            // worldPositionStays false keeps the prefab's local transform, placing it relative to
            // the player.
            g.transform.SetParent(player.transform, false);
            // currentMeshId changes only after a successful load, so a failed load leaves the
            // label on the previous mesh.
            this.currentMeshId = oid;

            return true;
        }

    }
}
