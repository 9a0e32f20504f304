/*
 * A test scene for setting up album photos. The player stands on a small fixed map, and on-screen
 * buttons adjust the vertical angle, forward angle and distance that the photo taker uses. A small
 * cube shows, every frame, the position those values produce. Other buttons take, clear and browse
 * temporary photos, and a menu swaps the player's mesh, zooms, changes the light and resets the
 * scene. The `isRunningMenu` flag pauses keyboard and pinch input while the mesh list is open.
 */
using System;
using System.Linq;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using com.valmeto.lib.core;


namespace ZenmeVo
{
    public class TestAlbumPhotoTaker : MonoBehaviour
    {
        const float DefaultOrthographicSize = 5f;
        readonly ObjectDestruction releasePool = new ObjectDestruction();
        /// <summary>
        /// Vertical angle in degrees, kept as float but stepped in whole degrees by the buttons.
        /// The cube subscription pushes it into `apt` every frame.
        /// </summary>
        float angleUp = 30;
        float angleForward = 45;
        float distance = 3;
        /// <summary>
        /// Index into `MeshId.all` of the mesh most recently loaded by `LoadObject`.
        /// </summary>
        int currentMeshId;
        /// <summary>
        /// True while the mesh-id list is open. `Update` skips all input then.
        /// </summary>
        bool isRunningMenu;

        PlayerController player;
        UnityEngine.Light light;
        AlbumPhotoTaker apt;
        /// <summary>
        /// Preset index passed to `apt.SetRegularPosition`, advanced by `Util.Incr` with bounds 0
        /// and 1.
        /// </summary>
        int regularPositionType = 0;

        /// <summary>
        /// `ResetPosition` must run last, because it reads `light` and `player`, which are assigned
        /// earlier here.
        /// </summary>
        void Start()
        {
            player = Util.GetPlayerController();
            player.EndlessContinue = true;
            light = Util.GetLight();
            InitUi();
            CreateMap();
            CameraUtil.ChangeFollowPlayer();
            CameraUtil.SetDefault(1);
            Util.ChangePlayerCharacter(0);
            ResetPosition();
        }

        void Update()
        {
            // Suspends pinch zoom and key moves while the mesh picker is showing.
            if(isRunningMenu)
                return;
            
            if(Singleton<GameInput>.Instance.IsPinching())
            {
                // The pinch delta is scaled down before it changes the zoom. For example, a delta
                // of 10 lowers `orthographicSize` by 0.3, so the view narrows. Nothing clamps the
                // result.
                float v = Singleton<GameInput>.Instance.GetDeltaPinchMagnitude() * 0.03f;
                UnityEngine.Camera.main.orthographicSize -= v;
            }
            else if(Singleton<GameInput>.Instance.IsButton(0, 0L, 0L, true))
            {
            }
            
            // Keys J/K/H/L each start a three-step move down, up, left or right.
            if(Input.GetKeyDown(KeyCode.J))
                player.StartMultipleMoving(Arrow.Down, 3);

            if(Input.GetKeyDown(KeyCode.K))
                player.StartMultipleMoving(Arrow.Up, 3);

            if(Input.GetKeyDown(KeyCode.H))
                player.StartMultipleMoving(Arrow.Left, 3);

            if(Input.GetKeyDown(KeyCode.L))
                player.StartMultipleMoving(Arrow.Right, 3);
        }

        void OnGUI()
        {
            // The debug readout is drawn only while the main canvas is visible.
            if(!Util.IsVisibleMainCanvas())
                return;

            var drawer = LinearLayoutDrawer.Create();
            drawer.Draw();
            drawer.Draw();
            drawer.DrawStringf("angleUp:{0}", angleUp);
            drawer.DrawStringf("angleForward:{0}", angleForward);
            drawer.DrawStringf("distance:{0}", distance);
            drawer.DrawStringf("orthographicSize:{0}", UnityEngine.Camera.main.orthographicSize);
            drawer.Draw();
        }

