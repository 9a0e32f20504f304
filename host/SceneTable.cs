using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// What the engine's build settings and scene files would say: every scene name with its driver
	/// class, the scaffold objects it holds and the editor values it sets. Scene names are the members of
	/// UnityScene and UnityTestScene.
	/// </summary>
	public static class SceneTable
	{
		static readonly Assembly Game = typeof(UnityScene).Assembly;

		/// <summary>Scenes whose driver class is not named like the scene.</summary>
		static readonly Dictionary<string, string> Drivers = new Dictionary<string, string>
		{
			{ "Loading", "LodingScene" },
			{ "Logo", "LogoScene" },
			{ "Title", "TitleScene" },
			{ "Home", "HomeScene" },
			{ "StoryMode", "StoryModeScene" },
			{ "ComicScene", "TestComicScene" },
			{ "EditGame", "EditGameScene" },
			{ "Game", "GameScene" },
			{ "ChallengeMode", "ChallengeModeScene" },
			{ "QrMode", "QrModeScene" },
			{ "QrStageImport", "QrStageImportScene" },
			{ "StageEditMode", "StageEditModeScene" },
			{ "OriginalStickerMaking", "OriginalStickerMakingScene" },
			{ "StickerEdit", "StickerEditScene" },
			{ "TestSequentiallyNumberdFile", "TestSequentiallyNumberedFile" },
		};

		/// <summary>Hands the table to the engine.</summary>
		public static void Install()
		{
			EngineHost.SceneTable = Get;
		}

		public static SceneDef Get(string name)
		{
			if (!Enum.IsDefined(typeof(UnityScene), name) && !Enum.IsDefined(typeof(UnityTestScene), name))
			{
				return null;
			}
			string driver;
			if (!Drivers.TryGetValue(name, out driver))
			{
				driver = name;
			}
			var def = new SceneDef { Driver = Game.GetType("ZenmeVo." + driver) };
			switch (name)
			{
			case "Loading":
				def.Configure = d => Set(Field(d, "slider"), "maxValue", 100f);
				break;
			case "Title":
				def.Configure = d => Add(Field<Component>(d, "kitty").gameObject, "UnityEngine.UI.Image");
				break;
			case "Game":
			case "StickerEdit":
				def.Scaffold = () =>
				{
					Add(Camera.main.gameObject, "ZenmeVo.CameraController");
					if (name == "Game")
					{
						Prefab("prefabs/Player");
						Prefab("prefabs/light/GameDirectionalLight");
						Prefab("prefabs/light/GameSpotlight");
					}
				};
				break;
			case "ShopGame":
				// The crane game's floor: its top edge (the pivot) at y -400 of the canvas, where the
				// dropped blocks come to rest; the prize icons and the line are placed from it.
				def.Scaffold = () =>
				{
					UiObject("PrizeButtons");
					var ground = (RectTransform)UiObject("Ground").transform;
					ground.pivot = new Vector2(0.5f, 1f);
					ground.sizeDelta = new Vector2(640, 100);
					ground.anchoredPosition = new Vector2(0, -400);
					var floor = (BoxCollider2D)Add(ground.gameObject, "UnityEngine.BoxCollider2D");
					floor.size = new Vector2(640, 100);
					floor.offset = new Vector2(0, -50);
				};
				def.Configure = d => Add(Field<Component>(d, "Line").gameObject, "ZenmeVo.FlashAnimation");
				break;
			case "MiniGameBase":
				// Dropped blocks are kept under Blocks, whose origin is the top of ShopGame's Ground,
				// so a block's y over the block size is its stack height; the arm hangs above them.
				def.Scaffold = () => ((RectTransform)UiObject("Blocks").transform).anchoredPosition = new Vector2(0, -400);
				def.Configure = d =>
				{
					var arm = UiObject("arm");
					((RectTransform)arm.transform).anchoredPosition = new Vector2(0, 330);
					Add(arm, "UnityEngine.UI.Image");
					Object.Destroy(Field<GameObject>(d, "arm"));
					d.GetType().GetField("arm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(d, arm);
				};
				break;
			case "TestAlbumPhotoTaker":
			case "TestCollision":
			case "TestEndlessMap":
			case "TestMapBg":
			case "TestMapCube":
			case "TestMapEffect":
			case "TestPlayerMotion":
			case "TestPlayerMove":
			case "TestMapStickerEdit":
			case "TestQrStageData":
				// The map sandboxes: a game scene's camera, player and lights; the axis lines of the
				// motion tests are drawn on the camera; the sticker test snaps a marker to the ground.
				def.Scaffold = () =>
				{
					Add(Camera.main.gameObject, "ZenmeVo.CameraController");
					if (name == "TestPlayerMotion" || name == "TestPlayerMove")
					{
						Add(Camera.main.gameObject, "ZenmeVo.GlLineDrawer");
					}
					if (name == "TestMapStickerEdit")
					{
						new GameObject("Marker");
					}
					else if (name != "TestQrStageData")
					{
						Prefab("prefabs/Player");
						Prefab("prefabs/light/GameDirectionalLight");
						Prefab("prefabs/light/GameSpotlight");
					}
				};
				break;
			case "TestInput":
				def.Scaffold = () => Add(Camera.main.gameObject, "ZenmeVo.GlLineDrawer");
				break;
			case "TestEffect":
				// The zoom buttons and the screen text work on the UI particle camera beside the main one.
				def.Scaffold = () => Prefab("prefabs/UiParticleCamera");
				break;
			case "TestLoadObject":
			case "TestMesh":
				// The display stand the viewed model is put under.
				def.Scaffold = () => new GameObject("Player").tag = "Player";
				break;
			case "TestItemImage":
			case "TestStickerImage":
				// The viewed item or sticker is shown on this image.
				def.Scaffold = () =>
				{
					var stand = UiPrefab("DefaultImage", "Player", 0, 0);
					if (stand != null)
					{
						stand.tag = "Player";
					}
				};
				break;
			case "TestAdfurikun":
				def.Scaffold = () => new GameObject("AdfurikunManager").AddComponent<ZenmeVo.AdfurikunManager>();
				break;
			case "TestCryptography":
				def.Scaffold = () =>
				{
					UiPrefab("DefaultInputField", "InputData", 0, 400);
					UiPrefab("DefaultInputField", "CryptedData", 0, 250);
					UiPrefab("DefaultInputField", "DecryptedData", 0, 100);
					UiPrefab("DefaultText", "Text1", 0, -200);
				};
				break;
			case "TestImagePicker":
			case "TestPhotoShare":
				def.Scaffold = () =>
				{
					UiPrefab("DefaultRawImage", "RawImage", 0, 100);
					UiPrefab("DefaultText", "FilePathText", 0, 400);
					if (name == "TestImagePicker")
					{
						UiPrefab("DefaultButton", "Button", 0, -400);
					}
				};
				def.Configure = d => d.gameObject.AddComponent<Kakera.Unimgpicker>();
				break;
			case "TestQr":
				def.Scaffold = () =>
				{
					UiPrefab("DefaultRawImage", "RawImage", 0, 100);
					UiPrefab("DefaultInputField", "InputField", 0, 450);
					// The slider sets the text length, up to what one code holds (inferred); its child
					// named Slider carries the component that is looked up by that name.
					var slider = UiPrefab("DefaultSlider", "DefaultSlider", 0, -300);
					if (slider != null)
					{
						var s = slider.GetComponentInChildren<UnityEngine.UI.Slider>();
						s.wholeNumbers = true;
						s.maxValue = 1000f;
					}
				};
				break;
			case "TestQrBinary":
				def.Scaffold = () =>
				{
					UiPrefab("DefaultRawImage", "InputImage", -160, 200);
					UiPrefab("DefaultRawImage", "QrImage", 160, 200);
					UiPrefab("DefaultRawImage", "OutputImage", 0, -200);
					UiPrefab("DefaultText", "Text1", 0, 450);
				};
				def.Configure = d => d.gameObject.AddComponent<Kakera.Unimgpicker>();
				break;
			case "TestQrWebCam":
				def.Scaffold = () =>
				{
					UiPrefab("DefaultRawImage", "WebcamView", 0, 200);
					UiPrefab("DefaultInputField", "InputField", 0, 450);
					UiPrefab("DefaultButton", "Button", 0, -450);
					UiPrefab("DefaultInputField", "CaptureInputField", 0, -100);
					UiPrefab("DefaultRawImage", "CaptureImage", 0, -300);
				};
				break;
			}
			return def;
		}

		/// <summary>A scene object made from a prefab, named like the prefab as in a scene file.</summary>
		static GameObject Prefab(string path)
		{
			var prefab = Resources.Load<GameObject>(path);
			if (prefab == null)
			{
				return null;
			}
			var go = Object.Instantiate(prefab);
			go.name = prefab.name;
			return go;
		}

		/// <summary>A named UI object under the main canvas made from one of prefabs/ui, at a point from the canvas centre.</summary>
		static GameObject UiPrefab(string prefab, string name, float x, float y)
		{
			var go = Prefab("prefabs/ui/" + prefab);
			if (go == null)
			{
				return null;
			}
			go.name = name;
			go.transform.SetParent(GameObject.FindGameObjectWithTag("MainCanvas").transform, false);
			((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
			return go;
		}

		/// <summary>An empty UI object under the main canvas.</summary>
		static GameObject UiObject(string name)
		{
			var go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(GameObject.FindGameObjectWithTag("MainCanvas").transform, false);
			return go;
		}

		static Component Add(GameObject go, string typeName)
		{
			var type = Type.GetType(typeName + ", UnityEngine") ?? Game.GetType(typeName);
			return go.GetComponent(type) ?? go.AddComponent(type);
		}

		static object Field(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
		}

		static T Field<T>(object target, string name) where T : class
		{
			return Field(target, name) as T;
		}

		static void Set(object target, string member, object value)
		{
			var type = target.GetType();
			var prop = type.GetProperty(member);
			if (prop != null)
			{
				prop.SetValue(target, value);
			}
			else
			{
				type.GetField(member).SetValue(target, value);
			}
		}
	}
}
