/// <summary>
/// Names the path string of each prefab as a constant, so code can refer to a prefab by symbol
/// instead of retyping its path, and repeats every path in the all array for code that needs the
/// whole set. Constants are sorted by name, not by folder. The folder (ui, effect, mapobject,
/// light, MiniGame or none) appears only in the value. No path carries a file extension.
/// </summary>
public static class PrefabId
{
    /// <summary>
    /// Because the list is sorted by constant name, folders are mixed freely. A new entry is placed
    /// by its name, and its folder has to be read from the string, since nothing in the name shows
    /// whether it sits at the prefabs root or in a subfolder.
    /// </summary>
    public const string AdfurikunMovieInterstitialUtility = "prefabs/AdfurikunMovieInterstitialUtility";
    public const string AdfurikunMovieRewardUtility = "prefabs/AdfurikunMovieRewardUtility";
    public const string AlbumPhotoTaker = "prefabs/AlbumPhotoTaker";
    public const string AutoScrollGuide = "prefabs/AutoScrollGuide";
    /// <summary>
    /// Axes sits directly under prefabs with no subfolder. Root entries such as this one,
    /// CaptureCamera and Player share no naming prefix that would mark them as root.
    /// </summary>
    public const string Axes = "prefabs/Axes";
    public const string BallTrap = "prefabs/mapobject/BallTrap";
    public const string BlackPanel = "prefabs/ui/BlackPanel";
    /// <summary>
    /// Boss entries exist for three names only, Kikilala, Kitty and Mymelo, all under effect.
    /// </summary>
    public const string BossKikilala = "prefabs/effect/BossKikilala";
    public const string BossKitty = "prefabs/effect/BossKitty";
    public const string BossMymelo = "prefabs/effect/BossMymelo";
    public const string BoundMover = "prefabs/mapobject/BoundMover";
    /// <summary>
    /// CandleSmoke and CandleSmokeDot are two separate paths. Variants throughout this list are
    /// spelled out in full rather than built from a shared stem.
    /// </summary>
    public const string CandleSmoke = "prefabs/effect/CandleSmoke";
    public const string CandleSmokeDot = "prefabs/effect/CandleSmokeDot";
    public const string CaptureCamera = "prefabs/CaptureCamera";
    public const string CarGenerator = "prefabs/mapobject/CarGenerator";
    public const string CinnamonAlarm = "prefabs/mapobject/CinnamonAlarm";
    public const string DamageOnce = "prefabs/mapobject/DamageOnce";
    /// <summary>
    /// The Default UI entries all live under prefabs/ui except DefaultObject below, which sits at
    /// the root, so the Default prefix does not imply the ui folder.
    /// </summary>
    public const string DefaultAccordion = "prefabs/ui/DefaultAccordion";
    public const string DefaultButton = "prefabs/ui/DefaultButton";
    /// <summary>
    /// DefaultEmptyUi and the later EmptyUi are two distinct ui paths.
    /// </summary>
    public const string DefaultEmptyUi = "prefabs/ui/DefaultEmptyUi";
    public const string DefaultGauge = "prefabs/ui/DefaultGauge";
    public const string DefaultGridLayoutGroup = "prefabs/ui/DefaultGridLayoutGroup";
    public const string DefaultHorizontalLayoutGroup = "prefabs/ui/DefaultHorizontalLayoutGroup";
    public const string DefaultIAPButton = "prefabs/ui/DefaultIAPButton";
    public const string DefaultImage = "prefabs/ui/DefaultImage";
    public const string DefaultInputField = "prefabs/ui/DefaultInputField";
    public const string DefaultObject = "prefabs/DefaultObject";
    public const string DefaultRawImage = "prefabs/ui/DefaultRawImage";
    public const string DefaultScrollView = "prefabs/ui/DefaultScrollView";
    public const string DefaultSlider = "prefabs/ui/DefaultSlider";
    public const string DefaultText = "prefabs/ui/DefaultText";
    public const string DefaultVerticalLayoutGroup = "prefabs/ui/DefaultVerticalLayoutGroup";
    public const string DefaultWindow = "prefabs/ui/DefaultWindow";
    /// <summary>
    /// DirectionalLight, GameDirectionalLight and GameSpotlight are the only entries under light.
    /// GameMainCamera and GameMainCanvas share the Game prefix but sit at the root.
    /// </summary>
    public const string DirectionalLight = "prefabs/light/DirectionalLight";
    public const string EmptyUi = "prefabs/ui/EmptyUi";
    public const string FadeMesh = "prefabs/mapobject/FadeMesh";
    public const string FallMover = "prefabs/mapobject/FallMover";
    public const string Fire = "prefabs/effect/Fire";
    /// <summary>
    /// The four Fireworks paths differ only by a colour suffix: Blue, Green, Pink and Yellow.
    /// </summary>
    public const string FireworksBlue = "prefabs/effect/FireworksBlue";
    public const string FireworksGreen = "prefabs/effect/FireworksGreen";
    public const string FireworksPink = "prefabs/effect/FireworksPink";
    public const string FireworksYellow = "prefabs/effect/FireworksYellow";
    public const string GameDirectionalLight = "prefabs/light/GameDirectionalLight";
    public const string GameMainCamera = "prefabs/GameMainCamera";
    public const string GameMainCanvas = "prefabs/GameMainCanvas";
    public const string GameSpotlight = "prefabs/light/GameSpotlight";
    public const string GimmickSlow = "prefabs/effect/GimmickSlow";
    public const string Heal = "prefabs/effect/Heal";
    public const string Hit = "prefabs/effect/Hit";
    public const string Invincible = "prefabs/effect/Invincible";
    public const string Item = "prefabs/effect/Item";
    public const string ItemRare = "prefabs/effect/ItemRare";
    public const string KirimiAlarm = "prefabs/mapobject/KirimiAlarm";
    public const string KirimiTrap = "prefabs/mapobject/KirimiTrap";
    public const string KittyAlarm = "prefabs/mapobject/KittyAlarm";
    public const string KuromiAlarm = "prefabs/mapobject/KuromiAlarm";
    public const string KuromiTrap = "prefabs/mapobject/KuromiTrap";
    public const string LightCinnamon = "prefabs/effect/LightCinnamon";
    public const string LightKikilala = "prefabs/effect/LightKikilala";
    /// <summary>
    /// LightKitty has two numbered variants starting at 1, while the other Light entries carry no
    /// number. The MyMeloTrap pair below numbers from 0 instead.
    /// </summary>
    public const string LightKitty1 = "prefabs/effect/LightKitty1";
    public const string LightKitty2 = "prefabs/effect/LightKitty2";
    public const string LightKuromi = "prefabs/effect/LightKuromi";
    public const string LightMymelo = "prefabs/effect/LightMymelo";
    public const string MainCanvas = "prefabs/MainCanvas";
    public const string MapBlock = "prefabs/MapBlock";
    /// <summary>
    /// MiniGameBlock is the only entry in the MiniGame folder, whose name is capitalized, unlike
    /// the lowercase ui, effect, mapobject and light folders.
    /// </summary>
    public const string MiniGameBlock = "prefabs/MiniGame/MiniGameBlock";
    public const string Mover = "prefabs/mapobject/Mover";
    public const string MyMeloAlarm = "prefabs/mapobject/MyMeloAlarm";
    public const string MyMeloTrap0 = "prefabs/mapobject/MyMeloTrap0";
    public const string MyMeloTrap1 = "prefabs/mapobject/MyMeloTrap1";
    public const string NewWorld = "prefabs/effect/NewWorld";
    public const string ObjectGenerator = "prefabs/mapobject/ObjectGenerator";
    public const string OffscreenCamera = "prefabs/OffscreenCamera";
    public const string OffscreenCanvas = "prefabs/OffscreenCanvas";
    public const string PaperParticle = "prefabs/effect/PaperParticle";
    public const string PauseResumer = "prefabs/PauseResumer";
    public const string PingPongMover = "prefabs/mapobject/PingPongMover";
    public const string Player = "prefabs/Player";
    public const string PurinAlarm = "prefabs/mapobject/PurinAlarm";
    public const string RedSignalLight = "prefabs/effect/RedSignalLight";
    public const string ScreenEdgeGenerator = "prefabs/mapobject/ScreenEdgeGenerator";
    public const string SinkingVehicle = "prefabs/mapobject/SinkingVehicle";
    public const string SmokeCar = "prefabs/effect/SmokeCar";
    public const string Sticker = "prefabs/Sticker";
    public const string Swipe = "prefabs/effect/Swipe";
    public const string Tap = "prefabs/effect/Tap";
    public const string TimerLight = "prefabs/effect/TimerLight";
    public const string TimerSound = "prefabs/effect/TimerSound";
    /// <summary>
    /// TouchEffect lives under ui, not effect, although Tap and Swipe above are effect entries.
    /// </summary>
    public const string TouchEffect = "prefabs/ui/TouchEffect";
    public const string TrainGenerator = "prefabs/mapobject/TrainGenerator";
    public const string TwinsAlarm = "prefabs/mapobject/TwinsAlarm";
    public const string TwinsTrapShadow = "prefabs/mapobject/TwinsTrapShadow";
    public const string UiParticleCamera = "prefabs/UiParticleCamera";
    /// <summary>
    /// The seventeen Walk paths, WalkBatsumaru to WalkTabo, all sit under effect. Their character
    /// spellings differ from those in TerrainId, which has Badtzmaru and Tuxedosam where these read
    /// Batsumaru and Sam. A name taken from one table therefore cannot be used to build a key in
    /// the other.
    /// </summary>
    public const string WalkBatsumaru = "prefabs/effect/WalkBatsumaru";
    public const string WalkCinnamon = "prefabs/effect/WalkCinnamon";
    public const string WalkDaniel = "prefabs/effect/WalkDaniel";
    public const string WalkHangyodon = "prefabs/effect/WalkHangyodon";
    public const string WalkKeroppi = "prefabs/effect/WalkKeroppi";
    public const string WalkKiki = "prefabs/effect/WalkKiki";
    public const string WalkKirimi = "prefabs/effect/WalkKirimi";
    public const string WalkKitty = "prefabs/effect/WalkKitty";
    public const string WalkKuririn = "prefabs/effect/WalkKuririn";
    public const string WalkKuromi = "prefabs/effect/WalkKuromi";
    public const string WalkLala = "prefabs/effect/WalkLala";
    public const string WalkMonkichi = "prefabs/effect/WalkMonkichi";
    public const string WalkMymelo = "prefabs/effect/WalkMymelo";
    public const string WalkPochacco = "prefabs/effect/WalkPochacco";
    public const string WalkPurin = "prefabs/effect/WalkPurin";
    public const string WalkSam = "prefabs/effect/WalkSam";
    public const string WalkTabo = "prefabs/effect/WalkTabo";
    /// <summary>
    /// WaterSplash has hit forms for Kirimi, Kitty, Mymelo and Purin, and miss forms for Kirimi,
    /// Mymelo and Purin plus the generic WaterSplashMiss. Kitty has no miss form of its own.
    /// </summary>
    public const string WaterSplashKirimi = "prefabs/effect/WaterSplashKirimi";
    public const string WaterSplashKitty = "prefabs/effect/WaterSplashKitty";
    public const string WaterSplashMiss = "prefabs/effect/WaterSplashMiss";
    public const string WaterSplashMissKirimi = "prefabs/effect/WaterSplashMissKirimi";
    public const string WaterSplashMissMymelo = "prefabs/effect/WaterSplashMissMymelo";
    public const string WaterSplashMissPurin = "prefabs/effect/WaterSplashMissPurin";
    public const string WaterSplashMymelo = "prefabs/effect/WaterSplashMymelo";
    public const string WaterSplashPurin = "prefabs/effect/WaterSplashPurin";

