/*
 * Tests SequentiallyNumberedFile against a chosen directory, extension and digit count, all held
 * in fields and shown by OnGUI. A single-state StateManager runs Enter0, which fills the root
 * directory list, starts in the private QR directory, builds the menu and creates the file
 * manager. Every menu pick that changes one of the three settings calls InitFileManager, which
 * builds a new manager from the current fields, so snf matches what OnGUI shows. The remaining
 * buttons rename the files or add a timestamp text file through that manager.
 */
namespace ZenmeVo
{
    using com.valmeto.lib.core;
    using com.ootii.Messages;
    using DG.Tweening;
    using System.Text;
    using Object = UnityEngine.Object;
    using UnityEngine;
    using UnityEngine.UI;
    using System;
    using UnityEngine.Events;
    
    public class TestSequentiallyNumberedFile : MonoBehaviour
    {
        int digitNumber = 3;
        /// <summary>
        /// Indexed in step with rootDirectories, so both arrays must keep six entries in the same
        /// order.
        /// </summary>
        private string[] rootDirectorieLabels = 
            new string[] { "Data", "Cache", "Image", "QR Private", "QR External", "Photo" };
        
        private SequentiallyNumberedFile snf;
        private string currentDirectory;
        private string extension;
        private string[] rootDirectories;
        
        private StateManager states;
        
        void Start()
        {
            InitStates();
        }
        
        void Update()
        {
            UpdateStates();
        }
        
        void OnGUI()
        {
            LinearLayoutDrawer d = LinearLayoutDrawer.Create();
            d.Draw();
            d.Draw();
            d.DrawStringf("current directory:\n{0}", this.currentDirectory);
            d.DrawStringf("extension:{0}", this.extension);
            d.DrawStringf("digit number:\n{0}", this.digitNumber);
        }

        void Enter0() {
            // Runs before the menu is built, because the directory picker reads rootDirectories.
            InitRootDirectories();
            this.currentDirectory = AppPath.GetPrivateQrDirectory();
            InitUi0();
            // Called last, so the first manager uses the starting directory with the default
            // extension (null) and digit count (3).
            InitFileManager();
        }

        void Update0() { 
  
        }

        void Exit0() { 
        
        }

        void InitUi0() {
            ButtonBuilder.SetDefaultSize(100, 100);
            LayoutGroupBuilder layout = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            layout.SetPosition(-5, -5);
            layout.SetOrigin(TextAnchor.UpperRight);
            layout.SetChildAlignment(TextAnchor.UpperRight);
            layout.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject lGrp = layout.Show();
            
            ButtonBuilder b0 = new ButtonBuilder();
            b0.SetParent(lGrp);
            b0.SetLabel("ファイラー");
            b0.SetAction(() => {
                Singleton<Filer>.Instance.Open(new Color(0, 0, 0, 0.9f), this.currentDirectory);
            });
            b0.Show();

            layout = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            layout.SetParent(lGrp);
            layout.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize); 
            GameObject lGrp0 = layout.Show();
            
            b0.SetParent(lGrp0);
            b0.SetLabel("ディレクトリ");
            b0.SetAction(() => {
                UIUtil.OpenDebugNumberList(0, this.rootDirectories.Length, 
                (i, v) => { 
                    // A negative index leaves the directory and the manager as they were and
                    // returns false.
                    if (i < 0)
                        return false;
                    this.currentDirectory = this.rootDirectories[i];
                    InitFileManager();
                    return true;
                }, 
                (i, v) => { 
                    // Each entry shows its label above its full path, for example "Cache" above
                    // the cache directory.
                    return this.rootDirectorieLabels[i] + "\n" + this.rootDirectories[i];
                }, 1);
            });
            b0.Show();

            b0.SetLabel("拡張子");
            b0.SetAction(() => {
                // null is offered as a real choice; it is stored as is in extension and then
                // handed to the new manager.
                string[] exts = new string[] {null, ".png"};
                UIUtil.OpenTextList(exts, (i, s) => {
                    this.extension = s;
                    InitFileManager();
                }, 1, true);
            });
            b0.Show();
            
            b0.SetLabel("桁数");
            b0.SetAction(() => {
                // Offers 1 to 10. A negative result is ignored, so the digit count keeps its last
                // value.
                UIUtil.OpenNumberList(1, 10, i => {
                    if (i < 0)
                        return;
                    this.digitNumber = i;
                    InitFileManager();
                });
            });
            b0.Show();
            
            b0.SetParent(lGrp);
            
            b0.SetLabel("リネーム");
            b0.SetAction(() => {
                this.snf.RenameAll();
            });
            b0.Show();

            b0.SetLabel("追加");
            b0.SetAction(() => {
                // Writes the current time, down to milliseconds, as UTF-8 text into a new file
                // with the extension "txt", then calls RenameAll as the rename button does.
                this.snf.AddFileToLast(Encoding.UTF8.GetBytes(TimeUtil.NowToString("yyyy/MM/dd HH:mm:ss.fff")), "txt");
                this.snf.RenameAll();
            });
            b0.Show();
        }
    
        void InitFileManager() { 
            // A new manager replaces the old one on every settings change, and nothing else here
            // keeps a reference to the old one.
            this.snf = new SequentiallyNumberedFile(this.currentDirectory, this.extension, this.digitNumber);
        }

        void InitRootDirectories() {
            this.rootDirectories = CreateRootDirectories();
        }
        
        string[] CreateRootDirectories() {
            return new string[] {
                AppPath.GetDataDirectory(), AppPath.GetCacheDirectory(), AppPath.GetImageDirectory(),
                AppPath.GetPrivateQrDirectory(), AppPath.GetExternalQrDirectory(), AppPath.GetPhotoDirectory()
            };
        }
        
        void InitStates() {
            IStateInitEventHandler handler = new IStateInitEventHandler((s) => {
                s.SetHandlers(Enter0, Update0, Exit0);
            });
            State state0 = new State(handler);
            states = new StateManager(state0);
        }
        
        void UpdateStates() { 
            // Guards against a call made before Start has built the state manager.
            if (this.states == null)
                return;
            this.states.Update();
        }
    }
}
