using System;
using System.Collections.Generic;
using System.Linq;
using static Elojegyzes.Models.Model;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        public List<FogBNORec> getFogBno()
        {
            // Any failure is logged with the current operator and null is returned, so callers
            // must tell null apart from an empty list.
            try
            {
                // The first projection limits the columns read to the three the record needs.
                return Db._BNO
                    .Where(b => b.BNOERV == "I" && b.EGYSEG == "FOG")
                    .Select(b => new { Id_bno = b.ID_BNO, bnokod = b.BNOKOD, bnoNev = b.BNONEV })
                    .Select(t => new FogBNORec(t.Id_bno, t.bnokod, t.bnoNev))
                    .ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("getFogBno", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("getFogBno", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// The insurer (OEP) data of a dental visit: referring institution (HISTORY.FI_BEKULDO,
        /// _BEKULDO) and doctor (HISTORY.FI_BEKORV, BEKORV), log number (HISTORY.NAPLO), recall date
        /// (JAROBETEG.VISSZRENDIDO), confidential flag, school screening (JAROBETEG.FI_ELLJELLEG,
        /// "60"), fee (JAROBETEG.RTERDIJ), treating doctor and unit. A missing referrer or doctor
        /// reads 0 and empty texts; a visit without a JAROBETEG row has no recall date, screening
        /// or fee. Null when there is no such visit or the query fails (logged).
        /// </summary>
        public FogOEPRec GetFogOEP(decimal id)
        {
            try
            {
                var h = Db.HISTORY.Where(x => x.ID_HISTORY == id)
                    .Select(x => new { x.FI_BEKULDO, x.FI_BEKORV, x.NAPLO, x.BIZALMAS, x.FI_KEZELOORVOS, x.FI_EGYSEG }).FirstOrDefault();
                if (h == null)
                {
                    return null;
                }
                var j = Db.JAROBETEG.Where(x => x.IF_JAROBETEG == id).Select(x => new { x.VISSZRENDIDO, x.FI_ELLJELLEG, x.RTERDIJ }).FirstOrDefault();
                var bek = Db._BEKULDO.Where(b => b.ID_BEKULDO == h.FI_BEKULDO).Select(b => new { b.BEKULDOKOD, b.BEKULDONEV }).FirstOrDefault();
                var orv = Db.BEKORV.Where(b => b.ID_BEKORV == h.FI_BEKORV).Select(b => new { b.BELEPOKOD, b.KEZELONEV }).FirstOrDefault();
                var kezelo = Db.KEZELO.Where(k => k.ID_KEZELO == h.FI_KEZELOORVOS).Select(k => k.KEZELONEV).FirstOrDefault();
                return new FogOEPRec((int)(h.FI_BEKULDO ?? 0), bek?.BEKULDOKOD ?? "", bek?.BEKULDONEV ?? "",
                    (int)(h.FI_BEKORV ?? 0), orv?.BELEPOKOD ?? "", orv?.KEZELONEV ?? "", h.NAPLO, j?.VISSZRENDIDO,
                    h.BIZALMAS, j?.FI_ELLJELLEG, j?.RTERDIJ ?? 0, h.FI_KEZELOORVOS ?? 0, kezelo ?? "", h.FI_EGYSEG);
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFogOEP", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Saves the insurer data of the dental visit id (see GetFogOEP): referring doctor and
        /// institution (0 = none), treating doctor (0 keeps the stored one), log number and
        /// confidential flag from fogOEP, recall date, school screening (iskola sets ELLJELLEG "60",
        /// unticking clears only a "60"). The visit's JAROBETEG row is made when it has none. A
        /// failure is logged, not thrown.
        /// </summary>
        public void SaveFogOEP(decimal id, decimal id_bekorv, decimal id_bekuldo, DateTime? date, FogOEPRec fogOEP, bool iskola, int kezeloorvos)
        {
            try
            {
                var h = Db.HISTORY.Find(id);
                if (h == null)
                {
                    return;
                }
                h.FI_BEKORV = id_bekorv == 0 ? null : id_bekorv;
                h.FI_BEKULDO = id_bekuldo == 0 ? null : id_bekuldo;
                if (kezeloorvos != 0)
                {
                    h.FI_KEZELOORVOS = kezeloorvos;
                }
                h.NAPLO = fogOEP?.Naploszam;
                h.BIZALMAS = fogOEP?.Bizalmas ?? h.BIZALMAS;
                h.FI_MODOSITO = As.GetKezelo();
                h.MODDATUM = DateTime.Now;

                var j = Db.JAROBETEG.Find(id);
                if (j == null)
                {
                    j = new JAROBETEG { IF_JAROBETEG = id };
                    Db.JAROBETEG.Add(j);
                }
                j.VISSZRENDIDO = date;
                j.NAPLOSZAM = decimal.TryParse(fogOEP?.Naploszam, out decimal naplo) ? naplo : null;
                if (iskola)
                {
                    j.FI_ELLJELLEG = "60";
                }
                else if (j.FI_ELLJELLEG == "60")
                {
                    j.FI_ELLJELLEG = null;
                }
                j.FI_KEZELO = As.GetKezelo();
                j.MODDATUM = DateTime.Now;
                As.DbLog("HISTORY|" + id.ToString(), "save", Newtonsoft.Json.JsonConvert.SerializeObject(j), "SaveFogOEP");
                Db.SaveChanges();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveFogOEP", "save", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
        }

        /// <summary>
        /// Returns null when the history entry is missing, when its care unit doesn't match (inner
        /// join), or when the query fails. More than one match makes SingleOrDefault throw, and
        /// that is logged here too.
        /// </summary>
        public NyomtatEgysegRec GetNyomtEgyseg(decimal id)
        {
            try
            {
                return (from h in Db.HISTORY
                        join e in Db.EGYSEG on h.FI_EGYSEG equals e.ID_EGYSEG
                        where h.ID_HISTORY == id
                        select new
                        {
                            Id_Egyseg = e.ID_EGYSEG,
                            Nev = e.EGYSEGNEV,
                            Kod = e.BELSOKOD,
                            Jelento = e.JELENTOKOD
                        })
                        .Select(t => new NyomtatEgysegRec(t.Id_Egyseg, t.Nev, t.Kod, t.Jelento))
                        .SingleOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetNyomtEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetNyomtEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
    }
}