    /// <summary>
    /// Repeats all 118 paths as literal strings, in the same order as the constants above, rather
    /// than referring to them. Adding, removing or changing a constant needs the same edit here, or
    /// the two lists fall out of step. The array is built once, when the class is first used.
    /// </summary>
    public static readonly string[] all = new string[]{"prefabs/AdfurikunMovieInterstitialUtility","prefabs/AdfurikunMovieRewardUtility","prefabs/AlbumPhotoTaker","prefabs/AutoScrollGuide","prefabs/Axes","prefabs/mapobject/BallTrap","prefabs/ui/BlackPanel","prefabs/effect/BossKikilala","prefabs/effect/BossKitty","prefabs/effect/BossMymelo","prefabs/mapobject/BoundMover","prefabs/effect/CandleSmoke","prefabs/effect/CandleSmokeDot","prefabs/CaptureCamera","prefabs/mapobject/CarGenerator","prefabs/mapobject/CinnamonAlarm","prefabs/mapobject/DamageOnce","prefabs/ui/DefaultAccordion","prefabs/ui/DefaultButton","prefabs/ui/DefaultEmptyUi","prefabs/ui/DefaultGauge","prefabs/ui/DefaultGridLayoutGroup","prefabs/ui/DefaultHorizontalLayoutGroup","prefabs/ui/DefaultIAPButton","prefabs/ui/DefaultImage","prefabs/ui/DefaultInputField","prefabs/DefaultObject","prefabs/ui/DefaultRawImage","prefabs/ui/DefaultScrollView","prefabs/ui/DefaultSlider","prefabs/ui/DefaultText","prefabs/ui/DefaultVerticalLayoutGroup","prefabs/ui/DefaultWindow","prefabs/light/DirectionalLight","prefabs/ui/EmptyUi","prefabs/mapobject/FadeMesh","prefabs/mapobject/FallMover","prefabs/effect/Fire","prefabs/effect/FireworksBlue","prefabs/effect/FireworksGreen","prefabs/effect/FireworksPink","prefabs/effect/FireworksYellow","prefabs/light/GameDirectionalLight","prefabs/GameMainCamera","prefabs/GameMainCanvas","prefabs/light/GameSpotlight","prefabs/effect/GimmickSlow","prefabs/effect/Heal","prefabs/effect/Hit","prefabs/effect/Invincible","prefabs/effect/Item","prefabs/effect/ItemRare","prefabs/mapobject/KirimiAlarm","prefabs/mapobject/KirimiTrap","prefabs/mapobject/KittyAlarm","prefabs/mapobject/KuromiAlarm","prefabs/mapobject/KuromiTrap","prefabs/effect/LightCinnamon","prefabs/effect/LightKikilala","prefabs/effect/LightKitty1","prefabs/effect/LightKitty2","prefabs/effect/LightKuromi","prefabs/effect/LightMymelo","prefabs/MainCanvas","prefabs/MapBlock","prefabs/MiniGame/MiniGameBlock","prefabs/mapobject/Mover","prefabs/mapobject/MyMeloAlarm","prefabs/mapobject/MyMeloTrap0","prefabs/mapobject/MyMeloTrap1","prefabs/effect/NewWorld","prefabs/mapobject/ObjectGenerator","prefabs/OffscreenCamera","prefabs/OffscreenCanvas","prefabs/effect/PaperParticle","prefabs/PauseResumer","prefabs/mapobject/PingPongMover","prefabs/Player","prefabs/mapobject/PurinAlarm","prefabs/effect/RedSignalLight","prefabs/mapobject/ScreenEdgeGenerator","prefabs/mapobject/SinkingVehicle","prefabs/effect/SmokeCar","prefabs/Sticker","prefabs/effect/Swipe","prefabs/effect/Tap","prefabs/effect/TimerLight","prefabs/effect/TimerSound","prefabs/ui/TouchEffect","prefabs/mapobject/TrainGenerator","prefabs/mapobject/TwinsAlarm","prefabs/mapobject/TwinsTrapShadow","prefabs/UiParticleCamera","prefabs/effect/WalkBatsumaru","prefabs/effect/WalkCinnamon","prefabs/effect/WalkDaniel","prefabs/effect/WalkHangyodon","prefabs/effect/WalkKeroppi","prefabs/effect/WalkKiki","prefabs/effect/WalkKirimi","prefabs/effect/WalkKitty","prefabs/effect/WalkKuririn","prefabs/effect/WalkKuromi","prefabs/effect/WalkLala","prefabs/effect/WalkMonkichi","prefabs/effect/WalkMymelo","prefabs/effect/WalkPochacco","prefabs/effect/WalkPurin","prefabs/effect/WalkSam","prefabs/effect/WalkTabo","prefabs/effect/WaterSplashKirimi","prefabs/effect/WaterSplashKitty","prefabs/effect/WaterSplashMiss","prefabs/effect/WaterSplashMissKirimi","prefabs/effect/WaterSplashMissMymelo","prefabs/effect/WaterSplashMissPurin","prefabs/effect/WaterSplashMymelo","prefabs/effect/WaterSplashPurin"};
}
