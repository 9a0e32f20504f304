/*
 * Loads assets from Unity Resources folders by building path strings from IDs, and returns
 * whatever Resources.Load gives, which is null when nothing is found. Sticker 100000 is the one
 * asset read from a PNG file instead.
 */
using UnityEngine;

namespace ZenmeVo
{
	public static class ResourceManager
	{
		public static Texture2D GetTexture(string resourcePath)
		{
			return Resources.Load<Texture2D>(resourcePath);
		}

		public static Texture GetMeshTexture(string resourcePath)
		{
			return Resources.Load<Texture>(resourcePath);
		}

		public static Sprite GetSprite(string resourcePath, int index = -1)
		{
			if(index < 0)
			{
				return Resources.Load<Sprite>(resourcePath);
			}

			// With an index, loads every sprite at the path and picks one; an index past the end
			// throws.
			return Resources.LoadAll<Sprite>(resourcePath)[index];
		}

		public static GameObject GetPrefab(string resourcePath)
		{
			return Resources.Load<GameObject>(resourcePath);
		}

		public static Material GetMaterial(string resourcePath)
		{
			return Resources.Load<Material>(resourcePath);
		}

		public static Sprite GetSystemImage(string name)
		{
			return GetSprite("2d/image/system/" + name);
		}

		public static Sprite GetStickerImage(int id)
		{
			if(id == 100000)
			{
				// Sticker 100000 comes from a PNG file rather than from Resources.
				var tex = FileUtil.LoadPng(AppPath.GetStickerImagePath(id));
				float pixelsPerUnit = 100;
				if(tex != null)
				{
					var maxSize = System.Math.Max(tex.width, tex.height);
					// Integer arithmetic sizes the sprite as if its longer side were a 256-pixel
					// image at 100 pixels per unit: 512 gives 200, and 300 gives 117. With no
					// texture the value stays 100.
					pixelsPerUnit = (maxSize * 100) / 256;
				}
				return TextureUtil.ToSprite(tex, 0.5f, 0.5f, pixelsPerUnit);
			}
			return GetSprite(AppPath.GetStickerImagePath(id));
		}

		public static GameObject GetCharacterModel(int number)
		{
			return GetPrefab("3d/character/000");
		}

		public static GameObject GetCharacterPrefab(int charId)
		{
			// The same formatted id names both the folder and the file.
			string path = string.Format("3d/character/{0}/{0}", charId.Zfill(3));
			return Resources.Load<GameObject>(path);
		}

		public static GameObject GetObjectPrefab(int objectId)
		{
			var objectData = OdsData.GetObject(objectId);
			string path = string.Format("prefabs/{0}", objectData.Child);
            return Resources.Load<GameObject>(path);
		}

		public static GameObject GetObjectMeshPrefab(string objectMeshPath)
		{
			string path = string.Format("{0}", objectMeshPath);
			return Resources.Load<GameObject>(path);
		}

		public static Texture GetObjectMeshTexture(int objectMeshId)
		{
			// Splits the id into thousands and remainder: 12034 becomes folder 12 and file 34,
			// each passed through Zfill(3).
			int dirId = objectMeshId / 1000;
			int objId = objectMeshId % 1000;
			string path = string.Format("3d/object/{0}/{1}", dirId.Zfill(3), objId.Zfill(3));
			return Resources.Load<Texture>(path);
		}
		
		public static Texture GetTileTexture()
		{
			string path = "3d/tileset/terrain";
			return Resources.Load<Texture>(path);
		}

		public static Font GetDefaultFont()
		{
			return Resources.Load<Font>("font/nikokaku_v1");
		}

		public static MapScriptableObject GetMapScriptableObject(int mapId)
		{
			string path = string.Format("map/{0}/{0}", mapId.Zfill(3));
			return Resources.Load<MapScriptableObject>(path);
		}

		public static int[, ] GetMapData(int layer, int mapId)
		{
			// Layer 0 returns the field grid and layer 1 the object grid; any other layer returns
			// null.
			switch(layer)
			{
				case 0:
				{
					var obj = GetMapScriptableObject(mapId);
					return obj.filelds.ConvertMatrix(obj.fileldsW, obj.fileldsH);
				}
				case 1:
				{
					var obj = GetMapScriptableObject(mapId);
					return obj.objects.ConvertMatrix(obj.objectsW, obj.objectsH);
				}
				default: return null;
			}
		}

        public static float[,] GetMapHeightData(int mapId)
        {
            var obj = GetMapScriptableObject(mapId);
            return obj.heights.ConvertMatrix(obj.heightsW, obj.heightsH);
        }
	}
}
