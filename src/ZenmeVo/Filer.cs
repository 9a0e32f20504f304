/*
 * Runs a file browser at runtime over a fixed set of app directories, built with UI builder
 * helpers. Open stores the caller's options and switches the state machine to state1, whose enter
 * handler builds the panel, the button bar, a path footer and the file list. Switching back to
 * state0 runs Exit1, which destroys the panel. Navigation always goes through ChangeDirectory,
 * which refreshes currentDirectory and infos and then rebuilds the list. Tapping an entry opens a
 * separate detail overlay that can delete a file, enter a directory, or pass its path to the
 * stored callback and close the browser. Init must run before any state change, and each public
 * entry calls it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using UniRx;
using UniRx.Triggers;

namespace ZenmeVo
{
    public class Filer : com.valmeto.lib.core.Singleton<Filer>
    {
        /// <summary>
        /// Matches CreateRootDirectories by index: label i names rootDirectories[i]. The Change
        /// Root list reads both arrays with the same index, so their order and count (six each)
        /// must stay in step.
        /// </summary>
        private string[] rootDirectorieLabels = new string[]
        {
            "Data",
            "Cache",
            "Image",
            "QR Private",
            "QR External",
            "Photo",
        };

        /// <summary>
        /// Set by Init so that the two states and the StateManager are created only once, however
        /// many times Open or Close is called.
        /// </summary>
        private bool isInitialized;

        private string initialDirectory;

        /// <summary>
        /// Callback that receives the chosen entry's full path. When it is null, the detail overlay
        /// shows no 決定 (confirm) button, so the browser can only be used for viewing and deleting.
        /// </summary>
        private UnityAction<string> action;

        private GameObject rootPanel;

        /// <summary>
        /// Set by the Open overload that was used. When true, InitUi builds a coloured PanelBuilder
        /// panel as the root. When false, the root is an empty object.
        /// </summary>
        private bool enablePanel;

        private Color panelColor;

        /// <summary>
        /// Rebuilt from AppPath on every Enter1. Index 0 is the starting directory when no
        /// initialDirectory is given.
        /// </summary>
        private string[] rootDirectories;

        /// <summary>
        /// Last directory that passed the IsDirectory check in UpdateFileInfo. The footer reads it
        /// every frame, and the up and clear buttons act on it.
        /// </summary>
        private string currentDirectory;

        /// <summary>
        /// Entries of currentDirectory. This stays null until the first successful UpdateFileInfo,
        /// and until then InitFileListButton builds nothing.
        /// </summary>
        private FileSystemInfo[] infos;

        /// <summary>
        /// List object built by InitFileListButton. It is destroyed and rebuilt on every
        /// navigation.
        /// </summary>
        private GameObject fileListButtons;

        private StateManager states;

        /// <summary>
        /// state0 has empty handlers and stands for closed. state1 runs Enter1, Update1 and Exit1,
        /// as wired in InitStates.
        /// </summary>
        private State state0;
        private State state1;

        void Start()
        {
        }

        void Update()
        {
            // Runs every frame, including frames before Init. UpdateStates returns early while
            // states is still null.
            this.UpdateStates();
        }

        private void Init()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            this.InitStates();
        }

        public void Open(string initialDirectory = null, UnityAction<string> action = null)
        {
            this.enablePanel = false;
            this.initialDirectory = initialDirectory;
            this.action = action;
            this.Init();

            // Enter1 for state1 builds the UI. initialDirectory, action and the panel options must
            // be stored before this line, because Enter1 reads them.
            this.states.Change(this.state1);
        }

        public void Open(Color panelColor, string initialDirectory = null, UnityAction<string> action = null)
        {
            this.enablePanel = true;
            this.panelColor = panelColor;
            this.initialDirectory = initialDirectory;
            this.action = action;
            this.Init();

            this.states.Change(this.state1);
        }

        public void Close()
        {
            this.Init();

            // Init creates the StateManager in state0, so calling Close before any Open leaves it
            // in state0.
            this.states.Change(this.state0);
        }

        private void Enter0()
        {
        }

        private void Update0()
        {
        }

        private void Exit0()
        {
        }

        private void Enter1()
        {
            this.rootDirectories = this.CreateRootDirectories();
            this.InitUi();

            // initialDirectory is not checked here. If it is not a directory, UpdateFileInfo keeps
            // the previous currentDirectory and infos. On a first open that leaves the list empty;
            // on a later open the last session's directory is shown.
            if (initialDirectory != null)
            {
                this.ChangeDirectory(initialDirectory);
            }
            else
            {
                this.ChangeDirectory(this.rootDirectories[0]);
            }
        }

        private void Update1()
        {
        }

        private void Exit1()
        {
            // Leaving state1, whether by 閉じる, 決定 or Close, destroys the whole panel together with
            // its children.
            this.Dispose();
        }

        private void Dispose()
        {
            // Returns at once when there is no panel, so a second Dispose does nothing.
            if (this.rootPanel == null)
            {
                return;
            }
            Object.Destroy(this.rootPanel);
            this.rootPanel = null;
        }

        private string[] CreateRootDirectories()
        {
            return new string[]
            {
                AppPath.GetDataDirectory(),
                AppPath.GetCacheDirectory(),
                AppPath.GetImageDirectory(),
                AppPath.GetPrivateQrDirectory(),
                AppPath.GetExternalQrDirectory(),
                AppPath.GetPhotoDirectory(),
            };
        }

        private void UpdateFileInfo(string directory)
        {
            // A path that is not a directory leaves currentDirectory and infos untouched.
            // ChangeDirectory then rebuilds the list from the old entries.
            if (!FileUtil.IsDirectory(directory))
            {
                return;
            }

            this.currentDirectory = directory;
            // The "*" pattern yields FileSystemInfo entries, so both files and subdirectories are
            // listed.
            this.infos = FileUtil.GetFileSystemInfos(this.currentDirectory, "*");
        }

        private void InitUi()
        {
            // Sets the static default before any ButtonBuilder in this panel is created.
            ButtonBuilder
                .SetDefaultSize(100f, 100f);

            if (this.enablePanel)
            {
                var panel = new PanelBuilder();
                panel.SetColor(this.panelColor);
                this.rootPanel = panel.Show();
            }
            else
            {
                this.rootPanel = UIUtil.CreateEmpty(null, 0f, 0f, null);
            }

            {
                var builder = new LayoutGroupBuilder(LayoutGroupType.Vertical);

                builder.SetParent(this.rootPanel);

                // Anchors the button column 5 units in from the panel's upper-right corner.
                builder.SetPosition(-5f, -5f);
                builder.SetOrigin(TextAnchor.UpperRight);
                builder.SetChildAlignment(TextAnchor.UpperRight);
                builder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);

                var bar = builder.Show();

                // One builder is reused: each Show creates a button from the current settings, and
                // the label and action are replaced before the next Show.
                var buttonBuilder = new ButtonBuilder();
                {
                    buttonBuilder.SetParent(bar);

                    // root

                    buttonBuilder.SetLabel("Change\nRoot");
                    buttonBuilder.SetAction(() =>
                    {
                        // Offers the indices 0 to rootDirectories.Length. The first callback
                        // handles the pick and returns false for a negative index without
                        // navigating. The second callback builds each entry's label.
                        UIUtil.OpenDebugNumberList(0, this.rootDirectories.Length, (i, v) =>
                        {
                            if (i < 0)
                            {
                                return false;
                            }

                            // The root is created before navigating, so the IsDirectory check in
                            // UpdateFileInfo passes even when the directory does not exist yet.
                            FileUtil.CreateDirectory(this.rootDirectories[i]);
                            this.ChangeDirectory(this.rootDirectories[i]);
                            return true;
                        }, (i, v) =>
                        {
                            // Each entry shows the label above the path, for example "Cache" on
                            // the first line and the cache directory path on the second.
                            return this.rootDirectorieLabels[i] + "\n" + this.rootDirectories[i];
                        }, column: 1);
                    });
                    buttonBuilder.Show();

                    buttonBuilder.SetLabel("上へ");
                    buttonBuilder.SetAction(() =>
                    {
                        // 上へ moves to the parent of currentDirectory. If the parent is not a
                        // directory, the listing stays as it was.
                        this.ChangeDirectory(FileUtil.GetParent(this.currentDirectory));
                    });
                    buttonBuilder.Show();

                    buttonBuilder.SetLabel("クリア");
                    buttonBuilder.SetAction(() =>
                    {
                        var dialogBuilder = new DialogBuilder(DialogType.YesNo, true);
                        // The text asks for confirmation before deleting every file at this
                        // directory level.
                        dialogBuilder.SetText("この階層のファイルを\n全て削除します。\nよろしいですか？");
                        dialogBuilder.SetButtonListener(
                            0, () =>
                            {
                                // Deletes the files, then Reflesh re-reads the directory so the
                                // list drops the removed entries.
                                FileUtil.DeleteAllFiles(this.currentDirectory);
                                this.Reflesh();
                            });
                        dialogBuilder.Show();
                    });
                    buttonBuilder.Show();

                    buttonBuilder.SetLabel("閉じる");
                    buttonBuilder.SetAction(() =>
                    {
                        // 閉じる only changes state. Exit1 destroys the panel, and the callback is
                        // never invoked.
                        this.states.Change(this.state0);
                    });
                    buttonBuilder.Show();
                }
            }

            {
                var textBuilder = new TextBuilder();
                textBuilder.SetOrigin(TextAnchor.LowerRight);

                textBuilder.SetParent(this.rootPanel);
                textBuilder.SetPosition(-5f, 10f);

                textBuilder.SetColor(Color.green);
                textBuilder.SetAlinment(TextAnchor.LowerRight);
                textBuilder.SetFontSize(14);
                textBuilder.SetText("path/to/file");
                var footerGo = textBuilder.Show();

                var footer = footerGo.GetComponent<Text>();
                // Copies currentDirectory into the footer every frame, so it follows navigation
                // without being updated explicitly. The "path/to/file" placeholder is replaced on
                // the first frame.
                footer.UpdateAsObservable().Subscribe(_ =>
                {
                    footer.text = this.currentDirectory;
                });
            }

            // In Enter1 this runs before ChangeDirectory. On a first open infos is still null and
            // nothing is built; on later opens the old listing is built and then rebuilt again by
            // ChangeDirectory.
            this.InitFileListButton();
        }

        private void ChangeDirectory(string directory)
        {
            // The entries are refreshed first, so the rebuilt list reflects the new directory. For
            // an invalid path the list is rebuilt from the old entries.
            this.UpdateFileInfo(directory);
            this.InitFileListButton();
        }

        private void Reflesh()
        {
            // Re-reads the same directory after deletions so the list matches the disk.
            this.ChangeDirectory(this.currentDirectory);
        }

        private void InitFileListButton()
        {
            if (this.infos == null)
            {
                return;
            }

            // After Dispose this field still holds a destroyed object, which was parented under
            // rootPanel. Unity's null comparison treats a destroyed object as null, so Destroy is
            // skipped in that case.
            if (this.fileListButtons != null)
            {
                GameObject.Destroy(this.fileListButtons);
                this.fileListButtons = null;
            }

            // The list is a single column of rows 50 units high, inside a 500 by 500 area anchored
            // at the middle left.
            var guiLista = new GridListBuilder(1);

            guiLista.SetParent(this.rootPanel);

            guiLista.SetOrigin(TextAnchor.MiddleLeft);

            guiLista.SetColumn(1);

            guiLista.SetUiSize(-1, 50);

            guiLista.SetSize(500, 500);

            // The ".." row always comes first and does the same as the 上へ button.
            guiLista.AppendButton(string.Empty, "..", () =>
            {
                this.ChangeDirectory(FileUtil.GetParent(this.currentDirectory));
            });

            foreach (var info in this.infos)
            {
                // path and info are per-iteration variables, so each button's closure keeps its
                // own entry.
                string label = info.Name;
                var path = info.FullName;

                if (FileUtil.IsDirectory(path))
                {
                    // Directories get a trailing " /", so a folder named Photo is listed as "Photo
                    // /".
                    label += " /";
                }

                guiLista.AppendButton(string.Empty, label, () =>
                {
                    // Checked again at click time, so an entry whose type has changed since
                    // listing is still handled by what it is now.
                    if (FileUtil.IsDirectory(path))
                    {
                        this.ChangeDirectory(path);
                    }
                    else
                    {
                        this.OpenFileInfoPanel(info);
                    }
                });
            }

            this.fileListButtons = guiLista.Show();
        }

        /// <summary>
        /// Opens a translucent overlay above the browser. The left column shows the entry's
        /// details, and the right column holds the actions available for that entry. Each button
        /// destroys this overlay itself.
        /// </summary>
        private void OpenFileInfoPanel(FileSystemInfo info)
        {
            var panel = new PanelBuilder();
            panel.SetColor(new Color(0, 0, 0, 0.7f));
            panel.WillDestroyOnClick(true);
            var root = panel.Show();

            {
                var builder = new LayoutGroupBuilder(LayoutGroupType.Vertical);

                builder.SetParent(root);

                builder.SetPosition(5f, -100f);
                builder.SetOrigin(TextAnchor.UpperLeft);
                builder.SetChildAlignment(TextAnchor.UpperLeft);
                builder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);

                var bar = builder.Show();

                var textBuilder = new TextBuilder();
                {
                    textBuilder.SetParent(bar);
                    textBuilder.SetColor(Color.white);

                    // These five rows come from FileSystemInfo, so they are shown for both files
                    // and directories.
                    textBuilder.SetTextf("Name:{0}", info.Name);
                    textBuilder.Show();

                    textBuilder.SetTextf("Last Access Time:{0}", info.LastAccessTime);
                    textBuilder.Show();

                    textBuilder.SetTextf("Last Write Time:{0}", info.LastWriteTime);
                    textBuilder.Show();

                    textBuilder.SetTextf("Creation Time:{0}", info.CreationTime);
                    textBuilder.Show();

                    textBuilder.SetTextf("Extension:{0}", info.Extension);
                    textBuilder.Show();

                    // Length, parent directory, the byte preview and the image preview are added
                    // only for files.
                    if (FileUtil.IsFile(info.FullName))
                    {
                        var fi = new FileInfo(info.FullName);
                        textBuilder.SetTextf("Length:{0}", fi.Length);
                        textBuilder.Show();
                        textBuilder.SetTextf("Directory.FullName:{0}", fi.Directory.FullName);
                        textBuilder.Show();

                        // Reads up to 100 bytes once and shows them twice, as hex and as UTF-8.
                        // Binary content decodes to replacement characters in the UTF-8 row.
                        var headBytes = FileUtil.ReadBytes(info.FullName, 100);
                        var headHex = Util.ByteArrayToHexString(headBytes);
                        textBuilder.SetTextf("Head 100 Bytes (HEX):{0}", headHex);
                        textBuilder.Show();

                        var headText = System.Text.Encoding.UTF8.GetString(headBytes);
                        textBuilder.SetTextf("Head 100 Bytes (UTF8):{0}", headText);
                        textBuilder.Show();

                        // An exact string comparison, so a file ending in ".PNG" gets no image
                        // preview.
                        if (info.Extension == ".png")
                        {
                            var texture = FileUtil.LoadPng(info.FullName);
                            if (texture != null)
                            {
                                textBuilder.SetTextf("Image Size (WxH):{0}x{1}", texture.width, texture.height);
                                textBuilder.Show();

                                var rawImageBuilder = new RawImageBuilder();
                                rawImageBuilder.SetParent(bar);

                                rawImageBuilder.SetTexture(texture);
                                // Keeps the texture's aspect ratio, with 256 passed as the
                                // maximum.
                                var rawImageSize = Util.CalcSameRatioSizeByMax(texture.width, texture.height, 256);
                                rawImageBuilder.SetSize(rawImageSize);
                                rawImageBuilder.Show();
                            }
                        }
                    }
                }
            }

            {
                var builder = new LayoutGroupBuilder(LayoutGroupType.Vertical);

                builder.SetParent(root);

                builder.SetPosition(-5f, -5f);
                builder.SetOrigin(TextAnchor.UpperRight);
                builder.SetChildAlignment(TextAnchor.UpperRight);
                builder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);

                var bar = builder.Show();

                var buttonBuilder = new ButtonBuilder();
                {
                    buttonBuilder.SetParent(bar);

                    // 戻る

                    buttonBuilder.SetLabel("戻る");
                    buttonBuilder.SetAction(() =>
                    {
                        // 戻る closes only this overlay; the browser stays open.
                        Object.Destroy(root);
                    });
                    buttonBuilder.Show();

                    if (FileUtil.IsFile(info.FullName))
                    {
                        buttonBuilder.SetLabel("削除");
                        buttonBuilder.SetAction(() =>
                        {
                            // 削除 deletes the file, refreshes the list underneath, then closes the
                            // overlay.
                            FileUtil.DeleteFile(info.FullName);
                            this.Reflesh();
                            Object.Destroy(root);
                        });
                        buttonBuilder.Show();
                    }

                    if (FileUtil.IsDirectory(info.FullName))
                    {
                        // 移動 is offered only for directories and navigates the browser into the
                        // chosen one.
                        buttonBuilder.SetLabel("移動");
                        buttonBuilder.SetAction(() =>
                        {
                            this.ChangeDirectory(info.FullName);
                            Object.Destroy(root);
                        });
                        buttonBuilder.Show();
                    }

                    // ファイル選択
                    if (this.action != null)
                    {
                        // 決定 appears only when a callback was passed to Open.
                        buttonBuilder.SetLabel("決定");
                        buttonBuilder.SetAction(() =>
                        {
                            // The callback gets the full path. The overlay is then destroyed and
                            // the browser closed through state0. The callback stays stored until
                            // the next Open.
                            this.action(info.FullName);

                            Object.Destroy(root);
                            this.states.Change(this.state0);
                        });
                        buttonBuilder.Show();
                    }
                }
            }
        }

        private void InitStates()
        {
            this.state0 = new State(s =>
            {
                s.SetHandlers(() => this.Enter0(), () => this.Update0(), () => this.Exit0());
            });

            this.state1 = new State(s =>
            {
                s.SetHandlers(() => this.Enter1(), () => this.Update1(), () => this.Exit1());
            });

            // The manager starts in state0, so nothing is shown until Open changes to state1.
            this.states = new StateManager(this.state0);
        }

        private void UpdateStates()
        {
            if (this.states == null)
            {
                return;
            }
            this.states.Update();
        }
    }
}
