/*
 * Runs a mesh preview scene: it puts the prefab named by a MeshId.all entry under the player
 * object, with a texture and an axes helper. Dragging rotates the object, pinching or the zoom
 * buttons change the orthographic size, and J/K or the arrow buttons step through the list.
 * currentMeshId is the index shared by the label, the debug text and the stepping methods. Only
 * LoadObject changes it, and only after a prefab has been spawned. Ambient light is set to flat
 * white so the textures are seen evenly lit.
 */
using UnityEngine;
using System.IO;

using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;
using com.valmeto.lib.core;

namespace ZenmeVo {
	public class TestMesh : MonoBehaviour {
		const float DefaultOrthographicSize = 3f;
		/// <summary>
		/// Index into MeshId.all.
		/// </summary>
		int currentMeshId = 0;
		/// <summary>
		/// Set while the mesh list menu is open, so dragging or pinching on the menu does not
		/// rotate or zoom the object.
		/// </summary>
		bool isRunningMenu = false;
		GameObject player;


		void Start() {
			// Cached for dragging; ResetPosition and LoadObject each fetch the player again.
			this.player = Util.GetPlayer ();
			this.InitUi ();
			RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
			RenderSettings.ambientLight = new Color(1f, 1f, 1f);
			LoadObject (0);
			// Runs after the first mesh is loaded, so the preview starts at zero rotation and the
			// default size.
			ResetPosition ();
		}

		void Update() {
			if (isRunningMenu) return;

			//	GameInput更新
			if(Singleton<GameInput>.Instance.IsPinching()){		//	ピンチ

				float pinchVal = Singleton<GameInput>.Instance.GetDeltaPinchMagnitude();
				float moveDist = pinchVal * 0.03f;
				Camera.main.orthographicSize -= moveDist;
			} else if (Singleton<GameInput>.Instance.IsButton (0)) {
				float sensitivity = 0.25f;
				float dx = Singleton<GameInput>.Instance.GetDx (true) * sensitivity;
				float dy = Singleton<GameInput>.Instance.GetDy (true) * sensitivity;
				float dz = 0;
				// A horizontal drag turns around world Y and a vertical drag around world X; for
				// example, dx 8 times 0.25 gives a 2 degree turn.
				player.transform.Rotate(new Vector3(dy, dx, dz), Space.World);
			}
				
			if (UnityEngine.Input.GetKeyDown (KeyCode.J)) {
				this.LoadNext();
			}
			if (UnityEngine.Input.GetKeyDown (KeyCode.K)) {
				this.LoadPrevious ();
			}
		}

		void OnGUI(){
			var drawer = LinearLayoutDrawer.Create ();
			drawer.Draw ();
			drawer.Draw ();
			if (this.player != null) {
				drawer.DrawStringf ("rotate:{0}", this.player.transform.eulerAngles); 
			}
			drawer.DrawStringf ("orthographicSize:{0}", Camera.main.orthographicSize);
			drawer.Draw ();
			// Shows the zero-based index against the count, so the last entry of 40 reads 39/40.
			drawer.DrawStringf ("current:{0}/{1}", currentMeshId, MeshId.all.Length);
		}

		void InitUi() {
			ButtonBuilder.SetDefaultSize (100 , 100);

			ButtonBuilder button;
			var layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Vertical);
			layoutGroup.SetPosition (-5, -20);
			layoutGroup.SetOrigin(TextAnchor.UpperRight);
			layoutGroup.SetChildAlignment(TextAnchor.UpperRight);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			var parent = layoutGroup.Show();
			button = new ButtonBuilder ();
			button.SetParent (parent);
			button.SetLabel("オブジェクト切替", false);
			button.SetAction(
				delegate {
					isRunningMenu = true;
					UIUtil.OpenMeshIdList(				
						(int i, int tileId)=>{
							// The flag is cleared before the cancel check, so input resumes
							// however the menu closes; a negative index means nothing is loaded,
							// and the second value is ignored.
							isRunningMenu = false;
							if(i < 0) return;
							LoadObject(i);
						}
					);
				});	

			button.Show();


			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			var hierarchy = layoutGroup.Show ();

			button.SetParent (hierarchy);
			button.SetLabel("←", false);
			button.SetAutoClickByPress (20, 10);
			button.SetAction(
				delegate {
					this.LoadPrevious();
				}
			);	
			button.Show();

