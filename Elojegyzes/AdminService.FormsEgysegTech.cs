/*
 * Loads the visible, non-archived forms of one unit and tech value, joined to their form type so
 * each record also carries that type's filter and type fields; any exception is logged with the
 * current handler and null is returned instead of a list.
 */
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

public partial class AdminService
{
    /// <summary>
    /// Returns an empty list when nothing matches but null when the query fails, so callers must
    /// handle both.
    /// </summary>
    public List<FormsRec> GetFormsEgysegTech(decimal egyseg, string tech)
    {
        try
        {
            // The inner join drops any form whose Fi_tipus has no matching NYOMTATVANYTIPUS row.
            var query = from f in db.Forms
                        join n in db.NYOMTATVANYTIPUS
                        on f.Fi_tipus equals n.ID
                        where f.ARCHIV == "N"
                        && f.FI_EGYSEG == egyseg
                        && f.LATHATO == "I"
                        && f.TECH == tech
                        select new
                        {
                            Id_forms = f.ID_FORMS,
                            Fi_egyseg = f.FI_EGYSEG,
                            Label = f.LABEL,
                            Document = f.DOCUMENT,
                            Fi_szoveg = f.Fi_szoveg,
                            Fi_tipus = f.Fi_tipus,
                            Szures = n.SZURES,
                            Tipus = n.TIPUS
                        };
            // Every row here passed FI_EGYSEG == egyseg, so the decimal cast yields the argument's
            // value.
            return query.Select(t => new FormsRec(t.Id_forms, (decimal)t.Fi_egyseg, t.Label, t.Document, t.Fi_szoveg, t.Fi_tipus, t.Szures, t.Tipus)).ToList();
        }
        catch (DbUpdateException e)
        {
            // The inner exception's message is logged in preference to the outer one whenever it
            // exists.
            LogTableInsert("GetFormsEgyseg", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
        }
        catch (Exception e2)
        {
            LogTableInsert("GetFormsEgyseg", "select", e2.InnerException?.Message ?? e2.Message , GetKezelo());
        }
        // Reached only after one of the catch blocks has logged.
        return null;
    }
}
