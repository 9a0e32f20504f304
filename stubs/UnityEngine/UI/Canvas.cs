// Stand-in for UnityEngine.Canvas: the root of a UI tree and how it is shown (render mode, camera,
// sorting order). Nothing is drawn; a root canvas shown on the screen spans it (UI world position =
// screen pixels), and the host's click uses the sorting to tell which canvas lies on top.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] private Camera m_Camera;
        [SerializeField] private int m_SortingOrder;

        public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; Drive(); } }
        public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; Drive(); } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }

        /// <summary>
        /// What the engine does to a root canvas in screen space: its rect spans the screen (or the
        /// camera's target texture), from 0,0 at the lower left, unscaled. Called when its mode or
        /// camera is set and before the host's click/dump look at the UI.
        /// </summary>
        internal void Drive()
        {
            if (m_RenderMode == RenderMode.WorldSpace || gameObject == null) return;
            if (!(transform is RectTransform rt) || !(transform.parent is null)) return;
            float w = Screen.width, h = Screen.height;
            if (m_RenderMode == RenderMode.ScreenSpaceCamera && m_Camera != null && m_Camera.targetTexture != null)
            {
                w = m_Camera.targetTexture.width;
                h = m_Camera.targetTexture.height;
            }
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(w, h);
            rt.anchoredPosition = new Vector2(w / 2, h / 2);
            rt.localScale = Vector3.one;
            rt.localRotation = Quaternion.identity;
        }

        /// <summary>Whether this root canvas is shown on the screen (not in the world, not into a render texture).</summary>
        internal bool OnScreen => m_RenderMode == RenderMode.ScreenSpaceOverlay
            || (m_RenderMode == RenderMode.ScreenSpaceCamera && (m_Camera == null || m_Camera.targetTexture == null));
    }
}
