/*
 * Provides a test scene that loads a player model, drives it from the keyboard and on-screen
 * buttons, and shows debug guides for flick input. Start builds the state in a fixed order: it
 * fetches the line drawer and draws the world axes, gets the player controller, sets up the camera
 * and the buttons, picks character 0, and then resets. Each frame, Update reads the movement and
 * damage keys and recomputes the flick bases. It then redraws the guide lines and the tap history,
 * and updates the mesh label. Pinch zoom and the pointer raycast are skipped while the mesh list
 * menu is open, which isRunningMenu tracks.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ZenmeVo{
	public class TestPlayerMotion : MonoBehaviour {

		const float DefaultOrthographicSize = 5;

		/// <summary>
		/// Index into MeshId.all of the model that LoadObject last loaded; it starts at 0, and
		/// Update shows that entry's path in label1.
		/// </summary>
		private int currentMeshId;
		/// <summary>
		/// Set when the mesh list opens and cleared in the list's callback; while it is true,
		/// Update returns before pinch zoom and the raycast.
		/// </summary>
		private bool isRunningMenu;
		private PlayerController player;
		private GlLineDrawer lineDrawer;
		private Vector3 upDir;
		private Vector3 downDir;
		private Vector3 leftDir;
		private Vector3 rightDir;
		/// <summary>
		/// Filled by CastRayToWorld every frame; MoveToTapPoint reads its point as the move target.
		/// </summary>
		private RaycastHit hit;
		/// <summary>
		/// World point one unit in front of the camera under the mouse, recomputed in
		/// CastRayToWorld.
		/// </summary>
		private Vector3 mouseWorldPosition;
		private Text label1;
		private ObjectDestruction releasePool = new ObjectDestruction();

		/// <summary>
		/// Color pair handed to the line drawer for the tap history lines.
		/// </summary>
		private Color[] lineColors = new Color[] { Color.red, Color.yellow };

		// Use this for initialization
		void Start ()
		{
			// The order in Start matters: lineDrawer must exist before the Set call below, and
			// player must be assigned before ResetPosition, which dereferences it.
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

			if(Input.GetKey(KeyCode.I))
			{
				player.transform.position += new Vector3(0, 0, 0.1f);
			}

			// J, K, H and L map to Down, Up, Left and Right, and call StartMoving on every held
			// frame.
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

			// Each digit key 0–4 passes its own number as the damage effect index, with a callback
			// that restores the posture when the effect ends.
			if(Input.GetKey(KeyCode.Alpha0))
			{
				player.StartDamageEffect(0, () => player.RecoverPosture());
			}

			if(Input.GetKey(KeyCode.Alpha1))
			{
				player.StartDamageEffect(1, () => player.RecoverPosture());
			}

			if(Input.GetKey(KeyCode.Alpha2))
			{
				player.StartDamageEffect(2, () => player.RecoverPosture());
			}

			if(Input.GetKey(KeyCode.Alpha3))
			{
				player.StartDamageEffect(3, () => player.RecoverPosture());
			}

			if(Input.GetKey(KeyCode.Alpha4))
			{
				player.StartDamageEffect(4, () => player.RecoverPosture());
			}

			// This must run before the FlickUpBase and related reads below, so that the guide
			// lines use this frame's camera orientation.
			Util.CalculateFlickBaseWithCamera();

			//補助線
			Vector3 pos = player.transform.position;
			// Four segments start at the player, each reaching 10 times one flick base vector, all
			// drawn in white.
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

			// Returning here means pinching or pointing inside the open menu neither zooms nor
			// updates hit.
			if(isRunningMenu)
			{
				return;
			}

			if(GameInput.Instance.IsPinching())
			{
				// The pinch delta is scaled by 0.03 and subtracted, so a delta of 100 lowers
				// orthographicSize by 3 (zoom in), and a negative delta raises it.
				var delta = GameInput.Instance.GetDeltaPinchMagnitude() * 0.03f;
				Camera.main.orthographicSize -= delta;
			}

			CastRayToWorld();

		}

		/// <summary>
		/// タップされた座標に移動 ※tweenで移動する
		/// </summary>
		private void MoveToTapPoint()
		{
			// Acts only on the frame the pointer goes down, and aims 0.5 above the ray hit point.
			if(GameInput.Instance.IsDown())
			{
				var pos = hit.point + new Vector3(0, 0.5f, 0);
				var diff = pos - player.transform.position;
				// The X/Z ground difference is mapped onto X/Y, so forward on the ground counts as
				// up for the arrow direction.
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
			// Casts at most 50 units and stores the result in hit for MoveToTapPoint.
			Physics.Raycast(ray, out hit, 50, LayerMask.NameToLayer("Terrain"));

			var tapPos = Input.mousePosition;
			// ScreenToWorldPoint uses z as the distance from the camera, so the point lies one
			// unit in front of it.
			tapPos.z = 1;
			mouseWorldPosition = Camera.main.ScreenToWorldPoint(tapPos);
		}

		//
		// Debug
		//

		private void OnGUI()
		{
			// The rows are drawn top to bottom in call order on every OnGUI pass.
			var drawer = LinearLayoutDrawer.Create();
			drawer.Draw();
			drawer.Draw();
			if (player != null)
			{
				drawer.DrawStringf("position:{0}", player.transform.position);
			}
			drawer.DrawStringf("orthographicSize:{0}", Camera.main.orthographicSize);

			drawer.Draw();

			// These rows compare the player's last move with GameInput's last successful flick and
			// the flick in progress.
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
			// The buttons are anchored and pivoted at the top right and placed on a 100-pixel
			// grid: (0,0), then (-100,-100) and (0,-100), then (-200,-200), (-100,-200) and
			// (0,-200), then (0,-300).
			float dx = 0;
			float dy = 0;

			ButtonBuilder builder = new ButtonBuilder();
			builder.SetLabel("オブジェクト切替");
			builder.SetAnchor(1, 1);
			builder.SetPivot(1, 1);
			builder.SetPosition(dx, dy);
			builder.SetSize(100, 100);
			builder.SetAction(()=>
			{
				isRunningMenu = true;
				// The callback clears the menu flag in every case; a negative index means nothing
				// was chosen, so no model is loaded.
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

			dx = -100;
			dy -= 100;
			builder = new ButtonBuilder();
			builder.SetLabel("ズームアウト");
			builder.SetAnchor(1, 1);
			builder.SetPivot(1, 1);
			builder.SetPosition(dx, dy);
			builder.SetSize(100, 100);
			builder.SetAction(()=>
			{
				Camera.main.orthographicSize += 0.3f;
			}).Show();

			// The zoom-in button reuses the zoom-out builder and overrides its label, position and
			// action before the second Show.
			dx += 100;
			builder.SetLabel("ズームイン");
			builder.SetAnchor(1, 1);
			builder.SetPivot(1, 1);
			builder.SetPosition(dx, dy);
			builder.SetSize(100, 100);
			builder.SetAction(()=>
			{
				Camera.main.orthographicSize -= 0.3f;
			}).Show();

			dx = -200;
			dy -= 100;
			builder = new ButtonBuilder();
			builder.SetLabel("jump");
			builder.SetAnchor(1, 1);
			builder.SetPivot(1, 1);
			builder.SetPosition(dx, dy);
			builder.SetSize(100, 100);
			builder.SetAction(()=>
			{
				// The animator is reset before the trigger is fired.
				player.ResetAnimator();
				player.Animator.SetTrigger("jumpTrigger");
			}).Show();

			dx += 100;
			builder.SetLabel("damage1");
			builder.SetAnchor(1, 1);
			builder.SetPivot(1, 1);
			builder.SetPosition(dx, dy);
			builder.SetSize(100, 100);
			builder.SetAction(()=>
			{
				// The callback is passed as null; instead, RxUtil.DoAfter restores the posture one
				// second later.
				player.StartDamageEffect(1, null);
				RxUtil.DoAfter(1f, ()=> player.RecoverPosture());
			}).Show();

			dx += 100;
			builder.SetLabel("damage0");
			builder.SetAnchor(1, 1);
			builder.SetPivot(1, 1);
			builder.SetPosition(dx, dy);
			builder.SetSize(100, 100);
			builder.SetAction(()=>
			{
				player.StartDamageEffect(0, null);
				RxUtil.DoAfter(1f, ()=> player.RecoverPosture());
			}).Show();


			dx = 0;
			dy -= 100;
			builder = new ButtonBuilder();
			builder.SetLabel("リセット");
			builder.SetAnchor(1, 1);
			builder.SetPivot(1, 1);
			builder.SetPosition(dx, dy);
			builder.SetSize(100, 100);
			builder.SetAction(()=>
			{
				ResetPosition();
			}).Show();

			// The text is pinned to the bottom-right, 5 px left and 10 px up; Update overwrites
			// its initial text every frame.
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
			// Clears releasePool, restores the default zoom and reinitializes the controller; it
			// is called from Start and from the reset button.
			releasePool.Destroy();
			Camera.main.orthographicSize = DefaultOrthographicSize;

			PlayerController controller = player.GetComponent<PlayerController>();
			controller.Init();
		}


		private bool LoadObject(int oid)
		{
			// Returns false and changes nothing if there is no player or no prefab at the path. On
			// success, it replaces every child of the player with the new model plus an axes
			// marker, and records oid.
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

			// Destroy takes effect at the end of the frame, so the children can be removed while
			// iterating them.
			foreach(Transform t in player_.transform)
			{
				GameObject.Destroy(t.gameObject);
			}

			var obj = GameObject.Instantiate(go);
			// Passing false keeps the prefab's local transform relative to the player.
			obj.transform.SetParent(player_.transform, false);

			var comp = obj.GetComponentInChildren<MeshRenderer>();
			// The texture is looked up by the same path and set on the first MeshRenderer found
			// under the model.
			comp.material.SetTexture("_MainTex", ResourceManager.GetMeshTexture(path));

			go = ResourceManager.GetPrefab("prefabs/Axes");
			var axesObj = GameObject.Instantiate(go);
			axesObj.transform.SetParent(player_.transform, false);

			obj.AddComponent<BoxCollider>();
			currentMeshId = oid;
			return true;
		}

		/// <summary>
		/// Clears the menu flag and destroys the given menu object.
		/// </summary>
		private void CloseMenu(GameObject go)
		{
			isRunningMenu = false;
			Destroy(go);
		}
	}
}
