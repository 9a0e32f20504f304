using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeVo;
using com.valmeto.lib.core;

/// <summary>
/// The scene side of Util: the main objects found by their tags (made from their prefabs when a
/// caller asks with create), screen rays onto the map, flick directions and map objects.
/// </summary>
public static partial class Util
{
	/* ______________________ シーンのオブジェクト ______________________ */

	/// <summary>
	/// The scene driver, the object tagged Main. It owns the subscriptions that must end with
	/// the scene (RxUtil timers, dialogs).
	/// </summary>
	public static GameObject GetMain()
	{
		return GameObject.FindWithTag(Tag.Main);
	}

	public static T GetMain<T>() where T : Component
	{
		var go = GetMain();
		return go == null ? null : go.GetComponent<T>();
	}

	/// <summary>
	/// The canvas tagged MainCanvas, which the UI builders parent their elements to. With create
	/// and no such canvas, one is made from prefabs/MainCanvas.
	/// </summary>
	public static Canvas GetMainCanvas(bool create = false)
	{
		var go = GameObject.FindWithTag(Tag.MainCanvas);
		if (go == null)
		{
			if (!create)
			{
				return null;
			}
			go = CreateTagged(PrefabId.MainCanvas, Tag.MainCanvas);
			if (go.GetComponent<Canvas>() == null)
			{
				// No prefab: a plain screen-sized overlay canvas.
				var rt = GetOrAddComponent<RectTransform>(go);
				go.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
				rt.sizeDelta = new Vector2(Screen.width, Screen.height);
				go.layer = LayerId.UI;
			}
		}
		return go.GetComponent<Canvas>();
	}

	/// <summary>
	/// The main canvas's size in UI units; zero without a canvas.
	/// </summary>
	public static Vector2 GetMainCanvasSize()
	{
		var canvas = GetMainCanvas();
		if (canvas == null)
		{
			return Vector2.zero;
		}
		return canvas.GetComponent<RectTransform>().sizeDelta;
	}

