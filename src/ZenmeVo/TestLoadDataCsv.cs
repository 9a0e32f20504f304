/*
 * Loads every character, object, terrain, stage and world record once at start by walking the id
 * arrays from OdsData, then builds a record browser. The browser has a large input field, a green
 * status label and a vertical panel of six buttons. Each button opens a UIUtil list picker for one
 * category. The picker's callback looks the chosen id up in OdsData, writes the record as JSON
 * into the input field and shows "category/id:name" in the label. Items get a button but are not
 * walked in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
	public class TestLoadDataCsv : MonoBehaviour
	{
		/** Unity Start */
		void Start()
		{
			// Each category is read the same way: fetch its id array, then fetch each record by
			// id, so any id without a matching record shows up here before the UI exists.
			int[] charIds = OdsData.GetCharIds();
			foreach (int charId in charIds)
			{
				CharData cd = OdsData.GetChar(charId);
			}

			int[] objectIds = OdsData.GetObjectIds();
			foreach (int objectId in objectIds)
			{
				ObjectData od = OdsData.GetObject(objectId);
			}

			int[] terrainIds = OdsData.GetTerrainIds();
			foreach (int terrainId in terrainIds)
			{
				TerrainData td = OdsData.GetTerrain(terrainId);
			}

			int[] stageIds = OdsData.GetStageIds();
			foreach (int stageId in stageIds)
			{
				StageData sd = OdsData.GetStage(stageId);
			}

			int[] worldIds = OdsData.GetWorldIds();
			foreach (int worldId in worldIds)
			{
				WorldData wd = OdsData.GetWorld(worldId);
			}

			InitUi();
		}

		/** Unity Update */
		void Update()
		{

		}

		private void InitUi()
		{
			InputField tf = new InputFieldBuilder().SetSize(384.0f, 640.0f).Show<InputField>();
			Text curDataText = new TextBuilder("CurrentData").SetOrigin(TextAnchor.LowerRight).SetColor(Color.green).SetFontSize(24).SetAlinment(TextAnchor.MiddleRight).Show<Text>();

			// Set before any button is built so all six buttons in the panel come out 100 by 100.
			ButtonBuilder.SetDefaultSize(100.0f, 100.0f);

			GameObject buttonsPanel = new LayoutGroupBuilder(LayoutGroupType.Vertical)
						.SetPosition(-5.0f, -5.0f)
						.SetOrigin(TextAnchor.UpperRight)
						.SetChildAlignment(TextAnchor.UpperRight)
						.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize)
						.Show();
			// One builder is shared by all six buttons: the parent is set once, and each chain
			// below relabels it, swaps its action and shows one more button in the panel.
			ButtonBuilder bb = new ButtonBuilder();
			bb.SetParent(buttonsPanel);
			bb.SetLabel("キャラクター").SetAction(() => {
				// The second callback argument is used as the character id; the first is ignored.
				UIUtil.OpenCharacterList((int i, int v) => {
					CharData cd = OdsData.GetChar( v );
					// Replaces the field's whole text, so only the last picked record is shown.
					tf.text = Util.ToJson( cd );
					curDataText.text = $"キャラクター/{cd.Id}:{cd.Name}";
				});
			}).Show();
			bb.SetLabel("オブジェクト").SetAction(() => {
				UIUtil.OpenObjectList((int i, int v) => {
					ObjectData od = OdsData.GetObject(v);
					tf.text = Util.ToJson( od );
					curDataText.text = $"オブジェクト/{od.Id}:{od.Name}";
				});
			}).Show();
			bb.SetLabel("地形").SetAction(() => {
				UIUtil.OpenTerrainList((int i, int v) => {
					TerrainData td = OdsData.GetTerrain(v);
					tf.text = Util.ToJson( td );
					curDataText.text = $"地形/{td.Id}:{td.Name}";
				});
			}).Show();
			bb.SetLabel("ステージ").SetAction(() => {
				UIUtil.OpenStageList((int i, int v) => {
					StageData sd = OdsData.GetStage(v);
					tf.text = Util.ToJson( sd );
					curDataText.text = $"ステージ/{sd.Id}:{sd.Name}";
				});
			}).Show();
			bb.SetLabel("ワールド").SetAction(() => {
				UIUtil.OpenWorldList((int i, int v) => {
					WorldData wd = OdsData.GetWorld(v);
					tf.text = Util.ToJson( wd );
					curDataText.text = $"ワールド/{wd.Id}:{wd.Name}";
				});
			}).Show();
			bb.SetLabel("アイテム").SetAction(() => {
				UIUtil.OpenItemList((int i, int v) => {
					ItemData id = OdsData.GetItem(v);
					tf.text = Util.ToJson( id );
					curDataText.text = $"アイテム/{id.Id}:{id.Name}";
				});
			}).Show();
		}
	}
}
