/*
 * Builds a small save-data test screen on a single-state StateManager: Start creates the state,
 * Update drives it, and its enter handler builds the UI. While the state runs, Update0 copies the
 * save data's text into a large input field each frame, and OnGUI prints the coin count. The
 * buttons change the coin count and save at once, delete the save file, or clear PlayerPrefs.
 */
namespace ZenmeVo
{
    using System;
    using com.valmeto.lib.core;
    using MiniJSON;
    using UnityEngine;
    using Object = UnityEngine.Object;
    using UnityEngine.UI;

    public class TestSave : MonoBehaviour
    {
        private InputField inputField;
        private StateManager states;

        void Start()
        {
            InitStates();
        }
        
        void Update()
        {
            // No null check is needed here, because Unity runs Start, which creates states, before
            // the first Update.
            states.Update();
        }
        
        void OnGUI()
        {
            LinearLayoutDrawer d = LinearLayoutDrawer.Create();
            d.Draw();
            d.DrawStringf("Coin:{0}", Singleton<SaveManager>.Instance.Data.Coin);
        }

        void Enter0() {
            InputFieldBuilder b0 = new InputFieldBuilder();
            b0.SetSize(400, 500);
            inputField = b0.Show<InputField>();
            
            // The same InputFieldBuilder is shown again, below the first field and at a smaller
            // size, giving a second field that holds the save file's path.
            b0.SetPosition(0, -350);
            b0.SetSize(400, 100);
            InputField b1 = b0.Show<InputField>();
            b1.text = AppPath.GetSaveDataFilePath("savedata.dat");

            ButtonBuilder.SetDefaultSize(100, 100);
            ButtonBuilder b2;
            LayoutGroupBuilder layout = new LayoutGroupBuilder(LayoutGroupType.Vertical);
            layout.SetPosition(-5, -5);
            layout.SetOrigin(TextAnchor.UpperRight);
            layout.SetChildAlignment(TextAnchor.UpperRight);
            layout.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
            GameObject lGrp = layout.Show();
            
            b2 = new ButtonBuilder();
            b2.SetParent(lGrp);
            b2.SetLabel("Coin -1");
            b2.SetAction(() => {
                // Each coin change is followed by Save, so the file on disk follows every click.
                Singleton<SaveManager>.Instance.Data.AddCoin(-1);
                Singleton<SaveManager>.Instance.Save();
            });
            b2.Show();
            
            b2.SetLabel("Coin +1");
            b2.SetAction(() => {
                Singleton<SaveManager>.Instance.Data.AddCoin(1);
                Singleton<SaveManager>.Instance.Save();
            });
            b2.Show();

            b2.SetLabel("Delete\nSave File");
            b2.SetAction(() => {
                Singleton<SaveManager>.Instance.Delete();                
            });
            b2.Show();

            b2.SetLabel("Delete\nPlayerPrefs");
            b2.SetAction(() => {
                // Clears PlayerPrefs only. The save file is removed separately by the button
                // above.
                PlayerPrefs.DeleteAll();                
            });
            b2.Show();
        }

        void Update0() {
            // inputField is null until Enter0 has built it. After that the field is rewritten
            // every frame, so text typed into it does not last.
            if (inputField != null)
                inputField.text = Singleton<SaveManager>.Instance.Data.ToString();
        }

        void Exit0() { 
        }
        
        void InitStates() {
            IStateInitEventHandler handler = new IStateInitEventHandler((s) => { 
                s.SetHandlers(Enter0, Update0, Exit0);
            });

            State state0 = new State(handler);
            
            states = new StateManager(state0);
        }
    }
}
