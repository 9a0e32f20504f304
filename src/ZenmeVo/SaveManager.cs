/*
 * Singleton that owns the player's save: one SaveData and the SaveDataEditor wrapping it, stored
 * as ZeroFormatter bytes in savedata.dat under AppPath's save location. Data loads lazily and
 * creates the file on first use, so callers change state through the editor and then call Save to
 * write it back.
 */
using System.IO;
using ZeroFormatter;

namespace ZenmeVo
{
    public class SaveManager : com.valmeto.lib.core.Singleton<SaveManager>
    {
        private SaveData data;
        private SaveDataEditor editor;

        public SaveDataEditor Data
        {
            get
            {
                if (!IsLoaded())
                {
                    Load(false, true);
                }
                return editor;
            }
        }

        public bool IsLoaded()
        {
            return editor != null;
        }

        public bool Save()
        {
            // Returns false without writing while nothing is loaded, including after Clear,
            // because data is null.
            return Save(this.data);
        }

        bool Save(SaveData data)
        {
            if (data == null)
            {
                return false;
            }
            var bytes = ZeroFormatterSerializer.Serialize<SaveData>(data);
            return SaveBytes(bytes, AppPath.GetSaveDataFilePath("savedata.dat"));
        }

        public bool Load(bool forceLoad = false, bool forceCreate = false)
        {
            // A second Load does nothing and returns false unless forceLoad is set; forceLoad
            // rereads the file and replaces data and editor, dropping unsaved changes.
            if (IsLoaded() && !forceLoad)
            {
                return false;
            }

            var path = AppPath.GetSaveDataFilePath("savedata.dat");

			if (!File.Exists(path))
			{
				if (forceCreate)
				{
					// The fresh data is written first and then read back through the normal path
					// below, so the in-memory copy is the deserialized file.
					var saveData = SaveDataEditor.CreateInitalSaveData();
					if (!Save(saveData))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

            var bytes = LoadBytes(path);
            this.data = ZeroFormatterSerializer.Deserialize<SaveData>(bytes);
            this.editor = new SaveDataEditor(this.data);
            return true;
        }

        public void Clear()
        {
            // After Clear, the next Data access loads from disk again.
            this.data = null;
            this.editor = null;
        }

        public void Delete(bool doClear = true)
        {
            var path = AppPath.GetSaveDataFilePath("savedata.dat");
            if (!File.Exists(path))
            {
                return;
            }
            File.Delete(path);
            if (doClear)
            {
                Clear();
            }
        }

        /// <summary>
        /// FileMode.Create overwrites any existing file; the method itself only returns true, so
        /// I/O errors surface as exceptions.
        /// </summary>
        public bool SaveBytes(byte[] bytes, string path)
        {
            //ファイルパスとファイルモードを指定して、FileStreamオブジェクトを作る
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                //FileStreamから、BinaryWriterオブジェクトを作る
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    bw.Write(bytes);
                }
            }
            return true;
        }

		/// <summary>
		/// Returns null for a missing file; otherwise reads the whole file, casting its length to
		/// int.
		/// </summary>
		public byte[] LoadBytes(string path)
        {
            if(!File.Exists(path))
            {
                return null;
            }
            byte[] data = null;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // FileStreamから，BinaryReaderオブジェクトを作る
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // データを読込
                    data = br.ReadBytes((int)fs.Length);
                }
            }
            return data;
        }
    }
}
