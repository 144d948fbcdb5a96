/*
 * Reads and saves the closing remark texts (szoveg, szoveg_lang) on the FE_VIZSGALAT row found by
 * history id, and reports whether that remark has any text. It also records a patient notification
 * permission, lists group leaders and returns stored PDF bytes. Every method works through the
 * shared Db context, and lookups by history id take the first matching row. Saving methods log the
 * entity with As.DbLog before SaveChanges. On an exception they log the error with
 * As.LogTableInsert and return a message passed through Cc, while an empty string means success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq; 
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using LinqToDB;
using LinqToDB.EntityFrameworkCore;
using Elojegyzes.Data;
using System.Data.Common;
using Elojegyzes.Data.Entities;


namespace Elojegyzes
{
    public partial class FESZService
    {
        public LezarasMegjRec LezarMegj(decimal Id_Hist)
        {
            // When no row matches, FirstOrDefault yields the default value of LezarasMegjRec.
            LezarasMegjRec lezmegj = Db.FE_VIZSGALAT
                .Where(f => f.FI_HISTORY == Id_Hist)
                .Select(f => new LezarasMegjRec(f.ID_VIZSGALAT, f.FI_HISTORY, f.szoveg, f.szoveg_lang))
                .FirstOrDefault();
            return lezmegj;
        }

        public int GetSzolgaltatasId(decimal id)
        {
            // A null FI_V_TIPUS becomes 0, and so does a missing KARTONOZO row. The decimal-to-int
            // cast truncates, so 12.7 gives 12, and it throws OverflowException when the value is
            // outside the int range.
            int fi_v_tipus = (int)Db.KARTONOZO.Where(k => k.id_kart == id).Select(k => k.FI_V_TIPUS ?? 0).FirstOrDefault<decimal>();
            return fi_v_tipus;
        }

        public string LezarMegjSave( LezarasMegjRec s, decimal kezelo)
        {
            // Only the first row with this history id is updated, and kezelo is used only for
            // error logging.
            var w = Db.FE_VIZSGALAT.Where(w => w.FI_HISTORY == s.Fi_History).FirstOrDefault();
            if (w != null)
            {
                w.szoveg = s.Szoveg;
                w.szoveg_lang = s.Szoveg_lang;
                try
                {
                    // The log is written before SaveChanges, so it records the new texts even if
                    // the save then fails.
                    As.DbLog("FE_VIZSGALAT|" + w.ID_VIZSGALAT.ToString(), "save", JsonConvert.SerializeObject(w), "SaveLezarasMegjegyzese");
                    Db.SaveChanges();
                    return "";
                }
                catch (Exception ex)
                {
                    // The inner exception's message is preferred when present, because database
                    // errors usually arrive wrapped.
                    As.LogTableInsert("SaveLezarasMegjegyzese", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return Cc("Nem sikerült a megjegyzés mentése!");
                }
            }
            else
                return Cc("Nem található a megjegyzés mentéséhez szükséges vizsgálat!");
        }
        public string FeszMegjEll(decimal hist)
        {//1 ha van a megjegyzés FESZ-ben
            try
            {
                var w = Db.FE_VIZSGALAT.Where(w => w.FI_HISTORY == hist).FirstOrDefault();
                if (w != null)
                {
                    // Null counts as empty, but whitespace counts as text, so a remark of "  "
                    // yields "1".
                    string t0 = w.szoveg ?? "";
                    string t1 = w.szoveg_lang ?? "";

                    // mindkettő üres
                    if (t0 == "" && t1 == "") return "";

                    // csak az első nem üres
                    if (t0 != "" && t1 == "") return "1";

                    // csak a második nem üres
                    if (t0 == "" && t1 != "") return "1";

                    // mindkettő nem üres
                    if (t0 != "" && t1 != "") return "1";
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                As.LogTableInsert("FeszMegjEll", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                return Cc("Nem sikerült a megjegyzés mentése!");
            }
            // The four checks above cover every combination, so this return is reached only to
            // give every path a result.
            return "";
        }

        /// <summary>
        /// Every call adds a new row instead of updating an existing one, stamped with local time
        /// and ERTESIT "I".
        /// </summary>
        public string BetegErtesitEngedelyez(decimal Id_Beteg, decimal Id_Kezelo)
        {
            BETEG_ERTESITES ber = new BETEG_ERTESITES();
            ber.FI_BETEG = Id_Beteg;
            ber.DATUM = DateTime.Now;
            ber.ERTESIT = "I";
            ber.FI_KEZELO = Id_Kezelo;
            Db.BETEG_ERTESITES.Add(ber);
            try
            {
                As.DbLog("BETEG_ERTESITES|" + ber.FI_BETEG.ToString(), "save", JsonConvert.SerializeObject(ber), "BetegErtesitEngedelyez");
                Db.SaveChanges();
                return "";
            }
            catch (Exception ex)
            {
                As.LogTableInsert("BetegErtesitLetilt", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Id_Kezelo);
                return Cc("Nem sikerült a mentés!");
            }
        }



        public List<CsopVezetokRec> CsoportVezetok()
        {
            // The inner join drops leaders with no matching BETEG row. Szam counts FE_BEOSZTOTTAK
            // rows pointing at the leader. PalyazoSzam takes the first FE_MUNKAVALLALO row of the
            // same patient.
            var csopvezetok = Db.FE_CSOPVEZ
            .Join(Db.BETEG, c => c.FI_BETEG, b => b.ID_BETEG, (c, b) => new
            {
                Id_CsopVez = c.Id,
                Nev = b.BETEGNEV,
                Szam = Db.FE_BEOSZTOTTAK.Where(w => w.FI_CSOPVEZ == c.Id).Count(),
                PalyazoSzam = Db.FE_MUNKAVALLALO
                    .Where(w => w.FI_BETEG == b.ID_BETEG)
                    .Select(s => s.PALYAZOSZAM)
                    .First(),
                Torzsszam = b.TORZSSZAM
            })
            .Select(s => new CsopVezetokRec(s.Id_CsopVez, s.Nev, s.PalyazoSzam, s.Torzsszam, s.Szam))
            .ToList();
            return csopvezetok;
        }


        public byte[] GetPdf( int id)
        {
            try
            {
                // Returns null both when no PDF row exists and, through the catch, when the query
                // fails.
                var r = Db.PDF.Where(p => p.FI_HISTORY == id).Select(p => p.szoveg).FirstOrDefault();
                return r;
            }
            catch (Exception ex)
            {
                var msg = ex.InnerException?.Message ?? ex.Message;
                As.LogTableInsert("GetPdf", "select", msg, As.GetKezelo());
                return null;
            }
        }
    }
}
