/*
 * Maintains per-operator and per-unit lists of bookable examination types, reads booking-day start
 * times, marks a record as arrived and gathers data for net bookings. The two save methods replace
 * a list wholesale. They delete all existing rows for the owner with ExecuteDelete, which runs at
 * once outside the change tracker, then parse a comma-separated id string and insert each id not
 * yet stored. Failures are logged through As.LogTableInsert with the inner exception's message
 * when there is one. Success returns an empty string.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Reflection.Metadata;
using System.Security.Cryptography;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Each inserted row is saved before the next id is checked, because Count queries stored
        /// rows rather than unsaved tracked entities. For "3,5,3", 3 and 5 are inserted and the
        /// second 3 finds a count of 1 and is skipped. The delete and the inserts are separate
        /// steps, so a parse or insert failure returns after the old rows are already gone.
        /// </summary>
        public string SaveOrvosELvVizsg(decimal kezelo, string adat)
        {
            try
            {
                Db.KEZELO_VIZSG_TIPUS_ELOJEGYZ
                    .Where(x => x.FI_KEZELO == kezelo)
                    .ExecuteDelete();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveOrvosELvVizsg", "delete_KEZELO_VIZSG_TIPUS_ELOJEGYZ", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return As.N("Nem sikerült a törlés!");
            }
            try
            {
                string[] parsedData = adat.Split(new string[] { "," }, StringSplitOptions.None);
                // An empty adat splits into one empty string, which decimal.Parse rejects, so the
                // insert catch branch handles it.
                decimal[] vizsg = Array.ConvertAll(parsedData, s => decimal.Parse(s));
                for (int i = 0; i < vizsg.Count(); i++)
                {
                    if (Db.KEZELO_VIZSG_TIPUS_ELOJEGYZ.Count(x => x.FI_KEZELO == kezelo && x.FI_V_TIPUS == vizsg[i])==0)
                    {
                        Db.KEZELO_VIZSG_TIPUS_ELOJEGYZ.Add(new KEZELO_VIZSG_TIPUS_ELOJEGYZ()
                        {
                            FI_KEZELO = kezelo,
                            FI_V_TIPUS = vizsg[i]
                        });
                        Db.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveOrvosELvVizsg", "insert_KEZELO_VIZSG_TIPUS_ELOJEGYZ", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return As.N("Nem sikerült a mentés!");
            }

            return "";
        }

        /// <summary>
        /// Follows the same delete-then-insert sequence as SaveOrvosELvVizsg, keyed by unit instead
        /// of operator. kezelo is used only for logging.
        /// </summary>
        public string SaveEgysegELvVizsg(decimal egyseg, string adat,decimal kezelo)
        {
            try
            {
                Db.EGYSEG_VIZSG_TIPUS_ELOJEGYZ
                    .Where(x => x.FI_EGYSEG == egyseg)
                    .ExecuteDelete();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveEgysegELvVizsg", "delete_KEZELO_VIZSG_TIPUS_ELOJEGYZ", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return As.N("Nem sikerült a törlés!");
            }
            try
            {
                // Removes every "title," before parsing, so "title,4,7" becomes "4,7".
                adat=adat.Replace("title,", "");
                string[] parsedData = adat.Split(new string[] { "," }, StringSplitOptions.None);
                decimal[] vizsg = Array.ConvertAll(parsedData, s => decimal.Parse(s));
                for (int i = 0; i < vizsg.Count(); i++)
                {
                    if (Db.EGYSEG_VIZSG_TIPUS_ELOJEGYZ.Count(x => x.FI_EGYSEG == egyseg && x.FI_V_TIPUS == vizsg[i]) == 0)
                    {
                        Db.EGYSEG_VIZSG_TIPUS_ELOJEGYZ.Add(new EGYSEG_VIZSG_TIPUS_ELOJEGYZ()
                        {
                            FI_EGYSEG = egyseg,
                            FI_V_TIPUS = vizsg[i]
                        });
                        Db.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveEgysegELvVizsg", "insert_KEZELO_VIZSG_TIPUS_ELOJEGYZ", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return As.N("Nem sikerült a mentés!");
            }

            return "";
        }

        /// <summary>
        /// Returns DateTime.MinValue when no row matches, because SingleOrDefault yields the
        /// default DateTime. It also returns MinValue on any failure, including the
        /// InvalidOperationException that SingleOrDefault throws when more than one row matches.
        /// Callers therefore cannot tell a missing row from an error.
        /// </summary>
        public DateTime GetKezdValue(decimal id)
        {
            try
            {
                return Db.Rendelesi_Nap.Where(k=> k.Id==id).Select(k=>k.Kezd).SingleOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetKezdValue", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                return DateTime.MinValue;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetKezdValue", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Stamps the record with type "M" and the current local time. The method returns an empty
        /// string both after saving and when no record has that id.
        /// </summary>
        public string SetBetegMegerkezett(decimal id, decimal kezelo)
        {
            try
            {
                var ido = Db.KARTONOZO.Where(k => k.id_kart == id).SingleOrDefault();
                if(ido!=null)
                {
                    ido.TIPUS = "M";
                    ido.MEGREKEZETT = DateTime.Now;
                    Db.SaveChanges();
                    return "";
                }
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SetBetegMegerkezett", "update beteg megérkezett", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return As.N("Nem sikerült a mentés!");
            }
            return "";
        }

        /// <summary>
        /// Each lookup uses FirstOrDefault, so a missing id gives a default DateTime or a null name
        /// rather than an exception. The remaining constructor arguments are filled with zero,
        /// empty strings and null.
        /// </summary>
        public BetegTempElojegyzes getFoglalasAnonim(decimal rendido, decimal egyseg, decimal vizsg)
        {
            DateTime idoPont = Db.Rendelesi_Nap.Where(t => t.Id == rendido).Select(t=>t.Kezd).FirstOrDefault();
            string telephely = Db.EGYSEG.Where(t => t.ID_EGYSEG == egyseg).Select(t => t.EGYSEGNEV).FirstOrDefault();
            string vizsgalat = Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Where(t => t.ID_V_TIPUS == vizsg).Select(t => t.MEGNEV).FirstOrDefault();
            return new BetegTempElojegyzes(rendido,egyseg,telephely,vizsg,vizsgalat,0,"","", null, "", "", "", idoPont);
        }

        public string SaveFoglalasFromNet(BetegTempElojegyzesSave EloSave)
        {
            bool letezik;
            decimal idBeteg = 0;
            // Phone and sex must match exactly, while email and name are compared
            // case-insensitively. Only active, non-archived, living records count.
            // Exactly one such patient is the one booking; otherwise a new patient is recorded.
            if (Db.BETEG.Where(b => b.TELEFON1 == EloSave.Tel && b.TELEFON2.ToLower() == EloSave.Email.ToLower() && b.BETEGNEME == EloSave.Neme && b.BETEGNEV.ToLower() == EloSave.Betegnev.ToLower() && b.ARCHIV == "N" && b.PASSZIV == "N" && b.MEGHALT == "N").Select(b => b.ID_BETEG).ToList().Count() == 1)
            {
                letezik = true;
            }
            else
            {
                letezik = false;
            }
            if (letezik)
            {
                // Repeats the filter from the count query to fetch the id of the single match.
                // idBeteg stays 0 when the count was zero or more than one.
                idBeteg = Db.BETEG.Where(b => b.TELEFON1 == EloSave.Tel && b.TELEFON2.ToLower() == EloSave.Email.ToLower() && b.BETEGNEME == EloSave.Neme && b.BETEGNEV.ToLower() == EloSave.Betegnev.ToLower() && b.ARCHIV == "N" && b.PASSZIV == "N" && b.MEGHALT == "N").Select(b => b.ID_BETEG).FirstOrDefault();
            }
            // Whatever the match result, the request and idBeteg are passed on to
            // BetegFromNetSave.
            return BetegFromNetSave(EloSave, idBeteg);
        }
    }
}
