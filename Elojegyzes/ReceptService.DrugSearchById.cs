/*
 * Looks up drug records in the PUPHA_GYOGYSZ set by a single drug identifier and turns each
 * matching row into a Puphax_PrescriptionDrugDto. The filter, the field-by-field copy and the
 * materialization all happen in one query chain inside SearchDrugByIdCriteriaLocal. That chain
 * reads the db member shared by the partial ReceptService class and changes no state. Along the
 * way many text columns are trimmed and several nullable numeric identifiers are replaced by zero,
 * so callers get values with padding and nulls already partly normalized.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;

namespace Elojegyzes;

public partial class ReceptService
{
    /// <summary>
    /// Returns every row whose ID_GYOGYSZ equals drugCriteriaDto.DrugId. DrugId is the only part of
    /// the criteria object that is read. The result is a list that has already been built, so
    /// callers can enumerate it several times without running the query again. When no row matches,
    /// the list is empty rather than null. When several rows share the same ID_GYOGYSZ, each one
    /// appears as its own DTO in the list, so callers expecting a single drug should not assume a
    /// count of one.
    /// </summary>
    public ICollection<Puphax_PrescriptionDrugDto> SearchDrugByIdCriteriaLocal(PrescriptionDrugCriteriaDto drugCriteriaDto)
      {
      // The projection copies most columns unchanged but applies two conversions. Columns written
      // with "?? 0" turn a missing value into 0 before the int cast. A row with KOZHID null and a
      // row with KOZHID 0 therefore both yield KOZHID = 0, and a caller cannot tell them apart
      // afterwards, while a stored 5 comes through as 5. Columns with Trim() lose leading and
      // trailing whitespace, so "  ABC " arrives as "ABC". Columns such as BRANDNEV, FORGENGT and
      // FORGALMAZ are copied without Trim, so comparisons against them may still meet padding.
      // ToList runs the chain at once instead of returning a deferred query.
      return db.PUPHA_GYOGYSZ.Where(t =>  t.ID_GYOGYSZ == drugCriteriaDto.DrugId   )
                .Select(gyogyszer => new Puphax_PrescriptionDrugDto {
                  ID_GYOGYSZ = gyogyszer.ID_GYOGYSZ,
                  ID = gyogyszer.ID,
                  KOZHID = (int)(gyogyszer.KOZHID ?? 0),
                  OEP_DAT = gyogyszer.OEP_DAT,
                  SWITCH = gyogyszer.SWITCH,
                  TIPUS = gyogyszer.TIPUS.Trim(),
                  OEP_TTT = gyogyszer.OEP_TTT.Trim(),
                  OEP_EAN = gyogyszer.OEP_EAN.Trim(),
                  OEP_TK = gyogyszer.OEP_TK.Trim(),
                  TKTORLES = gyogyszer.TKTORLES.Trim(),
                  TKTORLESDAT = gyogyszer.TKTORLESDAT,
                  OEP_NEV = gyogyszer.OEP_NEV.Trim(),
                  OEP_KSZ = gyogyszer.OEP_KSZ.Trim(),
                  OEP_ATC = gyogyszer.OEP_ATC.Trim(),
                  HATOANYAG = gyogyszer.HATOANYAG.Trim(),
                  ADAGMOD = gyogyszer.ADAGMOD.Trim(),
                  ID_GYFORMA = (int)(gyogyszer.ID_GYFORMA ?? 0),
                  GYFORMA = gyogyszer.GYFORMA.Trim(),
                  RENDELHET = gyogyszer.RENDELHET.Trim(),
                  EGYENID = (int)(gyogyszer.EGYENID ?? 0),
                  POTENCIA = gyogyszer.POTENCIA.Trim(),
                  OHATO_MENNY = gyogyszer.OHATO_MENNY,
                  HATO_MENNY = gyogyszer.HATO_MENNY,
                  HATO_EGYS = gyogyszer.HATO_EGYS,
                  KISZ_MENNY = gyogyszer.KISZ_MENNY,
                  KISZ_EGYS = gyogyszer.KISZ_EGYS,
                  DDD_MENNY = gyogyszer.DDD_MENNY,
                  DDD_EGYS = gyogyszer.DDD_EGYS.Trim(),
                  DDD_FAKTOR = gyogyszer.DDD_FAKTOR,
                  DOT = gyogyszer.DOT,
                  OEP_TAR = gyogyszer.OEP_TAR,
                  OEP_NKAR = gyogyszer.OEP_NKAR,
                  OEP_FAN = gyogyszer.OEP_FAN,
                  OEP_FAB = gyogyszer.OEP_FAB,
                  OEP_AFA = gyogyszer.OEP_AFA,
                  NTK = gyogyszer.NTK,
                  OEP_ITM = gyogyszer.OEP_ITM,
                  OEP_JC1 = gyogyszer.OEP_JC1,
                  OEP_JC2 = gyogyszer.OEP_JC2,
                  OEP_JC3 = gyogyszer.OEP_JC3,
                  OEP_JC4 = gyogyszer.OEP_JC4,
                  OEP_JC5 = gyogyszer.OEP_JC5,
                  KGYKERET = gyogyszer.KGYKERET,
                  EGYSEGAR = gyogyszer.EGYSEGAR,
                  NORM_TIP = gyogyszer.NORM_TIP,
                  NORM_SZAZ = gyogyszer.NORM_SZAZ,
                  NORM_FIXID = (int)(gyogyszer.NORM_FIXID ?? 0),
                  NORM_REFNTK = gyogyszer.NORM_REFNTK,
                  OEP_INN = gyogyszer.OEP_INN,
                  OEP_INB = gyogyszer.OEP_INB,
                  NORM_TERDIJ = gyogyszer.NORM_TERDIJ,
                  NTK_TD = gyogyszer.NTK_TD,
                  NORM_MIHAID = gyogyszer.NORM_MIHAID,
                  NORM_MIHACEL = gyogyszer.NORM_MIHACEL,
                  NORM_MIHASTAT = gyogyszer.NORM_MIHASTAT,
                  EUEM_TIP = gyogyszer.EUEM_TIP,
                  EUEM_SZAZ = gyogyszer.EUEM_SZAZ,
                  EUEM_FIXID = (int)(gyogyszer.EUEM_FIXID ?? 0),
                  EUEM_REFNTK = gyogyszer.EUEM_REFNTK,
                  OEP_EUN = gyogyszer.OEP_EUN,
                  OEP_EUB = gyogyszer.OEP_EUB,
                  EUEM_TERDIJ = gyogyszer.EUEM_TERDIJ,
                  NTK_EETD = gyogyszer.NTK_EETD,
                  EUEM_PONTOK = gyogyszer.EUEM_PONTOK,
                  EUKIEM_TIP = gyogyszer.EUKIEM_TIP,
                  EUKIEM_SZAZ = gyogyszer.EUKIEM_SZAZ,
                  EUKIEM_FIXID = (int)(gyogyszer.EUKIEM_FIXID ?? 0),
                  EUKIEM_REFNTK = gyogyszer.EUKIEM_REFNTK,
                  OEP_EU100N = gyogyszer.OEP_EU100N,
                  OEP_EU100B = gyogyszer.OEP_EU100B,
                  EUKIEM_TERDIJ = gyogyszer.EUKIEM_TERDIJ,
                  NTK_EKTD = gyogyszer.NTK_EKTD,
                  EUKIEM_PONTOK = gyogyszer.EUKIEM_PONTOK,
                  FORGALOMBAN = gyogyszer.FORGALOMBAN,
                  BESOROLAS = gyogyszer.BESOROLAS,
                  PATIKA = gyogyszer.PATIKA,
                  KIHI = gyogyszer.KIHI,
                  FELME = gyogyszer.FELME,
                  EGYEDI = gyogyszer.EGYEDI,
                  OEP_ISO = gyogyszer.OEP_ISO,
                  FORGENGT = gyogyszer.FORGENGT,
                  FORGENGT_ID = (int)(gyogyszer.FORGENGT_ID ?? 0),
                  FORGALMAZ = gyogyszer.FORGALMAZ,
                  FORGALMAZ_ID = (int)(gyogyszer.FORGALMAZ_ID ?? 0),
                  BRANDNEV = gyogyszer.BRANDNEV,
                  BRAND_ID = (int)(gyogyszer.BRAND_ID ?? 0),
                  KERESZTJELZES = gyogyszer.KERESZTJELZES,
                  REGI_NEV = gyogyszer.REGI_NEV.Trim(),
                  ERV = gyogyszer.ERV.Trim(),
                  MAGI = gyogyszer.MAGI.Trim(),
                  CSOPORT = gyogyszer.CSOPORT.Trim(),
                  ERTEK = gyogyszer.ERTEK,
                  VELEMENY = gyogyszer.VELEMENY,
                  JAVASLATRA = gyogyszer.JAVASLATRA,
                  JIDOKORLAT = gyogyszer.JIDOKORLAT,
                  KODSZAM = gyogyszer.KODSZAM,
                  PERJEL = gyogyszer.PERJEL.Trim(),
                  FI_KEZELO = (int)(gyogyszer.FI_KEZELO ?? 0),
                  MAGI1 = gyogyszer.MAGI1,
                  MAGI2 = gyogyszer.MAGI2,
                  MAGI3 = gyogyszer.MAGI3,
                  ADAG_MENNY = gyogyszer.ADAG_MENNY,
                  ADAG_EGYS = gyogyszer.ADAG_EGYS,
                  MOD_SOR = gyogyszer.MOD_SOR,
                  TOLT_SOR = gyogyszer.TOLT_SOR,
                  EESZT_KULDES = gyogyszer.EESZT_KULDES.Trim(),
                  ID_OEP = (int)(gyogyszer.ID_OEP ?? 0),
                  PARENT_ID = gyogyszer.PARENT_ID,
                  ERV_KEZD = gyogyszer.ERV_KEZD,
                  ERV_VEGE = gyogyszer.ERV_VEGE,
                  HELYETTESITH = gyogyszer.HELYETTESITH.Trim(),
                  OLDALISAG = gyogyszer.OLDALISAG.Trim(),
                  TOBBLGAR = gyogyszer.TOBBLGAR,
                  KIHIRDETES_ID = gyogyszer.KIHIRDETES_ID,
                  BEJEGYZES_DT = gyogyszer.BEJEGYZES_DT,
                  TORLES_DT = gyogyszer.TORLES_DT,
                  MEGISMERHETOSEG = gyogyszer.MEGISMERHETOSEG,
                  MUVELETI_KOD = gyogyszer.MUVELETI_KOD,
                  TERMEKKOD = gyogyszer.TERMEKKOD,
                  DOBAZON = gyogyszer.DOBAZON
                })
                .ToList();
    }
}
