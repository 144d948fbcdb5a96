// Stand-in for the Barcoder package (not served here): the Code 128 symbol table.
namespace Barcoder.Code128
{
    /// <summary>
    /// Bar/space widths of the 107 Code 128 symbols (values 0-102 data and function characters,
    /// 103-105 Start A/B/C, 106 Stop), as the Code 128 specification lists them. Each entry reads
    /// bar, space, bar, space, ... starting with a bar; a symbol is 11 modules wide, the stop
    /// pattern (with its final termination bar) 13.
    /// </summary>
    internal static class Code128Patterns
    {
        public const int StartA = 103;
        public const int StartB = 104;
        public const int StartC = 105;
        public const int Stop = 106;

        public const int CodeC = 99;   // switch to code set C (from A or B)
        public const int CodeB = 100;  // switch to code set B (from A or C)
        public const int CodeA = 101;  // switch to code set A (from B or C)
        public const int Fnc1 = 102;

        public static readonly string[] Widths =
        {
            "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213", // 0-9
            "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132", // 10-19
            "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211", // 20-29
            "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313", // 30-39
            "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331", // 40-49
            "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111", // 50-59
            "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214", // 60-69
            "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111", // 70-79
            "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141", // 80-89
            "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141", // 90-99
            "114131", "311141", "411131", "211412", "211214", "211232", "2331112"                              // 100-106
        };
    }
}
