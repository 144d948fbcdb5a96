/*
 * Reads, saves, archives and annotates rows of the KULSO_ALLOMANYOK table through the shared Db
 * context, and also handles a per-patient secret note, template counts and history lookups. Each
 * method wraps its database work in try/catch, writes any failure through As.LogTableInsert and
 * hands the caller null, 0 or a Cc message instead of rethrowing. Writes follow one order: change
 * a tracked entity, record a JSON snapshot with As.DbLog, then call Db.SaveChanges. No method here
 * removes a row: ARCHIV "N" marks live rows, archiving sets "I", and the file readers keep only
 * "N" rows.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Lists a patient's live files. The slot where GetKulsoAllomanyokById passes k.szoveg gets
        /// null here, so the list carries metadata without the stored bytes. kezelo is used only
        /// for logging. An empty list means no match; null means the query failed.
        /// </summary>
        public List<KulsoAllomanyok> GetKulsoAllomanyok(decimal beteg, decimal kezelo)
        {          
              
            try
            {
                return Db.KULSO_ALLOMANYOK
                    .Where(k => k.FI_BETEG == beteg && k.ARCHIV == "N")
                    .Select(k => new KulsoAllomanyok(k.ID, k.FI_EGYSEG, k.FI_BETEG, k.FI_KEZELO, k.FI_HISTORY, k.FI_VIZSKER,
                        k.MEGNEV, k.DATUM, k.TIPUS, k.FI_KEZELO_TOROL, k.DATUM_TORLES, k.ARCHIV, k.KULSO_FILE, k.IDEGEN,
                        k.PUBLIKALHATO, k.PUBLIKALT, k.PUBLIKALAS_KEZD_DATUMA, k.PUBLIKALAS_VEGE_DATUMA, k.MIME_TYPE,
                        k.MERET, k.MEGJEGYZES, k.FI_KEZELO_MEGJ, k.FI_KULSO_ALLOMANYOK_FEJ, k.MEGJ_DATUM,k.ID_FILE, null, k.JELZES, k.SPECI
                    )).ToList();                
            }
            catch (DbUpdateException e)
            {
                // The inner exception usually carries the database's own message, so it is logged
                // when present; otherwise the outer message is used.
                As.LogTableInsert("GetKulsoAllomanyok", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetKulsoAllomanyok", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return null;
            }
        }

            /// <summary>
            /// Returns live files that belong to no patient, history or vizsker, because all three
            /// foreign keys must be null. The constructor gets one more argument than
            /// KulsoAllomanyok, always false here. There is no kezelo parameter, so failures are
            /// logged under As.GetKezelo().
            /// </summary>
            public List<KulsoAllomanyokBelegy> GetKulsoAllomanyokBelegy()
        {
            try
            {
                return Db.KULSO_ALLOMANYOK
                    .Where(k => k.ARCHIV == "N" && k.FI_BETEG == null && k.FI_HISTORY == null && k.FI_VIZSKER == null)
                    .Select(k => new KulsoAllomanyokBelegy(k.ID, k.FI_EGYSEG, k.FI_BETEG, k.FI_KEZELO, k.FI_HISTORY, k.FI_VIZSKER,
                        k.MEGNEV, k.DATUM, k.TIPUS, k.FI_KEZELO_TOROL, k.DATUM_TORLES, k.ARCHIV, k.KULSO_FILE, k.IDEGEN,
                        k.PUBLIKALHATO, k.PUBLIKALT, k.PUBLIKALAS_KEZD_DATUMA, k.PUBLIKALAS_VEGE_DATUMA, k.MIME_TYPE,
                        k.MERET, k.MEGJEGYZES, k.FI_KEZELO_MEGJ, k.FI_KULSO_ALLOMANYOK_FEJ, k.MEGJ_DATUM, k.ID_FILE, null, k.JELZES, k.SPECI, false
                    )).ToList();                
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetKulsoAllomanyokBelegy", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetKulsoAllomanyokBelegy", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Finds one live file by its ID_FILE Guid and, unlike the list readers, includes the
        /// szoveg payload. null comes back both when nothing matches (or the row is archived) and
        /// when the query throws, so callers cannot tell these apart.
        /// </summary>
        public KulsoAllomanyok GetKulsoAllomanyokById(Guid id, decimal kezelo)
        {           
            try
            {
                return Db.KULSO_ALLOMANYOK
                .Where(k => k.ID_FILE == id && k.ARCHIV == "N")
                .Select(k => new KulsoAllomanyok(k.ID, k.FI_EGYSEG, k.FI_BETEG, k.FI_KEZELO, k.FI_HISTORY, k.FI_VIZSKER,
                    k.MEGNEV, k.DATUM, k.TIPUS, k.FI_KEZELO_TOROL, k.DATUM_TORLES, k.ARCHIV, k.KULSO_FILE, k.IDEGEN,
                    k.PUBLIKALHATO, k.PUBLIKALT, k.PUBLIKALAS_KEZD_DATUMA, k.PUBLIKALAS_VEGE_DATUMA, k.MIME_TYPE,
                    k.MERET, k.MEGJEGYZES, k.FI_KEZELO_MEGJ, k.FI_KULSO_ALLOMANYOK_FEJ, k.MEGJ_DATUM, k.ID_FILE, k.szoveg, k.JELZES, k.SPECI
                )).FirstOrDefault();                
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetKulsoAllomanyokById", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetKulsoAllomanyokById", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return null;
            }
        }

        /// <summary>
        /// Builds a new row from the upload metadata: the file name goes into TIPUS, the row starts
        /// live and unpublished but publishable, and SPECI records "base64". Returns an empty
        /// string on success or a Cc failure message.
        /// </summary>
        public string SaveKulsoAllomanyok(KAupload file, byte[] adat, decimal kezelo)
        {
            KULSO_ALLOMANYOK k = new KULSO_ALLOMANYOK();
            k = new KULSO_ALLOMANYOK();
            k.MEGNEV = file.megnev;
            k.DATUM = DateTime.Now;
            k.FI_KEZELO = file.kezelo;
            k.FI_BETEG = file.beteg;
            k.FI_HISTORY = file.esem;
            k.TIPUS = file.filenev;
            k.PUBLIKALHATO = "V";
            k.PUBLIKALT = "N";
            k.MIME_TYPE = file.mime;
            k.SPECI = "base64";
            k.ARCHIV = "N";
            // MERET is the byte count of adat, for example 2048 for a 2048-byte upload. This line
            // runs before the try, so a null adat throws here and reaches the caller without being
            // logged.
            k.MERET = adat.Length;
            k.szoveg = adat;
            // Add only starts tracking the new entity; nothing reaches the database until
            // SaveChanges.
            Db.KULSO_ALLOMANYOK.Add(k);
            try
            {
                // The audit snapshot is written before SaveChanges, so DbLog is called even when
                // the save then fails.
                As.DbLog("KULSO_ALLOMANYOK|" + k.ID_FILE.ToString(), "save", JsonConvert.SerializeObject(k), "SaveKulsoAllomanyok");
                Db.SaveChanges();
                return ("");
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SaveKulsoAllomanyok", "save", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült a mentés!"));
            }
            catch (Exception e)
            {
                As.LogTableInsert("SaveKulsoAllomanyok", "save", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült a mentés!"));
            }
        }

        /// <summary>
        /// Archives a file rather than removing it, stamping who archived it and when. Returns an
        /// empty string on success or a message otherwise.
        /// </summary>
        public string DelKulsoAllomanyok(Guid id, decimal kezelo)
        {
            string hibav = "";
            try
            {
                // The lookup does not filter on ARCHIV, so an already archived file is found
                // again, and archiving it a second time overwrites the earlier deletion date and
                // user.
                Guid p = Db.KULSO_ALLOMANYOK
                .Where(k => k.ID_FILE == id)
                .Select(k => k.ID_FILE)
                .FirstOrDefault();
                // Find returns the entity tracked by the context, which is why the field changes
                // below are picked up by SaveChanges.
                KULSO_ALLOMANYOK k = Db.KULSO_ALLOMANYOK.Find(p);
                if (k == null)
                {
                    return (Cc("Nincs ilyen külső állomány!"));
                }
                // Setting "I" is what hides the row from every reader in this class that filters
                // on ARCHIV "N".
                k.ARCHIV = "I";
                k.DATUM_TORLES = DateTime.Now;
                k.FI_KEZELO_TOROL = kezelo;
                As.DbLog("KULSO_ALLOMANYOK|" + k.ID_FILE.ToString(), "delete", JsonConvert.SerializeObject(k), "DelKulsoAllomanyok");
                Db.SaveChanges();
                return hibav;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("DelKulsoAllomanyok", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                // The catch blocks only fill hibav; control then falls through to the final
                // return, so the caller receives the Cc text instead of an empty string.
                hibav += Cc("TorolSiker");
            }
            catch (Exception e)
            {
                As.LogTableInsert("DelKulsoAllomanyok", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                hibav += Cc("TorolSiker");
            }
            return hibav;
           
        }

        /// <summary>
        /// Returns the note of a live file, or null when no live row matches or the note is null.
        /// On failure it returns the Cc error text in the same string, so callers see an error text
        /// in place of a note.
        /// </summary>
        public string GetKulsoAllomanyokMegjegyzes(Guid id, decimal kezelo)
        {            
            try
            {
                return Db.KULSO_ALLOMANYOK
                    .Where(k => k.ID_FILE == id && k.ARCHIV == "N")
                    .Select(k => k.MEGJEGYZES).FirstOrDefault();               
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetKulsoAllomanyokMegjegyzes", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült külső állomány lekérése!"));
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetKulsoAllomanyokMegjegyzes", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült külső állomány lekérése!"));
            }
        }

        /// <summary>
        /// Overwrites a file's note and stamps the author and time. Like the archive method it does
        /// not check ARCHIV, so an archived file's note can still be changed.
        /// </summary>
        public string SaveKulsoAllomanyokMegjegyzes(Guid id, string megjegyzes, decimal kezelo)
        {
            try
            {
                Guid p = Db.KULSO_ALLOMANYOK
                    .Where(k => k.ID_FILE == id)
                    .Select(k => k.ID_FILE)
                    .FirstOrDefault();

                KULSO_ALLOMANYOK k = Db.KULSO_ALLOMANYOK.Find(p);
                if (k == null)
                {
                    return (Cc("Nincs ilyen külső állomány!"));
                }
                k.MEGJEGYZES = megjegyzes;
                k.FI_KEZELO_MEGJ = kezelo;
                k.MEGJ_DATUM = DateTime.Now;
                As.DbLog("KULSO_ALLOMANYOK|" + k.ID_FILE.ToString(), "save", JsonConvert.SerializeObject(k), "SaveKulsoAllomanyokMegjegyzes");
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SaveKulsoAllomanyokMegjegyzes", "save", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült külső állomány mentése"));
            }
            catch (Exception e)
            {
                As.LogTableInsert("SaveKulsoAllomanyokMegjegyzes", "save", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült külső állomány mentése"));
            }
        }

        /// <summary>
        /// Reads a patient's TITKOS text. A missing row and a null value both become an empty
        /// string, so callers cannot tell "no note" from "no record".
        /// </summary>
        public string GetBetegTitkosMegjegyzese(decimal beteg, decimal kezelo)
        {
            String fout;
            try
            {
                fout= Db.BETEG_MEGJEGYZES
                   .Where(b => b.IF_BETEG == beteg)
                   .Select(b => b.TITKOS).FirstOrDefault();
                if(fout == null)
                {
                    fout = "";
                }
                return fout;

            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetBetegTitkosMegjegyzese", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült a megjegyzés mentése!"));
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetBetegTitkosMegjegyzese", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült a megjegyzés mentése!"));
            }

        }

        /// <summary>
        /// Insert-or-update keyed on the patient: Find looks up an existing row, and when there is
        /// none a new row with IF_BETEG set is added. Both paths then set TITKOS and are saved by
        /// one SaveChanges. Find runs outside the try, so an error there reaches the caller
        /// unlogged.
        /// </summary>
        public string SaveBetegTitkosMegjegyzese(decimal beteg, string megjegyzes, decimal kezelo)
        {
            BETEG_MEGJEGYZES b = Db.BETEG_MEGJEGYZES.Find(beteg);
            if (b == null)
            {
                b = new BETEG_MEGJEGYZES();
                b.IF_BETEG = beteg;
                Db.BETEG_MEGJEGYZES.Add(b);
            }
            b.TITKOS = megjegyzes;
            try
            {
                As.DbLog("BETEG_MEGJEGYZES|" + b.IF_BETEG.ToString(), "save", JsonConvert.SerializeObject(b), "SaveBetegTitkosMegjegyzese");
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SaveBetegTitkosMegjegyzese", "save", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült a megjegyzés mentése!"));
            }
            catch (Exception e)
            {
                As.LogTableInsert("SaveBetegTitkosMegjegyzese", "save", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return (Cc("Nem sikerült a megjegyzés mentése!"));
            }
        }

        /// <summary>
        /// Counts the templates defined for a unit. On failure it shows a popup through
        /// As.SetPopmessage, logs, and returns 0, the same value as "no templates".
        /// </summary>
        public int GetVanSablonEgysegen(decimal egyseg)
        {
            try
            {
                return Db.DefaultSablon.Where(d=> d.FI_EGYSEG == egyseg).Select(d => d.Id).Count();
            }
            catch (DbUpdateException e)
            {
                As.SetPopmessage(As.Cc("Hiba a sablon lekérésnél!"));
                As.LogTableInsert("GetVanSablonEgysegen", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                return 0;
            }
            catch (Exception e)
            {
                As.SetPopmessage(As.Cc("Hiba a sablon lekérésnél!"));
                As.LogTableInsert("GetVanSablonEgysegen", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                return 0;
            }
        }

        /// <summary>
        /// Counts the patient's open histories (HISTLEZARVA "N") in the given unit. Errors also
        /// return 0 after a popup, so 0 can mean either no open history or a failed query.
        /// </summary>
        public int GetHistoryTipus(decimal? egyseg, decimal? beteg)
        {
            try
            {
                return Db.HISTORY.Where(h => h.FI_EGYSEG == egyseg && h.HISTLEZARVA == "N" && h.FI_BETEG == beteg).Select(h => h.ID_HISTORY).Count();
            }
            catch (DbUpdateException e)
            {
                As.SetPopmessage(As.Cc("Hiba a típus lekérésénél!"));
                As.LogTableInsert("GetHistoryTious", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                return 0;
            }
            catch (Exception e)
            {
                As.SetPopmessage(As.Cc("Hiba a típus lekérésénél!"));
                As.LogTableInsert("GetHistoryTious", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                return 0;
            }
        }

        /// <summary>
        /// Projects the history's id, closed flag and type into a ShortHistory, returning null when
        /// the id does not exist or the query fails.
        /// </summary>
        public ShortHistory GetHistlezarva(decimal history, decimal kezelo)
        {
            
            try
            {
                return Db.HISTORY.Where(h => h.ID_HISTORY == history).Select(h => new ShortHistory(h.ID_HISTORY, h.HISTLEZARVA, h.HISTTIPUS)).FirstOrDefault();              
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetHistlezarva", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetHistlezarva", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return null;
            }
        }
    }
}
