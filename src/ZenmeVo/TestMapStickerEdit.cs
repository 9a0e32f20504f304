/*
 * Sets up a demo scene for placing, moving and removing stickers live on a small generated map.
 * Start builds the uGUI buttons, generates the map, places the camera and resets the stickers, and
 * only then creates the StickerEditOperation from the camera controller. Each frame, Update turns
 * pinch input into camera zoom, snaps the marker object to the ground point under the pointer, and
 * then lets the edit operation handle input. The button delegates change the operation's mode or
 * item id, call undo or remove-all, or load another scene. OnGUI prints the operation's state as
 * debug text.
 */
using UnityEngine;
using System.Linq;
using System.IO;

using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;
using com.valmeto.lib.core;

namespace ZenmeVo {
	/// <summary>
	/// マップ上でステッカー編集をライブで行うデモシーン
	/// </summary>
	public class TestMapStickerEdit : MonoBehaviour {
		const float DefaultOrthographicSize = 5f;
		/// <summary>
		/// While true, Update returns at once, so no zooming, marker movement or sticker editing
		/// happens.
		/// </summary>
		bool isRunningMenu = false;
		CameraController camera;		
		GameObject marker;
		StickerEditOperation stickerEditOperation;
		Material spritesDefaultMat;

		Text label1;
		GameObject stickerNumberLabel;

		/// <summary>
		/// Emptied by ResetPosition before the camera size and stickers are reset.
		/// </summary>
		ObjectDestruction releasePool = new ObjectDestruction();

		void Start() {
			this.InitUi ();
			this.CreateMap ();
			CameraUtil.ChangeViewMode();
			Camera.main.transform.position = CameraController.diagonallyBehindOffset;
			CameraUtil.SetDefault (1);

			this.ResetPosition ();

			// ResetPosition has already run at this point, so it must not use
			// stickerEditOperation, which is still null until the next line.
			this.camera = CameraController.Get ();
			stickerEditOperation = new StickerEditOperation(camera);
			stickerEditOperation.Mode = StickerEditOperation.OperationMode.Set;
			stickerEditOperation.ItemId = 100000;

			marker = GameObject.Find ("Marker");
			spritesDefaultMat = Resources.GetBuiltinResource<Material> ("Sprites-Default.mat");
		}

		void Update() {
			if (isRunningMenu) return;

			//	GameInput更新
			if(Singleton<GameInput>.Instance.IsPinching()){		//	ピンチ

				float pinchVal = Singleton<GameInput>.Instance.GetDeltaPinchMagnitude();
				// Pinch delta is scaled into a size change: a delta of 10 gives 0.3, which shrinks
				// the orthographic size by 0.3 (zoom in), and a negative delta zooms out.
				float moveDist = pinchVal * 0.03f;
				Camera.main.orthographicSize -= moveDist;
			}
			// The marker is moved before the edit operation runs, so both use this frame's pointer
			// position.
			this.UpdateMarker ();
			stickerEditOperation.Update ();
		}
		private void UpdateMarker() {
			Vector3 pos;
			// On a miss the marker keeps its last position; on a hit Util.Round snaps the hit
			// point before it is applied.
			if (Util.TryHitScreenPointToGround (out pos, true)) {
				if(marker != null){
					marker.transform.position = Util.Round(pos);
				}
			}
		}

		void OnGUI(){
			if (!Util.IsVisibleMainCanvas ()) return;
			var drawer = LinearLayoutDrawer.Create ();
			drawer.Draw ();
			drawer.Draw ();
			drawer.Draw ();
			drawer.Draw ();
			drawer.Draw ();
			// The operation is created in Start, so this guard covers any OnGUI call made before
			// then.
			if (stickerEditOperation != null) {
				drawer.DrawStringf ("Operation Mode:{0}", stickerEditOperation.Mode);
				drawer.DrawStringf ("Operation ItemId:{0}", stickerEditOperation.ItemId);
				drawer.DrawStringf ("Undo Count:{0}", stickerEditOperation.GetUndoCount ());
				drawer.DrawStringf ("Redo Count:{0}", stickerEditOperation.GetRedoCount ());
			}
			drawer.DrawStringf ("orthographicSize:{0}", Camera.main.orthographicSize);
			drawer.DrawStringf ("Original Sticker Exists:{0}", FileUtil.OriginalStickerExists());
			drawer.Draw ();
		}

		void InitUi() {
			// The default size applies to every ButtonBuilder button built after this call.
			ButtonBuilder.SetDefaultSize (100 , 100);

			var layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Vertical);
			layoutGroup.SetPosition (-5, -5);
			layoutGroup.SetOrigin(TextAnchor.UpperRight);
			layoutGroup.SetChildAlignment(TextAnchor.UpperRight);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);

