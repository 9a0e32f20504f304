/// <summary>
/// Gives each of 342 path-shaped strings a named constant and gathers them all into one array. Each
/// path has the form 3d/&lt;kind&gt;/&lt;three-digit group&gt;/&lt;name&gt;, where kind is
/// character or object. Each constant's name is its path with the 3d/ prefix dropped and every
/// slash turned into an underscore, so object_002_trap04 holds 3d/object/002/trap04. The class has
/// no methods and its only state is the array, so nothing depends on call order. Callers either
/// take one constant by name or walk the array to visit every path.
/// </summary>
public static class MeshId
{
    /// <summary>
    /// The character entries run from group 000 to 016, 17 constants in all, and each repeats its
    /// group number as the final segment, so character_007_007 holds 3d/character/007/007. Such a
    /// path can be rebuilt from an integer n as "3d/character/" + n.ToString("D3") + "/" +
    /// n.ToString("D3"); for n = 7 both parts format as 007. Because these are const fields, their
    /// text is copied into each compiled caller, so an edited value reaches only callers that are
    /// recompiled.
    /// </summary>
    public const string character_000_000 = "3d/character/000/000";
    public const string character_001_001 = "3d/character/001/001";
    public const string character_002_002 = "3d/character/002/002";
    public const string character_003_003 = "3d/character/003/003";
    public const string character_004_004 = "3d/character/004/004";
    public const string character_005_005 = "3d/character/005/005";
    public const string character_006_006 = "3d/character/006/006";
    public const string character_007_007 = "3d/character/007/007";
    public const string character_008_008 = "3d/character/008/008";
    public const string character_009_009 = "3d/character/009/009";
    public const string character_010_010 = "3d/character/010/010";
    public const string character_011_011 = "3d/character/011/011";
    public const string character_012_012 = "3d/character/012/012";
    public const string character_013_013 = "3d/character/013/013";
    public const string character_014_014 = "3d/character/014/014";
    public const string character_015_015 = "3d/character/015/015";
    public const string character_016_016 = "3d/character/016/016";
    /// <summary>
    /// Group 000 holds 20 entries: alarm, car00 to car02, object00 to object08, stage00 to stage03,
    /// train, and trap00 to trap01. Indexed suffixes are zero-padded to two digits, so car index 1
    /// is car01, not car1. Within each group the entries are declared in ascending order of their
    /// final segment (alarm, car, object, stage, train, trap), and the groups themselves ascend.
    /// That ordering carries over into the all array below.
    /// </summary>
    public const string object_000_alarm = "3d/object/000/alarm";
    public const string object_000_car00 = "3d/object/000/car00";
    public const string object_000_car01 = "3d/object/000/car01";
    public const string object_000_car02 = "3d/object/000/car02";
    public const string object_000_object00 = "3d/object/000/object00";
    public const string object_000_object01 = "3d/object/000/object01";
    public const string object_000_object02 = "3d/object/000/object02";
    public const string object_000_object03 = "3d/object/000/object03";
    public const string object_000_object04 = "3d/object/000/object04";
    public const string object_000_object05 = "3d/object/000/object05";
    public const string object_000_object06 = "3d/object/000/object06";
    public const string object_000_object07 = "3d/object/000/object07";
    public const string object_000_object08 = "3d/object/000/object08";
    public const string object_000_stage00 = "3d/object/000/stage00";
    public const string object_000_stage01 = "3d/object/000/stage01";
    public const string object_000_stage02 = "3d/object/000/stage02";
    public const string object_000_stage03 = "3d/object/000/stage03";
    public const string object_000_train = "3d/object/000/train";
    public const string object_000_trap00 = "3d/object/000/trap00";
    public const string object_000_trap01 = "3d/object/000/trap01";
    /// <summary>
    /// Group 001 also holds 20 entries, but its object run stops at object06 and its trap run
    /// reaches trap03. So group 001 has no object07 entry, although group 000 does. Each group has
    /// its own suffix counts, and code that walks indices has to take the range from the constants
    /// present rather than assume one range for every group.
    /// </summary>
    public const string object_001_alarm = "3d/object/001/alarm";
    public const string object_001_car00 = "3d/object/001/car00";
    public const string object_001_car01 = "3d/object/001/car01";
    public const string object_001_car02 = "3d/object/001/car02";
    public const string object_001_object00 = "3d/object/001/object00";
    public const string object_001_object01 = "3d/object/001/object01";
    public const string object_001_object02 = "3d/object/001/object02";
    public const string object_001_object03 = "3d/object/001/object03";
    public const string object_001_object04 = "3d/object/001/object04";
    public const string object_001_object05 = "3d/object/001/object05";
    public const string object_001_object06 = "3d/object/001/object06";
    public const string object_001_stage00 = "3d/object/001/stage00";
    public const string object_001_stage01 = "3d/object/001/stage01";
    public const string object_001_stage02 = "3d/object/001/stage02";
    public const string object_001_stage03 = "3d/object/001/stage03";
    public const string object_001_train = "3d/object/001/train";
    public const string object_001_trap00 = "3d/object/001/trap00";
    public const string object_001_trap01 = "3d/object/001/trap01";
    public const string object_001_trap02 = "3d/object/001/trap02";
    public const string object_001_trap03 = "3d/object/001/trap03";
    /// <summary>
    /// Group 002 has 26 entries. Its object run, object00 to object10, is the longest of any group.
    /// object10 keeps the two-digit form and sorts after object09 in ordinal order because "10"
    /// compares greater than "09". Its trap run goes from trap00 to trap05, six entries, with one
    /// alarm, three cars, four stages and one train around them.
    /// </summary>
    public const string object_002_alarm = "3d/object/002/alarm";
    public const string object_002_car00 = "3d/object/002/car00";
    public const string object_002_car01 = "3d/object/002/car01";
    public const string object_002_car02 = "3d/object/002/car02";
    public const string object_002_object00 = "3d/object/002/object00";
    public const string object_002_object01 = "3d/object/002/object01";
    public const string object_002_object02 = "3d/object/002/object02";
    public const string object_002_object03 = "3d/object/002/object03";
    public const string object_002_object04 = "3d/object/002/object04";
    public const string object_002_object05 = "3d/object/002/object05";
    public const string object_002_object06 = "3d/object/002/object06";
    public const string object_002_object07 = "3d/object/002/object07";
    public const string object_002_object08 = "3d/object/002/object08";
    public const string object_002_object09 = "3d/object/002/object09";
    public const string object_002_object10 = "3d/object/002/object10";
    public const string object_002_stage00 = "3d/object/002/stage00";
    public const string object_002_stage01 = "3d/object/002/stage01";
    public const string object_002_stage02 = "3d/object/002/stage02";
    public const string object_002_stage03 = "3d/object/002/stage03";
    public const string object_002_train = "3d/object/002/train";
    public const string object_002_trap00 = "3d/object/002/trap00";
    public const string object_002_trap01 = "3d/object/002/trap01";
    public const string object_002_trap02 = "3d/object/002/trap02";
    public const string object_002_trap03 = "3d/object/002/trap03";
    public const string object_002_trap04 = "3d/object/002/trap04";
    public const string object_002_trap05 = "3d/object/002/trap05";
    /// <summary>
    /// Group 003 has 19 entries: alarm, car00 to car02, object00 to object07, stage00 to stage03,
    /// train, and trap00 to trap01. The next declared object group is 005. No object constant uses
    /// group 004, so a loop over group numbers 000 to 016 formatted with D3 would build object
    /// paths for 004 that match nothing declared here.
    /// </summary>
    public const string object_003_alarm = "3d/object/003/alarm";
    public const string object_003_car00 = "3d/object/003/car00";
    public const string object_003_car01 = "3d/object/003/car01";
    public const string object_003_car02 = "3d/object/003/car02";
    public const string object_003_object00 = "3d/object/003/object00";
    public const string object_003_object01 = "3d/object/003/object01";
    public const string object_003_object02 = "3d/object/003/object02";
    public const string object_003_object03 = "3d/object/003/object03";
    public const string object_003_object04 = "3d/object/003/object04";
    public const string object_003_object05 = "3d/object/003/object05";
    public const string object_003_object06 = "3d/object/003/object06";
    public const string object_003_object07 = "3d/object/003/object07";
    public const string object_003_stage00 = "3d/object/003/stage00";
    public const string object_003_stage01 = "3d/object/003/stage01";
    public const string object_003_stage02 = "3d/object/003/stage02";
    public const string object_003_stage03 = "3d/object/003/stage03";
    public const string object_003_train = "3d/object/003/train";
    public const string object_003_trap00 = "3d/object/003/trap00";
    public const string object_003_trap01 = "3d/object/003/trap01";
    /// <summary>
    /// Group 005 has 19 entries. Its car run reaches car03 and its object run covers object00 to
    /// object09. It has no stage entries, so its train follows straight after object09. A path
    /// built as "3d/object/005/stage00" matches no constant in this class.
    /// </summary>
    public const string object_005_alarm = "3d/object/005/alarm";
    public const string object_005_car00 = "3d/object/005/car00";
    public const string object_005_car01 = "3d/object/005/car01";
    public const string object_005_car02 = "3d/object/005/car02";
    public const string object_005_car03 = "3d/object/005/car03";
    public const string object_005_object00 = "3d/object/005/object00";
    public const string object_005_object01 = "3d/object/005/object01";
    public const string object_005_object02 = "3d/object/005/object02";
    public const string object_005_object03 = "3d/object/005/object03";
    public const string object_005_object04 = "3d/object/005/object04";
    public const string object_005_object05 = "3d/object/005/object05";
    public const string object_005_object06 = "3d/object/005/object06";
    public const string object_005_object07 = "3d/object/005/object07";
    public const string object_005_object08 = "3d/object/005/object08";
    public const string object_005_object09 = "3d/object/005/object09";
    public const string object_005_train = "3d/object/005/train";
    public const string object_005_trap00 = "3d/object/005/trap00";
    public const string object_005_trap01 = "3d/object/005/trap01";
    public const string object_005_trap02 = "3d/object/005/trap02";
    /// <summary>
    /// Group 006 has 26 entries. floor00 appears only in this group and sits between the car and
    /// object entries, in keeping with the ascending order of final segments. The trap run, trap00
    /// to trap06, is the longest of any group at seven entries. Alongside these are one alarm,
    /// three cars, nine objects, four stages and one train.
    /// </summary>
    public const string object_006_alarm = "3d/object/006/alarm";
    public const string object_006_car00 = "3d/object/006/car00";
    public const string object_006_car01 = "3d/object/006/car01";
    public const string object_006_car02 = "3d/object/006/car02";
    public const string object_006_floor00 = "3d/object/006/floor00";
    public const string object_006_object00 = "3d/object/006/object00";
    public const string object_006_object01 = "3d/object/006/object01";
    public const string object_006_object02 = "3d/object/006/object02";
    public const string object_006_object03 = "3d/object/006/object03";
    public const string object_006_object04 = "3d/object/006/object04";
    public const string object_006_object05 = "3d/object/006/object05";
    public const string object_006_object06 = "3d/object/006/object06";
    public const string object_006_object07 = "3d/object/006/object07";
    public const string object_006_object08 = "3d/object/006/object08";
    public const string object_006_stage00 = "3d/object/006/stage00";
    public const string object_006_stage01 = "3d/object/006/stage01";
    public const string object_006_stage02 = "3d/object/006/stage02";
    public const string object_006_stage03 = "3d/object/006/stage03";
    public const string object_006_train = "3d/object/006/train";
    public const string object_006_trap00 = "3d/object/006/trap00";
    public const string object_006_trap01 = "3d/object/006/trap01";
    public const string object_006_trap02 = "3d/object/006/trap02";
    public const string object_006_trap03 = "3d/object/006/trap03";
    public const string object_006_trap04 = "3d/object/006/trap04";
    public const string object_006_trap05 = "3d/object/006/trap05";
    public const string object_006_trap06 = "3d/object/006/trap06";
    /// <summary>
    /// Group 007 has 22 entries. Here alarm and train carry two-digit suffixes (alarm00, alarm01,
    /// train00, train01), while the other numbered groups use a plain alarm and, except for 013, a
    /// plain train. So a path built as group plus "/alarm" finds nothing for 007, and lookups must
    /// use the suffixed forms. The rest is car00 to car02, object00 to object07, stage00 to stage03
    /// and trap00 to trap02.
    /// </summary>
    public const string object_007_alarm00 = "3d/object/007/alarm00";
    public const string object_007_alarm01 = "3d/object/007/alarm01";
    public const string object_007_car00 = "3d/object/007/car00";
    public const string object_007_car01 = "3d/object/007/car01";
    public const string object_007_car02 = "3d/object/007/car02";
    public const string object_007_object00 = "3d/object/007/object00";
    public const string object_007_object01 = "3d/object/007/object01";
    public const string object_007_object02 = "3d/object/007/object02";
    public const string object_007_object03 = "3d/object/007/object03";
    public const string object_007_object04 = "3d/object/007/object04";
    public const string object_007_object05 = "3d/object/007/object05";
    public const string object_007_object06 = "3d/object/007/object06";
    public const string object_007_object07 = "3d/object/007/object07";
    public const string object_007_stage00 = "3d/object/007/stage00";
    public const string object_007_stage01 = "3d/object/007/stage01";
    public const string object_007_stage02 = "3d/object/007/stage02";
    public const string object_007_stage03 = "3d/object/007/stage03";
    public const string object_007_train00 = "3d/object/007/train00";
    public const string object_007_train01 = "3d/object/007/train01";
    public const string object_007_trap00 = "3d/object/007/trap00";
    public const string object_007_trap01 = "3d/object/007/trap01";
    public const string object_007_trap02 = "3d/object/007/trap02";
    /// <summary>
    /// Group 008 has 18 entries: alarm, car00 to car04, object00 to object08, train, and trap00 to
    /// trap01. Like group 005, it declares no stage entries. The five-entry car run is wider than
    /// the three cars found in most groups.
    /// </summary>
    public const string object_008_alarm = "3d/object/008/alarm";
    public const string object_008_car00 = "3d/object/008/car00";
    public const string object_008_car01 = "3d/object/008/car01";
    public const string object_008_car02 = "3d/object/008/car02";
    public const string object_008_car03 = "3d/object/008/car03";
    public const string object_008_car04 = "3d/object/008/car04";
    public const string object_008_object00 = "3d/object/008/object00";
    public const string object_008_object01 = "3d/object/008/object01";
    public const string object_008_object02 = "3d/object/008/object02";
    public const string object_008_object03 = "3d/object/008/object03";
    public const string object_008_object04 = "3d/object/008/object04";
    public const string object_008_object05 = "3d/object/008/object05";
    public const string object_008_object06 = "3d/object/008/object06";
    public const string object_008_object07 = "3d/object/008/object07";
    public const string object_008_object08 = "3d/object/008/object08";
    public const string object_008_train = "3d/object/008/train";
    public const string object_008_trap00 = "3d/object/008/trap00";
    public const string object_008_trap01 = "3d/object/008/trap01";
    /// <summary>
    /// Group 009 has 21 entries. Its car run, car00 to car06, is the widest of any group at seven
    /// entries. It has object00 to object06 and stage00 to stage03, and only one trap, trap00. For
    /// example, car index 6 formats to car06, giving 3d/object/009/car06.
    /// </summary>
    public const string object_009_alarm = "3d/object/009/alarm";
    public const string object_009_car00 = "3d/object/009/car00";
    public const string object_009_car01 = "3d/object/009/car01";
    public const string object_009_car02 = "3d/object/009/car02";
    public const string object_009_car03 = "3d/object/009/car03";
    public const string object_009_car04 = "3d/object/009/car04";
    public const string object_009_car05 = "3d/object/009/car05";
    public const string object_009_car06 = "3d/object/009/car06";
    public const string object_009_object00 = "3d/object/009/object00";
    public const string object_009_object01 = "3d/object/009/object01";
    public const string object_009_object02 = "3d/object/009/object02";
    public const string object_009_object03 = "3d/object/009/object03";
    public const string object_009_object04 = "3d/object/009/object04";
    public const string object_009_object05 = "3d/object/009/object05";
    public const string object_009_object06 = "3d/object/009/object06";
    public const string object_009_stage00 = "3d/object/009/stage00";
    public const string object_009_stage01 = "3d/object/009/stage01";
    public const string object_009_stage02 = "3d/object/009/stage02";
    public const string object_009_stage03 = "3d/object/009/stage03";
    public const string object_009_train = "3d/object/009/train";
    public const string object_009_trap00 = "3d/object/009/trap00";
    /// <summary>
    /// Group 010 has 16 entries: alarm, car00 to car02, object00 to object05, stage00 to stage03,
    /// train, and trap00. Groups 011, 012, 015 and 016 share exactly this set of final segments.
    /// For any of those five groups, the same suffix list combined with the D3 group number
    /// reproduces their paths; with group 012 and stage02 that gives 3d/object/012/stage02.
    /// </summary>
    public const string object_010_alarm = "3d/object/010/alarm";
    public const string object_010_car00 = "3d/object/010/car00";
    public const string object_010_car01 = "3d/object/010/car01";
    public const string object_010_car02 = "3d/object/010/car02";
    public const string object_010_object00 = "3d/object/010/object00";
    public const string object_010_object01 = "3d/object/010/object01";
    public const string object_010_object02 = "3d/object/010/object02";
    public const string object_010_object03 = "3d/object/010/object03";
    public const string object_010_object04 = "3d/object/010/object04";
    public const string object_010_object05 = "3d/object/010/object05";
    public const string object_010_stage00 = "3d/object/010/stage00";
    public const string object_010_stage01 = "3d/object/010/stage01";
    public const string object_010_stage02 = "3d/object/010/stage02";
    public const string object_010_stage03 = "3d/object/010/stage03";
    public const string object_010_train = "3d/object/010/train";
    public const string object_010_trap00 = "3d/object/010/trap00";
    /// <summary>
    /// Group 011 repeats the 16-entry pattern of group 010 with 011 in both the constant names and
    /// the paths.
    /// </summary>
    public const string object_011_alarm = "3d/object/011/alarm";
    public const string object_011_car00 = "3d/object/011/car00";
    public const string object_011_car01 = "3d/object/011/car01";
    public const string object_011_car02 = "3d/object/011/car02";
    public const string object_011_object00 = "3d/object/011/object00";
    public const string object_011_object01 = "3d/object/011/object01";
    public const string object_011_object02 = "3d/object/011/object02";
    public const string object_011_object03 = "3d/object/011/object03";
    public const string object_011_object04 = "3d/object/011/object04";
    public const string object_011_object05 = "3d/object/011/object05";
    public const string object_011_stage00 = "3d/object/011/stage00";
    public const string object_011_stage01 = "3d/object/011/stage01";
    public const string object_011_stage02 = "3d/object/011/stage02";
    public const string object_011_stage03 = "3d/object/011/stage03";
    public const string object_011_train = "3d/object/011/train";
    public const string object_011_trap00 = "3d/object/011/trap00";
    /// <summary>
    /// Group 012 repeats the same 16-entry pattern, again ending with a single trap00 after its
    /// train.
    /// </summary>
    public const string object_012_alarm = "3d/object/012/alarm";
    public const string object_012_car00 = "3d/object/012/car00";
    public const string object_012_car01 = "3d/object/012/car01";
    public const string object_012_car02 = "3d/object/012/car02";
    public const string object_012_object00 = "3d/object/012/object00";
    public const string object_012_object01 = "3d/object/012/object01";
    public const string object_012_object02 = "3d/object/012/object02";
    public const string object_012_object03 = "3d/object/012/object03";
    public const string object_012_object04 = "3d/object/012/object04";
    public const string object_012_object05 = "3d/object/012/object05";
    public const string object_012_stage00 = "3d/object/012/stage00";
    public const string object_012_stage01 = "3d/object/012/stage01";
    public const string object_012_stage02 = "3d/object/012/stage02";
    public const string object_012_stage03 = "3d/object/012/stage03";
    public const string object_012_train = "3d/object/012/train";
    public const string object_012_trap00 = "3d/object/012/trap00";
    /// <summary>
    /// Group 013 has 17 entries, the group 010 pattern plus train2. That suffix is a single digit
    /// with no zero padding, and no train1 is declared beside it, so the two-digit index formatting
    /// used elsewhere would produce train02 and match nothing. In ordinal order, train sorts before
    /// train2 because it is a shorter prefix of it.
    /// </summary>
    public const string object_013_alarm = "3d/object/013/alarm";
    public const string object_013_car00 = "3d/object/013/car00";
    public const string object_013_car01 = "3d/object/013/car01";
    public const string object_013_car02 = "3d/object/013/car02";
    public const string object_013_object00 = "3d/object/013/object00";
    public const string object_013_object01 = "3d/object/013/object01";
    public const string object_013_object02 = "3d/object/013/object02";
    public const string object_013_object03 = "3d/object/013/object03";
    public const string object_013_object04 = "3d/object/013/object04";
    public const string object_013_object05 = "3d/object/013/object05";
    public const string object_013_stage00 = "3d/object/013/stage00";
    public const string object_013_stage01 = "3d/object/013/stage01";
    public const string object_013_stage02 = "3d/object/013/stage02";
    public const string object_013_stage03 = "3d/object/013/stage03";
    public const string object_013_train = "3d/object/013/train";
    public const string object_013_train2 = "3d/object/013/train2";
    public const string object_013_trap00 = "3d/object/013/trap00";
    /// <summary>
    /// Group 014 has 18 entries, the group 010 pattern with its trap run widened to trap00 to
    /// trap02.
    /// </summary>
    public const string object_014_alarm = "3d/object/014/alarm";
    public const string object_014_car00 = "3d/object/014/car00";
    public const string object_014_car01 = "3d/object/014/car01";
    public const string object_014_car02 = "3d/object/014/car02";
    public const string object_014_object00 = "3d/object/014/object00";
    public const string object_014_object01 = "3d/object/014/object01";
    public const string object_014_object02 = "3d/object/014/object02";
    public const string object_014_object03 = "3d/object/014/object03";
    public const string object_014_object04 = "3d/object/014/object04";
    public const string object_014_object05 = "3d/object/014/object05";
    public const string object_014_stage00 = "3d/object/014/stage00";
    public const string object_014_stage01 = "3d/object/014/stage01";
    public const string object_014_stage02 = "3d/object/014/stage02";
    public const string object_014_stage03 = "3d/object/014/stage03";
    public const string object_014_train = "3d/object/014/train";
    public const string object_014_trap00 = "3d/object/014/trap00";
    public const string object_014_trap01 = "3d/object/014/trap01";
    public const string object_014_trap02 = "3d/object/014/trap02";
    /// <summary>
    /// Group 015 repeats the 16-entry pattern of group 010, with its single trap00 closing the
    /// group.
    /// </summary>
    public const string object_015_alarm = "3d/object/015/alarm";
    public const string object_015_car00 = "3d/object/015/car00";
    public const string object_015_car01 = "3d/object/015/car01";
    public const string object_015_car02 = "3d/object/015/car02";
    public const string object_015_object00 = "3d/object/015/object00";
    public const string object_015_object01 = "3d/object/015/object01";
    public const string object_015_object02 = "3d/object/015/object02";
    public const string object_015_object03 = "3d/object/015/object03";
    public const string object_015_object04 = "3d/object/015/object04";
    public const string object_015_object05 = "3d/object/015/object05";
    public const string object_015_stage00 = "3d/object/015/stage00";
    public const string object_015_stage01 = "3d/object/015/stage01";
    public const string object_015_stage02 = "3d/object/015/stage02";
    public const string object_015_stage03 = "3d/object/015/stage03";
    public const string object_015_train = "3d/object/015/train";
    public const string object_015_trap00 = "3d/object/015/trap00";
    /// <summary>
    /// Group 016 is the last numbered group following that 16-entry pattern. Its trap00 is the
    /// final entry before the two groups that use word names.
    /// </summary>
    public const string object_016_alarm = "3d/object/016/alarm";
    public const string object_016_car00 = "3d/object/016/car00";
    public const string object_016_car01 = "3d/object/016/car01";
    public const string object_016_car02 = "3d/object/016/car02";
    public const string object_016_object00 = "3d/object/016/object00";
    public const string object_016_object01 = "3d/object/016/object01";
    public const string object_016_object02 = "3d/object/016/object02";
    public const string object_016_object03 = "3d/object/016/object03";
    public const string object_016_object04 = "3d/object/016/object04";
    public const string object_016_object05 = "3d/object/016/object05";
    public const string object_016_stage00 = "3d/object/016/stage00";
    public const string object_016_stage01 = "3d/object/016/stage01";
    public const string object_016_stage02 = "3d/object/016/stage02";
    public const string object_016_stage03 = "3d/object/016/stage03";
    public const string object_016_train = "3d/object/016/train";
    public const string object_016_trap00 = "3d/object/016/trap00";
    /// <summary>
    /// Group 100 has 11 entries whose final segments are words rather than a category plus an
    /// index. Only one of its runs is numbered: kuromi01 to kuromi04, which uses two-digit suffixes
    /// starting at 01, not 00. twins2 takes a single digit beside an unsuffixed twins, the same
    /// pattern as train2 in group 013. These names must be used exactly as spelled, since no
    /// formatting rule produces them.
    /// </summary>
    public const string object_100_cinnamon = "3d/object/100/cinnamon";
    public const string object_100_kirimi = "3d/object/100/kirimi";
    public const string object_100_kitty = "3d/object/100/kitty";
    public const string object_100_kuromi01 = "3d/object/100/kuromi01";
    public const string object_100_kuromi02 = "3d/object/100/kuromi02";
    public const string object_100_kuromi03 = "3d/object/100/kuromi03";
    public const string object_100_kuromi04 = "3d/object/100/kuromi04";
    public const string object_100_mymelo = "3d/object/100/mymelo";
    public const string object_100_purin = "3d/object/100/purin";
    public const string object_100_twins = "3d/object/100/twins";
    public const string object_100_twins2 = "3d/object/100/twins2";
    /// <summary>
    /// Group 101 has 8 entries. Two of its final segments, gold_apple and rare_sticker, contain an
    /// underscore. So a constant name cannot be turned back into its path by replacing every
    /// underscore with a slash: object_101_gold_apple would become object/101/gold/apple. Splitting
    /// only on the first two underscores gives object, 101 and gold_apple, and that split also
    /// works for every character name.
    /// </summary>
    public const string object_101_coin = "3d/object/101/coin";
    public const string object_101_cube = "3d/object/101/cube";
    public const string object_101_gold_apple = "3d/object/101/gold_apple";
    public const string object_101_gorl = "3d/object/101/gorl";
    public const string object_101_heart = "3d/object/101/heart";
    public const string object_101_rare_sticker = "3d/object/101/rare_sticker";
    public const string object_101_sticker = "3d/object/101/sticker";
    public const string object_101_stopwatch = "3d/object/101/stopwatch";

