/*
 * Four read-only lookups: training entries per employee, the service linked to a unit, and
 * hearing-curve rows by patient or by row id. Each runs an EF Core query against Db and projects
 * the rows into a result type. Any exception is caught and passed to As.LogTableInsert with the
 * method name, "select", the inner exception's message (or the outer one's if there is none) and
 * As.GetKezelo(). After that the method returns an empty list or null instead of throwing.
 */
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class FESZService
    {
        public List<MunkavallaloListaKepzettsegek> Fe_listaKepzettsegek(decimal dolgozo)
        {
            try
            {
                // Rows are sorted by the raw JELLEG code, not by the label built from it. JELLEG
                // "I" becomes "Iskolai", and any other value, null included, becomes "Szakmai".
                // For example, codes "S" and "I" come back ordered "I" then "S".
                var ret = Db.FE_KEPZETTSEG.Where(f => f.FI_MUNKAVALLALO == dolgozo).OrderBy(f => f.JELLEG)
                                     .Select(f => new
                                     {
                                         Id = f.ID_KEPZETTSEG,
                                         Jelleg = f.JELLEG == "I" ? "Iskolai" : "Szakmai",
                                         f.NEV,
                                         f.DATUM
                                     })
                                     .Select(t => new MunkavallaloListaKepzettsegek(t.Id, t.Jelleg, t.NEV, t.DATUM))
                                     .ToList();
                return ret;
            }
            catch (DbUpdateException vEx)
            {
                As.LogTableInsert("Fe_listaKepzettsegek", "select", vEx.InnerException?.Message ?? vEx.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("Fe_listaKepzettsegek", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            // Reached only after a logged failure. Callers therefore get the same empty list for
            // an error as for an employee with no entries.
            return [];
        }

        public FeSzolgalatRec? GetFeSzolgalat(decimal egyseg)
        {
            try
            {
                // The join matches FE_FESZ.ID to EGYSEG_FESZ.IF_FESZ, then keeps only the links
                // for the given unit. SingleOrDefault returns null when the unit has no link. If
                // the unit has two or more links it throws, and that exception is logged by the
                // general catch, which then leads to a null result.
                var ret = Db.FE_FESZ.Join(Db.EGYSEG_FESZ, f => f.ID, e => e.IF_FESZ, (f, e) => new { f, e })
                                    .Where(t => t.e.IF_EGYSEG == egyseg)
                                    .Select(t => new
                                    {
                                        Id = t.f.ID,
                                        t.f.NEV,
                                        t.f.VAROS,
                                        t.f.CIM1,
                                        t.f.CIM2,
                                        t.f.titulus,
                                        t.f.Vezeto_orvos
                                    })
                                    .Select(t => new FeSzolgalatRec(t.Id, t.NEV, t.VAROS, t.CIM1, t.CIM2, t.titulus, t.Vezeto_orvos))
                                    .SingleOrDefault();
                return ret;
            }
            catch (DbUpdateException vEx)
            {
                As.LogTableInsert("GetFeSzolgalat", "select", vEx.InnerException?.Message ?? vEx.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeSzolgalat", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;
        }

        public List<FeHallasgorbeClass> GetHallasgorbe(decimal beteg)
        {
            try
            {
                // Newest DATUM first. The J and B columns for 125 to 8000 are passed to the
                // constructor in that fixed order, so its parameter order must match.
                var ret = Db.FE_HALLASGORBE.Where(t => t.FI_BETEG == beteg).OrderByDescending(t => t.DATUM)
                    .Select(t => new FeHallasgorbeClass(t.ID_HALLAS, t.FI_BETEG, t.DATUM, t.J125, t.J250, t.J500, t.J1000, t.J1500, t.J2000, t.J3000, t.J4000, t.J6000, t.J8000, t.B125, t.B250, t.B500, t.B1000, t.B1500, t.B2000, t.B3000, t.B4000, t.B6000, t.B8000)).ToList();
                return ret;
            }
            catch (DbUpdateException vEx)
            {
                As.LogTableInsert("GetHallasgorbe", "select", vEx.InnerException?.Message ?? vEx.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetHallasgorbe", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return [];
        }
        public FeHallasgorbeClass? GetHallasgorbeById(decimal id)
        {
            try
            {
                // Returns null if the id is not found. If more than one row matches, the exception
                // goes to the general catch and null is returned.
                var ret = Db.FE_HALLASGORBE.Where(t => t.ID_HALLAS == id).OrderByDescending(t => t.DATUM)
                    .Select(t => new FeHallasgorbeClass(t.ID_HALLAS, t.FI_BETEG, t.DATUM, t.J125, t.J250, t.J500, t.J1000, t.J1500, t.J2000, t.J3000, t.J4000, t.J6000, t.J8000, t.B125, t.B250, t.B500, t.B1000, t.B1500, t.B2000, t.B3000, t.B4000, t.B6000, t.B8000)).SingleOrDefault();
                return ret;
            }
            catch (DbUpdateException vEx)
            {
                As.LogTableInsert("GetHallasgorbeById", "select", vEx.InnerException?.Message ?? vEx.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetHallasgorbeById", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;
        }

    }
}
