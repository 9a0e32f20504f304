/*
 * Drives the alpha of the material on this object's first child mesh, and lets a child
 * VehicleController drop the player once the mesh is faded enough. Start copies the renderer's
 * material and switches it to alpha blending. Each Update recomputes alpha for the current
 * FadeMeshType, then checks CanPass. Alpha comes either from the ping-pong value or from the
 * player's distance mapped between MinDistance and MaxDistance.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class FadeMesh : MonoBehaviour
    {
        public FadeMeshType FadeMeshType { get; set; }

        public float ThresholdAlpha { get; set; }
        public float MinDistance { get; set; }
        public float MaxDistance { get; set; }
        
        private PingPong pp;
        
        void Awake()
        {
            // Looked up in Awake because the distance modes read the player's position every
            // frame.
            this.player = Util.GetPlayerController();
            this.pp = new PingPong(1.0f);
            this.pp.SetInterval(0, 0);
            this.ThresholdAlpha = 0.5f;
        }

        /**
         * 固定値で動作させたい場合に呼び出す
         */
        public void SetInterval(float startWait, float endWait)
        {
            this.pp.SetInterval(startWait, endWait);
        }

        public float TotalTime
        {
            get
            {
                return this.pp.Length;
            }
            set
            {
                this.pp.Length = value;
            }
        }

        private UnityEngine.Material material;
        private VehicleController vc;
        private PlayerController player;

        public Color Color
        {
            get
            {
                return this.material.color;
            }
        }

        /// <summary>
        /// True when alpha is at or below ThresholdAlpha. With the default 0.5, alpha 0.5 passes
        /// and 0.51 does not.
        /// </summary>
        public bool CanPass()
        {
            if(this.ThresholdAlpha < this.Color.a)
            {
                return false;
            }
            return true;
        }

        void Start()
        {
            var meshRenderer = GetComponentInChildren<MeshRenderer>();
            if(meshRenderer != null)
            {
                // Reading .material gives this renderer its own material instance, so fading it
                // leaves other objects that use the same asset unchanged.
                this.material = meshRenderer.material;
                SetAsFade(this.material);
            }
            this.vc = GetComponentInChildren<VehicleController>();
        }
        
        void Update()
        {
            UpdateAlpha();
            // Checked every frame, so DetachPlayer keeps being called for as long as the mesh
            // stays faded.
            if(vc != null && this.CanPass())
            {
                this.vc.DetachPlayer();
            }
        }

        private void UpdateAlpha()
        {
            if (this.material == null) {
                return;
            }
            switch (this.FadeMeshType) {
            case FadeMeshType.PingPong:
                this.material.color = new Color(this.material.color.r, this.material.color.g, this.material.color.b, this.pp.Update());
                break;
            case FadeMeshType.AppearToBeClose:
                {
                    var distance = Vector3.Distance(this.player.transform.position, this.transform.position);
                    // Normalizes distance to 0..1 across the MinDistance..MaxDistance band. With
                    // Min 2, Max 6 and distance 4 this gives 0.5, so alpha is 0.5. Equal bounds
                    // avoid a division by zero and count as the near end.
                    var dd = MaxDistance - MinDistance;
                    if (dd == 0) {
                        distance = 0;
                    } else {
                        distance = (distance - MinDistance) / dd;
                        distance = Util.Clip(distance, 0, 1);
                    }
                    // The closer the player, the higher the alpha, so the mesh appears as the
                    // player approaches.
                    var alpha = 1f - distance;
                    this.material.color = new Color(this.material.color.r, this.material.color.g, this.material.color.b, alpha);
                }
                break;
            case FadeMeshType.HideToBeClose:
                {
                    var distance = Vector3.Distance(this.player.transform.position, this.transform.position);
                    var dd = MaxDistance - MinDistance;
                    if (dd == 0) {
                        distance = 0;
                    } else {
                        distance = (distance - MinDistance) / dd;
                        distance = Util.Clip(distance, 0, 1);
                    }
                    // The reverse of the mode above: alpha equals the normalized distance, so the
                    // mesh fades out as the player nears. Equal bounds give alpha 0.
                    var alpha = distance;
                    this.material.color = new Color(this.material.color.r, this.material.color.g, this.material.color.b, alpha);
                }
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Switches a Standard-shader material to its Fade mode: alpha blend factors, the
        /// alpha-blend keyword and render queue 3000, so the alpha in the color takes effect.
        /// </summary>
        public static void SetAsFade(UnityEngine.Material material) {
            material.SetFloat("_Mode", 2.0f);
            material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            material.SetInt("_ZWrite", 1);
            material.DisableKeyword("_ALPHATEST_ON");
            material.EnableKeyword("_ALPHABLEND_ON");
            material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            material.renderQueue = 3000;
        }
	}
}
