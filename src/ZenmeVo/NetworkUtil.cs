using UnityEngine;
using UnityEngine.Networking;

namespace ZenmeVo
{
	public class NetworkUtil {

		public NetworkUtil() {
		}

		/// <summary>
		/// True whenever Unity reports any reachability other than NotReachable.
		/// </summary>
		public static bool IsNetworkConnected() {
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}
}
