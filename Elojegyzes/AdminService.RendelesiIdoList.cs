/*
 * Lists the slots in RENDELESI_IDOK for one FI_EGYSEG, starting from a given moment, sorted by
 * KEZD. For each slot the query also looks up its ELO_MOD_EGYEDI name and its first linked
 * examination type. All of this runs as one query on db, and each row is then mapped into a
 * RendelesiIdokRec.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Hosting;

namespace Elojegyzes
{
    public partial class AdminService
    {

        /// <summary>
        /// A slot passes if KEZD is later than Kezd or falls on the same calendar day. For example,
        /// with Kezd at 10:00, an 08:00 slot that day is kept, but a 23:00 slot the day before is
        /// not.
        /// </summary>
        public List<RendelesiIdokRec> RendelesiIdoList(decimal Id_Egyseg, DateTime Kezd)
        {
            // If a slot has no RENDELESI_IDOK_VIZSGALAT row, hasExamination is false and VizsgNev
            // is null. The decimal? cast makes Id_V_Tip null rather than 0.
            return db.RENDELESI_IDOK
                .Where(r => r.FI_EGYSEG != null && r.FI_EGYSEG == Id_Egyseg && (r.KEZD > Kezd || r.KEZD.Date == Kezd.Date))
                .OrderBy(r => r.KEZD)
                .Select(r => new
                {
                    IF_RENDIDO = r.ID_RENDIDO,
                    Kezd = r.KEZD,
                    Vege = r.VEGE,
                    Elomod = db.ELO_MOD_EGYEDI.Where(w => w.ID_ELOMOD == r.FI_ELOMOD).Select(s => s.MEGNEVEZES).FirstOrDefault(),
                    Beteg = r.BETEG,
                    hasExamination = db.RENDELESI_IDOK_VIZSGALAT.Any(v => v.IF_RENDIDO == r.ID_RENDIDO),
                    VizsgNev = db.RENDELESI_IDOK_VIZSGALAT.Where(v => v.IF_RENDIDO == r.ID_RENDIDO).Join(db.ELVEGEZHETO_VIZSGALAT_TIPUSOK, v => v.IF_V_TIPUS, vt => vt.ID_V_TIPUS, (v, vt) => vt.MEGNEV).FirstOrDefault(),
                    Id_V_Tip = db.RENDELESI_IDOK_VIZSGALAT.Where(v => v.IF_RENDIDO == r.ID_RENDIDO).Select(v => (decimal?)v.IF_V_TIPUS).FirstOrDefault()
                })
                .Select(s => new RendelesiIdokRec(
                    s.IF_RENDIDO,
                    s.Kezd,
                    s.Vege,
                    s.Elomod,
                    s.Beteg,
                    s.hasExamination,
                    s.VizsgNev,
                    s.Id_V_Tip)
                ).ToList()
            ;
        }
    }
}
