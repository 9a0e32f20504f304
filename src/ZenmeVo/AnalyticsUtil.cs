/*
 * Sends Unity Analytics custom events for sharing an image, finishing an in-app purchase,
 * finishing a stage edit and clearing a stage. Each public method builds a parameter dictionary
 * that always includes a "debug_mode" entry, then passes it to a CustomEvent wrapper. The wrappers
 * are marked [Conditional("UNITY_ANALYTICS")], so a call to them compiles only where that symbol
 * is defined. The #define at the top covers the calls made inside this file.
 */
#define UNITY_ANALYTICS
using UnityEngine.Analytics;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZenmeVo
{
	public class AnalyticsUtil
	{
		// Shareイベント
		public static void PostShareEvent( ShareImageType type )
		{
			// Only AlbumPhoto and QrStage have event names. Any other share type returns early and
			// sends nothing.
			string typeName = string.Empty;
			switch( type ) {
			case ShareImageType.AlbumPhoto:
				typeName = "Photo";
				break;
			case ShareImageType.QrStage:
				typeName = "Stage";
				break;
			default:
				return;
			}

			Dictionary<string, object> options = new Dictionary<string, object>() {
				{ "type",		typeName },
				{ "debug_mode",	IsDebugMode() },
			};

			CustomEvent( "Share", options );
		}

		// IAP完了
		public static void PostIapCompletedEvent( string name )
		{
			Dictionary<string, object> options = new Dictionary<string, object>() {
				{ "name",		name	},
				{ "debug_mode",	IsDebugMode() },
			};

			CustomEvent( "IAP Completed", options );
		}

		// ステージエディット完了
		public static void PostStageEditCompletedEvent()
		{
			Dictionary<string, object> options = new Dictionary<string, object>() {
				{ "debug_mode",	IsDebugMode()	},
			};

			CustomEvent( "Stage Edit Completed", options );
		}

		// ステージクリア
		public static void PostStageClearEvent( int worldId, int stageIndex ) {
			// Example: worldId 0 and stageIndex 5 give world 1 and stage 5 % 4 + 1 = 2. The name
			// is then "1-2-Hard" or "1-2-Normal", depending on GameStatus.IsHardModeStage(5). Any
			// non-negative index gives a stage from 1 to 4.
			int world = worldId + 1;
			int stage = stageIndex % 4 + 1;
			string diff = "Normal";
			if( GameStatus.IsHardModeStage( stageIndex ) ) {
				diff = "Hard";
			}
			string name = string.Format( "{0}-{1}-{2}", world, stage, diff );

			Dictionary<string, object> options = new Dictionary<string, object>() {
				{"all",			name	},
				{"world",		world	},
				{"stage",		stage	},
				{"difficulty",	diff	},
				{ "debug_mode",	IsDebugMode() },
			};

			CustomEvent( "Stage Clear", options );
		}

		/// <summary>
		/// Returns the int 0 on every call, so every event reports debug_mode as 0.
		/// </summary>
		private static int IsDebugMode()
		{
			return 0;
		}

		/// <summary>
		/// Under [Conditional], calls from code compiled without UNITY_ANALYTICS are removed
		/// entirely, including the evaluation of their arguments.
		/// </summary>
		[Conditional( "UNITY_ANALYTICS" )]
		public static void CustomEvent( string name )
		{
			Analytics.CustomEvent( name );
		}

		[Conditional( "UNITY_ANALYTICS" )]
		public static void CustomEvent( string name, IDictionary<string, object> data )
		{
			Analytics.CustomEvent( name, data );
		}
	}
}
