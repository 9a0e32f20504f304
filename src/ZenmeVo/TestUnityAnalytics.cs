/*
 * Test screen that builds a centered grid of analytics buttons on Start and draws a debug layout
 * in OnGUI. A single ButtonBuilder is reused for every button, with the label and action set
 * before each Show.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;


namespace ZenmeVo
{
	public class TestUnityAnalytics : MonoBehaviour
	{
		void Start()
		{
			InitUi();
		}

		void Update()
		{
		}

		void OnGUI()
		{
			// A new drawer is created on every OnGUI call, which Unity can make several times per
			// frame.
			var drawer		= LinearLayoutDrawer.Create();
			drawer.Draw();
		}

		void InitUi()
		{
			var builder			= new LayoutGroupBuilder(LayoutGroupType.Grid);
			builder.SetOrigin(TextAnchor.MiddleCenter);
			builder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
			builder.SetSpace(10);
			builder.SetCellSize(200, 150);
			var horizontal		  = builder.Show();

			var buttonBuilder 	= new ButtonBuilder();
			buttonBuilder.SetParent(horizontal);
			buttonBuilder.SetLabel("Send Test");
			buttonBuilder.SetAction(()=>
			                        {
										AnalyticsUtil.CustomEvent("test");
			                        });
			buttonBuilder.Show();

			buttonBuilder.SetLabel("Send Stage Clear");
			buttonBuilder.SetAction(()=>
			                        {
										// Sends a stage clear event with the fixed arguments 1 and
										// 2.
										AnalyticsUtil.PostStageClearEvent(1, 2);
			                        });
			buttonBuilder.Show();

			// The last two buttons get an empty label and an action that does nothing.
			buttonBuilder.SetLabel("");
			buttonBuilder.SetAction(()=>
			                        {
			                       	});
			buttonBuilder.Show();

			buttonBuilder.SetLabel("");
			buttonBuilder.SetAction(()=>
			                        {

			                        });
			buttonBuilder.Show();
		}
	}
}
