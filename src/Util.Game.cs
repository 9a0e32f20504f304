using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using ZenmeVo;
using com.valmeto.lib.core;

/// <summary>
/// The game side of Util: map loading, the player's character, screen orientation, coins,
/// album photo purchase and sharing.
/// </summary>
public static partial class Util
{
	/* ______________________ マップ ______________________ */

	/// <summary>
	/// Builds the story map map/NNN/NNN. Each layer is a [w, h] grid (see ConvertMatrix) laid
	/// with its first column on x = -(w - 1) / 2 and its first row on z = 0, so a 21-wide map runs
	/// x -10..10 like the generated stages. Terrain and heights go down before the objects, whose
	/// event codes (start, goal, items) read the tiles under them.
	/// </summary>
	public static void LoadMap(int mapId)
	{
		var map = Singleton<Map>.Instance;
		map.Init();
		map.TileTexture = ResourceManager.GetTileTexture();

		var terrain = ResourceManager.GetMapData(0, mapId);
		var objects = ResourceManager.GetMapData(1, mapId);
		var heights = ResourceManager.GetMapHeightData(mapId);
		map.SetTerrain(0, 0, terrain, 0.5f, 0f, 0);
		map.SetHeight(0, 0, heights, 0.5f, 0f, 0);
		map.SetObject(0, 0, objects, 0.5f, 0f, 0);

		map.UpdateMesh();
		map.UpdateObject();
	}

	/// <summary>
	/// Height of the start and goal sections of a QR stage; the two together make the "1" of
	/// QrStageData.CalcHeight's (1 + rows) * 20.
	/// </summary>
	private const int QrStageEndHeight = 10;

	/// <summary>
	/// Rebuilds a QR stage from its data, the same on every device: the map random
	/// (GetRandom(1)) is reseeded from the stage's seeds, then the stage is generated section by
	/// section along z, 21 wide (x -10..10) as CalcWidth says: a start section (z 0..9), one 20
	/// long section per row of stageCubes (its cube items turned into cube types, weighted by the
	/// matching row of stageCubeWeights, 1 each where that is missing), and a goal section, so
	/// the stage is CalcHeight long. Then the stickers are put on it.
	/// </summary>
	public static void LoadMap(QrStageData data)
	{
		var random = GetRandom(1);
		if (data.seedX == 0 && data.seedY == 0 && data.seedZ == 0 && data.seedW == 0)
		{
			// An all-zero xorshift state only ever gives 0.
			random.SetSeed(0UL);
		}
		else
		{
			random.SetSeed(data.seedX, data.seedY, data.seedZ, data.seedW);
		}

		var map = Singleton<Map>.Instance;
		map.Init();
		map.TileTexture = ResourceManager.GetTileTexture();

		int width = data.CalcWidth();
		int z = 0;
		var cube = new MapCube();

		cube.Init(MapCubeType.Start, width, QrStageEndHeight);
		cube.Generate();
		PlaceQrStageCube(map, cube, z);
		z += QrStageEndHeight;

		var rows = data.stageCubes ?? new int[0][];
		for (int i = 0; i < rows.Length; i++)
		{
			var items = rows[i] ?? new int[0];
			var types = items.Select(MapCube.ItemIdToMapCubeType).ToArray();
			var weights = new int[types.Length];
			for (int j = 0; j < weights.Length; j++)
			{
				int w;
				weights[j] = data.stageCubeWeights.IsValidIndex(i) && data.stageCubeWeights[i].TryGetValue(j, out w) ? w : 1;
			}
			if (types.Length == 0)
			{
				types = new[] { MapCubeType.Empty };
				weights = new[] { 1 };
			}
			cube.Init(types, weights, width, GameConst.MapCubeHeight);
			cube.Generate();
			PlaceQrStageCube(map, cube, z);
			z += GameConst.MapCubeHeight;
		}

		cube.Init(MapCubeType.Goal, width, QrStageEndHeight);
		cube.Generate();
		PlaceQrStageCube(map, cube, z);

		map.UpdateMesh();
		map.UpdateObject();

		Singleton<StickerSetter>.Instance.Set(data, true);
	}