			button.SetLabel("→", false);
			button.SetAutoClickByPress (20, 10);
			button.SetAction(
				delegate {
					this.LoadNext();
				}
			);	
			button.Show();

			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			var hierarchy2 = layoutGroup.Show ();

			button.SetParent (hierarchy2);
			button.SetLabel("ズームアウト", false);
			button.SetAutoClickByPress (20, 10);
			button.SetAction(
				delegate {
					Camera.main.orthographicSize += 0.3f;
				}
			);	
			button.Show();

			button.SetLabel("ズームイン", false);
			button.SetAutoClickByPress (20, 10);
			button.SetAction(
				delegate {
					Camera.main.orthographicSize -= 0.3f;
				}
			);	
			button.Show();
			// Clears auto-click so the reset button built next from the same builder does not
			// inherit it.
			button.ResetAutoClick ();

			button.SetParent (parent);
			button.SetLabel("リセット", false);
			button.SetAction(
				delegate {
					this.ResetPosition ();
				}
			);	
			button.Show();

			var textBuilder = new TextBuilder (null);
			textBuilder.SetAnchor (1, 0);
			textBuilder.SetPivot (1, 0);
			textBuilder.SetPosition (-5, 10);
			textBuilder.SetColor (Color.white);
			textBuilder.SetAlinment (TextAnchor.LowerRight);
			textBuilder.SetFontSize (20);
			textBuilder.SetText ("path/to/file");
			var uiText = textBuilder.Show<Text> ();
			// Rewritten every frame from currentMeshId, so the placeholder text is replaced on the
			// first update.
			uiText.gameObject.UpdateAsObservable ()
				.Subscribe ((_) => {
					uiText.text = MeshId.all[currentMeshId];
				}
			);
		}

		void ResetPosition() {
			Camera.main.orthographicSize = DefaultOrthographicSize;
			GameObject player = Util.GetPlayer ();
			if (player != null) {
				player.transform.eulerAngles = Vector3.zero;
			}
		}

		void LoadNext() {
			// The current index and the bounds 0 and last index go to Util.Incr; Util.Decr gets
			// the same bounds below.
			var next = Util.Incr (currentMeshId, 0, MeshId.all.Length - 1);
			this.LoadObject (next);
		}
		void LoadPrevious() {
			var prev = Util.Decr (currentMeshId, 0 , MeshId.all.Length - 1);
			this.LoadObject (prev);
		}

		/// <summary>
		/// Returns false with no change to the scene or index when there is no player or the prefab
		/// is missing.
		/// </summary>
		bool LoadObject(int oid) {
			GameObject player = Util.GetPlayer ();
			if (player == null) return false;

			string meshPath = MeshId.all [oid];
			var prefab = ResourceManager.GetPrefab (meshPath);
			if (prefab == null) return false;

			//	既存の子供を破棄
			foreach (Transform t in player.transform) {
				GameObject.Destroy (t.gameObject);
			}
			GameObject tile = GameObject.Instantiate(prefab) as GameObject;
			tile.transform.SetParent(player.transform , false);
			// A prefab with no MeshRenderer makes the next line throw after the old children are
			// destroyed, leaving currentMeshId unchanged.
			MeshRenderer mr = tile.GetComponentInChildren<MeshRenderer> ();
			// Accessing .material gives this renderer its own material copy, so setting the
			// texture does not change the shared prefab material.
			mr.material.SetTexture ("_MainTex", ResourceManager.GetMeshTexture(meshPath));


			prefab = ResourceManager.GetPrefab("prefabs/Axes");
			GameObject axes = GameObject.Instantiate(prefab) as GameObject;
			// The axes are a child of the player too, so the next load destroys them along with
			// the mesh.
			axes.transform.SetParent(player.transform , false);
			
			var boxCollider = tile.AddComponent<BoxCollider> ();

			// Updated only on success, so the label and the stepping always refer to the mesh on
			// screen.
			currentMeshId = oid;
			return true;
		}


		/// <summary>
		/// Clears the menu flag and destroys the given object.
		/// </summary>
		void CloseMenu(GameObject go) {
			isRunningMenu = false;
			Destroy (go);
		}
	}
}