	/// <summary>
	/// Whether the main canvas is shown; the test scenes draw their debug text only then.
	/// </summary>
	public static bool IsVisibleMainCanvas()
	{
		var canvas = GetMainCanvas();
		return canvas != null && canvas.enabled && canvas.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// The object tagged Player; null when the scene has none.
	/// </summary>
	public static GameObject GetPlayer()
	{
		return GameObject.FindWithTag(Tag.Player);
	}

	public static PlayerController GetPlayerController()
	{
		var go = GetPlayer();
		return go == null ? null : go.GetComponent<PlayerController>();
	}

	/// <summary>
	/// The scroll guide the camera follows in the forced-scroll modes. With create it is made
	/// from prefabs/AutoScrollGuide when missing; without, null is a valid answer.
	/// </summary>
	public static GameObject GetAutoScrollGuide(bool create)
	{
		var go = GameObject.FindWithTag(Tag.AutoScrollGuide);
		if (go == null && create)
		{
			go = CreateTagged(PrefabId.AutoScrollGuide, Tag.AutoScrollGuide);
			GetOrAddComponent<AutoScrollGuideController>(go);
		}
		return go;
	}

	public static AutoScrollGuideController GetAutoScrollGuideController(bool create)
	{
		var go = GetAutoScrollGuide(create);
		return go == null ? null : go.GetComponent<AutoScrollGuideController>();
	}

	/// <summary>
	/// Number of played effects that still need the UI particle camera (see
	/// ActivateUiParticleCamera).
	/// </summary>
	private static int uiParticleCameraUsers;

	/// <summary>
	/// The camera that draws layer 9 (LayerId.UiParticle) particles over the UI. With create it is
	/// made from prefabs/UiParticleCamera when missing.
	/// </summary>
	public static Camera GetUiParticleCamera(bool create = false)
	{
		var go = GameObject.FindWithTag(Tag.UiParticleCamera);
		if (go == null)
		{
			if (!create)
			{
				return null;
			}
			go = CreateTagged(PrefabId.UiParticleCamera, Tag.UiParticleCamera);
			if (go.GetComponent<Camera>() == null)
			{
				// No prefab: an orthographic camera drawn after the main one, layer 9 only, that
				// keeps what is already on screen.
				var c = go.AddComponent<Camera>();
				c.orthographic = true;
				c.cullingMask = LayerId.UiParticleMask;
				c.clearFlags = CameraClearFlags.Depth;
				c.depth = 10;
				var main = Camera.main;
				if (main != null)
				{
					c.orthographicSize = main.orthographicSize;
					go.transform.position = main.transform.position;
					go.transform.rotation = main.transform.rotation;
				}
			}
		}
		return go.GetComponent<Camera>();
	}

	/// <summary>
	/// Called for every layer 9 effect that starts; each such effect calls
	/// DestroyUiParticleCamera once when it is destroyed, and the camera goes with the last one.
	/// </summary>
	public static void ActivateUiParticleCamera()
	{
		var camera = GetUiParticleCamera(true);
		if (!camera.gameObject.activeSelf)
		{
			camera.gameObject.SetActive(true);
		}
		uiParticleCameraUsers++;
	}

	public static void DestroyUiParticleCamera()
	{
		uiParticleCameraUsers--;
		if (0 < uiParticleCameraUsers)
		{
			return;
		}
		uiParticleCameraUsers = 0;
		DestroyTagged(Tag.UiParticleCamera);
	}

	/// <summary>
	/// The camera tagged CaptureCamera (photos, screenshots), made from prefabs/CaptureCamera when
	/// missing and asked to. It is named CaptureCamera so it can also be found by name. A given
	/// target becomes its render target.
	/// </summary>
	public static Camera GetCaptureCamera(bool create, RenderTexture target = null)
	{
		var go = GameObject.FindWithTag(Tag.CaptureCamera);
		if (go == null)
		{
			if (!create)
			{
				return null;
			}
			go = CreateTagged(PrefabId.CaptureCamera, Tag.CaptureCamera);
			GetOrAddComponent<Camera>(go);
			// AlbumPhotoTaker steers it through its CameraController.
			GetOrAddComponent<CameraController>(go);
		}
		var camera = go.GetComponent<Camera>();
		if (target != null)
		{
			camera.targetTexture = target;
		}
		return camera;
	}

	/// <summary>
	/// The camera of the offscreen renderer (Offscreen.cs): layer 8 only, orthographic, made from
	/// prefabs/OffscreenCamera when missing and asked to.
	/// </summary>
	public static Camera GetOffscreenCamera(bool create)
	{
		var go = GameObject.FindWithTag(Tag.OffscreenCamera);
		if (go == null)
		{
			if (!create)
			{
				return null;
			}
			go = CreateTagged(PrefabId.OffscreenCamera, Tag.OffscreenCamera);
			if (go.GetComponent<Camera>() == null)
			{
				var c = go.AddComponent<Camera>();
				c.orthographic = true;
				c.cullingMask = LayerId.OffscreenMask;
				c.clearFlags = CameraClearFlags.SolidColor;
				c.backgroundColor = Color.white;
				c.depth = -10;
				go.layer = LayerId.Offscreen;
			}
		}
		return go.GetComponent<Camera>();
	}

	/// <summary>
	/// The canvas the offscreen camera renders (layer 8), made from prefabs/OffscreenCanvas when
	/// missing and asked to. It is always bound to the offscreen camera, as a canvas prefab cannot
	/// hold a reference to a camera outside it.
	/// </summary>
	public static Canvas GetOffscreenCanvas(bool create)
	{
		var go = GameObject.FindWithTag(Tag.OffscreenCanvas);
		if (go == null)
		{
			if (!create)
			{
				return null;
			}
			go = CreateTagged(PrefabId.OffscreenCanvas, Tag.OffscreenCanvas);
			if (go.GetComponent<Canvas>() == null)
			{
				GetOrAddComponent<RectTransform>(go);
				go.AddComponent<Canvas>();
				go.layer = LayerId.Offscreen;
			}
		}
		var canvas = go.GetComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.worldCamera = GetOffscreenCamera(true);
		return canvas;
	}

	public static void DestroyOffscreenCamera()
	{
		DestroyTagged(Tag.OffscreenCamera);
	}

	public static void DestroyOffscreenCanvas()
	{
		DestroyTagged(Tag.OffscreenCanvas);
	}

	/// <summary>
	/// The Light of the object tagged MainLight; null when absent.
	/// </summary>
	public static Light GetLight()
	{
		var go = GameObject.FindWithTag(Tag.MainLight);
		return go == null ? null : go.GetComponent<Light>();
	}

	public static MainLightController GetLightController()
	{
		var go = GameObject.FindWithTag(Tag.MainLight);
		return go == null ? null : go.GetComponent<MainLightController>();
	}

	/// <summary>
	/// The spotlight that follows the player (tag MainSpotlight); null when the scene has none.
	/// </summary>
	public static SpotlightController GetSpotlightController()
	{
		var go = GameObject.FindWithTag(Tag.MainSpotlight);
		return go == null ? null : go.GetComponent<SpotlightController>();
	}

	/// <summary>
	/// The T on the active object of that name; null when either is missing.
	/// </summary>
	public static T FindComponent<T>(string objectName) where T : Component
	{
		var go = GameObject.Find(objectName);
		return go == null ? null : go.GetComponent<T>();
	}

	/// <summary>
	/// An instance of a Resources prefab; null when the prefab is missing.
	/// </summary>
	public static GameObject Instantiate(string resourcePath)
	{
		var prefab = ResourceManager.GetPrefab(resourcePath);
		if (prefab == null)
		{
			return null;
		}
		return Object.Instantiate(prefab);
	}

	/// <summary>
	/// A copy in the same place under the same parent (the ghost of a dragged sticker).
	/// </summary>
	public static GameObject Clone(GameObject go)
	{
		if (go == null)
		{
			return null;
		}
		var t = go.transform;
		return Object.Instantiate(go, t.position, t.rotation, t.parent);
	}

	public static void DestroyChildren(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		var children = new List<Transform>();
		foreach (Transform child in go.transform)
		{
			children.Add(child);
		}
		foreach (var child in children)
		{
			Object.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// An instance of prefabPath, or a bare object when the prefab is missing, named and tagged
	/// tag (some callers look these objects up by name).
	/// </summary>
	private static GameObject CreateTagged(string prefabPath, string tag)
	{
		var prefab = ResourceManager.GetPrefab(prefabPath);
		var go = prefab != null ? Object.Instantiate(prefab) : new GameObject(tag);
		go.name = tag;
		go.tag = tag;
		return go;
	}

	private static void DestroyTagged(string tag)
	{
		var go = GameObject.FindWithTag(tag);
		if (go != null)
		{
			Object.Destroy(go);
		}
	}

	private static T GetOrAddComponent<T>(GameObject go) where T : Component
	{
		var c = go.GetComponent<T>();
		if (c == null)
		{
			c = go.AddComponent<T>();
		}
		return c;
	}

	/* ______________________ フリック方向 ______________________ */

	/// <summary>
	/// World directions on the ground that match a flick up, down, left and right on screen, as
	/// the camera sees the map. CalculateFlickBaseWithCamera sets them from Camera.main.
	/// </summary>
	public static Vector3 FlickUpBase = Vector3.forward;
	public static Vector3 FlickDownBase = Vector3.back;
	public static Vector3 FlickLeftBase = Vector3.left;
	public static Vector3 FlickRightBase = Vector3.right;

	/// <summary>
	/// Up is the camera's forward laid flat on the ground (its up vector for a camera looking
	/// straight down), right is its right laid flat; down and left are their opposites.
	/// </summary>
	public static void CalculateFlickBaseWithCamera()
	{
		var camera = Camera.main;
		if (camera == null)
		{
			return;
		}
		var t = camera.transform;
		var up = Flatten(t.forward);
		if (up == Vector3.zero)
		{
			up = Flatten(t.up);
		}
		var right = Flatten(t.right);
		if (up == Vector3.zero || right == Vector3.zero)
		{
			return;
		}
		FlickUpBase = up;
		FlickDownBase = -up;
		FlickRightBase = right;
		FlickLeftBase = -right;
	}

	/// <summary>
	/// v on the ground plane, unit length; zero when v is (nearly) vertical.
	/// </summary>
	private static Vector3 Flatten(Vector3 v)
	{
		var flat = new Vector3(v.x, 0f, v.z);
		if (flat.sqrMagnitude < 1e-6f)
		{
			return Vector3.zero;
		}
		return flat.normalized;
	}

	/* ______________________ 画面からのレイ ______________________ */

	/// <summary>
	/// Length of one step when a screen ray is walked across the map, and how far it is walked.
	/// </summary>
	private const float GroundRayStep = 0.05f;
	private const float GroundRayLength = 500f;

	/// <summary>
	/// Where the ray from Camera.main through a screen point meets the ground: the top of the map
	/// tiles (Map heights, tile (x, z) covering x-0.5..x+0.5), or the plane y = 0 while no map is
	/// built. False when the ray meets no tile.
	/// </summary>
	public static bool TryHitScreenPointToGround(Vector3 screenPos, out Vector3 hit)
	{
		hit = Vector3.zero;
		var camera = Camera.main;
		if (camera == null)
		{
			return false;
		}
		return TryHitGround(camera.ScreenPointToRay(screenPos), out hit);
	}

	/// <summary>
	/// As above; with ignoreOverUi a pointer over a UI element hits nothing, so a press on a
	/// button does not also land on the map.
	/// </summary>
	public static bool TryHitScreenPointToGround(Vector2 screenPos, out Vector3 hit, bool ignoreOverUi)
	{
		hit = Vector3.zero;
		if (ignoreOverUi && IsPointerOverUi())
		{
			return false;
		}
		return TryHitScreenPointToGround(new Vector3(screenPos.x, screenPos.y, 0f), out hit);
	}

	/// <summary>
	/// The same for the pointer's position.
	/// </summary>
	public static bool TryHitScreenPointToGround(out Vector3 hit, bool ignoreOverUi)
	{
		var pos = Singleton<GameInput>.Instance.GetPos();
		return TryHitScreenPointToGround(new Vector2(pos.x, pos.y), out hit, ignoreOverUi);
	}

	/// <summary>
	/// The nearest object tagged Sticker under the pointer (stickers carry a BoxCollider).
	/// </summary>
	public static bool TryHitScreenPointToSticker(out RaycastHit hit)
	{
		hit = default(RaycastHit);
		var camera = Camera.main;
		if (camera == null)
		{
			return false;
		}
		var ray = camera.ScreenPointToRay(Singleton<GameInput>.Instance.GetPos());
		bool found = false;
		foreach (var h in Physics.RaycastAll(ray, GroundRayLength))
		{
			if (h.transform.gameObject.CompareTag(Tag.Sticker) && (!found || h.distance < hit.distance))
			{
				hit = h;
				found = true;
			}
		}
		return found;
	}

	private static bool IsPointerOverUi()
	{
		var es = EventSystem.current;
		return es != null && es.IsPointerOverGameObject();
	}

	/// <summary>
	/// Walks the ray in short steps until it goes below the top of the tile under it, then puts
	/// the hit on that tile's top face.
	/// </summary>
	private static bool TryHitGround(Ray ray, out Vector3 hit)
	{
		hit = Vector3.zero;
		var dir = ray.direction;
		if (!Singleton<Map>.Instantiated || !Singleton<Map>.Instance.IsInitialized())
		{
			// No map: the plane y = 0.
			if (dir.y >= 0f)
			{
				return false;
			}
			float t0 = -ray.origin.y / dir.y;
			if (t0 < 0f)
			{
				return false;
			}
			hit = ray.origin + dir * t0;
			return true;
		}

		var map = Singleton<Map>.Instance;
		for (float t = 0f; t <= GroundRayLength; t += GroundRayStep)
		{
			var p = ray.origin + dir * t;
			int x = Mathf.RoundToInt(p.x);
			int z = Mathf.RoundToInt(p.z);
			if (!map.Exists(x, z))
			{
				continue;
			}
			float top = map.GetHeight(x, z);
			if (p.y > top)
			{
				continue;
			}
			// Back up to the top face when the ray came down onto it.
			if (dir.y < 0f)
			{
				float back = (top - p.y) / dir.y;
				if (-GroundRayStep <= back && back <= 0f)
				{
					p += dir * back;
				}
			}
			hit = new Vector3(p.x, top, p.z);
			return true;
		}
		return false;
	}

	/* ______________________ マップオブジェクト ______________________ */

	/// <summary>
	/// Builds the object of an ObjectData row at the parent's position. See the other overload.
	/// </summary>
	public static GameObject CreateMapObject(int objectId, Transform parent, bool applyRowPlacement)
	{
		var pos = parent == null ? Vector3.zero : parent.position;
		return CreateMapObject(objectId, pos, parent, applyRowPlacement);
	}

	/// <summary>
	/// Builds the object of an ObjectData row (OdsData.GetObject): an instance of the Resources
	/// prefab named by its prefab column, at the world position pos, under parent. With
	/// applyRowPlacement the row's offset (x, y, z), rotation (rx, ry, rz) and scale (sx, sy, sz)
	/// are applied as well (map tiles pass true; the generators pass false and orient their
	/// spawns themselves).
	/// Map tiles call this for every cell, so ids with no object give null: 0 and below (empty),
	/// the map event codes 1300-1499, the obstacle marker 5000 and rows without a prefab.
	/// </summary>
	public static GameObject CreateMapObject(int objectId, Vector3 pos, Transform parent, bool applyRowPlacement)
	{
		if (objectId <= 0 || (1300 <= objectId && objectId <= 1499) || objectId == 5000)
		{
			return null;
		}
		var data = OdsData.GetObject(objectId);
		if (data == null || string.IsNullOrEmpty(data.Prefab))
		{
			return null;
		}
		var prefab = ResourceManager.GetObjectMeshPrefab(data.Prefab);
		if (prefab == null)
		{
			return null;
		}

		var go = Object.Instantiate(prefab);
		var t = go.transform;
		if (parent != null)
		{
			t.SetParent(parent, false);
		}
		if (applyRowPlacement)
		{
			// The row's rotation and scale come on top of the prefab's own.
			t.position = pos + new Vector3(data.X, data.Y, data.Z);
			t.localRotation = Quaternion.Euler(data.Rx, data.Ry, data.Rz) * t.localRotation;
			var s = t.localScale;
			t.localScale = new Vector3(s.x * data.Sx, s.y * data.Sy, s.z * data.Sz);
		}
		else
		{
			t.position = pos;
		}
		return go;
	}
}
