/// <summary>
/// Gives every named object kind a fixed integer id and collects all of them in the array all. The
/// values fall into bands: Empty and Default at -1 and 0, sixteen 50-wide prefix blocks between 1
/// and 799, SetObstacle at 999, a run at 1300–1305, Mesh blocks from 2000, a second set of prefix
/// blocks from 3000 in the same order as the first, and unprefixed ids from 4000 to 6001.
/// Declaration order is strictly ascending by value, so no two constants share a number. The only
/// shared state is all, filled once when the class is initialised.
/// </summary>
public static class ObjectId {
    /// <summary>
    /// The one negative value in the class, so a test such as id &lt; 0 is true for Empty and for
    /// no other constant here. It is distinct from the zero that int fields start with; see
    /// Default.
    /// </summary>
    public const int Empty = -1;
    /// <summary>
    /// Equal to default(int), so an int field that was never written, or each element of new
    /// int[3], already reads as Default rather than Empty; code that means no object must store -1
    /// explicitly. Default is also the only value in the first block below KittyObstacle0.
    /// </summary>
    public const int Default = 0;
    /// <summary>
    /// Because 0 is taken by Default, the Kitty block begins at 1 and KittyObstacleN is N + 1
    /// (KittyObstacle9 = 10). The other blocks put ObstacleN at base + N, e.g. MyMeloObstacle3 = 50
    /// + 3 = 53 and TaboObstacle5 = 650 + 5 = 655.
    /// </summary>
    public const int KittyObstacle0 = 1;
    public const int KittyObstacle1 = 2;
    public const int KittyObstacle2 = 3;
    public const int KittyObstacle3 = 4;
    public const int KittyObstacle4 = 5;
    public const int KittyObstacle5 = 6;
    public const int KittyObstacle6 = 7;
    public const int KittyObstacle7 = 8;
    public const int KittyObstacle8 = 9;
    public const int KittyObstacle9 = 10;
    /// <summary>
    /// No constant takes 11 to 16 or 18 to 19. A new Kitty id may use one of those numbers, but it
    /// must also go into all between the neighbours of its value so that the array stays ascending.
    /// </summary>
    public const int KittyStage3 = 17;
    /// <summary>
    /// Stage LR and FB ids form one run here: StageLRd is 20 + d and StageFBd is 23 + d for d = 0
    /// to 2, so KittyStageFB1 = 24 and KittyStageLR2 = 22.
    /// </summary>
    public const int KittyStageLR0 = 20;
    public const int KittyStageLR1 = 21;
    public const int KittyStageLR2 = 22;
    public const int KittyStageFB0 = 23;
    public const int KittyStageFB1 = 24;
    public const int KittyStageFB2 = 25;
    public const int KittyStageUD3 = 26;
    public const int KittyNearAppearStage3 = 27;
    /// <summary>
    /// The only FarAppear id in the class; every other block that has an appear id has
    /// NearAppearStage3 only, at 27, 95, 145, 196, 290 and 342.
    /// </summary>
    public const int KittyFarAppearStage3 = 28;
    /// <summary>
    /// Fall ids sit at different offsets in each block: base + 29 here, base + 49 in MyMelo (99),
    /// Purin (149) and Cinnamon (249), base + 20 in Twins (170), base + 43 in Kirimi (293) and base
    /// + 45 in Kuromi (345). An offset from one block cannot be reused in another.
    /// </summary>
    public const int KittyFall0 = 29;
    /// <summary>
    /// Car0Generator is base + 30 in all sixteen blocks (30, 80, 130 up to 780). For Car, Train and
    /// Stage generators, adding 2970 reaches the like-named id of the 3000 range: 30 + 2970 = 3000
    /// = KittyCar0, 34 + 2970 = 3004 = KittyStage0, 634 + 2970 = 3604 = KuririnTrain1.
    /// DanielCar2Generator is the only one of these where the sum names a different id.
    /// </summary>
    public const int KittyCar0Generator = 30;
    public const int KittyCar1Generator = 31;
    public const int KittyCar2Generator = 32;
    /// <summary>
    /// Train0Generator follows the last car generator, so its offset within a block depends on how
    /// many car generators come first: base + 33 with three (33, 83, 333), base + 34 in Cinnamon
    /// with four (234), and base + 37 in Badtzmaru with seven (437).
    /// </summary>
    public const int KittyTrain0Generator = 33;
    public const int KittyStage0Generator = 34;
    public const int KittyStage1Generator = 35;
    public const int KittyStage2Generator = 36;
    /// <summary>
    /// Ball generators do not follow the 2970 offset: 37 + 2970 = 3007, which is KittyStopCar0,
    /// while KittyBall0 is 3030.
    /// </summary>
    public const int KittyBall0Generator = 37;
    public const int KittyBall1Generator = 38;
    public const int KittyBall2Generator = 39;
    /// <summary>
    /// The Kitty StopCar generators miss the offset as well: 40 + 2970 = 3010 is KittyAlarm0, and
    /// KittyStopCar0 is 3007; 41 + 2970 = 3011 matches no constant.
    /// </summary>
    public const int KittyStopCar0Generator = 40;
    public const int KittyStopCar1Generator = 41;
    public const int KittyStopCar2Generator = 42;
    /// <summary>
    /// Highest id of the Kitty block; no constant takes 43, 44 or 46 to 49. KittyGoal at 4021 is a
    /// separate constant with no numeric tie to this one.
    /// </summary>
    public const int KittyGoal0 = 45;
    /// <summary>
    /// Every prefixed value from 1 to 799 stays inside its own 50-wide block, so integer division
    /// by 50 gives the block's position in declaration order: 53 / 50 = 1 here, and 345 / 50 = 6
    /// for KuromiFall0 in the seventh block. Default gives 0 and so does Empty, because C#
    /// truncates -1 / 50 to 0, so that division alone cannot tell either of them from a Kitty id.
    /// </summary>
    public const int MyMeloObstacle0 = 50;
    public const int MyMeloObstacle1 = 51;
    public const int MyMeloObstacle2 = 52;
    public const int MyMeloObstacle3 = 53;
    public const int MyMeloObstacle4 = 54;
    public const int MyMeloObstacle5 = 55;
    public const int MyMeloObstacle6 = 56;
    /// <summary>
    /// CarLR and CarFB ids run 60–65, with CarLRd = 60 + d and CarFBd = 63 + d; the Purin and Twins
    /// blocks repeat this shape at 110–115 and 160–165.
    /// </summary>
    public const int MyMeloCarLR0 = 60;
    public const int MyMeloCarLR1 = 61;
    public const int MyMeloCarLR2 = 62;
    public const int MyMeloCarFB0 = 63;
    public const int MyMeloCarFB1 = 64;
    public const int MyMeloCarFB2 = 65;
    /// <summary>
    /// Stage3 is base + 17 in the Kitty, MyMelo, Purin, Twins, Kirimi and Kuromi blocks (17, 67,
    /// 117, 167, 267, 317) and base + 20 from Daniel onward (370, 420 up to 770); Cinnamon has no
    /// Stage3.
    /// </summary>
    public const int MyMeloStage3 = 67;
    /// <summary>
    /// MyMeloTrap0 and MyMeloTrap1 take 70 and 71, directly before MyMeloGoal0 at 72; 73 is free.
    /// </summary>
    public const int MyMeloTrap0 = 70;
    public const int MyMeloTrap1 = 71;
    public const int MyMeloGoal0 = 72;
    /// <summary>
    /// The stage LR/FB run is base + 24 to base + 29 in MyMelo, Purin and Twins (74–79, 124–129,
    /// 174–179) but base + 20 to base + 25 in Kitty (20–25).
    /// </summary>
    public const int MyMeloStageLR0 = 74;
    public const int MyMeloStageLR1 = 75;
    public const int MyMeloStageLR2 = 76;
    public const int MyMeloStageFB0 = 77;
    public const int MyMeloStageFB1 = 78;
    public const int MyMeloStageFB2 = 79;
    /// <summary>
    /// Car0Generator + 1980 gives the Mesh Car00 id for the first seven blocks (80 + 1980 = 2060 =
    /// Mesh001Car00, 230 + 1980 = 2210 = Mesh005Car00, 330 + 1980 = 2310 = Mesh007Car00) but not
    /// after them: 380 + 1980 = 2360, whereas Mesh008Car00 is 2350.
    /// </summary>
    public const int MyMeloCar0Generator = 80;
    public const int MyMeloCar1Generator = 81;
    public const int MyMeloCar2Generator = 82;
    public const int MyMeloTrain0Generator = 83;
    public const int MyMeloStage0Generator = 84;
    public const int MyMeloStage1Generator = 85;
    public const int MyMeloStage2Generator = 86;
    /// <summary>
    /// The _1 ids are not next to their unsuffixed ids: MyMeloCarLR0 is 60 but MyMeloCarLR0_1 is
    /// 90, so a suffixed id cannot be computed by adding a small step to its unsuffixed value.
    /// </summary>
    public const int MyMeloCarLR0_1 = 90;
    public const int MyMeloCarLR1_1 = 91;
    public const int MyMeloStageLR0_1 = 92;
    public const int MyMeloStageLR1_1 = 93;
    /// <summary>
    /// MyMeloFadeStage3, MyMeloNearAppearStage3 and MyMeloStageUD3 occupy 94–96; Purin repeats the
    /// same three at 144–146 and Twins at 195–197.
    /// </summary>
    public const int MyMeloFadeStage3 = 94;
    public const int MyMeloNearAppearStage3 = 95;
    public const int MyMeloStageUD3 = 96;
    public const int MyMeloBall0Generator = 97;
    public const int MyMeloBall1Generator = 98;
    /// <summary>
    /// MyMeloFall0 takes 99, the last number of the block, so a new MyMelo id can only use the free
    /// numbers 57–59, 66, 68–69, 73 or 87–89 if it is to stay within 50–99, the range the division
    /// by 50 depends on.
    /// </summary>
    public const int MyMeloFall0 = 99;
    /// <summary>
    /// Purin block, base 100. PurinObstacleN is 100 + N only for N = 0 to 9, because
    /// PurinObstacle10 is placed at 116, after the CarFB run.
    /// </summary>
    public const int PurinObstacle0 = 100;
    public const int PurinObstacle1 = 101;
    public const int PurinObstacle2 = 102;
    public const int PurinObstacle3 = 103;
    public const int PurinObstacle4 = 104;
    public const int PurinObstacle5 = 105;
    public const int PurinObstacle6 = 106;
    public const int PurinObstacle7 = 107;
    public const int PurinObstacle8 = 108;
    public const int PurinObstacle9 = 109;
    public const int PurinCarLR0 = 110;
    public const int PurinCarLR1 = 111;
    public const int PurinCarLR2 = 112;
    public const int PurinCarFB0 = 113;
    public const int PurinCarFB1 = 114;
    public const int PurinCarFB2 = 115;
    public const int PurinObstacle10 = 116;
    public const int PurinStage3 = 117;
    /// <summary>
    /// PurinTrap0 and PurinGoal0 are adjacent at 120 and 121; 118, 119, 122 and 123 are the only
    /// free numbers in the Purin block.
    /// </summary>
    public const int PurinTrap0 = 120;
    public const int PurinGoal0 = 121;
    public const int PurinStageLR0 = 124;
    public const int PurinStageLR1 = 125;
    public const int PurinStageLR2 = 126;
    public const int PurinStageFB0 = 127;
    public const int PurinStageFB1 = 128;
    public const int PurinStageFB2 = 129;
    public const int PurinCar0Generator = 130;
    public const int PurinCar1Generator = 131;
    public const int PurinCar2Generator = 132;
    public const int PurinTrain0Generator = 133;
    public const int PurinStage0Generator = 134;
    public const int PurinStage1Generator = 135;
    public const int PurinStage2Generator = 136;
    /// <summary>
    /// PurinFall1 to PurinFall3 take 137–139 but PurinFall0 is 149, so sorting the Purin Fall ids
    /// by value puts Fall0 last rather than first.
    /// </summary>
    public const int PurinFall1 = 137;
    public const int PurinFall2 = 138;
    public const int PurinFall3 = 139;
    public const int PurinCarLR0_1 = 140;
    public const int PurinCarLR1_1 = 141;
    public const int PurinStageLR0_1 = 142;
    public const int PurinStageLR1_1 = 143;
    public const int PurinFadeStage3 = 144;
    public const int PurinNearAppearStage3 = 145;
    public const int PurinStageUD3 = 146;
    public const int PurinBall0Generator = 147;
    public const int PurinBall1Generator = 148;
    public const int PurinFall0 = 149;
    /// <summary>
    /// Twins block, base 150. 158 and 159 are free between TwinsObstacle7 and the car run that
    /// starts at 160.
    /// </summary>
    public const int TwinsObstacle0 = 150;
    public const int TwinsObstacle1 = 151;
    public const int TwinsObstacle2 = 152;
    public const int TwinsObstacle3 = 153;
    public const int TwinsObstacle4 = 154;
    public const int TwinsObstacle5 = 155;
    public const int TwinsObstacle6 = 156;
    public const int TwinsObstacle7 = 157;
    public const int TwinsCarLR0 = 160;
    public const int TwinsCarLR1 = 161;
    public const int TwinsCarLR2 = 162;
    public const int TwinsCarFB0 = 163;
    public const int TwinsCarFB1 = 164;
    public const int TwinsCarFB2 = 165;
    public const int TwinsStage3 = 167;
    /// <summary>
    /// TwinsFall0 is 170, 171 is free, and the block has two goal ids, TwinsGoal0 and TwinsGoal1,
    /// at 172 and 173.
    /// </summary>
    public const int TwinsFall0 = 170;
    public const int TwinsGoal0 = 172;
    public const int TwinsGoal1 = 173;
    public const int TwinsStageLR0 = 174;
    public const int TwinsStageLR1 = 175;
    public const int TwinsStageLR2 = 176;
    public const int TwinsStageFB0 = 177;
    public const int TwinsStageFB1 = 178;
    public const int TwinsStageFB2 = 179;
    public const int TwinsCar0Generator = 180;
    public const int TwinsCar1Generator = 181;
    public const int TwinsCar2Generator = 182;
    public const int TwinsTrain0Generator = 183;
    public const int TwinsStage0Generator = 184;
    public const int TwinsStage1Generator = 185;
    public const int TwinsStage2Generator = 186;
    /// <summary>
    /// The Twins _1 ids use different stems from MyMelo and Purin: one CarLR0_1 at 190, one
    /// StageLR1_1 at 191, and three FB1 variants, TwinsStageFB1_1 to TwinsStageFB1_3, at 192–194.
    /// </summary>
    public const int TwinsCarLR0_1 = 190;
    public const int TwinsStageLR1_1 = 191;
    public const int TwinsStageFB1_1 = 192;
    public const int TwinsStageFB1_2 = 193;
    public const int TwinsStageFB1_3 = 194;
    public const int TwinsFadeStage3 = 195;
    public const int TwinsNearAppearStage3 = 196;
    public const int TwinsStageUD3 = 197;
    public const int TwinsBall0Generator = 198;
    public const int TwinsBall1Generator = 199;
    /// <summary>
    /// Cinnamon block, base 200. No Cinnamon-prefixed Stage id exists in either range, and the
    /// obstacles are split: CinnamonObstacleN is 200 + N for N up to 9, then CinnamonObstacle10 to
    /// 15 take 215–220 after the four CarLR ids at 210–213, leaving 214 free.
    /// </summary>
    public const int CinnamonObstacle0 = 200;
    public const int CinnamonObstacle1 = 201;
    public const int CinnamonObstacle2 = 202;
    public const int CinnamonObstacle3 = 203;
    public const int CinnamonObstacle4 = 204;
    public const int CinnamonObstacle5 = 205;
    public const int CinnamonObstacle6 = 206;
    public const int CinnamonObstacle7 = 207;
    public const int CinnamonObstacle8 = 208;
    public const int CinnamonObstacle9 = 209;
    public const int CinnamonCarLR0 = 210;
    public const int CinnamonCarLR1 = 211;
    public const int CinnamonCarLR2 = 212;
    public const int CinnamonCarLR3 = 213;
    public const int CinnamonObstacle10 = 215;
    public const int CinnamonObstacle11 = 216;
    public const int CinnamonObstacle12 = 217;
    public const int CinnamonObstacle13 = 218;
    public const int CinnamonObstacle14 = 219;
    public const int CinnamonObstacle15 = 220;
    public const int CinnamonGoal0 = 222;
    /// <summary>
    /// Four car generators (230–233) push CinnamonTrain0Generator to 234, the offset where most
    /// other blocks keep Stage0Generator; adding 2970 to 230 through 234 still lands on
    /// CinnamonCar0 to CinnamonTrain0 at 3200–3204.
    /// </summary>
    public const int CinnamonCar0Generator = 230;
    public const int CinnamonCar1Generator = 231;
    public const int CinnamonCar2Generator = 232;
    public const int CinnamonCar3Generator = 233;
    public const int CinnamonTrain0Generator = 234;
    public const int CinnamonBall0Generator = 235;
    public const int CinnamonBall1Generator = 236;
    /// <summary>
    /// 237 + 2970 = 3207, which is CinnamonStopCar2 rather than CinnamonStopCar0 at 3205, so the
    /// StopCar generators of this block do not reach their like-named ids by that offset.
    /// </summary>
    public const int CinnamonStopCar0Generator = 237;
    public const int CinnamonStopCar1Generator = 238;
    public const int CinnamonStopCar2Generator = 239;
    public const int CinnamonStopCar3Generator = 240;
    /// <summary>
    /// The Cinnamon ball generators are split across two runs, Ball0 and Ball1 at 235–236 and Ball2
    /// to Ball5 at 245–248, while the six CinnamonBall ids of the 3000 range are consecutive at
    /// 3220–3225.
    /// </summary>
    public const int CinnamonBall2Generator = 245;
    public const int CinnamonBall3Generator = 246;
    public const int CinnamonBall4Generator = 247;
    public const int CinnamonBall5Generator = 248;
    public const int CinnamonFall0 = 249;
    /// <summary>
    /// Kirimi block, base 250. KirimiObstacle0 to 10 are consecutive at 250–260, so KirimiObstacleN
    /// = 250 + N holds up to N = 10; 261–264 and 266 are free around KirimiGoal0.
    /// </summary>
    public const int KirimiObstacle0 = 250;
    public const int KirimiObstacle1 = 251;
    public const int KirimiObstacle2 = 252;
    public const int KirimiObstacle3 = 253;
    public const int KirimiObstacle4 = 254;
    public const int KirimiObstacle5 = 255;
    public const int KirimiObstacle6 = 256;
    public const int KirimiObstacle7 = 257;
    public const int KirimiObstacle8 = 258;
    public const int KirimiObstacle9 = 259;
    public const int KirimiObstacle10 = 260;
    public const int KirimiGoal0 = 265;
    public const int KirimiStage3 = 267;
    public const int KirimiStageFB3 = 268;
    public const int KirimiStageUD3 = 269;
    /// <summary>
    /// KirimiTrap0 to KirimiTrap9 are consecutive at 270–279, so KirimiTrapN = 270 + N;
    /// KirimiStage3, KirimiStageFB3 and KirimiStageUD3 sit just before them at 267–269.
    /// </summary>
    public const int KirimiTrap0 = 270;
    public const int KirimiTrap1 = 271;
    public const int KirimiTrap2 = 272;
    public const int KirimiTrap3 = 273;
    public const int KirimiTrap4 = 274;
    public const int KirimiTrap5 = 275;
    public const int KirimiTrap6 = 276;
    public const int KirimiTrap7 = 277;
    public const int KirimiTrap8 = 278;
    public const int KirimiTrap9 = 279;
    public const int KirimiCar0Generator = 280;
    public const int KirimiCar1Generator = 281;
    public const int KirimiCar2Generator = 282;
    public const int KirimiTrain0Generator = 283;
    public const int KirimiStage0Generator = 284;
    public const int KirimiStage1Generator = 285;
    public const int KirimiStage2Generator = 286;
    /// <summary>
    /// KirimiNearAppearStage3 at 290 starts a run after the generators that ends with
    /// KirimiStageLR0 to 2 at 294–296, so the Kirimi LR ids come last in the block rather than near
    /// its start as in Kitty (20–22).
    /// </summary>
    public const int KirimiNearAppearStage3 = 290;
    public const int KirimiBall0Generator = 291;
    public const int KirimiBall1Generator = 292;
    public const int KirimiFall0 = 293;
    public const int KirimiStageLR0 = 294;
    public const int KirimiStageLR1 = 295;
    public const int KirimiStageLR2 = 296;
    public const int KuromiObstacle0 = 300;
    public const int KuromiObstacle1 = 301;
    public const int KuromiObstacle2 = 302;
    public const int KuromiObstacle3 = 303;
    public const int KuromiObstacle4 = 304;
    public const int KuromiObstacle5 = 305;
    /// <summary>
    /// The two Fade obstacles at 306 and 307 sit between KuromiObstacle5 and KuromiObstacle6, so
    /// KuromiObstacleN is 300 + N only up to 5 and 302 + N for 6 and 7 (308, 309).
    /// </summary>
    public const int KuromiFadeObstacle3 = 306;
    public const int KuromiFadeObstacle4 = 307;
    public const int KuromiObstacle6 = 308;
    public const int KuromiObstacle7 = 309;
    public const int KuromiCarLR0 = 310;
    public const int KuromiCarLR1 = 311;
    public const int KuromiCarLR2 = 312;
    public const int KuromiStage3 = 317;
    /// <summary>
    /// KuromiTrap0 is 320 and the four goal ids KuromiGoal0 to KuromiGoal3 follow at 321–324;
    /// 313–316, 318–319 and 325–329 are free.
    /// </summary>
    public const int KuromiTrap0 = 320;
    public const int KuromiGoal0 = 321;
    public const int KuromiGoal1 = 322;
    public const int KuromiGoal2 = 323;
    public const int KuromiGoal3 = 324;
    /// <summary>
    /// Kuromi generators fill 330–339 without gaps, and unlike in the Kitty block the StopCar
    /// generators here also reach their like-named ids by adding 2970 (337 + 2970 = 3307 =
    /// KuromiStopCar0).
    /// </summary>
    public const int KuromiCar0Generator = 330;
    public const int KuromiCar1Generator = 331;
    public const int KuromiCar2Generator = 332;
    public const int KuromiTrain0Generator = 333;
    public const int KuromiStage0Generator = 334;
    public const int KuromiStage1Generator = 335;
    public const int KuromiStage2Generator = 336;
    public const int KuromiStopCar0Generator = 337;
    public const int KuromiStopCar1Generator = 338;
    public const int KuromiStopCar2Generator = 339;
    /// <summary>
    /// KuromiStageFB0 is 340 but KuromiStageFB1 is 349, with the Ball generators, KuromiFall0 and
    /// the LR run 346–348 between them, so the Kuromi FB ids are not consecutive.
    /// </summary>
    public const int KuromiStageFB0 = 340;
    public const int KuromiStageUD3 = 341;
    public const int KuromiNearAppearStage3 = 342;
    public const int KuromiBall0Generator = 343;
    public const int KuromiBall1Generator = 344;
    public const int KuromiFall0 = 345;
    public const int KuromiStageLR0 = 346;
    public const int KuromiStageLR1 = 347;
    public const int KuromiStageLR2 = 348;
    public const int KuromiStageFB1 = 349;
    /// <summary>
    /// Daniel block, base 350; DanielObstacle0 to 8 are 350–358, and 359–369 are free before
    /// DanielStage3.
    /// </summary>
    public const int DanielObstacle0 = 350;
    public const int DanielObstacle1 = 351;
    public const int DanielObstacle2 = 352;
    public const int DanielObstacle3 = 353;
    public const int DanielObstacle4 = 354;
    public const int DanielObstacle5 = 355;
    public const int DanielObstacle6 = 356;
    public const int DanielObstacle7 = 357;
    public const int DanielObstacle8 = 358;
    public const int DanielStage3 = 370;
    public const int DanielCarLR0 = 371;
    public const int DanielCarLR1 = 372;
    /// <summary>
    /// The Daniel car generators are not consecutive: 380, 381, then 384, with 382 and 383 free.
    /// </summary>
    public const int DanielCar0Generator = 380;
    public const int DanielCar1Generator = 381;
    /// <summary>
    /// 384 + 2970 = 3354, which is DanielCar4, while DanielCar2 is 3352. This is the only Car,
    /// Train or Stage generator in the class where adding 2970 names a different id, so any
    /// relation between the two ranges has to treat this pair explicitly.
    /// </summary>
    public const int DanielCar2Generator = 384;
    public const int DanielTrain0Generator = 385;
    public const int DanielStage0Generator = 386;
    public const int DanielStage1Generator = 387;
    public const int DanielStage2Generator = 388;
    /// <summary>
    /// DanielStopCar0Generator and DanielStopCar1Generator at 389–390 reach DanielStopCar0 and
    /// DanielStopCar1 at 3359–3360 by adding 2970.
    /// </summary>
    public const int DanielStopCar0Generator = 389;
    public const int DanielStopCar1Generator = 390;
    /// <summary>
    /// 391 + 2970 = 3361 is DanielBallTrap0; DanielBall0 is 3363 because the BallTrap ids come
    /// before the Ball ids in the Daniel block of the 3000 range.
    /// </summary>
    public const int DanielBall0Generator = 391;
    public const int DanielBall1Generator = 392;
    /// <summary>
    /// Badtzmaru block, base 400; its seven obstacles end at 406, and 407–419 are free before
    /// BadtzmaruStage3 at 420.
    /// </summary>
    public const int BadtzmaruObstacle0 = 400;
    public const int BadtzmaruObstacle1 = 401;
    public const int BadtzmaruObstacle2 = 402;
    public const int BadtzmaruObstacle3 = 403;
    public const int BadtzmaruObstacle4 = 404;
    public const int BadtzmaruObstacle5 = 405;
    public const int BadtzmaruObstacle6 = 406;
    public const int BadtzmaruStage3 = 420;
    /// <summary>
    /// Seven CarLR ids at 421–427 directly after Stage3, the longest CarLR run in the class;
    /// Cinnamon has four, MyMelo, Purin, Twins and Kuromi have three and Daniel two.
    /// </summary>
    public const int BadtzmaruCarLR0 = 421;
    public const int BadtzmaruCarLR1 = 422;
    public const int BadtzmaruCarLR2 = 423;
    public const int BadtzmaruCarLR3 = 424;
    public const int BadtzmaruCarLR4 = 425;
    public const int BadtzmaruCarLR5 = 426;
    public const int BadtzmaruCarLR6 = 427;
    /// <summary>
    /// Seven car generators at 430–436 push Train0Generator to 437 and the stage generators to
    /// 438–440; all eleven still reach BadtzmaruCar0 through BadtzmaruStage2 at 3400–3410 by adding
    /// 2970.
    /// </summary>
    public const int BadtzmaruCar0Generator = 430;
    public const int BadtzmaruCar1Generator = 431;
    public const int BadtzmaruCar2Generator = 432;
    public const int BadtzmaruCar3Generator = 433;
    public const int BadtzmaruCar4Generator = 434;
    public const int BadtzmaruCar5Generator = 435;
    public const int BadtzmaruCar6Generator = 436;
    public const int BadtzmaruTrain0Generator = 437;
    public const int BadtzmaruStage0Generator = 438;
    public const int BadtzmaruStage1Generator = 439;
    public const int BadtzmaruStage2Generator = 440;
    /// <summary>
    /// BadtzmaruStageLR0 to 2 take 445–447 after the generators; 441–444 and 448–449 are free.
    /// </summary>
    public const int BadtzmaruStageLR0 = 445;
    public const int BadtzmaruStageLR1 = 446;
    public const int BadtzmaruStageLR2 = 447;
    /// <summary>
    /// From Pochacco through Tuxedosam, each block except Kuririn has the same layout: Obstacle0 to
    /// 5 at base to base + 5, Stage3 at base + 20, and generators at base + 30 to base + 36, as
    /// 450–455, 470 and 480–486 here.
    /// </summary>
    public const int PochaccoObstacle0 = 450;
    public const int PochaccoObstacle1 = 451;
    public const int PochaccoObstacle2 = 452;
    public const int PochaccoObstacle3 = 453;
    public const int PochaccoObstacle4 = 454;
    public const int PochaccoObstacle5 = 455;
    public const int PochaccoStage3 = 470;
    public const int PochaccoCar0Generator = 480;
    public const int PochaccoCar1Generator = 481;
    public const int PochaccoCar2Generator = 482;
    public const int PochaccoTrain0Generator = 483;
    public const int PochaccoStage0Generator = 484;
    public const int PochaccoStage1Generator = 485;
    public const int PochaccoStage2Generator = 486;
    public const int KeroppiObstacle0 = 500;
    public const int KeroppiObstacle1 = 501;
    public const int KeroppiObstacle2 = 502;
    public const int KeroppiObstacle3 = 503;
    public const int KeroppiObstacle4 = 504;
    public const int KeroppiObstacle5 = 505;
    public const int KeroppiStage3 = 520;
    public const int KeroppiCar0Generator = 530;
    public const int KeroppiCar1Generator = 531;
    public const int KeroppiCar2Generator = 532;
    public const int KeroppiTrain0Generator = 533;
    public const int KeroppiStage0Generator = 534;
    public const int KeroppiStage1Generator = 535;
    public const int KeroppiStage2Generator = 536;
    public const int MonkichiObstacle0 = 550;
    public const int MonkichiObstacle1 = 551;
    public const int MonkichiObstacle2 = 552;
    public const int MonkichiObstacle3 = 553;
    public const int MonkichiObstacle4 = 554;
    public const int MonkichiObstacle5 = 555;
    public const int MonkichiStage3 = 570;
    public const int MonkichiCar0Generator = 580;
    public const int MonkichiCar1Generator = 581;
    public const int MonkichiCar2Generator = 582;
    public const int MonkichiTrain0Generator = 583;
    public const int MonkichiStage0Generator = 584;
    public const int MonkichiStage1Generator = 585;
    public const int MonkichiStage2Generator = 586;
    public const int KuririnObstacle0 = 600;
    public const int KuririnObstacle1 = 601;
    public const int KuririnObstacle2 = 602;
    public const int KuririnObstacle3 = 603;
    public const int KuririnObstacle4 = 604;
    public const int KuririnObstacle5 = 605;
    public const int KuririnStage3 = 620;
    public const int KuririnCar0Generator = 630;
    public const int KuririnCar1Generator = 631;
    public const int KuririnCar2Generator = 632;
    public const int KuririnTrain0Generator = 633;
    /// <summary>
    /// KuririnTrain1Generator takes base + 34, where the other late blocks keep Stage0Generator, so
    /// the Kuririn stage generators shift to 635–637 and still reach KuririnStage0 to 2 at
    /// 3605–3607 by adding 2970.
    /// </summary>
    public const int KuririnTrain1Generator = 634;
    public const int KuririnStage0Generator = 635;
    public const int KuririnStage1Generator = 636;
    public const int KuririnStage2Generator = 637;
    /// <summary>
    /// Tabo, Hangyodon and Tuxedosam repeat the Pochacco layout at bases 650, 700 and 750, so for
    /// example TaboStage2Generator is 650 + 36 = 686 and reaches TaboStage2 at 3656 by adding 2970.
    /// </summary>
    public const int TaboObstacle0 = 650;
    public const int TaboObstacle1 = 651;
    public const int TaboObstacle2 = 652;
    public const int TaboObstacle3 = 653;
    public const int TaboObstacle4 = 654;
    public const int TaboObstacle5 = 655;
    public const int TaboStage3 = 670;
    public const int TaboCar0Generator = 680;
    public const int TaboCar1Generator = 681;
    public const int TaboCar2Generator = 682;
    public const int TaboTrain0Generator = 683;
    public const int TaboStage0Generator = 684;
    public const int TaboStage1Generator = 685;
    public const int TaboStage2Generator = 686;
    public const int HangyodonObstacle0 = 700;
    public const int HangyodonObstacle1 = 701;
    public const int HangyodonObstacle2 = 702;
    public const int HangyodonObstacle3 = 703;
    public const int HangyodonObstacle4 = 704;
    public const int HangyodonObstacle5 = 705;
    public const int HangyodonStage3 = 720;
    public const int HangyodonCar0Generator = 730;
    public const int HangyodonCar1Generator = 731;
    public const int HangyodonCar2Generator = 732;
    public const int HangyodonTrain0Generator = 733;
    public const int HangyodonStage0Generator = 734;
    public const int HangyodonStage1Generator = 735;
    public const int HangyodonStage2Generator = 736;
    public const int TuxedosamObstacle0 = 750;
    public const int TuxedosamObstacle1 = 751;
    public const int TuxedosamObstacle2 = 752;
    public const int TuxedosamObstacle3 = 753;
    public const int TuxedosamObstacle4 = 754;
    public const int TuxedosamObstacle5 = 755;
    public const int TuxedosamStage3 = 770;
    public const int TuxedosamCar0Generator = 780;
    public const int TuxedosamCar1Generator = 781;
    public const int TuxedosamCar2Generator = 782;
    public const int TuxedosamTrain0Generator = 783;
    public const int TuxedosamStage0Generator = 784;
    public const int TuxedosamStage1Generator = 785;
    public const int TuxedosamStage2Generator = 786;
    /// <summary>
    /// SetObstacle lies outside every prefix block: 999 / 50 = 19, past the last block index 15, so
    /// any derivation of a block by division has to leave it out, together with all ids from 1300
    /// up.
    /// </summary>
    public const int SetObstacle = 999;
    /// <summary>
    /// StartEvent to GoalPointEvent form the consecutive run 1300–1305. DefaultTerrain sits inside
    /// it at 1302, so a range test over 1300 to 1305 picks it up along with the Event ids.
    /// </summary>
    public const int StartEvent = 1300;
    public const int GoalEvent = 1301;
    public const int DefaultTerrain = 1302;
    public const int ItemEvent = 1303;
    public const int PhotoEvent = 1304;
    public const int GoalPointEvent = 1305;
    /// <summary>
    /// Mesh ids use 50-wide blocks from 2000. Car00 is base + 10 in Mesh000 to Mesh007 (2010, 2060
    /// up to 2310) and sits on the base itself from Mesh008 on (2350 up to 2750); Train00 and the
    /// Stage ids follow Car ids in each block.
    /// </summary>
    public const int Mesh000Car00 = 2010;
    public const int Mesh000Car01 = 2011;
    public const int Mesh000Car02 = 2012;
    public const int Mesh000Train00 = 2013;
    public const int Mesh000Stage00 = 2014;
    public const int Mesh000Stage01 = 2015;
    public const int Mesh000Stage02 = 2016;
    /// <summary>
    /// Mesh000Ball00 and Mesh000Fall00 are at 2020–2021, while Mesh001 puts the same pair at
    /// 2080–2081, i.e. base + 30, so Ball and Fall offsets differ from one Mesh block to the next.
    /// </summary>
    public const int Mesh000Ball00 = 2020;
    public const int Mesh000Fall00 = 2021;
    /// <summary>
    /// Alarm00 is base + 33 in Mesh000 to Mesh003, Mesh006 and Mesh007 (2033 up to 2333), base + 34
    /// in Mesh005 (2234), and base + 20 from Mesh008 on (2370 up to 2770).
    /// </summary>
    public const int Mesh000Alarm00 = 2033;
    public const int Mesh001Car00 = 2060;
    public const int Mesh001Car01 = 2061;
    public const int Mesh001Car02 = 2062;
    public const int Mesh001Train00 = 2063;
    public const int Mesh001Stage00 = 2064;
    public const int Mesh001Stage01 = 2065;
    public const int Mesh001Stage02 = 2066;
    public const int Mesh001Ball00 = 2080;
    public const int Mesh001Fall00 = 2081;
    public const int Mesh001Alarm00 = 2083;
    /// <summary>
    /// Mesh002 is the only Mesh block with Stage03, Stage04 and four Fall ids (Fall00 to Fall03 at
    /// 2135–2138). It shares block index 2 with Purin, whose Fall0 to Fall3 also number four.
    /// </summary>
    public const int Mesh002Car00 = 2110;
    public const int Mesh002Car01 = 2111;
    public const int Mesh002Car02 = 2112;
    public const int Mesh002Train00 = 2113;
    public const int Mesh002Stage00 = 2114;
    public const int Mesh002Stage01 = 2115;
    public const int Mesh002Stage02 = 2116;
    public const int Mesh002Stage03 = 2117;
    public const int Mesh002Stage04 = 2118;
    /// <summary>
    /// In Mesh002 the alarm (2133) comes before the ball and Fall ids, whereas in Mesh000 and
    /// Mesh001 it comes after them.
    /// </summary>
    public const int Mesh002Alarm00 = 2133;
    public const int Mesh002Ball00 = 2134;
    public const int Mesh002Fall00 = 2135;
    public const int Mesh002Fall01 = 2136;
    public const int Mesh002Fall02 = 2137;
    public const int Mesh002Fall03 = 2138;
    public const int Mesh003Car00 = 2160;
    public const int Mesh003Car01 = 2161;
    public const int Mesh003Car02 = 2162;
    public const int Mesh003Train00 = 2163;
    public const int Mesh003Stage00 = 2164;
    public const int Mesh003Stage01 = 2165;
    public const int Mesh003Stage02 = 2166;
    public const int Mesh003Alarm00 = 2183;
    public const int Mesh003Fall00 = 2184;
    public const int Mesh003Ball00 = 2185;
    /// <summary>
    /// The names skip from Mesh003 to Mesh005, so Mesh005 sits in block index 4, since (2210 −
    /// 2000) / 50 = 4. From here on the number in a Mesh name is one above its block index, e.g.
    /// Mesh016 is at (2750 − 2000) / 50 = 15. Mesh005 has no Stage ids, like the Cinnamon block at
    /// index 4.
    /// </summary>
    public const int Mesh005Car00 = 2210;
    public const int Mesh005Car01 = 2211;
    public const int Mesh005Car02 = 2212;
    public const int Mesh005Car03 = 2213;
    public const int Mesh005Train00 = 2214;
    public const int Mesh005Ball00 = 2220;
    public const int Mesh005Ball01 = 2221;
    public const int Mesh005Fall00 = 2222;
    public const int Mesh005Alarm00 = 2234;
    public const int Mesh006Car00 = 2260;
    public const int Mesh006Car01 = 2261;
    public const int Mesh006Car02 = 2262;
    public const int Mesh006Train00 = 2263;
    public const int Mesh006Stage00 = 2264;
    public const int Mesh006Stage01 = 2265;
    public const int Mesh006Stage02 = 2266;
    /// <summary>
    /// Mesh006Trap00 to Mesh006Trap04 at 2270–2274 are the only Trap ids in any Mesh block.
    /// </summary>
    public const int Mesh006Trap00 = 2270;
    public const int Mesh006Trap01 = 2271;
    public const int Mesh006Trap02 = 2272;
    public const int Mesh006Trap03 = 2273;
    public const int Mesh006Trap04 = 2274;
    public const int Mesh006Alarm00 = 2283;
    public const int Mesh006Ball00 = 2284;
    public const int Mesh006Fall00 = 2285;
    public const int Mesh007Car00 = 2310;
    public const int Mesh007Car01 = 2311;
    public const int Mesh007Car02 = 2312;
    public const int Mesh007Train00 = 2313;
    public const int Mesh007Stage00 = 2314;
    public const int Mesh007Stage01 = 2315;
    public const int Mesh007Stage02 = 2316;
    public const int Mesh007Alarm00 = 2333;
    public const int Mesh007Ball00 = 2334;
    public const int Mesh007Fall00 = 2335;
    /// <summary>
    /// From Mesh008 on, Car00 is the block base itself (2350 rather than 2360), so adding 1980 to a
    /// Car0Generator stops matching: DanielCar0Generator gives 380 + 1980 = 2360, which no constant
    /// has.
    /// </summary>
    public const int Mesh008Car00 = 2350;
    public const int Mesh008Car01 = 2351;
    public const int Mesh008Car02 = 2352;
    public const int Mesh008Car03 = 2353;
    public const int Mesh008Car04 = 2354;
    public const int Mesh008Train00 = 2355;
    public const int Mesh008Stage00 = 2356;
    public const int Mesh008Stage01 = 2357;
    public const int Mesh008Stage02 = 2358;
    public const int Mesh008Alarm00 = 2370;
    public const int Mesh008Ball00 = 2371;
    public const int Mesh008Ball01 = 2372;
    /// <summary>
    /// Mesh009 holds seven cars, Car00 to Car06 at 2400–2406, the same count as BadtzmaruCar0 to
    /// BadtzmaruCar6 at 3400–3406, and both sit at block index 8 of their ranges.
    /// </summary>
    public const int Mesh009Car00 = 2400;
    public const int Mesh009Car01 = 2401;
    public const int Mesh009Car02 = 2402;
    public const int Mesh009Car03 = 2403;
    public const int Mesh009Car04 = 2404;
    public const int Mesh009Car05 = 2405;
    public const int Mesh009Car06 = 2406;
    public const int Mesh009Train00 = 2407;
    public const int Mesh009Stage00 = 2408;
    public const int Mesh009Stage01 = 2409;
    public const int Mesh009Stage02 = 2410;
    public const int Mesh009Alarm00 = 2420;
    /// <summary>
    /// Mesh010 to Mesh016, except Mesh013, share one layout: Car00 to Car02 at base, Train00 at
    /// base + 3, Stage00 to Stage02 at base + 4 to base + 6, and Alarm00 at base + 20, e.g.
    /// 2450–2456 and 2470 here.
    /// </summary>
    public const int Mesh010Car00 = 2450;
    public const int Mesh010Car01 = 2451;
    public const int Mesh010Car02 = 2452;
    public const int Mesh010Train00 = 2453;
    public const int Mesh010Stage00 = 2454;
    public const int Mesh010Stage01 = 2455;
    public const int Mesh010Stage02 = 2456;
    public const int Mesh010Alarm00 = 2470;
    public const int Mesh011Car00 = 2500;
    public const int Mesh011Car01 = 2501;
    public const int Mesh011Car02 = 2502;
    public const int Mesh011Train00 = 2503;
    public const int Mesh011Stage00 = 2504;
    public const int Mesh011Stage01 = 2505;
    public const int Mesh011Stage02 = 2506;
    public const int Mesh011Alarm00 = 2520;
    public const int Mesh012Car00 = 2550;
    public const int Mesh012Car01 = 2551;
    public const int Mesh012Car02 = 2552;
    public const int Mesh012Train00 = 2553;
    public const int Mesh012Stage00 = 2554;
    public const int Mesh012Stage01 = 2555;
    public const int Mesh012Stage02 = 2556;
    public const int Mesh012Alarm00 = 2570;
    public const int Mesh013Car00 = 2600;
    public const int Mesh013Car01 = 2601;
    public const int Mesh013Car02 = 2602;
    public const int Mesh013Train00 = 2603;
    /// <summary>
    /// Mesh013 is the one Mesh block with two trains, 2603 and 2604, matching KuririnTrain0 and
    /// KuririnTrain1 at 3603–3604; both are at block index 12, and the Mesh013 stage ids move up
    /// one to 2605–2607.
    /// </summary>
    public const int Mesh013Train01 = 2604;
    public const int Mesh013Stage00 = 2605;
    public const int Mesh013Stage01 = 2606;
    public const int Mesh013Stage02 = 2607;
    public const int Mesh013Alarm00 = 2620;
    public const int Mesh014Car00 = 2650;
    public const int Mesh014Car01 = 2651;
    public const int Mesh014Car02 = 2652;
    public const int Mesh014Train00 = 2653;
    public const int Mesh014Stage00 = 2654;
    public const int Mesh014Stage01 = 2655;
    public const int Mesh014Stage02 = 2656;
    public const int Mesh014Alarm00 = 2670;
    public const int Mesh015Car00 = 2700;
    public const int Mesh015Car01 = 2701;
    public const int Mesh015Car02 = 2702;
    public const int Mesh015Train00 = 2703;
    public const int Mesh015Stage00 = 2704;
    public const int Mesh015Stage01 = 2705;
    public const int Mesh015Stage02 = 2706;
    public const int Mesh015Alarm00 = 2720;
    public const int Mesh016Car00 = 2750;
    public const int Mesh016Car01 = 2751;
    public const int Mesh016Car02 = 2752;
    public const int Mesh016Train00 = 2753;
    public const int Mesh016Stage00 = 2754;
    public const int Mesh016Stage01 = 2755;
    public const int Mesh016Stage02 = 2756;
    public const int Mesh016Alarm00 = 2770;
    /// <summary>
    /// Second set of prefix blocks at 3000 + 50k, in the same order as the blocks from 1 to 799, so
    /// (value − 3000) / 50 gives the index, e.g. (3322 − 3000) / 50 = 6 for KuromiBallTrap0. For
    /// Car, Train and Stage ids, subtracting 990 gives the Mesh id for indexes 0 to 6 (3000 → 2010,
    /// 3204 → 2214) and subtracting 1000 for indexes 7 to 15 (3354 → 2354, 3607 → 2607).
    /// </summary>
    public const int KittyCar0 = 3000;
    public const int KittyCar1 = 3001;
    public const int KittyCar2 = 3002;
    public const int KittyTrain0 = 3003;
    public const int KittyStage0 = 3004;
    public const int KittyStage1 = 3005;
    public const int KittyStage2 = 3006;
    /// <summary>
    /// The Kitty StopCar ids follow the stage ids at 3007–3009, which is why KittyBall0Generator +
    /// 2970 = 3007 lands on KittyStopCar0.
    /// </summary>
    public const int KittyStopCar0 = 3007;
    public const int KittyStopCar1 = 3008;
    public const int KittyStopCar2 = 3009;
    /// <summary>
    /// KittyAlarm0 at 3010 ends the first Kitty run; the ball ids restart at 3030, and
    /// KittyBallTrap0 comes right after the three balls at 3033.
    /// </summary>
    public const int KittyAlarm0 = 3010;
    public const int KittyBall0 = 3030;
    public const int KittyBall1 = 3031;
    public const int KittyBall2 = 3032;
    public const int KittyBallTrap0 = 3033;
    /// <summary>
    /// MyMelo has no StopCar ids, so its alarm follows the stage ids directly at 3057 and its balls
    /// start at 3060.
    /// </summary>
    public const int MyMeloCar0 = 3050;
    public const int MyMeloCar1 = 3051;
    public const int MyMeloCar2 = 3052;
    public const int MyMeloTrain0 = 3053;
    public const int MyMeloStage0 = 3054;
    public const int MyMeloStage1 = 3055;
    public const int MyMeloStage2 = 3056;
    public const int MyMeloAlarm0 = 3057;
    public const int MyMeloBall0 = 3060;
    public const int MyMeloBall1 = 3061;
    public const int MyMeloBallTrap0 = 3062;
    public const int PurinCar0 = 3100;
    public const int PurinCar1 = 3101;
    public const int PurinCar2 = 3102;
    public const int PurinTrain0 = 3103;
    public const int PurinStage0 = 3104;
    public const int PurinStage1 = 3105;
    public const int PurinStage2 = 3106;
    public const int PurinAlarm0 = 3107;
    /// <summary>
    /// PurinAlarmSignal0 at 3108 is the only AlarmSignal id in the class.
    /// </summary>
    public const int PurinAlarmSignal0 = 3108;
    public const int PurinBall0 = 3120;
    public const int PurinBall1 = 3121;
    public const int PurinBallTrap0 = 3122;
    public const int TwinsCar0 = 3150;
    public const int TwinsCar1 = 3151;
    public const int TwinsCar2 = 3152;
    public const int TwinsTrain0 = 3153;
    public const int TwinsStage0 = 3154;
    public const int TwinsStage1 = 3155;
    public const int TwinsStage2 = 3156;
    public const int TwinsAlarm0 = 3157;
    public const int TwinsBall0 = 3170;
    public const int TwinsBall1 = 3171;
    public const int TwinsBallTrap0 = 3172;
    /// <summary>
    /// CinnamonCar0 to CinnamonCar3 take 3200–3203 and the train 3204, then the StopCar ids
    /// 3205–3208 follow where other blocks keep stage ids, so (value − 3000) / 50 still gives 4
    /// while the offsets inside the block differ.
    /// </summary>
    public const int CinnamonCar0 = 3200;
    public const int CinnamonCar1 = 3201;
    public const int CinnamonCar2 = 3202;
    public const int CinnamonCar3 = 3203;
    public const int CinnamonTrain0 = 3204;
    public const int CinnamonStopCar0 = 3205;
    public const int CinnamonStopCar1 = 3206;
    public const int CinnamonStopCar2 = 3207;
    public const int CinnamonStopCar3 = 3208;
    public const int CinnamonAlarm0 = 3209;
    public const int CinnamonBall0 = 3220;
    public const int CinnamonBall1 = 3221;
    public const int CinnamonBall2 = 3222;
    public const int CinnamonBall3 = 3223;
    public const int CinnamonBall4 = 3224;
    public const int CinnamonBall5 = 3225;
    public const int CinnamonBallTrap0 = 3226;
    public const int CinnamonBallTrap1 = 3227;
    public const int KirimiCar0 = 3250;
    public const int KirimiCar1 = 3251;
    public const int KirimiCar2 = 3252;
    public const int KirimiTrain0 = 3253;
    public const int KirimiStage0 = 3254;
    public const int KirimiStage1 = 3255;
    public const int KirimiStage2 = 3256;
    public const int KirimiAlarm0 = 3257;
    public const int KirimiBall0 = 3270;
    public const int KirimiBall1 = 3271;
    public const int KirimiBallTrap0 = 3272;
    public const int KuromiCar0 = 3300;
    public const int KuromiCar1 = 3301;
    public const int KuromiCar2 = 3302;
    public const int KuromiTrain0 = 3303;
    public const int KuromiStage0 = 3304;
    public const int KuromiStage1 = 3305;
    public const int KuromiStage2 = 3306;
    public const int KuromiStopCar0 = 3307;
    public const int KuromiStopCar1 = 3308;
    public const int KuromiStopCar2 = 3309;
    public const int KuromiAlarm0 = 3310;
    public const int KuromiBall0 = 3320;
    public const int KuromiBall1 = 3321;
    public const int KuromiBallTrap0 = 3322;
    /// <summary>
    /// Daniel lists its BallTrap ids before its Ball ids (3361–3362, then 3363–3364), the reverse
    /// of Kitty, MyMelo, Purin, Twins, Cinnamon, Kirimi and Kuromi, where the BallTrap ids follow
    /// the balls.
    /// </summary>
    public const int DanielCar0 = 3350;
    public const int DanielCar1 = 3351;
    public const int DanielCar2 = 3352;
    public const int DanielCar3 = 3353;
    public const int DanielCar4 = 3354;
    public const int DanielTrain0 = 3355;
    public const int DanielStage0 = 3356;
    public const int DanielStage1 = 3357;
    public const int DanielStage2 = 3358;
    public const int DanielStopCar0 = 3359;
    public const int DanielStopCar1 = 3360;
    public const int DanielBallTrap0 = 3361;
    public const int DanielBallTrap1 = 3362;
    public const int DanielBall0 = 3363;
    public const int DanielBall1 = 3364;
    /// <summary>
    /// From Badtzmaru through Tuxedosam the 3000-range blocks hold only Car, Train and Stage ids,
    /// with no Alarm, Ball or StopCar ids; Kuririn is the one that adds a second train, at 3604.
    /// </summary>
    public const int BadtzmaruCar0 = 3400;
    public const int BadtzmaruCar1 = 3401;
    public const int BadtzmaruCar2 = 3402;
    public const int BadtzmaruCar3 = 3403;
    public const int BadtzmaruCar4 = 3404;
    public const int BadtzmaruCar5 = 3405;
    public const int BadtzmaruCar6 = 3406;
    public const int BadtzmaruTrain0 = 3407;
    public const int BadtzmaruStage0 = 3408;
    public const int BadtzmaruStage1 = 3409;
    public const int BadtzmaruStage2 = 3410;
    public const int PochaccoCar0 = 3450;
    public const int PochaccoCar1 = 3451;
    public const int PochaccoCar2 = 3452;
    public const int PochaccoTrain0 = 3453;
    public const int PochaccoStage0 = 3454;
    public const int PochaccoStage1 = 3455;
    public const int PochaccoStage2 = 3456;
    public const int KeroppiCar0 = 3500;
    public const int KeroppiCar1 = 3501;
    public const int KeroppiCar2 = 3502;
    public const int KeroppiTrain0 = 3503;
    public const int KeroppiStage0 = 3504;
    public const int KeroppiStage1 = 3505;
    public const int KeroppiStage2 = 3506;
    public const int MonkichiCar0 = 3550;
    public const int MonkichiCar1 = 3551;
    public const int MonkichiCar2 = 3552;
    public const int MonkichiTrain0 = 3553;
    public const int MonkichiStage0 = 3554;
    public const int MonkichiStage1 = 3555;
    public const int MonkichiStage2 = 3556;
    public const int KuririnCar0 = 3600;
    public const int KuririnCar1 = 3601;
    public const int KuririnCar2 = 3602;
    public const int KuririnTrain0 = 3603;
    public const int KuririnTrain1 = 3604;
    public const int KuririnStage0 = 3605;
    public const int KuririnStage1 = 3606;
    public const int KuririnStage2 = 3607;
    public const int TaboCar0 = 3650;
    public const int TaboCar1 = 3651;
    public const int TaboCar2 = 3652;
    public const int TaboTrain0 = 3653;
    public const int TaboStage0 = 3654;
    public const int TaboStage1 = 3655;
    public const int TaboStage2 = 3656;
    public const int HangyodonCar0 = 3700;
    public const int HangyodonCar1 = 3701;
    public const int HangyodonCar2 = 3702;
    public const int HangyodonTrain0 = 3703;
    public const int HangyodonStage0 = 3704;
    public const int HangyodonStage1 = 3705;
    public const int HangyodonStage2 = 3706;
    public const int TuxedosamCar0 = 3750;
    public const int TuxedosamCar1 = 3751;
    public const int TuxedosamCar2 = 3752;
    public const int TuxedosamTrain0 = 3753;
    public const int TuxedosamStage0 = 3754;
    public const int TuxedosamStage1 = 3755;
    public const int TuxedosamStage2 = 3756;
    /// <summary>
    /// Unprefixed ids from 4000 on sit past the last prefix block: (4000 − 3000) / 50 = 20, beyond
    /// index 15, so the block arithmetic of the 3000 range holds only below 3800. StopCar0Generator
    /// at 4010 is 10 above StopCar0, unlike the gap of 2970 between prefixed generator and object
    /// pairs.
    /// </summary>
    public const int StopCar0 = 4000;
    public const int StopCar1 = 4001;
    public const int StopCar0Generator = 4010;
    public const int StopCar1Generator = 4011;
    /// <summary>
    /// KittyGondora4 to FadeTree2 form the run 4018–4028 with 4020 free; KittyGondora4 and
    /// KittyGoal carry the Kitty prefix but lie outside both Kitty blocks, so division by 50 does
    /// not place them there.
    /// </summary>
    public const int KittyGondora4 = 4018;
    public const int TreeBox2 = 4019;
    public const int KittyGoal = 4021;
    public const int Car4 = 4022;
    /// <summary>
    /// FadeTreeBoxd is 4023 + d and FadeTreed is 4026 + d for d = 0 to 2, so matching entries of
    /// the two sets are always 3 apart.
    /// </summary>
    public const int FadeTreeBox0 = 4023;
    public const int FadeTreeBox1 = 4024;
    public const int FadeTreeBox2 = 4025;
    public const int FadeTree0 = 4026;
    public const int FadeTree1 = 4027;
    public const int FadeTree2 = 4028;
    /// <summary>
    /// Obstacle, Coin and GoldApple hold the largest values; GoldApple at 6001 is the maximum and
    /// the last entry of all.
    /// </summary>
    public const int Obstacle = 5000;
    public const int Coin = 6000;
    public const int GoldApple = 6001;
    /// <summary>
    /// Holds every constant above in declaration order, which makes it strictly ascending with no
    /// repeats, from Empty (-1) to GoldApple (6001), so Array.BinarySearch over it finds any listed
    /// id; that holds only while new constants are inserted at their value's position. readonly
    /// fixes only the reference, so an element assigned through all is seen by every reader. The
    /// array is built at type initialisation, and reading a const does not trigger that, because
    /// const values are compiled into the code that uses them and stay there until that code is
    /// rebuilt.
    /// </summary>
    public static readonly int[] all = new int[] {
        Empty,
        Default,
        KittyObstacle0,
        KittyObstacle1,
        KittyObstacle2,
        KittyObstacle3,
        KittyObstacle4,
        KittyObstacle5,
        KittyObstacle6,
        KittyObstacle7,
        KittyObstacle8,
        KittyObstacle9,
        KittyStage3,
        KittyStageLR0,
        KittyStageLR1,
        KittyStageLR2,
        KittyStageFB0,
        KittyStageFB1,
        KittyStageFB2,
        KittyStageUD3,
        KittyNearAppearStage3,
        KittyFarAppearStage3,
        KittyFall0,
        KittyCar0Generator,
        KittyCar1Generator,
        KittyCar2Generator,
        KittyTrain0Generator,
        KittyStage0Generator,
        KittyStage1Generator,
        KittyStage2Generator,
        KittyBall0Generator,
        KittyBall1Generator,
        KittyBall2Generator,
        KittyStopCar0Generator,
        KittyStopCar1Generator,
        KittyStopCar2Generator,
        KittyGoal0,
        MyMeloObstacle0,
        MyMeloObstacle1,
        MyMeloObstacle2,
        MyMeloObstacle3,
        MyMeloObstacle4,
        MyMeloObstacle5,
        MyMeloObstacle6,
        MyMeloCarLR0,
        MyMeloCarLR1,
        MyMeloCarLR2,
        MyMeloCarFB0,
        MyMeloCarFB1,
        MyMeloCarFB2,
        MyMeloStage3,
        MyMeloTrap0,
        MyMeloTrap1,
        MyMeloGoal0,
        MyMeloStageLR0,
        MyMeloStageLR1,
        MyMeloStageLR2,
        MyMeloStageFB0,
        MyMeloStageFB1,
        MyMeloStageFB2,
        MyMeloCar0Generator,
        MyMeloCar1Generator,
        MyMeloCar2Generator,
        MyMeloTrain0Generator,
        MyMeloStage0Generator,
        MyMeloStage1Generator,
        MyMeloStage2Generator,
        MyMeloCarLR0_1,
        MyMeloCarLR1_1,
        MyMeloStageLR0_1,
        MyMeloStageLR1_1,
        MyMeloFadeStage3,
        MyMeloNearAppearStage3,
        MyMeloStageUD3,
        MyMeloBall0Generator,
        MyMeloBall1Generator,
        MyMeloFall0,
        PurinObstacle0,
        PurinObstacle1,
        PurinObstacle2,
        PurinObstacle3,
        PurinObstacle4,
        PurinObstacle5,
        PurinObstacle6,
        PurinObstacle7,
        PurinObstacle8,
        PurinObstacle9,
        PurinCarLR0,
        PurinCarLR1,
        PurinCarLR2,
        PurinCarFB0,
        PurinCarFB1,
        PurinCarFB2,
        PurinObstacle10,
        PurinStage3,
        PurinTrap0,
        PurinGoal0,
        PurinStageLR0,
        PurinStageLR1,
        PurinStageLR2,
        PurinStageFB0,
        PurinStageFB1,
        PurinStageFB2,
        PurinCar0Generator,
        PurinCar1Generator,
        PurinCar2Generator,
        PurinTrain0Generator,
        PurinStage0Generator,
        PurinStage1Generator,
        PurinStage2Generator,
        PurinFall1,
        PurinFall2,
        PurinFall3,
        PurinCarLR0_1,
        PurinCarLR1_1,
        PurinStageLR0_1,
        PurinStageLR1_1,
        PurinFadeStage3,
        PurinNearAppearStage3,
        PurinStageUD3,
        PurinBall0Generator,
        PurinBall1Generator,
        PurinFall0,
        TwinsObstacle0,
        TwinsObstacle1,
        TwinsObstacle2,
        TwinsObstacle3,
        TwinsObstacle4,
        TwinsObstacle5,
        TwinsObstacle6,
        TwinsObstacle7,
        TwinsCarLR0,
        TwinsCarLR1,
        TwinsCarLR2,
        TwinsCarFB0,
        TwinsCarFB1,
        TwinsCarFB2,
        TwinsStage3,
        TwinsFall0,
        TwinsGoal0,
        TwinsGoal1,
        TwinsStageLR0,
        TwinsStageLR1,
        TwinsStageLR2,
        TwinsStageFB0,
        TwinsStageFB1,
        TwinsStageFB2,
        TwinsCar0Generator,
        TwinsCar1Generator,
        TwinsCar2Generator,
        TwinsTrain0Generator,
        TwinsStage0Generator,
        TwinsStage1Generator,
        TwinsStage2Generator,
        TwinsCarLR0_1,
        TwinsStageLR1_1,
        TwinsStageFB1_1,
        TwinsStageFB1_2,
        TwinsStageFB1_3,
        TwinsFadeStage3,
        TwinsNearAppearStage3,
        TwinsStageUD3,
        TwinsBall0Generator,
        TwinsBall1Generator,
        CinnamonObstacle0,
        CinnamonObstacle1,
        CinnamonObstacle2,
        CinnamonObstacle3,
        CinnamonObstacle4,
        CinnamonObstacle5,
        CinnamonObstacle6,
        CinnamonObstacle7,
        CinnamonObstacle8,
        CinnamonObstacle9,
        CinnamonCarLR0,
        CinnamonCarLR1,
        CinnamonCarLR2,
        CinnamonCarLR3,
        CinnamonObstacle10,
        CinnamonObstacle11,
        CinnamonObstacle12,
        CinnamonObstacle13,
        CinnamonObstacle14,
        CinnamonObstacle15,
        CinnamonGoal0,
        CinnamonCar0Generator,
        CinnamonCar1Generator,
        CinnamonCar2Generator,
        CinnamonCar3Generator,
        CinnamonTrain0Generator,
        CinnamonBall0Generator,
        CinnamonBall1Generator,
        CinnamonStopCar0Generator,
        CinnamonStopCar1Generator,
        CinnamonStopCar2Generator,
        CinnamonStopCar3Generator,
        CinnamonBall2Generator,
        CinnamonBall3Generator,
        CinnamonBall4Generator,
        CinnamonBall5Generator,
        CinnamonFall0,
        KirimiObstacle0,
        KirimiObstacle1,
        KirimiObstacle2,
        KirimiObstacle3,
        KirimiObstacle4,
        KirimiObstacle5,
        KirimiObstacle6,
        KirimiObstacle7,
        KirimiObstacle8,
        KirimiObstacle9,
        KirimiObstacle10,
        KirimiGoal0,
        KirimiStage3,
        KirimiStageFB3,
        KirimiStageUD3,
        KirimiTrap0,
        KirimiTrap1,
        KirimiTrap2,
        KirimiTrap3,
        KirimiTrap4,
        KirimiTrap5,
        KirimiTrap6,
        KirimiTrap7,
        KirimiTrap8,
        KirimiTrap9,
        KirimiCar0Generator,
        KirimiCar1Generator,
        KirimiCar2Generator,
        KirimiTrain0Generator,
        KirimiStage0Generator,
        KirimiStage1Generator,
        KirimiStage2Generator,
        KirimiNearAppearStage3,
        KirimiBall0Generator,
        KirimiBall1Generator,
        KirimiFall0,
        KirimiStageLR0,
        KirimiStageLR1,
        KirimiStageLR2,
        KuromiObstacle0,
        KuromiObstacle1,
        KuromiObstacle2,
        KuromiObstacle3,
        KuromiObstacle4,
        KuromiObstacle5,
        KuromiFadeObstacle3,
        KuromiFadeObstacle4,
        KuromiObstacle6,
        KuromiObstacle7,
        KuromiCarLR0,
        KuromiCarLR1,
        KuromiCarLR2,
        KuromiStage3,
        KuromiTrap0,
        KuromiGoal0,
        KuromiGoal1,
        KuromiGoal2,
        KuromiGoal3,
        KuromiCar0Generator,
        KuromiCar1Generator,
        KuromiCar2Generator,
        KuromiTrain0Generator,
        KuromiStage0Generator,
        KuromiStage1Generator,
        KuromiStage2Generator,
        KuromiStopCar0Generator,
        KuromiStopCar1Generator,
        KuromiStopCar2Generator,
        KuromiStageFB0,
        KuromiStageUD3,
        KuromiNearAppearStage3,
        KuromiBall0Generator,
        KuromiBall1Generator,
        KuromiFall0,
        KuromiStageLR0,
        KuromiStageLR1,
        KuromiStageLR2,
        KuromiStageFB1,
        DanielObstacle0,
        DanielObstacle1,
        DanielObstacle2,
        DanielObstacle3,
        DanielObstacle4,
        DanielObstacle5,
        DanielObstacle6,
        DanielObstacle7,
        DanielObstacle8,
        DanielStage3,
        DanielCarLR0,
        DanielCarLR1,
        DanielCar0Generator,
        DanielCar1Generator,
        DanielCar2Generator,
        DanielTrain0Generator,
        DanielStage0Generator,
        DanielStage1Generator,
        DanielStage2Generator,
        DanielStopCar0Generator,
        DanielStopCar1Generator,
        DanielBall0Generator,
        DanielBall1Generator,
        BadtzmaruObstacle0,
        BadtzmaruObstacle1,
        BadtzmaruObstacle2,
        BadtzmaruObstacle3,
        BadtzmaruObstacle4,
        BadtzmaruObstacle5,
        BadtzmaruObstacle6,
        BadtzmaruStage3,
        BadtzmaruCarLR0,
        BadtzmaruCarLR1,
        BadtzmaruCarLR2,
        BadtzmaruCarLR3,
        BadtzmaruCarLR4,
        BadtzmaruCarLR5,
        BadtzmaruCarLR6,
        BadtzmaruCar0Generator,
        BadtzmaruCar1Generator,
        BadtzmaruCar2Generator,
        BadtzmaruCar3Generator,
        BadtzmaruCar4Generator,
        BadtzmaruCar5Generator,
        BadtzmaruCar6Generator,
        BadtzmaruTrain0Generator,
        BadtzmaruStage0Generator,
        BadtzmaruStage1Generator,
        BadtzmaruStage2Generator,
        BadtzmaruStageLR0,
        BadtzmaruStageLR1,
        BadtzmaruStageLR2,
        PochaccoObstacle0,
        PochaccoObstacle1,
        PochaccoObstacle2,
        PochaccoObstacle3,
        PochaccoObstacle4,
        PochaccoObstacle5,
        PochaccoStage3,
        PochaccoCar0Generator,
        PochaccoCar1Generator,
        PochaccoCar2Generator,
        PochaccoTrain0Generator,
        PochaccoStage0Generator,
        PochaccoStage1Generator,
        PochaccoStage2Generator,
        KeroppiObstacle0,
        KeroppiObstacle1,
        KeroppiObstacle2,
        KeroppiObstacle3,
        KeroppiObstacle4,
        KeroppiObstacle5,
        KeroppiStage3,
        KeroppiCar0Generator,
        KeroppiCar1Generator,
        KeroppiCar2Generator,
        KeroppiTrain0Generator,
        KeroppiStage0Generator,
        KeroppiStage1Generator,
        KeroppiStage2Generator,
        MonkichiObstacle0,
        MonkichiObstacle1,
        MonkichiObstacle2,
        MonkichiObstacle3,
        MonkichiObstacle4,
        MonkichiObstacle5,
        MonkichiStage3,
        MonkichiCar0Generator,
        MonkichiCar1Generator,
        MonkichiCar2Generator,
        MonkichiTrain0Generator,
        MonkichiStage0Generator,
        MonkichiStage1Generator,
        MonkichiStage2Generator,
        KuririnObstacle0,
        KuririnObstacle1,
        KuririnObstacle2,
        KuririnObstacle3,
        KuririnObstacle4,
        KuririnObstacle5,
        KuririnStage3,
        KuririnCar0Generator,
        KuririnCar1Generator,
        KuririnCar2Generator,
        KuririnTrain0Generator,
        KuririnTrain1Generator,
        KuririnStage0Generator,
        KuririnStage1Generator,
        KuririnStage2Generator,
        TaboObstacle0,
        TaboObstacle1,
        TaboObstacle2,
        TaboObstacle3,
        TaboObstacle4,
        TaboObstacle5,
        TaboStage3,
        TaboCar0Generator,
        TaboCar1Generator,
        TaboCar2Generator,
        TaboTrain0Generator,
        TaboStage0Generator,
        TaboStage1Generator,
        TaboStage2Generator,
        HangyodonObstacle0,
        HangyodonObstacle1,
        HangyodonObstacle2,
        HangyodonObstacle3,
        HangyodonObstacle4,
        HangyodonObstacle5,
        HangyodonStage3,
        HangyodonCar0Generator,
        HangyodonCar1Generator,
        HangyodonCar2Generator,
        HangyodonTrain0Generator,
        HangyodonStage0Generator,
        HangyodonStage1Generator,
        HangyodonStage2Generator,
        TuxedosamObstacle0,
        TuxedosamObstacle1,
        TuxedosamObstacle2,
        TuxedosamObstacle3,
        TuxedosamObstacle4,
        TuxedosamObstacle5,
        TuxedosamStage3,
        TuxedosamCar0Generator,
        TuxedosamCar1Generator,
        TuxedosamCar2Generator,
        TuxedosamTrain0Generator,
        TuxedosamStage0Generator,
        TuxedosamStage1Generator,
        TuxedosamStage2Generator,
        SetObstacle,
        StartEvent,
        GoalEvent,
        DefaultTerrain,
        ItemEvent,
        PhotoEvent,
        GoalPointEvent,
        Mesh000Car00,
        Mesh000Car01,
        Mesh000Car02,
        Mesh000Train00,
        Mesh000Stage00,
        Mesh000Stage01,
        Mesh000Stage02,
        Mesh000Ball00,
        Mesh000Fall00,
        Mesh000Alarm00,
        Mesh001Car00,
        Mesh001Car01,
        Mesh001Car02,
        Mesh001Train00,
        Mesh001Stage00,
        Mesh001Stage01,
        Mesh001Stage02,
        Mesh001Ball00,
        Mesh001Fall00,
        Mesh001Alarm00,
        Mesh002Car00,
        Mesh002Car01,
        Mesh002Car02,
        Mesh002Train00,
        Mesh002Stage00,
        Mesh002Stage01,
        Mesh002Stage02,
        Mesh002Stage03,
        Mesh002Stage04,
        Mesh002Alarm00,
        Mesh002Ball00,
        Mesh002Fall00,
        Mesh002Fall01,
        Mesh002Fall02,
        Mesh002Fall03,
        Mesh003Car00,
        Mesh003Car01,
        Mesh003Car02,
        Mesh003Train00,
        Mesh003Stage00,
        Mesh003Stage01,
        Mesh003Stage02,
        Mesh003Alarm00,
        Mesh003Fall00,
        Mesh003Ball00,
        Mesh005Car00,
        Mesh005Car01,
        Mesh005Car02,
        Mesh005Car03,
        Mesh005Train00,
        Mesh005Ball00,
        Mesh005Ball01,
        Mesh005Fall00,
        Mesh005Alarm00,
        Mesh006Car00,
        Mesh006Car01,
        Mesh006Car02,
        Mesh006Train00,
        Mesh006Stage00,
        Mesh006Stage01,
        Mesh006Stage02,
        Mesh006Trap00,
        Mesh006Trap01,
        Mesh006Trap02,
        Mesh006Trap03,
        Mesh006Trap04,
        Mesh006Alarm00,
        Mesh006Ball00,
        Mesh006Fall00,
        Mesh007Car00,
        Mesh007Car01,
        Mesh007Car02,
        Mesh007Train00,
        Mesh007Stage00,
        Mesh007Stage01,
        Mesh007Stage02,
        Mesh007Alarm00,
        Mesh007Ball00,
        Mesh007Fall00,
        Mesh008Car00,
        Mesh008Car01,
        Mesh008Car02,
        Mesh008Car03,
        Mesh008Car04,
        Mesh008Train00,
        Mesh008Stage00,
        Mesh008Stage01,
        Mesh008Stage02,
        Mesh008Alarm00,
        Mesh008Ball00,
        Mesh008Ball01,
        Mesh009Car00,
        Mesh009Car01,
        Mesh009Car02,
        Mesh009Car03,
        Mesh009Car04,
        Mesh009Car05,
        Mesh009Car06,
        Mesh009Train00,
        Mesh009Stage00,
        Mesh009Stage01,
        Mesh009Stage02,
        Mesh009Alarm00,
        Mesh010Car00,
        Mesh010Car01,
        Mesh010Car02,
        Mesh010Train00,
        Mesh010Stage00,
        Mesh010Stage01,
        Mesh010Stage02,
        Mesh010Alarm00,
        Mesh011Car00,
        Mesh011Car01,
        Mesh011Car02,
        Mesh011Train00,
        Mesh011Stage00,
        Mesh011Stage01,
        Mesh011Stage02,
        Mesh011Alarm00,
        Mesh012Car00,
        Mesh012Car01,
        Mesh012Car02,
        Mesh012Train00,
        Mesh012Stage00,
        Mesh012Stage01,
        Mesh012Stage02,
        Mesh012Alarm00,
        Mesh013Car00,
        Mesh013Car01,
        Mesh013Car02,
        Mesh013Train00,
        Mesh013Train01,
        Mesh013Stage00,
        Mesh013Stage01,
        Mesh013Stage02,
        Mesh013Alarm00,
        Mesh014Car00,
        Mesh014Car01,
        Mesh014Car02,
        Mesh014Train00,
        Mesh014Stage00,
        Mesh014Stage01,
        Mesh014Stage02,
        Mesh014Alarm00,
        Mesh015Car00,
        Mesh015Car01,
        Mesh015Car02,
        Mesh015Train00,
        Mesh015Stage00,
        Mesh015Stage01,
        Mesh015Stage02,
        Mesh015Alarm00,
        Mesh016Car00,
        Mesh016Car01,
        Mesh016Car02,
        Mesh016Train00,
        Mesh016Stage00,
        Mesh016Stage01,
        Mesh016Stage02,
        Mesh016Alarm00,
        KittyCar0,
        KittyCar1,
        KittyCar2,
        KittyTrain0,
        KittyStage0,
        KittyStage1,
        KittyStage2,
        KittyStopCar0,
        KittyStopCar1,
        KittyStopCar2,
        KittyAlarm0,
        KittyBall0,
        KittyBall1,
        KittyBall2,
        KittyBallTrap0,
        MyMeloCar0,
        MyMeloCar1,
        MyMeloCar2,
        MyMeloTrain0,
        MyMeloStage0,
        MyMeloStage1,
        MyMeloStage2,
        MyMeloAlarm0,
        MyMeloBall0,
        MyMeloBall1,
        MyMeloBallTrap0,
        PurinCar0,
        PurinCar1,
        PurinCar2,
        PurinTrain0,
        PurinStage0,
        PurinStage1,
        PurinStage2,
        PurinAlarm0,
        PurinAlarmSignal0,
        PurinBall0,
        PurinBall1,
        PurinBallTrap0,
        TwinsCar0,
        TwinsCar1,
        TwinsCar2,
        TwinsTrain0,
        TwinsStage0,
        TwinsStage1,
        TwinsStage2,
        TwinsAlarm0,
        TwinsBall0,
        TwinsBall1,
        TwinsBallTrap0,
        CinnamonCar0,
        CinnamonCar1,
        CinnamonCar2,
        CinnamonCar3,
        CinnamonTrain0,
        CinnamonStopCar0,
        CinnamonStopCar1,
        CinnamonStopCar2,
        CinnamonStopCar3,
        CinnamonAlarm0,
        CinnamonBall0,
        CinnamonBall1,
        CinnamonBall2,
        CinnamonBall3,
        CinnamonBall4,
        CinnamonBall5,
        CinnamonBallTrap0,
        CinnamonBallTrap1,
        KirimiCar0,
        KirimiCar1,
        KirimiCar2,
        KirimiTrain0,
        KirimiStage0,
        KirimiStage1,
        KirimiStage2,
        KirimiAlarm0,
        KirimiBall0,
        KirimiBall1,
        KirimiBallTrap0,
        KuromiCar0,
        KuromiCar1,
        KuromiCar2,
        KuromiTrain0,
        KuromiStage0,
        KuromiStage1,
        KuromiStage2,
        KuromiStopCar0,
        KuromiStopCar1,
        KuromiStopCar2,
        KuromiAlarm0,
        KuromiBall0,
        KuromiBall1,
        KuromiBallTrap0,
        DanielCar0,
        DanielCar1,
        DanielCar2,
        DanielCar3,
        DanielCar4,
        DanielTrain0,
        DanielStage0,
        DanielStage1,
        DanielStage2,
        DanielStopCar0,
        DanielStopCar1,
        DanielBallTrap0,
        DanielBallTrap1,
        DanielBall0,
        DanielBall1,
        BadtzmaruCar0,
        BadtzmaruCar1,
        BadtzmaruCar2,
        BadtzmaruCar3,
        BadtzmaruCar4,
        BadtzmaruCar5,
        BadtzmaruCar6,
        BadtzmaruTrain0,
        BadtzmaruStage0,
        BadtzmaruStage1,
        BadtzmaruStage2,
        PochaccoCar0,
        PochaccoCar1,
        PochaccoCar2,
        PochaccoTrain0,
        PochaccoStage0,
        PochaccoStage1,
        PochaccoStage2,
        KeroppiCar0,
        KeroppiCar1,
        KeroppiCar2,
        KeroppiTrain0,
        KeroppiStage0,
        KeroppiStage1,
        KeroppiStage2,
        MonkichiCar0,
        MonkichiCar1,
        MonkichiCar2,
        MonkichiTrain0,
        MonkichiStage0,
        MonkichiStage1,
        MonkichiStage2,
        KuririnCar0,
        KuririnCar1,
        KuririnCar2,
        KuririnTrain0,
        KuririnTrain1,
        KuririnStage0,
        KuririnStage1,
        KuririnStage2,
        TaboCar0,
        TaboCar1,
        TaboCar2,
        TaboTrain0,
        TaboStage0,
        TaboStage1,
        TaboStage2,
        HangyodonCar0,
        HangyodonCar1,
        HangyodonCar2,
        HangyodonTrain0,
        HangyodonStage0,
        HangyodonStage1,
        HangyodonStage2,
        TuxedosamCar0,
        TuxedosamCar1,
        TuxedosamCar2,
        TuxedosamTrain0,
        TuxedosamStage0,
        TuxedosamStage1,
        TuxedosamStage2,
        StopCar0,
        StopCar1,
        StopCar0Generator,
        StopCar1Generator,
        KittyGondora4,
        TreeBox2,
        KittyGoal,
        Car4,
        FadeTreeBox0,
        FadeTreeBox1,
        FadeTreeBox2,
        FadeTree0,
        FadeTree1,
        FadeTree2,
        Obstacle,
        Coin,
        GoldApple
    };
}
