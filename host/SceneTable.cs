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
			{ "EditGame", "StickerEditScene" },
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
			case "EditGame":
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
				def.Scaffold = () =>
				{
					UiObject("PrizeButtons");
					UiObject("Ground");
				};
				def.Configure = d => Add(Field<Component>(d, "Line").gameObject, "ZenmeVo.FlashAnimation");
				break;
			case "MiniGameBase":
				def.Scaffold = () => UiObject("Blocks");
				def.Configure = d => Add(Field<GameObject>(d, "arm"), "UnityEngine.UI.Image");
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
