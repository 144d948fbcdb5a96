using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Elojegyzes
{
    /// <summary>
    /// What the EESZT helper page reads after an EESZT query has been run (EesztProcess): the
    /// patient's EHR documents fetched by the user (EESZT_EHR_DOCS) and the data of one
    /// prescription of the fetched prescription list (EESZT_RECEPT_LISTA).
    /// </summary>
    public partial class EESZTService
    {
        /// <summary>
        /// The EHR documents of the patient fetched by the user, newest first; the document type
        /// is given by its code and its name in the EHR dictionary (EESZT_EHR_SZOTAR).
        /// </summary>
        public List<EesztEhrDocs> GetEHRLekeres(decimal Fi_Beteg, decimal Fi_Kezelo)
        {
            try
            {
                var docs = db.Set<EESZT_EHR_DOCS>()
                    .Where(d => d.FI_BETEG == Fi_Beteg && d.FI_KEZELO == Fi_Kezelo)
                    .OrderByDescending(d => d.TIME_STAMP).ThenByDescending(d => d.ID_EESZT_EHR_DOCS)
                    .AsNoTracking().ToList();
                var kodok = docs.Select(d => d.DOCUMENTTYPE).Where(k => k != null).Distinct().ToList();
                var tipusNevek = db.EESZT_EHR_SZOTAR
                    .Where(s => s.CODE != null && kodok.Contains(s.CODE))
                    .OrderBy(s => s.ID_EESZT_EHR_SZOTAR)
                    .Select(s => new { s.CODE, s.DISPLAY }).AsNoTracking().ToList()
                    .GroupBy(s => s.CODE).ToDictionary(g => g.Key, g => g.First().DISPLAY);

                return docs.Select(d => new EesztEhrDocs(
                    d.HOSPITALCODE,
                    d.HOSPITALDESCR,
                    d.DEPTCODE,
                    d.DEPTDESCR,
                    d.ADMTS,
                    d.DISCHTS,
                    d.DIAGNOSE,
                    d.DOCTOR_FIRSTNAME,
                    d.DOCTOR_LASTNAME,
                    d.DOCTOR_STAMPNO,
                    d.VERSION,
                    d.EESZT_ID,
                    d.EESZT_VERSION,
                    d.DOCUMENTID,
                    d.DOCUMENTTYPE,
                    d.DOCUMENTTYPE != null && tipusNevek.TryGetValue(d.DOCUMENTTYPE, out var nev) ? nev : d.DOCUMENTTYPE,
                    d.LOCATIONCODE,
                    d.TIME_STAMP,
                    d.EKATID,
                    d.MIMETYPE,
                    d.CASETYPE,
                    d.CASEID,
                    d.WHO,
                    d.DOCUMENT_ERKEZETT,
                    d.DOCUMENT,
                    d.DOCUMENT_PATH)).ToList();
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetEHRLekeres", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Fi_Kezelo);
                return new List<EesztEhrDocs>();
            }
        }

        /// <summary>
        /// One prescription of the fetched EESZT prescription list: status, ids, entitlements (by
        /// label, SetJogcim), dates, prescriber, prescribed and dispensed product. When the
        /// prescription was written here (its id is in EESZT_RECEPT), the diagnosis, the
        /// prescribing unit, the dosage and the doctor's instruction come from the stored
        /// prescription (GYFEL_OEP). Null when the row does not exist.
        /// </summary>
        public EesztReceptSelectOneRec GetEesztReceptAdatok(decimal Id_Eeszt_Recept_Lista, decimal Fi_Kezelo)
        {
            try
            {
                var r = db.EESZT_RECEPT_LISTA.AsNoTracking().FirstOrDefault(x => x.ID_EESZT_RECEPT_LISTA == Id_Eeszt_Recept_Lista);
                if (r == null)
                    return null;

                GYFEL_OEP g = null;
                if (!string.IsNullOrEmpty(r.RECEPTID))
                {
                    var gyfelId = db.EESZT_RECEPT.Where(e => e.RECEPTID == r.RECEPTID).Select(e => (decimal?)e.FI_GYFEL_OEP).FirstOrDefault();
                    if (gyfelId != null)
                        g = db.GYFEL_OEP.AsNoTracking().FirstOrDefault(x => x.ID_GYFEL_OEP == gyfelId.Value);
                }
                string diagnozis = null;
                string feliroEgys = null;
                if (g != null)
                {
                    var bno = db._BNO.Where(b => b.BNOKOD == g.bnokod).Select(b => b.BNONEV).FirstOrDefault();
                    diagnozis = string.IsNullOrEmpty(g.bnokod) ? null : (bno == null ? g.bnokod : g.bnokod + " - " + bno);
                    feliroEgys = (from h in db.HISTORY
                                  join e in db.EGYSEG on h.FI_EGYSEG equals e.ID_EGYSEG
                                  where h.ID_HISTORY == g.FI_HISTORY
                                  select e.EGYSEGNEV).FirstOrDefault();
                }

                string orvos = string.Join(" ", new[] { r.FELIROORVOSLAST, r.FELIROORVOSFIRST }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()));
                if (!string.IsNullOrWhiteSpace(r.FELIROORVOSSTAMPNO))
                    orvos = (orvos + " (" + r.FELIROORVOSSTAMPNO.Trim() + ")").Trim();

                return new EesztReceptSelectOneRec(
                    r.RECEPTSTATUS,
                    r.RECEPTID,
                    r.CSOPORTID,
                    SetJogcim(r.FELIRASJOGCIME),
                    SetJogcim(r.KIADASJOGCIME),
                    r.KIALLITAS_DATUMA,
                    r.KIADASDATUMA,
                    r.ERVENYESSEGKEZDETE,
                    r.ERVENYESSEGVEGE,
                    EllatvaVege(r.ELLATVA, r.ERVENYESSEGKEZDETE ?? r.KIALLITAS_DATUMA) ?? g?.MEDDIG_SZEDI,
                    r.SZOLGALTATOID,
                    feliroEgys,
                    orvos,
                    r.TERMEKNEV,
                    r.FELIRTMENNYISEG,
                    r.HATOANYAGNEV,
                    r.ATCKOD,
                    diagnozis,
                    null,
                    g?.DOZIS,
                    g?.UTASITAS,
                    r.KIADOTTTERMEKNEV);
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetEesztReceptAdatok", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Fi_Kezelo);
                return null;
            }
        }

        /// <summary>
        /// End of the supplied period: ELLATVA holds either a date as yyyyMMdd or a number of days
        /// counted from the start date.
        /// </summary>
        private static DateTime? EllatvaVege(decimal? ellatva, DateTime? kezd)
        {
            if (ellatva == null)
                return null;
            if (ellatva >= 19000101m
                && DateTime.TryParseExact(((long)ellatva.Value).ToString(CultureInfo.InvariantCulture), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var datum))
                return datum;
            if (kezd == null || ellatva < 0 || ellatva > 3660)
                return null;
            return kezd.Value.Date.AddDays((double)ellatva.Value);
        }
    }
}
