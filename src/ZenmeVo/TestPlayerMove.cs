/*
 * Provides a variant of the player test scene that adds camera offset buttons and lays out its
 * buttons with layout groups instead of fixed coordinates. Start captures the camera controller
 * and the line drawer, draws the axes, gets the player, builds the UI, selects character 0 and
 * resets. Each frame, Update recomputes the flick bases, redraws the guides and the tap history,
 * and refreshes the mesh label. It returns early while the mesh menu is open. Otherwise it applies
 * pinch zoom, casts the pointer ray, and moves the player with J, K, H and L.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ZenmeVo{
	public class TestPlayerMove : MonoBehaviour {

		const float DefaultOrthographicSize = 5;

		/// <summary>
		/// Index into MeshId.all of the loaded model; label1 shows that entry.
		/// </summary>
		private int currentMeshId;
		/// <summary>
		/// True while the mesh list is open; it blocks zoom, the raycast and keyboard movement in
		/// Update.
		/// </summary>
		private bool isRunningMenu;
		private PlayerController player;
		private GlLineDrawer lineDrawer;
		private Vector3 upDir;
		private Vector3 downDir;
		private Vector3 leftDir;
		private Vector3 rightDir;
		/// <summary>
		/// Kept for the off- and off+ buttons.
		/// </summary>
		private CameraController camera;
		private RaycastHit hit;
		private Vector3 mouseWorldPosition;
		private Text label1;
		private ObjectDestruction releasePool = new ObjectDestruction();

		private Color[] lineColors = new Color[] { Color.red, Color.yellow };

		// Use this for initialization
		void Start () {
			// camera and lineDrawer are fetched first, and player before ResetPosition, which
			// dereferences it.
			camera = CameraController.Get();
			lineDrawer = Camera.main.GetComponent<GlLineDrawer>();

			//座標軸表示
			lineDrawer.Set("axis", new Vector3[] {
					new Vector3(0, 0, 0), new Vector3(5, 0, 0),
					new Vector3(0, 0, 0), new Vector3(0, 5, 0),
					new Vector3(0, 0, 0), new Vector3(0, 0 ,5),
				}, new Color[]{ Color.red, Color.green, Color.blue }, 0);

			player = Util.GetPlayerController();
			CameraUtil.ChangeFollowPlayer();
			CameraUtil.SetDefault();

			InitUi();
			Util.ChangePlayerCharacter(0);
			ResetPosition();
		}
		
		// Update is called once per frame
		void Update () {
			//補助線
			Util.CalculateFlickBaseWithCamera();
			// The bases come from the CalculateFlickBaseWithCamera call above; each segment is 10
			// times a base vector starting from the player.
			Vector3 pos = player.transform.position;
			lineDrawer.Set("flickbase", new Vector3[]
					   {
						   pos, pos + Util.FlickUpBase * 10f,
						   pos, pos + Util.FlickDownBase * 10f,
						   pos, pos + Util.FlickLeftBase * 10f,
						   pos, pos + Util.FlickRightBase * 10f
					   },
					   new Color[] { Color.white }, 0 );

			if(lineDrawer != null)
			{
				lineDrawer.Set("TapHistory", GameInput.Instance.GetWorldPositionHistory(), lineColors, 1);
			}

			if(label1 != null)
			{
				label1.text = MeshId.all[currentMeshId];
			}

			// Because the movement keys come after this return, J, K, H and L do nothing while the
			// menu is open.
			if(isRunningMenu)
			{
				return;
			}

			if(GameInput.Instance.IsPinching())
			{
				// A pinch delta of 100 reduces orthographicSize by 3.
				var delta = GameInput.Instance.GetDeltaPinchMagnitude() * 0.03f;
				Camera.main.orthographicSize -= delta;
			}

			CastRayToWorld();

			// The keys are polled on every held frame and map to Down, Up, Left and Right.
			if(Input.GetKey(KeyCode.J))
			{
				player.StartMoving(Arrow.Down);
			}

			if(Input.GetKey(KeyCode.K))
			{
				player.StartMoving(Arrow.Up);
			}

			if(Input.GetKey(KeyCode.H))
			{
				player.StartMoving(Arrow.Left);
			}

			if(Input.GetKey(KeyCode.L))
			{
				player.StartMoving(Arrow.Right);
			}

		}

		/// <summary>
		/// タップされた座標に移動 ※tweenで移動する
		/// </summary>
		private void MoveToTapPoint()
		{
			if(GameInput.Instance.IsDown())
			{
				// Targets 0.5 above the hit point, and maps the X/Z difference onto X/Y for the
				// arrow.
				var pos = hit.point + new Vector3(0, 0.5f, 0);
				var diff = pos - player.transform.position;
				var arrow = Util.GetVectorArrowDirection(new Vector3(diff.x, diff.z, 0));
				player.SetMovingTween(pos, arrow, 1f);
			}
		}

		/// <summary>
		/// タップした位置からRayを飛ばす
		/// </summary>
		private void CastRayToWorld()
		{
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// The hit is kept in the field for MoveToTapPoint; the ray reaches at most 50 units.
			Physics.Raycast(ray, out hit, 50, LayerMask.NameToLayer("Terrain"));

			var tapPos = Input.mousePosition;
			// z is the distance from the camera, so the result lies one unit in front of it.
			tapPos.z = 1;
			mouseWorldPosition = Camera.main.ScreenToWorldPoint(tapPos);
		}

		//
		// Debug
		//

		private void OnGUI()
		{
			// The rows draw in call order on every OnGUI pass.
			var drawer = LinearLayoutDrawer.Create();
			drawer.Draw();
			drawer.Draw();
			if (player != null)
			{
				drawer.DrawStringf("position:{0}", player.transform.position);
			}
			drawer.DrawStringf("orthographicSize:{0}", Camera.main.orthographicSize);

			drawer.Draw();

			drawer.DrawString("Last Flick Vector:" + player.lastMoveVector);
			drawer.DrawString("Last Flick Direction:" + player.lastMoveType);
			drawer.DrawString("Last Flick Magnitude:" + player.lastMoveVector.magnitude);

			drawer.DrawString("Last Success Flick Vector:" + GameInput.Instance.lastSuccessFlickVector);
			drawer.DrawString("Last Success Flick Direction:" + GameInput.Instance.lastSuccessFlickDirection);
			drawer.DrawString("Last Success Flick Magnitude:" + GameInput.Instance.lastSuccessFlickVector.magnitude);

			drawer.DrawString("Flick Vector:" + GameInput.Instance.GetFlickVector());
			drawer.DrawString("Flick Direction:" + GameInput.Instance.GetFlickDirection());

			drawer.Draw();

			drawer.DrawStringf("Flick Base:");
			drawer.DrawStringf("u:{0}, {1}", upDir, Util.FlickUpBase);
			drawer.DrawStringf("d:{0}, {1}", downDir, Util.FlickDownBase);
			drawer.DrawStringf("l:{0}, {1}", leftDir, Util.FlickLeftBase);
			drawer.DrawStringf("r:{0}, {1}", rightDir, Util.FlickRightBase);
		}

		//
		// 以下、パラメータ変更系
		//

		private void InitUi()
		{
			// The default size is set before any builder is made, so every button below gets
			// 100×100.
			ButtonBuilder.SetDefaultSize(100, 100);

			// A vertical column sits 5 px in from the top-right corner and sizes itself to its
			// children.
			LayoutGroupBuilder layoutBuilder = new LayoutGroupBuilder(LayoutGroupType.Vertical);
			layoutBuilder.SetPosition(-5, -5);
			layoutBuilder.SetOrigin(TextAnchor.UpperRight);
			layoutBuilder.SetChildAlignment(TextAnchor.UpperRight);
			layoutBuilder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
			GameObject layoutObj = layoutBuilder.Show();

			// One builder is reused throughout; each Show creates a new button from its current
			// parent, label and action.
			ButtonBuilder builder = new ButtonBuilder();
			builder.SetParent(layoutObj);
			builder.SetLabel("オブジェクト切替");
			builder.SetAction(()=>
			{
				isRunningMenu = true;
				UIUtil.OpenMeshIdList((i, v) =>
				{
					isRunningMenu = false;
					if(i < 0)
					{
						return;
					}
					LoadObject(i);
				});
			}).Show();

			// A horizontal row nested in the column holds the two zoom buttons side by side.
			layoutBuilder = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
			layoutBuilder.SetParent(layoutObj);
			layoutBuilder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
			GameObject hgroup = layoutBuilder.Show();

			builder.SetParent(hgroup);
			builder.SetLabel("ズームアウト");
			builder.SetAction(()=>
			{
				Camera.main.orthographicSize += 0.3f;
			}).Show();

			builder.SetLabel("ズームイン");
			builder.SetAction(()=>
			{
				Camera.main.orthographicSize -= 0.3f;
			}).Show();

			// A second row holds buttons that shift the camera offset by -2 and +2 on Y.
			layoutBuilder = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
			layoutBuilder.SetParent(layoutObj);
			layoutBuilder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
			hgroup = layoutBuilder.Show();

			builder.SetParent(hgroup);
			builder.SetLabel("off-");
			builder.SetAction(()=>
			{
				camera.MoveOffsetY(-2f);
			}).Show();

			builder.SetLabel("off+");
			builder.SetAction(()=>
			{
				camera.MoveOffsetY(2f);
			}).Show();

			// Parenting back to the column places the reset button below both rows.
			builder.SetParent(layoutObj);
			builder.SetLabel("リセット");
			builder.SetAction(()=>
			{
				ResetPosition();
			}).Show();

			// Bottom-right text, 5 px left and 10 px up; Update replaces its text each frame.
			var textBuilder = new TextBuilder(null);
			textBuilder.SetAnchor(1, 0);
			textBuilder.SetPivot(1, 0);
			textBuilder.SetPosition(-5, 10);
			textBuilder.SetColor(Color.white);
			textBuilder.SetAlinment(TextAnchor.LowerRight);
			textBuilder.SetFontSize(20);
			textBuilder.SetText("path/to/file");
			var go = textBuilder.Show();
			label1 = go.GetComponent<Text>();
		}

		/// <summary>
		/// 座標をリセットする
		/// </summary>
		private void ResetPosition()
		{
			// Clears releasePool, restores the default zoom and reinitializes the controller.
			releasePool.Destroy();
			Camera.main.orthographicSize = DefaultOrthographicSize;

			PlayerController controller = player.GetComponent<PlayerController>();
			controller.Init();
		}


		private bool LoadObject(int oid)
		{
			// Returns false with no change if there is no player or prefab. Otherwise it clears
			// the player's children and adds the textured model, the axes and a box collider.
			var player_ = Util.GetPlayer();
			if(player_ == null)
			{
				return false;
			}

			var path = MeshId.all[oid];

			var go = ResourceManager.GetPrefab(path);
			if(go == null)
			{
				return false;
			}

			foreach(Transform t in player_.transform)
			{
				// The destruction is deferred to the end of the frame, so iterating the children
				// stays valid.
				GameObject.Destroy(t.gameObject);
			}

			var obj = GameObject.Instantiate(go);
			// false keeps the prefab's local transform under the player.
			obj.transform.SetParent(player_.transform, false);

			var comp = obj.GetComponentInChildren<MeshRenderer>();
			comp.material.SetTexture("_MainTex", ResourceManager.GetMeshTexture(path));

			go = ResourceManager.GetPrefab("prefabs/Axes");
			var axesObj = GameObject.Instantiate(go);
			axesObj.transform.SetParent(player_.transform, false);

			obj.AddComponent<BoxCollider>();
			currentMeshId = oid;
			return true;
		}
	}
}
