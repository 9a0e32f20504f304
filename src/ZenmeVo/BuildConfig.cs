/*
 * Returns per-platform app identifiers and advertising unit ids for a bundle type. Each
 * parameterless getter passes GetDefaultBundleIdType, which returns Public, to its overload. Each
 * overload returns its Local value only for BundleIdType.Local, and the other value for any other
 * type.
 */
namespace ZenmeVo {
	public class BuildConfig {
	
		/// <summary>
		/// Changing this return value switches every parameterless getter below to the other branch
		/// at once.
		/// </summary>
		public static BundleIdType GetDefaultBundleIdType() {
			return BundleIdType.Public;
		}

		/// <summary>
		/// No getter in this class reads this value.
		/// </summary>
		public static BuildType GetDefaultBuildType() {
			return BuildType.Release;
		}
	
		public static string GetApplicationIdentifierForAndroid() {
			return GetApplicationIdentifierForAndroid(GetDefaultBundleIdType());
		}

		public static string GetApplicationIdentifierForAndroid(BundleIdType bundleIdType) {
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "jp.co.hit_point.korokoro";
			default:
				return "jp.co.torlenor.melretor.cororincollection";
			}
		}

		public static string GetApplicationIdentifierForIos() {
			return GetApplicationIdentifierForIos(GetDefaultBundleIdType());
		}

		/// <summary>
		/// The iOS identifiers are separate strings from the Android ones, so both switches must be
		/// kept in step when a bundle type is added.
		/// </summary>
		public static string GetApplicationIdentifierForIos(BundleIdType bundleIdType) {
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "jp.co.hit-point.korokoro";
			default:
				return "com.torlenor.melretor.cororin";
			}
		}

		public static string GetMovieRewardIdForAndroid() {
			return GetMovieRewardIdForAndroid(GetDefaultBundleIdType());
		}

		/// <summary>
		/// Local gets its own reward unit string; every other type gets the shared one.
		/// </summary>
		public static string GetMovieRewardIdForAndroid(BundleIdType bundleIdType) {
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "MOVIE_REWARD_ID_ANDROID_LOCAL";
			default:
				return "MOVIE_REWARD_ID_ANDROID";
			}
		}

		public static string GetMovieInterstitialIdForAndroid() {
			return GetMovieInterstitialIdForAndroid(GetDefaultBundleIdType());
		}

		public static string GetMovieInterstitialIdForAndroid(BundleIdType bundleIdType) {
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "MOVIE_INTERSTITIAL_ID_ANDROID_LOCAL";
			default:
				return "MOVIE_INTERSTITIAL_ID_ANDROID";
			}
		}

		public static string GetMovieRewardIdForIos() {
			return GetMovieRewardIdForIos(GetDefaultBundleIdType());
		}

		public static string GetMovieRewardIdForIos(BundleIdType bundleIdType) {
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "MOVIE_REWARD_ID_IOS_LOCAL";
			default:
				return "MOVIE_REWARD_ID_IOS";
			}
		}

		public static string GetMovieInterstitialIdForIos() {
			return GetMovieInterstitialIdForIos(GetDefaultBundleIdType());
		}

		public static string GetMovieInterstitialIdForIos(BundleIdType bundleIdType) {
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "MOVIE_INTERSTITIAL_ID_IOS_LOCAL";
			default:
				return "MOVIE_INTERSTITIAL_ID_IOS";
			}
		}

		/// <summary>
		/// Returns GetBannerIdForAdmobAndroid's value on every call; the initial string is
		/// overwritten before the return, so the platform is not checked.
		/// </summary>
		public static string GetBannerIdForAdmob() {
			string res = "unexpected_platform";
			res = GetBannerIdForAdmobAndroid();
			return res;
		}

		/// <summary>
		/// Follows the same pattern as the banner getter and always returns the Android
		/// interstitial id.
		/// </summary>
		public static string GetInterstitialIdForAdmob() {
			string res = "unexpected_platform";
			res = GetInterstitialIdForAdmobAndroid();
			return res;
		}

		public static string GetBannerIdForAdmobAndroid() {
			return GetBannerIdForAdmobAndroid(GetDefaultBundleIdType());
		}

		public static string GetBannerIdForAdmobAndroid(BundleIdType bundleIdType) {
			// Both branches return the same string, so the bundle type does not change the banner
			// id here.
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "ADMOB_BANNER_ID_ANDROID";
			default:
				return "ADMOB_BANNER_ID_ANDROID";
			}
		}

		public static string GetInterstitialIdForAdmobAndroid() {
			return GetInterstitialIdForAdmobAndroid(GetDefaultBundleIdType());
		}

		public static string GetInterstitialIdForAdmobAndroid(BundleIdType bundleIdType) {
			// As with the banner id, Local and default give one value.
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "ADMOB_INTERSTITIAL_ID_ANDROID";
			default:
				return "ADMOB_INTERSTITIAL_ID_ANDROID";
			}
		}

		public static string GetBannerIdForAdmobIos() {
			return GetBannerIdForAdmobIos(GetDefaultBundleIdType());
		}

		public static string GetBannerIdForAdmobIos(BundleIdType bundleIdType) {
			// Either bundle type gives the same single value.
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "ADMOB_BANNER_ID_IOS";
			default:
				return "ADMOB_BANNER_ID_IOS";
			}
		}

		public static string GetInterstitialIdForAdmobIos() {
			return GetInterstitialIdForAdmobIos(GetDefaultBundleIdType());
		}

		public static string GetInterstitialIdForAdmobIos(BundleIdType bundleIdType) {
			// The same holds for iOS interstitials.
			switch(bundleIdType) {
			case BundleIdType.Local:
				return "ADMOB_INTERSTITIAL_ID_IOS";
			default:
				return "ADMOB_INTERSTITIAL_ID_IOS";
			}
		}

	}
}
