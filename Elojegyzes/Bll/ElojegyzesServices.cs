/*
 * Methods of a partial service class that read and write through the database context Db and
 * report failures through As.LogTableInsert. One method re-links a unit's booked patient entries
 * to matching Rendelesi_Nap rows, taking the entries in runs that share an ID_REND_FO value.
 * Others delete and list examination types, and save a new or existing patient, drawing a
 * generated identifier from a counter row in _RENPAR when no TAJ is given. Most methods catch
 * exceptions, log them with the method name and As.GetKezelo(), and return an empty string, null
 * or a message instead of throwing.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using Elojegyzes.Data.Entities;
using System.Linq.Expressions;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Always returns an empty string; its work is the database updates, and its failures show
        /// only in the log.
        /// </summary>
        public string BetegElojegyzettekRendezesEgyseg(decimal egyseg, DateTime kezd)
        {

            List<GetBetegElojegyzettek> rendez = new List<GetBetegElojegyzettek>();
            try
            {
                // Sorting by ID_REND_FO, then KEZD, puts entries that share an ID_REND_FO into
                // consecutive runs in start order. If this query throws, the error is logged,
                // rendez stays empty and the loop below does nothing.
                rendez = Db.BETEG_ELOJEGYZETTEK.Where(b => b.KEZD >= kezd && b.FI_EGYSEG == (decimal?)egyseg)
                    .OrderBy(b => b.ID_REND_FO).ThenBy(b => b.KEZD)
                    .Select(b => new GetBetegElojegyzettek(
                        b.ID_ELO,
                        b.KEZD,
                        b.VEGE,
                        b.FI_EGYSEG,
                        (decimal?)(int?)b.ID_REND_FO))
                    .ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BetegElojegyzettekRendezesEgyseg", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("BetegElojegyzettekRendezesEgyseg", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }

            int newId = 0;
            decimal? rendid; ;
            decimal rendidffo = 0;
            bool first = true;
            BETEG_ELOJEGYZETTEK ror;
            // The counter i only advances inside the inner loop; the i-- and i++ at the end of
            // this loop cancel each other out.
            for (int i = 0; i < rendez.Count();)
            {
                rendid = rendez[i].Id_rend_fo.Value;
                first = true;

                // Example: ID_REND_FO values 5, 5, 7 whose matching day ids are 101, 102, 103 give
                // ID_REND 101, 102, 103 and ID_REND_FO 101, 101, 103.
                while (i < rendez.Count() && (rendez[i].Id_rend_fo == rendid))
                {
                    // The day is matched on Kezd and on EgysegId against the record's Id;
                    // FirstOrDefault gives 0 when nothing matches, and that 0 is still written
                    // below.
                    newId = Db.Rendelesi_Nap.Where(e => e.Kezd == rendez[i].Kezd && (decimal?)e.EgysegId == rendez[i].Id).Select(e => e.Id).FirstOrDefault();
                    ror = Db.BETEG_ELOJEGYZETTEK.Find(rendez[i].id_elo);
                    if (ror != null)
                    {
                        if (first)
                        {
                            // rendidffo keeps the first entry's day id for the rest of the run.
                            rendidffo = newId;
                        }
                        ror.ID_REND_FO = (int)rendidffo;
                        ror.ID_REND = newId;
                        try
                        {
                            // Each entry is saved on its own, so a failed save is logged and the
                            // loop moves on with earlier entries already stored.
                            Db.SaveChanges();
                        }
                        catch (DbUpdateException e)
                        {
                            As.LogTableInsert("BetegElojegyzettekRendezesEgyseg", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                        }
                        catch (Exception e)
                        {
                            As.LogTableInsert("BetegElojegyzettekRendezesEgyseg", "update", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                        }

                    }
                    Db.Rendelesi_Nap.Where(x => x.Id == newId).ExecuteUpdate(pgg => pgg.SetProperty(x => x.Id, newId));
                    first = first ? false : first;
                    i++;
                    if (i >= rendez.Count())
                    {
                        break;
                    }
                }
                i--;
                i++;
            }
            return "";
        }



        /// <summary>
        /// An empty string means success. A missing id makes Find return null and Remove throw, so
        /// that case also ends in the error message from As.Cc.
        /// </summary>
        public string DelElojegyzVizsg(decimal id)
        {
            try
            {
                Elojegyzes.Data.Entities.ELVEGEZHETO_VIZSGALAT_TIPUSOK del =
                Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Find(id);
                Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Remove(del);
                Db.SaveChanges();

            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("DelElojegyzVizsg", "del", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a törlés!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("DelElojegyzVizsg", "del", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a törlés!");
            }
            return "";
        }
        /// <summary>
        /// Returns null instead of a list when the query fails, so callers must check for null.
        /// </summary>
        public List<VizsgTipusokRec> GetElojegyzVizsgTipus()
        {
            try
            {
                return Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Select(e => new VizsgTipusokRec(
                    e.ID_V_TIPUS, e.MEGNEV, e.ARCHIV, e.PERC, (decimal?)e.TILTOTT_NAPOK, e.MEGNEV_DE, e.MEGNEV_EN, e.MEGBIZOTT_FOGLALHAT,
                    e.FI_EGYSEG, e.COMMENT, e.COMMENT_DE, e.COMMENT_EN, e.LINK, e.LINK_DE, e.LINK_EN)).ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetElojegyzVizsgTipus", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());

            }
            catch (Exception e)
            {
                As.LogTableInsert("GetElojegyzVizsgTipus", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            return null;
        }
        /// <summary>
        /// Id 0 builds a new BETEG; any other value loads that row and overwrites its fields.
        /// </summary>
        public void UjBetegSave(UjBetegFelvRec beteg, decimal Id)
        {
            Elojegyzes.Data.Entities.BETEG uj = new Elojegyzes.Data.Entities.BETEG();
            if (Id != 0)
            {
                uj = Db.BETEG.Find(Id);
            }
            uj.BETEGNEV = beteg.Nev;
            uj.LEANYNEV = beteg.SzulNev;
            uj.ANYJANEV = beteg.AnyjaNeve;
            uj.SZULDAT = beteg.SzulDat;
            if (beteg.Taj == null)
            {
                // SajatAzon saves its counter increment straight away, before this record is
                // saved, so a failed patient save still uses up a number.
                uj.TAJ = SajatAzon();
            }
            else
            {
                uj.TAJ = beteg.Taj;
            }
            uj.VAROS = beteg.Lakcim;
            uj.TELEFON1 = beteg.Tel;
            uj.TELEFON2 = beteg.Email;
            uj.FI_IRSZ = beteg.Fi_Irsz;
            uj.CIM = beteg.Cim;
            uj.SZUL_HELY = beteg.SzulHely;
            uj.FI_ORSZAG = beteg.Fi_Allamp;
            uj.AZ_KOD = beteg.LakcimTip;
            uj.FI_VERCSOP = beteg.Fi_Vercsop;
            uj.HOZZATART = beteg.HozzaTart;
            uj.HOZZATARTCIM = beteg.HozzaTartCim;
            uj.MAS_TAJ = beteg.Mas_Taj;
            uj.FI_CSALALL = beteg.Csalal;
            uj.BETEGNEME = beteg.BetegNeme;
            uj.FI_KEZELO = beteg.Fi_Kezelo;
            uj.FI_FELVIVO = beteg.Fi_Felvivo;
            uj.MODDATUM = beteg.Moddatum;
            // This second assignment of AZ_KOD wins over the LakcimTip value set above.
            uj.AZ_KOD = beteg.Az_Kod;
            uj.HISCOM = "N";
            decimal def = new decimal(0);
            // Only an entity whose key is still 0 is added; a loaded row is already tracked, and
            // SaveChanges updates it.
            if (uj.ID_BETEG == def)
            {
                Db.BETEG.Add(uj);
            }

            try
            {
                Db.SaveChanges();
                // The result reaches the caller only through As.PopupMessage or As.AltMessage, not
                // through a return value.
                As.PopupMessage = As.Cc("Sikeres mentés!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("UjBetegSave", "insert", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                As.AltMessage = As.Cc("Nem sikerült a beteg adatainak mentése!");
            }
        }
        /// <summary>
        /// Exceptions here are not caught and pass to the caller; SingleOrDefault throws if more
        /// than one row has ID_RENPAR "03".
        /// </summary>
        public string SajatAzon()
        {
            int Novekmeny = 1;
            _RENPAR ren = Db._RENPAR.SingleOrDefault(x => x.ID_RENPAR == "03");
            if (ren != null)
            {
                ren.RENNUMERIC += Novekmeny;
                Db.SaveChanges();
                decimal? szam = ren.RENNUMERIC ?? 0;
                if (szam > 0)
                {
                    string szam2 = szam.ToString();
                    // Padding to ten digits and keeping the last eight gives a fixed width, e.g.
                    // 42 becomes "0000000042", then "X00000042".
                    szam2 = "00000000" + szam2;
                    szam2 = "X" + szam2.Substring(szam2.Length - 8);
                    return szam2;
                }
            }
            // Reached when the counter row is missing or its value is not positive.
            return "";
        }
    }
}
