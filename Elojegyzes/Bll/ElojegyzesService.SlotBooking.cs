/*
 * Reads a unit's calendar slots in a time window, books a patient across the consecutive slots
 * that cover a requested length, undoes such a booking, and stores edited slot-time records.
 * SetBetegElo fetches the covered slots and adds one booking row per slot, each pointing to the
 * first slot through ID_REND_FO. It saves them, marks the slots taken with raw SQL, then hands on
 * to DailyElojegyzesSave. ElojegyzTorles reverses a booking by that same head-slot id, freeing the
 * slots and deleting the rows, and SetBetegElo calls it when the follow-up steps fail. Errors are
 * logged through As.LogTableInsert and reported as returned messages or empty results instead of
 * being thrown.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Models;
using System.Data;
using static Elojegyzes.Models.Model;
using System.IO.Compression;
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        #region ElojegyzesService

    /// <summary>
    /// Returns the slots of unit fi_egyseg whose start lies in the half-open window from Kezd up to
    /// Vege, so a slot starting exactly at Vege is excluded. The room is cast to int? before each
    /// Rendelesi_NapRec is built.
    /// </summary>
    public List<Rendelesi_NapRec> GetRendelesi_NapEgyseg(int fi_egyseg, DateTime Kezd, DateTime Vege)
    {
            try
            {
                return Db.Rendelesi_Nap
                    .Where(r => r.EgysegId == fi_egyseg && r.Kezd >= Kezd && r.Kezd < Vege)
                    .Select(r => new
                    {
                        r.Id, r.Kezd, r.Vege, r.Foglalt, r.Szabad,
                        r.DolgozoId, r.Nap, r.Idopont, r.StartDatum, r.StopDatum,
                        Szoba = (int?)r.FI_KEZELOSZOBA, r.EgysegId
                    })
                    .Select(t => new Rendelesi_NapRec(
                t.Id, t.Kezd, t.Vege, t.Foglalt, t.Szabad, t.DolgozoId, t.Nap, t.Idopont,
                t.StartDatum, t.StopDatum, t.Szoba, t.EgysegId
            ))
                    .ToList();
            }
            catch (DbUpdateException ex)
            {
                // Both handlers log the inner exception's message if there is one and return an
                // empty list, so a caller cannot tell a failed query from a window with no slots.
                As.LogTableInsert("GetRendelesi_NapEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<Rendelesi_NapRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetRendelesi_NapEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<Rendelesi_NapRec>();
            }
        }

        /// <summary>
        /// Returns "" on success or when no slot matched, and a message otherwise. Perc is the
        /// booking length in minutes, and Fi_orvos carries the id of either a doctor or a unit,
        /// depending on naptarLapozgatRec.tipus.
        /// </summary>
        public string SetBetegElo(int Id, int Id_vizs, int Perc, decimal Fi_orvos, decimal Fi_beteg,
                                   NaptarLapozgatRec naptarLapozgatRec, decimal kezelo)
        {
            SlotAndExamType slotAndExam = new SlotAndExamType { Id_vizs = Id_vizs, Id = Id };
            _ = Perc / 5;

            string v_tip = Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                .Where(v => v.ID_V_TIPUS == slotAndExam.Id_vizs).Select(v => v.MEGNEV).FirstOrDefault();
            // v_tip becomes the type id, a bar and the type's name; if no type matches, the name
            // part is empty because a null concatenates as an empty string.
            v_tip = slotAndExam.Id_vizs + "|" + v_tip;

            // If the head slot id is not found, b is the default DateTime and the window starts
            // there.
            DateTime b = Db.Rendelesi_Nap.Where(r => r.Id == slotAndExam.Id).Select(r => r.Kezd).FirstOrDefault();
            // Example on the unit path: with Perc=30 and a head slot starting at 10:00, the window
            // runs from 10:00 to 10:30, so 10-minute slots at 10:00, 10:10 and 10:20 are booked
            // and the one at 10:30 is not.
            DateTime b1 = b.AddMinutes(Perc);

            List<Rendelesi_NapRec> rec = new List<Rendelesi_NapRec>();
            // Any tipus other than "O" or "E" leaves rec empty, so nothing is booked and "" is
            // returned.
            if (naptarLapozgatRec.tipus == "O")
            {
                rec = GetRendelesi_Nap((int)Fi_orvos, b, b1);
            }
            else if (naptarLapozgatRec.tipus == "E")
            {
                rec = GetRendelesi_NapEgyseg((int)Fi_orvos, b, b1);
            }

            if (rec.Count > 0)
            {
                for (int i = 0; i < rec.Count; i++)
                {
                    // A slot with Szabad below 1 counts as taken; this check runs before
                    // SaveChanges is called.
                    if (rec[i].Szabad < 1)
                    {
                        As.LogTableInsert("SetBetegElo", "ellenörzés", "Közben elfoglalták a kijelölt időpöntokat", kezelo);
                        return As.Cc("Közben elfoglalták a kijelölt időpöntokat");
                    }
                    BETEG_ELOJEGYZETTEK newE = new BETEG_ELOJEGYZETTEK
                    {
                        ID_ELO   = 0,
                        ID_REND  = rec[i].Id,
                        KEZD     = rec[i].Kezd,
                        VEGE     = rec[i].Vege,
                        FI_BETEG = Fi_beteg,
                        FI_VIZSG = slotAndExam.Id_vizs
                    };
                    if (naptarLapozgatRec.tipus == "O")
                    {
                        newE.FI_ORVOS = Fi_orvos;
                    }
                    else if (naptarLapozgatRec.tipus == "E")
                    {
                        newE.FI_EGYSEG = Fi_orvos;
                    }
                    newE.FI_KEZELOSZOBA = rec[i].Szoba;
                    newE.PERC = Perc;
                    // Every row of one booking carries the first slot's id, which is how
                    // ElojegyzTorles later finds the whole booking.
                    newE.ID_REND_FO = rec[0].Id;
                    newE.TIPUS = "E";

                    // ID_ELO is set to 0 just above, so every row built here is added.
                    if (newE.ID_ELO == 0)
                    {
                        Db.BETEG_ELOJEGYZETTEK.Add(newE);
                    }
                }

                try
                {
                    // A single SaveChanges stores all rows of the booking together.
                    Db.SaveChanges();
                    try
                    {
                        for (int i = 0; i < rec.Count; i++)
                        {
                            int a_id = rec[i].Id;
                            // The first slot gets Szabad 0 and the following ones -1, which tells
                            // the head of a multi-slot booking from its continuation; both values
                            // fail the Szabad<1 check in later bookings.
                            if (i == 0)
                            {
                                this.uService.InsertSQL($"update rendelesi_nap set szabad = 0 where id ={a_id.ToString().Replace(",", ".")}");
                            }
                            else
                            {
                                this.uService.InsertSQL($"update rendelesi_nap set szabad = -1 where id ={a_id.ToString().Replace(",", ".")}");
                            }
                        }

                        // The card row's slot is the booked head slot (slotAndExam.Id); the examination
                        // type goes in through v_tip and the calendar record.
                        DailyNewElojegyz dailyNewP = new DailyNewElojegyz(slotAndExam.Id, (int)Fi_beteg,
                            v_tip, "N", "", "N", b);
                        // DailyElojegyzesSave receives the head slot id, and any non-empty result
                        // it returns is passed back to the caller as the error.
                        string mess = this.DailyElojegyzesSave(dailyNewP, kezelo, naptarLapozgatRec.kezelo, naptarLapozgatRec, rec[0].Id);

                        if (mess != "")
                        {
                            return mess;
                        }

                        return "";
                    }
                    catch (Exception ex)
                    {
                        // Failures while marking slots or in DailyElojegyzesSave land here, after
                        // the booking rows are already stored, so they are removed again before
                        // the message is returned.
                        As.LogTableInsert("SetBetegElo", "select", "Nem sikerült a rendeleési idő mentése!" + ex.InnerException?.ToString() ?? ex.Message, kezelo);
                        // Undo the saved booking rows and free its slots again.
                        Db.ChangeTracker.Clear();
                        // Because the tracker was cleared first, ElojegyzTorles loads slot and
                        // booking rows afresh and its saves carry no pending changes left over
                        // from this call.
                        ElojegyzTorles(rec[0].Id, kezelo);
                        return As.Cc("Nem sikerült a rendeleési idő mentése!");
                    }
                }
                catch (Exception ex)            {
                    // Only a failure of the first SaveChanges reaches here; no slot has been
                    // marked yet, so nothing is undone.
                    As.LogTableInsert("SetBetegElo", "select", "Nem sikerült a rendeleési idő mentése! 2" + ex.InnerException?.ToString() ?? ex.Message, kezelo);
                    return As.Cc("Nem sikerült a rendeleési idő mentése!");
                }
            }

            return "";
        }

        /// <summary>
        /// Id is the head slot id stored in ID_REND_FO. Each of the three steps has its own try, so
        /// a failure is logged and the next step still runs; if reading the ids fails, the slots
        /// stay marked while the rows are still deleted.
        /// </summary>
        public void ElojegyzTorles(int Id, decimal kezelo)
        {
            // !! FONTOS: előbb kiolvassuk az érintett rendelési nap azonosítókat, mielőtt szabaddá tesszük !!
            List<int> rendIds = new List<int>();
            try
            {
                rendIds = Db.BETEG_ELOJEGYZETTEK
                    .Where(x => x.ID_REND_FO == Id)
                    .Select(x => x.ID_REND)
                    .ToList();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("ElojegyzTorles", "select", ex.InnerException?.Message ?? ex.Message, kezelo);
            }

            // Ezután szabaddá tesszük az összes érintett Rendelesi_Nap sort
            if (rendIds.Count > 0)
            {
                try
                {
                    List<Rendelesi_Nap> szabadiLista = Db.Rendelesi_Nap
                        .Where(r => rendIds.Contains(r.Id))
                        .ToList();
                    foreach (Rendelesi_Nap rr in szabadiLista)
                    {
                        // Head slots (0) and continuation slots (-1) are both set back to 1.
                        rr.Szabad = 1;
                    }
                    Db.SaveChanges();
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("ElojegyzTorles", "delete", ex.InnerException?.Message ?? ex.Message, kezelo);
                }
            }

            // Végül törlés
            try
            {
                List<BETEG_ELOJEGYZETTEK> torlendok = Db.BETEG_ELOJEGYZETTEK
                    .Where(x => x.ID_REND_FO == Id).ToList();
                // When no rows match, nothing is removed and no save is made.
                if (torlendok.Count > 0)
                {
                    Db.BETEG_ELOJEGYZETTEK.RemoveRange(torlendok);
                    Db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                As.LogTableInsert("ElojegyzTorles", "delete 2", ex.InnerException?.Message ?? ex.Message, kezelo);
            }
        }

        /// <summary>
        /// Only records whose Mod is true are processed. Any failure logs and breaks out of the
        /// loop, so later records are skipped while earlier ones stay saved.
        /// </summary>
        public void RendOrvEgyediSave(List<RendidoUpdRec> r, decimal id_kezelo, decimal kezelo)
        {
            for (int i = 0; i < r.Count; i++)
            {
                if (r[i].Mod == true)
                {
                    try
                    {
                        // Kezd and Vege take the date from Kezd_alap and Vege_alap and the time of
                        // day from Kezd and vege, written as "yyyy.MM.dd HH:mm" and parsed back
                        // with DateTime.Parse under the current culture; a parse failure ends in
                        // the outer catch.
                        RendelesAktivalas x = new RendelesAktivalas
                        {
                            Valtas = "S",
                            DolgozoId = (int)id_kezelo,
                            Kezd = DateTime.Parse($"{r[i].Kezd_alap:yyyy.MM.dd} {r[i].Kezd:HH:mm}"),
                            Vege = DateTime.Parse($"{r[i].Vege_alap:yyyy.MM.dd} {r[i].vege:HH:mm}"),
                            Kezd_alap = r[i].Kezd_alap,
                            Vege_alap = r[i].Vege_alap,
                            Fi_kezeloszoba = r[i].Fi_szoba
                        };
                        Db.RendelesAktivalas.Add(x);
                        try
                        {
                            Db.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            As.LogTableInsert("RendOrvEgyediSave", "add save", ex.InnerException?.Message ?? ex.Message, kezelo);
                            break;
                        }
                        // After SaveChanges, x.Id holds the key generated by the database, which
                        // is used to load the row again.
                        int ll_id = x.Id;
                        try
                        {
                            RendelesAktivalas? b = Db.RendelesAktivalas.SingleOrDefault(a => a.Id == ll_id);
                            if (b != null)
                            {
                                // Each record is saved with Valtas "S" and then switched to "E" in
                                // a second save; if this update fails, the row keeps "S" and the
                                // loop stops.
                                b.Valtas = "E";
                                Db.SaveChanges();
                            }
                        }
                        catch (Exception ex)
                        {
                            As.LogTableInsert("RendOrvEgyediSave", "update", ex.InnerException?.Message ?? ex.Message, kezelo);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        As.LogTableInsert("RendOrvEgyediSave", "add", ex.InnerException?.Message ?? ex.Message, kezelo);
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
