/*
 * Reads and writes several lookup tables through the Db context: doctor properties linked to a
 * user, examination types that can be performed, patient ID-card types and employers. Each method
 * catches its own exceptions and records them through As.LogTableInsert, using the inner
 * exception's message when there is one. It then returns an empty list, null, -1, 0 or an error
 * string instead of throwing. Save and delete methods also set As.PopupMessage on success or
 * As.AltMessage on failure, so callers learn the outcome from both the return value and those
 * shared fields.
 */
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.SzotarModel;
using MunkaadoRec = Elojegyzes.Models.SzotarModel.MunkaadoRec;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class SzotarService
    {
        /// <summary>
        /// Left outer join from every ORVOS_TULAJDONSAGOK row to the ORVOS_PROP rows whose
        /// FI_KEZELO equals id. Each property appears once per matching link, or once with no link.
        /// For example, with properties 1, 2 and 3 and a single link to 2, the result has three
        /// records with Jel false, true and false. The property's own key goes into id_kezelo and
        /// the linked value into id_tuljadon, which are passed to the record in the opposite order.
        /// </summary>
        public  List<OrvosKapcsTuladRec> OrvosKapcsTulajd(int id)
        {
            try
            {
                return  (from k in Db.ORVOS_TULAJDONSAGOK
                        join kk_sel in (from kk in Db.ORVOS_PROP
                                        where kk.FI_KEZELO == id
                                        select new { p = kk.FI_ORVOS_TULAJDONSAGOK })
                                on k.ID_ORVOS_TULAJDONSAGOK equals kk_sel.p into k_join
                        from k_ in k_join.DefaultIfEmpty()
                        select new
                        {
                            // When a property has no link, the joined value is null, so Jel
                            // becomes false and id_tuljadon becomes 0.
                            Jel = k_.p == null ? false : true,
                            Megnev = k.MEGNEV,
                            id_kezelo = k.ID_ORVOS_TULAJDONSAGOK,
                            id_tuljadon = k_.p == null ? 0 : k_.p
                        }).ToList()
                        .Select(r => new OrvosKapcsTuladRec(r.Jel,
                                r.Megnev,
                                r.id_tuljadon,
                                r.id_kezelo)).ToList();

            }
            catch (DbUpdateException dataex)
            {
                As.LogTableInsert("OrvosKapcsTulajd", "select", dataex.InnerException?.Message ?? dataex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("OrvosKapcsTulajd", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Reached only after a logged exception, so a caller gets the same empty list for an
            // error as for an empty table.
            return new List<OrvosKapcsTuladRec>();
        }
        
         /// <summary>
         /// Inserts a new row when model.Id is 0 and otherwise updates the row with that key.
         /// Returns an empty string on success, or the failure text that is also placed in
         /// As.AltMessage.
         /// </summary>
         public  string ElvegezhetoVizsgAddOrUpd(VizsgTipusokRec? model)
         {
             var row = new ELVEGEZHETO_VIZSGALAT_TIPUSOK();
             // A nonzero Id whose row no longer exists is logged and reported as a failed save.
             // model must not be null; it is used before the try, so a failure here is not logged.
             if (model!.Id != 0)
             {
                 row = Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Find(model.Id);
                 if (row == null)
                 {
                     As.LogTableInsert("ElvegezhetoVizsgAddOrUpd", "update", "Row not found: " + model.Id, As.GetKezelo());
                     As.AltMessage = As.Cc("Nem sikerült a mentés.");
                     return As.Cc("Nem sikerült a mentés.");
                 }
             }

             var pp = 0m;
             // A missing or negative Perc defaults to 5. For example, -3 is stored as 5, while 0
             // is kept as 0.
             if (model.Perc < 0m || model.Perc == null)
                 pp = 5;
             else
                 pp = model.Perc.Value;

             // A blank name is stored as an empty string, while the blank translations, comments
             // and links below are stored as null.
             row.MEGNEV = string.IsNullOrWhiteSpace(model.Megnev) ? "" : model.Megnev;
             row.ARCHIV = model.Archiv ?? "N";
             row.PERC = pp;
             row.TILTOTT_NAPOK = model.TiltottNapok ?? 0;
             row.MEGNEV_DE = string.IsNullOrWhiteSpace(model.Megnev_De) ? null : model.Megnev_De;
             row.MEGNEV_EN = string.IsNullOrWhiteSpace(model.Megnev_En) ? null : model.Megnev_En;
             // Only an empty string or null falls back to "N"; a whitespace-only value is stored
             // as given.
             if (model.MegbizottFoglalhat != "" && model.MegbizottFoglalhat != null)
                 row.MEGBIZOTT_FOGLALHAT = model.MegbizottFoglalhat;
             else
                 row.MEGBIZOTT_FOGLALHAT = "N";

             // Fi_Egyseg is copied without any check, so a null in the model reaches the row
             // unchanged.
             row.FI_EGYSEG = model.Fi_Egyseg;

             row.COMMENT = string.IsNullOrWhiteSpace(model.Comment) ? null : model.Comment;
             row.COMMENT_DE = string.IsNullOrWhiteSpace(model.Comment_De) ? null : model.Comment_De;
             row.COMMENT_EN = string.IsNullOrWhiteSpace(model.Comment_En) ? null : model.Comment_En;
             row.LINK = string.IsNullOrWhiteSpace(model.Link) ? null : model.Link;
             row.LINK_DE = string.IsNullOrWhiteSpace(model.Link_De) ? null : model.Link_De;
             row.LINK_EN = string.IsNullOrWhiteSpace(model.Link_En) ? null : model.Link_En;

             // Only a new row needs Add; a row returned by Find is already tracked, so SaveChanges
             // writes the changed fields as an update.
             if (model.Id == 0)
                 Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Add(row);

             try
             {
                 Db.SaveChanges();
                 As.PopupMessage = As.Cc("Sikeres Mentés!");
                 return "";
             }
             catch (Exception ex)
             {
                 As.LogTableInsert("ElvegezhetoVizsgAddOrUpd", "delete", ex.InnerException is null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                 As.AltMessage = As.Cc("Nem sikerült a mentés.");
                 return As.Cc("Nem sikerült a mentés.");
             }
         }

         /// <summary>
         /// Deletes the row with the given key if it exists. A missing key does nothing and sets no
         /// message, and kezelo is used only when logging a failure.
         /// </summary>
         public  void ElvegezhetoVizsgTorles(decimal id, decimal kezelo)
         {
             try
             {
                 var row = Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Find(id);
                 if (row != null)
                 {
                     Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Remove(row);
                     Db.SaveChanges();
                 }
             }
             catch (DbUpdateException dataex)
             {
                 As.LogTableInsert("ElvegezhetoVizsgTorles", "delete", dataex.InnerException is null ? dataex.Message : dataex.InnerException.Message, kezelo);
                 As.AltMessage = As.Cc("Nem sikerült a mentés.");
             }
             catch (Exception ex)
             {
                 As.LogTableInsert("ElvegezhetoVizsgTorles", "delete", ex.InnerException is null ? ex.Message : ex.InnerException.Message, kezelo);
                 As.AltMessage = As.Cc("Nem sikerült a mentés.");
             }
         }
         
        /// <summary>
        /// Returns every ID-card type, archived ones included, in the order the database delivers
        /// them.
        /// </summary>
        public List<PaciensIgazolvanyTipusRec> SetIgazolvanyTipus(decimal kezelo)
        {
            try
            {
                return (from t in Db.PACIENS_IGAZOLVANY_TIPUS
                    select new PaciensIgazolvanyTipusRec(t.ID_IGAZOLVANY_TIPUS, t.MEGNEV, t.ARCHIV)).ToList();
            }
            catch (DbUpdateException dataex)
            {
                As.LogTableInsert("SetIgazolvanyTipus", "select", dataex.InnerException is null ? dataex.Message : dataex.InnerException.Message, kezelo);
                return new List<PaciensIgazolvanyTipusRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SetIgazolvanyTipus", "select", ex.InnerException is null ? ex.Message : ex.InnerException.Message, kezelo);
                return new List<PaciensIgazolvanyTipusRec>();
            }
        }

        public  int DelIgazolvanyTipus(int id)
        {
            try
            {
                // Removes a stub entity that carries only the key, without loading the row first.
                // If no row has that key, SaveChanges fails with a concurrency exception, which is
                // a DbUpdateException, and the method returns -1.
                Db.PACIENS_IGAZOLVANY_TIPUS.Remove(new PACIENS_IGAZOLVANY_TIPUS { ID_IGAZOLVANY_TIPUS = id });
                Db.SaveChanges();
                As.PopupMessage = As.Cc("Sikeres törlés!");
                return 1;
            }
            catch (DbUpdateException dataex)
            {
                As.LogTableInsert("DelIgazolvanyTipus", "select", dataex.InnerException is null ? dataex.Message : dataex.InnerException.Message, As.GetKezelo());
                As.AltMessage = As.Cc("Nem sikerült a mentés.");
                return -1;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("DelIgazolvanyTipus", "select", ex.InnerException is null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                As.AltMessage = As.Cc("Nem sikerült a mentés.");
                return -1;
            }
        }

        /// <summary>
        /// Saves the rows one at a time, in list order. It stops at the first row with an empty or
        /// null Megnev, so later rows are skipped, yet it still returns 1. On the first failed save
        /// it returns 0, and rows saved before that stay saved.
        /// </summary>
        public  int SaveIgazolvanyTipus(List<PaciensIgazolvanyTipusRec> adat)
        {
            // A single instance is reused across iterations and is replaced after each successful
            // save, so the next new row is not the entity already tracked and inserted.
            var row = new PACIENS_IGAZOLVANY_TIPUS();
            for (var i = 0; i < adat.Count; i++)
            {
                if (adat[i].Megnev == "" || adat[i].Megnev == null)
                    break;

                if (adat[i].Id_igazolvany_tipus == 0)
                {
                    row.MEGNEV = adat[i].Megnev;
                    row.ARCHIV = adat[i].Archiv;
                    Db.PACIENS_IGAZOLVANY_TIPUS.Add(row);
                }
                else
                {
                    // If the key is not found, nothing is changed and SaveChanges still runs; row
                    // is null until it is reset after the save.
                    row = Db.PACIENS_IGAZOLVANY_TIPUS.Find(adat[i].Id_igazolvany_tipus);
                    if (row != null)
                    {
                        row.MEGNEV = adat[i].Megnev;
                        row.ARCHIV = adat[i].Archiv;
                    }
                }

                try
                {
                    // Cleared before saving so that a failed save does not leave the previous
                    // success text in place.
                    As.PopupMessage = "";
                    Db.SaveChanges();
                    row = new PACIENS_IGAZOLVANY_TIPUS();
                    As.PopupMessage = "Sikeres mentés!";
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("SaveIgazolvanyTipus", "select", ex.InnerException is null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                    As.AltMessage = As.Cc("Nem sikerült a mentés.");
                    return 0;
                }
            }

            return 1;
        }
        
        /// <summary>
        /// Returns all employers sorted by name, archived ones included. Because szerzodes_e and
        /// szerzodes_v are read through .Value, every row must have both dates. A null makes the
        /// query throw, and the method then logs and returns an empty list.
        /// </summary>
        public  List<MunkaadoRec> GetMunkaadok()
        {
            try
            {
                return (from t in Db.FE_MUNKAADO
                        orderby t.MUNKAADO_NEVE
                        select new MunkaadoRec
                        (
                            t.ID_MUNKAADO,
                            t.MUNKAADO_NEVE,
                            t.kAPCSOLATTARTO,
                            t.TELEFON1,
                            t.TELEFON2,
                            t.EMAIL1,
                            t.EMAIL2,
                            t.FI_KOD,
                            t.szerzodes_e!.Value,
                            t.szerzodes_v!.Value,
                            t.VEZETO,
                            t.UGYINT,
                            t.CEGJEGYZEK,
                            t.IRSZ,
                            t.VAROS,
                            t.CIM,
                            t.ADOSZAM,
                            t.EMAIL,
                            t.archiv
                        )).ToList();
            }
            catch (DbUpdateException dataex)
            {
                As.LogTableInsert("GetMunkaadok", "select", dataex.InnerException?.Message ?? dataex.Message, As.GetKezelo());
                return new List<MunkaadoRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetMunkaadok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<MunkaadoRec>();
            }
        }

        /// <summary>
        /// Loads one employer with its fuller field set, including contact position, phone, email
        /// and FI_AGAZAT. The contract dates are passed as nullable values here, unlike in the list
        /// query. Returns null when no row has that key as well as after a logged error, so callers
        /// must check for null.
        /// </summary>
        public  MunkaadoCreateRec GetMunkaado(decimal Id_munkaado)
        {
            try
            {
                return (from t in Db.FE_MUNKAADO

                        where t.ID_MUNKAADO == Id_munkaado
                        select
                            new MunkaadoCreateRec
                            (
                                t.ID_MUNKAADO,
                                t.fe_azonosito,
                                t.MUNKAADO_NEVE,
                                t.kAPCSOLATTARTO,
                                t.TELEFON1,
                                t.TELEFON2,
                                t.EMAIL1,
                                t.EMAIL2,
                                t.FI_KOD,
                                t.szerzodes_e,
                                t.szerzodes_v,
                                t.IRSZ,
                                t.VAROS,
                                t.CIM,
                                t.ADOSZAM,
                                t.archiv,
                                t.KAP_BEOSZT,
                                t.KAP_TEL,
                                t.KAP_EMAIL,
                                t.FI_AGAZAT
                            )).FirstOrDefault();
            }
            catch (DbUpdateException dataex)
            {
                As.LogTableInsert("GetMunkaado", "select", dataex.InnerException?.Message ?? dataex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetMunkaado", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }
    }
}
