// Stand-in only: the host's `click`, `type` and `dump` commands on the UI stand-in.
using System.IO;

namespace UnityEngine.UI
{
    public static class UIHost
    {
        /// <summary>Presses the active, interactable Button or Toggle (or an OnGUI button) whose object name,
        /// label text or sprite path ends with the text, as a finger would. False when there is none.</summary>
        public static bool Click(string text) { return false; }
        /// <summary>Fills the active InputField whose object name ends with the name. False when there is none.</summary>
        public static bool Type(string name, string text) { return false; }
        /// <summary>Prints the active scene and its active UI: texts, buttons with their labels, toggles, sliders.</summary>
        public static void Dump(TextWriter writer) { }
    }
}