        void InitUi()
        {
            // Creates the photo taker at `PhotoImageSize` in both dimensions. Its render texture
            // is shown at the bottom left at the end of `InitUi`.
            apt = AlbumPhotoTaker.Get(true, AlbumPhotoTaker.PhotoImageSize, AlbumPhotoTaker.PhotoImageSize);
            apt.SetBgColor(Util.GetColor(49, 77, 121, 255));

            // A 0.1-scale marker cube. Its per-frame subscription writes the current angles and
            // distance into `apt`, then moves the cube to the position `apt` reports, so edits to
            // the fields take effect on the next frame.
            var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            cube.UpdateAsObservable().Subscribe(_ =>
            {
                apt.SetPosition(angleUp, angleForward, distance);
                cube.transform.position = apt.GetPosition();
            });

            // Sets the default size for buttons built after this call. `CreateMenu` later changes
            // it to 100.
            ButtonBuilder.SetDefaultSize(70, 70);

            // 1st tier
            var linear = new LayoutGroupBuilder(LayoutGroupType.Vertical)
                .SetPosition(-10, -10)
                .SetSpace(5)
                .SetOrigin(TextAnchor.UpperRight)
                .SetChildAlignment(TextAnchor.UpperRight)
                .SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();
                
            // One builder is reused for every button. Each `SetParent` call moves the buttons that
            // follow into the next row.
            var btnBuilder = new ButtonBuilder();

            btnBuilder.SetParent(linear);

            btnBuilder.SetLabel("メニュー")
            .SetAction(() =>
            {
                CreateMenu();
            })
            .Show();

            // 2nd tier
            var linear2 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
            	.SetParent(linear)
            	.SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();

            btnBuilder.SetParent(linear2);

            btnBuilder.SetLabel("Angle\nUp")
            .SetAction(() =>
            {
                // Picks an exact angle from a 0–359 list.
                UIUtil.OpenNumberList(0, 359, n => angleUp = n);
            })
            .Show();

            btnBuilder.SetLabel("-")
            .SetAutoClickByPress(10)
            .SetAction(() =>
            {
                // The cast to int drops any fractional part before `Util.Incr` steps by -1 within
                // bounds 0 and 359.
                angleUp = Util.Incr((int)angleUp, 0, 359, -1);
            })
            .Show();

            btnBuilder.SetLabel("+")
            .SetAutoClickByPress(10)
            .SetAction(() =>
            {
                angleUp = Util.Incr((int)angleUp, 0, 359, 1);
            })
            .Show();

            // 3rd tier
            var linear3 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
            	.SetParent(linear)
            	.SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();

            btnBuilder.SetParent(linear3);

            btnBuilder.SetLabel("Angle\nForward")
            .SetAction(() =>
            {
                UIUtil.OpenNumberList(0, 359, n => angleForward = n);
            })
            .Show();

            btnBuilder.SetLabel("-")
            .SetAutoClickByPress(10)
            .SetAction(() =>
            {
                angleForward = Util.Incr((int)angleForward, 0, 359, -1);
            })
            .Show();

            btnBuilder.SetLabel("+")
            .SetAutoClickByPress(10)
            .SetAction(() =>
            {
                angleForward = Util.Incr((int)angleForward, 0, 359, 1);
            })
            .Show();

            // 4th tier
            var linear4 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
            	.SetParent(linear)
            	.SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();

            btnBuilder.SetParent(linear4);

            btnBuilder.SetLabel("距離")
            .SetAction(() =>
            {
                // The picker offers 0–20, while the step buttons below pass bounds 0 and 10 to
                // `Util.Incr`.
                UIUtil.OpenNumberList(0, 20, n => distance = n);
            })
            .Show();

            btnBuilder.SetLabel("-")
            .SetAutoClickByPress(10, 10)
            .SetAction(() =>
            {
                distance = Util.Incr((int)distance, 0, 10, -1);
            })
            .Show();

            btnBuilder.SetLabel("+")
            .SetAutoClickByPress(10, 10)
            .SetAction(() =>
            {
                distance = Util.Incr((int)distance, 0, 10, 1);
            })
            .Show();

            // 5th tier
            var linear5 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
            	.SetParent(linear)
            	.SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();

            btnBuilder.SetParent(linear5);

            btnBuilder.SetLabel("撮影")
            .SetAction(() =>{

            	apt.TakePhotoToTmpImage();

            })
            .Show();

			btnBuilder.SetLabel("定位置")
			.SetAction(() =>{

				// After applying the preset, the three fields are copied back from `apt`.
				// Otherwise the cube subscription would overwrite the preset with the old values
				// on the next frame.
				regularPositionType = Util.Incr(regularPositionType, 0, 1);
				apt.SetRegularPosition(regularPositionType);
				angleUp = apt.AngleUp;
				angleForward = apt.AngleForward;
				distance = apt.Distance;
			})
			.Show();

            btnBuilder.SetLabel("写真\nクリア")
            .SetAction(() =>{
            	
            	apt.ClearTmpImage();
            })
            .Show();

			btnBuilder.SetLabel("ファイラー")
			.SetAction(() => {

				 // Opens the file browser on the temporary image directory, where the photos taken
				 // here are listed.
				 Singleton<Filer>.Instance.Open(new Color(0,0,0,0.9f), AppPath.GetTmpImageDirectory());
			})
			.Show();

			var ssRawImage = new RawImageBuilder()
            .SetOrigin(TextAnchor.LowerLeft)
            .Show<RawImage>();
            // Shows the photo taker's render texture live and sizes the image to match that
            // texture.
            ssRawImage.texture = apt.RenderTexture;
            TextureUtil.ResizeToTextureSize(ssRawImage);
        }

