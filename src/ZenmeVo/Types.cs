/*
 * Shared ids, enums and delegates for the game. AchievementId holds integer bases for achievement
 * groups. Arrow starts at 1, so Up is 1 and Empty is 6. The Unknown members of BuildType and
 * BundleIdType are pinned at 999.
 */
namespace ZenmeVo
{
	public struct AchievementId
	{
		public const int OneStage		= 0;
		public const int AllStages		= 200;
		public const int AllStickers	= 300;
		public const int Challenge		= 400;
		public const int WorldClear		= 500;
		public const int Hard			= 50;
	}

	public enum Arrow
	{
		Up = 1,
		Down,
		Left,
		Right,
		Unknown,
		Empty,
	}

	public enum BuildType
	{
		Release,
		Debug,
		IapTest,
		Title,
		WebCamTest,
		Test,
		/// <summary>
		/// Unknown is fixed at 999, outside the 0 to 5 run of the other members.
		/// </summary>
		Unknown = 999,
	}

	public enum BundleIdType
	{
		Public,
		Local,
		Unknown = 999,
	}

	public enum CameraMode
	{
		Swipe,
		Follow,
		Around,
		Gaze,
	}

	public enum DialogType
	{
		NoButton,
		Ok,
		YesNo,
		YesNo2,
	}

	public delegate float EasingFunction(float start, float end, float val);
	/// <summary>
	/// Same inputs as EasingFunction, plus an overshoot parameter that defaults to 1.
	/// </summary>
	public delegate float EasingFunction2(float start, float end, float val, float overshoot = 1f);

	public enum FadeMeshType
	{
		PingPong,
		AppearToBeClose,
		HideToBeClose,
	}

	public enum GameMode
	{
		Unknown,
		Story,
		Challenge,
		Qr,
	}

	public enum GetTimeOption
	{
		ServerOnly,
		ServerOrLocal,
		Local,
	}

	public enum GuideMovingMode
	{
		Stop,
		SyncPlayerZ,
		ForcedMove,
	}

	public delegate void IStateEventHandler();
	/// <summary>
	/// Unlike the parameterless handler above, this one receives an IState argument.
	/// </summary>
	public delegate void IStateInitEventHandler(IState s);

	public enum LayoutGroupType
	{
		Grid,
		Vertical,
		Horizontal,
	}

	public enum MapCubeType
	{
		/// <summary>
		/// Empty is 0, and the numbered cube kinds follow in order, ending with _016_5 at 96.
		/// </summary>
		Empty,
		_000_0_Tree,
		_000_1_FlowerBed,
		_000_2_Car,
		_000_3_Train,
		_000_4_River,
		_000_5_Apple,
		_001_0_Cutlery,
		_001_1_Key,
		_001_2_Pot,
		_001_3_CakeStand,
		_001_4_Tea,
		_001_5_Mushroom,
		_002_0_CandyStick,
		_002_1_Sweets,
		_002_2_Cookie,
		_002_3_Cake,
		_002_4_Chocolate,
		_002_5_Snack,
		_003_0_CloudTree,
		_003_1_Balloon,
		_003_2_Unicorn,
		_003_3_MilkyWay,
		_003_4_Rainbow,
		_003_5_Meteorite,
		_005_0_Furniture,
		_005_1_Interior,
		_005_2_Packaging,
		_005_3_Cup,
		_005_4_Wagon,
		_005_5_Roll,
		_006_0_Drink,
		_006_1_SideDish,
		_006_2_Vegetables,
		_006_3_Seasoning,
		_006_4_Sink,
		_006_5_Kitchenware,
		_007_0_BlackTree,
		_007_1_Pumpkin,
		_007_2_Ghost,
		_007_3_Ghosts,
		_007_4_Bat,
		_007_5_Darkness,
		_008_0,
		_008_1,
		_008_2,
		_008_3,
		_008_4,
		_008_5,
		_009_0,
		_009_1,
		_009_2,
		_009_3,
		_009_4,
		_009_5,
		_010_0,
		_010_1,
		_010_2,
		_010_3,
		_010_4,
		_010_5,
		_011_0,
		_011_1,
		_011_2,
		_011_3,
		_011_4,
		_011_5,
		_012_0,
		_012_1,
		_012_2,
		_012_3,
		_012_4,
		_012_5,
		_013_0,
		_013_1,
		_013_2,
		_013_3,
		_013_4,
		_013_5,
		_014_0,
		_014_1,
		_014_2,
		_014_3,
		_014_4,
		_014_5,
		_015_0,
		_015_1,
		_015_2,
		_015_3,
		_015_4,
		_015_5,
		_016_0,
		_016_1,
		_016_2,
		_016_3,
		_016_4,
		_016_5,
		/// <summary>
		/// The explicit value moves Start to 250, and Goal follows at 251, leaving a gap after the
		/// sequential kinds.
		/// </summary>
		Start = 250,
		Goal,
	}

	public enum PFNodeState
	{
		EMPTY,
		OPEN,
		CLOSE,
	}

	public enum ShareImageType
	{
		AlbumPhoto,
		QrStage,
	}

	public enum TimerType
	{
		RealTime,
		CountDown,
		UnscaledRealTime,
		SystemRealTime,
	}
}
