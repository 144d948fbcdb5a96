/*
 * Loads and stores the _AMBKOD row that belongs to one EGYSEG value, using the shared db context
 * of AdminService. EgysegKarbAmbKodok reads the first matching row into an EgysKarbAmbkRec.
 * EgysegKarbAmbKodSave copies such a record back, either updating the row found by its id or
 * adding a new one. Both methods log failures through LogTableInsert with the current user from
 * GetKezelo and do not rethrow.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.DataProvider.SqlServer;
using Microsoft.AspNetCore.Html;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class AdminService
    {
        #region Métodos - Egyseg karb ambulanciakodok
        /// <summary>
        /// Returns the first row whose EGYSEG equals Id_Egyseg, or null. No ordering is applied
        /// before FirstOrDefault, so if several rows share that value, this code does not fix which
        /// one is returned.
        /// </summary>
        public EgysKarbAmbkRec EgysegKarbAmbKodok(decimal? Id_Egyseg)
        {
            try
            {
                // The constructor arguments are positional, so their order must match the
                // EgysKarbAmbkRec constructor exactly. A swapped pair of same-typed flags would
                // compile but load the wrong values.
                var query = db._AMBKOD
                    .Where(e => e.EGYSEG == Id_Egyseg)
                    .Select(e => new
                    {
                        Id_Ambkod = e.ID_AMBKOD,
                        Fi_JartKat = e.FI_JARTERKAT,
                        Fi_Elljelleg = e.FI_ELLJELLEG,
                        Fi_Baleset = e.FI_BALESETJELZ,
                        Fi_Jarto = e.FI_JARTOVSORS,
                        Fi_Fizio = e.FI_FIZIOKERES,
                        Fi_Ct = e.FI_CTKERES,
                        Fi_Kereso = e.FI_KERESOKEP,
                        Fi_Uti = e.FI_UTIKOLTSEG,
                        Fi_Ront = e.FI_RONTGKERES,
                        Fi_Lab = e.FI_LABKERES,
                        Fi_Elat = e.FI_ELATTIP,
                        Biz = e.BIZALMAS,
                        Rec = e.RECEPTSZAM,
                        Sesz = e.SESZKSZAM,
                        Furd = e.FURDOSZAM,
                        Fi_Kod = e.FI_KOD,
                        Egyseg = e.EGYSEG
                    })
                    .Select(t => new EgysKarbAmbkRec(
                        t.Id_Ambkod,
                        t.Fi_JartKat,
                        t.Fi_Elljelleg,
                        t.Fi_Baleset,
                        t.Fi_Jarto,
                        t.Fi_Fizio,
                        t.Fi_Ct,
                        t.Fi_Kereso,
                        t.Fi_Uti,
                        t.Fi_Ront,
                        t.Fi_Lab,
                        t.Fi_Elat,
                        t.Biz,
                        t.Rec,
                        t.Sesz,
                        t.Furd,
                        t.Fi_Kod,
                        t.Egyseg
                    ))
                    .FirstOrDefault();

                return query;
            }
            catch (DbUpdateException e)
            {
                // Both handlers do the same thing: they log the inner exception's message when
                // there is one, otherwise the outer message.
                LogTableInsert("EgysegKarbAmbKodok", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception e)
            {
                LogTableInsert("EgysegKarbAmbKodok", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }

            // Reached only after a logged failure. Since a missing row also yields null at the
            // return above, callers cannot tell "no row" from "error".
            return null;
        }

        /// <summary>
        /// Returns an empty string on success and the Cc-wrapped message on failure, so callers
        /// test for an empty result.
        /// </summary>
        public string EgysegKarbAmbKodSave(EgysKarbAmbkRec s)
        {
            // This instance is discarded at once; the result of Find replaces it.
            _AMBKOD rec = new();

            rec = db._AMBKOD.Find(s.Id_Ambkod);
            if (rec is null)
            {
                rec = new _AMBKOD();
            }
            rec.FI_BALESETJELZ = s.Fi_BalesetJ;
            rec.FI_CTKERES = s.Fi_Ctkeres;
            rec.FI_ELATTIP = s.Fi_Elatipp;
            rec.FI_ELLJELLEG = s.Fi_Elljelleg;
            rec.FI_FIZIOKERES = s.Fi_Fiziokeres;
            rec.FI_JARTERKAT = s.Fi_Jarterkat;
            rec.FI_JARTOVSORS = s.Fi_Jartovsors;
            rec.FI_KERESOKEP = s.Fi_Keresokep;
            rec.FI_KOD = s.Fi_Kod;
            rec.FI_LABKERES = s.Fi_Labkeres;
            rec.FI_RONTGKERES = s.Fi_Rontgenkeres;
            rec.FI_UTIKOLTSEG = s.Fi_Utikoltseg;
            rec.BIZALMAS = s.Bizalmas;
            // Missing counts are stored as 0. For example, a null Receptszam saves 0 and a
            // Receptszam of 3 saves 3.
            rec.RECEPTSZAM = !s.Receptszam.HasValue ? 0 : (decimal)s.Receptszam;
            rec.SESZKSZAM = !s.Seszkszam.HasValue ? 0 : (decimal)s.Seszkszam;
            rec.FURDOSZAM = !s.Furdoszam.HasValue ? 0 : (decimal)s.Furdoszam;
            rec.FI_KOD = s.Fi_Kod;
            rec.EGYSEG = s.Egyseg;

            // Only a freshly created entity still has ID_AMBKOD 0 and needs Add. A row returned by
            // Find is already tracked, so its changed fields are saved without Add.
            if (rec.ID_AMBKOD == 0)
                db._AMBKOD.Add(rec);

            try
            {
                // The log call is made before SaveChanges, so it happens even if the save then
                // fails. For a new row, the serialized rec still shows ID_AMBKOD 0.
                DbLog("_AMBKOD|" + s.Id_Ambkod.ToString(), "SAVE", Newtonsoft.Json.JsonConvert.SerializeObject(rec), "EgysegKarbAmbKodSave");
                db.SaveChanges();

                return "";
            }
            catch (DbUpdateException e)
            {
                LogTableInsert("EgysegKarbAmbKodok", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
                // The user sees only a generic message; the exception text goes to the log table.
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception e)
            {
                LogTableInsert("EgysegKarbAmbKodok", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
        #endregion
    }
}