	/// <summary>
	/// A MapCube's grids are [row, column]; with order 1 row r lands on z = baseZ + r and column c
	/// on x = c - (width - 1) / 2, as EndlessMapGenerator lays its cubes.
	/// </summary>
	private static void PlaceQrStageCube(Map map, MapCube cube, int baseZ)
	{
		map.SetCube(0, baseZ, cube, 0f, 0.5f, 1);
	}

	/// <summary>
	/// Per-world colour behind the 3D view, indexed by the world ids of WorldId.cs. Other ids use
	/// world 0's.
	/// </summary>
	private static readonly Color[] WorldBackgroundColors =
	{
		new Color(1.00f, 0.85f, 0.90f),	// Kitty
		new Color(1.00f, 0.90f, 0.95f),	// MyMelo
		new Color(1.00f, 0.95f, 0.75f),	// Purin
		new Color(0.80f, 0.90f, 1.00f),	// Twins
		new Color(0.80f, 0.95f, 1.00f),	// Cinnamon
		new Color(1.00f, 0.92f, 0.80f),	// Kirimi
		new Color(0.55f, 0.45f, 0.65f),	// Kuromi
	};

	public static void SetCameraBackground(int worldId)
	{
		var camera = Camera.main;
		if (camera == null)
		{
			return;
		}
		var color = WorldBackgroundColors.IsValidIndex(worldId) ? WorldBackgroundColors[worldId] : WorldBackgroundColors[0];
		camera.clearFlags = CameraClearFlags.SolidColor;
		camera.backgroundColor = color;
	}

	/// <summary>
	/// Limits the player's moves (GameStatus.playerMinPos/playerMaxPos, read by MapUtil, 0 = no
	/// limit on that side) to a map width wide centred on x = 0 that starts at the back edge of a
	/// depth long first section centred on z = 0 (as EndlessMapGenerator lays it), with front
	/// as the far z limit: (21, 20, 0) gives x -10..10, z from -9 and no far limit.
	/// </summary>
	public static void SetPlayerMovableRange(int width, int depth, int front)
	{
		float halfWidth = (width - 1) / 2;
		float back = -((depth - 1) / 2);
		GameStatus.playerMinPos = new Vector3(-halfWidth, 0f, back);
		GameStatus.playerMaxPos = new Vector3(halfWidth, 0f, front);
	}

	/* ______________________ プレイヤー ______________________ */

	/// <summary>
	/// Name of the model object put under the player by ChangePlayerCharacter.
	/// </summary>
	private const string PlayerModelName = "Model";

	/// <summary>
	/// Swaps the player's model for the character's (3d/character/NNN/NNN) and sets the
	/// character on its PlayerController. The old model (the child named Model, or any child
	/// holding an Animator) is removed at once, so the controller, which finds its Renderer and
	/// Animator in its children, picks up the new one. A missing model leaves the player
	/// without one.
	/// </summary>
	public static void ChangePlayerCharacter(int charId)
	{
		var player = GetPlayerController();
		if (player == null)
		{
			return;
		}
		var t = player.transform;
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			var child = t.GetChild(i);
			if (child.name == PlayerModelName || child.GetComponentInChildren<Animator>(true) != null)
			{
				child.SetParent(null);
				UnityEngine.Object.DestroyImmediate(child.gameObject);
			}
		}