			var parent = layoutGroup.Show();

			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			GameObject hierarchy = layoutGroup.Show ();


			var button = new ButtonBuilder ();
			button.SetParent (hierarchy);
			button.SetLabel("ズームアウト", false);
			button.SetAction(
				delegate {
					Camera.main.orthographicSize += 0.3f;
				}
			);	
			button.Show();

			// The same builder is reused, so parent and size carry over, and each Show creates one
			// more button with the current label and action.
			button.SetLabel("ズームイン", false);
			button.SetAction(
				delegate {
					Camera.main.orthographicSize -= 0.3f;
				}
			);	
			button.Show();


			// A new builder is parented to the outer vertical group, so these buttons stack under
			// the zoom row instead of joining it.
			button = new ButtonBuilder();
			button.SetParent (parent);
			button.SetLabel("リセット", false);
			button.SetAction(
				delegate {
					this.ResetPosition ();
				}
			);	
			button.Show();

			button.SetLabel("ステッカー選択", false);			
			button.SetAction(
				delegate {
					UIUtil.OpenStickerList(				
						(int i, int v)=>{
							// Only the second callback value becomes the item id; the first
							// argument is ignored.
							stickerEditOperation.ItemId = v;
						}
					, 1);
				})
			;
			button.Show();



			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			hierarchy = layoutGroup.Show ();

			// The builder is moved into the new horizontal row, so the four mode buttons line up
			// side by side.
			button.SetParent (hierarchy);
			button.SetLabel("View\nモード\n\nカメラ移動のみ", false);
			button.SetAction(
				delegate {
					stickerEditOperation.Mode = StickerEditOperation.OperationMode.View;
				}
			);	
			button.Show();

			button.SetLabel("Set\nモード\n\n貼り付け", false);
			button.SetAction(
				delegate {
					stickerEditOperation.Mode = StickerEditOperation.OperationMode.Set;
				}
			);	
			button.Show();

			button.SetLabel("Move\nモード\n\nステッカー移動", false);
			button.SetAction(
				delegate {
					stickerEditOperation.Mode = StickerEditOperation.OperationMode.Move;
				}
			);	
			button.Show();

			button.SetLabel("Remove\nモード\n\n削除", false);
			button.SetAction(
				delegate {
					stickerEditOperation.Mode = StickerEditOperation.OperationMode.Remove;
				}
			);	
			button.Show();

			// Parent switches back to the vertical group, so the remaining buttons stack one per
			// row.
			button.SetParent (parent);
			button.SetLabel("全消し", false);
			button.SetAction(
				delegate {
					stickerEditOperation.DoRemoveAllCommand();
				}
			);	
			button.Show();

			button.SetLabel("Undo", false);
			button.SetAction(
				delegate {
					stickerEditOperation.Undo();
				}
			);	
			button.Show();

			button.SetLabel("オリジナル\nステッカー\n撮影", false);
			button.SetAction(
				delegate {
					var sceneLoader = Singleton<SceneLoader>.Instance;
					sceneLoader.SetNextSceneToCurrent();
					sceneLoader.LoadScene(UnityScene.OriginalStickerMaking, 0.15f);
				}
			);	
			button.Show();

			button.SetLabel("オリジナル\nステッカー\n削除", false);
			button.SetAction(
				delegate {
					FileUtil.DeleteOriginalSticker();
				}
			);	
			button.Show();

			// Passed by ref so UIUtil can assign the created label object to the field.
			UIUtil.SetStickerNumberLabelUi (ref stickerNumberLabel);
		}

		/// <summary>
		/// Called from Start and from the reset button, so resetting discards every placed sticker.
		/// </summary>
		void ResetPosition() {
			this.releasePool.Destroy ();
			Camera.main.orthographicSize = DefaultOrthographicSize;
			this.InitSticker ();
		}

		void InitSticker() {
			Singleton<StickerSetter>.Instance.RemoveAll ();
			var stickers = OdsData.IterItemIds (1).ToArray ();
			// Takes the first id from the sequence; an empty sequence makes this index throw.
			Singleton<StickerSetter>.Instance.Set (stickers[0], -2, 0);
		}
			
		void CreateMap() {			
			this.CreateMap5 ();
		}
		/// <summary>
		/// Init runs first, before the texture, default terrain and heights are set.
		/// </summary>
		void CreateMap5() {
			Map map = Singleton<Map>.Instance;
			map.Init();
			map.TileTexture = ResourceManager.GetTileTexture();
			map.DefaultTerrainId = 1;
			map.SetHeight (0, 3, 3, true);

			// Mesh and objects are rebuilt after the height change so the scene shows the new
			// terrain.
			map.UpdateMesh();
			map.UpdateObject();
		}
	}
}
