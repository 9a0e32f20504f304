/*
 * Maintains a folder of files named by their position, built with Util.Zfill and digitNumber.
 * Files added at the front or back get placeholder names that sort before or after the numbered
 * ones, and deletions leave gaps; each such change marks a rename as pending. RenameAll then sorts
 * the folder by name and gives every file a consecutive index, so names and indices match only
 * after it runs. Methods that check IsInitialized depend on the directory created in the
 * constructor.
 */
namespace ZenmeVo
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using UnityEngine.Events;
    using com.valmeto.lib.core;

    public class SequentiallyNumberedFile
    {
        private string tmpPrefix = "___tmp___";
        private string directoryPath;
        private DirectoryInfo directory;
        private string extension;
        private string pattern;
        private int digitNumber;
        private bool willRename;
        private bool verbose = true;
        private string FirstFileName;
        private string LastFileName;

        /// <summary>
        /// Existing matching files are renumbered straight away by the forced RenameAll. A null
        /// extension makes the pattern "*", so every file counts.
        /// </summary>
        public SequentiallyNumberedFile(string directory, string extension, int digitNumber)
        {
            this.directoryPath = directory;
            if (extension == null)
            {
                this.extension = string.Empty;
            }
            else
            {
                this.extension = this.FormatExtension(extension);
            }
            this.pattern = "*" + this.extension;
            this.digitNumber = digitNumber;
            this.CreateDirectory();
            // Sorted by name, '!' comes before digits and 'z' after them, so these seeds place
            // added files at the front or the back.
            this.FirstFileName = "!0";
            this.LastFileName = "z0";
            this.RenameAll(true);
        }

        public bool AddFileToFirst(byte[] bytes, string ext = null)
        {
            if (!this.IsInitialized())
            {
                return false;
            }
            if (ext == null)
            {
                ext = this.extension;
            }
            else
            {
                ext = this.FormatExtension(ext);
            }
            // A file written with another extension falls outside the pattern, so RenameAll and
            // GetFileCount do not include it.
            string name = Path.Combine(this.directory.FullName, this.FirstFileName + ext);
            File.WriteAllBytes(name, bytes);
            // Prepending '!' makes the next front file sort before this one: "!!0" precedes "!0",
            // so the latest addition ends up first after RenameAll.
            this.FirstFileName = "!" + this.FirstFileName;
            this.willRename = true;
            return true;
        }

        public bool AddFileToFirst(string pathFrom, string ext = null)
        {
            if (!FileUtil.IsFile(pathFrom))
            {
                return false;
            }
            return this.AddFileToFirst(File.ReadAllBytes(pathFrom), ext);
        }

        public bool AddFileToLast(byte[] bytes, string ext = null)
        {
            if (!this.IsInitialized())
            {
                return false;
            }
            if (ext == null)
            {
                ext = this.extension;
            }
            else
            {
                ext = this.FormatExtension(ext);
            }
            string name = Path.Combine(this.directory.FullName, this.LastFileName + ext);
            File.WriteAllBytes(name, bytes);
            // Prepending 'z' makes the next back file sort after this one, since "z0" precedes
            // "zz0".
            this.LastFileName = "z" + this.LastFileName;
            this.willRename = true;
            return true;
        }

        public bool AddFileToLast(string pathFrom, string ext = null)
        {
            if (!FileUtil.IsFile(pathFrom))
            {
                return false;
            }
            return this.AddFileToLast(File.ReadAllBytes(pathFrom), ext);
        }

        private void CreateDirectory()
        {
            // The directory is set only here; if directoryPath names a file it stays null, and
            // every method that checks IsInitialized returns false or -1.
            if (!FileUtil.IsFile(this.directoryPath))
            {
                FileUtil.CreateDirectory(this.directoryPath);
                this.directory = new DirectoryInfo(this.directoryPath);
            }
        }

        public bool Delete(int index)
        {
            if (!this.IsInitialized())
            {
                return false;
            }
            // The index is turned into a current name, which matches positions only after
            // RenameAll; deleting leaves a gap until the next rename.
            string path = Path.Combine(this.directory.FullName, Util.Zfill(index, this.digitNumber) + this.extension);
            if (!FileUtil.DeleteFile(path))
            {
                return false;
            }
            this.willRename = true;
            return true;
        }

        public bool Delete(string path)
        {
            if (!this.IsInitialized())
            {
                return false;
            }
            // The extension is appended if missing, and the name is taken relative to the folder.
            if (!path.EndsWith(this.extension))
            {
                path = path + this.extension;
            }
            string fullpath = Path.Combine(this.directory.FullName, path);
            if (!FileUtil.DeleteFile(fullpath))
            {
                return false;
            }
            this.willRename = true;
            return true;
        }

        public bool DeleteAll()
        {
            if (!this.IsInitialized())
            {
                return false;
            }
            return FileUtil.DeleteAllFiles(this.directory);
        }

        private string FormatExtension(string s)
        {
            if (!s.StartsWith("."))
            {
                return ("." + s);
            }
            return s;
        }

        public FileInfo[] GetFileInfos() => 
            FileUtil.GetFileInfos(this.directory.FullName, this.pattern);

        public string[] GetFileNames()
        {
            List<string> ls = new List<string>();
            foreach (FileInfo info in FileUtil.GetFileInfos(this.directory.FullName, this.pattern))
            {
                ls.Add(info.Name);
            }
            return ls.ToArray();
        }

        public int GetFileCount()
        {
            if (!this.IsInitialized())
            {
                // -1 separates an unusable folder from an empty one.
                return -1;
            }
            return this.directory.GetFiles(this.pattern).Length;
        }

        /// <summary>
        /// Indexes the order GetFileInfos returns and gives null for an index Util.IsValidIndex
        /// rejects.
        /// </summary>
        public string GetFilePath(int index)
        {
            FileInfo[] infos = this.GetFileInfos();
            if (Util.IsValidIndex<FileInfo>(infos, index))
            {
                return infos[index].FullName;
            }
            return null;
        }

        private bool IsInitialized() => 
            (this.directory != null);

        private void pf(string fmt, params object[] args)
        {
            if (!this.verbose)
            {
                return;
            }
        }

        public bool RenameAll(bool forceRename = false)
        {
            if (!this.IsInitialized())
            {
                return false;
            }
            if (!(this.willRename || forceRename))
            {
                return false;
            }
            // Sorting by name puts '!' placeholders first and 'z' ones last; position i becomes
            // the new name, keeping each file's own extension.
            FileInfo[] infos = (from f in this.directory.GetFiles(this.pattern) orderby f.Name select f).ToArray<FileInfo>();
            for (int i = 0; i < infos.Length; i++)
            {
                FileInfo info = infos[i];
                string name = info.Name;
                string newname = Util.Zfill(i, this.digitNumber) + info.Extension;
                string tmpname = this.tmpPrefix + newname;
                // Renaming goes through a temporary prefix in two passes so no target is still
                // held by another file. Example: with !0.png, 000.png and 001.png the new names
                // are 000, 001 and 002; moving !0.png straight to 000.png would collide, so it
                // becomes ___tmp___000.png while the others move to ___tmp___001.png and
                // ___tmp___002.png.
                if (!Util.Equals(name, newname))
                {
                    FileUtil.Move(Path.Combine(info.Directory.FullName, name), Path.Combine(info.Directory.FullName, tmpname));
                    this.pf("move1:{0} -> {1}", new object[] { name, tmpname });
                }
            }
            // The second pass strips the prefix from every temporary file, whatever its extension.
            foreach (FileInfo info2 in this.directory.GetFiles(this.tmpPrefix + "*"))
            {
                string name = info2.Name;
                string newname = info2.Name.Substring(this.tmpPrefix.Length);
                if (!Util.Equals(name, newname))
                {
                    FileUtil.Move(Path.Combine(info2.Directory.FullName, name), Path.Combine(info2.Directory.FullName, newname));
                    this.pf("move2:{0} -> {1}", new object[] { name, newname });
                }
            }
            // Clearing the flag makes an unforced call do nothing until the next add or delete.
            this.willRename = false;
            return true;
        }

        public void OpenFiler(UnityAction<string> action = null)
        {
            // Opens the shared Filer on directoryPath as given, with black at 0.9 alpha and the
            // callback passed through.
            Singleton<Filer>.Instance.Open(new UnityEngine.Color(0f, 0f, 0f, 0.9f), this.directoryPath, action);
        }
    }
}
