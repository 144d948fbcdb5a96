/*
 * Checks an outpatient visit before it is closed, writes the closing, and validates its
 * procedures. LezarasJaro is the entry check: it hands a visit without an outpatient record to fe,
 * applies the unit-type rules, and calls OfLezaras_Jaro, which uses GetBNOEll and GetWHOEll
 * according to the unit's EJ parameter. BeavCheckit separately checks the procedures against
 * specialty limits, required companion codes and incompatible pairs, reading its rows through
 * GetHistWHOList and GetWhoEgyutt. The closing checks report by returning message text, where
 * empty means pass; LezarasJaroEnd and DelElojegyzLezarasUtan return "*" after logging a failure.
 * TajFigy validates a nine-digit number by checksum, and every query and save goes through the
 * shared db context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Elojegyzes;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;

namespace Elojegyzes
{
    public partial class EllenorzesService
    {
        /// <summary>
        /// The one context serves every query and save here, so the transaction opened in
        /// LezarasJaroEnd covers each SaveChanges made through it while it is open.
        /// </summary>
        private readonly EloDbContext db;
        private readonly Bll.ElojegyzesService eService;
        private readonly UserService uService;
        private readonly FESZService fe;

        /// <summary>
        /// All four dependencies are stored as given; no method here checks them for null.
        /// </summary>
        public EllenorzesService(EloDbContext Db, Bll.ElojegyzesService eService, UserService uService, FESZService fe)
        {
            db = Db;
            this.eService = eService;
            this.uService = uService;
            this.fe = fe;
        }

        /// <summary>
        /// Reads a per-unit setting by unit id and key through uService.As; callers here compare
        /// the result with one-letter values such as "I", "B" or "O".
        /// </summary>
        public string GetEgysParam(decimal egyseg, string kulcs)
        {
            return uService.As.GetEgysparam(egyseg, kulcs);
        }

        /// <summary>
        /// Walks the dental procedure rows returned for Id and builds warning text for each row
        /// whose rule has a positive IK_HONAP. The return value only reflects whether any rows were
        /// found: 0 for an empty list, otherwise 1, whatever the checks find.
        /// </summary>
        public int FogEllenorzes(int Id)
        {
            var kodok = eService.GetFogBeavSingle(0);
            long id_hist;
            int napSum;
            string azPaktagok;
            string azPakszures;
            string foggrupp = "";
            DateTime lastdate;
            var kell = eService.GetFogBeavatk(Id);
            if (kell.Count > 0)
            {

                foreach (var n in kell)
                {
                    id_hist = n.Id_Fog;
                    var id_hist2 = n.Fi_History;
                    // The rule row is looked up per procedure by its Id_Fog, so each procedure is
                    // checked against its own limits and companion codes.
                    kodok = eService.GetFogBeavSingle((int)id_hist);
                    if (kodok.IK_HONAP > 0)
                    {


                        napSum = (int)kodok.IK_HONAP;


                        // Integer division applies: for IK_HONAP 60, idoszak = 60 - 30 + 20 = 50,
                        // so the start date below falls 50 days before the arrival date.
                        var idoszak = napSum - 30 + (napSum / 3);

                        // The arrival time comes from the history row named by Fi_History; when no
                        // row matches, FirstOrDefault yields DateTime.MinValue.
                        lastdate = db.HISTORY.Where(h => h.ID_HISTORY == id_hist2).Select(h => h.ERKEZESIDO).FirstOrDefault();
                        var kezdodatum = lastdate.Date;
                        // A negative idoszak moves the date forward instead: IK_HONAP 12 gives 12
                        // - 30 + 4 = -14, so the date lands 14 days after arrival.
                        kezdodatum = kezdodatum.AddDays(idoszak * -1);
                        var kezdokerdezesdatum = Convert.ToDateTime(string.Format("{0:yyyy.MM.dd} 00:00", kezdodatum));
                        azPaktagok = kodok.KOD;
                        var listaPakTag = "TA100,TA101,TA102,TA103,TA104,TE105";
                        azPakszures = n.Felszin;
                        var fog = n.Fogszam;
                        if (listaPakTag.Contains(azPaktagok))
                        {
                            for (int i = 1; i < azPakszures.Length + 1; i += 1)
                            {
                                var paksz = azPakszures.Substring(i - 1, 1);
                                break;
                            }
                        }
                        else
                        {
                            // Codes outside the listed group get a line naming the code, the limit
                            // and the last arrival date, each ending with "\n\r".
                            foggrupp += "A " + azPaktagok + " kódhoz! ";
                            foggrupp += "Időhatár: " + napSum.ToString().Replace(",", ".") + " hónap -";
                            foggrupp += " utolsó alkalom:" + lastdate.ToString("yyyy.MM.dd") + "\n\r";
                        }
                        decimal darab_chk = (decimal)n.Fi_BNO;
                        darab_chk = kodok.MINIDO ?? 0;
                        var dij_chk = (decimal)n.Menny;
                        // The quantity check is skipped when MAX1 is 0 or less, so a zero limit
                        // means no limit.
                        if (n.Menny > kodok.MAX1 && kodok.MAX1 > 0)
                        {
                            foggrupp += "A " + azPaktagok + " kódhoz túl sok darabot rögzített!\n\r";
                        }
                        if (kodok.KIZARO1 != null || kodok.KIZARO1 != "") {
                            if (kodok.KIZARO1 == "TA165" || kodok.KIZARO1 == "TA166") {
                                _ = kell.Where(t => t.WHO == "TA165" && t.Fogszam == fog).Select(t => t.WHO).ToList().Count;
                                foggrupp += "A " + azPaktagok + " beavatkozáshoz nem számolható el a következő WHO kódot: " + kodok.KIZARO1 + "\n\r";
                            } else {
                                _ = kell.Where(t => t.WHO == kodok.KIZARO1).Select(t => t.WHO).ToList().Count;
                                foggrupp += "A " + azPaktagok + " beavatkozáshoz nem számolható el a következő WHO kódot: " + kodok.KIZARO1 + "\n\r";
                            }
                        }
                        if (kodok.KIZARO2 != null || kodok.KIZARO2 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KIZARO2).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz nem számolható el a következő WHO kódot: " + kodok.KIZARO2 + "\n\r";
                        }
                        if (kodok.KIZARO3 != null || kodok.KIZARO3 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KIZARO3).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz nem számolható el a következő WHO kódot: " + kodok.KIZARO3 + "\n\r";
                        }
                        if (kodok.KIZARO4 != null || kodok.KIZARO4 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KIZARO4).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz nem számolható el a következő WHO kódot: " + kodok.KIZARO4 + "\n\r";
                        }
                        if (kodok.KIZARO5 != null || kodok.KIZARO5 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KIZARO5).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz nem számolható el a következő WHO kódot: " + kodok.KIZARO5 + "\n\r";
                        }
                        if (kodok.KIZARO6 != null || kodok.KIZARO6 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KIZARO6).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz nem számolható el a következő WHO kódot: " + kodok.KIZARO6 + "\n\r";
                        }
                        if (kodok.KELL1 != null || kodok.KELL1 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KELL1).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz szükséges még rögzíteni a következő WHO kódot: " + kodok.KELL1 + "\n\r";
                        }
                        if (kodok.KELL2 != null || kodok.KELL2 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KELL2).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz szükséges még rögzíteni a következő WHO kódot: " + kodok.KELL2 + "\n\r";
                        }
                        if (kodok.KELL3 != null || kodok.KELL3 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KELL3).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz szükséges még rögzíteni a következő WHO kódot: " + kodok.KELL3 + "\n\r";
                        }
                        if (kodok.KELL4 != null || kodok.KELL4 != "") {
                            _ = kell.Where(t => t.WHO == kodok.KELL4).Select(t => t.WHO).ToList().Count;
                            foggrupp += "A " + azPaktagok + " beavatkozáshoz szükséges még rögzíteni a következő WHO kódot: " + kodok.KELL4 + "\n\r";
                        }
                    }
                }
            }
            else
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Only az_kod "1" triggers the check; any other kind passes at once, even with a null
        /// number. Spaces are removed first, so "123 456 789" is checked as nine characters.
        /// </summary>
        public bool TajFigy(string As_Taj, string az_kod)
        {
            As_Taj = As_Taj?.Replace(" ", "");
            if (az_kod != "1")
            {
                return true;
            }
            if (As_Taj == null)
            {
                return false;
            }
            if (As_Taj.Length != 9)
            {
                return false;
            }
            // An "x" or "X" in the second position rejects the number before the digit test.
            if (As_Taj.Substring(1, 1).ToLower() == "x")
            {
                return false;
            }
            // A number with any other non-digit is rejected too, as TajFigyEll would throw on it.
            if (!As_Taj.All(char.IsAsciiDigit))
            {
                return false;
            }

            return TajFigyEll(As_Taj);
        }

        /// <summary>
        /// Expects at least nine characters after spaces are removed. A shorter string makes
        /// Substring throw, and a non-digit in the first nine makes int.Parse throw. TajFigy checks
        /// the length and the digits before calling this.
        /// </summary>
        public bool TajFigyEll(string As_Taj)
        {
            As_Taj = As_Taj.Replace(" ", "");
            // Positions 1, 3, 5 and 7 are weighted by 3 and positions 2, 4, 6 and 8 by 7; the last
            // digit of the sum must equal the ninth digit. For 111111110 the sum is 4·3 + 4·7 =
            // 40, 40 % 10 = 0, which matches the final 0.
            int szoveg = 0;
            int taj1 = 0;
            for (int i = 1; i < 9; i += 1)
            {
                switch (i)
                {
                    case 2:
                        break;
                    case 4:
                        break;
                    case 6:
                        break;
                    case 0:
                        break;
                    case 8:
                        break;
                    // Odd positions take this branch and continue, so they skip the weight-7 lines
                    // after the switch.
                    default:
                        taj1 = int.Parse(As_Taj.Substring(i - 1, 1));
                        szoveg += (taj1 * 3);
                        continue;
                }
                taj1 = int.Parse(As_Taj.Substring(i - 1, 1));
                szoveg += (taj1 * 7);
            }

            szoveg = szoveg % 10;
            if (int.Parse(As_Taj.Substring(8, 1)) != szoveg)
            {
                // A failed checksum also leaves a warning in uService.As.AltMessage for the caller
                // to show.
                uService.As.AltMessage = "Figyelem! Hibás Taj szám.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the reasons the visit cannot be closed, one per line, or an empty string when
        /// closing may proceed. Units of type "F" get only their own two checks; other units go
        /// through the payment-category, telemedicine, OfLezaras_Jaro and OfJarokomp checks in that
        /// order, each running only while nothing earlier has been reported.
        /// </summary>
        public string LezarasJaro(decimal idhist)
        {
            var h = db.HISTORY.Where(h => h.ID_HISTORY == idhist).FirstOrDefault();
            var j = db.JAROBETEG.Where(j => j.IF_JAROBETEG == idhist).FirstOrDefault();
            string hiba = "";
            // Without an outpatient record, the closing is handed to fe.JarobetegKimaradt. Its
            // flag is 1 when an FE_VIZSGALAT row exists for the visit and 0 otherwise. Any text it
            // returns stops the closing; otherwise the checks below read the record it saved.
            if (j == null)
            {
                var huh = db.FE_VIZSGALAT.Where(hh => hh.FI_HISTORY == h.ID_HISTORY).Select(hh => hh.FI_HISTORY).FirstOrDefault();
                if (huh == null)
                {
                    hiba += fe.JarobetegKimaradt(h.ID_HISTORY, 0);
                }
                else
                {
                    hiba += fe.JarobetegKimaradt(h.ID_HISTORY, 1);
                }
                if (hiba != "")
                {
                    return hiba;
                }
                j = db.JAROBETEG.Where(j => j.IF_JAROBETEG == idhist).FirstOrDefault();
            }
            var eg = db.EGYSEG.Where(e => e.ID_EGYSEG == h.FI_EGYSEG).FirstOrDefault();
            // The "F" branch returns its own messages and never reaches OfLezaras_Jaro.
            if (eg.FI_EGYSEGTIP == "F")
            {
                // The FL unit parameter "I" makes a closing doctor mandatory; null and 0 both
                // count as missing.
                if (GetEgysParam(eg.ID_EGYSEG, "FL") == "I")
                {
                    if (h.FI_LEZARO_ORVOS == null || h.FI_LEZARO_ORVOS == 0.0m)
                    {
                        hiba += "Lezáró orvos megadása kötelező!\n";
                    }
                }
                // Only the first FE_VIZSGALAT row of the visit is read; a null or empty JELLEG_KOD
                // is reported.
                var jellegkod = db.FE_VIZSGALAT.Where(f => f.FI_HISTORY == h.ID_HISTORY).Select(f => f.JELLEG_KOD).FirstOrDefault();
                if (jellegkod == null || jellegkod == "")
                {
                    hiba += "Nem töltötte ki a vizsgálat jellegét. Kérem töltse ki a 'Felvételi adatok' vagy a 'Távozási adatok'  funkcióban!\n";
                }
                return hiba;
            }
            else
            {
                // Payment category "E" requires an EU_ADATLAP row for the visit; without it this
                // message is returned at once and no later check runs.
                if (j.FI_JARTERKAT == "E")
                {
                    var eu = db.EU_ADATLAP.Where(eu => eu.FI_HISTORY == h.ID_HISTORY).FirstOrDefault();
                    if (eu == null)
                    {
                        hiba += "A térítési kategória 'E' és nincs kitöltve az EU adatlap!\n";
                        return hiba;
                    }
                }
                // For care type "T", each recorded procedure whose catalog row has BEAVERV "I" is
                // compared with the _BEAV_TELEMEDICINA list, and every listed code found adds its
                // own line under a common heading.
                if (j.FI_ELATTIP == "T")
                {
                    var a = db.AMBBEAV.Join(db._BEAV, a => a.IF_BEAV, b => b.ID_BEAV, (a, b) => new { a, b })
                        .Where(joined => joined.a.IF_HISTORY == (decimal)h.ID_HISTORY && joined.b.BEAVERV == "I")
                        .Select(joined => new GetStringRec(joined.b.BEAVKOD))
                        .ToList();
                    // The whole forbidden-code table is loaded once and then searched in memory
                    // for each procedure.
                    var tilt = db._BEAV_TELEMEDICINA.ToList();
                    foreach (var item in a)
                    {
                        if (tilt.Where(t => t.KOD == item.Ertek).FirstOrDefault() != null)
                        {
                            hiba += "Nem egedélyezett beavatkozás: " + item.Ertek + "\n";
                        }
                    }
                    if (hiba != "")
                    {
                        return "Telemedicina ellátás történt. Csak a törvényben előirt vizsgálatokat végezheti el.\n" + hiba;
                    }

                }

                // hiba is always empty here, because each earlier failure has already returned.
                if (hiba == "")
                {
                    hiba += OfLezaras_Jaro(h, j, eg);
                }
                if (hiba == "")
                {
                    if (eg.FI_EGYSEGTIP == "F")
                    {
                        if (GetEgysParam(eg.ID_EGYSEG, "kell BNO FESZEen") == "I")
                        {
                            var diagnlist = GetBNOList(h.ID_HISTORY);
                            if (diagnlist.Count == 0)
                            {
                                hiba += " - Nincs rögzítve diagnózis a FESZ rendszerben!\n";
                            }
                        }

                    }
                    else
                    {
                        // EJ "B" skips OfJarokomp; any other value appends whatever text
                        // OfJarokomp returns.
                        if (GetEgysParam(eg.ID_EGYSEG, "EJ") == "B")
                        {
                            hiba = hiba ?? "";
                        }
                        else
                        {
                            hiba += OfJarokomp(eg, h);
                        }
                    }
                }
                return hiba;
            }
        }
        /// <summary>
        /// Collects missing-data messages for a visit according to the unit's EJ parameter. "I"
        /// means no check; "O" runs the diagnosis and procedure checks and "W" only the procedure
        /// check, both returning straight away; "B" and any other value run the diagnosis check and
        /// then the field-by-field checks below.
        /// </summary>
        public string OfLezaras_Jaro(HISTORY h, JAROBETEG j, EGYSEG e)
        {
            string Rw_beteg = "";

            string Ss_Ell_mod = GetEgysParam(e.ID_EGYSEG, "EJ");

            if (Ss_Ell_mod == "I")
            { // Itt nincs kontroll semmi nem szükséges hozzá
                return "";
            }
            switch (Ss_Ell_mod)
            {
                case "O":
                case "W":
                    {
                        if (Ss_Ell_mod == "O")
                        {
                            Rw_beteg += GetBNOEll(h.ID_HISTORY);
                        }
                        var u = GetWHOEll(h.ID_HISTORY);
                        if (u != "")
                        {
                            Rw_beteg += u;
                        }
                        return Rw_beteg;
                    }
                case "B":
                    {
                        Rw_beteg = GetBNOEll(h.ID_HISTORY);
                        break;
                    }
                default:
                    {
                        Rw_beteg = GetBNOEll(h.ID_HISTORY);
                        break;
                    }
            }

            var beteg = db.BETEG
                        .Join(db.HISTORY, b => b.ID_BETEG, hh => hh.FI_BETEG, (b, hh) => new { b, hh })
                        .Where(joined => joined.hh.ID_HISTORY == h.ID_HISTORY)
                       .Select(joined => new { joined.b.FI_IRSZ, joined.b.FI_ORSZAG, joined.b.VAROS, joined.b.CIM, joined.hh.FI_EGYSEG })
                        .FirstOrDefault();
            // Each of the following tests adds its own line only when the field is null; an empty
            // string or a zero passes.
            if (h.FI_BEKULDO == null)
            {
                Rw_beteg += " - Beküldőmunkahely nincs kitöltve!\n";
            }
            if (j.FI_FIZIOKERES == null)
            {
                Rw_beteg += " - Fizioterápiás kérés nincs kitöltve!\n";
            }
            if (j.FI_CTKERES == null)
            {
                Rw_beteg += " - CT kérés nincs kitöltve!\n";
            }
            if (j.FI_KERESOKEP == null)
            {
                Rw_beteg += " - Kereső kép nincs kitöltve!\n";
            }
            if (j.FI_LABKERES == null)
            {
                Rw_beteg += " - Laboratóriumi kérés nincs kitöltve!\n";
            }
            if (j.FI_UTIKOLSTEG == null)
            {
                Rw_beteg += " - Útiköltség nincs kitöltve!\n";
            }
            if (j.FI_JARTOVSORS == null)
            {
                Rw_beteg += " - Járóbeteg további sorsa nincs kitöltve!\n";
            }
            if (j.FI_JARTERKAT == null)
            {
                Rw_beteg += " - Járóbeteg térítési kategória nincs kitöltve!\n";
            }
            if (j.FI_ELATTIP == null)
            {
                Rw_beteg += " - Ellátás típusa nincs kitöltve!\n";
            }
            if (j.FI_RONTGKERES == null)
            {
                Rw_beteg += " - Röntgen kérés nincs kitöltve!\n";
            }
            if (j.RECEPTSZAM == null)
            {
                Rw_beteg += " - Recept szám nincs kitöltve!\n";
            }
            if (j.SESZKSZAM == null)
            {
                Rw_beteg += " - Sészkszám nincs kitöltve!\n";
            }
            if (j.FURDOSZAM == null)
            {
                Rw_beteg += " - Fürdőszám nincs kitöltve!\n";
            }
            if (j.FI_BALESETJELZ == null)
            {
                Rw_beteg += " - Balesetjelző nincs kitöltve!\n";
            }
            if (h.BEUT_KELTE == null)
            {
                Rw_beteg += " - Nincs kitöltve a beutaló bizonylat kiállítási dátuma!\n";
            }
            // F_setup answers a setup question; any answer other than "N" makes the referral
            // identifier mandatory.
            var yc_chk = fe.As.F_setup("Kötelezővé akarja tenni a beutaló azonosító kitöltését?");
            if (yc_chk != "N")
            {
                if (h.NAPLO == null)
                {
                    Rw_beteg += " - Nincs kitöltve a beutaló azonosítója!\n";
                }
            }
            // The same rule decides whether the referring doctor's code is required.
            yc_chk = fe.As.F_setup("Kötelezővé akarja tenni a beküldő orvos kitöltését?");
            if (yc_chk != "N")
            {
                if (h.FI_BEKORV == null)
                {
                    Rw_beteg += " - Nincs kitöltve a beutaló orvos kódja!\n";
                }
            }
            return Rw_beteg;
        }
        /// <summary>
        /// Joins the visit's DIAGNOZIS rows to the _BNO catalog on DIAGKOD = ID_BNO, so a diagnosis
        /// without a catalog row is left out of the list.
        /// </summary>
        public List<DiagnSzoveg> GetBNOList(decimal idhist)
        {
            return db.DIAGNOZIS
                .Join(db._BNO, d => d.DIAGKOD, b => b.ID_BNO, (d, b) => new { d, b })
                    .Where(joined => joined.d.FI_HISTORY == idhist)
                    .Select(joined => new DiagnSzoveg(joined.b.BNOKOD, joined.b.BNONEV, joined.d.NEM_OEP))
                   .ToList();
        }

        /// <summary>
        /// Passes when at least one diagnosis starts with a letter other than Z, V, W or Y. With
        /// only a Z-code and a W-code recorded, the warning below is returned; adding one code with
        /// any other first letter clears it. No diagnoses at all gives its own message.
        /// </summary>
        public string GetBNOEll(decimal idhist)
        {
            var msg = "";
            var diagnlist = GetBNOList(idhist);
            if (diagnlist == null)
            {
                return "Nincs diagnózis rögzítve!\n";
            }
            if (diagnlist.Count == 0)
            {
                return "Nincs diagnózis rögzítve!\n";
            }
            bool oksege = false;
            foreach (var t in diagnlist)
            {
                // StartsWith is case-sensitive, so a code with a lowercase first letter counts as
                // another letter.
                if (!(t.Bnokod.StartsWith("Z") || t.Bnokod.StartsWith("V") || t.Bnokod.StartsWith("W") || t.Bnokod.StartsWith("Y")))
                {
                    oksege = true;
                    break;
                }
            }
            if (!oksege)
            {
                msg += " - 'Z','V','W','Y' kezdetü diagnózisok mellé kell másik diagnózist is kódolni!\n\n";
            }
            return msg;
        }
        /// <summary>
        /// Only procedures whose catalog row has BEAVERV "I" count, so a visit whose procedures are
        /// all of another kind is reported as having none.
        /// </summary>
        public string GetWHOEll(decimal idhist)
        {
            string ell = "";

            var result = db.AMBBEAV
               .Join(db._BEAV, ab => ab.IF_BEAV, b => b.ID_BEAV, (ab, b) => new { ab, b })
               .Where(joined => joined.ab.IF_HISTORY == (decimal)idhist && joined.b.BEAVERV == "I")
               .Select(joined => joined.b)
               .ToList();
            if (result == null || result.Count == 0)
            {
                ell += " - Nincs rögzotett beavatkozás!\n\n";
            }
            return ell;
        }
        /// <summary>
        /// Writes the closing of visit d.Ertek1 into unit d.Ertek2 with departure time d.Ertek3,
        /// inside one transaction. Returns an empty string on success, the text from fe.As.Cc when
        /// departure precedes arrival, or "*" after logging and a popup when anything throws. orvos
        /// receives the treating doctor only after the commit, so after an exception the caller's
        /// value is left as it was.
        /// </summary>
        public string LezarasJaroEnd(GetDDDtRec d, ref decimal orvos)
        {
            string msg = "";
            try
            {
                using (var t = db.Database.BeginTransaction())
                {
                    var h = db.HISTORY.Where(h => h.ID_HISTORY == d.Ertek1).FirstOrDefault();
                    // When departure is earlier than arrival nothing is written, but the empty
                    // transaction is still committed and orvos is still set.
                    if (d.Ertek3 < h.ERKEZESIDO)
                    {
                        msg = fe.As.Cc("A távozás dátuma nem lehet korábbi, mint a felvétel dátuma!");
                    }
                    else
                    {


                        string ss_naplo = "";
                        // A missing journal number is drawn from uService for the unit, arrival
                        // time and current operator with type "J". int.Parse needs it to be
                        // numeric; otherwise the exception is caught below and "*" is returned.
                        if (h.NAPLO == null || h.NAPLO == "")
                        {
                            ss_naplo = uService.GetNaploszam((int)d.Ertek2, h.ERKEZESIDO, "J", fe.As.GetKezelo());
                            // Find looks up the outpatient row by the history id, so the two share
                            // a key; without that row only HISTORY gets the number.
                            var jaroBeteg = db.JAROBETEG.Find(h.ID_HISTORY);
                            if (jaroBeteg != null)
                            {
                                jaroBeteg.NAPLOSZAM = (decimal)int.Parse(ss_naplo);
                                db.SaveChanges();
                            }
                        }

                        // Find returns the entity already tracked from the query above, so these
                        // changes apply to that same row.
                        var hi = db.HISTORY.Find(h.ID_HISTORY);

                        hi.FI_EGYSEG = (decimal)d.Ertek2;
                        hi.HISTLEZARVA = "I";
                        hi.TAVOZASIDO = d.Ertek3;
                        hi.FI_LEZARO = fe.As.GetKezelo();
                        // A number drawn above replaces none: the visit keeps the one it has.
                        if (ss_naplo != "") hi.NAPLO = ss_naplo;
                        hi.FI_MODOSITO = fe.As.GetKezelo();
                        db.SaveChanges();
                        // Each closing adds a HISTORY_NAPLO row with the current operator as both
                        // writer and closer, the current time as writing time and the departure
                        // time as closing time.
                        HISTORY_NAPLO hn = new HISTORY_NAPLO();
                        hn.FI_HISTORY = h.ID_HISTORY;
                        hn.FI_KIIRO_KEZELO = fe.As.GetKezelo();
                        hn.FI_LEZARO_KEZELO = fe.As.GetKezelo();
                        hn.KIIRAS_DATUMA = DateTime.Now;
                        hn.LEZARAS_DATUMA = d.Ertek3;
                        db.HISTORY_NAPLO.Add(hn);
                        db.SaveChanges();

                    }

                    // Leaving the using block without Commit, as when any save throws, disposes
                    // the transaction and rolls back its saves.
                    t.Commit();
                    orvos = (decimal)h.FI_KEZELOORVOS;
                }
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException e)
            {
                // The inner exception's message is logged when present, because EF Core wraps the
                // database error inside DbUpdateException.
                fe.As.LogTableInsert("LezarasJaroEnd", "save", e.InnerException != null ? e.InnerException.Message : e.Message, fe.As.GetKezelo());
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a lezárást."));
                return "*";
            }
            catch (System.Exception e)
            {
                fe.As.LogTableInsert("LezarasJaroEnd", "save", e.InnerException != null ? e.InnerException.Message : e.Message, fe.As.GetKezelo());
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a lezárást."));
                return "*";
            }
            return msg;
        }
        /// <summary>
        /// Removes the booking whose ID equals hist and whose MODUL is "J", together with its
        /// ELOJEGYZ_SORSZAM rows. Sequence rows are deleted and saved first, so none is left
        /// pointing to a removed booking. Returns "" on success, also when nothing matched, and "*"
        /// after logging and a popup on failure; the two saves run without a shared transaction.
        /// </summary>
        public string DelElojegyzLezarasUtan(decimal hist)
        {
            try
            {
                // The IDs go into an in-memory set that the later queries test with Contains; it
                // holds at most the one value equal to hist.
                var elo = db.ELOJEGYZETTEK
                    .Where(l => l.ID == hist && l.MODUL == "J")
                    .Select(l => l.ID)
                    .ToHashSet();

                var sorszamok = db.ELOJEGYZ_SORSZAM
                    .Where(s => elo.Contains(s.FI_ELOJEGYZETT))
                    .ToList();

                if (sorszamok.Count > 0)
                {
                    db.ELOJEGYZ_SORSZAM.RemoveRange(sorszamok);
                    db.SaveChanges();
                }

                var torlendok = db.ELOJEGYZETTEK
                    .Where(l => elo.Contains(l.ID))
                    .ToList();

                if (torlendok.Count > 0)
                {
                    db.ELOJEGYZETTEK.RemoveRange(torlendok);
                    db.SaveChanges();
                }
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException e)
            {
                fe.As.LogTableInsert("DelElojegyzLezarasUtan", "save", e.InnerException != null ? e.InnerException.Message : e.Message, fe.As.GetKezelo());
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a lezárás utáni előjegyzettek törlése."));
                return "*";
            }
            catch (Exception e)
            {
                fe.As.LogTableInsert("DelElojegyzLezarasUtan", "save", e.InnerException != null ? e.InnerException.Message : e.Message, fe.As.GetKezelo());
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a lezárás utáni előjegyzettek törlése."));
                return "*";
            }
            return "";
        }
        /// <summary>
        /// Merges this visit's procedures with those GetAmbbeavEllen returns for the arrival day,
        /// patient, unit and visit, then checks every merged code. Returns one text with up to four
        /// headed sections, or an empty string when every check passes or when EJ is "I".
        /// </summary>
        public string BeavCheckit(decimal hist)
        {
            string ld_jelszoveg = "";
            string ls_nemjatszo;
            string ls_szabal;
            string ls_hiba;
            bool ll_minden_ok;
            var h = db.HISTORY
                .Where(h => h.ID_HISTORY == hist)
                .FirstOrDefault();
            // EJ "I" turns the whole check off, as it does in OfLezaras_Jaro.
            var e = fe.As.GetEgysparam(h.FI_EGYSEG, "EJ");
            if (e == "I")
            {
                return "";
            }
            ll_minden_ok = true;
            ls_nemjatszo = "";
            ls_szabal = "";
            ls_hiba = "";
            string kozos = "";
            // The window covers the arrival date from 00:00:00 to 23:59:59.
            DateTime maitol = new DateTime(h.ERKEZESIDO.Year, h.ERKEZESIDO.Month, h.ERKEZESIDO.Day, 0, 0, 0), maiig = new DateTime(h.ERKEZESIDO.Year, h.ERKEZESIDO.Month, h.ERKEZESIDO.Day, 23, 59, 59);
            // The treating doctor fills FI_KEZELO in entries built only from this visit's rows.
            decimal Ld_orvos = (decimal)h.FI_KEZELOORVOS;
            var ldw_temp = GetAmbbeavEllen(maitol, maiig, h.FI_BETEG, h.FI_EGYSEG, h.ID_HISTORY);

            var adw = GetHistWHOList(h.ID_HISTORY);

            var m = GetAmbkompSzakma(new decimal?(h.FI_EGYSEG));
            var egyutt = GetWhoEgyutt();

            var ldw_beav = new List<AmbbeavEllen>();

            // Each visit code takes its quantity from the day list. If the visit has code X and
            // the day list holds X twice with 1 and 2, the entry gets 3 with the other fields of
            // the first day row. A code missing from the day list keeps the visit row's quantity,
            // with NEMETPONT 0 and the current time.
            for (int i = 0; i < adw.Count; i++)
            {
                var Ld_menny = ldw_temp
                    .Where(b => b.BEAVKOD == adw[i].BEAVKOD)
                    .Sum(b => b.BEAVMENNY);

                var first = ldw_temp
                    .Where(b => b.BEAVKOD == adw[i].BEAVKOD)
                    .FirstOrDefault();

                if (first != null)
                {
                    ldw_beav.Add(new AmbbeavEllen(first.IF_HISTORY,
                                                        first.IF_BEAV,
                                                        first.BEAVKOD,
                                                        Ld_menny,
                                                        first.FI_KEZELO,
                                                        first.MODDATUM,
                                                        first.BEAVNEV,
                                                        first.NEMETPONT,
                                                        first.ID_AMBBEAV,
                                                        first.FI_BEAV_JELLEG));
                }
                else
                {
                    ldw_beav.Add(new AmbbeavEllen(
                        h.ID_HISTORY,                       // IF_HISTORY
                        adw[i].IF_BEAV,                     // IF_BEAV
                        adw[i].BEAVKOD,                     // BEAVKOD
                        adw[i].BEAVMENNY,                   // BEAVMENNY
                        Ld_orvos,                           // FI_KEZELO
                        DateTime.Now,                       // MODDATUM
                        adw[i].BEAVNEV,                     // BEAVNEV
                        0m,                                 // NEMETPONT
                        adw[i].ID_AMBBEAVA,                 // ID_AMBBEAV
                        adw[i].FI_BEAV_JELLEG));
                }
            }

            // Day rows whose code is not yet present are added with their own quantity, not a sum;
            // after the first such row the code is present, so later rows with it are not added.
            for (int i = 0; i < ldw_temp.Count; i++)
            {
                if (ldw_beav.Where(b => b.BEAVKOD == ldw_temp[i].BEAVKOD).FirstOrDefault() == null) {
                    ldw_beav.Add(new AmbbeavEllen(ldw_temp[i].IF_HISTORY, ldw_temp[i].IF_BEAV, ldw_temp[i].BEAVKOD, ldw_temp[i].BEAVMENNY, ldw_temp[i].FI_KEZELO, ldw_temp[i].MODDATUM, ldw_temp[i].BEAVNEV, ldw_temp[i].NEMETPONT, ldw_temp[i].ID_AMBBEAV, ldw_temp[i].FI_BEAV_JELLEG));
                }   
            }

            /*mindegyik beavatkozásra megnézi, hogy létezik-e hozzátartozó szabályrekord*/
            for (int i = 0; i < ldw_beav.Count; i++)
            {
                // m holds the specialty's allowed codes with their DARAB limits. A code missing
                // from it is listed as not usable, and a quantity above DARAB as too many.
                var k = m
                    .Where(sz => sz.BEAVKOD == ldw_beav[i].BEAVKOD)
                    .FirstOrDefault();

                if (k == null)
                {
                    ld_jelszoveg += ldw_beav[i].BEAVKOD + "" + ldw_beav[i].BEAVNEV + "\n"; ;
                    ll_minden_ok = false;
                }
                else
                {
                    if (ldw_beav[i].BEAVMENNY > k.DARAB)
                    {
                        ls_hiba += ldw_beav[i].BEAVKOD + " - " + ldw_beav[i].BEAVNEV + " túl sok darabszám!!!!\n";
                        ll_minden_ok = false;
                    }
                }
                // bea is the set of every merged code; both the companion check and the
                // incompatibility check test membership in it.
                var bea = ldw_beav.Select(b => b.BEAVKOD).ToHashSet();

                // A WHO_EGYUTT row whose KOD equals this code demands that its EGYUTT code also be
                // present; each missing partner adds a line.
                var d = egyutt.Where(eg => eg.KOD == ldw_beav[i].BEAVKOD && !bea.Contains(eg.EGYUTT)).ToList();
                if (d.Count > 0)
                {
                    for (int j = 0; j < d.Count; j++)
                    {
                        ls_szabal += ldw_beav[i].BEAVKOD + " - " + d[j].EGYUTT + "\n";
                        ll_minden_ok = false;
                    }
                }

                // An OSSZEF pair matches in either direction when this code is one side and the
                // other side is also among the merged codes.
                var lorw_szabaly = db.OSSZEF
                    .Where(_ => (_.KOD1 == ldw_beav[i].BEAVKOD && bea.Contains(_.KOD2))
                             || (_.KOD2 == ldw_beav[i].BEAVKOD && bea.Contains(_.KOD1)))
                    .Select(o => new { o.KOD1, o.KOD2 })
                    .Distinct()
                    .ToList();
                if (lorw_szabaly.Count > 0)
                {
                    for (int j = 0; j < lorw_szabaly.Count; j++)
                    {
                        ls_nemjatszo += lorw_szabaly[j].KOD1 + " - " + lorw_szabaly[j].KOD2 + "\n";
                        ll_minden_ok = false;
                    }
                }
            }
            // Sections appear in a fixed order: unusable codes, incompatible pairs, excess
            // quantities, required companions, each only when it has lines.
            if (!ll_minden_ok)
            {
                if (ld_jelszoveg != "")
                {
                    kozos += "Adott szakma által nem használható beavatkozások:\n" + ld_jelszoveg + "\n";
                }
                if (ls_nemjatszo != "")
                {
                    kozos += "Összeférhetetlen kódok:\n" + ls_nemjatszo + "\n";
                }
                if (ls_hiba != "")
                {
                    kozos += "Megadott menyyiség túl sok :\n" + ls_hiba + "\n";
                }
                if (ls_szabal != "")
                {
                    kozos += "Kötelezően együtt adandó kódok:\n" + ls_szabal + "\n";
                }
            }
            return kozos;
        }
        /// <summary>
        /// Returns this visit's AMBBEAV rows joined to _BEAV where BEAVERV is "I". On any error it
        /// logs, shows a popup and returns an empty list, so BeavCheckit then sees no visit
        /// procedures instead of failing.
        /// </summary>
        public List<HistWHOList> GetHistWHOList(decimal hist)
        {
            try
            {
                return db.AMBBEAV
                    .Where(ab => ab.IF_HISTORY == hist)
                    .Join(db._BEAV
                        , ab => ab.IF_BEAV
                        , b => b.ID_BEAV
                        , (ab, b) => new { ab, b })
                    .Where(joined => joined.b.BEAVERV == "I")
                    .Select(joined => new HistWHOList(
                        joined.b.BEAVKOD,                        // BEAVKOD
                        joined.ab.ID_AMBBEAV,                    // ID_AMBBEAVA
                        (decimal?)joined.ab.BEAVMENNY,           // BEAVMENNY
                        (decimal?)joined.ab.IF_BEAV,             // IF_BEAV
                        joined.b.BEAVNEV,                        // BEAVNEV
                        joined.ab.FI_BEAV_JELLEG                // FI_BEAV_JELLEG
                    ))
                    .ToList();
            }
            catch (Exception e)
            {
                fe.As.LogTableInsert("GetHistWHOList", "select", e.InnerException != null ? e.InnerException.Message : e.Message, fe.As.GetKezelo());
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a history WHO kódok lekérdezése."));
                return new List<HistWHOList>();
            }
        }
        /// <summary>
        /// Loads the whole WHO_EGYUTT table. On error it logs, shows a popup and returns an empty
        /// list, which BeavCheckit treats as having no companion rules.
        /// </summary>
        public List<WHO_EGYUTT> GetWhoEgyutt()
        {
            try
            {
                return db.WHO_EGYUTT.ToList();
            }
            catch (Exception e)
            {
                fe.As.LogTableInsert("GetWhoEgyutt", "select", e.InnerException != null ? e.InnerException.Message : e.Message, fe.As.GetKezelo());
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a WHO együtt kódok lekérdezése."));
                return new List<WHO_EGYUTT>();
            }
        }
    }
}