		var prefab = ResourceManager.GetCharacterPrefab(charId);
		if (prefab != null)
		{
			var model = UnityEngine.Object.Instantiate(prefab);
			model.name = PlayerModelName;
			model.transform.SetParent(t, false);
		}
		player.ResetAnimator();
		player.ChangeCharacter(charId);
	}

	/* ______________________ 画面の向き ______________________ */

	/// <summary>
	/// Fixes the screen upright (a fixed orientation also stops auto-rotation).
	/// </summary>
	public static void SetPortrait()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}

	/// <summary>
	/// Fixes the screen sideways, for the camera screens.
	/// </summary>
	public static void SetLandscape()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	/* ______________________ コイン ______________________ */

	public static bool HasCoin(int n)
	{
		return n <= SaveManager.Instance.Data.Coin;
	}

	/// <summary>
	/// Spends n coins and saves; false, with nothing spent, when there are fewer.
	/// </summary>
	public static bool UseCoin(int n)
	{
		if (!HasCoin(n))
		{
			return false;
		}
		SaveUtil.AddCoin(-n, true);
		return true;
	}

	/* ______________________ アルバム写真 ______________________ */

	/// <summary>
	/// Coins one album photo costs.
	/// </summary>
	private const int PhotoPrice = 1;

	/// <summary>
	/// 0 when a photo can be bought, 1 when the coins are short, 2 when the album already holds
	/// GameConst.AlbumPhotoMax photos.
	/// </summary>
	public static int CheckPhotoPurchase()
	{
		if (!HasCoin(PhotoPrice))
		{
			return 1;
		}
		if (GameConst.AlbumPhotoMax <= FileUtil.CreateAlbumPhotoFileManager().GetFileCount())
		{
			return 2;
		}
		return 0;
	}

	/// <summary>
	/// Copies a photo of this play (images/tmp) to the end of the album (images/photo) and then
	/// takes its coin. The tmp file stays, so the result list keeps showing it; the tmp folder is
	/// emptied when a game starts. Nothing is spent when the file cannot be copied.
	/// </summary>
	public static void PurchasePhoto(string tmpPath)
	{
		var album = FileUtil.CreateAlbumPhotoFileManager();
		if (!album.AddFileToLast(tmpPath))
		{
			return;
		}
		album.RenameAll();
		UseCoin(PhotoPrice);
	}

	/// <summary>
	/// Shares an album photo, with the scene driver running the work.
	/// </summary>
	public static void ShareAlbumPhoto(string path)
	{
		ShareAlbumPhoto(GetMain<MonoBehaviour>(), path);
	}

	/// <summary>
	/// Shares an album photo as the game shares a stage: the post image made from it goes to
	/// SocialConnector with the game's hash tag, and the share is counted in analytics. A null
	/// path (empty album) does nothing.
	/// </summary>
	public static void ShareAlbumPhoto(MonoBehaviour runner, string path)
	{
		if (path == null)
		{
			return;
		}
		CreatePostPhotoImage(runner, path, postPath =>
		{
			AnalyticsUtil.PostShareEvent(ShareImageType.AlbumPhoto);
			Anchan828.SocialConnector.Share(GameConst.HashTag, null, postPath);
		});
	}

	/// <summary>
	/// Makes the image to post: the photo fitted, ratio kept, into the middle of a white
	/// PostPhotoImageWidth x PostPhotoImageHeight square, written as a PNG under the cache
	/// folder, whose path goes to onCreated. The work runs on runner's next frame (at once
	/// without a runner). An unreadable photo calls nothing.
	/// </summary>
	public static void CreatePostPhotoImage(MonoBehaviour runner, string path, Action<string> onCreated)
	{
		if (runner == null)
		{
			WritePostPhotoImage(path, onCreated);
			return;
		}
		runner.StartCoroutine(CreatePostPhotoImageCoroutine(path, onCreated));
	}

	private static IEnumerator CreatePostPhotoImageCoroutine(string path, Action<string> onCreated)
	{
		yield return null;
		WritePostPhotoImage(path, onCreated);
	}

	private static void WritePostPhotoImage(string path, Action<string> onCreated)
	{
		var photo = path == null ? null : FileUtil.LoadPng(path);
		if (photo == null)
		{
			return;
		}
		int w = GameConst.PostPhotoImageWidth;
		int h = GameConst.PostPhotoImageHeight;
		var post = TextureUtil.Create(w, h, TextureFormat.RGBA32);
		TextureUtil.Fill(post, Color.white);

		var size = CalcInscribedSize(new Vector2(photo.width, photo.height), new Vector2(w, h));
		int sw = Mathf.Max(1, Mathf.RoundToInt(size.x));
		int sh = Mathf.Max(1, Mathf.RoundToInt(size.y));
		int ox = (w - sw) / 2;
		int oy = (h - sh) / 2;
		for (int y = 0; y < sh; y++)
		{
			int py = Mathf.Min(photo.height - 1, y * photo.height / sh);
			for (int x = 0; x < sw; x++)
			{
				int px = Mathf.Min(photo.width - 1, x * photo.width / sw);
				post.SetPixel(ox + x, oy + y, photo.GetPixel(px, py));
			}
		}
		post.Apply();

		var postPath = AppPath.CreateTmpCacheImagePath();
		TextureUtil.SaveToPngFile(post, postPath);
		if (onCreated != null)
		{
			onCreated(postPath);
		}
	}
}
