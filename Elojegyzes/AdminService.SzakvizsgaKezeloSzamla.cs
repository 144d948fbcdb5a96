/*
 * Admin-side reads and writes for a staff member's specialist exams, invoicing details and web
 * extension data, all through the shared db context. Each method catches database and general
 * exceptions and records them with LogTableInsert before returning a fallback. Readers fall back
 * to null or to a blank record with zero ids. Writers return an empty string on success or a
 * message built by N or Cc. Deletes and saves call DbLog with the serialized entity before
 * SaveChanges, so the log entry is made before the change is committed.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Data.Entities.Proforma;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class AdminService
    {
        #region Szakirány
        /// <summary>
        /// Lists every specialist exam, each paired with a flag that is true when a KEZELO_SZAK row
        /// links it to the given staff member. The existence check is a correlated count inside the
        /// same query, so one query covers all exams.
        /// </summary>
        public List<SzakvizsgaRec> GetSzakvizsgak(decimal kezelo)
        {
            try
            {
                List<SzakvizsgaRec> starec = db._SZAKVIZSGA.Select(s => new SzakvizsgaRec(s.ID_SZAKVIZSGA, s.SZAKVIZSGA,
                    db.KEZELO_SZAK.Where(d => s.ID_SZAKVIZSGA == d.FI_SZAKVIZSGA && d.FI_KEZELO == kezelo).Select(d => d.FI_KEZELO).Count() > 0 ? true : false))
                        .ToList<SzakvizsgaRec>();
                return starec;
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert(nameof(GetSzakvizsgak), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert(nameof(GetSzakvizsgak), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            // Reached only after an exception has been logged, so callers must expect null here
            // and never an empty list.
            return null;
        }
        /// <summary>
        /// Takes the specialist examination from the staff member. Returns an empty string on
        /// success, otherwise a message for the user.
        /// </summary>
        public string DeleteSzakvizsga(string Id_Szakv, decimal Id_Kezelo)
        {
            if (Id_Szakv != null)
            {
                // No matching link row (already deleted, e.g. a second click) gives the not-found
                // message. The staff member is part of the match: without it the first row of any
                // staff member went.
                KEZELO_SZAK data = db.KEZELO_SZAK.Where(k => k.FI_SZAKVIZSGA == Id_Szakv && k.FI_KEZELO == Id_Kezelo)
                    .FirstOrDefault();
                if (data == null) return N("Nem található a szakvizsga!");
                // Remove only marks the row as deleted; nothing reaches the database until
                // SaveChanges below.
                db.KEZELO_SZAK.Remove(data);
                try
                {
                    // The key written to the log is the table name and exam id joined by a pipe,
                    // for example "KEZELO_SZAK|12" for exam 12.
                    DbLog(nameof(KEZELO_SZAK) + "|" + Id_Szakv.ToString(),
                    "DEL", JsonConvert.SerializeObject(data), "KezeloSzakvSave");
                    db.SaveChanges();
                    return "";
                }
                catch (DbUpdateException ex)
                {
                    LogTableInsert(nameof(DeleteSzakvizsga), "del", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
                catch (Exception ex)
                {
                    LogTableInsert(nameof(DeleteSzakvizsga), "del", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
            }
            else
            {
                return N("Nem található a szakvizsga!");
            }
        }
        #endregion
        #region Intézmény adatok
        public KezeloKarbSzamlaRec GetKezeloSzamlaById(decimal Id_Kezelo)
        {
            try
            {
                // Takes the first invoicing row for the staff member and trims each text field, so
                // padded values come back without surrounding spaces.
                var data = db.SZAMLA_ADAT.Where(s => s.FI_KEZELO == Id_Kezelo)
                .Select(s => new { ID = s.ID, FI_KEZELO = s.FI_KEZELO, NEV = s.NEV, VAROS = s.VAROS, UTCA = s.UTCA, ADOSZAM = s.ADOSZAM, SZAMLASZAM = s.SZAMLASZAM, BANK = s.BANK })
                .Select(s => new KezeloKarbSzamlaRec(s.ID, s.FI_KEZELO, s.NEV.Trim(), s.VAROS.Trim(), s.UTCA.Trim(), s.ADOSZAM.Trim(), s.SZAMLASZAM.Trim(), s.BANK.Trim())).FirstOrDefault();
                if (data == null)
                {
                    // When no row exists, a blank record with Id 0 is returned; passing it back to
                    // KezeloSzamlaSave then creates a new row.
                    return new KezeloKarbSzamlaRec(decimal.Zero, default(decimal), "", "", "", "", "", "");
                }
                else
                {
                    return data;
                }
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert(nameof(GetKezeloSzamlaById), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert(nameof(GetKezeloSzamlaById), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return new KezeloKarbSzamlaRec(0, default(decimal), "", "", "", "", "", "");
        }
        /// <summary>
        /// Inserts or updates the invoicing row identified by s.Id and returns an empty string on
        /// success. A row found by Find is tracked, so assigning its fields is enough for
        /// SaveChanges to write an update.
        /// </summary>
        public string KezeloSzamlaSave(KezeloKarbSzamlaRec s)
        {
            SZAMLA_ADAT data = db.SZAMLA_ADAT.Find(s.Id);

            if (data == null)
            {
                // A new entity keeps ID 0, which the check below treats as an insert. This also
                // happens when s.Id is nonzero but no row has that id.
                data = new SZAMLA_ADAT();
            }
            else
            {
                data.ID = s.Id;
            }
            // All fields are overwritten from the record, including FI_KEZELO, so an existing row
            // can be reassigned to another staff member.
            data.FI_KEZELO = s.Fi_Kezelo;
            data.NEV = s.Nev;
            data.VAROS = s.Varos;
            data.UTCA = s.Utca;
            data.ADOSZAM = s.Adoszam;
            data.SZAMLASZAM = s.SzamlaSzam;
            data.BANK = s.Bank;

            // Only new entities are added. Existing ones are already tracked, and adding them
            // again would try to insert a duplicate.
            if (data.ID == 0) // Új rekord
            {
                db.SZAMLA_ADAT.Add(data);
            }
            try
            {
                DbLog(nameof(SZAMLA_ADAT) + "|" + s.Id.ToString(),
                "DEL", JsonConvert.SerializeObject(data), nameof(KezeloSzamlaSave));
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert(nameof(KezeloSzamlaSave), "save", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                LogTableInsert(nameof(KezeloSzamlaSave), "save", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
        public KezeloWebextRec GetWebExtById(decimal Id_Kezelo)
        {
            try
            {
                // Matches on IF_KEZELO and keeps only the first row found for that staff member.
                var data = db.KEZELO_WEBEXT.Where(w => w.IF_KEZELO == Id_Kezelo)
                    .Select(w => new KezeloWebextRec(w.IF_KEZELO, w.INFO, w.IMG_URL, w.DETAIL_URL)).FirstOrDefault();
                if (data == null)
                {
                    // The same blank record is returned when no row is found and after a logged
                    // exception, so callers cannot tell the two cases apart.
                    return new KezeloWebextRec(0, "", "", "");
                }
                else
                {
                    return data;
                }
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert(nameof(GetWebExtById), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert(nameof(GetWebExtById), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return new KezeloWebextRec(0, "", "", "");
        }

        #endregion
    }
}
