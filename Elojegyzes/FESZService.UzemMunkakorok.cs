/*
 * Reads plant rows from FE_UZEM and job rows from FE_MUNKAKOR into record lists, narrowed by a
 * mode string plus an optional validity date and owner ID. Each method builds an Entity Framework
 * Core projection, adds Where clauses picked by the mode, sorts by NEV and runs the query with
 * ToList inside the try block. On any exception it logs the method name and the message through
 * As.LogTableInsert with the user from As.GetKezelo, then returns an empty list, the same result
 * as a query that matches nothing.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

public partial class FESZService
{
    /// <summary>
    /// With tipus "N" only the date filter applies, and only if ervenyes is given. With "M"
    /// id_telephely is required and the date is optional. Any other tipus, or a missing required
    /// argument, returns every plant unfiltered.
    /// </summary>
    public List<FeszUzemRec> GetFeszUzem(string tipus, DateTime? ervenyes = null, decimal? id_telephely = null )
    {
        try
        {
            var tulaj = Db.FE_UZEM.Select(u => new FeszUzemRec
                {
                    ID_UZEM = u.ID_UZEM,
                    FI_TELEPHELY = u.FI_TELEPHELY,
                    NEV = u.SAP_ORGEH != null ? u.SAP_ORGEH.ToString() + " " + u.NEV : u.NEV,
                    FI_KOD = u.FI_KOD,
                    ervenyes_e = u.ervenyes_e,
                    ervenyes_v = u.ervenyes_v,
                    SAP_ORGEH = u.SAP_ORGEH,
                    IDEGEN_KOD = u.IDEGEN_KOD,
                    db = Db.FE_MUNKAKOR.Count(m => m.FI_UZEM == u.ID_UZEM)
            });
            if (tipus == "N" && ervenyes.HasValue)
            {
                var t = ervenyes.Value;
                // The window is inclusive at both ends, and a null ervenyes_v means the plant
                // stays valid with no end.
                tulaj = tulaj.Where(u => u.ervenyes_e <= t && (u.ervenyes_v == null || u.ervenyes_v >= t));
            }
            else if (tipus == "M" && id_telephely.HasValue)
            {
                tulaj = tulaj.Where(u => u.FI_TELEPHELY == id_telephely);
                if (ervenyes.HasValue)
                {
                    var t = ervenyes.Value;
                    tulaj = tulaj.Where(u => u.ervenyes_e <= t && (u.ervenyes_v == null || u.ervenyes_v >= t));
                }
            }
            // ToList is where the query actually runs, so database errors are raised here inside
            // the try.
            return tulaj.OrderBy(u => u.NEV).ToList();
        }
        catch (DbUpdateException dbEx)
        {
            // The inner exception's message is logged when there is one; otherwise the outer
            // message is used.
            As.LogTableInsert("GetFeszUzem", "select", dbEx.InnerException?.Message ?? dbEx.Message,As.GetKezelo());
            return new List<FeszUzemRec>();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetFeszUzem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<FeszUzemRec>();
        }
    }
    
    /// <summary>
    /// tipus "N" filters by date, "M" by employer (id_munkaado) and "U" by plant (id_uzem), each
    /// with an optional date. The ID that does not match the mode is ignored, and unmatched input
    /// returns every job.
    /// </summary>
    public List<FeszMunkakorRec> GetFeszMunkakorok(string tipus, DateTime? ervenyes = null,decimal? id_uzem = null, decimal? id_munkaado = null)
    {
        try
        {
            var tulaj2 = Db.FE_MUNKAKOR.Select(m => new FeszMunkakorRec
            {
                ID_MUNKAKOR = m.ID_MUNKAKOR,
                FI_FEOR = m.FI_FEOR,
                FI_MUNKAADO = m.FI_MUNKAADO,
                NEV = m.NEV,
                LEIRAS = m.LEIRAS,
                FEU_OSZTALY = m.FEU_OSZTALY,
                TEAOR = m.TEAOR,
                ALKALMASSAG = m.ALKALMASSAG,
                FI_UZEM = m.FI_UZEM,
                PROTOKOLL = m.PROTOKOLL,
                ERVENYES_E = m.ERVENYES_E,
                ERVENYES_V = m.ERVENYES_V,
                KATEGORIA = m.KATEGORIA,
                FI_MUNKAIDO = m.FI_MUNKAIDO,
                FI_MUSZAK = m.FI_MUSZAK,
                FI_TULORA = m.FI_TULORA,
                FI_PSZICH = m.FI_PSZICH,
                FI_VGZES_MODJA = m.FI_VGZES_MODJA,
                FI_FIZIKAI = m.FI_FIZIKAI,
                SAP_STELL = m.SAP_STELL
            });

            if (tipus == "N" && ervenyes.HasValue)
            {
                var t = ervenyes.Value;
                tulaj2 = tulaj2.Where(m => m.ERVENYES_E <= t && (m.ERVENYES_V == null || m.ERVENYES_V >= t));
            }
            else if (tipus == "M" && id_munkaado.HasValue && ervenyes.HasValue)
            {
                var t = ervenyes.Value;
                tulaj2 = tulaj2.Where(m => m.FI_MUNKAADO == id_munkaado && m.ERVENYES_E <= t && (m.ERVENYES_V == null || m.ERVENYES_V >= t));
            }
            else if (tipus == "M" && id_munkaado.HasValue)
            {
                tulaj2 = tulaj2.Where(m => m.FI_MUNKAADO == id_munkaado);
            }
            else if (tipus == "U" && id_uzem.HasValue && ervenyes.HasValue)
            {
                var t = ervenyes.Value;    
                tulaj2 = tulaj2.Where(m => m.FI_UZEM == id_uzem && m.ERVENYES_E <= t && (m.ERVENYES_V == null || m.ERVENYES_V >= t));
            }
            else if (tipus == "U" && id_uzem.HasValue)
            {
                tulaj2 = tulaj2.Where(m => m.FI_UZEM == id_uzem); 
            }
            // Sorting uses NEV only, so jobs with the same name come back in no set order.
            return tulaj2.OrderBy(m => m.NEV).ToList();
        }
        catch (DbUpdateException dbEx)
        {
            As.LogTableInsert("GetFeszMunkakorok", "select", dbEx.InnerException?.Message ?? dbEx.Message,As.GetKezelo());
            return new List<FeszMunkakorRec>();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetFeszMunkakorok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<FeszMunkakorRec>();
        }
    }
}
