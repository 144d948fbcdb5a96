// Stand-in for the Barcoder package (not served here): a Code 128 encoder written from the
// Code 128 standard for the one call Elojegyzes makes, Code128Encoder.Encode(text, true, false).
using Barcoder.Barcode;

namespace Barcoder.Code128
{
    /// <summary>Encodes text as a Code 128 symbol (code sets A, B and C, mod-103 check symbol).</summary>
    public static class Code128Encoder
    {
        private const int QuietZoneModules = 10;

        /// <summary>
        /// Encodes <paramref name="content"/> (ASCII 0-127).
        /// </summary>
        /// <param name="content">The text to encode.</param>
        /// <param name="allowCodeSetC">
        /// True: runs of digits are packed two per symbol in code set C where that makes the symbol
        /// shorter (start in C for 4+ leading digits or an all-digit text of even length; switch to C
        /// for 6+ digits inside the text or 4+ digits at its end). False: code set B (A only for
        /// control characters) throughout.
        /// </param>
        /// <param name="gs1">True: an FNC1 follows the start symbol (GS1-128).</param>
        public static IBarcode Encode(string content, bool allowCodeSetC, bool gs1)
        {
            if (content == null)
                throw new ArgumentNullException(nameof(content));
            if (content.Length == 0)
                throw new ArgumentException("Nothing to encode.", nameof(content));
            foreach (char c in content)
            {
                if (c > 127)
                    throw new ArgumentException($"Code 128 cannot encode the character '{c}' (U+{(int)c:X4}).", nameof(content));
            }

            List<int> values = EncodeValues(content, allowCodeSetC, gs1);

            // Check symbol: start value plus each following value times its position, mod 103.
            int sum = values[0];
            for (int i = 1; i < values.Count; i++)
                sum += values[i] * i;
            values.Add(sum % 103);
            values.Add(Code128Patterns.Stop);

            return new LinearBarcode(content, ToModules(values), QuietZoneModules);
        }

        private enum CodeSet { A, B, C }

        private static List<int> EncodeValues(string s, bool allowC, bool gs1)
        {
            var values = new List<int>();
            CodeSet set;

            int leadingDigits = DigitRun(s, 0);
            if (allowC && (leadingDigits >= 4 || (leadingDigits == s.Length && leadingDigits % 2 == 0)))
            {
                set = CodeSet.C;
                values.Add(Code128Patterns.StartC);
            }
            else if (s[0] < 32)
            {
                set = CodeSet.A;
                values.Add(Code128Patterns.StartA);
            }
            else
            {
                set = CodeSet.B;
                values.Add(Code128Patterns.StartB);
            }

            if (gs1)
                values.Add(Code128Patterns.Fnc1);

            int pos = 0;
            while (pos < s.Length)
            {
                if (set == CodeSet.C)
                {
                    if (DigitRun(s, pos) >= 2)
                    {
                        values.Add((s[pos] - '0') * 10 + (s[pos + 1] - '0'));
                        pos += 2;
                        continue;
                    }
                    // Leave C for the set that can take the next character.
                    set = s[pos] < 32 ? CodeSet.A : CodeSet.B;
                    values.Add(set == CodeSet.A ? Code128Patterns.CodeA : Code128Patterns.CodeB);
                    continue;
                }

                if (allowC)
                {
                    int run = DigitRun(s, pos);
                    bool runToEnd = pos + run == s.Length;
                    if (run >= 6 || (run >= 4 && runToEnd))
                    {
                        // An odd run keeps its first digit in the current set, so C gets pairs only.
                        if (run % 2 == 1)
                        {
                            values.Add(ValueIn(set, s[pos]));
                            pos++;
                        }
                        set = CodeSet.C;
                        values.Add(Code128Patterns.CodeC);
                        continue;
                    }
                }

                char c = s[pos];
                if (set == CodeSet.B && c < 32)
                {
                    set = CodeSet.A;
                    values.Add(Code128Patterns.CodeA);
                }
                else if (set == CodeSet.A && c >= 96)
                {
                    set = CodeSet.B;
                    values.Add(Code128Patterns.CodeB);
                }
                values.Add(ValueIn(set, c));
                pos++;
            }

            return values;
        }

        /// <summary>Symbol value of a character in code set A or B.</summary>
        private static int ValueIn(CodeSet set, char c)
        {
            if (set == CodeSet.A)
                return c < 32 ? c + 64 : c - 32;   // A: 32-95 -> 0-63, control characters 0-31 -> 64-95
            return c - 32;                          // B: 32-127 -> 0-95
        }

        private static int DigitRun(string s, int from)
        {
            int n = 0;
            while (from + n < s.Length && s[from + n] >= '0' && s[from + n] <= '9')
                n++;
            return n;
        }

        private static bool[] ToModules(List<int> values)
        {
            var modules = new List<bool>();
            foreach (int v in values)
            {
                string widths = Code128Patterns.Widths[v];
                for (int i = 0; i < widths.Length; i++)
                {
                    bool dark = i % 2 == 0; // bar, space, bar, ...
                    int w = widths[i] - '0';
                    for (int k = 0; k < w; k++)
                        modules.Add(dark);
                }
            }
            return modules.ToArray();
        }
    }
}
