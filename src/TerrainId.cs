/// <summary>
/// Numbers the terrain kinds as integer constants and lists every value in the all array. Plain
/// ground types take 0 to 10. Each character's tiles take a block of ten, where the tens part picks
/// the character and the last digit the variant. The 200s hold Other00 to Other03 and Goal.
/// </summary>
public static class TerrainId
{
    public const int Empty = 0;
    public const int Brick = 1;
    public const int Brick2 = 2;
    public const int Road = 3;
    public const int RailRoad = 4;
    public const int Water = 5;
    public const int Grass = 6;
    /// <summary>
    /// TestBrick jumps to 9, leaving 7 and 8 unassigned.
    /// </summary>
    public const int TestBrick = 9;
    public const int Hole = 10;
    /// <summary>
    /// MyMelo through Kuromi start their variants at 1 within their block, so MyMelo0 is 11, not
    /// 10. From Daniel at 70 onward, variant 0 is the block's first value.
    /// </summary>
    public const int MyMelo0 = 11;
    public const int MyMelo1 = 12;
    public const int MyMelo2 = 13;
    public const int MyMelo3 = 14;
    public const int MyMelo4 = 15;
    public const int Purin0 = 21;
    public const int Purin1 = 22;
    public const int Purin2 = 23;
    public const int Purin3 = 24;
    public const int Purin4 = 25;
    public const int Twins0 = 31;
    public const int Twins1 = 32;
    public const int Twins2 = 33;
    public const int Twins3 = 34;
    public const int Twins4 = 35;
    public const int Cinnamon0 = 41;
    public const int Cinnamon1 = 42;
    public const int Cinnamon2 = 43;
    public const int Cinnamon3 = 44;
    public const int Cinnamon4 = 45;
    /// <summary>
    /// Kirimi runs to variant 6 (57) and Kuromi to 5 (66), while Daniel and Badtzmaru stop at 3 and
    /// the rest at 4. Block sizes differ, so the last variant of a block cannot be derived from the
    /// others.
    /// </summary>
    public const int Kirimi0 = 51;
    public const int Kirimi1 = 52;
    public const int Kirimi2 = 53;
    public const int Kirimi3 = 54;
    public const int Kirimi4 = 55;
    public const int Kirimi5 = 56;
    public const int Kirimi6 = 57;
    public const int Kuromi0 = 61;
    public const int Kuromi1 = 62;
    public const int Kuromi2 = 63;
    public const int Kuromi3 = 64;
    public const int Kuromi4 = 65;
    public const int Kuromi5 = 66;
    public const int Daniel0 = 70;
    public const int Daniel1 = 71;
    public const int Daniel2 = 72;
    public const int Daniel3 = 73;
    public const int Badtzmaru0 = 80;
    public const int Badtzmaru1 = 81;
    public const int Badtzmaru2 = 82;
    public const int Badtzmaru3 = 83;
    public const int Pochacco0 = 90;
    public const int Pochacco1 = 91;
    public const int Pochacco2 = 92;
    public const int Pochacco3 = 93;
    public const int Pochacco4 = 94;
    public const int Keroppi0 = 100;
    public const int Keroppi1 = 101;
    public const int Keroppi2 = 102;
    public const int Keroppi3 = 103;
    public const int Keroppi4 = 104;
    public const int Monkichi0 = 110;
    public const int Monkichi1 = 111;
    public const int Monkichi2 = 112;
    public const int Monkichi3 = 113;
    public const int Monkichi4 = 114;
    public const int Kuririn0 = 120;
    public const int Kuririn1 = 121;
    public const int Kuririn2 = 122;
    public const int Kuririn3 = 123;
    public const int Kuririn4 = 124;
    public const int Tabo0 = 130;
    public const int Tabo1 = 131;
    public const int Tabo2 = 132;
    public const int Tabo3 = 133;
    public const int Tabo4 = 134;
    public const int Hangyodon0 = 140;
    public const int Hangyodon1 = 141;
    public const int Hangyodon2 = 142;
    public const int Hangyodon3 = 143;
    public const int Hangyodon4 = 144;
    public const int Tuxedosam0 = 150;
    public const int Tuxedosam1 = 151;
    public const int Tuxedosam2 = 152;
    public const int Tuxedosam3 = 153;
    public const int Tuxedosam4 = 154;
    public const int Other00 = 200;
    public const int Other01 = 201;
    public const int Other02 = 202;
    public const int Other03 = 203;
    public const int Goal = 204;

    /// <summary>
    /// Holds all 90 values in ascending order, matching the constants one for one. The numbers are
    /// written out again, so a new constant needs its value added here too.
    /// </summary>
    public static readonly int[] all = new int[]{0,1,2,3,4,5,6,9,10,11,12,13,14,15,21,22,23,24,25,31,32,33,34,35,41,42,43,44,45,51,52,53,54,55,56,57,61,62,63,64,65,66,70,71,72,73,80,81,82,83,90,91,92,93,94,100,101,102,103,104,110,111,112,113,114,120,121,122,123,124,130,131,132,133,134,140,141,142,143,144,150,151,152,153,154,200,201,202,203,204};
}
