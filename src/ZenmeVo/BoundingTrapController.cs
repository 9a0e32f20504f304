/*
 * Destroys this object in three cases: it sits on a map cell whose object is tagged Obstacle, it
 * comes down to y 0.1 or lower on terrain with effect 1 or 2, or it enters an Enemy trigger.
 */
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class BoundingTrapController : MonoBehaviour
    {
        void Start()
        {
        }
        
        void Update()
        {
            // Map lookups wait until the map has finished initializing.
            if (!Map.Instance.IsInitialized())
                return;
            // bound from over to left or right
            var obj = Map.Instance.GetObject(this.transform.position);
            if (obj != null && obj.Tag == "Obstacle") {
                Destroy(this.gameObject);
            }
            // bound from sky to sea
            if (this.transform.position.y <= 0.1)
            {
                var terrain = Map.Instance.GetTerrain(this.transform.position);
                // With no terrain at this position, the object is kept.
                if (terrain != null) {
                    if (terrain.Effect == 1 || terrain.Effect == 2) {
                        Destroy(this.gameObject);
                    }
                }
            }
		}

		void OnTriggerEnter(Collider other)
		{
			if (other.tag == "Enemy") {
                Destroy(this.gameObject);
			}
		}
	}
}
