/*
 * Thin wrappers over System.IO for existence checks, deletion, directory creation, listing,
 * moving, and byte reads and writes, plus loading a PNG into a Texture2D. The app-specific helpers
 * at the end combine these wrappers with AppPath locations. Those locations cover QR images, album
 * photos, the original sticker and the cache. Some helpers also create SequentiallyNumberedFile
 * managers for numbered "png" files. Absence is reported through return values (false, null or an
 * empty array) rather than exceptions. The underlying System.IO calls can still throw for other
 * reasons, such as access errors.
 */
using UnityEngine;
using System.IO;

namespace ZenmeVo {
    public class FileUtil {

        public FileUtil() {
        }

        /// <summary>
        /// True when the path names either a file or a directory.
        /// </summary>
        public static bool Exists( string path ) {
            return File.Exists( path ) || Directory.Exists( path );
        }

        public static bool IsFile( string path ) {
            return File.Exists( path );
        }

        public static bool IsDirectory( string path ) {
            return Directory.Exists( path );
        }

        public static string GetParent( string path ) {
            // Returns the full absolute path of the containing directory. For example,
            // "/a/b/c.png" gives "/a/b".
            DirectoryInfo info = Directory.GetParent( path );
            return info.FullName;
        }

        public static DirectoryInfo GetParentInfo( string path ) {
            return new DirectoryInfo( GetParent( path ) );
        }

        /// <summary>
        /// Returns false when no file is at the path, including when a directory is there instead.
        /// </summary>
        public static bool DeleteFile( string path ) {
            if( !File.Exists( path ) ) return false;
            File.Delete( path );
            return true;
        }

        /// <summary>
        /// Returns false only when the path is not a directory. Otherwise the overload below always
        /// reports true.
        /// </summary>
        public static bool DeleteAllFiles( string path ) {
            if( !IsDirectory( path ) ) return false;

            return DeleteAllFiles( new DirectoryInfo( path ) );
        }

        /// <summary>
        /// GetFiles lists only the top level, so subdirectories and their contents are left in
        /// place.
        /// </summary>
        public static bool DeleteAllFiles( DirectoryInfo directory ) {
            foreach( FileInfo info in directory.GetFiles() ) {
                info.Delete();
            }

            return true;
        }

        /// <summary>
        /// Returns false if the directory already existed. Directory.CreateDirectory also creates
        /// any missing parent directories.
        /// </summary>
        public static bool CreateDirectory( string path ) {
            if( Directory.Exists( path ) ) return false;

            Directory.CreateDirectory( path );
            return true;
        }

        /// <summary>
        /// Returns an empty array, not null, for a missing directory, so callers can iterate
        /// directly. Only the top level is searched.
        /// </summary>
        public static FileInfo[] GetFileInfos( string path, string pattern = "*" ) {
            if( !IsDirectory( path ) ) return new FileInfo[0];

            DirectoryInfo info = new DirectoryInfo( path );
            return info.GetFiles( pattern );
        }

        /// <summary>
        /// Unlike GetFileInfos, this returns null for a missing directory. The result mixes files
        /// and subdirectories.
        /// </summary>
        public static FileSystemInfo[] GetFileSystemInfos( string path, string pattern = "*" ) {
            if( !IsDirectory( path ) ) return null;

            DirectoryInfo info = new DirectoryInfo( path );
            return info.GetFileSystemInfos( pattern );
        }

        /// <summary>
        /// When src is neither a file nor a directory, nothing happens. File.Move throws if dest
        /// already exists.
        /// </summary>
        public static void Move( string src, string dest ) {
            if( IsFile( src ) ) {
                File.Move( src, dest );
            } else if( IsDirectory( src ) ) {
                Directory.Move( src, dest );
            }
        }

        #region PNG

        /// <summary>
        /// Returns null when the file is missing or empty.
        /// </summary>
        public static Texture2D LoadPng( string filePath ) {
            byte[] texData = Read( filePath );
            if(texData == null || texData.Length <= 0) return null;

            // The 2x2 size is only initial: Texture2D.LoadImage replaces it with the decoded
            // image's dimensions.
            Texture2D tex = TextureUtil.Create( 2, 2, TextureFormat.ARGB32 );
            tex.filterMode = FilterMode.Bilinear;

            tex.LoadImage( texData );

            return tex;
        }
            
