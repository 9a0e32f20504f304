#pragma warning disable 219
#pragma warning disable 168

using System;

namespace ZeroFormatter
{
    /// <summary>
    /// Static, so it needs no instance; its only state is the registered flag, which every caller
    /// of Register shares for as long as the static field lives.
    /// </summary>
    public static class ZeroFormatterInitializer
    {
        /// <summary>
        /// Guard flag: false until the first Register call gets past the check, then true. Nothing
        /// in this class sets it back to false, so the registrations are not repeated while this
        /// static state lives. The explicit false is the same as the default value of a bool field.
        /// </summary>
        static bool registered = false;

        /// <summary>
        /// Unity calls this method itself once the runtime has started, before Awake runs on the
        /// first scene's objects, so these registrations are in place before any scene script can
        /// serialize or deserialize. The method stays public, so other code can also call it
        /// directly; the flag keeps the automatic call and any direct call from doing the work
        /// twice.
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Register()
        {
            // A call made after the flag is set does no registration work. Worked count of what
            // the first call does: 34 value types × 4 calls = 136 lines, plus the SaveData
            // formatter, two list registrations and one dictionary registration, gives 140
            // registrations.
            if(registered) return;

            // The flag is set before the registrations, not after them. If one registration
            // throws, the exception goes to the caller, and a later call still returns at the
            // check above instead of retrying; the registrations that ran before the throw stay in
            // place and the ones after it are not made.
            registered = true;

            // Formatter<DefaultResolver, T>.Register stores the given instance as the formatter
            // for T under DefaultResolver, and the instance's own resolver argument is
            // DefaultResolver as well. Three different outer types each nest a type named
            // ADF_MovieStatus, so each formatter class name puts the outer type first and joins it
            // to the inner name with an underscore to keep the three apart.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, AdfurikunMovieInterstitialUtility.ADF_MovieStatus>.Register(new ZeroFormatter.DynamicObjectSegments.AdfurikunMovieInterstitialUtility_ADF_MovieStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            // The comparer registry takes only T and no resolver argument, unlike the formatter
            // registry on the line above. Each non-nullable type has its own comparer class in
            // DynamicObjectSegments.
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<AdfurikunMovieInterstitialUtility.ADF_MovieStatus>.Register(new ZeroFormatter.DynamicObjectSegments.AdfurikunMovieInterstitialUtility_ADF_MovieStatusEqualityComparer());
            // T? is a distinct type from T, so registering a formatter for T does not cover T?;
            // the nullable form gets its own formatter class, named with a Nullable prefix before
            // the joined outer and inner names.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, AdfurikunMovieInterstitialUtility.ADF_MovieStatus?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableAdfurikunMovieInterstitialUtility_ADF_MovieStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            // For T? the comparer is the library's generic NullableEqualityComparer<T>, not a
            // per-type class; in each group of four it is the only generic comparer, and the only
            // instance that does not come from DynamicObjectSegments.
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<AdfurikunMovieInterstitialUtility.ADF_MovieStatus?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<AdfurikunMovieInterstitialUtility.ADF_MovieStatus>());
            // Second ADF_MovieStatus, nested in AdfurikunMovieNativeAdViewUtility; its outer-type
            // prefix is the only thing separating its four class names from those of the group
            // above.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus>.Register(new ZeroFormatter.DynamicObjectSegments.AdfurikunMovieNativeAdViewUtility_ADF_MovieStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus>.Register(new ZeroFormatter.DynamicObjectSegments.AdfurikunMovieNativeAdViewUtility_ADF_MovieStatusEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableAdfurikunMovieNativeAdViewUtility_ADF_MovieStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus>());
            // Third ADF_MovieStatus, nested in AdfurikunMovieRewardUtility. A new type added here
            // takes all four lines of a group; leaving out the comparer or the T? pair leaves that
            // registry with no entry for the type.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, AdfurikunMovieRewardUtility.ADF_MovieStatus>.Register(new ZeroFormatter.DynamicObjectSegments.AdfurikunMovieRewardUtility_ADF_MovieStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<AdfurikunMovieRewardUtility.ADF_MovieStatus>.Register(new ZeroFormatter.DynamicObjectSegments.AdfurikunMovieRewardUtility_ADF_MovieStatusEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, AdfurikunMovieRewardUtility.ADF_MovieStatus?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableAdfurikunMovieRewardUtility_ADF_MovieStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<AdfurikunMovieRewardUtility.ADF_MovieStatus?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<AdfurikunMovieRewardUtility.ADF_MovieStatus>());
            // LeanAudioWaveStyle is nested in LeanAudioOptions, so its formatter, comparer and
            // nullable formatter all use the Outer_Inner form, with the Nullable prefix placed
            // before the outer type.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, LeanAudioOptions.LeanAudioWaveStyle>.Register(new ZeroFormatter.DynamicObjectSegments.LeanAudioOptions_LeanAudioWaveStyleFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<LeanAudioOptions.LeanAudioWaveStyle>.Register(new ZeroFormatter.DynamicObjectSegments.LeanAudioOptions_LeanAudioWaveStyleEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, LeanAudioOptions.LeanAudioWaveStyle?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableLeanAudioOptions_LeanAudioWaveStyleFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<LeanAudioOptions.LeanAudioWaveStyle?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<LeanAudioOptions.LeanAudioWaveStyle>());
            // TweenAction is written with no namespace and is not nested, so its classes sit
            // directly in ZeroFormatter.DynamicObjectSegments, named with the bare type name and
            // no underscore.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, TweenAction>.Register(new ZeroFormatter.DynamicObjectSegments.TweenActionFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<TweenAction>.Register(new ZeroFormatter.DynamicObjectSegments.TweenActionEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, TweenAction?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableTweenActionFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<TweenAction?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<TweenAction>());
            // LeanTweenType uses the same layout as TweenAction: bare name, classes directly in
            // DynamicObjectSegments.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, LeanTweenType>.Register(new ZeroFormatter.DynamicObjectSegments.LeanTweenTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<LeanTweenType>.Register(new ZeroFormatter.DynamicObjectSegments.LeanTweenTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, LeanTweenType?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableLeanTweenTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<LeanTweenType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<LeanTweenType>());
            // The nested name Element_Type already contains an underscore, so the joined class
            // name LTGUI_Element_Type has two of them, and the outer and inner types cannot be
            // read back from it by splitting at underscores.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, LTGUI.Element_Type>.Register(new ZeroFormatter.DynamicObjectSegments.LTGUI_Element_TypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<LTGUI.Element_Type>.Register(new ZeroFormatter.DynamicObjectSegments.LTGUI_Element_TypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, LTGUI.Element_Type?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableLTGUI_Element_TypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<LTGUI.Element_Type?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<LTGUI.Element_Type>());
            // UnityScene is used with ?, so it is a value type; it has no namespace and follows
            // the bare-name layout of TweenAction.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UnityScene>.Register(new ZeroFormatter.DynamicObjectSegments.UnitySceneFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UnityScene>.Register(new ZeroFormatter.DynamicObjectSegments.UnitySceneEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UnityScene?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUnitySceneFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UnityScene?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<UnityScene>());
            // UnityTestScene is registered the same way as UnityScene, with its own formatter and
            // comparer instances; nothing is shared between the two groups.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UnityTestScene>.Register(new ZeroFormatter.DynamicObjectSegments.UnityTestSceneFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UnityTestScene>.Register(new ZeroFormatter.DynamicObjectSegments.UnityTestSceneEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UnityTestScene?>.Register(new ZeroFormatter.DynamicObjectSegments.NullableUnityTestSceneFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UnityTestScene?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<UnityTestScene>());
            // A type inside a namespace has its classes under the same namespace path below
            // DynamicObjectSegments, here DynamicObjectSegments.GoogleMobileAds.Api, named with
            // the type's short name followed by Formatter or EqualityComparer.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, GoogleMobileAds.Api.NativeAdType>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.NativeAdTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<GoogleMobileAds.Api.NativeAdType>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.NativeAdTypeEqualityComparer());
            // For a type in a namespace, the Nullable prefix goes on the short type name
            // (GoogleMobileAds.Api.NullableNativeAdTypeFormatter) and not on the namespace path.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, GoogleMobileAds.Api.NativeAdType?>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.NullableNativeAdTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<GoogleMobileAds.Api.NativeAdType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<GoogleMobileAds.Api.NativeAdType>());
            // AdPosition follows the same namespace-path layout as NativeAdType, and is also
            // registered for both T and T?.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, GoogleMobileAds.Api.AdPosition>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.AdPositionFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<GoogleMobileAds.Api.AdPosition>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.AdPositionEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, GoogleMobileAds.Api.AdPosition?>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.NullableAdPositionFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<GoogleMobileAds.Api.AdPosition?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<GoogleMobileAds.Api.AdPosition>());
            // Gender is the last of the three GoogleMobileAds.Api types; each of the three has all
            // four registrations.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, GoogleMobileAds.Api.Gender>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.GenderFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<GoogleMobileAds.Api.Gender>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.GenderEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, GoogleMobileAds.Api.Gender?>.Register(new ZeroFormatter.DynamicObjectSegments.GoogleMobileAds.Api.NullableGenderFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<GoogleMobileAds.Api.Gender?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<GoogleMobileAds.Api.Gender>());
            // From here the game's own ZenmeVo enums are registered. Each of them may
            // appear in save data, so renumbering or removing an enum member changes how values
            // already on disk are read back.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.BuildType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.BuildTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            // The BuildType comparer comes from DynamicObjectSegments.ZenmeVo, the same
            // sub-namespace as its formatter on the line above; every ZenmeVo group below uses
            // that sub-namespace for its three per-type classes.
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.BuildType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.BuildTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.BuildType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableBuildTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.BuildType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.BuildType>());
            // BundleIdType keeps the same order as every group in this method: formatter for T,
            // comparer for T, formatter for T?, comparer for T?.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.BundleIdType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.BundleIdTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.BundleIdType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.BundleIdTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.BundleIdType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableBundleIdTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.BundleIdType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.BundleIdType>());
            // CameraMode sits directly in namespace ZenmeVo, not nested in a type, so its class
            // names carry no underscore.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.CameraMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.CameraModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.CameraMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.CameraModeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.CameraMode?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableCameraModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.CameraMode?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.CameraMode>());
            // GameMode follows the same layout as CameraMode: short name under
            // DynamicObjectSegments.ZenmeVo.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.GameMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.GameModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.GameMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.GameModeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.GameMode?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableGameModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.GameMode?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.GameMode>());
            // PFNodeState is used with ?, so it is a value type, and it is registered with the
            // same four calls.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.PFNodeState>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.PFNodeStateFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.PFNodeState>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.PFNodeStateEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.PFNodeState?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullablePFNodeStateFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.PFNodeState?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.PFNodeState>());
            // TimerType keeps the plain ZenmeVo layout; only nested types below get the
            // Outer_Inner form.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.TimerType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.TimerTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.TimerType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.TimerTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.TimerType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableTimerTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.TimerType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.TimerType>());
            // TransitionType is nested in Transition, so its classes are named
            // ZenmeVo.Transition_TransitionType…: the namespace stays a path and the outer and
            // inner types are joined with an underscore.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.Transition.TransitionType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.Transition_TransitionTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.Transition.TransitionType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.Transition_TransitionTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.Transition.TransitionType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableTransition_TransitionTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.Transition.TransitionType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.Transition.TransitionType>());
            // DialogType returns to the plain ZenmeVo layout with no outer-type prefix.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.DialogType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.DialogTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.DialogType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.DialogTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.DialogType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableDialogTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.DialogType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.DialogType>());
            // LayoutGroupType follows the same plain ZenmeVo layout as DialogType.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.LayoutGroupType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.LayoutGroupTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.LayoutGroupType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.LayoutGroupTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.LayoutGroupType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableLayoutGroupTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.LayoutGroupType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.LayoutGroupType>());
            // Arrow is registered for both T and T?, so a nullable Arrow value has its own
            // formatter and comparer.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.Arrow>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.ArrowFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.Arrow>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.ArrowEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.Arrow?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableArrowFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.Arrow?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.Arrow>());
            // MapCubeType keeps the plain layout: short name under DynamicObjectSegments.ZenmeVo.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.MapCubeType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.MapCubeTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.MapCubeType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.MapCubeTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.MapCubeType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableMapCubeTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.MapCubeType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.MapCubeType>());
            // GuideMovingMode uses the same plain ZenmeVo layout as the groups above.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.GuideMovingMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.GuideMovingModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.GuideMovingMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.GuideMovingModeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.GuideMovingMode?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableGuideMovingModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.GuideMovingMode?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.GuideMovingMode>());
            // FadeMeshType is the last top-level ZenmeVo type before the nested ones that follow.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.FadeMeshType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.FadeMeshTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.FadeMeshType>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.FadeMeshTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.FadeMeshType?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableFadeMeshTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.FadeMeshType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.FadeMeshType>());
            // STATE is nested in MiniGameBase, so its classes are named MiniGameBase_STATE… inside
            // DynamicObjectSegments.ZenmeVo, with the inner name kept as written.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.MiniGameBase.STATE>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.MiniGameBase_STATEFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.MiniGameBase.STATE>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.MiniGameBase_STATEEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.MiniGameBase.STATE?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableMiniGameBase_STATEFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.MiniGameBase.STATE?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.MiniGameBase.STATE>());
            // StickerEditOperation nests two types, OperationMode and DragMode, and each gets a
            // full group of four; the StickerEditOperation_ prefix keeps their class names apart
            // from any same-named type elsewhere in ZenmeVo.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.StickerEditOperation.OperationMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.StickerEditOperation_OperationModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.StickerEditOperation.OperationMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.StickerEditOperation_OperationModeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.StickerEditOperation.OperationMode?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableStickerEditOperation_OperationModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.StickerEditOperation.OperationMode?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.StickerEditOperation.OperationMode>());
            // DragMode is the second type nested in StickerEditOperation, named with the same
            // outer-type prefix as OperationMode.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.StickerEditOperation.DragMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.StickerEditOperation_DragModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.StickerEditOperation.DragMode>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.StickerEditOperation_DragModeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.StickerEditOperation.DragMode?>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.NullableStickerEditOperation_DragModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<ZenmeVo.StickerEditOperation.DragMode?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<ZenmeVo.StickerEditOperation.DragMode>());
            // UniRx types follow the namespace-path layout, with classes under
            // DynamicObjectSegments.UniRx.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.NotificationKind>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.NotificationKindFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.NotificationKind>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.NotificationKindEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.NotificationKind?>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.NullableNotificationKindFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.NotificationKind?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<UniRx.NotificationKind>());
            // CountChangedStatus sits directly in namespace UniRx, so its class names carry no
            // underscore.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.CountChangedStatus>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.CountChangedStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.CountChangedStatus>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.CountChangedStatusEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.CountChangedStatus?>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.NullableCountChangedStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.CountChangedStatus?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<UniRx.CountChangedStatus>());
            // TaskStatus is nested in LazyTask, so its class names use the LazyTask_TaskStatus
            // form inside DynamicObjectSegments.UniRx.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.LazyTask.TaskStatus>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.LazyTask_TaskStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.LazyTask.TaskStatus>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.LazyTask_TaskStatusEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.LazyTask.TaskStatus?>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.NullableLazyTask_TaskStatusFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.LazyTask.TaskStatus?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<UniRx.LazyTask.TaskStatus>());
            // CullingMode is nested in MainThreadDispatcher and is named
            // MainThreadDispatcher_CullingMode…, which keeps it apart from MainThreadDispatchType
            // two groups below.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.MainThreadDispatcher.CullingMode>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.MainThreadDispatcher_CullingModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.MainThreadDispatcher.CullingMode>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.MainThreadDispatcher_CullingModeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.MainThreadDispatcher.CullingMode?>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.NullableMainThreadDispatcher_CullingModeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.MainThreadDispatcher.CullingMode?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<UniRx.MainThreadDispatcher.CullingMode>());
            // FrameCountType is a top-level UniRx type registered with the usual four calls.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.FrameCountType>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.FrameCountTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.FrameCountType>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.FrameCountTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.FrameCountType?>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.NullableFrameCountTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.FrameCountType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<UniRx.FrameCountType>());
            // MainThreadDispatchType is the last of the 34 value types; after this group, no
            // further registrations come in groups of four.
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.MainThreadDispatchType>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.MainThreadDispatchTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.MainThreadDispatchType>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.MainThreadDispatchTypeEqualityComparer());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, UniRx.MainThreadDispatchType?>.Register(new ZeroFormatter.DynamicObjectSegments.UniRx.NullableMainThreadDispatchTypeFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            global::ZeroFormatter.Comparers.ZeroFormatterEqualityComparer<UniRx.MainThreadDispatchType?>.Register(new global::ZeroFormatter.Comparers.NullableEqualityComparer<UniRx.MainThreadDispatchType>());
            global::ZeroFormatter.Formatters.Formatter<global::ZeroFormatter.Formatters.DefaultResolver, ZenmeVo.SaveData>.Register(new ZeroFormatter.DynamicObjectSegments.ZenmeVo.SaveDataFormatter<global::ZeroFormatter.Formatters.DefaultResolver>());
            // RegisterList takes only type arguments and no instance: the resolver,
            // DefaultResolver, and the element type, here DateTime.
            ZeroFormatter.Formatters.Formatter.RegisterList<global::ZeroFormatter.Formatters.DefaultResolver, global::System.DateTime>();
            // The same list registration for Int32 elements; each element type needs its own call,
            // so a list of any other element type is not covered by these two lines.
            ZeroFormatter.Formatters.Formatter.RegisterList<global::ZeroFormatter.Formatters.DefaultResolver, global::System.Int32>();
            // RegisterDictionary takes the resolver, then the key type, then the value type, here
            // Int32 keys to Int32 values; a dictionary with any other key or value type is not
            // covered by this call.
            ZeroFormatter.Formatters.Formatter.RegisterDictionary<global::ZeroFormatter.Formatters.DefaultResolver, global::System.Int32, global::System.Int32>();
        }
    }
}
