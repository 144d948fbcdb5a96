/*
 * Reads and writes consultation (KONZILIUM) rows through EloDbContext, calling EncryptDocument,
 * GetDoksi, DbLog, LogTableInsert and GetIdOszto through fe.As. GetKonziliumById returns one live
 * record for a consultation and visit pair, or a blank record built from the visit.
 * GetKonziliumokByHistId lists a visit's records with joined names. SaveKonzilium updates or
 * inserts a record, then adds a KARTONOZO row pointing at it in a second save. Exceptions are
 * passed to LogTableInsert instead of being thrown, and the methods then return null or an empty
 * list.
 */
using System;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System.Data;
using System.Linq;

namespace Elojegyzes
{
    public class KonziliumService
    {
        private readonly EloDbContext db;
        private readonly FESZService fe;
        public KonziliumService(EloDbContext db, FESZService fe)
        {
            this.db = db;
            this.fe = fe;
        }
        /// <summary>
        /// Returns null only when an exception is caught; a null Id_Konzilium or a failed match
        /// gives the placeholder record instead.
        /// </summary>
        public KonziliumRec GetKonziliumById(decimal? Id_Konzilium, decimal? Id_Hist)
        {
            try
            {
                if (Id_Konzilium != null)
                {
                    // Both ids must match, so a consultation id paired with the wrong visit falls
                    // through to the placeholder; a TOROLT of N or null counts as not deleted.
                    // GetDoksi runs on the selected row to read MEGJEGYZES back according to its
                    // CRYPT value.
                    var konz = db.KONZILIUM.Where(w => w.ID_KONZILIUM == Id_Konzilium &&
                          (w.TOROLT == "N" || w.TOROLT == null) && w.FI_HISTORY == Id_Hist).Select(s => new KonziliumRec(
                          s.ID_KONZILIUM,
                          s.FI_HISTORY,
                          s.FI_KERTE,
                          s.FI_VEGEZTE,
                          s.FI_KEROEGYSEG,
                          s.FI_VEGZOEGYSEG,
                          s.FI_HISTORY_KESZ,
                          s.KERESDATUM,
                          s.KERTDATUM,
                          s.TELJDATUM,
                          s.KONZSTAT,
                          s.SURGOSSEG,
                          fe.As.GetDoksi(s.MEGJEGYZES, s.CRYPT),
                          s.HELY,
                          s.FI_VEGZO,
                          s.AKUT,
                          s.KULDO_NAPLO,
                          s.NAPLO,
                          s.TOROLT,
                          s.MINTAVETEL_DATUM)).FirstOrDefault();

                    // With no live match, the placeholder below is returned: ids zero, dates,
                    // texts and FI_VEGZO default or null, and the KULDO_NAPLO position filled from
                    // the NAPLO of the HISTORY row for Id_Hist, which is null when that row is
                    // missing.
                    if (konz != null)
                        return konz;
                }

                // History_id alapján
                return new KonziliumRec(
                   Decimal.Zero,
                   default(Decimal),
                   default(Decimal),
                   default(Decimal),
                   default(Decimal),
                   default(Decimal),
                   default(Decimal),
                   default(DateTime?),
                   default(DateTime?),
                   null,
                   null,
                   null,
                   null,
                   null,
                   default(Decimal),
                   null,
                   db.HISTORY.Where(w => w.ID_HISTORY == Id_Hist).Select(s => s.NAPLO).FirstOrDefault(),
                    (string?)null,
                    (string?)null,
                   default(DateTime?));
            }
            catch (DbUpdateException dbex)
            {
                // Failures are logged with the inner exception's message when there is one, and
                // control then reaches the final return null.
                fe.As.LogTableInsert("GetKonziliumById", "select", dbex.InnerException?.Message ?? dbex.Message, fe.As.GetKezelo());
            }
            catch (Exception exc)
            {
                fe.As.LogTableInsert("GetKonziliumById", "select", exc.InnerException?.Message ?? exc.Message, fe.As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// The consultations requested in visit hist that are not deleted, newest request first: who
        /// asked (KEZELONEV), the unit asked (EGYSEGNEV, its system type in FI_EGYSEGTIP) and who did it
        /// (EllatoOrv). An error is logged and gives an empty list.
        /// </summary>
        public List<KonziliumListRec> GetKonziliumokByHistId(decimal hist)
        {
            try
            {
                // Each join is a left join through DefaultIfEmpty, so a request with no requester,
                // performing unit or performer yet still appears, with the missing names null; the
                // cast makes both sides of the FI_VEGEZTE join nullable decimals.
                return (from k in db.KONZILIUM
                        join ke in db.KEZELO on k.FI_KERTE equals ke.ID_KEZELO into kes
                        from ke in kes.DefaultIfEmpty()
                        join e in db.EGYSEG on k.FI_VEGZOEGYSEG equals e.ID_EGYSEG into es
                        from e in es.DefaultIfEmpty()
                        join v in db.KEZELO on k.FI_VEGEZTE equals (decimal?)v.ID_KEZELO into vs
                        from v in vs.DefaultIfEmpty()
                        where k.FI_HISTORY == hist && (k.TOROLT == "N" || k.TOROLT == null)
                        orderby k.KERESDATUM descending
                        select new KonziliumListRec(k.ID_KONZILIUM, k.FI_HISTORY, k.FI_VEGZOEGYSEG, e.RENDSZERTIPUS, k.KERTDATUM, k.TELJDATUM,
                            k.SURGOSSEG, k.KONZSTAT, ke.KEZELONEV, e.EGYSEGNEV, k.KERESDATUM, k.FI_HISTORY_KESZ, k.AKUT, v.KEZELONEV))
                    .ToList();
            }
            catch (Exception exc)
            {
                fe.As.LogTableInsert("GetKonziliumokByHistId", "select", exc.InnerException?.Message ?? exc.Message, fe.As.GetKezelo());
            }
            return new List<KonziliumListRec>();
        }

        /// <summary>
        /// Returns an empty string once the KONZILIUM row is saved, even if the KARTONOZO step
        /// after it fails, and null when loading, mapping or the first save throws. Fi_Bno and
        /// Id_Beteg are used only for the KARTONOZO row.
        /// </summary>
        public string SaveKonzilium(KonziliumRec konziliumRec, decimal Fi_Bno, decimal Id_Beteg)
        {
            try
            {
                var konzilium = db.KONZILIUM.Find(konziliumRec.ID_KONZILIUM);

                if (konzilium == null)
                {
                    konzilium = new KONZILIUM();
                }

                // The cast throws when FI_HISTORY is null, which ends in the outer catch and a
                // null result.
                konzilium.FI_HISTORY = (decimal)konziliumRec.FI_HISTORY;
                konzilium.FI_KERTE = konziliumRec.FI_KERTE.GetValueOrDefault();
                konzilium.FI_VEGEZTE = konziliumRec.FI_VEGEZTE;
                konzilium.FI_KEROEGYSEG = konziliumRec.FI_KEROEGYSEG.GetValueOrDefault();
                konzilium.FI_VEGZOEGYSEG = konziliumRec.FI_VEGZOEGYSEG.GetValueOrDefault();
                konzilium.FI_HISTORY_KESZ = konziliumRec.FI_HISTORY_KESZ;
                // Every save, update or insert, stamps KERESDATUM with the current time and sets
                // KONZSTAT, AKUT and TOROLT to N; KERTDATUM falls back to now only when the
                // incoming record leaves it null.
                konzilium.KERESDATUM = DateTime.Now;
                konzilium.KERTDATUM = (DateTime)(konziliumRec.KERTDATUM == null ? DateTime.Now : konziliumRec.KERTDATUM);
                konzilium.TELJDATUM = konziliumRec.TELJDATUM;
                konzilium.KONZSTAT = "N";
                konzilium.SURGOSSEG = konziliumRec.SURGOSSEG ?? "";
                konzilium.MEGJEGYZES = fe.As.EncryptDocument(konziliumRec.MEGJEGYZES);
                // The format EncryptDocument wrote, which GetKonziliumById reads back by CRYPT.
                konzilium.CRYPT = konziliumRec.MEGJEGYZES.Length > 8 ? "AES256" : "NONE";
                konzilium.HELY = konziliumRec.HELY;
                konzilium.FI_VEGZO = konziliumRec.FI_VEGZO;
                konzilium.AKUT = "N";
                konzilium.KULDO_NAPLO = konziliumRec.KULDO_NAPLO;
                konzilium.NAPLO = konziliumRec.NAPLO;
                konzilium.TOROLT = "N";
                // A found entity is already tracked, so SaveChanges updates it; only a zero key is
                // added as a new row.
                if (konzilium.ID_KONZILIUM == 0)
                {
                    db.KONZILIUM.Add(konzilium);
                };
                // DbLog runs before SaveChanges, so the snapshot of an added record shows key
                // zero.
                fe.As.DbLog("KONZILIUM|" + konzilium.ID_KONZILIUM.ToString(), "SAVE", JsonConvert.SerializeObject(konzilium), "SaveKonzilium");
                db.SaveChanges();

                // The KARTONOZO row is written in a second SaveChanges after the consultation is
                // committed, so any failure from here on is only logged and the method still
                // returns an empty string.
                try
                {
                    var kartonozo = new KARTONOZO();
                    kartonozo.IF_BETEG = Id_Beteg;
                    kartonozo.IF_EGYSEG = konzilium.FI_VEGZOEGYSEG;
                    // The note was just passed through EncryptDocument; CRYPT names its format.
                    kartonozo.MEGJ = fe.As.GetDoksi(konzilium.MEGJEGYZES, konzilium.CRYPT);
                    kartonozo.TIPUS = "C"; // C: Konzilium, Y: Ambulancia
                    // FI_KEZELO comes from the requester and FI_KONZ_EGYSEG from the requesting
                    // unit, while IF_EGYSEG above holds the performing unit.
                    kartonozo.FI_KEZELO = konzilium.FI_KERTE;
                    kartonozo.FI_KONZ_EGYSEG = konzilium.FI_KEROEGYSEG;
                    kartonozo.FI_BNO = Fi_Bno;
                    kartonozo.AKUT = konzilium.AKUT;
                    kartonozo.FI_KONZILIUM = konzilium.ID_KONZILIUM;
                    kartonozo.DATUM = konzilium.KERTDATUM;
                    kartonozo.FORRAS = "WEBFESZ";
                    kartonozo.ID_KARTONOZVA = DateTime.Now;
                    // The row's key is taken from GetIdOszto for table KARTONOZO and column
                    // id_kart before the row is added, not from the save.
                    kartonozo.id_kart = fe.As.GetIdOszto("KARTONOZO", "id_kart");

                    db.KARTONOZO.Add(kartonozo);
                    try
                    {
                        // As with the consultation, DbLog records the row before its save; a
                        // failed save is logged under SaveKartonozo_Konzilium.
                        fe.As.DbLog("KARTONOZO|" + kartonozo.id_kart.ToString(), "ADD", JsonConvert.SerializeObject(kartonozo), "SaveKonzilium");
                        db.SaveChanges();
                    }
                    catch (DbUpdateException dbex)
                    {
                        fe.As.LogTableInsert("SaveKartonozo_Konzilium", "save", dbex.InnerException?.Message ?? dbex.Message, fe.As.GetKezelo());
                    }
                    catch (Exception exc)
                    {
                        fe.As.LogTableInsert("SaveKartonozo_Konzilium", "save", exc.InnerException?.Message ?? exc.Message, fe.As.GetKezelo());
                    }
                }
                catch (DbUpdateException dbex)
                {
                    // These catches take failures while building the row, such as in GetDoksi or
                    // GetIdOszto, and log them under SaveKonzilium instead.
                    fe.As.LogTableInsert("SaveKonzilium", "save", dbex.InnerException?.Message ?? dbex.Message, fe.As.GetKezelo());
                }
                catch (Exception exc)
                {
                    fe.As.LogTableInsert("SaveKonzilium", "save", exc.InnerException?.Message ?? exc.Message, fe.As.GetKezelo());
                }

                return "";
            }
            catch (DbUpdateException dbex)
            {
                // Failures before or during the first save are logged with the action select and
                // end in the null return below.
                fe.As.LogTableInsert("SaveKonzilium", "select", dbex.InnerException?.Message ?? dbex.Message, fe.As.GetKezelo());
            }
            catch (Exception exc)
            {
                fe.As.LogTableInsert("SaveKonzilium", "select", exc.InnerException?.Message ?? exc.Message, fe.As.GetKezelo());
            }
            return null;
        }
    }
}
