/*
 * Carries a fixed set of init-only values as a record nested in the partial Model class: paired
 * string properties, a group of decimal fields, a date, and a run of string-only properties.
 * Because every property is init-only, values are set in an object initializer or copied into a
 * new instance with a with-expression, and are never changed afterwards. Record semantics make two
 * instances equal when all their property values match, so a different value in any single string
 * yields an unequal instance. The System import supplies the DateTime type used by DATUM.
 */
using System;

namespace Elojegyzes.Models;

public partial class Model
{
    public partial record FogStatuszRec
    {
        /// <summary>
        /// Properties come in pairs: a plain value such as f18 followed by its f18_jel counterpart.
        /// Every f-prefixed property follows this pattern, so adding or renaming one member of a
        /// pair means changing its partner too.
        /// </summary>
        public string f18 { get; init; }
        public string f18_jel { get; init; }

        public string f21 { get; init; }
        public string f21_jel { get; init; }
        public string f22 { get; init; }
        public string f22_jel { get; init; }
        public string f23 { get; init; }
        public string f23_jel { get; init; }
        public string f24 { get; init; }
        public string f24_jel { get; init; }
        public string f25 { get; init; }
        public string f25_jel { get; init; }
        public string f26 { get; init; }
        public string f26_jel { get; init; }
        public string f27 { get; init; }
        public string f27_jel { get; init; }
        public string f28 { get; init; }
        public string f28_jel { get; init; }

        public string f31 { get; init; }
        public string f31_jel { get; init; }
        public string f32 { get; init; }
        public string f32_jel { get; init; }
        public string f33 { get; init; }
        public string f33_jel { get; init; }
        public string f34 { get; init; }
        public string f34_jel { get; init; }
        public string f35 { get; init; }
        public string f35_jel { get; init; }
        public string f36 { get; init; }
        public string f36_jel { get; init; }
        public string f37 { get; init; }
        public string f37_jel { get; init; }
        public string f38 { get; init; }
        public string f38_jel { get; init; }

        public string f41 { get; init; }
        public string f41_jel { get; init; }
        public string f42 { get; init; }
        public string f42_jel { get; init; }
        public string f43 { get; init; }
        public string f43_jel { get; init; }
        public string f44 { get; init; }
        public string f44_jel { get; init; }
        public string f45 { get; init; }
        public string f45_jel { get; init; }
        public string f46 { get; init; }
        public string f46_jel { get; init; }
        public string f47 { get; init; }
        public string f47_jel { get; init; }
        public string f48 { get; init; }
        public string f48_jel { get; init; }
        /// <summary>
        /// also follows the same value-and-_jel pairing as the f-prefixed properties above.
        /// </summary>
        public string also { get; init; }
        public string also_jel { get; init; }
        /// <summary>
        /// Decimal fields default to 0 when left out of an initializer, so this type alone cannot
        /// tell a zero ID_FOGTERKEP, FI_KEZELO or FI_HISTORY apart from one that was never set.
        /// </summary>
        public decimal ID_FOGTERKEP { get; init; }
        /// <summary>
        /// DATUM is a value type and holds DateTime.MinValue if no initializer assigns it.
        /// </summary>
        public DateTime DATUM { get; init; }
        public decimal FI_KEZELO { get; init; }
        public decimal FI_HISTORY { get; init; }
        /// <summary>
        /// These two share the FI_ prefix with the decimal fields above but are strings, so they
        /// default to null rather than 0.
        /// </summary>
        public string FI_FOGERZEKENYSEG { get; init; }
        public string FI_FOGSZIN { get; init; }
        /// <summary>
        /// The s-prefixed properties from here on have only a _jel value, with no plain counterpart
        /// like the f-prefixed ones.
        /// </summary>
        public string s11_jel { get; init; }
        public string s12_jel { get; init; }
        public string s13_jel { get; init; }
        public string s14_jel { get; init; }
        public string s15_jel { get; init; }
        public string s16_jel { get; init; }
        public string s17_jel { get; init; }
        public string s18_jel { get; init; }
        public string s21_jel { get; init; }
        public string s22_jel { get; init; }
        public string s23_jel { get; init; }
        public string s24_jel { get; init; }
        public string s25_jel { get; init; }
        public string s26_jel { get; init; }
        public string s27_jel { get; init; }
        public string s28_jel { get; init; }
        public string s31_jel { get; init; }
        public string s32_jel { get; init; }
        public string s33_jel { get; init; }
        public string s34_jel { get; init; }
        public string s35_jel { get; init; }
        public string s36_jel { get; init; }
        public string s37_jel { get; init; }
        public string s38_jel { get; init; }
        public string s41_jel { get; init; }
        public string s42_jel { get; init; }
        public string s43_jel { get; init; }
        public string s44_jel { get; init; }
        public string s45_jel { get; init; }
        public string s46_jel { get; init; }
        public string s47_jel { get; init; }
        public string s48_jel { get; init; }
    }
}
