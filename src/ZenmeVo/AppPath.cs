/*
 * Builds file paths under the app's persistent and cache folders, and string paths for bundled
 * images. The directory getters only combine paths. The path creators go through GetFilePath,
 * which by default also creates the directory, so asking for a path can write to disk. The
 * resource helpers pad ids with Util.Zfill into names under "2d/image/".
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;

namespace ZenmeVo {
    public class AppPath {
        public const string SaveDataFileName = "savedata.dat";


        #region get persistible directory
        /// <summary>
        /// The name goes directly under the persistent data folder, with no subfolder and no
        /// directory creation.
        /// </summary>
        public static string GetSaveDataFilePath(string path = SaveDataFileName) {
            string filePath = Path.Combine(Application.persistentDataPath, path);
            return filePath;
        }

        public static string GetOriginalStickerPath() {
            // The file lives in the images folder, and calling this creates that folder.
            return GetImagePath("original_sticker.png");
        }
        #endregion

        #region path collector
        public static string GetDataDirectory() {
            string path = Application.persistentDataPath;
            return path;
        }

        public static string GetCacheDirectory() {
            string path = Application.temporaryCachePath;
            return path;
        }

        public static string GetImageDirectory() {
            return Util.CombinePaths(GetDataDirectory(), "images");
        }

        public static string GetTmpImageDirectory() {
            // This is the same folder as GetImageDirectory plus "tmp", but it is built from the
            // data directory directly.
            return Util.CombinePaths(GetDataDirectory(), "images", "tmp");
        }

        public static string GetPrivateQrDirectory() {
            return Util.CombinePaths(GetImageDirectory(), "qr", "private");
        }

        public static string GetExternalQrDirectory() {
            return Util.CombinePaths(GetImageDirectory(), "qr", "external");
        }

        public static string GetPhotoDirectory() {
            return Util.CombinePaths(GetImageDirectory(), "photo");
        }
        #endregion

        #region directory creater
        public static void CreatePrivateQrDirectory() {
            FileUtil.CreateDirectory(GetPrivateQrDirectory());
        }

        public static void CreateExternalQrDirectory() {
            FileUtil.CreateDirectory(GetExternalQrDirectory());
        }

        public static void CreatePhotoDirectory() {
            FileUtil.CreateDirectory(GetPhotoDirectory());
        }
        #endregion

        #region path creator
        public static string GetImagePath(string fileName, bool doCreateDir = true) {
            return GetFilePath(GetImageDirectory(), fileName, doCreateDir);
        }

        public static string GetPrivateQrPath(string fileName, bool doCreateDir = true) {
            return GetFilePath(GetPrivateQrDirectory(), fileName, doCreateDir);
        }

        public static string GetExternalQrPath(string fileName, bool doCreateDir = true) {
            return GetFilePath(GetExternalQrDirectory(), fileName, doCreateDir);
        }

        public static string GetPhotoPath(string fileName, bool doCreateDir = true) {
            return GetFilePath(GetPhotoDirectory(), fileName, doCreateDir);
        }

        public static string GetDataPath(string fileName, bool doCreateDir = true) {
            return GetFilePath(GetDataDirectory(), fileName, doCreateDir);
        }

        public static string GetCachePath(string fileName, bool doCreateDir = true) {
            return GetFilePath(GetCacheDirectory(), fileName, doCreateDir);
        }

        public static string CreateTmpCacheImagePath(bool doCreateDir = true) {
            // A fresh GUID on each call keeps names in the temporary cache folder from colliding.
            string fileName = System.Guid.NewGuid().ToString() + ".png";
            return GetCachePath(fileName, doCreateDir);
        }

        /// <summary>
        /// Directory creation comes before combining, so with doCreateDir true the parent of the
        /// returned path exists; with false the strings are only joined.
        /// </summary>
        public static string GetFilePath(string dirName, string fileName, bool doCreateDir = true) {
            if(doCreateDir) {
                FileUtil.CreateDirectory(dirName);
            }
            return Path.Combine(dirName, fileName);
        }
        #endregion

        #region resource path
        public static string GetStickerImagePath(int id) {
            // Id 100000 maps to the original sticker file in the images folder rather than a
            // resource; every other id maps to a six-wide padded name under the sticker folder.
            if(id == 100000) {
                return GetOriginalStickerPath();
            }
            return "2d/image/sticker/" + Util.Zfill(id, 6);
        }

        public static string GetItemImagePath(int itemId) {
            // Relies on OdsData holding an item for itemId.
            return OdsData.GetItem(itemId).ImagePath;
        }

        public static string GetCharacterIconPath(int charId) {
            // Any negative id falls back to the "00" icon.
            if(charId < 0) {
                return "2d/image/cube/char/00";
            }
            return "2d/image/cube/char/" + Util.Zfill(charId, 2);
        }

        public static string GetCharacterIconPath() {
            return GetCharacterIconPath(GameStatus.character);
        }

        public static string GetWorldPanelPath(int worldId) {
            // Ids are shifted by one, so worldId 0 pads 1; the image names start from 1 while the
            // ids start from 0.
            return string.Format("2d/image/system/world_{0}", Util.Zfill(worldId + 1, 2));
        }

        public static string GetWorldNamePath(int worldId) {
            return string.Format("2d/image/system/txt_world_{0}", Util.Zfill(worldId + 1, 2));
        }

        public static string GetCharFacePath(int charId) {
            return string.Format("2d/image/cube/char/{0}_b", Util.Zfill(charId, 2));
        }

        public static string GetCharNamePath(int charId) {
            return string.Format("2d/image/system/txt_name_{0}", Util.Zfill(charId, 2));
        }

        public static string GetCharNamePath(int[] charIds) {
            // Appends each padded id in order, so ids {1, 3} give the prefix followed by two
            // padded parts; an empty array returns the bare prefix.
            string path = "2d/image/system/txt_name_";
            for(int i = 0; i < charIds.Length; i++) {
                path = string.Format("{0}{1}", path, Util.Zfill(charIds[i], 2));
            }
            return path;
        }

        public static string GetStageFlagPath(int flagId) {
            return string.Format("2d/image/system/stageflag_{0}", Util.Zfill(flagId, 2));
        }

        public static string GetDifficultyPath(bool isNormal, bool isSelect) {
            // Selects one of four images: normal or hard, each ending in 01 when selected and 00
            // otherwise.
            return string.Format("2d/image/system/icon_{0}_{1}", isNormal ? "normal" : "hard", isSelect ? "01" : "00");
        }
        #endregion

    }
}
