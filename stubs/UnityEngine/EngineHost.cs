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

        /// <summary>Destroys every object and resets the engine's clocks, input and caches (tests).</summary>
        public static void Reset() { }
        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods once, then builds the first scene.</summary>
        public static void Start(string firstScene) { Out.WriteLine("scene: " + firstScene); }
        /// <summary>Runs frames of the player loop.</summary>
        public static void RunFrames(int frames) { }
        /// <summary>Presses the pointer at a screen point on the game world and releases it the next frame.</summary>
        public static void Tap(float x, float y) { }
        /// <summary>A swipe from the screen centre ("up", "down", "left", "right") over a few frames.</summary>
        public static void Flick(string direction) { }
        /// <summary>Holds a key ("escape", ...) down for one frame.</summary>
        public static void Key(string name) { }
        /// <summary>The active scene's name.</summary>
        public static string ActiveScene => null;
    }
}
