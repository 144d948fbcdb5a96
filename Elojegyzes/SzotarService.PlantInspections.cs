/*
 * Read-only lookups against the Db context: inspections for a plant, measurements by job role or
 * by id, a plant within a site, and a plant's protective equipment with its type name. Each query
 * projects rows into records inside the LINQ expression, so only the listed columns are selected,
 * then materializes with ToList, FirstOrDefault or First. Every method catches any exception, logs
 * it through As.LogTableInsert with the method name, "select" and As.GetKezelo(), and returns an
 * empty list or null instead of throwing. A caller therefore cannot tell "no rows" from "query
 * failed" by the return value alone.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.SzotarModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes;

public partial class SzotarService
{
    /// <summary>
    /// Returns every inspection row whose FI_UZEM equals the argument, or an empty list when there
    /// are none.
    /// </summary>
    public List<UzemBejarRec> GetUzemBejarasok(decimal Fi_uzem)
    {
        try
        {
            var result = Db.FE_UZEM_BEJARAS.Where(w => w.FI_UZEM == Fi_uzem)
                .Select(t => new UzemBejarRec(
                    t.ID_BEJARAS,
                    t.FI_UZEM,
                    t.SZOVEG,
                    t.DATUM
                )).ToList();

            return result;
        }
        catch (DbUpdateException ex)
        {
            // Logs the inner exception's message when there is one, otherwise the outer message;
            // both catch branches log and recover in the same way.
            As.LogTableInsert("GetUzemBejarasok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<UzemBejarRec>();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetUzemBejarasok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<UzemBejarRec>();
        }
    }
    /// <summary>
    /// Filters on the same plant key as GetUzemBejarasok but keeps one row; with no OrderBy, which
    /// inspection comes back when a plant has several depends on the order the database returns
    /// them. Returns null when the plant has none.
    /// </summary>
    public UzemBejarRec? GetUzemBejaras(decimal Fi_uzem)
    {
        try
        {
            var result = Db.FE_UZEM_BEJARAS.Where(w => w.FI_UZEM == Fi_uzem)
                .Select(t => new UzemBejarRec(
                    t.ID_BEJARAS,
                    t.FI_UZEM,
                    t.SZOVEG,
                    t.DATUM
                )).FirstOrDefault();

            return result;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetUzemBejaras", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetUzemBejaras", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
    }

    /// <summary>
    /// The parameter is matched against FI_MUNKAKOR, so this returns every measurement recorded for
    /// that job role, not a single measurement.
    /// </summary>
    public List<MeresRec> GetMunkakorMeresek(decimal Id_munkakor)
    {
        try
        {
            var result = Db.FE_MERES.Where(w => w.FI_MUNKAKOR == Id_munkakor)
                                    .Select(t => new MeresRec(
                                        t.ID_MERES,
                                        t.FI_UZEM,
                                        t.FI_MUNKAKOR,
                                        t.NEV,
                                        t.ERTEK_NUM,
                                        t.ERTEK_SZOV,
                                        t.ME,
                                        t.SCAN,
                                        t.DATUM,
                                        t.FAJL,
                                        t.FAJL_PATH
                                    )).ToList();

            return result;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetMunkakorMeresek", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<MeresRec>();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetMunkakorMeresek", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<MeresRec>();
        }
    }
    /// <summary>
    /// Matches on the measurement's own ID_MERES, unlike GetMunkakorMeresek, which filters by job
    /// role.
    /// </summary>
    public MeresRec? GetMunkakorMeres(decimal Id_mkkormeres)
    {
        try
        {
            // First throws InvalidOperationException when no row matches; the general catch below
            // logs that and returns null, so an unknown id both yields null and leaves a log
            // entry.
            var result = Db.FE_MERES.Where(w => w.ID_MERES == Id_mkkormeres)
                                    .Select(t => new MeresRec(
                                        t.ID_MERES,
                                        t.FI_UZEM,
                                        t.FI_MUNKAKOR,
                                        t.NEV,
                                        t.ERTEK_NUM,
                                        t.ERTEK_SZOV,
                                        t.ME,
                                        t.SCAN,
                                        t.DATUM,
                                        t.FAJL,
                                        t.FAJL_PATH
                                    )).First();

            return result;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetMunkakorMeres", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetMunkakorMeres", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
    }
    /// <summary>
    /// Both keys must match: for example, plant 5 requested with site 2 returns null if plant 5
    /// belongs to site 3.
    /// </summary>
    public TelepUzemRec? GetUzem(decimal Id_uzem, decimal Fi_telephely)
    {
        try
        {
            var result = Db.FE_UZEM.Where(w =>
                                w.FI_TELEPHELY == Fi_telephely &&
                                w.ID_UZEM == Id_uzem)
                                    .Select(t => new TelepUzemRec(
                                        t.ID_UZEM,
                                        t.FI_TELEPHELY,
                                        t.FI_KOD,
                                        t.ervenyes_e,
                                        t.ervenyes_v,
                                        t.NEV
                                    )).FirstOrDefault();
            return result;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetUzem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetUzem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
    }
    /// <summary>
    /// Returns the protective equipment for a plant, each entry carrying its type's NEV.
    /// </summary>
    public List<VedofelszRec> GetVedofelszekByFi_Uzem(decimal Fi_uzem)
    {
        try
        {
            // This is an inner join, so equipment whose FI_VED_FELSZ_TIP has no matching type row
            // is left out, and a type id matching several type rows repeats the equipment once per
            // match. The anonymous pair and the Select that follows are translated together into
            // one SQL query.
            var query = Db.FE_VEDOFELSZERELES
                            .Where(w => w.FI_UZEM == Fi_uzem)
                            .Join(Db.FE_VEDOFELSZ_TIPUS,
                                f => f.FI_VED_FELSZ_TIP,
                                t => t.ID_VED_FELSZ_TIP,
                                (f, t) => new { f, NEV = t.NEV })
                            .Select(ft => new VedofelszRec(
                                ft.f.ID_VEDOFELSZ,
                                ft.f.FI_VED_FELSZ_TIP,
                                ft.f.FI_UZEM,
                                ft.f.FI_MUNKAKOR,
                                ft.f.KOTELEZO,
                                ft.f.idoszak_e,
                                ft.f.idoszak_v,
                                ft.NEV
                            )).ToList();

            return query;
        }
        catch (DbUpdateException ex)
        {
            // Logs under this method's own name and returns an empty list, matching the other list
            // lookups in this class.
            As.LogTableInsert("GetVedofelszekByFi_Uzem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<VedofelszRec>();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetVedofelszekByFi_Uzem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<VedofelszRec>();
        }
    }
}
