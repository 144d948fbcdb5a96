/*
 * Handles illness records and exposure lookups through the Db context. It reads the BNO codes
 * linked to an illness, and it saves an illness record after normalising, sanitising and
 * encrypting its text. It also lists the active exposure categories and checks whether any
 * exposure row exists for a given key. Failures inside each method's try block are logged through
 * As.LogTableInsert with the user from As.GetKezelo. The method then returns an empty result, or
 * the Cc error message from the save, instead of throwing.
 */
using System.Text.Json;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Beteg;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;

namespace Elojegyzes
{
    public partial class FESZService
    {
        public List<FeBetegsegBno> GetFeBetegsegekBno(decimal? id)
        {
            try
            {
                // The join is an inner join, so a link whose FI_BNO has no matching _BNO row is
                // left out. The inner anonymous projection is mapped to FeBetegsegBno only after
                // the query runs.
                return (from t in (from f in Db.FE_BETEGSEG_BNO
                                   join b in Db._BNO on f.FI_BNO equals b.ID_BNO
                                   where f.FI_BETEGSEG == id
                                   select new
                                   {
                                       IdFeBetegsegBno = f.ID_BETEGSEG_BNO,
                                       FiBetegseg = f.FI_BETEGSEG,
                                       FiBno = f.FI_BNO,
                                       Datum = f.DATUM,
                                       Kod = b.BNOKOD,
                                       Nev = b.BNONEV
                                   })
                        select new FeBetegsegBno(t.IdFeBetegsegBno, t.FiBetegseg, t.FiBno, t.Datum, t.Kod, t.Nev)).ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetFeBetegsegekBno", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch(Exception e)
            {
                As.LogTableInsert("GetFeBetegsegekBno", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            // This is reached only after an exception has been logged, so callers cannot tell a
            // failure from an illness with no linked codes.
            return new List<FeBetegsegBno>();
        }

        public string FeBetegsegSave(FeBetegsegRec o)
        {
            string text = o.Lerias ?? "";
            // The CR+LF pair is used as the target line ending.
            string oldValue = ((char)13).ToString() + "\n";
            // Collapsing CRLF to LF first stops existing pairs from gaining a second CR. For
            // example, "a\r\nb\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc".
            text = text.Replace(oldValue, "\n").Replace("\n", oldValue);
            text = SanitizeHtml(text);
            // The encrypted output is stored in SZOVEG_NEW, and CRYPT records "AES256" for it.
            byte[] compressedBytes = As.EncryptDocument(text);
            FE_BETEGSEG fE_BETEGSEG = new FE_BETEGSEG();
            bool isNew = false;
            // An id of zero or below skips the lookup. A positive id that Find cannot locate also
            // falls through to a new entity.
            if (o.Id_betegseg > 0)
            {
                fE_BETEGSEG = Db.FE_BETEGSEG.Find(o.Id_betegseg);
            }
            if (fE_BETEGSEG == null)
            {
                fE_BETEGSEG = new FE_BETEGSEG();
                isNew = true;
            }
            // The incoming id is assigned in every case, including when a new entity is created.
            fE_BETEGSEG.ID_BETEGSEG = o.Id_betegseg;
            fE_BETEGSEG.FI_MUNKAVALLALO = o.Fi_munkavallalo;
            fE_BETEGSEG.JELLEG = o.Jelleg;
            fE_BETEGSEG.SZOVEG_NEW = compressedBytes;
            fE_BETEGSEG.CRYPT = "AES256";
            fE_BETEGSEG.TIPUS = "U";
            if (isNew)
                Db.FE_BETEGSEG.Add(fE_BETEGSEG);
            try
            {
                // The log entry is written before SaveChanges, so it is recorded even when the
                // save then fails.
                As.DbLog("FE_BETEGSEG|" + fE_BETEGSEG.ID_BETEGSEG.ToString(), "save", Newtonsoft.Json.JsonConvert.SerializeObject(fE_BETEGSEG), "FeBetegsegSave");
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("FeBetegsegSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            catch(Exception e)
            {
                As.LogTableInsert("FeBetegsegSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            // An empty string means success; any other value is the error text from Cc.
            return "";
        }


        #region Expozíció
        public List<ExpozicioKategoriaSelectClass> GetExpozicioKategoriaSelect()
        {
            try
            {
                // Only categories whose ERVENYES equals "I" are returned.
                return (from t in Db.FE_EXPOZICIO_KATEGORIA
                        where t.ERVENYES == "I"
                        select new ExpozicioKategoriaSelectClass(t.ID_EXP_KAT, t.NEV, t.SSZ, t.ERVENYES)).ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetExpozicioKategoriaSelect", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch(Exception e)
            {
                As.LogTableInsert("GetExpozicioKategoriaSelect", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return new List<ExpozicioKategoriaSelectClass>();
        }

        public string GetExpozicioTipusLeker(decimal kategoria, decimal value)
        {
            try
            {
                int count = 0;
                // kategoria chooses the column to match against value: 1 uses FI_UZEM, 2 uses
                // FI_MUNKAKOR and 0 uses FI_MUNKAVALLALO. Any other value leaves count at 0, so
                // the method returns "".
                if (kategoria == 1m)
                {
                    count = (from e in Db.FE_EXPOZICIO
                             where e.FI_UZEM == value
                             select e.ID_EXPOZICIO).Count();
                }
                else if (kategoria == 2m)
                {
                    count = (from e in Db.FE_EXPOZICIO
                             where e.FI_MUNKAKOR == value
                             select e.ID_EXPOZICIO).Count();
                }
                else if (kategoria == 0m)
                {
                    count = (from e in Db.FE_EXPOZICIO
                             where e.FI_MUNKAVALLALO == value
                             select e.ID_EXPOZICIO).Count();
                }
                if (count == 0)
                {
                    return "";
                }
                // Any match gives "1". For example, kategoria 2 with three rows whose FI_MUNKAKOR
                // equals value returns "1", while no rows returns "".
                return "1";
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetExpozicioTipusLeker", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch(Exception e)
            {
                As.LogTableInsert("GetExpozicioTipusLeker", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return "";
        }
        #endregion

    }
}
