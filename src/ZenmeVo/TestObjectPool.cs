/*
 * Runs a preview scene for particle effects from UIUtil.GetEffectPrefabPaths that also shows how
 * they use the ObjectPool. currentId indexes prefabPaths and is shared by loading, cleaning, pool
 * counting and the path label. Loading plays the path through EffectManager and keeps the returned
 * ParticleSystem in ps for toggling and debug text. Stepping with J/K or the arrows first removes
 * the current path's pooled objects from ObjectPool, then loads the next one. The zoom buttons
 * move the main camera and the UI particle camera together.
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
	public class TestObjectPool : MonoBehaviour {
		ParticleSystem ps;
		/// <summary>
		/// Switched between black and gray by the background button and copied to the main camera.
		/// </summary>
		Color bgColor = Color.black;

		GameObject particle;
		int currentId = 0;
		/// <summary>
		/// Filled once in Start; every index into it comes from currentId or a menu index.
		/// </summary>
		string[] prefabPaths;

		void Start() {
			this.currentId = 0;
			prefabPaths = UIUtil.GetEffectPrefabPaths();
			this.InitUi ();
		}
		
		void Update() {
			// Input is ignored until some effect has produced ps, so J/K do nothing until a load
			// through the menu, arrows or Play.
			if (ps == null) return;
			if(Singleton<GameInput>.Instance.IsDown(true) ){
				Toggle ();
			}
			if (Input.GetKeyDown (KeyCode.P)) {
				this.Toggle ();
			}
			if (Input.GetKeyDown (KeyCode.R)) {
				this.Play ();
			}
			if (Input.GetKeyDown (KeyCode.J)) {
				this.LoadNext();
			}
			if (Input.GetKeyDown (KeyCode.K)) {
				this.LoadPrevious ();
			}
		}

		/// <summary>
		/// Pauses or resumes the ParticleSystem already held, without going through EffectManager.
		/// </summary>
		void Toggle() {
			if (this.ps == null) return;
			if (this.ps.isPlaying) {
				ps.Stop ();
			} else {
				ps.Play ();
			}
		}

		/// <summary>
		/// Asks EffectManager to play the current path again rather than restarting ps; Count shows
		/// how many pooled objects that path then has.
		/// </summary>
		void Play() {
			this.LoadObject (this.currentId);
		}

		void InitUi() {
			ButtonBuilder.SetDefaultSize (100 , 100);

			var layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Vertical);
			layoutGroup.SetPosition (-5, -20);
			layoutGroup.SetOrigin(TextAnchor.UpperRight);
			layoutGroup.SetChildAlignment(TextAnchor.UpperRight);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			var parent = layoutGroup.Show();



			var button = new ButtonBuilder ();
			button.SetParent (parent);
			button.SetLabel("オブジェクト切り替え", false);
			button.SetAction(
				delegate {
					UIUtil.OpenEffectPrefabIdList(				
						(int i, int pid)=>{
							// The menu index is used directly as the prefabPaths index; the second
							// value is ignored.
							this.LoadObject(i);
						});
				});	
			button.Show();


			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			var hierarchy = layoutGroup.Show ();

			button.SetParent (hierarchy);
			button.SetLabel("←", false);
			button.SetAutoClickByPress(20 , 10);
			button.SetAction(
				delegate {
					this.LoadPrevious();
				}
			);	
			button.Show();

			button.SetLabel("→", false);
			button.SetAutoClickByPress(20 , 10);
			button.SetAction(
				delegate {
					this.LoadNext();
				}
			);	
			button.Show();
			// Clears auto-click so the buttons built next from this builder do not repeat while
			// held.
			button.ResetAutoClick ();

			button.SetParent (parent);



			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			hierarchy = layoutGroup.Show ();

			button.SetParent (hierarchy);
			button.SetLabel("Play", false);
			button.SetAction(
				delegate {
					this.Play ();
				}
			);	
			button.Show();

			button.SetLabel("Stop", false);
			button.SetAction(
				delegate {
					// Removes the pooled objects for the current path instead of stopping ps.
					this.CleanObject();
				}
			);	
			button.Show();



			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			hierarchy = layoutGroup.Show ();

			button.SetParent (hierarchy);
			button.SetLabel("ズームアウト", false);
			button.SetAction(
				delegate {
					Camera.main.orthographicSize += 1;
					// Both cameras change by the same step, so a main size of 5 becomes 6 and the
					// particle camera keeps the same offset.
					var particleCamera = Util.GetUiParticleCamera (true);
					particleCamera.orthographicSize += 1;
				}
			);	
			button.Show();

			button.SetLabel("ズームイン", false);
			button.SetAction(
				delegate {
					Camera.main.orthographicSize -= 1;
					var particleCamera = Util.GetUiParticleCamera (true);
					particleCamera.orthographicSize -= 1;
				}
			);	
			button.Show();

			button.SetParent (parent);
			button.SetLabel("背景カラー", false);
			button.SetAction(
				delegate {
					// Any color other than black switches back to black, so the two values
					// alternate.
					if(Util.Equals(bgColor, Color.black)) bgColor = Color.gray;
					else bgColor = Color.black;
					Camera.main.backgroundColor = bgColor;
				}
			);	
			button.Show();

			var textBuilder = new TextBuilder (null);
			textBuilder.SetOrigin (TextAnchor.LowerRight);
			textBuilder.SetPosition (-5, 10);
			textBuilder.SetColor (Color.white);
			textBuilder.SetAlinment (TextAnchor.LowerRight);
			textBuilder.SetFontSize (20);
			textBuilder.SetText ("path/to/file");
			var uiText = textBuilder.Show<Text> ();
			// Updates only when currentId changes; the value at subscription is also published, so
			// the placeholder is replaced straight away.
			uiText.gameObject.ObserveEveryValueChanged(_=>this.currentId)
				.Subscribe ((_) => {
					uiText.text = this.prefabPaths[currentId];
				}
			);
		}

		void LoadObject(int n) {
			// The index is stored before playing, so the label follows even if EffectManager
			// returns null.
			this.currentId = n;
			// This stores the result in the field ps.
			this.ps = EffectManager.Play (this.prefabPaths [this.currentId], null);
			if (ps != null) {
				// Started here in case the returned system is not already playing.
				if(!ps.isPlaying) ps.Play();
			}
		}
		void CleanObject() {
			this.CleanObject (this.currentId);
		}
		void CleanObject(int n) {
			// Removal is keyed by prefab path, so every pooled object of that effect goes, not
			// only the latest.
			Singleton<ObjectPool>.Instance.RemoveObjects(this.prefabPaths [n]);
		}
		int Count() {
			return this.Count (this.currentId);
		}
		int Count(int n) {
			return Singleton<ObjectPool>.Instance.Count(this.prefabPaths [n]);
		}

		void LoadNext() {
			this.CleanObject (this.currentId);
			// Steps by +1 between 0 and the last index; LoadPrevious passes -1 to the same helper.
			this.currentId = Util.Incr (this.currentId, 0, this.prefabPaths.Length -1, 1);
			this.LoadObject (this.currentId);
		}
		void LoadPrevious() {
			this.CleanObject (this.currentId);
			this.currentId = Util.Incr (this.currentId, 0, this.prefabPaths.Length-1, -1);
			this.LoadObject (this.currentId);
		}

		/// <summary>
		/// Clears the held references and plays an arbitrary path without touching currentId.
		/// </summary>
		void LoadObject(string path) {
			this.Clear ();
			ps = EffectManager.Play (path, null);
		}
		void Clear() {
			// Destroys the held particle object and drops both references.
			GameObject.Destroy (this.particle);
			this.particle = null;
			this.ps = null;
		}

		void OnGUI(){
			var drawer = LinearLayoutDrawer.Create ();
			// Details need a loaded system, but the count is drawn always, so an empty path list
			// makes Count's index throw.
			if (this.ps != null) {
				drawer.DrawStringf ("Current Object ID:{0} / {1}", currentId, prefabPaths.Length);
				drawer.DrawStringf ("OrthoGraphicSize Main:{0}", Camera.main.orthographicSize);
				var particleCamera = Util.GetUiParticleCamera (true);
				drawer.DrawStringf ("OrthoGraphicSize Sub :{0}", particleCamera.orthographicSize);
				drawer.DrawStringf ("isPlaying:{0}", ps.isPlaying);
			}
			drawer.DrawStringf ("Count:{0}", this.Count());
		}
	}
}
