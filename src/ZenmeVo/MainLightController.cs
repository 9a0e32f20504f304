/*
 * Dims the scene while a frame countdown is positive and restores it afterwards, blending the
 * attached Light's intensity and the ambient color between a dark level and the values captured in
 * Start. SetDark loads the countdown, Update counts it down and moves a blend factor t a small
 * step per frame toward dark or lit, and LightUpImmediately skips the fade.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class MainLightController : UnityEngine.MonoBehaviour
    {
        private Light light = null;
        public Light Light { get { return light; } }
        private Color initialAmbient;
        private Color darkAmbient = new Color(0.15f, 0.15f, 0.15f);
        private float initialIntencity;
        private float darkIntencity = 0.0f;
        private int darkCount = 0;

        /// <summary>
        /// Blend factor: 1 gives the captured initial values, 0 the dark ones.
        /// </summary>
        private float t = 1.0f;

        // Use this for initialization
        void Start()
        {
            light = GetComponent<Light>();

            initialAmbient = RenderSettings.ambientLight;
            initialIntencity = light.intensity;
        }

        // Update is called once per frame
        void Update()
        {
            darkCount = Util.Dec(darkCount, 0, 1000);

            if (IsDark()) t = Util.Inc(t, 0.0f, 1.0f, -0.01f);
            else t = Util.Inc(t, 0.0f, 1.0f, 0.01f);

            RenderSettings.ambientLight = LeanTweenUtil.easeInCubic(darkAmbient, initialAmbient, t);

            light.intensity = LeanTween.easeInCubic(darkIntencity, initialIntencity, t);
        }

        //即時に元の明るさに戻す
        public void LightUpImmediately()
        {
            RenderSettings.ambientLight = initialAmbient;
            light.intensity = initialIntencity;

            t = 1.0f;
            SetDark(0);
        }

        public void SetDark() { SetDark(3); }
        public void SetDark(int count) { darkCount = count; }
        public bool IsDark() { return 0 < darkCount; }
    }
}