        void CreateMenu()
        {
            var panelBuilder = new PanelBuilder();
            // The panel is built to be destroyed when clicked. The close button destroys it
            // explicitly as well.
            panelBuilder.WillDestroyOnClick(true);
            var panel = panelBuilder.Show();

            ButtonBuilder.SetDefaultSize(100, 100);

            var linear = new LayoutGroupBuilder(LayoutGroupType.Vertical)
            	.SetParent(panel)
                .SetPosition(-10, -10)
                .SetSpace(5)
                .SetOrigin(TextAnchor.UpperRight)
                .SetChildAlignment(TextAnchor.UpperRight)
                .SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();

            var btnBuilder = new ButtonBuilder();

            btnBuilder.SetParent(linear);
                
            btnBuilder.SetLabel("閉じる")
            .SetAction(() =>
            {
                UnityEngine.Object.Destroy(panel);
            })
            .Show();

            var linear2 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
            	.SetParent(linear)
            	.SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();

            btnBuilder.SetParent(linear2);

            btnBuilder.SetLabel("オブジェクト切替")
            .SetAction(() =>
            {
                // Input stays paused until the picker calls back. The callback clears the flag
                // first, so a cancel also resumes input.
                isRunningMenu = true;

                UIUtil.OpenMeshIdList((i, v) => {

                    isRunningMenu = false;

                    // A negative index means nothing was chosen, and the current mesh is kept.
                    if(i < 0)
                        return;

                    LoadObject(i);
                });
            })
            .Show();

            btnBuilder.SetLabel("リセット")
            .SetAction(() =>
            {
                ResetPosition();
            })
            .Show();

            var linear3 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
            	.SetParent(linear)
            	.SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();

            btnBuilder.SetParent(linear3);

            btnBuilder.SetLabel("ズームアウト")
            .SetAction(() =>
            {
                UnityEngine.Camera.main.orthographicSize += 0.3f;
            })
            .Show();

            btnBuilder.SetLabel("ズームイン")
            .SetAction(() =>
            {
                UnityEngine.Camera.main.orthographicSize -= 0.3f;
            })
            .Show();

            var linear4 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
            	.SetParent(linear)
            	.SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();

            btnBuilder.SetParent(linear4);

            btnBuilder.SetLabel("光-")
            .SetAction(() =>
            {
                // Each press changes intensity by 0.05. `ResetPosition` restores it to 0.5.
                light.intensity -= 0.05f;
            })
            .Show();

            btnBuilder.SetLabel("光+")
            .SetAction(() =>
            {
                light.intensity += 0.05f;
            })
            .Show();

            btnBuilder.SetParent(linear);

            btnBuilder.SetLabel("アイテム回収")
            .SetAction(() =>{
            	// Calls `SaveAquiredItems(true)` on the stage item setter.
            	Singleton<StageItemSetter>.Instance.SaveAquiredItems(true);
            })
            .Show();
        }

