/*
 * Renders a prescription form as SVG text and handles the prescription rows behind it.
 * GenerateSvgTextElements places the patient and eligibility fields at fixed millimetre positions
 * through GenerateTextTag and GenerateTextTagWithSpacing. GenerateRpContent lays out the medicine
 * block from top to bottom, passing a running vertical position by reference into
 * BuildDynamicTspans, and uses ReceptLatinSzamok to spell out the package count. All of the SVG
 * builders turn commas into periods, so numbers formatted with a decimal-comma culture stay valid
 * SVG. GetGyfelOep reads one GYFEL_OEP row through the shared db context, and SaveReceptPropEESZT
 * stores a modified copy of such a row; both log failures through As.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;

namespace Elojegyzes
{
    public partial class ReceptService
    {
        /// <summary>
        /// Returns the count as "No &lt;Roman&gt;. (&lt;Latin words&gt;)". For example, 123 first
        /// takes the hundreds branch, which sets latstr "C" and retstr "cetrum et " and leaves 23.
        /// The units lookup then gives "No CXXIII. (cetrum et Viginti tres)". Negative inputs and
        /// inputs of 600 or more give an empty string.
        /// </summary>
        public string ReceptLatinSzamok(int li_db)
        {
            string retstr = "";
            string latdb = "";
            string latstr = "";

            // The hundreds prefix is split off first, so the units lookup below only has to cover
            // 0–100. Exactly 100 fails the "> 100" test and goes to the else branch. It is then
            // matched by the li_db == 100 case as "No C. (Centum)".
            if (li_db > 100 && li_db < 200)
            {
                retstr = "cetrum et ";
                latstr = "C";
                li_db = li_db - 100;
            }
            else if (li_db >= 200 && li_db < 300)
            {
                retstr = "ducenti et ";
                latstr = "CC";
                li_db = li_db - 200;
            }
            else if (li_db >= 300 && li_db < 400)
            {
                retstr = "treenti et ";
                latstr = "CCC";
                li_db = li_db - 300;
            }
            else if (li_db >= 400 && li_db < 500)
            {
                retstr = "quadringenti et ";
                latstr = "CD";
                li_db = li_db - 400;
            }
            else if (li_db >= 500 && li_db < 600)
            {
                retstr = "quingenti et ";
                latstr = "D";
                li_db = li_db - 500;
            }
            else
            {
                // Values below 101 and values of 600 or more keep li_db unchanged and get no
                // prefix. Of these, only 0–100 match a case below.
                retstr = "";
            }

            // Each case adds the hundreds Roman prefix in front of its own Roman numeral and the
            // hundreds Latin words in front of its own Latin words.
            if (li_db == 1)
            {
                latdb = "No " + latstr + "I. (" + retstr + "Unam)";
            }
            else if (li_db == 2)
            {
                latdb = "No " + latstr + "II. (" + retstr + "Duas)";
            }
            else if (li_db == 3)
            {
                latdb = "No " + latstr + "III. (" + retstr + "Tres)";
            }
            else if (li_db == 4)
            {
                latdb = "No " + latstr + "IV. (" + retstr + "Quattor)";
            }
            else if (li_db == 5)
            {
                latdb = "No " + latstr + "V. (" + retstr + "Quinque)";
            }
            else if (li_db == 6)
            {
                latdb = "No " + latstr + "VI. (" + retstr + "Sex)";
            }
            else if (li_db == 7)
            {
                latdb = "No " + latstr + "VII. (" + retstr + "Septem)";
            }
            else if (li_db == 8)
            {
                latdb = "No " + latstr + "VIII. (" + retstr + "Octo)";
            }
            else if (li_db == 9)
            {
                latdb = "No " + latstr + "IX. (" + retstr + "Novem)";
            }
            else if (li_db == 10)
            {
                latdb = "No " + latstr + "X. (" + retstr + "Decem)";
            }
            else if (li_db == 11)
            {
                latdb = "No " + latstr + "XI. (" + retstr + "Unodecem)";
            }
            else if (li_db == 12)
            {
                latdb = "No " + latstr + "XII. (" + retstr + "Duodecem)";
            }
            else if (li_db == 13)
            {
                latdb = "No " + latstr + "XIII. (" + retstr + "Triadecem)";
            }
            else if (li_db == 14)
            {
                latdb = "No " + latstr + "XIV. (" + retstr + "Quattordecem)";
            }
            else if (li_db == 15)
            {
                latdb = "No " + latstr + "XV. (" + retstr + "Quinquedecem)";
            }
            else if (li_db == 16)
            {
                latdb = "No " + latstr + "XVI. (" + retstr + "Sextadecem)";
            }
            else if (li_db == 17)
            {
                latdb = "No " + latstr + "XVII. (" + retstr + "Septemdecem)";
            }
            else if (li_db == 18)
            {
                latdb = "No " + latstr + "XVIII. (" + retstr + "Octodecem)";
            }
            else if (li_db == 19)
            {
                latdb = "No " + latstr + "XIX. (" + retstr + "Novemdecem)";
            }
            else if (li_db == 20)
            {
                latdb = "No " + latstr + "XX. (" + retstr + "Viginti)";
            }

            else if (li_db == 21)
            {
                latdb = "No " + latstr + "XXI. (" + retstr + "Viginti unus)";
            }
            else if (li_db == 22)
            {
                latdb = "No " + latstr + "XXII. (" + retstr + "Viginti duos)";
            }
            else if (li_db == 23)
            {
                latdb = "No " + latstr + "XXIII. (" + retstr + "Viginti tres)";
            }
            else if (li_db == 24)
            {
                latdb = "No " + latstr + "XXIV. (" + retstr + "Viginti quattuor)";
            }
            else if (li_db == 25)
            {
                latdb = "No " + latstr + "XXV. (" + retstr + "Viginti quinque)";
            }
            else if (li_db == 26)
            {
                latdb = "No " + latstr + "XXVI. (" + retstr + "Viginti sex)";
            }
            else if (li_db == 27)
            {
                latdb = "No " + latstr + "XXVII. (" + retstr + "Viginti septem)";
            }
            else if (li_db == 28)
            {
                // From 28 on, the eights and nines of each ten use Latin words counted down from
                // the next ten, unlike the lower units, which are added to the ten.
                latdb = "No " + latstr + "XXVIII. (" + retstr + "Duodetriginta)";
            }
            else if (li_db == 29)
            {
                latdb = "No " + latstr + "XXIX. (" + retstr + "Undetriginta)";
            }
            else if (li_db == 30)
            {
                latdb = "No " + latstr + "XXX. (" + retstr + "Triginta)";
            }

            else if (li_db == 31)
            {
                latdb = "No " + latstr + "XXXI. (" + retstr + "Triginta unus)";
            }
            else if (li_db == 32)
            {
                latdb = "No " + latstr + "XXXII. (" + retstr + "Triginta duos)";
            }
            else if (li_db == 33)
            {
                latdb = "No " + latstr + "XXXIII. (" + retstr + "Triginta tres)";
            }
            else if (li_db == 34)
            {
                latdb = "No " + latstr + "XXXIV. (" + retstr + "Triginta quattuor)";
            }
            else if (li_db == 35)
            {
                latdb = "No " + latstr + "XXXV. (" + retstr + "Triginta quinque)";
            }
            else if (li_db == 36)
            {
                latdb = "No " + latstr + "XXXVI. (" + retstr + "Triginta sex)";
            }
            else if (li_db == 37)
            {
                latdb = "No " + latstr + "XXXVII. (" + retstr + "Triginta septem)";
            }
            else if (li_db == 38)
            {
                latdb = "No " + latstr + "XXXVIII. (" + retstr + "Duodequadeaginta)";
            }
            else if (li_db == 39)
            {
                latdb = "No " + latstr + "XXXIX. (" + retstr + "Undequadraginta)";
            }
            else if (li_db == 40)
            {
                latdb = "No " + latstr + "XL. (" + retstr + "Quadraginta)";
            }

            else if (li_db == 41)
            {
                latdb = "No " + latstr + "XLI. (" + retstr + "Quadraginta unus)";
            }
            else if (li_db == 42)
            {
                latdb = "No " + latstr + "XLII. (" + retstr + "Quadraginta duos)";
            }
            else if (li_db == 43)
            {
                latdb = "No " + latstr + "XLIII. (" + retstr + "Quadraginta tres)";
            }
            else if (li_db == 44)
            {
                latdb = "No " + latstr + "XLIV. (" + retstr + "Quadraginta quattuor)";
            }
            else if (li_db == 45)
            {
                latdb = "No " + latstr + "XLV. (" + retstr + "Quadraginta quinque)";
            }
            else if (li_db == 46)
            {
                latdb = "No " + latstr + "XLVI. (" + retstr + "Quadraginta sex)";
            }
            else if (li_db == 47)
            {
                latdb = "No " + latstr + "XLVII. (" + retstr + "Quadraginta septem)";
            }
            else if (li_db == 48)
            {
                latdb = "No " + latstr + "XLVIII. (" + retstr + "Duodequinquaginta)";
            }
            else if (li_db == 49)
            {
                latdb = "No " + latstr + "XLIX. (" + retstr + "Undequinquaginta)";
            }
            else if (li_db == 50)
            {
                latdb = "No " + latstr + "L. (" + retstr + "Quinquaginta)";
            }

            else if (li_db == 51)
            {
                latdb = "No " + latstr + "LI. (" + retstr + "Quinquaginta unus)";
            }
            else if (li_db == 52)
            {
                latdb = "No " + latstr + "LII. (" + retstr + "Quinquaginta duos)";
            }
            else if (li_db == 53)
            {
                latdb = "No " + latstr + "LIII. (" + retstr + "Quinquaginta tres)";
            }
            else if (li_db == 54)
            {
                latdb = "No " + latstr + "LIV. (" + retstr + "Quinquaginta quattuor)";
            }
            else if (li_db == 55)
            {
                latdb = "No " + latstr + "LV. (" + retstr + "Quinquaginta quinque)";
            }
            else if (li_db == 56)
            {
                latdb = "No " + latstr + "LVI. (" + retstr + "Quinquaginta sex)";
            }
            else if (li_db == 57)
            {
                latdb = "No " + latstr + "LVII. (" + retstr + "Quinquaginta septem)";
            }
            else if (li_db == 58)
            {
                latdb = "No " + latstr + "LVIII. (" + retstr + "Duodesexaginta)";
            }
            else if (li_db == 59)
            {
                latdb = "No " + latstr + "LIX. (" + retstr + "Undesexaginta)";
            }
            else if (li_db == 60)
            {
                latdb = "No " + latstr + "LX. (" + retstr + "Sexaginta)";
            }

            else if (li_db == 61)
            {
                latdb = "No " + latstr + "LXI. (" + retstr + "Sexaginta unus)";
            }
            else if (li_db == 62)
            {
                latdb = "No " + latstr + "LXII. (" + retstr + "Sexaginta duos)";
            }
            else if (li_db == 63)
            {
                latdb = "No " + latstr + "LXIII. (" + retstr + "Sexaginta tres)";
            }
            else if (li_db == 64)
            {
                latdb = "No " + latstr + "LXIV. (" + retstr + "Sexaginta quattuor)";
            }
            else if (li_db == 65)
            {
                latdb = "No " + latstr + "LXV. (" + retstr + "Sexaginta quinque)";
            }
            else if (li_db == 66)
            {
                latdb = "No " + latstr + "LXVI. (" + retstr + "Sexaginta sex)";
            }
            else if (li_db == 67)
            {
                latdb = "No " + latstr + "LXVII. (" + retstr + "Sexaginta septem)";
            }
            else if (li_db == 68)
            {
                latdb = "No " + latstr + "LXVIII. (" + retstr + "Duodeseptuaginta)";
            }
            else if (li_db == 69)
            {
                latdb = "No " + latstr + "LXIX. (" + retstr + "Undeseptuaginta)";
            }
            else if (li_db == 70)
            {
                latdb = "No " + latstr + "LXX. (" + retstr + "Septuaginta)";
            }

            else if (li_db == 71)
            {
                latdb = "No " + latstr + "LXXI. (" + retstr + "Septuaginta unus)";
            }
            else if (li_db == 72)
            {
                latdb = "No " + latstr + "LXXII. (" + retstr + "Septuaginta duos)";
            }
            else if (li_db == 73)
            {
                latdb = "No " + latstr + "LXXIII. (" + retstr + "Septuaginta tres)";
            }
            else if (li_db == 74)
            {
                latdb = "No " + latstr + "LXXIV. (" + retstr + "Septuaginta quattuor)";
            }
            else if (li_db == 75)
            {
                latdb = "No " + latstr + "LXXV. (" + retstr + "Septuaginta quinque)";
            }
            else if (li_db == 76)
            {
                latdb = "No " + latstr + "LXXVI. (" + retstr + "Septuaginta sex)";
            }
            else if (li_db == 77)
            {
                latdb = "No " + latstr + "LXXVII. (" + retstr + "Septuaginta septem)";
            }
            else if (li_db == 78)
            {
                latdb = "No " + latstr + "LXXVIII. (" + retstr + "Duodeoctoginta)";
            }
            else if (li_db == 79)
            {
                latdb = "No " + latstr + "LXXIX. (" + retstr + "Undeoctoginta)";
            }
            else if (li_db == 80)
            {
                latdb = "No " + latstr + "LXXX. (" + retstr + "Octoginta)";
            }

            else if (li_db == 81)
            {
                latdb = "No " + latstr + "LXXXI. (" + retstr + "Octoginta unus)";
            }
            else if (li_db == 82)
            {
                latdb = "No " + latstr + "LXXXII. (" + retstr + "Octoginta duos)";
            }
            else if (li_db == 83)
            {
                latdb = "No " + latstr + "LXXXIII. (" + retstr + "Octoginta tres)";
            }
            else if (li_db == 84)
            {
                latdb = "No " + latstr + "LXXXIV. (" + retstr + "Octoginta quattuor)";
            }
            else if (li_db == 85)
            {
                latdb = "No " + latstr + "LXXXV. (" + retstr + "Octoginta quinque)";
            }
            else if (li_db == 86)
            {
                latdb = "No " + latstr + "LXXXVI. (" + retstr + "Octoginta sex)";
            }
            else if (li_db == 87)
            {
                latdb = "No " + latstr + "LXXXVII. (" + retstr + "Octoginta septem)";
            }
            else if (li_db == 88)
            {
                latdb = "No " + latstr + "LXXXVIII. (" + retstr + "Duodenonaginta)";
            }
            else if (li_db == 89)
            {
                latdb = "No " + latstr + "LXXXIX. (" + retstr + "Undenonaginta)";
            }
            else if (li_db == 90)
            {
                latdb = "No " + latstr + "XC. (" + retstr + "Nonaginta)";
            }

            else if (li_db == 91)
            {
                latdb = "No " + latstr + "XCI. (" + retstr + "Nonaginta unus)";
            }
            else if (li_db == 92)
            {
                latdb = "No " + latstr + "XCII. (" + retstr + "Nonaginta duos)";
            }
            else if (li_db == 93)
            {
                latdb = "No " + latstr + "XCIII. (" + retstr + "Nonaginta tres)";
            }
            else if (li_db == 94)
            {
                latdb = "No " + latstr + "XCIV. (" + retstr + "Nonaginta quattuor)";
            }
            else if (li_db == 95)
            {
                latdb = "No " + latstr + "XCV. (" + retstr + "Nonaginta quinque)";
            }
            else if (li_db == 96)
            {
                latdb = "No " + latstr + "XCVI. (" + retstr + "Nonaginta sex)";
            }
            else if (li_db == 97)
            {
                latdb = "No " + latstr + "XCVII. (" + retstr + "Nonaginta septem)";
            }
            else if (li_db == 98)
            {
                latdb = "No " + latstr + "XCVIII. (" + retstr + "Duodecentum)";
            }
            else if (li_db == 99)
            {
                latdb = "No " + latstr + "XCIX. (" + retstr + "Undecentum)";
            }
            else if (li_db == 100)
            {
                // Only the input 100 itself reaches this case, because 101–599 are reduced to 0–99
                // above.
                latdb = "No " + latstr + "C. (" + retstr + "Centum)";
            }
            else if (li_db == 0)
            {
                // Reached with 0 and with exact multiples of 100 from 200 to 500. For example, 300
                // leaves li_db at 0 and gives "No CCC (treenti et )", with no units numeral.
                latdb = "No " + latstr + " (" + retstr + ")";
            }

            // Stays empty when no units case matched, which happens only for negative values and
            // values of 600 or more.
            return latdb;
        }

        /// <summary>
        /// Loads one GYFEL_OEP row by its ID into a GYFEL_OEPClass. Returns null both when no row
        /// matches and when the query throws, so callers cannot tell a missing row from a failure.
        /// </summary>
        public GYFEL_OEPClass GetGyfelOep(decimal id)
        {
            try
            {
                // The projection is part of the query, so only the listed columns are selected.
                // FirstOrDefault returns null for an unknown ID instead of throwing.
                return db.GYFEL_OEP.Where(g => g.ID_GYFEL_OEP == id)
                    .Select(g => new GYFEL_OEPClass
                    {
                        ID_GYFEL_OEP = g.ID_GYFEL_OEP,
                        FI_GYOGYSZ = g.FI_GYOGYSZ,
                        FI_BETEG = g.FI_BETEG,
                        FI_HISTORY = g.FI_HISTORY,
                        FI_KEZELO = g.FI_KEZELO,
                        FI_SZAKVELEMENY = g.FI_SZAKVELEMENY,
                        CSOMAGOLAS = g.CSOMAGOLAS,
                        DBSZAM = g.DBSZAM,
                        DOZIS = g.DOZIS,
                        FELIRVA = g.FELIRVA,
                        JOGCIM = g.JOGCIM,
                        HELYETTESITHETO = g.HELYETTESITHETO,
                        KOD = g.KOD,
                        TAROLT = g.TAROLT,
                        ADAG1 = g.ADAG1,
                        ADAG2 = g.ADAG2,
                        bnokod = g.bnokod,
                        SZAKV_PECSET = g.SZAKV_PECSET,
                        SZAKV_DATUM = g.SZAKV_DATUM,
                        MOJ_ANTSZ = g.MOJ_ANTSZ,
                        TOROLT = g.TOROLT,
                        FI_CSOPORT = g.FI_CSOPORT,
                        MEDDIG_SZEDI = g.MEDDIG_SZEDI,
                        naploszam = g.naploszam,
                        FI_KEZELOORVOS = g.FI_KEZELOORVOS,
                        CEG = g.CEG,
                        KIHI = g.KIHI,
                        NETTO = g.NETTO,
                        BRUTTO = g.BRUTTO,
                        LEGOLCSOBBID = g.LEGOLCSOBBID,
                        LEGOLCSOBBNETTO = g.LEGOLCSOBBNETTO,
                        LEGOLCSOBBBRUTTO = g.LEGOLCSOBBBRUTTO,
                        FELMENTVE = g.FELMENTVE,
                        NAPOKSZAMA = g.NAPOKSZAMA,
                        SZAKJAV_SORSZAM = g.SZAKJAV_SORSZAM,
                        KIVALTHATO = g.KIVALTHATO,
                        KOZGY_SZAM = g.KOZGY_SZAM,
                        ERV_DATUM = g.ERV_DATUM,
                        SZAKV_DATUM_VEGE = g.SZAKV_DATUM_VEGE,
                        EREDETINETTO = g.EREDETINETTO,
                        EREDETIBRUTTO = g.EREDETIBRUTTO,
                        TORZSTIPUS = g.TORZSTIPUS,
                        AZONOSITO = g.AZONOSITO,
                        afakulcs = g.afakulcs,
                        tech = g.tech,
                        idegen = g.idegen,
                        MOD_SOR = g.MOD_SOR,
                        TOLT_SOR = g.TOLT_SOR,
                        SZAKV_LEJARAT_IDEGEN = g.szakv_lejarat_idegen,
                        SZAKV_NAPLO = g.szakv_naplo,
                        EXTRA_BNO = g.EXTRA_BNO,
                        E_TIPUS = g.E_TIPUS,
                        speci = g.speci,
                        NYOMTATVA = g.NYOMTATVA,
                        archiv = g.archiv,
                        FI_SZOC_GYOGYSZ_KEZELES = g.FI_SZOC_GYOGYSZ_KEZELES,
                        UTASITAS = g.UTASITAS,
                        ADAG_NAPONTA = g.ADAG_NAPONTA,
                        FI_GYFEL_GYSE = g.FI_GYFEL_GYSE
                    }).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                // Logs the inner exception's message when there is one, otherwise the outer one,
                // together with the current operator from As.GetKezelo, and then returns null.
                As.LogTableInsert("Gatgyfeloep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());

                return null;
            }
            catch (Exception e)
            {
                // Any other failure is logged the same way and also gives null.
                As.LogTableInsert("Getgyfeloep", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());

                return null;
            }
        }

        /// <summary>
        /// Wraps a single-line text into lines of at most maxLineLength characters, separated by
        /// Environment.NewLine. With a limit of 10, "alpha beta gamma delta" becomes "alpha",
        /// "beta", "gamma", "delta". The first line breaks before "beta" even though the
        /// 10-character chunk "alpha beta" fits, because each chunk is cut at its last space.
        /// </summary>
        public static string SplitTextToHtmlLines(string input, int maxLineLength = 45)
        {
            // Null and empty input both give an empty string.
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            string chunk = "";
            string result = "";
            int lastSpaceIndex = 0;

            // Text that already contains a line feed is returned unchanged and is not wrapped.
            if (!input.Contains('\n'))
            {
                // Each pass moves one line from input to result. The loop ends when input is
                // emptied by the tail case below.
                do
                {
                    // This check handles input that is short enough on the first pass. Later
                    // passes catch the short remainder at the end of the loop.
                    if (input.Length <= maxLineLength)
                    {
                        result += input;
                        break;
                    }
                    chunk = input.Substring(0, Math.Min(input.Length, maxLineLength));
                    // The cut point is the last space inside the chunk. If the chunk has no space,
                    // the line is cut hard at maxLineLength characters.
                    lastSpaceIndex = chunk.LastIndexOf(' ');
                    result += chunk.Substring(0, lastSpaceIndex < 0 ? chunk.Length : lastSpaceIndex) + Environment.NewLine;
                    // After a space cut the space itself is skipped, so the next line does not
                    // start with it. After a hard cut nothing is skipped.
                    input = input.Substring(lastSpaceIndex < 0 ? chunk.Length : lastSpaceIndex + 1);

                    // The remainder fits on one line, so it is appended without a newline and
                    // input is cleared to end the loop.
                    if (input.Length <= maxLineLength)
                    {
                        result += input;
                        input = "";
                    }
                } while (input != "");

                return result;
            }
            else
            {
                return input;
            }
        }

        /// <summary>
        /// Builds the SVG text elements for the form's header fields. Each position is a millimetre
        /// value scaled by zoom, with alapx and alapy added after scaling, so the offsets are not
        /// zoomed. For example, zoom 2 with alapx 10 puts the patient name at x = 5.29 * 2 + 10 =
        /// 20.58 mm.
        /// </summary>
        public string GenerateSvgTextElements(double zoom, RecNyomtParamClass model, int alapx = 0, int alapy = 0)
        {
            var svg = string.Empty;

            svg += GenerateTextTag(model.ls_nev, 5.29 * zoom + alapx, 30.04 * zoom + alapy, "Beteg neve", 4, 14);
            // Marks the "not substitutable" box with X unless ls_hely is "N".
            svg += GenerateTextTag(model.ls_hely == "N" ? "" : "X", 101.78 * zoom + alapx, 57.94 * zoom + alapy, "Nem helyettesíthető", 4, 14);
            // ls_jog selects exactly one of the eight entitlement boxes, "1" to "8", to receive an
            // X. Any other value leaves all eight empty, but each element is still written.
            svg += GenerateTextTag(model.ls_jog == "1" ? "X" : "", 13.76 * zoom + alapx, 66.41 * zoom + alapy, "Általános", 4, 14);
            svg += GenerateTextTag(model.ls_jog == "2" ? "X" : "", 35.98 * zoom + alapx, 66.41 * zoom + alapy, "HM", 4, 14);
            svg += GenerateTextTag(model.ls_jog == "3" ? "X" : "", 47.36 * zoom + alapx, 66.41 * zoom + alapy, "Közgy", 4, 14);
            svg += GenerateTextTag(model.ls_jog == "4" ? "X" : "", 58.74 * zoom + alapx, 66.41 * zoom + alapy, "Üzemi", 5, 14);
            svg += GenerateTextTag(model.ls_jog == "5" ? "X" : "", 81.49 * zoom + alapx, 66.41 * zoom + alapy, "Eüem", 4, 14);
            svg += GenerateTextTag(model.ls_jog == "6" ? "X" : "", 70.11 * zoom + alapx, 66.41 * zoom + alapy, "Eükiem", 4, 14);
            svg += GenerateTextTag(model.ls_jog == "7" ? "X" : "", 92.87 * zoom + alapx, 66.41 * zoom + alapy, "Teljes", 4, 14);
            svg += GenerateTextTag(model.ls_jog == "8" ? "X" : "", 24.61 * zoom + alapx, 66.41 * zoom + alapy, "Egyedi", 4, 14);

            // Fields written with letter spacing. For the birth date the dots are removed so only
            // its digits are spread out.
            svg += GenerateTextTagWithSpacing(model.szuldat.Replace(".", ""), 81.38 * zoom + alapx, 28.98 * zoom + alapy, "Születési dátum", 4, 14, 14);
            svg += GenerateTextTagWithSpacing(model.ls_euny, 64.29 * zoom + alapx, 44.19 * zoom + alapy, "ENY", 4, 14, 14);
            svg += GenerateTextTagWithSpacing(model.ls_eu, 29.37 * zoom + alapx, 50.8 * zoom + alapy, "EU azon", 4, 14, 14);
            svg += GenerateTextTagWithSpacing(model.taj, 4.76 * zoom + alapx, 59.27 * zoom + alapy, "TAJ szám", 4, 14, 14);
            // A null BNO code is written as an empty string.
            svg += GenerateTextTagWithSpacing(model.ls_bno == null ? "" : model.ls_bno, 38.19 * zoom + alapx, 59.27 * zoom + alapy, "BNO", 4, 14, 14);
            svg += GenerateTextTagWithSpacing(model.ls_datum.Replace(".", ""), 57.92 * zoom + alapx, 59.27 * zoom + alapy, "Kiálítás dátuma", 4, 14, 14);
            // A missing specialist recommendation date is written as a single non-breaking space.
            // Otherwise the date is formatted as yyyy.MM.dd and StringSapce puts a space after
            // each character.
            svg += GenerateTextTagWithSpacing(model.szakv_datum == null ? "\u00A0" : StringSapce(model.szakv_datum?.ToString("yyyy.MM.dd")), 46.8 * zoom + alapx, 73.03 * zoom + alapy, "Javaslat kiállításának dátuma", 4, 14, 14);
            svg += GenerateTextTagWithSpacing(model.Naploszam, 78.26 * zoom + alapx, 73.03 * zoom + alapy, "Naplószám", 4, 14, 14);
            // The seal number and the address are written without letter spacing.
            svg += GenerateTextTag(model.szakv_pecset, 25.66 * zoom + alapx, 73.03 * zoom + alapy, "Szakorvos psz.", 4, 14);
            svg += GenerateTextTag(model.lakcim, 5.29 * zoom + alapx, 34.01 * zoom + alapy, "Beteg címe", 4, 14);
            return svg;
        }

        /// <summary>
        /// Builds one positioned text element. prop goes into the __prop attribute as the field's
        /// label, and the text is XML-escaped with SecurityElement.Escape. The font size comes from
        /// the class's FontSize member, not from a parameter.
        /// </summary>
        private string GenerateTextTag(string text, double x, double y, string prop, int dx, int dy)
        {
            // The doubles in x and y are formatted with the current culture. Replacing commas with
            // periods turns a value such as "5,29" into "5.29" for SVG.
            return $"<text __prop=\"{prop}\" x=\"{x}mm\" y=\"{y}mm\" dx=\"{dx}mm\" dy=\"0\" fill=\"black\" font-size=\"{FontSize}px\">{System.Security.SecurityElement.Escape(text)}</text>".Replace(',', '.');
        }

        /// <summary>
        /// Same as GenerateTextTag, but adds a 5.6px letter-spacing and writes no dy attribute. As
        /// there, the font size is taken from FontSize and the fontSize argument is not used.
        /// </summary>
        private string GenerateTextTagWithSpacing(string text, double x, double y, string prop, int dx, int dy, int fontSize = 14)
        {
            return $"<text __prop=\"{prop}\" x=\"{x}mm\" y=\"{y}mm\" dx=\"{dx}mm\" fill=\"black\" letter-spacing=\"5.6px\" font-size=\"{FontSize}px\">{System.Security.SecurityElement.Escape(text)}</text>".Replace(',', '.');
        }

        /// <summary>
        /// Lays out the medicine block from top to bottom. The rows are the name, the package form,
        /// the quantity with its Latin numeral, the dosage, an optional earliest-dispense date, the
        /// supplied-until date and the public-health ID. Each row moves currentY down by one line
        /// height, and wrapped rows move it once per line.
        /// </summary>
        public string GenerateRpContent(RecNyomtParamClass model, int dx, int dy, double zoom, int ll_doboz, int veny_db, DateTime ellatva, DateTime ldt_datum)
        {
            double maxWidthMm = 100.0;
            double fontSize = 15.0;
            double approxCharWidthFactor = 1.7;
            // 0.2646 is millimetres per pixel at 96 DPI (25.4 / 96). With font size 15 each line
            // advances 15 * 1.7 * 0.2646 ≈ 6.75 mm.
            double lineHeightMm = fontSize * approxCharWidthFactor * 0.2646;
            // The block starts at 88.64 mm. dy is added without zoom scaling.
            double currentY = 88.64 + dy;

            StringBuilder svgElements = new StringBuilder();

            string firstPartOfText = "";
            // magi holds the name and the packaging in the form "name (packaging)". The name is
            // the text before the first "(", or the whole string when there is none. For example,
            // "Example 10 mg (30x)" gives "Example 10 mg ".
            if (!string.IsNullOrEmpty(model.magi))
            {
                firstPartOfText = model.magi.Split('(')[0];
            }
            svgElements.AppendLine($"<text __prop=\"Megnevezés\" x=\"18.29\" y=\"{currentY:F2}mm\" font-size=\"{fontSize:F2}px\" dx=\"{dx}mm \" fill=\"black\">");
            // A name that already has line breaks is kept line by line in monospace. Each source
            // line becomes its own tspan and advances currentY.
            if (firstPartOfText.Contains('\n'))
            {
                string[] lines = firstPartOfText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                foreach (string line in lines)
                {
                    // Tabs become four spaces and leading whitespace is dropped, so indented lines
                    // start at the same x.
                    string cleanLine = line.Replace("\t", "    ").TrimStart();
                    svgElements.AppendLine($"  <tspan x=\"{18.29 + dx}\" y=\"{currentY:F2}mm\" font-family=\"monospace\">{System.Security.SecurityElement.Escape(cleanLine)}</tspan>");
                    currentY += lineHeightMm;
                }
            }
            else
            {
                // A single-line name is wrapped by width. currentY is passed by reference so the
                // next row starts below the last wrapped line.
                svgElements.Append(BuildDynamicTspans(firstPartOfText, maxWidthMm, fontSize, lineHeightMm, ref currentY, 18.29 + dx));
            }
            svgElements.AppendLine($"</text>");

            string secondPartOfText = "";
            // The packaging part is read only when magi contains ")". It is the text after the
            // first "(" with every ")" removed, so "Example 10 mg (30x)" gives "30x".
            if (model.magi != null && model.magi.IndexOf(")") > -1)
            {
                secondPartOfText = model.magi.Split('(')[1].Replace(")", "");
            }
            svgElements.AppendLine($"<text __prop=\"Kiszerelés\" x=\"18.29\" y=\"{currentY:F2}mm\" font-size=\"{fontSize:F2}px\" dx=\"{dx}mm \" fill=\"black\" style=\"text-decoration: none;\">");
            // When there is no packaging text, BuildDynamicTspans adds no tspan and does not move
            // currentY, so the quantity row moves up into that space.
            svgElements.Append(BuildDynamicTspans(secondPartOfText, maxWidthMm, fontSize, lineHeightMm, ref currentY, 18.29 + dx));
            svgElements.AppendLine($"</text>");

            // The package form is looked up in Gyfelcsomag by model.csomagolas, then the count is
            // added both as digits and as ReceptLatinSzamok text. A count of 2 gives "<form> 2: No
            // II. (Duas)".
            string thirdRowText = Gyfelcsomag[model.csomagolas] + " " + ll_doboz.ToString() + ": " + ReceptLatinSzamok(ll_doboz);
            svgElements.AppendLine($"<text __prop=\"Mennyiség\" x=\"25.29\" y=\"{currentY:F2}mm\" text-decoration=\"underline\" font-size=\"{fontSize:F2}px\" dx=\"{dx}mm \" fill=\"black\">{System.Security.SecurityElement.Escape(thirdRowText)}</text>");
            currentY += lineHeightMm;

            string fourthRowText = "D.S.: " + model.ls_dozis;
            svgElements.AppendLine($"<text __prop=\"Dózis\" x=\"25.29\" y=\"{currentY:F2}mm\" font-size=\"{fontSize:F2}px\" dx=\"{dx}mm \" fill=\"black\">{System.Security.SecurityElement.Escape(fourthRowText)}</text>");
            currentY += lineHeightMm;

            // The earliest-dispense row is only written when veny_db is 2 or 3. Its date is
            // ldt_datum plus 60 days.
            if (veny_db == 2 || veny_db == 3)
            {
                string fifthRowText = "Kiváltható:" + ldt_datum.AddDays(60).ToString("yyyy.MM.dd") + "-tól";
                svgElements.AppendLine($"<text __prop=\"Kivalthato\" x=\"25.29\" y=\"{currentY:F2}mm\" font-size=\"{fontSize:F2}px\" dx=\"{dx}mm \" fill=\"black\">{fifthRowText}</text>");
                currentY += lineHeightMm;
            }

            // The supplied-until date is always written, as yyyy.MM.dd.
            string sixthRowText = "Ellátva: " + ellatva.ToString("yyyy.MM.dd") + " napig.";
            svgElements.AppendLine($"<text __prop=\"Ellatott\" x=\"25.29\" y=\"{currentY:F2}mm\" font-size=\"{fontSize:F2}px\" dx=\"{dx}mm \" fill=\"black\">{sixthRowText}</text>");
            currentY += lineHeightMm;

            // The condition checks lb_eu, but the value printed is ls_eu. The element is always
            // written and currentY always advances, even when the text is empty.
            string sevenRowsText = !string.IsNullOrEmpty(model.lb_eu) ? "Kgy. azonosító: " + model.ls_eu : "";
            svgElements.AppendLine($"<text __prop=\"Kozgyogyazon\" x=\"25.29\" y=\"{currentY:F2}mm\" font-size=\"{fontSize:F2}px\" dx=\"{dx}mm \" fill=\"black\">{System.Security.SecurityElement.Escape(sevenRowsText)}</text>");
            currentY += lineHeightMm;

            // Commas in the formatted currentY and dx values are turned into periods, and the
            // trailing newline of the last AppendLine is trimmed.
            return svgElements.ToString().Replace(',', '.').Trim();
        }

        /// <summary>
        /// Wraps text into tspans no wider than maxWidthMm, assuming every character has the same
        /// width. Each line is written at startX and at the current currentY, which then moves down
        /// by lineHeight. text must not be null. Empty text adds nothing and leaves currentY
        /// unchanged.
        /// </summary>
        public string BuildDynamicTspans(string text, double maxWidthMm, double fontSize, double lineHeight, ref double currentY, double startX)
        {
            StringBuilder svg = new StringBuilder();

            // This treats a character as 0.6 of the font size in pixels, converted to millimetres.
            // At font size 15 that is 15 * 0.6 * 0.2646 ≈ 2.38 mm, so 41 characters fit in 100 mm
            // and the 42nd overflows.
            double glyphWidth = fontSize * 0.6 * 0.2646;

            while (text.Length > 0)
            {
                if (text.Length * glyphWidth > maxWidthMm)
                {
                    int index = -1;
                    double width = 0;
                    // width after step i is (i + 1) glyphs, so with the numbers above the overflow
                    // is found at i = 41.
                    for (int i = 0; i < text.Length; i++)
                    {
                        width += glyphWidth;
                        if (width > maxWidthMm)
                        {
                            // Breaks at the last space at or before the overflowing character, so
                            // the word that would cross the limit moves to the next line.
                            index = text.LastIndexOf(' ', i);
                            if (index != -1) break;
                            // With no space to break at, the line is cut hard at i characters.
                            index = i;
                            break;
                        }
                    }

                    string line = text.Substring(0, index).Trim();
                    svg.AppendLine($"  <tspan x=\"{startX}\" y=\"{currentY:F2}mm\">{System.Security.SecurityElement.Escape(line)}</tspan>");
                    // Trimming removes the space at the break and any spaces left at the ends.
                    // This keeps the next width check from counting them.
                    text = text.Substring(index).Trim();
                    currentY += lineHeight;
                }
                else
                {
                    // The rest fits on one line, so it is written and the loop ends.
                    svg.AppendLine($"  <tspan x=\"{startX}\" y=\"{currentY:F2}mm\">{System.Security.SecurityElement.Escape(text)}</tspan>");
                    currentY += lineHeight;
                    break;
                }
            }

            return svg.ToString();
        }

        /// <summary>
        /// Puts a space after every character, including the last one, so "ab" becomes "a b ". s
        /// must not be null.
        /// </summary>
        public string StringSapce(string s)
        {
            string ls = "";

            for (int i = 0; i < s.Length; i++)
            {
                ls += s.Substring(i, 1) + " ";
            }

            return ls;
        }

        /// <summary>
        /// Stores a copy of an existing GYFEL_OEP row under a new ID. The copy gets a new operator,
        /// quantity and until-date, and is stamped with the current time. The method returns an
        /// empty string on success, a message from As.Cc when saving fails, or a fixed message when
        /// the source row is not found.
        /// </summary>
        public string SaveReceptPropEESZT(decimal gyfelid, decimal kezelo, decimal darab, DateTime meddig, decimal egyseg, string recep_t)
        {
            int al = 1;
            string ret = "";

            GYFEL_OEP elojegyz = new GYFEL_OEP();
            // Find looks the row up by its primary key. It is null when no row has that ID.
            elojegyz = db.GYFEL_OEP.Find(gyfelid);

            if (elojegyz != null)
            {
                try
                {
                    GYFEL_OEP elojegyz1 = new GYFEL_OEP();

                    // The new key comes from As.GetIdOszto, not from the database. Because it is
                    // known before SaveChanges, it can be used in the log entry and the EESZT call
                    // below.
                    elojegyz1.ID_GYFEL_OEP = (decimal)As.GetIdOszto("GYFEL_OEP", "ID_GYFEL_OEP");
                    elojegyz1.FI_GYOGYSZ = elojegyz.FI_GYOGYSZ;
                    elojegyz1.FI_BETEG = elojegyz.FI_BETEG;
                    elojegyz1.FI_HISTORY = elojegyz.FI_HISTORY;
                    // The operator, quantity and until-date come from the arguments, and FELIRVA
                    // is set to now. All other clinical fields are copied from the source row.
                    elojegyz1.FI_KEZELO = kezelo;
                    elojegyz1.FI_SZAKVELEMENY = elojegyz.FI_SZAKVELEMENY;
                    elojegyz1.CSOMAGOLAS = elojegyz.CSOMAGOLAS;
                    elojegyz1.DBSZAM = darab;
                    elojegyz1.DOZIS = elojegyz.DOZIS;
                    elojegyz1.MEDDIG_SZEDI = meddig;
                    elojegyz1.FELIRVA = DateTime.Now;
                    elojegyz1.JOGCIM = elojegyz.JOGCIM;
                    elojegyz1.HELYETTESITHETO = elojegyz.HELYETTESITHETO;
                    elojegyz1.TAROLT = "I";
                    elojegyz1.ADAG1 = elojegyz.ADAG1;
                    // ADAG2 is always set to 1 on the copy, whatever the source row holds.
                    elojegyz1.ADAG2 = al;
                    elojegyz1.bnokod = elojegyz.bnokod;
                    // A null seal becomes an empty string, so the check below only has to test for
                    // "".
                    elojegyz1.SZAKV_PECSET = elojegyz.SZAKV_PECSET == null ? "" : elojegyz.SZAKV_PECSET;

                    // Without a specialist seal, both the validity date and the recommendation
                    // date are set to 1900-01-01, even if the source row has dates.
                    if (elojegyz1.SZAKV_PECSET == "")
                    {
                        elojegyz1.ERV_DATUM = new DateTime(1900, 1, 1, 0, 0, 0);
                        elojegyz1.SZAKV_DATUM = new DateTime(1900, 1, 1, 0, 0, 0);
                    }
                    else
                    {
                        // With a seal, the dates are copied, and a null date is replaced by
                        // 1900-01-01.
                        elojegyz1.ERV_DATUM = elojegyz.ERV_DATUM == null ? new DateTime(1900, 1, 1, 0, 0, 0) : elojegyz.ERV_DATUM;
                        elojegyz1.SZAKV_DATUM = elojegyz.SZAKV_DATUM == null ? new DateTime(1900, 1, 1, 0, 0, 0) : elojegyz.SZAKV_DATUM;
                    }

                    // The copy is marked as not deleted and not archived. Its free-text fields
                    // MOJ_ANTSZ, EXTRA_BNO and UTASITAS start empty.
                    elojegyz1.E_TIPUS = "I";
                    elojegyz1.KOD = elojegyz.KOD;
                    elojegyz1.archiv = "N";
                    elojegyz1.MOJ_ANTSZ = "";
                    elojegyz1.TOROLT = "N";
                    elojegyz1.naploszam = elojegyz.naploszam;
                    elojegyz1.EXTRA_BNO = "";
                    elojegyz1.UTASITAS = "";

                    db.GYFEL_OEP.Add(elojegyz1);

                    // The new row is serialized to JSON and logged under the key "GYFEL_OEP|<new
                    // ID>" before SaveChanges runs.
                    As.DbLog("GYFEL_OEP|" + elojegyz1.ID_GYFEL_OEP.ToString(), "INSERT", JsonConvert.SerializeObject(elojegyz1), "SaveReceptPropEESZT");

                    db.SaveChanges();

                    // The EESZT call is made only when the unit's Y2 parameter is "I". It runs
                    // after SaveChanges, so the new row is already stored when it runs.
                    if (As.GetEgysparam(egyseg, "Y2") == "I")
                    {
                        ReceptEESZTId(elojegyz1.ID_GYFEL_OEP, kezelo, egyseg, recep_t);
                    }

                    ret = "";
                }
                catch (DbUpdateException ex)
                {
                    // Logs the inner exception's message when there is one. An exception from
                    // ReceptEESZTId also ends up in these handlers after the copy has been saved,
                    // so the failure message can come back while the row exists.
                    As.LogTableInsert("ReceptNyomtAdat", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());

                    ret = As.Cc("Nem sikerült a mentés.");
                }
                catch (Exception e)
                {
                    As.LogTableInsert("ReceptNyomtAdat", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());

                    // Any other exception is logged the same way and the failure message is
                    // returned directly.
                    return As.Cc("Nem sikerült a mentés.");
                }
            }
            else
            {
                // Returned when no GYFEL_OEP row has the given ID; nothing is written in that
                // case.
                return "Nem azonosítható be a felírt recept!";
            }
            return ret;
        }
    }
}
