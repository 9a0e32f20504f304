/*
 * At start, fetches the scriptable object for map 0 and the data grid for map 0, 0 from
 * ResourceManager without keeping either; Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
	public class TestLoadMapDataCsv : MonoBehaviour
	{
		void Start()
		{
			MapScriptableObject mso = ResourceManager.GetMapScriptableObject(0);
			int[,] md = ResourceManager.GetMapData(0, 0);
		}

		void Update()
		{

		}
	}
}