    /// <summary>
    /// Lists all 342 constants in declaration order, 17 character paths followed by 325 object
    /// paths, and each path appears once. Because declaration order is ascending ordinal order,
    /// Array.BinarySearch(all, path, StringComparer.Ordinal) finds any entry, and an entry inserted
    /// out of order would break such searches. A new constant reaches this array only if it is also
    /// added here. readonly stops reassignment of the field but not writes to its elements, and
    /// every caller shares this one array, so a write to any slot is seen by all of them. The
    /// elements are constants, so initializing the array depends on no other static field.
    /// </summary>
    public static readonly string[] all = { character_000_000, character_001_001, character_002_002, character_003_003, character_004_004, character_005_005, character_006_006, character_007_007, character_008_008, character_009_009, character_010_010, character_011_011, character_012_012, character_013_013, character_014_014, character_015_015, character_016_016, object_000_alarm, object_000_car00, object_000_car01, object_000_car02, object_000_object00, object_000_object01, object_000_object02, object_000_object03, object_000_object04, object_000_object05, object_000_object06, object_000_object07, object_000_object08, object_000_stage00, object_000_stage01, object_000_stage02, object_000_stage03, object_000_train, object_000_trap00, object_000_trap01, object_001_alarm, object_001_car00, object_001_car01, object_001_car02, object_001_object00, object_001_object01, object_001_object02, object_001_object03, object_001_object04, object_001_object05, object_001_object06, object_001_stage00, object_001_stage01, object_001_stage02, object_001_stage03, object_001_train, object_001_trap00, object_001_trap01, object_001_trap02, object_001_trap03, object_002_alarm, object_002_car00, object_002_car01, object_002_car02, object_002_object00, object_002_object01, object_002_object02, object_002_object03, object_002_object04, object_002_object05, object_002_object06, object_002_object07, object_002_object08, object_002_object09, object_002_object10, object_002_stage00, object_002_stage01, object_002_stage02, object_002_stage03, object_002_train, object_002_trap00, object_002_trap01, object_002_trap02, object_002_trap03, object_002_trap04, object_002_trap05, object_003_alarm, object_003_car00, object_003_car01, object_003_car02, object_003_object00, object_003_object01, object_003_object02, object_003_object03, object_003_object04, object_003_object05, object_003_object06, object_003_object07, object_003_stage00, object_003_stage01, object_003_stage02, object_003_stage03, object_003_train, object_003_trap00, object_003_trap01, object_005_alarm, object_005_car00, object_005_car01, object_005_car02, object_005_car03, object_005_object00, object_005_object01, object_005_object02, object_005_object03, object_005_object04, object_005_object05, object_005_object06, object_005_object07, object_005_object08, object_005_object09, object_005_train, object_005_trap00, object_005_trap01, object_005_trap02, object_006_alarm, object_006_car00, object_006_car01, object_006_car02, object_006_floor00, object_006_object00, object_006_object01, object_006_object02, object_006_object03, object_006_object04, object_006_object05, object_006_object06, object_006_object07, object_006_object08, object_006_stage00, object_006_stage01, object_006_stage02, object_006_stage03, object_006_train, object_006_trap00, object_006_trap01, object_006_trap02, object_006_trap03, object_006_trap04, object_006_trap05, object_006_trap06, object_007_alarm00, object_007_alarm01, object_007_car00, object_007_car01, object_007_car02, object_007_object00, object_007_object01, object_007_object02, object_007_object03, object_007_object04, object_007_object05, object_007_object06, object_007_object07, object_007_stage00, object_007_stage01, object_007_stage02, object_007_stage03, object_007_train00, object_007_train01, object_007_trap00, object_007_trap01, object_007_trap02, object_008_alarm, object_008_car00, object_008_car01, object_008_car02, object_008_car03, object_008_car04, object_008_object00, object_008_object01, object_008_object02, object_008_object03, object_008_object04, object_008_object05, object_008_object06, object_008_object07, object_008_object08, object_008_train, object_008_trap00, object_008_trap01, object_009_alarm, object_009_car00, object_009_car01, object_009_car02, object_009_car03, object_009_car04, object_009_car05, object_009_car06, object_009_object00, object_009_object01, object_009_object02, object_009_object03, object_009_object04, object_009_object05, object_009_object06, object_009_stage00, object_009_stage01, object_009_stage02, object_009_stage03, object_009_train, object_009_trap00, object_010_alarm, object_010_car00, object_010_car01, object_010_car02, object_010_object00, object_010_object01, object_010_object02, object_010_object03, object_010_object04, object_010_object05, object_010_stage00, object_010_stage01, object_010_stage02, object_010_stage03, object_010_train, object_010_trap00, object_011_alarm, object_011_car00, object_011_car01, object_011_car02, object_011_object00, object_011_object01, object_011_object02, object_011_object03, object_011_object04, object_011_object05, object_011_stage00, object_011_stage01, object_011_stage02, object_011_stage03, object_011_train, object_011_trap00, object_012_alarm, object_012_car00, object_012_car01, object_012_car02, object_012_object00, object_012_object01, object_012_object02, object_012_object03, object_012_object04, object_012_object05, object_012_stage00, object_012_stage01, object_012_stage02, object_012_stage03, object_012_train, object_012_trap00, object_013_alarm, object_013_car00, object_013_car01, object_013_car02, object_013_object00, object_013_object01, object_013_object02, object_013_object03, object_013_object04, object_013_object05, object_013_stage00, object_013_stage01, object_013_stage02, object_013_stage03, object_013_train, object_013_train2, object_013_trap00, object_014_alarm, object_014_car00, object_014_car01, object_014_car02, object_014_object00, object_014_object01, object_014_object02, object_014_object03, object_014_object04, object_014_object05, object_014_stage00, object_014_stage01, object_014_stage02, object_014_stage03, object_014_train, object_014_trap00, object_014_trap01, object_014_trap02, object_015_alarm, object_015_car00, object_015_car01, object_015_car02, object_015_object00, object_015_object01, object_015_object02, object_015_object03, object_015_object04, object_015_object05, object_015_stage00, object_015_stage01, object_015_stage02, object_015_stage03, object_015_train, object_015_trap00, object_016_alarm, object_016_car00, object_016_car01, object_016_car02, object_016_object00, object_016_object01, object_016_object02, object_016_object03, object_016_object04, object_016_object05, object_016_stage00, object_016_stage01, object_016_stage02, object_016_stage03, object_016_train, object_016_trap00, object_100_cinnamon, object_100_kirimi, object_100_kitty, object_100_kuromi01, object_100_kuromi02, object_100_kuromi03, object_100_kuromi04, object_100_mymelo, object_100_purin, object_100_twins, object_100_twins2, object_101_coin, object_101_cube, object_101_gold_apple, object_101_gorl, object_101_heart, object_101_rare_sticker, object_101_sticker, object_101_stopwatch };
}
