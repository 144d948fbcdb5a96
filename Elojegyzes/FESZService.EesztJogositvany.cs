/*
 * Builds one EesztJogositvanyRec for the VEN row with the given Id_Ven, filling its empty facility
 * and doctor fields from the unit's facility record and the supplied operator record. It first
 * finds the unit's facility id in EGYSEG_FESZ, then reads the unit's Y1 parameter and queries the
 * public EESZT permit tables with it. It then loads the FE_FESZ row and projects the VEN row. Each
 * guarded step logs the inner or outer exception message with the current operator through
 * As.LogTableInsert and returns null.
 */
using System;
using Elojegyzes.Models;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using System.Linq;
using System.ServiceModel;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{

public partial class FESZService
    {
        public EesztJogositvanyRec GetEesztJogositvany(decimal Id_Ven, UserModel.KezeloFullRec GetKezeloFullRec, int egyseg)
        {
            decimal fesz1;
            try
            {
                // With no matching unit row, FirstOrDefault yields 0 for this decimal, and that 0
                // is the key later passed to Find.
                fesz1 = Db.EGYSEG_FESZ
                    .Where(e => e.IF_EGYSEG == egyseg)
                    .Select(e => e.IF_FESZ).FirstOrDefault();
            }
            catch (DbUpdateException e) 
            {
                // The inner exception is preferred because Entity Framework wraps the provider's
                // error. Both catch branches do the same thing.
                As.LogTableInsert("GetEesztJogositvany", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetEesztJogositvany", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
            FE_FESZ fesz = new FE_FESZ();
            string ls_euszolg = "";
            try 
            {
                // Joins the unit to its parameter rows and takes the value of parameter Y1 for
                // this unit. It gives null if the unit has no such parameter.
                ls_euszolg = Db.EGYSEG.
                    Join(
                        Db.EGYSPARAM,
                        s => s.ID_EGYSEG,
                        p => p.IF_EGYSEG,
                        (s, p) => new { s, p }
                    )
                    .Where(sp => (sp.p.IF_PARAM == "Y1")
                                        && (sp.s.ID_EGYSEG == egyseg))
                    .Select(sp => sp.p.Egysparam).FirstOrDefault();

            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetEesztJogositvany", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetEesztJogositvany", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
            try
            {
                // Matches public permits whose organisational unit code equals the Y1 value and
                // joins each one to the public provider registry. Null columns become empty
                // strings before reaching EesztEuszolg.
                var query =
                    from e in Db.EESZT_EUSZOLG_ENGEDELY_PUBLIKUS
                    join p in Db.EESZT_EUSZOLG_PUBLIKUS on e.EUSZOLG_AZONOSITO equals p.EUSZOLG_AZONOSITO
                    where e.SZERVEZETI_EGYSEG_KOD == ls_euszolg
                    select new EesztEuszolg(
                        p.KOZPONTITORZS_NEV ?? "",
                        p.SZEKHELY_MEGYE ?? "",
                        p.SZEKHELY_IRSZ ?? "",
                        p.SZEKHELY_TELEPULES ?? "",
                        p.SZEKHELY_CIM ?? "",
                        e.SZERVEZETI_EGYSEG_NEV ?? "",
                        e.ENGEDELY_AZONOSITO ?? ""
                    );

                query.FirstOrDefault();

            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetEesztJogositvany", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetEesztJogositvany", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
            // This sits outside any try block, so a database error here is not logged and
            // propagates to the caller. When no facility is found, fesz is an empty record.
            fesz = Db.FE_FESZ.Find(fesz1) ?? new FE_FESZ();
            try 
            { 
                // Each ?? keeps the VEN column when it is set. Otherwise name, postcode and both
                // address lines come from fesz, and doctor name and stamp number come from the
                // operator's KEZELONEV and BELEPOKOD. For example, a null EUSZOLG_NEVE yields
                // fesz.NEV. The method returns null when no VEN row has this Id_Ven.
                return Db.VEN
                    .Where(t => t.ID_VEN == Id_Ven)
                    .Select(t => new EesztJogositvanyRec(t.ID_VEN, t.FI_BETEG, t.FI_VEN_OKMANYTIPUS, t.OKMANYSZAMA, t.VISELTVEZETEKNEV, t.VISELTUTONEV1, t.VISELTUTONEV2, t.SZULETESIVEZETEKNEV, t.SZULETESIUTONEV1, t.SZULETESIUTONEV2, t.ANYAVEZETEKNEV, t.ANYAUTONEV1, t.ANYAUTONEV2, t.FI_SZULHELYORSZAG, t.SZULHELYTELEPULES, t.SZULDATUM, t.FI_LAKHELYORSZAG, t.IRANYITOSZAM, t.TELEPULESNEVE, t.CIMSOR, t.CIMSOR2, t.FI_VEN_ALKALMASSAGICSOPORT, t.FI_VEN_VIZSGALATEREDMENYE, t.LEGKOZELEBBIVIZSGDAT, t.KIALLITASHELYE, t.KIALLITASIDEJE, t.FI_VEN_VIZSGALATCELJA, t.FI_VEN_VIZSGALATTIPUS, t.EUSZOLG_NEVE ?? fesz.NEV, t.FI_EUSZOLG_ORSZAG, t.EUSZOLG_IRSZ ?? fesz.IRSZ, t.EUSZOLG_TELEPULES, t.EUSZOLG_CIMSOR ?? fesz.CIM1, t.EUSZOLG_CIMSOR2 ?? fesz.CIM2, t.EUSZOLG_AZONOSITO, t.ORVOS_NEVE ?? GetKezeloFullRec.KEZELONEV, t.ORVOS_PECSETSZAM ?? GetKezeloFullRec.BELEPOKOD, t.ORVOSIIGAZOLASSZAMA, t.IGAZOLASSTATUSZ, t.ERKEZTETESAZONOSITO, t.VEZETOIENGEDELYSZAMA, t.KULDHETO, t.AKTIV, t.EESZT_ID)).FirstOrDefault();
            }
            catch (DbUpdateException e)
            {
                // The same null is returned here as for a missing row, so a caller sees no
                // difference between the two cases.
                As.LogTableInsert("GetEesztJogositvany", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetEesztJogositvany", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
        }

    }
}
