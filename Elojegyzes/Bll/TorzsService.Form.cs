/*
 * Declares an immutable, value-compared record of an int, two strings and a bool.
 */
using System.Threading.Tasks;

using LinqToDB;
using LinqToDB.SqlQuery;
using Elojegyzes.Data;
using Elojegyzes.Bll;

using Task = System.Threading.Tasks.Task;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// The properties stay lowercase because positional records reuse the parameter names exactly.
    /// </summary>
    public record FormsExportRec(
        int id,
        string nev,
        string egysegnev,
        bool jel);
}
