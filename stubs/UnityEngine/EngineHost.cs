// Stand-in only: the entry through which the host program (host/) and the tests drive the engine
// stand-in. The real engine has no such class; it does the host's part itself.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>What a scene's file would say: its driver and the objects and editor values around it.</summary>
    public class SceneDef
    {
        /// <summary>The driver MonoBehaviour, put on a GameObject tagged Main.</summary>
        public Type Driver;
        /// <summary>Creates the scene's other objects (prefabs, named objects); runs before the driver is added.</summary>
        public Action Scaffold;
        /// <summary>Sets the driver's editor values; runs after its unset serialized references got placeholders, before its Awake.</summary>
        public Action<MonoBehaviour> Configure;
    }

    public static class EngineHost
    {
        /// <summary>Where "scene: NAME" lines, Debug output and exceptions are written.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>The host's scene table: scene name to its definition (null: no such scene).</summary>
        public static Func<string, SceneDef> SceneTable;

        internal static bool pointerOverUI;
        static bool started;

        /// <summary>Destroys every object and resets the engine's clocks, input and caches (tests).</summary>
        public static void Reset() { Engine.Reset(); started = false; }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods once, then builds the first scene.</summary>
        public static void Start(string firstScene)
        {
            if (!started) Engine.RunInitialisers(RuntimeInitializeLoadType.BeforeSceneLoad);
            Engine.BuildScene(firstScene, false);
            Engine.ProcessPendingLoads();
            if (!started) Engine.RunInitialisers(RuntimeInitializeLoadType.AfterSceneLoad);
            started = true;
        }

        /// <summary>Runs frames of the player loop.</summary>
        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++) Engine.RunFrame();
        }

        /// <summary>Presses the pointer at a screen point on the game world and releases it the next frame
        /// (runs those two frames).</summary>
        public static void Tap(float x, float y)
        {
            PointerDown(x, y, false);
            RunFrames(1);
            PointerUp();
            RunFrames(1);
        }

        /// <summary>A swipe from the screen centre ("up", "down", "left", "right") over a few frames
        /// (press, four moves of 50 px, release; runs those frames).</summary>
        public static void Flick(string direction)
        {
            Vector2 d;
            switch ((direction ?? "").Trim().ToLowerInvariant())
            {
                case "up": d = new Vector2(0, 1); break;
                case "down": d = new Vector2(0, -1); break;
                case "left": d = new Vector2(-1, 0); break;
                case "right": d = new Vector2(1, 0); break;
                default: Out.WriteLine("unknown direction: " + direction); return;
            }
            var p = new Vector2(Screen.Width / 2f, Screen.Height / 2f);
            PointerDown(p.x, p.y, false);
            RunFrames(1);
            for (int i = 1; i <= 4; i++)
            {
                PointerMove(p.x + d.x * 50 * i, p.y + d.y * 50 * i);
                RunFrames(1);
            }
            PointerUp();
            RunFrames(1);
        }

        /// <summary>Holds a key ("escape", "p", "leftarrow", "1"...) down for one frame (runs it), then releases it.</summary>
        public static void Key(string name)
        {
            var n = (name ?? "").Trim();
            if (n.Equals("back", StringComparison.OrdinalIgnoreCase)) n = "Escape";
            if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
            if (!Enum.TryParse(n, true, out KeyCode key) || int.TryParse(n, out _))
            {
                Out.WriteLine("unknown key: " + name);
                return;
            }
            Input.keysDown.Add(key);
            Input.keysHeld.Add(key);
            RunFrames(1);
            Input.keysHeld.Remove(key);
            Input.keysUp.Add(key);
        }

        /// <summary>Puts the pointer (mouse button 0) down at a screen point; the next frame sees
        /// GetMouseButtonDown(0). overUI: EventSystem.IsPointerOverGameObject() answers true until the
        /// frame of the release has run (the UI stand-in's click passes true, a tap false).</summary>
        public static void PointerDown(float x, float y, bool overUI)
        {
            Input.m_mouse = new Vector2(x, y);
            Input.m_held = true;
            Input.m_down = true;
            pointerOverUI = overUI;
        }

        /// <summary>Moves the pointer (held or not).</summary>
        public static void PointerMove(float x, float y) { Input.m_mouse = new Vector2(x, y); }

        /// <summary>Releases the pointer; the next frame sees GetMouseButtonUp(0).</summary>
        public static void PointerUp()
        {
            Input.m_held = false;
            Input.m_up = true;
        }

        /// <summary>Whether the current press is over UI (for EventSystem.IsPointerOverGameObject).</summary>
        public static bool PointerOverUI => pointerOverUI;

        /// <summary>The active scene's name.</summary>
        public static string ActiveScene => Engine.activeScene;
    }
}
