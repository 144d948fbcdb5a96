/*
 * Searches a drug table through Entity Framework and returns the matching rows as DTOs. The query
 * starts from rows whose OEP_ISO is empty and whose ERV is "I". Each criterion set on the DTO then
 * adds its own Where clause, so all the filters must match together. Nothing runs against the
 * database until the end, where the filtered query runs twice: once as a COUNT, which is written
 * back into the criteria object, and once as a projected SELECT that is turned into a list. No
 * paging is applied, so every matching row is returned.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System.Collections.Generic;
using System.Data;

namespace Elojegyzes
{
    using Elojegyzes.Models;
    using Microsoft.AspNetCore.Http;
    using System.Linq;
    using System.Linq.Expressions;

    public partial class ReceptService
    {

        #region ---DrugPublic---
        /// <summary>
        /// The criteria DTO may be null, and then only the base filter applies. The DTO is also an
        /// output: callers read TotalItemCount from the same object they passed in, and it stays
        /// unchanged when the DTO is null.
        /// </summary>
        public ICollection<Puphax_PrescriptionDrugDto> SearchDrugByCriteriaLocal(PrescriptionDrugCriteriaDto drugCriteriaDto)
        {
            // AsNoTracking fits because the rows are only read and projected, never saved back.
            // The result is still an IQueryable, so each later Where just adds to the SQL that
            // will be sent.
            var gyogyszerek = db.Set<PUPHA_GYOGYSZ>().AsNoTracking()
            .Where(q => string.IsNullOrEmpty(q.OEP_ISO) && q.ERV == "I");

            #region Search Criterias

            if (drugCriteriaDto != null)
            {
                int drugFraction;
                if (!string.IsNullOrWhiteSpace(drugCriteriaDto.DrugFraction))
                {
                    // A value that parses as an int, such as "123", is compared by exact string
                    // equality with OEP_TTT; a value like "algo" is matched as a substring of
                    // OEP_NEV instead. A whitespace-only value is skipped here by
                    // IsNullOrWhiteSpace, whereas the other text criteria use IsNullOrEmpty and
                    // would still filter on it.
                    if (int.TryParse(drugCriteriaDto.DrugFraction, out drugFraction))
                    {
                        gyogyszerek = gyogyszerek.Where(w => w.OEP_TTT == drugCriteriaDto.DrugFraction);
                    }
                    else
                    {
                        gyogyszerek = gyogyszerek.Where(w => w.OEP_NEV.Contains(drugCriteriaDto.DrugFraction));
                    }
                }
                if (!string.IsNullOrEmpty(drugCriteriaDto.ATCFraction))
                {
                    // One text value is matched as a substring of either the active-substance
                    // column or the ATC column, so a row matching either one is kept.
                    gyogyszerek = gyogyszerek.Where(w => w.HATOANYAG.Contains(drugCriteriaDto.ATCFraction) || w.OEP_ATC.Contains(drugCriteriaDto.ATCFraction));
                }
                if (!string.IsNullOrEmpty(drugCriteriaDto.DrugForm))
                {
                    gyogyszerek = gyogyszerek.Where(w => w.GYFORMA.Contains(drugCriteriaDto.DrugForm));
                }
                // The null-conditional Any() skips both a null list and an empty list. A non-empty
                // list becomes a membership test (SQL IN) on RENDELHET, so only rows whose value
                // is in the list remain.
                if (drugCriteriaDto.Orderable?.Any() == true)
                {
                    gyogyszerek = gyogyszerek.Where(w => (drugCriteriaDto.Orderable.Contains(w.RENDELHET)));
                }
                if (!string.IsNullOrEmpty(drugCriteriaDto.Distributor))
                {
                    gyogyszerek = gyogyszerek.Where(w => w.FORGALMAZ.Contains(drugCriteriaDto.Distributor));
                }

                // PublicMedicine is a three-way switch: true keeps rows whose OEP_JC2 is "I",
                // false keeps the rest, and null adds no filter. Accident and IsAvailable below
                // follow the same pattern.
                if (drugCriteriaDto.PublicMedicine == true)
                {
                    gyogyszerek = gyogyszerek.Where(w => w.OEP_JC2 == "I");
                }
                else if (drugCriteriaDto.PublicMedicine == false)
                {
                    gyogyszerek = gyogyszerek.Where(w => w.OEP_JC2 != "I");
                }

                if (drugCriteriaDto.Accident == true)
                {
                    gyogyszerek = gyogyszerek.Where(w => w.OEP_JC3 == "I");
                }
                else if (drugCriteriaDto.Accident == false)
                {
                    gyogyszerek = gyogyszerek.Where(w => w.OEP_JC3 != "I");
                }


                if (drugCriteriaDto.EgyendId is not null)
                {
                    // Exact match on EGYENID. Only HasValue matters here; a value of 0 still
                    // filters.
                    gyogyszerek = gyogyszerek.Where(w => w.EGYENID == drugCriteriaDto.EgyendId.Value);
                }
                if (drugCriteriaDto.FixId is not null)
                {
                    // FixId only has an effect together with Kategoria, which picks which fix-id
                    // column to compare. For example, Kategoria equal to
                    // (int)FixKategoria.EuEmeltFix with FixId 5 keeps rows whose EUEM_FIXID is 5.
                    // Any other Kategoria, including one left unset, falls to default, and FixId
                    // is then ignored silently.
                    switch (drugCriteriaDto.Kategoria)
                    {
                        case (int)FixKategoria.NormativaFix:
                            gyogyszerek = gyogyszerek.Where(w => w.NORM_FIXID == drugCriteriaDto.FixId.Value);
                            break;
                        case (int)FixKategoria.EuEmeltFix:
                            gyogyszerek = gyogyszerek.Where(w => w.EUEM_FIXID == drugCriteriaDto.FixId.Value);
                            break;
                        case (int)FixKategoria.EuKiemeltFix:
                            gyogyszerek = gyogyszerek.Where(w => w.EUKIEM_FIXID == drugCriteriaDto.FixId.Value);
                            break;
                        default:
                            break;
                    }
                }
                // True keeps FORGALOMBAN 1 and false keeps FORGALOMBAN 0. Rows holding any other
                // value are dropped in both cases and kept only when IsAvailable is null.
                if (drugCriteriaDto.IsAvailable == true)
                {
                    gyogyszerek = gyogyszerek.Where(w => w.FORGALOMBAN == 1);
                }
                else if (drugCriteriaDto.IsAvailable == false)
                {
                    gyogyszerek = gyogyszerek.Where(w => w.FORGALOMBAN == 0);
                }

                if (!string.IsNullOrEmpty(drugCriteriaDto.Pretence))
                {
                    // The labels are matched exactly, including case and accented letters, so any
                    // other spelling adds no filter. "Nem_támogatott" requires all five OEP_JC
                    // flags to differ from "I", and "Normatív" only needs a positive NORM_FIXID.
                    switch (drugCriteriaDto.Pretence)
                    {
                        case "Eü_emelt":
                            gyogyszerek = gyogyszerek.Where(w => w.OEP_JC5 == "I");
                            break;
                        case "Eü_kiemelt":
                            gyogyszerek = gyogyszerek.Where(w => w.OEP_JC4 == "I");
                            break;
                        case "Nem_támogatott":
                            gyogyszerek = gyogyszerek.Where(w => w.OEP_JC1 != "I" && w.OEP_JC2 != "I" && w.OEP_JC3 != "I" && w.OEP_JC4 != "I" && w.OEP_JC5 != "I");
                            break;
                        case "Normatív":
                            gyogyszerek = gyogyszerek.Where(w => w.NORM_FIXID > 0);
                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion

            if (drugCriteriaDto != null)
            {
                // This runs a separate COUNT query over the fully filtered set before projection.
                // Because nothing is paged, it equals the length of the returned list unless the
                // table changes between the two round trips.
                drugCriteriaDto.TotalItemCount = gyogyszerek.Count();
            }
            // The projection is translated into a SELECT of just these columns, so no entities are
            // materialised. Nullable ids are coalesced to 0 and cast back to int?, so in the DTO
            // they hold 0 instead of null; for example, a null KOZHID arrives as 0. Callers
            // therefore can't tell a missing id from a real 0. EUKIEM_FIXID goes through int
            // before decimal?, so it reaches the DTO as a whole number.
            var model = gyogyszerek.Select(gyogysz => new Puphax_PrescriptionDrugDto
            {

                ID_GYOGYSZ = gyogysz.ID_GYOGYSZ,
                ID = gyogysz.ID,
                KOZHID = (int?)(gyogysz.KOZHID ?? 0),
                OEP_DAT = gyogysz.OEP_DAT,
                SWITCH = gyogysz.SWITCH,
                TIPUS = gyogysz.TIPUS,
                OEP_TTT = gyogysz.OEP_TTT,
                OEP_EAN = gyogysz.OEP_EAN,
                OEP_TK = gyogysz.OEP_TK,
                TKTORLES = gyogysz.TKTORLES,
                TKTORLESDAT = gyogysz.TKTORLESDAT,
                OEP_NEV = gyogysz.OEP_NEV,
                OEP_KSZ = gyogysz.OEP_KSZ,
                OEP_ATC = gyogysz.OEP_ATC,
                HATOANYAG = gyogysz.HATOANYAG,
                ADAGMOD = gyogysz.ADAGMOD,
                ID_GYFORMA = (int?)(gyogysz.ID_GYFORMA ?? 0),
                GYFORMA = gyogysz.GYFORMA,
                RENDELHET = gyogysz.RENDELHET,
                EGYENID = (int?)(gyogysz.EGYENID ?? 0),
                POTENCIA = gyogysz.POTENCIA,
                OHATO_MENNY = gyogysz.OHATO_MENNY,
                HATO_MENNY = gyogysz.HATO_MENNY,
                HATO_EGYS = gyogysz.HATO_EGYS,
                KISZ_MENNY = gyogysz.KISZ_MENNY,
                KISZ_EGYS = gyogysz.KISZ_EGYS,
                DDD_MENNY = gyogysz.DDD_MENNY,
                DDD_EGYS = gyogysz.DDD_EGYS,
                DDD_FAKTOR = gyogysz.DDD_FAKTOR,
                DOT = gyogysz.DOT,
                OEP_TAR = gyogysz.OEP_TAR,
                OEP_NKAR = gyogysz.OEP_NKAR,
                OEP_FAN = gyogysz.OEP_FAN,
                OEP_FAB = gyogysz.OEP_FAB,
                OEP_AFA = gyogysz.OEP_AFA,
                NTK = gyogysz.NTK,
                OEP_ITM = gyogysz.OEP_ITM,
                OEP_JC1 = gyogysz.OEP_JC1,
                OEP_JC2 = gyogysz.OEP_JC2,
                OEP_JC3 = gyogysz.OEP_JC3,
                OEP_JC4 = gyogysz.OEP_JC4,
                OEP_JC5 = gyogysz.OEP_JC5,
                KGYKERET = gyogysz.KGYKERET,
                EGYSEGAR = gyogysz.EGYSEGAR,
                NORM_TIP = gyogysz.NORM_TIP,
                NORM_SZAZ = gyogysz.NORM_SZAZ,
                NORM_FIXID = (int?)(gyogysz.NORM_FIXID ?? 0),
                NORM_REFNTK = gyogysz.NORM_REFNTK,
                OEP_INN = gyogysz.OEP_INN,
                OEP_INB = gyogysz.OEP_INB,
                NORM_TERDIJ = gyogysz.NORM_TERDIJ,
                NTK_TD = gyogysz.NTK_TD,
                NORM_MIHAID = gyogysz.NORM_MIHAID,
                NORM_MIHACEL = gyogysz.NORM_MIHACEL,
                NORM_MIHASTAT = gyogysz.NORM_MIHASTAT,
                EUEM_TIP = gyogysz.EUEM_TIP,
                EUEM_SZAZ = gyogysz.EUEM_SZAZ,
                EUEM_FIXID = (int?)(gyogysz.EUEM_FIXID ?? 0),
                EUEM_REFNTK = gyogysz.EUEM_REFNTK,
                OEP_EUN = gyogysz.OEP_EUN,
                OEP_EUB = gyogysz.OEP_EUB,
                EUEM_TERDIJ = gyogysz.EUEM_TERDIJ,
                NTK_EETD = gyogysz.NTK_EETD,
                EUEM_PONTOK = gyogysz.EUEM_PONTOK,
                EUKIEM_TIP = gyogysz.EUKIEM_TIP,
                EUKIEM_SZAZ = gyogysz.EUKIEM_SZAZ,
                EUKIEM_FIXID = (decimal?)(int)(gyogysz.EUKIEM_FIXID ?? 0),
                EUKIEM_REFNTK = gyogysz.EUKIEM_REFNTK,
                OEP_EU100N = gyogysz.OEP_EU100N,
                OEP_EU100B = gyogysz.OEP_EU100B,
                EUKIEM_TERDIJ = gyogysz.EUKIEM_TERDIJ,
                NTK_EKTD = gyogysz.NTK_EKTD,
                EUKIEM_PONTOK = gyogysz.EUKIEM_PONTOK,
                FORGALOMBAN = gyogysz.FORGALOMBAN,
                BESOROLAS = gyogysz.BESOROLAS,
                PATIKA = gyogysz.PATIKA,
                KIHI = gyogysz.KIHI,
                FELME = gyogysz.FELME,
                EGYEDI = gyogysz.EGYEDI,
                OEP_ISO = gyogysz.OEP_ISO,
                FORGENGT = gyogysz.FORGENGT,
                FORGENGT_ID = (int?)(gyogysz.FORGENGT_ID ?? 0),
                FORGALMAZ = gyogysz.FORGALMAZ,
                FORGALMAZ_ID = (int?)(gyogysz.FORGALMAZ_ID ?? 0),
                BRANDNEV = gyogysz.BRANDNEV,
                BRAND_ID = (int?)(gyogysz.BRAND_ID ?? 0),
                KERESZTJELZES = gyogysz.KERESZTJELZES,
                REGI_NEV = gyogysz.REGI_NEV,
                ERV = gyogysz.ERV,
                MAGI = gyogysz.MAGI,
                CSOPORT = gyogysz.CSOPORT,
                ERTEK = gyogysz.ERTEK,
                VELEMENY = gyogysz.VELEMENY,
                JAVASLATRA = gyogysz.JAVASLATRA,
                JIDOKORLAT = gyogysz.JIDOKORLAT,
                KODSZAM = gyogysz.KODSZAM,
                PERJEL = gyogysz.PERJEL,
                FI_KEZELO = (int?)(gyogysz.FI_KEZELO ?? 0),
                MAGI1 = gyogysz.MAGI1,
                MAGI2 = gyogysz.MAGI2,
                MAGI3 = gyogysz.MAGI3,
                ADAG_MENNY = gyogysz.ADAG_MENNY,
                ADAG_EGYS = gyogysz.ADAG_EGYS,
                MOD_SOR = gyogysz.MOD_SOR,
                TOLT_SOR = gyogysz.TOLT_SOR,
                EESZT_KULDES = gyogysz.EESZT_KULDES,
                ID_OEP = (int?)(gyogysz.ID_OEP ?? 0),
                PARENT_ID = gyogysz.PARENT_ID,
                ERV_KEZD = gyogysz.ERV_KEZD,
                ERV_VEGE = gyogysz.ERV_VEGE,
                HELYETTESITH = gyogysz.HELYETTESITH,
                OLDALISAG = gyogysz.OLDALISAG,
                TOBBLGAR = gyogysz.TOBBLGAR,
                KIHIRDETES_ID = gyogysz.KIHIRDETES_ID,
                BEJEGYZES_DT = gyogysz.BEJEGYZES_DT,
                TORLES_DT = gyogysz.TORLES_DT,
                MEGISMERHETOSEG = gyogysz.MEGISMERHETOSEG,
                MUVELETI_KOD = gyogysz.MUVELETI_KOD,
                TERMEKKOD = gyogysz.TERMEKKOD,
                DOBAZON = gyogysz.DOBAZON,

            })
                .ToList();

            // Returns the materialised List, which is empty rather than null when nothing matches.
            return model;
        }
        #endregion
    }
}
