/*
 * Reads and writes the booking flag on active staff records, and loads one doctor's schedule days
 * within a date window. GetKElo turns the text flag into a bool for display, and SetKElo writes
 * edited bools back as raw SQL update statements sent through uService.InsertSQL in batches. The
 * read methods log any error through As.LogTableInsert and return an empty list, so callers see
 * the same result for a failure and for no rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using HtmlAgilityPack;
using System.Net.Mail;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        public List<KezeloElojegyzKerRec> GetKElo()
        {
            try
            {
                // Only active staff (AKTIVKEZELO "I") are returned, sorted by name; Jel is false
                // only for "N", so any other flag value shows as true.
                return Db.KEZELO.Where(k => k.AKTIVKEZELO == "I").OrderBy(k => k.KEZELONEV).Select(k => new { k.ID_KEZELO, k.BELEPOKOD, k.KEZELONEV, k.ELOJEGYZES, Jel = k.ELOJEGYZES == "N" ? false : true })
                    .Select(t => new KezeloElojegyzKerRec(t.ID_KEZELO, t.BELEPOKOD, t.KEZELONEV, t.ELOJEGYZES, t.Jel)).ToList();
            }
            catch (DbUpdateException ex)
            {
                // Logs the inner exception's message when there is one, otherwise the outer
                // message.
                As.LogTableInsert("GetKElo", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<KezeloElojegyzKerRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetKElo", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<KezeloElojegyzKerRec>();
            }
        }

        public void SetKElo(List<KezeloElojegyzKerRec> o)
        {
            // A null or empty list sends nothing to the database.
            if (o != null && o.Count > 0)
            {
                string ssq = "";
                int egys = 0;

                foreach (KezeloElojegyzKerRec r in o)
                {
                    if (r.Jel)
                    {
                        // Each statement ends with the "\n\r" pair, which separates it from the
                        // next one in the batch.
                        ssq = ssq + "update kezelo set elojegyzes = 'I' where id_kezelo =" + r.Id.ToString().Replace(",", ".") + "\n\r";
                    }
                    else
                    {
                        ssq = ssq + "update kezelo set elojegyzes = 'N' where id_kezelo =" + r.Id.ToString().Replace(",", ".") + "\n\r";
                    }
                    egys = egys + 1;
                    // Sends every 50 statements as one batch; for 120 records that is 50, 50, then
                    // 20 flushed after the loop.
                    if (egys == 50)
                    {
                        uService.InsertSQL(ssq);
                        egys = 0; ssq = "";
                    }
                }
                if (egys > 0)
                {
                    uService.InsertSQL(ssq);
                }
            }
        }

         public List<Rendelesi_NapRec> GetRendelesi_Nap(int Fi_orvos, DateTime Kezd, DateTime Vege)
        {
           try {
                // The window is half-open on the start time: with Kezd at day 1 00:00 and Vege at
                // day 2 00:00, only day 1's rows match.
                return Db.Rendelesi_Nap.Where(r=>r.DolgozoId==Fi_orvos && r.Kezd>=Kezd && r.Kezd < Vege)
                    .Select(r => new { r.Id, r.Kezd, r.Vege, r.Foglalt, r.Szabad, r.DolgozoId, r.Nap, r.Idopont, r.StartDatum, r.StopDatum, r.FI_KEZELOSZOBA, r.EgysegId })
                    .Select(t => new Rendelesi_NapRec(t.Id,t.Kezd, t.Vege,t.Foglalt, t.Szabad, t.DolgozoId, t.Nap, t.Idopont ?? "", t.StartDatum, t.StopDatum,t.FI_KEZELOSZOBA, t.EgysegId)).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetRendelesi_Nap", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<Rendelesi_NapRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetRendelesi_Nap", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<Rendelesi_NapRec>();
            }
        }

    }
}