        #endregion

        #region Internal Methods

        /// <summary>
        /// FileMode.Open throws if the file is missing. The seek happens only when start is
        /// positive. A short file leaves the rest of the array as zeros. For example, a 10-byte
        /// file read with start 4 and length 16 fills 6 bytes and leaves 10 zeros.
        /// </summary>
        public static byte[] ReadBytes( string path, int length, int start = 0 ) {
            byte[] bytes = new byte[length];

            using( var reader = new BinaryReader( new FileStream( path, FileMode.Open ) ) ) {
                if( 0 < start ) reader.BaseStream.Seek( start, SeekOrigin.Begin );
                reader.Read( bytes, 0, length );
            }

            return bytes;
        }

        /// <summary>
        /// Returns null for a missing file, whereas ReadBytes throws in that case.
        /// </summary>
        public static byte[] Read( string path ) {
            if( !File.Exists( path ) ) return null;
                
            return File.ReadAllBytes( path );
        }

        /// <summary>
        /// File.WriteAllBytes creates the file or overwrites it entirely.
        /// </summary>
        public static void Write( string path, byte[] bytes ) {
            File.WriteAllBytes( path, bytes );
        }

        #endregion

        /// <summary>
        /// These three listings return only *.png files, and an empty array when their directory is
        /// absent.
        /// </summary>
        public static FileInfo[] GetPrivateQrFileInfo() {
            return GetFileInfos( AppPath.GetPrivateQrDirectory(), "*.png" );
        }

        public static FileInfo[] GetExternalQrFileInfo() {
            return GetFileInfos( AppPath.GetExternalQrDirectory(), "*.png" );
        }

        public static FileInfo[] GetPhotoFileInfo() {
            return GetFileInfos( AppPath.GetPhotoDirectory(), "*.png" );
        }

        public static void CreateImageFileDirectory() {
            // CreateDirectory's result is dropped, so an existing directory is not treated as an
            // error.
            CreateDirectory( AppPath.GetImageDirectory() );
        }

        public static bool OriginalStickerExists() {
            return Exists( AppPath.GetOriginalStickerPath() );
        }

        public static bool DeleteOriginalSticker() {
            return DeleteFile( AppPath.GetOriginalStickerPath() );
        }

        public static Texture2D LoadOriginalSticker() {
            return LoadPng( AppPath.GetOriginalStickerPath() );
        }

        public static void CleanCacheDirectory() {
            // Removes only the top-level files of the cache directory, and does nothing if it is
            // missing.
            DeleteAllFiles( AppPath.GetCacheDirectory() );
        }

        /// <summary>
        /// Each factory passes its directory, the extension "png" and the number 3 to
        /// SequentiallyNumberedFile.
        /// </summary>
        public static SequentiallyNumberedFile CreateTmpAlbumPhotoFileManager() {
            return new SequentiallyNumberedFile( AppPath.GetTmpImageDirectory(), "png", 3 );
        }

        public static SequentiallyNumberedFile CreateAlbumPhotoFileManager() {
            return new SequentiallyNumberedFile( AppPath.GetPhotoDirectory(), "png", 3 );
        }

        public static SequentiallyNumberedFile CreatePrivateQrFileManager() {
            return new SequentiallyNumberedFile( AppPath.GetPrivateQrDirectory(), "png", 3 );
        }

        public static SequentiallyNumberedFile CreateExternalQrFileManager() {
            return new SequentiallyNumberedFile( AppPath.GetExternalQrDirectory(), "png", 3 );
        }

        public static bool CanImportExternalQrImage() {
            SequentiallyNumberedFile manager = CreateExternalQrFileManager();
            // Import stays allowed while the manager counts fewer than 100 files. At 100 files it
            // is refused.
            return manager.GetFileCount() < 100;
        }

        public static bool CanImportPrivateQrImage() {
            SequentiallyNumberedFile manager = CreatePrivateQrFileManager();
            return manager.GetFileCount() < 100;
        }

    }
}