        /// <summary>
        /// Returns the scene to its starting state: it destroys what is in `releasePool`, sets
        /// light 0.5 and orthographic size 5, and re-initialises the player controller.
        /// </summary>
        void ResetPosition()
        {
            releasePool.Destroy();
            // Unity's overloaded bool check skips the light when it is missing or destroyed.
            if(light)
                light.intensity = 0.5f;
            UnityEngine.Camera.main.orthographicSize = DefaultOrthographicSize;
            var pc = player.GetComponent<PlayerController>();
            pc.Init();
        }

        /// <summary>
        /// Replaces every child of the player object with an instance of the prefab for
        /// `MeshId.all[oid]`. It returns false without changing anything when there is no player or
        /// no prefab.
        /// </summary>
        bool LoadObject(int oid)
        {
            // This local shadows the `player` field and holds the object from `Util.GetPlayer`.
            var player = Util.GetPlayer();

            if(player == null)
                return false;

            var meshId = MeshId.all[oid];
            var data = ResourceManager.GetPrefab(meshId);

            if(data == null)
                return false;

            // `Destroy` is deferred to the end of the frame, so the old children still exist
            // alongside the new one until then.
            foreach(Transform gameObj in player.transform)
            {
                UnityEngine.Object.Destroy(gameObj.gameObject);
            }

            var go = UnityEngine.Object.Instantiate(data);
            // Passing false keeps the prefab's local transform, so it sits relative to the player
            // rather than at its world position.
            go.transform.SetParent(player.transform, false);

            var mr = go.GetComponentInChildren<MeshRenderer>();
            // Applies the mesh's own texture to the material of the first `MeshRenderer` found. A
            // prefab without one would fail here.
            mr.material.SetTexture("_MainTex", ResourceManager.GetMeshTexture(meshId));
            // The added `BoxCollider` takes its size from the new renderer bounds.
            go.AddComponent<BoxCollider>();
            currentMeshId = oid;
            return true;
        }

        void CloseMenu(GameObject go)
        {
            isRunningMenu = false;
            UnityEngine.Object.Destroy(go);
        }

        /// <summary>
        /// Items are cleared before the map is rebuilt, and placed again afterwards.
        /// </summary>
        void CreateMap()
        {
            Singleton<StageItemSetter>.Instance.Clear();
            CreateMap5();
            SetStageItem();
        }

        /// <summary>
        /// Places stickers using the first four ids from `IterItemIds(1)`, so at least four ids are
        /// needed. The fourth id is set twice, at (0,3) and (0,2).
        /// </summary>
        void InitSticker()
        {
            Singleton<StickerSetter>.Instance.RemoveAll();
            var itemids = OdsData.IterItemIds(1).ToArray();
            Singleton<StickerSetter>.Instance.Set(itemids[0], -2f, 0f);
            Singleton<StickerSetter>.Instance.Set(itemids[1], 0f, 0f);
            Singleton<StickerSetter>.Instance.Set(itemids[2], 2f, 0f);
            Singleton<StickerSetter>.Instance.Set(itemids[3], 0f, 3f);
            Singleton<StickerSetter>.Instance.Set(itemids[3], 0f, 2f);
        }

        void SetStageItem()
        {
            // Places two stage items, ids 1000 and 0, on neighbouring cells at x -2.
            Singleton<StageItemSetter>.Instance.Set(1000, -2f, 0f);
            Singleton<StageItemSetter>.Instance.Set(0, -2f, 1f);
        }

        void CreateMap5()
        {
            // The tile texture, default terrain and object placements are all set before
            // `UpdateMesh` and `UpdateObject` rebuild the map.
            Singleton<Map>.Instance.Init();
            Singleton<Map>.Instance.TileTexture = ResourceManager.GetTileTexture();
            Singleton<Map>.Instance.DefaultTerrainId = 1;
            Singleton<Map>.Instance.SetObject(1, 0, 6);
            Singleton<Map>.Instance.SetObject(3, -1, 1303);
            Singleton<Map>.Instance.SetObject(3, 0, 1303);
            Singleton<Map>.Instance.SetObject(3, 1, 1303);
            Singleton<Map>.Instance.UpdateMesh();
            Singleton<Map>.Instance.UpdateObject();
        }
    }
}
