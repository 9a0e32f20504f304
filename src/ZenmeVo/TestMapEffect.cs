/*
 * Sets up a sandbox scene where a player can be moved around a small hand-built map and its
 * displayed model can be swapped. Start fetches the player and the light, builds the on-screen
 * buttons, sets up the camera and the map, then resets the player. After that, Update turns pinch
 * gestures and the H/J/K/L/R keys into zoom, movement and reload. The UI buttons open a mesh list
 * that replaces the player's child model, a settings panel, and photo actions. The isRunningMenu
 * flag is shared between the mesh-list callback and Update, and currentMeshId links LoadObject to
 * the name label. Each CreateMapN method runs Init, sets the tile texture and default terrain,
 * places cells, and finishes with UpdateMesh then UpdateObject.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.Events;
using UnityEngine.Rendering;

namespace ZenmeVo
{

public class TestMapEffect : MonoBehaviour
{
/// <summary>
/// Emptied each time ResetPosition runs.
/// </summary>
private ObjectDestruction releasePool = new ObjectDestruction();
/// <summary>
/// An index into MeshId.all. LoadObject sets it only after a swap succeeds, and the label built in
/// InitUi watches it. It starts at 0, so the label first shows MeshId.all[0].
/// </summary>
private int currentMeshId;
/// <summary>
/// Set while the mesh-id list is open and cleared by its callback or by CloseMenu. While it is
/// true, Update returns at once, so pinch zoom and key shortcuts pause.
/// </summary>
private bool isRunningMenu;
private PlayerController player;
/// <summary>
/// ResetPosition sets it back to 0.5, and the panel buttons step it by 0.05.
/// </summary>
private Light light;
/// <summary>
/// One light cycle takes brightTime + tweenTime + darkTime + tweenTime = 1 + 3 + 2 + 3 = 9 seconds
/// before it repeats.
/// </summary>
private float tweenTime = 3f;
private float brightTime = 1f;
private float darkTime = 2f;
private AlbumPhotoTaker apt;
private bool initalized;

/// <summary>
/// The order matters here: ResetPosition reads both player and light, so it must come after they
/// are assigned. CreateMap also runs before the player is reset.
/// </summary>
private void Start()
{
	player = Util.GetPlayerController();
	player.EndlessContinue = true;
	light = Util.GetLight();

	InitUi();

	CameraUtil.ChangeFollowPlayer();
	CameraUtil.SetDefault(1);
	CreateMap();
	Util.ChangePlayerCharacter(0);
	ResetPosition();
}
/// <summary>
/// Loops the main light forever. It holds the light bright, fades it to 0 with a cubic ease-in,
/// holds it dark, fades it back linearly, and then starts a fresh sequence.
/// </summary>
void StartMainLightToDark()
{
	// This bright level is captured once per cycle. Each cycle ends with a tween back to s, so the
	// next cycle normally starts from the same level.
	var s = light.intensity;
	var seq = LeanTween.sequence();
	seq.append(brightTime);
	seq.append(LeanTween.value(s, 0f, tweenTime)
		.setOnUpdate(f => light.intensity = f)
		.setEaseInCubic());
	seq.append(darkTime);
	seq.append(LeanTween.value(0f, s, tweenTime)
		.setOnUpdate(f => light.intensity = f));
	// The sequence runs this callback when it reaches the end, so each cycle is built anew rather
	// than nested on the call stack.
	seq.append(() => StartMainLightToDark());

}
/// <summary>
/// Works like the main-light loop, but tweens RenderSettings.ambientLight between the colour
/// captured at the start and a fixed dark grey.
/// </summary>
void StartAmbientLightToDark()
{
	var bLight = RenderSettings.ambientLight;
	var dLight = new Color(0.2f, 0.2f, 0.2f);
	
	var seq = LeanTween.sequence();
	seq.append(brightTime);
	seq.append(LeanTween.value(gameObject, col => RenderSettings.ambientLight = col, bLight, dLight, tweenTime)
		.setEaseInCubic());
	seq.append(darkTime);
	seq.append(LeanTween.value(gameObject, col => RenderSettings.ambientLight = col, dLight, bLight, tweenTime)
		);
	seq.append(() => StartAmbientLightToDark()); 
}
private void Update()
{
	// While the mesh list is open, every input below is ignored.
	if(isRunningMenu) return;
	if(GameInput.Instance.IsPinching())
	{
		// The pinch delta is scaled by 0.03, so a delta of 10 changes orthographicSize by 0.3.
		var d = GameInput.Instance.GetDeltaPinchMagnitude() * 0.03f;
		Camera.main.orthographicSize -= d;
	}else if(GameInput.Instance.IsButton(0, 0, 0))
	{
	}
	if(Input.GetKeyDown(KeyCode.R))
	{
		// R reloads scene 0.
		SceneLoader.Instance.Reload(0);
	}
	if(Input.GetKeyDown(KeyCode.J))
	{
		// J, K, H and L map to Down, Up, Left and Right, and each press asks the player to move
		// three steps.
		player.StartMultipleMoving(Arrow.Down, 3);
	}
	if(Input.GetKeyDown(KeyCode.K))
	{
		player.StartMultipleMoving(Arrow.Up, 3);
	}
	if(Input.GetKeyDown(KeyCode.H))
	{
		player.StartMultipleMoving(Arrow.Left, 3);
	}
	if(Input.GetKeyDown(KeyCode.L))
	{
		player.StartMultipleMoving(Arrow.Right, 3);
	}
}
/// <summary>
/// Builds a vertical column of buttons anchored at the top right, with a horizontal row of photo
/// buttons nested inside it, and a label at the bottom right that names the current mesh. One
/// ButtonBuilder is reused, so each Show keeps the parent and any settings from earlier calls until
/// they are changed.
/// </summary>
private void InitUi()
{
	apt = AlbumPhotoTaker.Get();

	// menu button
	ButtonBuilder.SetDefaultSize(100, 100);
	var lb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
	lb.SetPosition(-10, -10);
	lb.SetSpace(5);
	lb.SetOrigin(TextAnchor.UpperRight);
	lb.SetChildAlignment(TextAnchor.UpperRight);
	lb.SetFitMode(ContentSizeFitter.FitMode.MinSize, ContentSizeFitter.FitMode.MinSize);
	var group = lb.Show();

	var bb = new ButtonBuilder();
	bb.SetParent(group);
	bb.SetLabel("メニュー");
	bb.SetAction(() => CreateMenu());
	bb.Show();

	bb.SetLabel("オブジェクト切替");
	// Sets the flag before the list opens so Update stops handling input. The callback clears the
	// flag first, then treats a negative index as a cancel and skips LoadObject. The bool that
	// LoadObject returns is ignored.
	bb.SetAction(() => {
		isRunningMenu = true;
		UIUtil.OpenMeshIdList((i, v) => {
			isRunningMenu = false;
			if(i < 0) return;
			LoadObject(i);
		});
	});
	bb.Show();

	bb.SetParent(group);
	bb.SetLabel("リセット");
	bb.SetAction(() => ResetPosition());
	bb.Show();

	// photo menu
	lb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
	lb.SetParent(group);
	lb.SetFitMode(ContentSizeFitter.FitMode.MinSize, ContentSizeFitter.FitMode.MinSize);
	var photoGroup = lb.Show();

	// From here on, buttons go into the photo row instead of the column.
	bb.SetParent(photoGroup);
	bb.SetLabel("撮影");
	bb.SetAction(() => apt.TakePlayerPhoto());
	bb.Show();

	bb.SetLabel("写真\nクリア");
	bb.SetAction(() => apt.ClearTmpImage());
	bb.Show();

	bb.SetLabel("ファイラー");
	bb.SetAction(() => 
	{
		// Opens the temporary image folder over a black background at 90% opacity.
		Filer.Instance.Open(new Color(0, 0, 0, 0.9f), AppPath.GetTmpImageDirectory(), null);
	});
	bb.Show();

	var tb = new TextBuilder();
	tb.SetOrigin(TextAnchor.LowerRight);
	tb.SetPosition(-5f, 10f);
	tb.SetColor(Color.white);
	tb.SetAlinment(TextAnchor.LowerRight);
	tb.SetFontSize(20);
	// This placeholder is replaced as soon as the subscription below emits.
	tb.SetText("path/to/file");
	var text = tb.Show();
	var label = text.GetComponent<Text>();
	// UniRx polls currentMeshId every frame and emits the first value and each change. Its
	// lifetime is tied to the label's GameObject.
	label.gameObject.ObserveEveryValueChanged(_ => currentMeshId)
		.Subscribe(_ => label.text = MeshId.all[currentMeshId]);
}
/// <summary>
/// Each call builds a new panel that destroys itself on click, with its own Close button. It does
/// not set isRunningMenu, so pinch zoom and key shortcuts keep working while it is open.
/// </summary>
private void CreateMenu()
{
	var pb = new PanelBuilder();
	pb.WillDestroyOnClick(true);
	var panel = pb.Show();

	// Set again because the static default could have been changed since InitUi ran.
	ButtonBuilder.SetDefaultSize(100, 100);
	var lb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
	lb.SetParent(panel);
	lb.SetPosition(-10, -10);
	lb.SetSpace(5);
	lb.SetOrigin(TextAnchor.UpperRight);
	lb.SetChildAlignment(TextAnchor.UpperRight);
	lb.SetFitMode(ContentSizeFitter.FitMode.MinSize, ContentSizeFitter.FitMode.MinSize);
	var group = lb.Show();

	var bb = new ButtonBuilder();
	bb.SetParent(group);
	bb.SetLabel("閉じる");
	bb.SetAction(() => Destroy(panel));
	bb.Show();

	lb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
	lb.SetParent(group);
	lb.SetFitMode(ContentSizeFitter.FitMode.MinSize, ContentSizeFitter.FitMode.MinSize);
	var photoGroup = lb.Show();
	bb.SetParent(photoGroup);
	bb.SetLabel("ズームアウト");
	// Each press changes orthographicSize by 0.3; for example, 5 becomes 5.3 on zoom out or 4.7 on
	// zoom in.
	bb.SetAction(() => Camera.main.orthographicSize += 0.3f);
	bb.Show();
	bb.SetLabel("ズームイン");
	bb.SetAction(() => Camera.main.orthographicSize -= 0.3f);
	bb.Show();

	lb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
	lb.SetParent(group);
	lb.SetFitMode(ContentSizeFitter.FitMode.MinSize, ContentSizeFitter.FitMode.MinSize);
	photoGroup = lb.Show();
	bb.SetParent(photoGroup);
	bb.SetLabel("光-");
	// Starting from the 0.5 that ResetPosition sets, ten presses of the minus button bring the
	// intensity to 0.
	bb.SetAction(() => light.intensity -= 0.05f);
	bb.Show();
	bb.SetLabel("光+");
	bb.SetAction(() => light.intensity += 0.05f);
	bb.Show();

	bb.SetParent(group);
	bb.SetLabel("アイテム回収");
	bb.SetAction(() => StageItemSetter.Instance.SaveAquiredItems(true));
	bb.Show();
}
/// <summary>
/// Empties the release pool, sets the light back to 0.5, and reinitialises the player controller.
/// </summary>
private void ResetPosition()
{
	releasePool.Destroy();
	// Unity's bool conversion is false for a null or destroyed Light, which skips the reset.
	if(light)
		light.intensity = 0.5f;
	var pc = player.GetComponent<PlayerController>();
	pc.Init();
}
/// <summary>
/// OdsData.IterItemIds(1) must yield at least four ids, or the indexing below throws. The fourth id
/// is placed twice, at (0,3) and (0,2).
/// </summary>
private void InitSticker()
{
	StickerSetter.Instance.RemoveAll();

	var ids = OdsData.IterItemIds(1).ToArray();
	StickerSetter.Instance.Set(ids[0], -2, 0);
	StickerSetter.Instance.Set(ids[1], 0, 0);
	StickerSetter.Instance.Set(ids[2], 2, 0);
	StickerSetter.Instance.Set(ids[3], 0, 3);
	StickerSetter.Instance.Set(ids[3], 0, 2);
}
private void SetStageItem()
{
}
/// <summary>
/// Returns false, leaving the current model in place, when there is no player or no prefab for the
/// name. On success it removes every child of the player and adds the new prefab as a child. oid
/// must be a valid index into MeshId.all.
/// </summary>
private bool LoadObject(int oid)
{
	var p = Util.GetPlayer();
	if(!p) return false;
	var name = MeshId.all[oid];
	var go = ResourceManager.GetPrefab(name);
	if(!go) return false;
	// Unity's Destroy takes effect at the end of the frame, so the children can be destroyed while
	// this loop walks over them.
	foreach(Transform t in p.transform)
		Destroy(t.gameObject);

	var g = Instantiate(go);
	// Passing false keeps the prefab's local position, rotation and scale relative to the player.
	g.transform.SetParent(p.transform, false);
	var mr = g.GetComponentInChildren<MeshRenderer>();
	// Reading renderer.material gives this renderer its own material copy, so the texture change
	// affects only this instance.
	mr.material.SetTexture("_MainTex", ResourceManager.GetMeshTexture(name));
	g.AddComponent<BoxCollider>();
	// Updating this here makes the label show the new name on the next poll.
	currentMeshId = oid;
	return true;
}
/// <summary>
/// Clears the input pause and destroys the given menu object.
/// </summary>
private void CloseMenu(GameObject go)
{
	isRunningMenu = false;
	Destroy(go);
}
/// <summary>
/// Stage items are cleared first because CreateMap16 places new ones. Change the call below to load
/// a different layout.
/// </summary>
private void CreateMap()
{
	StageItemSetter.Instance.Clear();
	CreateMap16();
}
private void CreateMap19()
{
	// Overrides the camera default that Start set to 1.
	CameraUtil.SetDefault(2);
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	Map.Instance.SetObject(-2, 1, 4);

	var sids = new int[]{206, 207, 208, 209};
	for(int i = 0; i < 4; i++)
	{
		// The objects are spaced two tiles apart: i = 0 goes to y = 3 and i = 3 goes to y = 9.
		Map.Instance.SetObject(-2, 3 + 2 * i, sids[i]);
	}

	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap18()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	// Fills y from 1 to 4 and x from −5 to 5, which is 4 × 11 = 44 cells of terrain 5.
	for(int y = 1; y < 5; y++)
	for(int x = -5; x <= 5; x++)
	{
		Map.Instance.SetTerrain(x, y, 5);
	}

	Map.Instance.SetObject(-5, 1, 34);
	Map.Instance.SetObject(-5, 2, 35);
	Map.Instance.SetObject(-5, 3, 36);
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap17()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	// x runs from −2 to 1, so the columns are at −4, −2, 0 and 2. With seven rows, that places 28
	// objects.
	for(int x = -2; x < 2; x++)
	{
		Map.Instance.SetObject(2 * x, 2, 29);
		Map.Instance.SetObject(2 * x, 4, 99);
		Map.Instance.SetObject(2 * x, 6, 149);
		Map.Instance.SetObject(2 * x, 8, 170);

		Map.Instance.SetObject(2 * x, 10, 249);
		Map.Instance.SetObject(2 * x, 12, 293);
		Map.Instance.SetObject(2 * x, 14, 345);
	}
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap16()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	// Items go in column −1 on odd rows 1 to 7 and in column −3 on rows 1, 3 and 5. Map.Init is
	// not relied on to clear them; CreateMap clears them beforehand.
	StageItemSetter.Instance.Set(1003, -1, 1);
	StageItemSetter.Instance.Set(1000, -1, 3);
	StageItemSetter.Instance.Set(1002, -1, 5);
	StageItemSetter.Instance.Set(1001, -1, 7);
	StageItemSetter.Instance.Set(0, -3, 1);
	StageItemSetter.Instance.Set(101000, -3, 3);
	StageItemSetter.Instance.Set(100100, -3, 5);

	Map.Instance.SetObject(2, 1, 1303);
	Map.Instance.SetObject(2, 2, 1306);
	Map.Instance.SetObject(2, 3, 1307);
	Map.Instance.SetObject(2, 4, 1308);
	Map.Instance.SetObject(3, 1, 1309);
	Map.Instance.SetObject(3, 2, 1310);

	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap15()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	// Fills y from 1 to 19 and x from −15 to 14, which is 19 × 30 = 570 cells.
	for(int y = 1; y < 20; y++)
	for(int x = -15; x < 15; x++)
	{
		Map.Instance.SetTerrain(x, y, 5);
	}

	Map.Instance.SetObject(-10, 1, 34);
	Map.Instance.SetObject(-10, 2, 35);
	Map.Instance.SetObject(-10, 3, 36);
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap14()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	for(int y = 1; y < 20; y++)
	for(int x = -15; x < 15; x++)
	{
		Map.Instance.SetTerrain(x, y, 5);
	}

	Map.Instance.SetObject(0, 2, 340);
	Map.Instance.SetObject(-7, 1, 177);

	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}

private void CreateMap13()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	Map.Instance.SetObject(0, 2, 200);
	Map.Instance.SetObject(3, 2, 201);
	Map.Instance.SetObject(0, 4, 206);
	Map.Instance.SetObject(3, 4, 207);
	Map.Instance.SetObject(0, 6, 209);
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap12()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	// Each object here has terrain 5 placed on its own cell.
	Map.Instance.SetTerrain(1, 2, 5);
	Map.Instance.SetObject(1, 2, 342);

	Map.Instance.SetTerrain(-2, 2, 5);
	Map.Instance.SetObject(-2, 2, 341);

	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap11()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	// Places ten objects four tiles apart along y = 4, from x = 0 to x = 36.
	Map.Instance.SetObject(0, 4, 45);
	Map.Instance.SetObject(4, 4, 72);
	Map.Instance.SetObject(8, 4, 172);
	Map.Instance.SetObject(12, 4, 173);
	Map.Instance.SetObject(16, 4, 222);
	Map.Instance.SetObject(20, 4, 265);
	Map.Instance.SetObject(24, 4, 321);
	Map.Instance.SetObject(28, 4, 322);
	Map.Instance.SetObject(32, 4, 323);
	Map.Instance.SetObject(36, 4, 324);


	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap10()
{
	// Runs before Map.Init, just as CreateMap3 does.
	SetToHardMode();
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	for(int y = 1; y < 20; y++)
	for(int x = -15; x < 15; x++)
	{
		Map.Instance.SetTerrain(x, y, 5);
	}

	// Fills three columns, at x = 2, 0 and −2, for y from 1 to 9.
	for(int y = 1; y < 10; y++)
	{
		Map.Instance.SetObject(2, y, 120);
		Map.Instance.SetObject(0, y, 17);
		Map.Instance.SetObject(-2, y, 26);
	}
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap9()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetTerrain(0, 6, 1);

	// Places a single column at x = 0 on the odd rows from 1 to 11.
	Map.Instance.SetObject(0, 1, 33);
	Map.Instance.SetObject(0, 3, 83);
	Map.Instance.SetObject(0, 5, 133);
	Map.Instance.SetObject(0, 7, 183);
	Map.Instance.SetObject(0, 9, 283);
	Map.Instance.SetObject(0, 11, 333);
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap8()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	// The loop variable is used as x, giving x = 0, 5, 10, 15 and 20 on the rows y = 0, 10, 15 and
	// 20, for 20 cells.
	for(int y = 0; y < 5; y++)
	{
		Map.Instance.SetTerrain(5 * y, 0, 1);
		Map.Instance.SetTerrain(5 * y, 10, 1);
		Map.Instance.SetTerrain(5 * y, 15, 1);
		Map.Instance.SetTerrain(5 * y, 20, 1);
	}

	Map.Instance.SetObject(-1, 1, 391);
	Map.Instance.SetObject(-2, 1, 392);

	Map.Instance.SetObject( 1,  1,  37);
	Map.Instance.SetObject( 2,  1,  38);

	Map.Instance.SetObject( 3,  1,  97);
	Map.Instance.SetObject( 4,  1,  98);

	Map.Instance.SetObject( 5,  1, 147);
	Map.Instance.SetObject( 6,  1, 148);

	Map.Instance.SetObject( 7,  1, 198);
	Map.Instance.SetObject( 8,  1, 199);

	Map.Instance.SetObject( 9,  1, 235);
	Map.Instance.SetObject(10,  1, 236);

	Map.Instance.SetObject(11,  1, 291);
	Map.Instance.SetObject(12,  1, 292);

	Map.Instance.SetObject(13,  1, 343);
	Map.Instance.SetObject(14,  1, 344);
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap7()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);

	Map.Instance.SetObject(1, 3, 270);
	Map.Instance.SetObject(2, 3, 271);
	Map.Instance.SetObject(3, 3, 272);
	Map.Instance.SetObject(4, 3, 273);
	Map.Instance.SetObject(5, 3, 274);

	Map.Instance.SetObject(-5, 5, 275);
	Map.Instance.SetObject(-5, 6, 276);
	Map.Instance.SetObject(-5, 7, 277);
	Map.Instance.SetObject(-5, 8, 278);
	Map.Instance.SetObject(-5, 9, 279);
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap6()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;

	Map.Instance.SetObject(4, 1, 1);
	Map.Instance.SetObject(4, 2, 4019);

	// Makes a band from x = −5 to 9, with terrain 5 on rows 4 to 6 and terrain 1 on row 7. The
	// objects below are placed on top of that band.
	for(int x = -5; x < 10; x++)
	{
		Map.Instance.SetTerrain(x, 4, 5);
		Map.Instance.SetTerrain(x, 5, 5);
		Map.Instance.SetTerrain(x, 6, 5);
		Map.Instance.SetTerrain(x, 7, 1);
	}

	Map.Instance.SetObject(0, 4, 4019);
	Map.Instance.SetObject(0, 5, 4019);
	Map.Instance.SetObject(0, 6, 4019);

	Map.Instance.SetObject(-2, 4, 4023);
	Map.Instance.SetObject(-2, 5, 4023);
	Map.Instance.SetObject(-2, 6, 4023);

	Map.Instance.SetObject(2, 4, 4024);
	Map.Instance.SetObject(2, 5, 4024);
	Map.Instance.SetObject(2, 6, 4024);

	Map.Instance.SetObject(3, 6, 4024);
	Map.Instance.SetObject(4, 6, 4024);
	Map.Instance.SetObject(4, 5, 4024);
	Map.Instance.SetObject(4, 4, 4024);

	Map.Instance.SetObject(3, 4, 4025);
	Map.Instance.SetObject(3, 5, 4025);

	Map.Instance.SetObject(2, 0, 4027);
	Map.Instance.SetObject(3, 0, 4028);

	// These terrain cells use negative y values, below the origin row.
	Map.Instance.SetTerrain(2, -2, 200);
	Map.Instance.SetTerrain(2, -3, 201);
	Map.Instance.SetTerrain(2, -4, 202);
	Map.Instance.SetTerrain(1, -4, 202);

	Map.Instance.SetTerrain(2, -5, 203);
	Map.Instance.SetTerrain(3, -5, 203);

	Map.Instance.SetObject(-4, 2, 37);
	Map.Instance.SetObject(-3, 2, 38);
	Map.Instance.SetObject(-4, 0, 1);

	Map.Instance.SetObject(-2, 3, 4022);

	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap1()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	// Rows here are the first array index. This array is passed to SetTerrain at the origin; rows
	// 0, 1, 2 and 4 hold terrain 1 and row 3 holds terrain 5.
	int[,] a = {
	{  1,  1,  1,  1,  1,},
	{  1,  1,  1,  1,  1,},
	{  1,  1,  1,  1,  1,},
	{5, 5, 5, 5, 5,},
	{  1,  1,  1,  1,  1,},
	};
	// New arrays default to zero, so b passes 5 × 5 zero object ids and c passes zero heights.
	var b = new int[5, 5];
	var c = new float[5, 5];
	Map.Instance.SetTerrain(0, 0, a);
	var d = Util.CreateFilled2dArray(1, 10, 5);
	Map.Instance.SetTerrain(0, 2, d);
	Map.Instance.SetObject(0, 0, b);
	Map.Instance.SetObject(5, 2, 35);
	Map.Instance.SetHeight(0, 0, c);
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap3()
{
	SetToHardMode();
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetObject(0, 1, 70);
	Map.Instance.SetObject(0, 2, 71);
	// Places three columns, x = 0 to 2, each with 70 at y = 1 and 71 at y = 2.
	Map.Instance.SetObject(1, 1, 70);
	Map.Instance.SetObject(1, 2, 71);
	Map.Instance.SetObject(2, 1, 70);
	Map.Instance.SetObject(2, 2, 71);
	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap4()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	Map.Instance.SetTerrain(0, 0, 1);
	Map.Instance.SetObject(0, 6, 320);

	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
private void CreateMap5()
{
	Map.Instance.Init();
	Map.Instance.TileTexture = ResourceManager.GetTileTexture();
	Map.Instance.DefaultTerrainId = 1;
	// Places four objects on y = 1, four tiles apart, then two rows at y = 4 and y = 6 running
	// from x = −2 to −8.
	Map.Instance.SetObject( 0, 1, 253);
	Map.Instance.SetObject( 4, 1, 254);
	Map.Instance.SetObject( 8, 1, 256);
	Map.Instance.SetObject(12, 1, 257);

	Map.Instance.SetObject(-2, 4, 202);
	Map.Instance.SetObject(-4, 4, 215);
	Map.Instance.SetObject(-6, 4, 216);
	Map.Instance.SetObject(-8, 4, 217);

	Map.Instance.SetObject(-2, 6, 203);
	Map.Instance.SetObject(-4, 6, 218);
	Map.Instance.SetObject(-6, 6, 219);
	Map.Instance.SetObject(-8, 6, 220);

	Map.Instance.UpdateMesh();
	Map.Instance.UpdateObject();
}
/// <summary>
/// Called by CreateMap10 and CreateMap3 before the map is built.
/// </summary>
private void SetToHardMode()
{
	GameStatus.ReadyToStoryGameMode(-1, 4, -1);
}
}

}
