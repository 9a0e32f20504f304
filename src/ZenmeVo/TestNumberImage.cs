/*
 * Runs a demo scene for a NumberImageController: buttons change its image, digit count, value and
 * zero padding, and OnGUI shows those three properties. The number and the image are changed on
 * the existing controller. A new digit count or padding setting instead destroys it and builds a
 * new one through UpdateNumberImage. The controller is created last in InitUi, and OnGUI reads it
 * with no null check, so it depends on Start having run.
 */
using UnityEngine;
using System.IO;

using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;
using com.valmeto.lib.core;

namespace ZenmeVo {
	public class TestNumberImage : MonoBehaviour {
		bool isRunningMenu = false;
		/// <summary>
		/// Replaced, not changed, whenever the digit count or padding changes.
		/// </summary>
		NumberImageController numberImage;

		void Start() {
			this.InitUi ();
		}

		void Update() {
			if (isRunningMenu) return;

		}

		void OnGUI(){
			var drawer = LinearLayoutDrawer.Create ();
			drawer.Draw ();
			drawer.Draw ();
			drawer.DrawStringf ("Number:{0}",  numberImage.Number); 
			drawer.DrawStringf ("けた数:{0}",  numberImage.NumberOfDigits); 
			drawer.DrawStringf ("ゼロ埋め:{0}",  numberImage.EnableZeroPadding); 
		}

		void InitUi() {
			ButtonBuilder.SetDefaultSize (100 , 100);

			var layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Vertical);
			layoutGroup.SetPosition (-5, -5);
			layoutGroup.SetOrigin(TextAnchor.UpperRight);
			layoutGroup.SetChildAlignment(TextAnchor.UpperRight);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			var parent = layoutGroup.Show();
			var button = new ButtonBuilder ();
			button.SetParent (parent);
			button.SetLabel("画像切替", false);
			button.SetAction(
				delegate {
					isRunningMenu = true;
					UIUtil.OpenImageIdList(				
						(int i, int imageId)=>{
							isRunningMenu = false;
							// Cancel is found from the image id, not the index; a valid id indexes
							// ImageId.all directly.
							if(imageId < 0) return;

							this.numberImage.NumberImage = ImageId.all[imageId];
							// Init is called again with the current number so the new image is
							// applied at once.
							this.numberImage.Init(this.numberImage.Number, 0);				
						}
					);
				});	

			button.Show();


			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			var hierarchy = layoutGroup.Show ();

			button.SetParent (hierarchy);
			button.SetLabel("桁数", false);
			button.SetAction(
				delegate {
					// Offers 1 to 10 digits; a new count means a rebuild, keeping the current
					// number and padding.
					UIUtil.OpenNumberList(1, 10,				
					(int n)=>{
							this.UpdateNumberImage(n, this.numberImage.Number, this.numberImage.EnableZeroPadding);
					});
				});	
			button.Show();

			button.SetLabel("数字", false);
			button.SetAction(
				delegate {
					UIUtil.OpenNumberList(0, 1000,				
					(int n)=>{
							// Set on the live controller; the digit count stays fixed.
							this.numberImage.Number = n;
					});
				});	
			button.Show();

			button.SetLabel("ゼロ埋め", false);
			button.SetAction(
				delegate {
					// Flips padding through a rebuild; for example 5 digits showing 777 goes from
					// unpadded to padded, keeping the count and value.
					UpdateNumberImage(this.numberImage.NumberOfDigits, this.numberImage.Number, !this.numberImage.EnableZeroPadding);
				});	
			button.Show();

			layoutGroup = new LayoutGroupBuilder (LayoutGroupType.Horizontal);
			layoutGroup.SetParent (parent);
			layoutGroup.SetFitMode(ContentSizeFitter.FitMode.PreferredSize,ContentSizeFitter.FitMode.PreferredSize);
			hierarchy = layoutGroup.Show ();

			button.SetParent (hierarchy);
			button.SetLabel("-", false);
			button.SetAutoClickByPress (5, 1);
			button.SetAction(
				delegate {
					// Steps by one on the live controller; this code sets no lower or upper limit.
					this.numberImage.Number -= 1;
				}
			);	
			button.Show();

			button.SetLabel("+", false);
			button.SetAutoClickByPress (5, 1);
			button.SetAction(
				delegate {
					this.numberImage.Number += 1;
				}
			);	
			button.Show();

			// Built last, after the buttons, with 5 digits and the value 777 and no padding.
			this.numberImage = this.CreateNumberImage(5, 777);

		}

		void UpdateNumberImage(int numberOfDigits, int number, bool enableZeroPadding = false) {
			if (this.numberImage != null) {		//	numberImageが表示されていれば差し替え
				// Destroy is deferred, so the old and new images both exist until the end of this
				// frame.
				GameObject.Destroy(this.numberImage.gameObject);
			}
			numberImage = this.CreateNumberImage (numberOfDigits, number, enableZeroPadding);
		}
		NumberImageController CreateNumberImage(int numberOfDigits, int number, bool enableZeroPadding=false) {
			var builder = new NumberImageBuilder (numberOfDigits, number);
			// Every image built here is 300 by 60 in size.
			builder.SetSize (300, 60);
			builder.EnableZeroPadding (enableZeroPadding);
			var controller = builder.Show<NumberImageController> ();
			return controller;
		}

		void InitNumberImage() {
		}

		void ResetPosition() {
		}
	}
}
