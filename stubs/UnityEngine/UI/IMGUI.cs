// Stand-in for the engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIStyleState,
// GUIContent) as the test screens' debug text uses it. Nothing is drawn: GUI.Label records its
// text for the host's `dump`, and GUIStyle.CalcSize measures with the same plain metric as Text.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public GUIContent(string text) { this.text = text; }
        public string text { get; set; }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public sealed class GUIStyle
    {
        public GUIStyle() { normal = new GUIStyleState(); }
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; }

        /// <summary>A box around the text: 0.6 × fontSize a character (the engine's default 13 when fontSize is 0), 1.2 × fontSize a line.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            float size = fontSize > 0 ? fontSize : 13;
            var lines = (content?.text ?? "").Replace("\r\n", "\n").Split('\n');
            int longest = 0;
            foreach (var l in lines) longest = Mathf.Max(longest, l.Length);
            return new Vector2(longest * size * 0.6f, lines.Length * size * 1.2f);
        }
    }

    public static class GUI
    {
        private static readonly List<string> labels = new List<string>();
        private static int labelFrame = -1;

        /// <summary>Records the label (nothing is drawn); the host's dump prints those of the last OnGUI pass.</summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (labelFrame != Time.frameCount) { labels.Clear(); labelFrame = Time.frameCount; }
            labels.Add(text ?? "");
        }

        /// <summary>The labels drawn in the latest frame that drew any.</summary>
        internal static IList<string> RecentLabels => labels;
        internal static int RecentLabelFrame => labelFrame;
    }

    /// <summary>Empty on purpose: a test screen imports it with `using static`, and no member is called.</summary>
    public static class GUILayout
    {
    }
}
