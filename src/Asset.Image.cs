/// <summary>
/// Maps identifiers to asset path keys for 2D images: each public const string holds a
/// slash-separated path under 2d/image, and the array at the end repeats those paths as literals so
/// callers can walk the whole set. The constants serve call sites that want one image by name,
/// while the array serves code that enumerates every key. The two share no storage, so adding,
/// renaming or removing an image means editing both the constant and the matching array entry.
/// Nothing here loads or checks an image; the class only supplies strings.
/// </summary>
public static class ImageId
{
    /// <summary>
    /// Each identifier repeats the last segment of its path, with one exception noted at
    /// txt_tap_start_t; C# identifiers cannot start with a digit, so segments such as 00 get a
    /// leading underscore. Because the field is const, its value is copied into each calling
    /// assembly at compile time, so a changed path here only reaches callers that are rebuilt.
    /// </summary>
    public const string _00 = "2d/image/cube/char/00";
    /// <summary>
    /// Stage keys come in runs of six, suffixes _0 through _5, sharing a three-digit prefix under
    /// cube/stage; with prefix 002 and suffix 3 the path is 2d/image/cube/stage/002_3 and the
    /// constant is _002_3.
    /// </summary>
    public const string _000_0 = "2d/image/cube/stage/000_0";
    public const string _000_1 = "2d/image/cube/stage/000_1";
    public const string _000_2 = "2d/image/cube/stage/000_2";
    public const string _000_3 = "2d/image/cube/stage/000_3";
    public const string _000_4 = "2d/image/cube/stage/000_4";
    public const string _000_5 = "2d/image/cube/stage/000_5";
    public const string _001_0 = "2d/image/cube/stage/001_0";
    public const string _001_1 = "2d/image/cube/stage/001_1";
    public const string _001_2 = "2d/image/cube/stage/001_2";
    public const string _001_3 = "2d/image/cube/stage/001_3";
    public const string _001_4 = "2d/image/cube/stage/001_4";
    public const string _001_5 = "2d/image/cube/stage/001_5";
    public const string _002_0 = "2d/image/cube/stage/002_0";
    public const string _002_1 = "2d/image/cube/stage/002_1";
    public const string _002_2 = "2d/image/cube/stage/002_2";
    public const string _002_3 = "2d/image/cube/stage/002_3";
    public const string _002_4 = "2d/image/cube/stage/002_4";
    public const string _002_5 = "2d/image/cube/stage/002_5";
    public const string _003_0 = "2d/image/cube/stage/003_0";
    public const string _003_1 = "2d/image/cube/stage/003_1";
    public const string _003_2 = "2d/image/cube/stage/003_2";
    public const string _003_3 = "2d/image/cube/stage/003_3";
    public const string _003_4 = "2d/image/cube/stage/003_4";
    public const string _003_5 = "2d/image/cube/stage/003_5";
    /// <summary>
    /// The run prefix jumps from 003 to 005 here, so formatting 004 into the stage pattern yields a
    /// path that matches no constant and no array entry.
    /// </summary>
    public const string _005_0 = "2d/image/cube/stage/005_0";
    public const string _005_1 = "2d/image/cube/stage/005_1";
    public const string _005_2 = "2d/image/cube/stage/005_2";
    public const string _005_3 = "2d/image/cube/stage/005_3";
    public const string _005_4 = "2d/image/cube/stage/005_4";
    public const string _005_5 = "2d/image/cube/stage/005_5";
    public const string _006_0 = "2d/image/cube/stage/006_0";
    public const string _006_1 = "2d/image/cube/stage/006_1";
    public const string _006_2 = "2d/image/cube/stage/006_2";
    public const string _006_3 = "2d/image/cube/stage/006_3";
    public const string _006_4 = "2d/image/cube/stage/006_4";
    public const string _006_5 = "2d/image/cube/stage/006_5";
    public const string _007_0 = "2d/image/cube/stage/007_0";
    public const string _007_1 = "2d/image/cube/stage/007_1";
    public const string _007_2 = "2d/image/cube/stage/007_2";
    public const string _007_3 = "2d/image/cube/stage/007_3";
    public const string _007_4 = "2d/image/cube/stage/007_4";
    public const string _007_5 = "2d/image/cube/stage/007_5";
    public const string _008_0 = "2d/image/cube/stage/008_0";
    public const string _008_1 = "2d/image/cube/stage/008_1";
    public const string _008_2 = "2d/image/cube/stage/008_2";
    public const string _008_3 = "2d/image/cube/stage/008_3";
    public const string _008_4 = "2d/image/cube/stage/008_4";
    public const string _008_5 = "2d/image/cube/stage/008_5";
    public const string _009_0 = "2d/image/cube/stage/009_0";
    public const string _009_1 = "2d/image/cube/stage/009_1";
    public const string _009_2 = "2d/image/cube/stage/009_2";
    public const string _009_3 = "2d/image/cube/stage/009_3";
    public const string _009_4 = "2d/image/cube/stage/009_4";
    public const string _009_5 = "2d/image/cube/stage/009_5";
    /// <summary>
    /// This char key sits after _009_5 rather than next to _00 because declarations follow ordinal
    /// order of identifiers: _009_5 and _00_b first differ at the fourth character, '9' (0x39)
    /// against '_' (0x5F), and digits sort before the underscore. Inserting new keys by the same
    /// rule keeps the constants and the array easy to keep aligned.
    /// </summary>
    public const string _00_b = "2d/image/cube/char/00_b";
    /// <summary>
    /// _01 follows _00_b because at the third character '1' is above '0', and the 010 stage runs
    /// follow _01 because _01 is a prefix of _010_0 and a shorter prefix sorts first.
    /// </summary>
    public const string _01 = "2d/image/cube/char/01";
    /// <summary>
    /// Stage runs continue here with the same six-key shape, prefixes 010 through 016, all under
    /// the same cube/stage folder as the earlier runs.
    /// </summary>
    public const string _010_0 = "2d/image/cube/stage/010_0";
    public const string _010_1 = "2d/image/cube/stage/010_1";
    public const string _010_2 = "2d/image/cube/stage/010_2";
    public const string _010_3 = "2d/image/cube/stage/010_3";
    public const string _010_4 = "2d/image/cube/stage/010_4";
    public const string _010_5 = "2d/image/cube/stage/010_5";
    public const string _011_0 = "2d/image/cube/stage/011_0";
    public const string _011_1 = "2d/image/cube/stage/011_1";
    public const string _011_2 = "2d/image/cube/stage/011_2";
    public const string _011_3 = "2d/image/cube/stage/011_3";
    public const string _011_4 = "2d/image/cube/stage/011_4";
    public const string _011_5 = "2d/image/cube/stage/011_5";
    /// <summary>
    /// These three system keys land between the 011 and 012 stage runs: _0123456789 and _012_0
    /// first differ at the fifth character, '3' against '_', so the digit name sorts first; the _b
    /// and _c variants follow their base name because the base is their prefix.
    /// </summary>
    public const string _0123456789 = "2d/image/system/0123456789";
    public const string _0123456789_b = "2d/image/system/0123456789_b";
    public const string _0123456789_c = "2d/image/system/0123456789_c";
    /// <summary>
    /// The folder prefix cube/stage is written out in full in every stage constant and again in the
    /// array, so moving that folder means changing each of those literals.
    /// </summary>
    public const string _012_0 = "2d/image/cube/stage/012_0";
    public const string _012_1 = "2d/image/cube/stage/012_1";
    public const string _012_2 = "2d/image/cube/stage/012_2";
    public const string _012_3 = "2d/image/cube/stage/012_3";
    public const string _012_4 = "2d/image/cube/stage/012_4";
    public const string _012_5 = "2d/image/cube/stage/012_5";
    public const string _013_0 = "2d/image/cube/stage/013_0";
    public const string _013_1 = "2d/image/cube/stage/013_1";
    public const string _013_2 = "2d/image/cube/stage/013_2";
    public const string _013_3 = "2d/image/cube/stage/013_3";
    public const string _013_4 = "2d/image/cube/stage/013_4";
    public const string _013_5 = "2d/image/cube/stage/013_5";
    public const string _014_0 = "2d/image/cube/stage/014_0";
    public const string _014_1 = "2d/image/cube/stage/014_1";
    public const string _014_2 = "2d/image/cube/stage/014_2";
    public const string _014_3 = "2d/image/cube/stage/014_3";
    public const string _014_4 = "2d/image/cube/stage/014_4";
    public const string _014_5 = "2d/image/cube/stage/014_5";
    public const string _015_0 = "2d/image/cube/stage/015_0";
    public const string _015_1 = "2d/image/cube/stage/015_1";
    public const string _015_2 = "2d/image/cube/stage/015_2";
    public const string _015_3 = "2d/image/cube/stage/015_3";
    public const string _015_4 = "2d/image/cube/stage/015_4";
    public const string _015_5 = "2d/image/cube/stage/015_5";
    public const string _016_0 = "2d/image/cube/stage/016_0";
    public const string _016_1 = "2d/image/cube/stage/016_1";
    public const string _016_2 = "2d/image/cube/stage/016_2";
    public const string _016_3 = "2d/image/cube/stage/016_3";
    public const string _016_4 = "2d/image/cube/stage/016_4";
    public const string _016_5 = "2d/image/cube/stage/016_5";
    /// <summary>
    /// The remaining char keys pair a base name with a _b variant, 01 through 07, both in
    /// cube/char; _01_b sorts after the 016 run because at the fourth character '_' comes after
    /// every digit.
    /// </summary>
    public const string _01_b = "2d/image/cube/char/01_b";
    public const string _02 = "2d/image/cube/char/02";
    public const string _02_b = "2d/image/cube/char/02_b";
    public const string _03 = "2d/image/cube/char/03";
    public const string _03_b = "2d/image/cube/char/03_b";
    public const string _04 = "2d/image/cube/char/04";
    public const string _04_b = "2d/image/cube/char/04_b";
    public const string _05 = "2d/image/cube/char/05";
    public const string _05_b = "2d/image/cube/char/05_b";
    public const string _06 = "2d/image/cube/char/06";
    public const string _06_b = "2d/image/cube/char/06_b";
    public const string _07 = "2d/image/cube/char/07";
    public const string _07_b = "2d/image/cube/char/07_b";
    /// <summary>
    /// Sticker keys are six-digit names in the sticker folder, each identifier being the name with
    /// an underscore in front; nothing in this class ties a sticker key to any other key.
    /// </summary>
    public const string _100100 = "2d/image/sticker/100100";
    public const string _100101 = "2d/image/sticker/100101";
    public const string _100102 = "2d/image/sticker/100102";
    public const string _100103 = "2d/image/sticker/100103";
    public const string _100104 = "2d/image/sticker/100104";
    public const string _100105 = "2d/image/sticker/100105";
    public const string _100106 = "2d/image/sticker/100106";
    public const string _100107 = "2d/image/sticker/100107";
    public const string _100108 = "2d/image/sticker/100108";
    public const string _100109 = "2d/image/sticker/100109";
    public const string _100110 = "2d/image/sticker/100110";
    public const string _100111 = "2d/image/sticker/100111";
    /// <summary>
    /// The run jumps from 100111 to 100120, so stepping a counter upward from 100100 meets names
    /// such as 100112 that have no key here.
    /// </summary>
    public const string _100120 = "2d/image/sticker/100120";
    public const string _100121 = "2d/image/sticker/100121";
    public const string _100122 = "2d/image/sticker/100122";
    public const string _100123 = "2d/image/sticker/100123";
    public const string _100124 = "2d/image/sticker/100124";
    public const string _100125 = "2d/image/sticker/100125";
    public const string _100126 = "2d/image/sticker/100126";
    public const string _100127 = "2d/image/sticker/100127";
    public const string _100128 = "2d/image/sticker/100128";
    public const string _100129 = "2d/image/sticker/100129";
    public const string _100130 = "2d/image/sticker/100130";
    public const string _100131 = "2d/image/sticker/100131";
    /// <summary>
    /// A test-folder key sits among the stickers because of ordinal order: _100131 and _100x100
    /// first differ at the fifth character, where '1' (0x31) sorts before 'x' (0x78), and _100x100
    /// against _101000 differs at the fourth character, '0' before '1'.
    /// </summary>
    public const string _100x100 = "2d/image/test/100x100";
    /// <summary>
    /// Tails in these short runs are not contiguous either, for example 101005 is followed by
    /// 101010, so only the names listed exist.
    /// </summary>
    public const string _101000 = "2d/image/sticker/101000";
    public const string _101001 = "2d/image/sticker/101001";
    public const string _101002 = "2d/image/sticker/101002";
    public const string _101003 = "2d/image/sticker/101003";
    public const string _101004 = "2d/image/sticker/101004";
    public const string _101005 = "2d/image/sticker/101005";
    public const string _101010 = "2d/image/sticker/101010";
    public const string _101011 = "2d/image/sticker/101011";
    public const string _102100 = "2d/image/sticker/102100";
    public const string _102101 = "2d/image/sticker/102101";
    public const string _102102 = "2d/image/sticker/102102";
    public const string _103000 = "2d/image/sticker/103000";
    public const string _103001 = "2d/image/sticker/103001";
    public const string _103002 = "2d/image/sticker/103002";
    public const string _103003 = "2d/image/sticker/103003";
    public const string _103010 = "2d/image/sticker/103010";
    public const string _103011 = "2d/image/sticker/103011";
    public const string _103012 = "2d/image/sticker/103012";
    public const string _103100 = "2d/image/sticker/103100";
    public const string _103101 = "2d/image/sticker/103101";
    public const string _103102 = "2d/image/sticker/103102";
    public const string _103103 = "2d/image/sticker/103103";
    public const string _103104 = "2d/image/sticker/103104";
    public const string _103110 = "2d/image/sticker/103110";
    public const string _103111 = "2d/image/sticker/103111";
    public const string _103112 = "2d/image/sticker/103112";
    public const string _104100 = "2d/image/sticker/104100";
    public const string _104101 = "2d/image/sticker/104101";
    public const string _104110 = "2d/image/sticker/104110";
    public const string _104111 = "2d/image/sticker/104111";
    /// <summary>
    /// _10x10 lands after _104111 because the two first differ at the fourth character, '4' against
    /// 'x', and before _110100 because at the third character '0' precedes '1'.
    /// </summary>
    public const string _10x10 = "2d/image/test/10x10";
    /// <summary>
    /// This block repeats the layout of the 100 to 104 runs with 11 as the first two digits, run
    /// for run, except that the 111 run stops at 111010 where the 101 run also has 101011.
    /// </summary>
    public const string _110100 = "2d/image/sticker/110100";
    public const string _110101 = "2d/image/sticker/110101";
    public const string _110102 = "2d/image/sticker/110102";
    public const string _110103 = "2d/image/sticker/110103";
    public const string _110104 = "2d/image/sticker/110104";
    public const string _110105 = "2d/image/sticker/110105";
    public const string _110106 = "2d/image/sticker/110106";
    public const string _110107 = "2d/image/sticker/110107";
    public const string _110108 = "2d/image/sticker/110108";
    public const string _110109 = "2d/image/sticker/110109";
    public const string _110110 = "2d/image/sticker/110110";
    public const string _110111 = "2d/image/sticker/110111";
    public const string _110120 = "2d/image/sticker/110120";
    public const string _110121 = "2d/image/sticker/110121";
    public const string _110122 = "2d/image/sticker/110122";
    public const string _110123 = "2d/image/sticker/110123";
    public const string _110124 = "2d/image/sticker/110124";
    public const string _110125 = "2d/image/sticker/110125";
    public const string _110126 = "2d/image/sticker/110126";
    public const string _110127 = "2d/image/sticker/110127";
    public const string _110128 = "2d/image/sticker/110128";
    public const string _110129 = "2d/image/sticker/110129";
    public const string _110130 = "2d/image/sticker/110130";
    public const string _110131 = "2d/image/sticker/110131";
    public const string _111000 = "2d/image/sticker/111000";
    public const string _111001 = "2d/image/sticker/111001";
    public const string _111002 = "2d/image/sticker/111002";
    public const string _111003 = "2d/image/sticker/111003";
    public const string _111004 = "2d/image/sticker/111004";
    public const string _111005 = "2d/image/sticker/111005";
    public const string _111010 = "2d/image/sticker/111010";
    public const string _112100 = "2d/image/sticker/112100";
    public const string _112101 = "2d/image/sticker/112101";
    public const string _112102 = "2d/image/sticker/112102";
    public const string _113000 = "2d/image/sticker/113000";
    public const string _113001 = "2d/image/sticker/113001";
    public const string _113002 = "2d/image/sticker/113002";
    public const string _113003 = "2d/image/sticker/113003";
    public const string _113010 = "2d/image/sticker/113010";
    public const string _113011 = "2d/image/sticker/113011";
    public const string _113012 = "2d/image/sticker/113012";
    public const string _113100 = "2d/image/sticker/113100";
    public const string _113101 = "2d/image/sticker/113101";
    public const string _113102 = "2d/image/sticker/113102";
    public const string _113103 = "2d/image/sticker/113103";
    public const string _113104 = "2d/image/sticker/113104";
    public const string _113110 = "2d/image/sticker/113110";
    public const string _113111 = "2d/image/sticker/113111";
    public const string _113112 = "2d/image/sticker/113112";
    public const string _114100 = "2d/image/sticker/114100";
    public const string _114101 = "2d/image/sticker/114101";
    public const string _114110 = "2d/image/sticker/114110";
    public const string _114111 = "2d/image/sticker/114111";
    /// <summary>
    /// The 12 block follows the 11 block's layout key for key, including 121010 being the only key
    /// of its run past 121005.
    /// </summary>
    public const string _120100 = "2d/image/sticker/120100";
    public const string _120101 = "2d/image/sticker/120101";
    public const string _120102 = "2d/image/sticker/120102";
    public const string _120103 = "2d/image/sticker/120103";
    public const string _120104 = "2d/image/sticker/120104";
    public const string _120105 = "2d/image/sticker/120105";
    public const string _120106 = "2d/image/sticker/120106";
    public const string _120107 = "2d/image/sticker/120107";
    public const string _120108 = "2d/image/sticker/120108";
    public const string _120109 = "2d/image/sticker/120109";
    public const string _120110 = "2d/image/sticker/120110";
    public const string _120111 = "2d/image/sticker/120111";
    public const string _120120 = "2d/image/sticker/120120";
    public const string _120121 = "2d/image/sticker/120121";
    public const string _120122 = "2d/image/sticker/120122";
    public const string _120123 = "2d/image/sticker/120123";
    public const string _120124 = "2d/image/sticker/120124";
    public const string _120125 = "2d/image/sticker/120125";
    public const string _120126 = "2d/image/sticker/120126";
    public const string _120127 = "2d/image/sticker/120127";
    public const string _120128 = "2d/image/sticker/120128";
    public const string _120129 = "2d/image/sticker/120129";
    public const string _120130 = "2d/image/sticker/120130";
    public const string _120131 = "2d/image/sticker/120131";
    public const string _121000 = "2d/image/sticker/121000";
    public const string _121001 = "2d/image/sticker/121001";
    public const string _121002 = "2d/image/sticker/121002";
    public const string _121003 = "2d/image/sticker/121003";
    public const string _121004 = "2d/image/sticker/121004";
    public const string _121005 = "2d/image/sticker/121005";
    public const string _121010 = "2d/image/sticker/121010";
    public const string _122100 = "2d/image/sticker/122100";
    public const string _122101 = "2d/image/sticker/122101";
    public const string _122102 = "2d/image/sticker/122102";
    public const string _123000 = "2d/image/sticker/123000";
    public const string _123001 = "2d/image/sticker/123001";
    public const string _123002 = "2d/image/sticker/123002";
    public const string _123003 = "2d/image/sticker/123003";
    public const string _123010 = "2d/image/sticker/123010";
    public const string _123011 = "2d/image/sticker/123011";
    public const string _123012 = "2d/image/sticker/123012";
    public const string _123100 = "2d/image/sticker/123100";
    public const string _123101 = "2d/image/sticker/123101";
    public const string _123102 = "2d/image/sticker/123102";
    public const string _123103 = "2d/image/sticker/123103";
    public const string _123104 = "2d/image/sticker/123104";
    public const string _123110 = "2d/image/sticker/123110";
    public const string _123111 = "2d/image/sticker/123111";
    public const string _123112 = "2d/image/sticker/123112";
    public const string _124100 = "2d/image/sticker/124100";
    public const string _124101 = "2d/image/sticker/124101";
    public const string _124110 = "2d/image/sticker/124110";
    public const string _124111 = "2d/image/sticker/124111";
    /// <summary>
    /// _128x128 sits between _124111 and _130100: against _124111 the fourth character '8' is
    /// larger than '4', and against _130100 the third character '2' is smaller than '3'.
    /// </summary>
    public const string _128x128 = "2d/image/test/128x128";
    /// <summary>
    /// The 13 block is wider than the 11 and 12 blocks: the 132 run adds 132110 to 132112, and the
    /// 133 run adds 133020 to 133023, 133121 to 133125 and 133130 to 133132, so these keys cannot
    /// be derived from another block by changing the leading digits.
    /// </summary>
    public const string _130100 = "2d/image/sticker/130100";
    public const string _130101 = "2d/image/sticker/130101";
    public const string _130102 = "2d/image/sticker/130102";
    public const string _130103 = "2d/image/sticker/130103";
    public const string _130104 = "2d/image/sticker/130104";
    public const string _130105 = "2d/image/sticker/130105";
    public const string _130106 = "2d/image/sticker/130106";
    public const string _130107 = "2d/image/sticker/130107";
    public const string _130108 = "2d/image/sticker/130108";
    public const string _130109 = "2d/image/sticker/130109";
    public const string _130110 = "2d/image/sticker/130110";
    public const string _130111 = "2d/image/sticker/130111";
    public const string _130120 = "2d/image/sticker/130120";
    public const string _130121 = "2d/image/sticker/130121";
    public const string _130122 = "2d/image/sticker/130122";
    public const string _130123 = "2d/image/sticker/130123";
    public const string _130124 = "2d/image/sticker/130124";
    public const string _130125 = "2d/image/sticker/130125";
    public const string _130126 = "2d/image/sticker/130126";
    public const string _130127 = "2d/image/sticker/130127";
    public const string _130128 = "2d/image/sticker/130128";
    public const string _130129 = "2d/image/sticker/130129";
    public const string _130130 = "2d/image/sticker/130130";
    public const string _130131 = "2d/image/sticker/130131";
    public const string _131000 = "2d/image/sticker/131000";
    public const string _131001 = "2d/image/sticker/131001";
    public const string _131002 = "2d/image/sticker/131002";
    public const string _131003 = "2d/image/sticker/131003";
    public const string _131004 = "2d/image/sticker/131004";
    public const string _131005 = "2d/image/sticker/131005";
    public const string _131010 = "2d/image/sticker/131010";
    public const string _132100 = "2d/image/sticker/132100";
    public const string _132101 = "2d/image/sticker/132101";
    public const string _132102 = "2d/image/sticker/132102";
    public const string _132110 = "2d/image/sticker/132110";
    public const string _132111 = "2d/image/sticker/132111";
    public const string _132112 = "2d/image/sticker/132112";
    public const string _133000 = "2d/image/sticker/133000";
    public const string _133001 = "2d/image/sticker/133001";
    public const string _133002 = "2d/image/sticker/133002";
    public const string _133003 = "2d/image/sticker/133003";
    public const string _133010 = "2d/image/sticker/133010";
    public const string _133011 = "2d/image/sticker/133011";
    public const string _133012 = "2d/image/sticker/133012";
    public const string _133020 = "2d/image/sticker/133020";
    public const string _133021 = "2d/image/sticker/133021";
    public const string _133022 = "2d/image/sticker/133022";
    public const string _133023 = "2d/image/sticker/133023";
    public const string _133100 = "2d/image/sticker/133100";
    public const string _133101 = "2d/image/sticker/133101";
    public const string _133102 = "2d/image/sticker/133102";
    public const string _133103 = "2d/image/sticker/133103";
    public const string _133104 = "2d/image/sticker/133104";
    public const string _133110 = "2d/image/sticker/133110";
    public const string _133111 = "2d/image/sticker/133111";
    public const string _133112 = "2d/image/sticker/133112";
    /// <summary>
    /// This run starts at 133121; there is no 133120 key, while the 120-tail runs in the 10, 11,
    /// 12, 15, 16 and 17 blocks each begin at 120.
    /// </summary>
    public const string _133121 = "2d/image/sticker/133121";
    public const string _133122 = "2d/image/sticker/133122";
    public const string _133123 = "2d/image/sticker/133123";
    public const string _133124 = "2d/image/sticker/133124";
    public const string _133125 = "2d/image/sticker/133125";
    public const string _133130 = "2d/image/sticker/133130";
    public const string _133131 = "2d/image/sticker/133131";
    public const string _133132 = "2d/image/sticker/133132";
    public const string _134100 = "2d/image/sticker/134100";
    public const string _134101 = "2d/image/sticker/134101";
    public const string _134110 = "2d/image/sticker/134110";
    public const string _134111 = "2d/image/sticker/134111";
    /// <summary>
    /// The 15 block returns to the plain layout of the 11 and 12 blocks; there are no keys starting
    /// with 14, so the sticker blocks run 10, 11, 12, 13, 15, 16, 17 and then 302.
    /// </summary>
    public const string _150100 = "2d/image/sticker/150100";
    public const string _150101 = "2d/image/sticker/150101";
    public const string _150102 = "2d/image/sticker/150102";
    public const string _150103 = "2d/image/sticker/150103";
    public const string _150104 = "2d/image/sticker/150104";
    public const string _150105 = "2d/image/sticker/150105";
    public const string _150106 = "2d/image/sticker/150106";
    public const string _150107 = "2d/image/sticker/150107";
    public const string _150108 = "2d/image/sticker/150108";
    public const string _150109 = "2d/image/sticker/150109";
    public const string _150110 = "2d/image/sticker/150110";
    public const string _150111 = "2d/image/sticker/150111";
    public const string _150120 = "2d/image/sticker/150120";
    public const string _150121 = "2d/image/sticker/150121";
    public const string _150122 = "2d/image/sticker/150122";
    public const string _150123 = "2d/image/sticker/150123";
    public const string _150124 = "2d/image/sticker/150124";
    public const string _150125 = "2d/image/sticker/150125";
    public const string _150126 = "2d/image/sticker/150126";
    public const string _150127 = "2d/image/sticker/150127";
    public const string _150128 = "2d/image/sticker/150128";
    public const string _150129 = "2d/image/sticker/150129";
    public const string _150130 = "2d/image/sticker/150130";
    public const string _150131 = "2d/image/sticker/150131";
    public const string _151000 = "2d/image/sticker/151000";
    public const string _151001 = "2d/image/sticker/151001";
    public const string _151002 = "2d/image/sticker/151002";
    public const string _151003 = "2d/image/sticker/151003";
    public const string _151004 = "2d/image/sticker/151004";
    public const string _151005 = "2d/image/sticker/151005";
    public const string _151010 = "2d/image/sticker/151010";
    public const string _152100 = "2d/image/sticker/152100";
    public const string _152101 = "2d/image/sticker/152101";
    public const string _152102 = "2d/image/sticker/152102";
    public const string _153000 = "2d/image/sticker/153000";
    public const string _153001 = "2d/image/sticker/153001";
    public const string _153002 = "2d/image/sticker/153002";
    public const string _153003 = "2d/image/sticker/153003";
    public const string _153010 = "2d/image/sticker/153010";
    public const string _153011 = "2d/image/sticker/153011";
    public const string _153012 = "2d/image/sticker/153012";
    public const string _153100 = "2d/image/sticker/153100";
    public const string _153101 = "2d/image/sticker/153101";
    public const string _153102 = "2d/image/sticker/153102";
    public const string _153103 = "2d/image/sticker/153103";
    public const string _153104 = "2d/image/sticker/153104";
    public const string _153110 = "2d/image/sticker/153110";
    public const string _153111 = "2d/image/sticker/153111";
    public const string _153112 = "2d/image/sticker/153112";
    public const string _154100 = "2d/image/sticker/154100";
    public const string _154101 = "2d/image/sticker/154101";
    public const string _154110 = "2d/image/sticker/154110";
    public const string _154111 = "2d/image/sticker/154111";
    /// <summary>
    /// The 16 and 17 blocks repeat that plain layout; a sticker added to one block has no
    /// counterpart in the others unless a matching constant and array entry are written for each.
    /// </summary>
    public const string _160100 = "2d/image/sticker/160100";
    public const string _160101 = "2d/image/sticker/160101";
    public const string _160102 = "2d/image/sticker/160102";
    public const string _160103 = "2d/image/sticker/160103";
    public const string _160104 = "2d/image/sticker/160104";
    public const string _160105 = "2d/image/sticker/160105";
    public const string _160106 = "2d/image/sticker/160106";
    public const string _160107 = "2d/image/sticker/160107";
    public const string _160108 = "2d/image/sticker/160108";
    public const string _160109 = "2d/image/sticker/160109";
    public const string _160110 = "2d/image/sticker/160110";
    public const string _160111 = "2d/image/sticker/160111";
    public const string _160120 = "2d/image/sticker/160120";
    public const string _160121 = "2d/image/sticker/160121";
    public const string _160122 = "2d/image/sticker/160122";
    public const string _160123 = "2d/image/sticker/160123";
    public const string _160124 = "2d/image/sticker/160124";
    public const string _160125 = "2d/image/sticker/160125";
    public const string _160126 = "2d/image/sticker/160126";
    public const string _160127 = "2d/image/sticker/160127";
    public const string _160128 = "2d/image/sticker/160128";
    public const string _160129 = "2d/image/sticker/160129";
    public const string _160130 = "2d/image/sticker/160130";
    public const string _160131 = "2d/image/sticker/160131";
    public const string _161000 = "2d/image/sticker/161000";
    public const string _161001 = "2d/image/sticker/161001";
    public const string _161002 = "2d/image/sticker/161002";
    public const string _161003 = "2d/image/sticker/161003";
    public const string _161004 = "2d/image/sticker/161004";
    public const string _161005 = "2d/image/sticker/161005";
    public const string _161010 = "2d/image/sticker/161010";
    public const string _162100 = "2d/image/sticker/162100";
    public const string _162101 = "2d/image/sticker/162101";
    public const string _162102 = "2d/image/sticker/162102";
    public const string _163000 = "2d/image/sticker/163000";
    public const string _163001 = "2d/image/sticker/163001";
    public const string _163002 = "2d/image/sticker/163002";
    public const string _163003 = "2d/image/sticker/163003";
    public const string _163010 = "2d/image/sticker/163010";
    public const string _163011 = "2d/image/sticker/163011";
    public const string _163012 = "2d/image/sticker/163012";
    public const string _163100 = "2d/image/sticker/163100";
    public const string _163101 = "2d/image/sticker/163101";
    public const string _163102 = "2d/image/sticker/163102";
    public const string _163103 = "2d/image/sticker/163103";
    public const string _163104 = "2d/image/sticker/163104";
    public const string _163110 = "2d/image/sticker/163110";
    public const string _163111 = "2d/image/sticker/163111";
    public const string _163112 = "2d/image/sticker/163112";
    public const string _164100 = "2d/image/sticker/164100";
    public const string _164101 = "2d/image/sticker/164101";
    public const string _164110 = "2d/image/sticker/164110";
    public const string _164111 = "2d/image/sticker/164111";
    /// <summary>
    /// _16x16 follows _164111 since at the fourth character '4' is below 'x', and precedes _170100
    /// since at the third character '6' is below '7'.
    /// </summary>
    public const string _16x16 = "2d/image/test/16x16";
    public const string _170100 = "2d/image/sticker/170100";
    public const string _170101 = "2d/image/sticker/170101";
    public const string _170102 = "2d/image/sticker/170102";
    public const string _170103 = "2d/image/sticker/170103";
    public const string _170104 = "2d/image/sticker/170104";
    public const string _170105 = "2d/image/sticker/170105";
    public const string _170106 = "2d/image/sticker/170106";
    public const string _170107 = "2d/image/sticker/170107";
    public const string _170108 = "2d/image/sticker/170108";
    public const string _170109 = "2d/image/sticker/170109";
    public const string _170110 = "2d/image/sticker/170110";
    public const string _170111 = "2d/image/sticker/170111";
    public const string _170120 = "2d/image/sticker/170120";
    public const string _170121 = "2d/image/sticker/170121";
    public const string _170122 = "2d/image/sticker/170122";
    public const string _170123 = "2d/image/sticker/170123";
    public const string _170124 = "2d/image/sticker/170124";
    public const string _170125 = "2d/image/sticker/170125";
    public const string _170126 = "2d/image/sticker/170126";
    public const string _170127 = "2d/image/sticker/170127";
    public const string _170128 = "2d/image/sticker/170128";
    public const string _170129 = "2d/image/sticker/170129";
    public const string _170130 = "2d/image/sticker/170130";
    public const string _170131 = "2d/image/sticker/170131";
    public const string _171000 = "2d/image/sticker/171000";
    public const string _171001 = "2d/image/sticker/171001";
    public const string _171002 = "2d/image/sticker/171002";
    public const string _171003 = "2d/image/sticker/171003";
    public const string _171004 = "2d/image/sticker/171004";
    public const string _171005 = "2d/image/sticker/171005";
    public const string _171010 = "2d/image/sticker/171010";
    public const string _172100 = "2d/image/sticker/172100";
    public const string _172101 = "2d/image/sticker/172101";
    public const string _172102 = "2d/image/sticker/172102";
    public const string _173000 = "2d/image/sticker/173000";
    public const string _173001 = "2d/image/sticker/173001";
    public const string _173002 = "2d/image/sticker/173002";
    public const string _173003 = "2d/image/sticker/173003";
    public const string _173010 = "2d/image/sticker/173010";
    public const string _173011 = "2d/image/sticker/173011";
    public const string _173012 = "2d/image/sticker/173012";
    public const string _173100 = "2d/image/sticker/173100";
    public const string _173101 = "2d/image/sticker/173101";
    public const string _173102 = "2d/image/sticker/173102";
    public const string _173103 = "2d/image/sticker/173103";
    public const string _173104 = "2d/image/sticker/173104";
    public const string _173110 = "2d/image/sticker/173110";
    public const string _173111 = "2d/image/sticker/173111";
    public const string _173112 = "2d/image/sticker/173112";
    public const string _174100 = "2d/image/sticker/174100";
    public const string _174101 = "2d/image/sticker/174101";
    public const string _174110 = "2d/image/sticker/174110";
    public const string _174111 = "2d/image/sticker/174111";
    /// <summary>
    /// The 302 run has its own shape: 302000 to 302025 and then 302050 to 302060, with no keys from
    /// 302026 to 302049.
    /// </summary>
    public const string _302000 = "2d/image/sticker/302000";
    public const string _302001 = "2d/image/sticker/302001";
    public const string _302002 = "2d/image/sticker/302002";
    public const string _302003 = "2d/image/sticker/302003";
    public const string _302004 = "2d/image/sticker/302004";
    public const string _302005 = "2d/image/sticker/302005";
    public const string _302006 = "2d/image/sticker/302006";
    public const string _302007 = "2d/image/sticker/302007";
    public const string _302008 = "2d/image/sticker/302008";
    public const string _302009 = "2d/image/sticker/302009";
    public const string _302010 = "2d/image/sticker/302010";
    public const string _302011 = "2d/image/sticker/302011";
    public const string _302012 = "2d/image/sticker/302012";
    public const string _302013 = "2d/image/sticker/302013";
    public const string _302014 = "2d/image/sticker/302014";
    public const string _302015 = "2d/image/sticker/302015";
    public const string _302016 = "2d/image/sticker/302016";
    public const string _302017 = "2d/image/sticker/302017";
    public const string _302018 = "2d/image/sticker/302018";
    public const string _302019 = "2d/image/sticker/302019";
    public const string _302020 = "2d/image/sticker/302020";
    public const string _302021 = "2d/image/sticker/302021";
    public const string _302022 = "2d/image/sticker/302022";
    public const string _302023 = "2d/image/sticker/302023";
    public const string _302024 = "2d/image/sticker/302024";
    public const string _302025 = "2d/image/sticker/302025";
    public const string _302050 = "2d/image/sticker/302050";
    public const string _302051 = "2d/image/sticker/302051";
    public const string _302052 = "2d/image/sticker/302052";
    public const string _302053 = "2d/image/sticker/302053";
    public const string _302054 = "2d/image/sticker/302054";
    public const string _302055 = "2d/image/sticker/302055";
    public const string _302056 = "2d/image/sticker/302056";
    public const string _302057 = "2d/image/sticker/302057";
    public const string _302058 = "2d/image/sticker/302058";
    public const string _302059 = "2d/image/sticker/302059";
    public const string _302060 = "2d/image/sticker/302060";
    /// <summary>
    /// Three test keys close the underscore group: _302060 against _32x32 first differs at the
    /// third character, '0' below '2', and _32x32, _50x50 and _64x64 then order by their second
    /// character. Every identifier starting with '_' precedes every lowercase one, since '_' (0x5F)
    /// is below 'a' (0x61).
    /// </summary>
    public const string _32x32 = "2d/image/test/32x32";
    public const string _50x50 = "2d/image/test/50x50";
    public const string _64x64 = "2d/image/test/64x64";
    /// <summary>
    /// Names from here on start with a letter, so they carry no underscore; keys under
    /// cube/char/title are spread alphabetically among system keys instead of grouped by folder, so
    /// the folder has to be read from each value, not from position.
    /// </summary>
    public const string afraid = "2d/image/cube/char/title/afraid";
    public const string afraid2 = "2d/image/cube/char/title/afraid2";
    public const string apple_title = "2d/image/cube/char/title/apple_title";
    public const string around1 = "2d/image/cube/char/title/around1";
    public const string around2 = "2d/image/cube/char/title/around2";
    /// <summary>
    /// Two-state system images come as _00/_01 pairs, as with these arrows and the bar_*_00/_01
    /// entries; the members of a pair differ only in the final digits of both identifier and path.
    /// </summary>
    public const string arrow_l_00 = "2d/image/system/arrow_l_00";
    public const string arrow_l_01 = "2d/image/system/arrow_l_01";
    public const string arrow_r_00 = "2d/image/system/arrow_r_00";
    public const string arrow_r_01 = "2d/image/system/arrow_r_01";
    public const string bar_goro_00 = "2d/image/system/bar_goro_00";
    public const string bar_goro_01 = "2d/image/system/bar_goro_01";
    /// <summary>
    /// bar_icon01 to bar_icon03 number from 01 with no separator, unlike the bar_*_00 pairs, so
    /// code that builds names by pattern needs a separate rule for each series.
    /// </summary>
    public const string bar_icon01 = "2d/image/system/bar_icon01";
    public const string bar_icon02 = "2d/image/system/bar_icon02";
    public const string bar_icon03 = "2d/image/system/bar_icon03";
    public const string bar_load_00 = "2d/image/system/bar_load_00";
    public const string bar_load_01 = "2d/image/system/bar_load_01";
    public const string bar_option = "2d/image/system/bar_option";
    public const string bar_scroll_00 = "2d/image/system/bar_scroll_00";
    public const string bar_scroll_01 = "2d/image/system/bar_scroll_01";
    public const string bar_stage_00 = "2d/image/system/bar_stage_00";
    public const string bar_stage_01 = "2d/image/system/bar_stage_01";
    public const string bar_volume_00 = "2d/image/system/bar_volume_00";
    public const string bar_volume_01 = "2d/image/system/bar_volume_01";
    public const string base_title = "2d/image/cube/char/title/base_title";
    /// <summary>
    /// bg_minigame, frame_minigame2, minigame_bar, minigame_counter and window_minigame1 are
    /// ordered by their first word, so the minigame images are not contiguous in the list.
    /// </summary>
    public const string bg_minigame = "2d/image/system/bg_minigame";
    /// <summary>
    /// bg_world_01 to bg_world_07 form one series, as do world_01 to world_07 near the end;
    /// txt_world_01 runs further, to txt_world_17, so a world number above 7 selects a txt_world
    /// key with no bg_world or world counterpart.
    /// </summary>
    public const string bg_world_01 = "2d/image/system/bg_world_01";
    public const string bg_world_02 = "2d/image/system/bg_world_02";
    public const string bg_world_03 = "2d/image/system/bg_world_03";
    public const string bg_world_04 = "2d/image/system/bg_world_04";
    public const string bg_world_05 = "2d/image/system/bg_world_05";
    public const string bg_world_06 = "2d/image/system/bg_world_06";
    public const string bg_world_07 = "2d/image/system/bg_world_07";
    public const string blink = "2d/image/cube/char/title/blink";
    /// <summary>
    /// coin, coin_01, coin_02 and coin_counter are four separate keys; the unnumbered coin precedes
    /// coin_01 because it is a prefix of it.
    /// </summary>
    public const string coin = "2d/image/system/coin";
    public const string coin_01 = "2d/image/system/coin_01";
    public const string coin_02 = "2d/image/system/coin_02";
    public const string coin_counter = "2d/image/system/coin_counter";
    /// <summary>
    /// The collection_* keys come as tab and window pairs for character, cube and sticker, plus two
    /// numbered bases and an unsuffixed window, all under system.
    /// </summary>
    public const string collection_base_00 = "2d/image/system/collection_base_00";
    public const string collection_base_01 = "2d/image/system/collection_base_01";
    public const string collection_character_tab = "2d/image/system/collection_character_tab";
    public const string collection_character_window = "2d/image/system/collection_character_window";
    public const string collection_cube_tab = "2d/image/system/collection_cube_tab";
    public const string collection_cube_window = "2d/image/system/collection_cube_window";
    public const string collection_sticker_tab = "2d/image/system/collection_sticker_tab";
    public const string collection_sticker_window = "2d/image/system/collection_sticker_window";
    public const string collection_window = "2d/image/system/collection_window";
    /// <summary>
    /// Comic keys use a nested path, comic, then a subfolder named like the key's prefix, then the
    /// name; each subfolder holds pages 01 to 03, while comic_mist lies directly in the comic
    /// folder.
    /// </summary>
    public const string comic_cinnamoroll_01 = "2d/image/comic/comic_cinnamoroll/comic_cinnamoroll_01";
    public const string comic_cinnamoroll_02 = "2d/image/comic/comic_cinnamoroll/comic_cinnamoroll_02";
    public const string comic_cinnamoroll_03 = "2d/image/comic/comic_cinnamoroll/comic_cinnamoroll_03";
    public const string comic_kikirara_01 = "2d/image/comic/comic_kikirara/comic_kikirara_01";
    public const string comic_kikirara_02 = "2d/image/comic/comic_kikirara/comic_kikirara_02";
    public const string comic_kikirara_03 = "2d/image/comic/comic_kikirara/comic_kikirara_03";
    public const string comic_kirimi_01 = "2d/image/comic/comic_kirimi/comic_kirimi_01";
    public const string comic_kirimi_02 = "2d/image/comic/comic_kirimi/comic_kirimi_02";
    public const string comic_kirimi_03 = "2d/image/comic/comic_kirimi/comic_kirimi_03";
    public const string comic_kitty_01 = "2d/image/comic/comic_kitty/comic_kitty_01";
    public const string comic_kitty_02 = "2d/image/comic/comic_kitty/comic_kitty_02";
    public const string comic_kitty_03 = "2d/image/comic/comic_kitty/comic_kitty_03";
    public const string comic_kuromi_01 = "2d/image/comic/comic_kuromi/comic_kuromi_01";
    public const string comic_kuromi_02 = "2d/image/comic/comic_kuromi/comic_kuromi_02";
    public const string comic_kuromi_03 = "2d/image/comic/comic_kuromi/comic_kuromi_03";
    public const string comic_mist = "2d/image/comic/comic_mist";
    public const string comic_mymelody_01 = "2d/image/comic/comic_mymelody/comic_mymelody_01";
    public const string comic_mymelody_02 = "2d/image/comic/comic_mymelody/comic_mymelody_02";
    public const string comic_mymelody_03 = "2d/image/comic/comic_mymelody/comic_mymelody_03";
    public const string comic_pompom_01 = "2d/image/comic/comic_pompom/comic_pompom_01";
    public const string comic_pompom_02 = "2d/image/comic/comic_pompom/comic_pompom_02";
    public const string comic_pompom_03 = "2d/image/comic/comic_pompom/comic_pompom_03";
    public const string copyright = "2d/image/system/copyright";
    /// <summary>
    /// crane_arm numbers from 01, not 00 as the arrow and bar pairs do, so a zero-based index has
    /// to be offset by one to reach these keys.
    /// </summary>
    public const string crane_arm_01 = "2d/image/system/crane_arm_01";
    public const string crane_arm_02 = "2d/image/system/crane_arm_02";
    public const string doui_no = "2d/image/system/doui_no";
    public const string doui_yes = "2d/image/system/doui_yes";
    public const string frame_minigame2 = "2d/image/system/frame_minigame2";
    public const string get_s_txt = "2d/image/system/get_s_txt";
    public const string heart_title = "2d/image/cube/char/title/heart_title";
    /// <summary>
    /// Help keys sort as strings, not numbers: help_015 and help_016 come first because '0' is
    /// below '1', and help_10 to help_19 sit between help_1 and help_2. A page number therefore
    /// maps to a key by building help_ plus the number, not by array position; note that help_015
    /// and help_15 are distinct keys.
    /// </summary>
    public const string help_015 = "2d/image/help/help_015";
    public const string help_016 = "2d/image/help/help_016";
    public const string help_1 = "2d/image/help/help_1";
    public const string help_10 = "2d/image/help/help_10";
    public const string help_11 = "2d/image/help/help_11";
    public const string help_12 = "2d/image/help/help_12";
    public const string help_13 = "2d/image/help/help_13";
    public const string help_14 = "2d/image/help/help_14";
    public const string help_15 = "2d/image/help/help_15";
    public const string help_16 = "2d/image/help/help_16";
    public const string help_17 = "2d/image/help/help_17";
    public const string help_18 = "2d/image/help/help_18";
    public const string help_19 = "2d/image/help/help_19";
    public const string help_2 = "2d/image/help/help_2";
    public const string help_20 = "2d/image/help/help_20";
    public const string help_21 = "2d/image/help/help_21";
    public const string help_22 = "2d/image/help/help_22";
    public const string help_23 = "2d/image/help/help_23";
    public const string help_24 = "2d/image/help/help_24";
    public const string help_25 = "2d/image/help/help_25";
    public const string help_26 = "2d/image/help/help_26";
    public const string help_27 = "2d/image/help/help_27";
    public const string help_28 = "2d/image/help/help_28";
    public const string help_29 = "2d/image/help/help_29";
    public const string help_3 = "2d/image/help/help_3";
    public const string help_30 = "2d/image/help/help_30";
    public const string help_31 = "2d/image/help/help_31";
    public const string help_32 = "2d/image/help/help_32";
    public const string help_33 = "2d/image/help/help_33";
    public const string help_34 = "2d/image/help/help_34";
    public const string help_35 = "2d/image/help/help_35";
    public const string help_36 = "2d/image/help/help_36";
    public const string help_37 = "2d/image/help/help_37";
    public const string help_38 = "2d/image/help/help_38";
    /// <summary>
    /// help_38_01 falls between help_38 and help_39 because help_38 is its prefix; it is the only
    /// help key with a second number.
    /// </summary>
    public const string help_38_01 = "2d/image/help/help_38_01";
    public const string help_39 = "2d/image/help/help_39";
    public const string help_4 = "2d/image/help/help_4";
    public const string help_5 = "2d/image/help/help_5";
    public const string help_6 = "2d/image/help/help_6";
    public const string help_7 = "2d/image/help/help_7";
    public const string help_8 = "2d/image/help/help_8";
    public const string help_9 = "2d/image/help/help_9";
    public const string home_bg = "2d/image/system/home_bg";
    public const string home_frame = "2d/image/system/home_frame";
    public const string hp_logo = "2d/image/system/hp_logo";
    /// <summary>
    /// Each icon_* key is a separate system image; icon_continue, icon_hard and icon_normal come as
    /// _00 to _02 sets, while icon_close01 and icon_modoru01 append digits straight onto their base
    /// name.
    /// </summary>
    public const string icon_album = "2d/image/system/icon_album";
    public const string icon_back = "2d/image/system/icon_back";
    public const string icon_close = "2d/image/system/icon_close";
    public const string icon_close01 = "2d/image/system/icon_close01";
    public const string icon_collection = "2d/image/system/icon_collection";
    public const string icon_continue_00 = "2d/image/system/icon_continue_00";
    public const string icon_continue_01 = "2d/image/system/icon_continue_01";
    public const string icon_continue_02 = "2d/image/system/icon_continue_02";
    public const string icon_create = "2d/image/system/icon_create";
    public const string icon_delete = "2d/image/system/icon_delete";
    public const string icon_fall = "2d/image/system/icon_fall";
    public const string icon_finger = "2d/image/system/icon_finger";
    public const string icon_finish = "2d/image/system/icon_finish";
    public const string icon_goods = "2d/image/system/icon_goods";
    public const string icon_hagasu = "2d/image/system/icon_hagasu";
    public const string icon_hard_00 = "2d/image/system/icon_hard_00";
    public const string icon_hard_01 = "2d/image/system/icon_hard_01";
    public const string icon_hard_02 = "2d/image/system/icon_hard_02";
    public const string icon_help = "2d/image/system/icon_help";
    public const string icon_hkw = "2d/image/system/icon_hkw";
    public const string icon_home = "2d/image/system/icon_home";
    public const string icon_ido = "2d/image/system/icon_ido";
    public const string icon_info = "2d/image/system/icon_info";
    public const string icon_kettei = "2d/image/system/icon_kettei";
    public const string icon_magic = "2d/image/system/icon_magic";
    public const string icon_menu = "2d/image/system/icon_menu";
    public const string icon_modoru = "2d/image/system/icon_modoru";
    public const string icon_modoru01 = "2d/image/system/icon_modoru01";
    public const string icon_modosu = "2d/image/system/icon_modosu";
    public const string icon_no = "2d/image/system/icon_no";
    public const string icon_normal_00 = "2d/image/system/icon_normal_00";
    public const string icon_normal_01 = "2d/image/system/icon_normal_01";
    public const string icon_normal_02 = "2d/image/system/icon_normal_02";
    public const string icon_option = "2d/image/system/icon_option";
    /// <summary>
    /// Keys with an _l suffix (this one, and title_challenge_l, title_edit_l, title_qr_l,
    /// title_story_l later) each sit directly after their unsuffixed base, since the base is their
    /// prefix.
    /// </summary>
    public const string icon_option_l = "2d/image/system/icon_option_l";
    public const string icon_play = "2d/image/system/icon_play";
    public const string icon_play_finish = "2d/image/system/icon_play_finish";
    public const string icon_retry = "2d/image/system/icon_retry";
    public const string icon_riyokiyaku = "2d/image/system/icon_riyokiyaku";
    public const string icon_satsuei_00 = "2d/image/system/icon_satsuei_00";
    public const string icon_satsuei_01 = "2d/image/system/icon_satsuei_01";
    public const string icon_save = "2d/image/system/icon_save";
    public const string icon_shere = "2d/image/system/icon_shere";
    public const string icon_shop = "2d/image/system/icon_shop";
    public const string icon_skip = "2d/image/system/icon_skip";
    public const string icon_stamp = "2d/image/system/icon_stamp";
    public const string icon_start = "2d/image/system/icon_start";
    public const string icon_sticker = "2d/image/system/icon_sticker";
    /// <summary>
    /// icon_sticker, icon_sticker_b and icon_sticker_g are three separate keys; the one-letter
    /// suffixes are kept exactly as in the file names.
    /// </summary>
    public const string icon_sticker_b = "2d/image/system/icon_sticker_b";
    public const string icon_sticker_g = "2d/image/system/icon_sticker_g";
    public const string icon_stop = "2d/image/system/icon_stop";
    public const string icon_story_book = "2d/image/system/icon_story_book";
    public const string icon_sw = "2d/image/system/icon_sw";
    public const string icon_tanmatsu = "2d/image/system/icon_tanmatsu";
    public const string icon_tap_next = "2d/image/system/icon_tap_next";
    public const string icon_ticket = "2d/image/system/icon_ticket";
    public const string icon_world_back = "2d/image/system/icon_world_back";
    public const string icon_yameru = "2d/image/system/icon_yameru";
    public const string icon_yes = "2d/image/system/icon_yes";
    public const string icon_zenkeshi = "2d/image/system/icon_zenkeshi";
    public const string image_nodata = "2d/image/system/image_nodata";
    /// <summary>
    /// Title-folder series such as jump1 to jump3, laugh1 and laugh2, and sleep1 to sleep4 number
    /// from 1 without zero padding, unlike the padded system series.
    /// </summary>
    public const string jump1 = "2d/image/cube/char/title/jump1";
    public const string jump2 = "2d/image/cube/char/title/jump2";
    public const string jump3 = "2d/image/cube/char/title/jump3";
    public const string kiyaku = "2d/image/system/kiyaku";
    public const string korokoro_loading = "2d/image/system/korokoro_loading";
    public const string laugh1 = "2d/image/cube/char/title/laugh1";
    public const string laugh2 = "2d/image/cube/char/title/laugh2";
    public const string login = "2d/image/system/login";
    /// <summary>
    /// message_window has no number while its siblings start at 02, so the series reads
    /// message_window, message_window02, message_window03, message_window04.
    /// </summary>
    public const string message_window = "2d/image/system/message_window";
    public const string message_window02 = "2d/image/system/message_window02";
    public const string message_window03 = "2d/image/system/message_window03";
    public const string message_window04 = "2d/image/system/message_window04";
    public const string minigame_bar = "2d/image/system/minigame_bar";
    public const string minigame_counter = "2d/image/system/minigame_counter";
    /// <summary>
    /// mode_challenge, mode_edit, mode_qr and mode_story share their last word with
    /// title_challenge, title_edit, title_qr and title_story; mode_tsundecube has no title_
    /// counterpart, only the shop_ title key with the same word.
    /// </summary>
    public const string mode_challenge = "2d/image/system/mode_challenge";
    public const string mode_edit = "2d/image/system/mode_edit";
    public const string mode_qr = "2d/image/system/mode_qr";
    public const string mode_story = "2d/image/system/mode_story";
    public const string mode_tsundecube = "2d/image/system/mode_tsundecube";
    public const string note_title = "2d/image/cube/char/title/note_title";
    public const string option_window = "2d/image/system/option_window";
    public const string page = "2d/image/system/page";
    /// <summary>
    /// photo_back runs from 00 to 06 while photo_window has only 00, so a shared index above 00
    /// finds no window key.
    /// </summary>
    public const string photo_back_00 = "2d/image/system/photo_back_00";
    public const string photo_back_01 = "2d/image/system/photo_back_01";
    public const string photo_back_02 = "2d/image/system/photo_back_02";
    public const string photo_back_03 = "2d/image/system/photo_back_03";
    public const string photo_back_04 = "2d/image/system/photo_back_04";
    public const string photo_back_05 = "2d/image/system/photo_back_05";
    public const string photo_back_06 = "2d/image/system/photo_back_06";
    public const string photo_window_00 = "2d/image/system/photo_window_00";
    public const string powered_by = "2d/image/system/powered_by";
    public const string qr_image = "2d/image/system/qr_image";
    public const string question = "2d/image/cube/char/title/question";
    /// <summary>
    /// This key is placed after question, outside identifier order, and the array keeps it in the
    /// same slot, so array positions follow declaration order rather than strict alphabetical
    /// order.
    /// </summary>
    public const string dradavan_logo = "2d/image/system/dradavan_logo";
    /// <summary>
    /// seal_* keys live in the same comic subfolders as the comic pages; their numbers vary per
    /// subfolder, some adding a _01_02 or a third _03_01 entry, and one comic subfolder has no seal
    /// keys at all.
    /// </summary>
    public const string seal_kikirara_01_01 = "2d/image/comic/comic_kikirara/seal_kikirara_01_01";
    public const string seal_kikirara_02_01 = "2d/image/comic/comic_kikirara/seal_kikirara_02_01";
    public const string seal_kirimi_01_01 = "2d/image/comic/comic_kirimi/seal_kirimi_01_01";
    public const string seal_kirimi_02_01 = "2d/image/comic/comic_kirimi/seal_kirimi_02_01";
    public const string seal_kitty_01_01 = "2d/image/comic/comic_kitty/seal_kitty_01_01";
    public const string seal_kitty_01_02 = "2d/image/comic/comic_kitty/seal_kitty_01_02";
    public const string seal_kitty_02_01 = "2d/image/comic/comic_kitty/seal_kitty_02_01";
    public const string seal_kuromi_01_01 = "2d/image/comic/comic_kuromi/seal_kuromi_01_01";
    public const string seal_kuromi_01_02 = "2d/image/comic/comic_kuromi/seal_kuromi_01_02";
    public const string seal_kuromi_02_01 = "2d/image/comic/comic_kuromi/seal_kuromi_02_01";
    public const string seal_kuromi_03_01 = "2d/image/comic/comic_kuromi/seal_kuromi_03_01";
    public const string seal_mymelody_01_01 = "2d/image/comic/comic_mymelody/seal_mymelody_01_01";
    public const string seal_mymelody_02_01 = "2d/image/comic/comic_mymelody/seal_mymelody_02_01";
    public const string seal_mymelody_03_01 = "2d/image/comic/comic_mymelody/seal_mymelody_03_01";
    public const string seal_pompom_01_01 = "2d/image/comic/comic_pompom/seal_pompom_01_01";
    public const string seal_pompom_02_01 = "2d/image/comic/comic_pompom/seal_pompom_02_01";
    public const string setti_window = "2d/image/system/setti_window";
    public const string shojun = "2d/image/system/shojun";
    public const string shop_coin_title = "2d/image/system/shop_coin_title";
    public const string shop_coin_window = "2d/image/system/shop_coin_window";
    public const string shop_tsundecube_title = "2d/image/system/shop_tsundecube_title";
    public const string slash_01 = "2d/image/system/slash_01";
    public const string slash_02 = "2d/image/system/slash_02";
    public const string sleep1 = "2d/image/cube/char/title/sleep1";
    public const string sleep2 = "2d/image/cube/char/title/sleep2";
    public const string sleep3 = "2d/image/cube/char/title/sleep3";
    public const string sleep4 = "2d/image/cube/char/title/sleep4";
    /// <summary>
    /// stageflag_00 to stageflag_03 is a four-key series starting at 00, separate from the
    /// bar_stage_00 and bar_stage_01 pair under bar_.
    /// </summary>
    public const string stageflag_00 = "2d/image/system/stageflag_00";
    public const string stageflag_01 = "2d/image/system/stageflag_01";
    public const string stageflag_02 = "2d/image/system/stageflag_02";
    public const string stageflag_03 = "2d/image/system/stageflag_03";
    public const string star_wink = "2d/image/cube/char/title/star_wink";
    /// <summary>
    /// Like collection_*, these come as tab and window pairs; the window_sticker_* keys near the
    /// end are other paths with the words reversed, so sticker_txt_window and window_sticker_txt
    /// are two distinct keys.
    /// </summary>
    public const string sticker_character_tab = "2d/image/system/sticker_character_tab";
    public const string sticker_character_window = "2d/image/system/sticker_character_window";
    public const string sticker_special_tab = "2d/image/system/sticker_special_tab";
    public const string sticker_special_window = "2d/image/system/sticker_special_window";
    public const string sticker_txt_tab = "2d/image/system/sticker_txt_tab";
    public const string sticker_txt_window = "2d/image/system/sticker_txt_window";
    public const string story_book_window = "2d/image/system/story_book_window";
    public const string story_button = "2d/image/system/story_button";
    public const string surprised1 = "2d/image/cube/char/title/surprised1";
    public const string surprised2 = "2d/image/cube/char/title/surprised2";
    public const string tab_satsuei = "2d/image/system/tab_satsuei";
    public const string tab_zisaku = "2d/image/system/tab_zisaku";
    /// <summary>
    /// Several words appear under title_, icon_ and window_ alike, for example title_album,
    /// icon_album and window_album; nothing in the class links them, so each must be named
    /// individually.
    /// </summary>
    public const string title_album = "2d/image/system/title_album";
    public const string title_challenge = "2d/image/system/title_challenge";
    public const string title_challenge_l = "2d/image/system/title_challenge_l";
    public const string title_collection = "2d/image/system/title_collection";
    public const string title_edit = "2d/image/system/title_edit";
    public const string title_edit_l = "2d/image/system/title_edit_l";
    public const string title_help = "2d/image/system/title_help";
    public const string title_info = "2d/image/system/title_info";
    public const string title_logo = "2d/image/system/title_logo";
    public const string title_menu = "2d/image/system/title_menu";
    public const string title_option = "2d/image/system/title_option";
    public const string title_qr = "2d/image/system/title_qr";
    public const string title_qr_l = "2d/image/system/title_qr_l";
    public const string title_shop = "2d/image/system/title_shop";
    public const string title_story = "2d/image/system/title_story";
    public const string title_story_book = "2d/image/system/title_story_book";
    public const string title_story_l = "2d/image/system/title_story_l";
    public const string title_tile = "2d/image/system/title_tile";
    public const string title_window = "2d/image/system/title_window";
    public const string tokuteishotorihiki = "2d/image/system/tokuteishotorihiki";
    public const string txt_bgm = "2d/image/system/txt_bgm";
    public const string txt_complete = "2d/image/system/txt_complete";
    public const string txt_continue = "2d/image/system/txt_continue";
    public const string txt_finish = "2d/image/system/txt_finish";
    public const string txt_game_over = "2d/image/system/txt_game_over";
    public const string txt_get = "2d/image/system/txt_get";
    public const string txt_get01 = "2d/image/system/txt_get01";
    /// <summary>
    /// txt_name_00 to txt_name_16 are zero-padded to two digits, with txt_name_0304 between _03 and
    /// _04 because _03 is its prefix; formatting a number with two digits reaches every entry in
    /// the series except txt_name_0304.
    /// </summary>
    public const string txt_name_00 = "2d/image/system/txt_name_00";
    public const string txt_name_01 = "2d/image/system/txt_name_01";
    public const string txt_name_02 = "2d/image/system/txt_name_02";
    public const string txt_name_03 = "2d/image/system/txt_name_03";
    public const string txt_name_0304 = "2d/image/system/txt_name_0304";
    public const string txt_name_04 = "2d/image/system/txt_name_04";
    public const string txt_name_05 = "2d/image/system/txt_name_05";
    public const string txt_name_06 = "2d/image/system/txt_name_06";
    public const string txt_name_07 = "2d/image/system/txt_name_07";
    public const string txt_name_08 = "2d/image/system/txt_name_08";
    public const string txt_name_09 = "2d/image/system/txt_name_09";
    public const string txt_name_10 = "2d/image/system/txt_name_10";
    public const string txt_name_11 = "2d/image/system/txt_name_11";
    public const string txt_name_12 = "2d/image/system/txt_name_12";
    public const string txt_name_13 = "2d/image/system/txt_name_13";
    public const string txt_name_14 = "2d/image/system/txt_name_14";
    public const string txt_name_15 = "2d/image/system/txt_name_15";
    public const string txt_name_16 = "2d/image/system/txt_name_16";
    /// <summary>
    /// txt_new precedes txt_new_top as its prefix, as txt_get precedes txt_get01; get_s_txt,
    /// despite sharing words, sorts under g far above.
    /// </summary>
    public const string txt_new = "2d/image/system/txt_new";
    public const string txt_new_top = "2d/image/system/txt_new_top";
    public const string txt_pause = "2d/image/system/txt_pause";
    public const string txt_se = "2d/image/system/txt_se";
    public const string txt_settisu = "2d/image/system/txt_settisu";
    public const string txt_stage_clear = "2d/image/system/txt_stage_clear";
    public const string txt_tap_next = "2d/image/system/txt_tap_next";
    public const string txt_tap_start = "2d/image/system/txt_tap_start";
    /// <summary>
    /// The only path whose last segment holds a dot, txt_tap_start.t; a dot is not allowed in an
    /// identifier, so the constant uses '_' instead, making this the one identifier that is not a
    /// verbatim copy of its segment.
    /// </summary>
    public const string txt_tap_start_t = "2d/image/system/txt_tap_start.t";
    public const string txt_top = "2d/image/system/txt_top";
    public const string txt_world_01 = "2d/image/system/txt_world_01";
    public const string txt_world_02 = "2d/image/system/txt_world_02";
    public const string txt_world_03 = "2d/image/system/txt_world_03";
    public const string txt_world_04 = "2d/image/system/txt_world_04";
    public const string txt_world_05 = "2d/image/system/txt_world_05";
    public const string txt_world_06 = "2d/image/system/txt_world_06";
    public const string txt_world_07 = "2d/image/system/txt_world_07";
    public const string txt_world_08 = "2d/image/system/txt_world_08";
    public const string txt_world_09 = "2d/image/system/txt_world_09";
    public const string txt_world_10 = "2d/image/system/txt_world_10";
    public const string txt_world_11 = "2d/image/system/txt_world_11";
    public const string txt_world_12 = "2d/image/system/txt_world_12";
    public const string txt_world_13 = "2d/image/system/txt_world_13";
    public const string txt_world_14 = "2d/image/system/txt_world_14";
    public const string txt_world_15 = "2d/image/system/txt_world_15";
    public const string txt_world_16 = "2d/image/system/txt_world_16";
    public const string txt_world_17 = "2d/image/system/txt_world_17";
    /// <summary>
    /// txt_world_clear follows txt_world_17 because at the eleventh character '1' is below 'c'.
    /// </summary>
    public const string txt_world_clear = "2d/image/system/txt_world_clear";
    /// <summary>
    /// window_collection01 to window_collection03 number from 01 with no separator, unlike
    /// collection_base_00 and collection_base_01, so the two series cannot share one naming rule.
    /// </summary>
    public const string window_album = "2d/image/system/window_album";
    public const string window_character_counter = "2d/image/system/window_character_counter";
    public const string window_collection01 = "2d/image/system/window_collection01";
    public const string window_collection02 = "2d/image/system/window_collection02";
    public const string window_collection03 = "2d/image/system/window_collection03";
    public const string window_geme = "2d/image/system/window_geme";
    public const string window_help = "2d/image/system/window_help";
    public const string window_info = "2d/image/system/window_info";
    public const string window_minigame1 = "2d/image/system/window_minigame1";
    public const string window_photo = "2d/image/system/window_photo";
    public const string window_shop = "2d/image/system/window_shop";
    public const string window_sticker_character = "2d/image/system/window_sticker_character";
    public const string window_sticker_special = "2d/image/system/window_sticker_special";
    public const string window_sticker_txt = "2d/image/system/window_sticker_txt";
    public const string wink_title = "2d/image/cube/char/title/wink_title";
    /// <summary>
    /// world_01 to world_07 cover the same range as bg_world_01 to bg_world_07 and are the last
    /// constants before the array.
    /// </summary>
    public const string world_01 = "2d/image/system/world_01";
    public const string world_02 = "2d/image/system/world_02";
    public const string world_03 = "2d/image/system/world_03";
    public const string world_04 = "2d/image/system/world_04";
    public const string world_05 = "2d/image/system/world_05";
    public const string world_06 = "2d/image/system/world_06";
    public const string world_07 = "2d/image/system/world_07";
    /// <summary>
    /// Holds the same paths as the constants, written out again as literals in declaration order,
    /// so index order follows identifier order except at the logo key placed after question. Only
    /// the array reference is readonly; entries can be reassigned, but the constants above keep
    /// their values since they are compiled into callers. A key added above but not here is
    /// invisible to any code that enumerates this array.
    /// </summary>
    public static readonly string[] all = {
            "2d/image/cube/char/00",
            "2d/image/cube/stage/000_0",
            "2d/image/cube/stage/000_1",
            "2d/image/cube/stage/000_2",
            "2d/image/cube/stage/000_3",
            "2d/image/cube/stage/000_4",
            "2d/image/cube/stage/000_5",
            "2d/image/cube/stage/001_0",
            "2d/image/cube/stage/001_1",
            "2d/image/cube/stage/001_2",
            "2d/image/cube/stage/001_3",
            "2d/image/cube/stage/001_4",
            "2d/image/cube/stage/001_5",
            "2d/image/cube/stage/002_0",
            "2d/image/cube/stage/002_1",
            "2d/image/cube/stage/002_2",
            "2d/image/cube/stage/002_3",
            "2d/image/cube/stage/002_4",
            "2d/image/cube/stage/002_5",
            "2d/image/cube/stage/003_0",
            "2d/image/cube/stage/003_1",
            "2d/image/cube/stage/003_2",
            "2d/image/cube/stage/003_3",
            "2d/image/cube/stage/003_4",
            "2d/image/cube/stage/003_5",
            "2d/image/cube/stage/005_0",
            "2d/image/cube/stage/005_1",
            "2d/image/cube/stage/005_2",
            "2d/image/cube/stage/005_3",
            "2d/image/cube/stage/005_4",
            "2d/image/cube/stage/005_5",
            "2d/image/cube/stage/006_0",
            "2d/image/cube/stage/006_1",
            "2d/image/cube/stage/006_2",
            "2d/image/cube/stage/006_3",
            "2d/image/cube/stage/006_4",
            "2d/image/cube/stage/006_5",
            "2d/image/cube/stage/007_0",
            "2d/image/cube/stage/007_1",
            "2d/image/cube/stage/007_2",
            "2d/image/cube/stage/007_3",
            "2d/image/cube/stage/007_4",
            "2d/image/cube/stage/007_5",
            "2d/image/cube/stage/008_0",
            "2d/image/cube/stage/008_1",
            "2d/image/cube/stage/008_2",
            "2d/image/cube/stage/008_3",
            "2d/image/cube/stage/008_4",
            "2d/image/cube/stage/008_5",
            "2d/image/cube/stage/009_0",
            "2d/image/cube/stage/009_1",
            "2d/image/cube/stage/009_2",
            "2d/image/cube/stage/009_3",
            "2d/image/cube/stage/009_4",
            "2d/image/cube/stage/009_5",
            "2d/image/cube/char/00_b",
            "2d/image/cube/char/01",
            "2d/image/cube/stage/010_0",
            "2d/image/cube/stage/010_1",
            "2d/image/cube/stage/010_2",
            "2d/image/cube/stage/010_3",
            "2d/image/cube/stage/010_4",
            "2d/image/cube/stage/010_5",
            "2d/image/cube/stage/011_0",
            "2d/image/cube/stage/011_1",
            "2d/image/cube/stage/011_2",
            "2d/image/cube/stage/011_3",
            "2d/image/cube/stage/011_4",
            "2d/image/cube/stage/011_5",
            "2d/image/system/0123456789",
            "2d/image/system/0123456789_b",
            "2d/image/system/0123456789_c",
            "2d/image/cube/stage/012_0",
            "2d/image/cube/stage/012_1",
            "2d/image/cube/stage/012_2",
            "2d/image/cube/stage/012_3",
            "2d/image/cube/stage/012_4",
            "2d/image/cube/stage/012_5",
            "2d/image/cube/stage/013_0",
            "2d/image/cube/stage/013_1",
            "2d/image/cube/stage/013_2",
            "2d/image/cube/stage/013_3",
            "2d/image/cube/stage/013_4",
            "2d/image/cube/stage/013_5",
            "2d/image/cube/stage/014_0",
            "2d/image/cube/stage/014_1",
            "2d/image/cube/stage/014_2",
            "2d/image/cube/stage/014_3",
            "2d/image/cube/stage/014_4",
            "2d/image/cube/stage/014_5",
            "2d/image/cube/stage/015_0",
            "2d/image/cube/stage/015_1",
            "2d/image/cube/stage/015_2",
            "2d/image/cube/stage/015_3",
            "2d/image/cube/stage/015_4",
            "2d/image/cube/stage/015_5",
            "2d/image/cube/stage/016_0",
            "2d/image/cube/stage/016_1",
            "2d/image/cube/stage/016_2",
            "2d/image/cube/stage/016_3",
            "2d/image/cube/stage/016_4",
            "2d/image/cube/stage/016_5",
            "2d/image/cube/char/01_b",
            "2d/image/cube/char/02",
            "2d/image/cube/char/02_b",
            "2d/image/cube/char/03",
            "2d/image/cube/char/03_b",
            "2d/image/cube/char/04",
            "2d/image/cube/char/04_b",
            "2d/image/cube/char/05",
            "2d/image/cube/char/05_b",
            "2d/image/cube/char/06",
            "2d/image/cube/char/06_b",
            "2d/image/cube/char/07",
            "2d/image/cube/char/07_b",
            "2d/image/sticker/100100",
            "2d/image/sticker/100101",
            "2d/image/sticker/100102",
            "2d/image/sticker/100103",
            "2d/image/sticker/100104",
            "2d/image/sticker/100105",
            "2d/image/sticker/100106",
            "2d/image/sticker/100107",
            "2d/image/sticker/100108",
            "2d/image/sticker/100109",
            "2d/image/sticker/100110",
            "2d/image/sticker/100111",
            "2d/image/sticker/100120",
            "2d/image/sticker/100121",
            "2d/image/sticker/100122",
            "2d/image/sticker/100123",
            "2d/image/sticker/100124",
            "2d/image/sticker/100125",
            "2d/image/sticker/100126",
            "2d/image/sticker/100127",
            "2d/image/sticker/100128",
            "2d/image/sticker/100129",
            "2d/image/sticker/100130",
            "2d/image/sticker/100131",
            "2d/image/test/100x100",
            "2d/image/sticker/101000",
            "2d/image/sticker/101001",
            "2d/image/sticker/101002",
            "2d/image/sticker/101003",
            "2d/image/sticker/101004",
            "2d/image/sticker/101005",
            "2d/image/sticker/101010",
            "2d/image/sticker/101011",
            "2d/image/sticker/102100",
            "2d/image/sticker/102101",
            "2d/image/sticker/102102",
            "2d/image/sticker/103000",
            "2d/image/sticker/103001",
            "2d/image/sticker/103002",
            "2d/image/sticker/103003",
            "2d/image/sticker/103010",
            "2d/image/sticker/103011",
            "2d/image/sticker/103012",
            "2d/image/sticker/103100",
            "2d/image/sticker/103101",
            "2d/image/sticker/103102",
            "2d/image/sticker/103103",
            "2d/image/sticker/103104",
            "2d/image/sticker/103110",
            "2d/image/sticker/103111",
            "2d/image/sticker/103112",
            "2d/image/sticker/104100",
            "2d/image/sticker/104101",
            "2d/image/sticker/104110",
            "2d/image/sticker/104111",
            "2d/image/test/10x10",
            "2d/image/sticker/110100",
            "2d/image/sticker/110101",
            "2d/image/sticker/110102",
            "2d/image/sticker/110103",
            "2d/image/sticker/110104",
            "2d/image/sticker/110105",
            "2d/image/sticker/110106",
            "2d/image/sticker/110107",
            "2d/image/sticker/110108",
            "2d/image/sticker/110109",
            "2d/image/sticker/110110",
            "2d/image/sticker/110111",
            "2d/image/sticker/110120",
            "2d/image/sticker/110121",
            "2d/image/sticker/110122",
            "2d/image/sticker/110123",
            "2d/image/sticker/110124",
            "2d/image/sticker/110125",
            "2d/image/sticker/110126",
            "2d/image/sticker/110127",
            "2d/image/sticker/110128",
            "2d/image/sticker/110129",
            "2d/image/sticker/110130",
            "2d/image/sticker/110131",
            "2d/image/sticker/111000",
            "2d/image/sticker/111001",
            "2d/image/sticker/111002",
            "2d/image/sticker/111003",
            "2d/image/sticker/111004",
            "2d/image/sticker/111005",
            "2d/image/sticker/111010",
            "2d/image/sticker/112100",
            "2d/image/sticker/112101",
            "2d/image/sticker/112102",
            "2d/image/sticker/113000",
            "2d/image/sticker/113001",
            "2d/image/sticker/113002",
            "2d/image/sticker/113003",
            "2d/image/sticker/113010",
            "2d/image/sticker/113011",
            "2d/image/sticker/113012",
            "2d/image/sticker/113100",
            "2d/image/sticker/113101",
            "2d/image/sticker/113102",
            "2d/image/sticker/113103",
            "2d/image/sticker/113104",
            "2d/image/sticker/113110",
            "2d/image/sticker/113111",
            "2d/image/sticker/113112",
            "2d/image/sticker/114100",
            "2d/image/sticker/114101",
            "2d/image/sticker/114110",
            "2d/image/sticker/114111",
            "2d/image/sticker/120100",
            "2d/image/sticker/120101",
            "2d/image/sticker/120102",
            "2d/image/sticker/120103",
            "2d/image/sticker/120104",
            "2d/image/sticker/120105",
            "2d/image/sticker/120106",
            "2d/image/sticker/120107",
            "2d/image/sticker/120108",
            "2d/image/sticker/120109",
            "2d/image/sticker/120110",
            "2d/image/sticker/120111",
            "2d/image/sticker/120120",
            "2d/image/sticker/120121",
            "2d/image/sticker/120122",
            "2d/image/sticker/120123",
            "2d/image/sticker/120124",
            "2d/image/sticker/120125",
            "2d/image/sticker/120126",
            "2d/image/sticker/120127",
            "2d/image/sticker/120128",
            "2d/image/sticker/120129",
            "2d/image/sticker/120130",
            "2d/image/sticker/120131",
            "2d/image/sticker/121000",
            "2d/image/sticker/121001",
            "2d/image/sticker/121002",
            "2d/image/sticker/121003",
            "2d/image/sticker/121004",
            "2d/image/sticker/121005",
            "2d/image/sticker/121010",
            "2d/image/sticker/122100",
            "2d/image/sticker/122101",
            "2d/image/sticker/122102",
            "2d/image/sticker/123000",
            "2d/image/sticker/123001",
            "2d/image/sticker/123002",
            "2d/image/sticker/123003",
            "2d/image/sticker/123010",
            "2d/image/sticker/123011",
            "2d/image/sticker/123012",
            "2d/image/sticker/123100",
            "2d/image/sticker/123101",
            "2d/image/sticker/123102",
            "2d/image/sticker/123103",
            "2d/image/sticker/123104",
            "2d/image/sticker/123110",
            "2d/image/sticker/123111",
            "2d/image/sticker/123112",
            "2d/image/sticker/124100",
            "2d/image/sticker/124101",
            "2d/image/sticker/124110",
            "2d/image/sticker/124111",
            "2d/image/test/128x128",
            "2d/image/sticker/130100",
            "2d/image/sticker/130101",
            "2d/image/sticker/130102",
            "2d/image/sticker/130103",
            "2d/image/sticker/130104",
            "2d/image/sticker/130105",
            "2d/image/sticker/130106",
            "2d/image/sticker/130107",
            "2d/image/sticker/130108",
            "2d/image/sticker/130109",
            "2d/image/sticker/130110",
            "2d/image/sticker/130111",
            "2d/image/sticker/130120",
            "2d/image/sticker/130121",
            "2d/image/sticker/130122",
            "2d/image/sticker/130123",
            "2d/image/sticker/130124",
            "2d/image/sticker/130125",
            "2d/image/sticker/130126",
            "2d/image/sticker/130127",
            "2d/image/sticker/130128",
            "2d/image/sticker/130129",
            "2d/image/sticker/130130",
            "2d/image/sticker/130131",
            "2d/image/sticker/131000",
            "2d/image/sticker/131001",
            "2d/image/sticker/131002",
            "2d/image/sticker/131003",
            "2d/image/sticker/131004",
            "2d/image/sticker/131005",
            "2d/image/sticker/131010",
            "2d/image/sticker/132100",
            "2d/image/sticker/132101",
            "2d/image/sticker/132102",
            "2d/image/sticker/132110",
            "2d/image/sticker/132111",
            "2d/image/sticker/132112",
            "2d/image/sticker/133000",
            "2d/image/sticker/133001",
            "2d/image/sticker/133002",
            "2d/image/sticker/133003",
            "2d/image/sticker/133010",
            "2d/image/sticker/133011",
            "2d/image/sticker/133012",
            "2d/image/sticker/133020",
            "2d/image/sticker/133021",
            "2d/image/sticker/133022",
            "2d/image/sticker/133023",
            "2d/image/sticker/133100",
            "2d/image/sticker/133101",
            "2d/image/sticker/133102",
            "2d/image/sticker/133103",
            "2d/image/sticker/133104",
            "2d/image/sticker/133110",
            "2d/image/sticker/133111",
            "2d/image/sticker/133112",
            "2d/image/sticker/133121",
            "2d/image/sticker/133122",
            "2d/image/sticker/133123",
            "2d/image/sticker/133124",
            "2d/image/sticker/133125",
            "2d/image/sticker/133130",
            "2d/image/sticker/133131",
            "2d/image/sticker/133132",
            "2d/image/sticker/134100",
            "2d/image/sticker/134101",
            "2d/image/sticker/134110",
            "2d/image/sticker/134111",
            "2d/image/sticker/150100",
            "2d/image/sticker/150101",
            "2d/image/sticker/150102",
            "2d/image/sticker/150103",
            "2d/image/sticker/150104",
            "2d/image/sticker/150105",
            "2d/image/sticker/150106",
            "2d/image/sticker/150107",
            "2d/image/sticker/150108",
            "2d/image/sticker/150109",
            "2d/image/sticker/150110",
            "2d/image/sticker/150111",
            "2d/image/sticker/150120",
            "2d/image/sticker/150121",
            "2d/image/sticker/150122",
            "2d/image/sticker/150123",
            "2d/image/sticker/150124",
            "2d/image/sticker/150125",
            "2d/image/sticker/150126",
            "2d/image/sticker/150127",
            "2d/image/sticker/150128",
            "2d/image/sticker/150129",
            "2d/image/sticker/150130",
            "2d/image/sticker/150131",
            "2d/image/sticker/151000",
            "2d/image/sticker/151001",
            "2d/image/sticker/151002",
            "2d/image/sticker/151003",
            "2d/image/sticker/151004",
            "2d/image/sticker/151005",
            "2d/image/sticker/151010",
            "2d/image/sticker/152100",
            "2d/image/sticker/152101",
            "2d/image/sticker/152102",
            "2d/image/sticker/153000",
            "2d/image/sticker/153001",
            "2d/image/sticker/153002",
            "2d/image/sticker/153003",
            "2d/image/sticker/153010",
            "2d/image/sticker/153011",
            "2d/image/sticker/153012",
            "2d/image/sticker/153100",
            "2d/image/sticker/153101",
            "2d/image/sticker/153102",
            "2d/image/sticker/153103",
            "2d/image/sticker/153104",
            "2d/image/sticker/153110",
            "2d/image/sticker/153111",
            "2d/image/sticker/153112",
            "2d/image/sticker/154100",
            "2d/image/sticker/154101",
            "2d/image/sticker/154110",
            "2d/image/sticker/154111",
            "2d/image/sticker/160100",
            "2d/image/sticker/160101",
            "2d/image/sticker/160102",
            "2d/image/sticker/160103",
            "2d/image/sticker/160104",
            "2d/image/sticker/160105",
            "2d/image/sticker/160106",
            "2d/image/sticker/160107",
            "2d/image/sticker/160108",
            "2d/image/sticker/160109",
            "2d/image/sticker/160110",
            "2d/image/sticker/160111",
            "2d/image/sticker/160120",
            "2d/image/sticker/160121",
            "2d/image/sticker/160122",
            "2d/image/sticker/160123",
            "2d/image/sticker/160124",
            "2d/image/sticker/160125",
            "2d/image/sticker/160126",
            "2d/image/sticker/160127",
            "2d/image/sticker/160128",
            "2d/image/sticker/160129",
            "2d/image/sticker/160130",
            "2d/image/sticker/160131",
            "2d/image/sticker/161000",
            "2d/image/sticker/161001",
            "2d/image/sticker/161002",
            "2d/image/sticker/161003",
            "2d/image/sticker/161004",
            "2d/image/sticker/161005",
            "2d/image/sticker/161010",
            "2d/image/sticker/162100",
            "2d/image/sticker/162101",
            "2d/image/sticker/162102",
            "2d/image/sticker/163000",
            "2d/image/sticker/163001",
            "2d/image/sticker/163002",
            "2d/image/sticker/163003",
            "2d/image/sticker/163010",
            "2d/image/sticker/163011",
            "2d/image/sticker/163012",
            "2d/image/sticker/163100",
            "2d/image/sticker/163101",
            "2d/image/sticker/163102",
            "2d/image/sticker/163103",
            "2d/image/sticker/163104",
            "2d/image/sticker/163110",
            "2d/image/sticker/163111",
            "2d/image/sticker/163112",
            "2d/image/sticker/164100",
            "2d/image/sticker/164101",
            "2d/image/sticker/164110",
            "2d/image/sticker/164111",
            "2d/image/test/16x16",
            "2d/image/sticker/170100",
            "2d/image/sticker/170101",
            "2d/image/sticker/170102",
            "2d/image/sticker/170103",
            "2d/image/sticker/170104",
            "2d/image/sticker/170105",
            "2d/image/sticker/170106",
            "2d/image/sticker/170107",
            "2d/image/sticker/170108",
            "2d/image/sticker/170109",
            "2d/image/sticker/170110",
            "2d/image/sticker/170111",
            "2d/image/sticker/170120",
            "2d/image/sticker/170121",
            "2d/image/sticker/170122",
            "2d/image/sticker/170123",
            "2d/image/sticker/170124",
            "2d/image/sticker/170125",
            "2d/image/sticker/170126",
            "2d/image/sticker/170127",
            "2d/image/sticker/170128",
            "2d/image/sticker/170129",
            "2d/image/sticker/170130",
            "2d/image/sticker/170131",
            "2d/image/sticker/171000",
            "2d/image/sticker/171001",
            "2d/image/sticker/171002",
            "2d/image/sticker/171003",
            "2d/image/sticker/171004",
            "2d/image/sticker/171005",
            "2d/image/sticker/171010",
            "2d/image/sticker/172100",
            "2d/image/sticker/172101",
            "2d/image/sticker/172102",
            "2d/image/sticker/173000",
            "2d/image/sticker/173001",
            "2d/image/sticker/173002",
            "2d/image/sticker/173003",
            "2d/image/sticker/173010",
            "2d/image/sticker/173011",
            "2d/image/sticker/173012",
            "2d/image/sticker/173100",
            "2d/image/sticker/173101",
            "2d/image/sticker/173102",
            "2d/image/sticker/173103",
            "2d/image/sticker/173104",
            "2d/image/sticker/173110",
            "2d/image/sticker/173111",
            "2d/image/sticker/173112",
            "2d/image/sticker/174100",
            "2d/image/sticker/174101",
            "2d/image/sticker/174110",
            "2d/image/sticker/174111",
            "2d/image/sticker/302000",
            "2d/image/sticker/302001",
            "2d/image/sticker/302002",
            "2d/image/sticker/302003",
            "2d/image/sticker/302004",
            "2d/image/sticker/302005",
            "2d/image/sticker/302006",
            "2d/image/sticker/302007",
            "2d/image/sticker/302008",
            "2d/image/sticker/302009",
            "2d/image/sticker/302010",
            "2d/image/sticker/302011",
            "2d/image/sticker/302012",
            "2d/image/sticker/302013",
            "2d/image/sticker/302014",
            "2d/image/sticker/302015",
            "2d/image/sticker/302016",
            "2d/image/sticker/302017",
            "2d/image/sticker/302018",
            "2d/image/sticker/302019",
            "2d/image/sticker/302020",
            "2d/image/sticker/302021",
            "2d/image/sticker/302022",
            "2d/image/sticker/302023",
            "2d/image/sticker/302024",
            "2d/image/sticker/302025",
            "2d/image/sticker/302050",
            "2d/image/sticker/302051",
            "2d/image/sticker/302052",
            "2d/image/sticker/302053",
            "2d/image/sticker/302054",
            "2d/image/sticker/302055",
            "2d/image/sticker/302056",
            "2d/image/sticker/302057",
            "2d/image/sticker/302058",
            "2d/image/sticker/302059",
            "2d/image/sticker/302060",
            "2d/image/test/32x32",
            "2d/image/test/50x50",
            "2d/image/test/64x64",
            "2d/image/cube/char/title/afraid",
            "2d/image/cube/char/title/afraid2",
            "2d/image/cube/char/title/apple_title",
            "2d/image/cube/char/title/around1",
            "2d/image/cube/char/title/around2",
            "2d/image/system/arrow_l_00",
            "2d/image/system/arrow_l_01",
            "2d/image/system/arrow_r_00",
            "2d/image/system/arrow_r_01",
            "2d/image/system/bar_goro_00",
            "2d/image/system/bar_goro_01",
            "2d/image/system/bar_icon01",
            "2d/image/system/bar_icon02",
            "2d/image/system/bar_icon03",
            "2d/image/system/bar_load_00",
            "2d/image/system/bar_load_01",
            "2d/image/system/bar_option",
            "2d/image/system/bar_scroll_00",
            "2d/image/system/bar_scroll_01",
            "2d/image/system/bar_stage_00",
            "2d/image/system/bar_stage_01",
            "2d/image/system/bar_volume_00",
            "2d/image/system/bar_volume_01",
            "2d/image/cube/char/title/base_title",
            "2d/image/system/bg_minigame",
            "2d/image/system/bg_world_01",
            "2d/image/system/bg_world_02",
            "2d/image/system/bg_world_03",
            "2d/image/system/bg_world_04",
            "2d/image/system/bg_world_05",
            "2d/image/system/bg_world_06",
            "2d/image/system/bg_world_07",
            "2d/image/cube/char/title/blink",
            "2d/image/system/coin",
            "2d/image/system/coin_01",
            "2d/image/system/coin_02",
            "2d/image/system/coin_counter",
            "2d/image/system/collection_base_00",
            "2d/image/system/collection_base_01",
            "2d/image/system/collection_character_tab",
            "2d/image/system/collection_character_window",
            "2d/image/system/collection_cube_tab",
            "2d/image/system/collection_cube_window",
            "2d/image/system/collection_sticker_tab",
            "2d/image/system/collection_sticker_window",
            "2d/image/system/collection_window",
            "2d/image/comic/comic_cinnamoroll/comic_cinnamoroll_01",
            "2d/image/comic/comic_cinnamoroll/comic_cinnamoroll_02",
            "2d/image/comic/comic_cinnamoroll/comic_cinnamoroll_03",
            "2d/image/comic/comic_kikirara/comic_kikirara_01",
            "2d/image/comic/comic_kikirara/comic_kikirara_02",
            "2d/image/comic/comic_kikirara/comic_kikirara_03",
            "2d/image/comic/comic_kirimi/comic_kirimi_01",
            "2d/image/comic/comic_kirimi/comic_kirimi_02",
            "2d/image/comic/comic_kirimi/comic_kirimi_03",
            "2d/image/comic/comic_kitty/comic_kitty_01",
            "2d/image/comic/comic_kitty/comic_kitty_02",
            "2d/image/comic/comic_kitty/comic_kitty_03",
            "2d/image/comic/comic_kuromi/comic_kuromi_01",
            "2d/image/comic/comic_kuromi/comic_kuromi_02",
            "2d/image/comic/comic_kuromi/comic_kuromi_03",
            "2d/image/comic/comic_mist",
            "2d/image/comic/comic_mymelody/comic_mymelody_01",
            "2d/image/comic/comic_mymelody/comic_mymelody_02",
            "2d/image/comic/comic_mymelody/comic_mymelody_03",
            "2d/image/comic/comic_pompom/comic_pompom_01",
            "2d/image/comic/comic_pompom/comic_pompom_02",
            "2d/image/comic/comic_pompom/comic_pompom_03",
            "2d/image/system/copyright",
            "2d/image/system/crane_arm_01",
            "2d/image/system/crane_arm_02",
            "2d/image/system/doui_no",
            "2d/image/system/doui_yes",
            "2d/image/system/frame_minigame2",
            "2d/image/system/get_s_txt",
            "2d/image/cube/char/title/heart_title",
            "2d/image/help/help_015",
            "2d/image/help/help_016",
            "2d/image/help/help_1",
            "2d/image/help/help_10",
            "2d/image/help/help_11",
            "2d/image/help/help_12",
            "2d/image/help/help_13",
            "2d/image/help/help_14",
            "2d/image/help/help_15",
            "2d/image/help/help_16",
            "2d/image/help/help_17",
            "2d/image/help/help_18",
            "2d/image/help/help_19",
            "2d/image/help/help_2",
            "2d/image/help/help_20",
            "2d/image/help/help_21",
            "2d/image/help/help_22",
            "2d/image/help/help_23",
            "2d/image/help/help_24",
            "2d/image/help/help_25",
            "2d/image/help/help_26",
            "2d/image/help/help_27",
            "2d/image/help/help_28",
            "2d/image/help/help_29",
            "2d/image/help/help_3",
            "2d/image/help/help_30",
            "2d/image/help/help_31",
            "2d/image/help/help_32",
            "2d/image/help/help_33",
            "2d/image/help/help_34",
            "2d/image/help/help_35",
            "2d/image/help/help_36",
            "2d/image/help/help_37",
            "2d/image/help/help_38",
            "2d/image/help/help_38_01",
            "2d/image/help/help_39",
            "2d/image/help/help_4",
            "2d/image/help/help_5",
            "2d/image/help/help_6",
            "2d/image/help/help_7",
            "2d/image/help/help_8",
            "2d/image/help/help_9",
            "2d/image/system/home_bg",
            "2d/image/system/home_frame",
            "2d/image/system/hp_logo",
            "2d/image/system/icon_album",
            "2d/image/system/icon_back",
            "2d/image/system/icon_close",
            "2d/image/system/icon_close01",
            "2d/image/system/icon_collection",
            "2d/image/system/icon_continue_00",
            "2d/image/system/icon_continue_01",
            "2d/image/system/icon_continue_02",
            "2d/image/system/icon_create",
            "2d/image/system/icon_delete",
            "2d/image/system/icon_fall",
            "2d/image/system/icon_finger",
            "2d/image/system/icon_finish",
            "2d/image/system/icon_goods",
            "2d/image/system/icon_hagasu",
            "2d/image/system/icon_hard_00",
            "2d/image/system/icon_hard_01",
            "2d/image/system/icon_hard_02",
            "2d/image/system/icon_help",
            "2d/image/system/icon_hkw",
            "2d/image/system/icon_home",
            "2d/image/system/icon_ido",
            "2d/image/system/icon_info",
            "2d/image/system/icon_kettei",
            "2d/image/system/icon_magic",
            "2d/image/system/icon_menu",
            "2d/image/system/icon_modoru",
            "2d/image/system/icon_modoru01",
            "2d/image/system/icon_modosu",
            "2d/image/system/icon_no",
            "2d/image/system/icon_normal_00",
            "2d/image/system/icon_normal_01",
            "2d/image/system/icon_normal_02",
            "2d/image/system/icon_option",
            "2d/image/system/icon_option_l",
            "2d/image/system/icon_play",
            "2d/image/system/icon_play_finish",
            "2d/image/system/icon_retry",
            "2d/image/system/icon_riyokiyaku",
            "2d/image/system/icon_satsuei_00",
            "2d/image/system/icon_satsuei_01",
            "2d/image/system/icon_save",
            "2d/image/system/icon_shere",
            "2d/image/system/icon_shop",
            "2d/image/system/icon_skip",
            "2d/image/system/icon_stamp",
            "2d/image/system/icon_start",
            "2d/image/system/icon_sticker",
            "2d/image/system/icon_sticker_b",
            "2d/image/system/icon_sticker_g",
            "2d/image/system/icon_stop",
            "2d/image/system/icon_story_book",
            "2d/image/system/icon_sw",
            "2d/image/system/icon_tanmatsu",
            "2d/image/system/icon_tap_next",
            "2d/image/system/icon_ticket",
            "2d/image/system/icon_world_back",
            "2d/image/system/icon_yameru",
            "2d/image/system/icon_yes",
            "2d/image/system/icon_zenkeshi",
            "2d/image/system/image_nodata",
            "2d/image/cube/char/title/jump1",
            "2d/image/cube/char/title/jump2",
            "2d/image/cube/char/title/jump3",
            "2d/image/system/kiyaku",
            "2d/image/system/korokoro_loading",
            "2d/image/cube/char/title/laugh1",
            "2d/image/cube/char/title/laugh2",
            "2d/image/system/login",
            "2d/image/system/message_window",
            "2d/image/system/message_window02",
            "2d/image/system/message_window03",
            "2d/image/system/message_window04",
            "2d/image/system/minigame_bar",
            "2d/image/system/minigame_counter",
            "2d/image/system/mode_challenge",
            "2d/image/system/mode_edit",
            "2d/image/system/mode_qr",
            "2d/image/system/mode_story",
            "2d/image/system/mode_tsundecube",
            "2d/image/cube/char/title/note_title",
            "2d/image/system/option_window",
            "2d/image/system/page",
            "2d/image/system/photo_back_00",
            "2d/image/system/photo_back_01",
            "2d/image/system/photo_back_02",
            "2d/image/system/photo_back_03",
            "2d/image/system/photo_back_04",
            "2d/image/system/photo_back_05",
            "2d/image/system/photo_back_06",
            "2d/image/system/photo_window_00",
            "2d/image/system/powered_by",
            "2d/image/system/qr_image",
            "2d/image/cube/char/title/question",
            "2d/image/system/dradavan_logo",
            "2d/image/comic/comic_kikirara/seal_kikirara_01_01",
            "2d/image/comic/comic_kikirara/seal_kikirara_02_01",
            "2d/image/comic/comic_kirimi/seal_kirimi_01_01",
            "2d/image/comic/comic_kirimi/seal_kirimi_02_01",
            "2d/image/comic/comic_kitty/seal_kitty_01_01",
            "2d/image/comic/comic_kitty/seal_kitty_01_02",
            "2d/image/comic/comic_kitty/seal_kitty_02_01",
            "2d/image/comic/comic_kuromi/seal_kuromi_01_01",
            "2d/image/comic/comic_kuromi/seal_kuromi_01_02",
            "2d/image/comic/comic_kuromi/seal_kuromi_02_01",
            "2d/image/comic/comic_kuromi/seal_kuromi_03_01",
            "2d/image/comic/comic_mymelody/seal_mymelody_01_01",
            "2d/image/comic/comic_mymelody/seal_mymelody_02_01",
            "2d/image/comic/comic_mymelody/seal_mymelody_03_01",
            "2d/image/comic/comic_pompom/seal_pompom_01_01",
            "2d/image/comic/comic_pompom/seal_pompom_02_01",
            "2d/image/system/setti_window",
            "2d/image/system/shojun",
            "2d/image/system/shop_coin_title",
            "2d/image/system/shop_coin_window",
            "2d/image/system/shop_tsundecube_title",
            "2d/image/system/slash_01",
            "2d/image/system/slash_02",
            "2d/image/cube/char/title/sleep1",
            "2d/image/cube/char/title/sleep2",
            "2d/image/cube/char/title/sleep3",
            "2d/image/cube/char/title/sleep4",
            "2d/image/system/stageflag_00",
            "2d/image/system/stageflag_01",
            "2d/image/system/stageflag_02",
            "2d/image/system/stageflag_03",
            "2d/image/cube/char/title/star_wink",
            "2d/image/system/sticker_character_tab",
            "2d/image/system/sticker_character_window",
            "2d/image/system/sticker_special_tab",
            "2d/image/system/sticker_special_window",
            "2d/image/system/sticker_txt_tab",
            "2d/image/system/sticker_txt_window",
            "2d/image/system/story_book_window",
            "2d/image/system/story_button",
            "2d/image/cube/char/title/surprised1",
            "2d/image/cube/char/title/surprised2",
            "2d/image/system/tab_satsuei",
            "2d/image/system/tab_zisaku",
            "2d/image/system/title_album",
            "2d/image/system/title_challenge",
            "2d/image/system/title_challenge_l",
            "2d/image/system/title_collection",
            "2d/image/system/title_edit",
            "2d/image/system/title_edit_l",
            "2d/image/system/title_help",
            "2d/image/system/title_info",
            "2d/image/system/title_logo",
            "2d/image/system/title_menu",
            "2d/image/system/title_option",
            "2d/image/system/title_qr",
            "2d/image/system/title_qr_l",
            "2d/image/system/title_shop",
            "2d/image/system/title_story",
            "2d/image/system/title_story_book",
            "2d/image/system/title_story_l",
            "2d/image/system/title_tile",
            "2d/image/system/title_window",
            "2d/image/system/tokuteishotorihiki",
            "2d/image/system/txt_bgm",
            "2d/image/system/txt_complete",
            "2d/image/system/txt_continue",
            "2d/image/system/txt_finish",
            "2d/image/system/txt_game_over",
            "2d/image/system/txt_get",
            "2d/image/system/txt_get01",
            "2d/image/system/txt_name_00",
            "2d/image/system/txt_name_01",
            "2d/image/system/txt_name_02",
            "2d/image/system/txt_name_03",
            "2d/image/system/txt_name_0304",
            "2d/image/system/txt_name_04",
            "2d/image/system/txt_name_05",
            "2d/image/system/txt_name_06",
            "2d/image/system/txt_name_07",
            "2d/image/system/txt_name_08",
            "2d/image/system/txt_name_09",
            "2d/image/system/txt_name_10",
            "2d/image/system/txt_name_11",
            "2d/image/system/txt_name_12",
            "2d/image/system/txt_name_13",
            "2d/image/system/txt_name_14",
            "2d/image/system/txt_name_15",
            "2d/image/system/txt_name_16",
            "2d/image/system/txt_new",
            "2d/image/system/txt_new_top",
            "2d/image/system/txt_pause",
            "2d/image/system/txt_se",
            "2d/image/system/txt_settisu",
            "2d/image/system/txt_stage_clear",
            "2d/image/system/txt_tap_next",
            "2d/image/system/txt_tap_start",
            "2d/image/system/txt_tap_start.t",
            "2d/image/system/txt_top",
            "2d/image/system/txt_world_01",
            "2d/image/system/txt_world_02",
            "2d/image/system/txt_world_03",
            "2d/image/system/txt_world_04",
            "2d/image/system/txt_world_05",
            "2d/image/system/txt_world_06",
            "2d/image/system/txt_world_07",
            "2d/image/system/txt_world_08",
            "2d/image/system/txt_world_09",
            "2d/image/system/txt_world_10",
            "2d/image/system/txt_world_11",
            "2d/image/system/txt_world_12",
            "2d/image/system/txt_world_13",
            "2d/image/system/txt_world_14",
            "2d/image/system/txt_world_15",
            "2d/image/system/txt_world_16",
            "2d/image/system/txt_world_17",
            "2d/image/system/txt_world_clear",
            "2d/image/system/window_album",
            "2d/image/system/window_character_counter",
            "2d/image/system/window_collection01",
            "2d/image/system/window_collection02",
            "2d/image/system/window_collection03",
            "2d/image/system/window_geme",
            "2d/image/system/window_help",
            "2d/image/system/window_info",
            "2d/image/system/window_minigame1",
            "2d/image/system/window_photo",
            "2d/image/system/window_shop",
            "2d/image/system/window_sticker_character",
            "2d/image/system/window_sticker_special",
            "2d/image/system/window_sticker_txt",
            "2d/image/cube/char/title/wink_title",
            "2d/image/system/world_01",
            "2d/image/system/world_02",
            "2d/image/system/world_03",
            "2d/image/system/world_04",
            "2d/image/system/world_05",
            "2d/image/system/world_06",
            "2d/image/system/world_07",
        };
}
