/*
 * Upserts a VEN record from an EesztJogositvanyRec, searches non-archived _BEKULDO rows by code
 * prefix and name fragment, and sets or clears the VISSZRENDIDO time on a JAROBETEG row.
 * SaveOepVisszrendido stores that time. VisszarendelesDel undoes it: it removes any linked
 * ELOJEGYZETTEK booking, marks the matching KARTONOZO entry with TIPUS "T", and nulls
 * VISSZRENDIDO. Each method catches exceptions, passes the inner exception's message (or the outer
 * one) to As.LogTableInsert, and returns an empty list or a failure text instead of rethrowing.
 * Success is shown by the new key, an empty string or a filled list.
 */
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Inserts a new VEN when s.ID_VEN is null or 0 and otherwise updates the row with that
        /// key. It returns the key as text, or a Cc-wrapped failure message if saving throws.
        /// </summary>
        public string SaveEesztJogsi(EesztJogositvanyRec s)
        {
            VEN rec = new VEN();
            if (s.ID_VEN != null && s.ID_VEN != 0)
            {
                // Find gives back a tracked entity, so the field assignments below become an
                // UPDATE and no Add is needed for this path.
                rec = Db.VEN.Find(s.ID_VEN.Value);
            }
            // s.FI_BETEG must have a value, since .Value is read here outside the try block.
            rec.FI_BETEG = s.FI_BETEG.Value;
            rec.FI_VEN_OKMANYTIPUS = s.FI_VEN_OKMANYTIPUS;
            rec.OKMANYSZAMA = s.OKMANYSZAMA;
            rec.VISELTVEZETEKNEV = s.VISELTVEZETEKNEV;
            rec.VISELTUTONEV1 = s.VISELTUTONEV1;
            rec.VISELTUTONEV2 = s.VISELTUTONEV2;
            rec.SZULETESIVEZETEKNEV = s.SZULETESIVEZETEKNEV;
            rec.SZULETESIUTONEV1 = s.SZULETESIUTONEV1;
            rec.SZULETESIUTONEV2 = s.SZULETESIUTONEV2;
            rec.ANYAVEZETEKNEV = s.ANYAVEZETEKNEV;
            rec.ANYAUTONEV1 = s.ANYAUTONEV1;
            rec.ANYAUTONEV2 = s.ANYAUTONEV2;
            rec.FI_SZULHELYORSZAG = s.FI_SZULHELYORSZAG;
            rec.SZULHELYTELEPULES = s.SZULHELYTELEPULES;
            rec.SZULDATUM = s.SZULDATUM;
            rec.FI_LAKHELYORSZAG = s.FI_LAKHELYORSZAG;
            rec.IRANYITOSZAM = s.IRANYITOSZAM;
            rec.TELEPULESNEVE = s.TELEPULESNEVE;
            rec.CIMSOR = s.CIMSOR;
            rec.CIMSOR2 = s.CIMSOR2;
            rec.FI_VEN_ALKALMASSAGICSOPORT = s.FI_VEN_ALKALMASSAGICSOPORT;
            rec.FI_VEN_VIZSGALATEREDMENYE = s.FI_VEN_VIZSGALATEREDMENYE;
            // A null date from the caller leaves the stored LEGKOZELEBBIVIZSGDAT unchanged on an
            // update instead of blanking it.
            if (s.LEGKOZELEBBIVIZSGDAT != null)
            {
                rec.LEGKOZELEBBIVIZSGDAT = s.LEGKOZELEBBIVIZSGDAT;
            }
            rec.KIALLITASHELYE = s.KIALLITASHELYE;
            rec.KIALLITASIDEJE = s.KIALLITASIDEJE;
            rec.FI_VEN_VIZSGALATCELJA = s.FI_VEN_VIZSGALATCELJA;
            rec.FI_VEN_VIZSGALATTIPUS = s.FI_VEN_VIZSGALATTIPUS;
            rec.EUSZOLG_NEVE = s.EUSZOLG_NEVE;
            rec.FI_EUSZOLG_ORSZAG = s.FI_EUSZOLG_ORSZAG;
            rec.EUSZOLG_IRSZ = s.EUSZOLG_IRSZ;
            rec.EUSZOLG_TELEPULES = s.EUSZOLG_TELEPULES;
            rec.EUSZOLG_CIMSOR = s.EUSZOLG_CIMSOR;
            rec.EUSZOLG_CIMSOR2 = s.EUSZOLG_CIMSOR2;
            // Keeps at most 9 characters: an 11-character "ABCDEFGHIJK" is stored as "ABCDEFGHI".
            // The value must not be null, because Length is read directly.
            if (s.EUSZOLG_AZONOSITO.Length > 9)
            {
                rec.EUSZOLG_AZONOSITO = s.EUSZOLG_AZONOSITO.Substring(0, 9);
            }
            else
            {
                rec.EUSZOLG_AZONOSITO = s.EUSZOLG_AZONOSITO;
            }
            rec.ORVOS_NEVE = s.ORVOS_NEVE;
            rec.ORVOS_PECSETSZAM = s.ORVOS_PECSETSZAM;
            rec.ORVOSIIGAZOLASSZAMA = s.ORVOSIIGAZOLASSZAMA;
            rec.IGAZOLASSTATUSZ = s.IGAZOLASSTATUSZ;
            rec.ERKEZTETESAZONOSITO = s.ERKEZTETESAZONOSITO;
            rec.VEZETOIENGEDELYSZAMA = s.VEZETOIENGEDELYSZAMA;
            rec.KULDHETO = s.KULDHETO;
            rec.AKTIV = 'I';
            rec.EESZT_ID = s.EESZT_ID;
            // This overrides the value copied from s earlier, so every saved record ends with
            // KULDHETO "I", just as AKTIV is always set to 'I'.
            rec.KULDHETO = "I";
            // Only a fresh entity is added. Adding the one returned by Find would be wrong,
            // because it is already tracked.
            if (s.ID_VEN == null || s.ID_VEN == 0)
            {
                Db.VEN.Add(rec);
            }
            try
            {
                // The log key comes from the input, so a new record is logged as "VEN|0"
                // (GetValueOrDefault turns null into 0), before SaveChanges has produced its real
                // key.
                As.DbLog("VEN|" + s.ID_VEN.GetValueOrDefault(), "save", Newtonsoft.Json.JsonConvert.SerializeObject(rec), "SaveEesztJogsi");
                Db.SaveChanges();
            }
            catch (DbUpdateException ex)
            {
                // Both handlers behave the same way. The first one only catches DbUpdateException
                // separately from every other exception.
                As.LogTableInsert("SaveEesztJogsi", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveEesztJogsi", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            // For an inserted row, this reads ID_VEN after SaveChanges, so it holds whatever key
            // the save filled in.
            return rec.ID_VEN + "";
        }

        /// <summary>
        /// Looks up non-archived institutions with a single search term that is matched against
        /// both the code and the name. Errors are logged under kezelo and yield an empty list.
        /// </summary>
        public List<BekuldoRec> GetBekuldoIntezmenyek(string ertek, decimal kezelo)
        {
            try
            {
                // A null or empty term returns every row whose ARCHIV is "N", with no text filter.
                if (ertek == "" || ertek == null)
                {
                    return Db._BEKULDO.Where(t => t.ARCHIV == "N").Select(t => new BekuldoRec(t.ID_BEKULDO, (t.BEKULDONEV == null ? "" : t.BEKULDONEV), t.BEKULDOKOD)).ToList();
                }
                // A row matches if either test passes. With ertek "12", code "1234" matches, and
                // so does a name containing "12" whatever its code.
                return Db._BEKULDO.Where(t => t.ARCHIV == "N"
                && (t.BEKULDOKOD.StartsWith(ertek) || t.BEKULDONEV.Contains(ertek))
                ).Select(t => new BekuldoRec(t.ID_BEKULDO, (t.BEKULDONEV == null ? "" : t.BEKULDONEV), t.BEKULDOKOD)).ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetBekuldoIntezmenyek", "GetBekuldoIntezmenyek",
                    e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                // An empty list is also what a search with no hits returns, so callers cannot tell
                // a failure from no results.
                return new List<BekuldoRec>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetBekuldoIntezmenyek", "GetBekuldoIntezmenyek", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return new List<BekuldoRec>();
            }
        }

        /// <summary>
        /// Two-term variant: ertek1 filters by code prefix and ertek2 by name substring. An empty
        /// term drops its filter.
        /// </summary>
        public List<BekuldoRec> GetBekuldoIntezmenyek(string ertek1, string ertek2, decimal kezelo)
        {
            try
            {
                // Only the empty string counts as "no filter" here. Unlike the single-term
                // overload, null is not checked.
                if (ertek1 == "" && ertek2 == "")
                {
                    return Db._BEKULDO.Where(t => t.ARCHIV == "N").Select(t => new BekuldoRec(t.ID_BEKULDO, (t.BEKULDONEV == null ? "" : t.BEKULDONEV), t.BEKULDOKOD)).ToList();
                }
                else if (ertek1 != "" && ertek2 == "")
                {
                    return Db._BEKULDO.Where(t => t.ARCHIV == "N"
                    && t.BEKULDOKOD.StartsWith(ertek1)
                    ).Select(t => new BekuldoRec(t.ID_BEKULDO, (t.BEKULDONEV == null ? "" : t.BEKULDONEV), t.BEKULDOKOD)).ToList();
                }
                else if (ertek1 == "" && ertek2 != "")
                {
                    return Db._BEKULDO.Where(t => t.ARCHIV == "N"
                     && t.BEKULDONEV.Contains(ertek2)
                    ).Select(t => new BekuldoRec(t.ID_BEKULDO, (t.BEKULDONEV == null ? "" : t.BEKULDONEV), t.BEKULDOKOD)).ToList();
                }
                // With both terms given, a row must pass both tests. For example, ertek1 "12" and
                // ertek2 "lab" keep only codes starting with "12" whose name contains "lab".
                return Db._BEKULDO.Where(t => t.ARCHIV == "N"
                && (t.BEKULDOKOD.StartsWith(ertek1) && t.BEKULDONEV.Contains(ertek2))
                ).Select(t => new BekuldoRec(t.ID_BEKULDO, (t.BEKULDONEV == null ? "" : t.BEKULDONEV), t.BEKULDOKOD)).ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetBekuldoIntezmenyek", "GetBekuldoIntezmenyek",
                    e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return new List<BekuldoRec>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetBekuldoIntezmenyek", "GetBekuldoIntezmenyek", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return new List<BekuldoRec>();
            }
        }

        /// <summary>
        /// Writes GISDSRec.Ertek3 into VISSZRENDIDO of the JAROBETEG row whose IF_JAROBETEG equals
        /// Ertek1. VisszarendelesDel is the counterpart that nulls this field again.
        /// </summary>
        public string SaveOepVisszrendido(Get_I_S_D_S_Rec GISDSRec, decimal kezelo)
        {
            try
            {
                var record = Db.JAROBETEG.FirstOrDefault(x => x.IF_JAROBETEG == (decimal)GISDSRec.Ertek1);
                // If no row matches, nothing is written and the method still returns "" just as it
                // does on success.
                if (record != null)
                {
                    // Ertek3 must have a value, otherwise .Value throws. That throw is caught
                    // below and turned into the failure message.
                    record.VISSZRENDIDO = GISDSRec.Ertek3.Value;
                    As.DbLog("JAROBETEG|" + GISDSRec.Ertek1, "save", Newtonsoft.Json.JsonConvert.SerializeObject(record), "SaveOepVisszrendido");
                    Db.SaveChanges();
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetBekuldoIntezmenyek", "GetBekuldoIntezmenyek",
                    e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return Cc("Nem sikerült a visszarendelés rögzítése!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetBekuldoIntezmenyek", "GetBekuldoIntezmenyek", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return Cc("Nem sikerült a visszarendelés rögzítése!");
            }

            return "";
        }

        /// <summary>
        /// Ertek1 is the unit, Ertek2 the patient, Ertek3 the exact appointment time and Ertek4 the
        /// JAROBETEG key. Returns "" when everything succeeds, a not-found text, or concatenated
        /// failure messages.
        /// </summary>
        public string VisszarendelesDel(Get_I_S_D_S_Rec GISDSRec, decimal kezelo)
        {
            string answer = "";
            DateTime ido = GISDSRec.Ertek3.Value;
            // Ertek4 and Ertek2 must be decimal strings. decimal.Parse throws here, before any try
            // block, if they are not.
            decimal history = decimal.Parse(GISDSRec.Ertek4);
            decimal egyseg = GISDSRec.Ertek1.Value;
            decimal beteg = decimal.Parse(GISDSRec.Ertek2);

            // Rows already having TIPUS "T" are skipped, so calling this again for the same time
            // finds nothing and returns the not-found text.
            var id = Db.KARTONOZO
                   .Where(k => k.IF_BETEG == beteg && k.IF_EGYSEG == egyseg
                               && k.ID_KARTONOZVA == ido && k.TIPUS != "T")
                   .Select(k => new GetNumberTwoRec
                   ((decimal?)k.id_kart, k.FI_ELOJEGYZETT))
                   .FirstOrDefault();
            if (id != null && id.Ertek1 > 0)
            {
                // Ertek2 carries FI_ELOJEGYZETT, and it is null when the entry has no linked
                // booking to remove.
                if (id.Ertek2 != null)
                {
                    // This delete is saved on its own, outside the transaction below, so it stays
                    // removed even if that transaction later rolls back.
                    try
                    {
                        var records = Db.ELOJEGYZETTEK.Where(x => x.ID_ELOJEGYZETT == (decimal?)id.Ertek2).ToList();
                        if (records.Any())
                        {
                            Db.ELOJEGYZETTEK.RemoveRange(records);
                            As.DbLog("ELOJEGYZETTEK|" + id.Ertek2, "save", Newtonsoft.Json.JsonConvert.SerializeObject(records), "VisszarendelesDel");
                            Db.SaveChanges();
                        }
                    }
                    catch (DbUpdateException e)
                    {
                        As.LogTableInsert("VisszarendelesDel", "delete_ELOJEGYZETTEK",
                            e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                        // A failed delete only appends a message. The KARTONOZO and JAROBETEG
                        // updates below still run.
                        answer += Cc("Nem sikerült a foglalás lemondása!");
                    }
                    catch (Exception e)
                    {
                        As.LogTableInsert("VisszarendelesDel", "delete_ELOJEGYZETTEK", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                        answer += Cc("Nem sikerült a foglalás lemondása!");
                    }
                }

                // The transaction spans both SaveChanges calls, so marking the entry and clearing
                // VISSZRENDIDO are committed together or both undone.
                using (var transaction = Db.Database.BeginTransaction())
                {
                    try
                    {
                        var record = Db.KARTONOZO.FirstOrDefault(x => x.id_kart == (decimal)id.Ertek1);
                        if (record != null)
                        {
                            // Setting TIPUS to "T" is what removes this entry from the lookup
                            // above on later calls.
                            record.TIPUS = "T";
                            As.DbLog("KARTONOZO|" + id.Ertek1, "save", Newtonsoft.Json.JsonConvert.SerializeObject(record), "VisszarendelesDel-tipus");
                            Db.SaveChanges();
                        }

                        var record2 = Db.JAROBETEG.FirstOrDefault(x => x.IF_JAROBETEG == history);
                        if (record2 != null)
                        {
                            record2.VISSZRENDIDO = null;
                            As.DbLog("JAROBETEG|" + id.Ertek1, "save", Newtonsoft.Json.JsonConvert.SerializeObject(record2), "VisszarendelesDel-jarobeteg");
                            Db.SaveChanges();
                        }
                        // The commit is reached only if neither save threw. If a record is not
                        // found, its update is simply skipped.
                        transaction.Commit();
                    }
                    catch (DbUpdateException e)
                    {
                        // Rolling back undoes a KARTONOZO change that was already saved inside
                        // this transaction.
                        transaction.Rollback();
                        As.LogTableInsert("VisszarendelesDel", "delete_KARTONOZO", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                        answer += Cc("Nem sikerült a foglalás lemondása!");
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback();
                        As.LogTableInsert("VisszarendelesDel", "delete_KARTONOZO", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                        answer += Cc("Nem sikerült a foglalás lemondása!");
                    }
                }
            }
            else
            {
                // This text is returned directly, without going through Cc as the failure messages
                // do.
                return "Nem található az időpont!";
            }
            // If both stages fail, the cancellation message appears twice in a row.
            return answer;
        }

    }
}
