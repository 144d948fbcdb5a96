/*
 * Positional record holding the Bnokod, Bnonev and Tipus values used by BNOSearch_ and Diag.
 */
namespace Elojegyzes.Models
{
    public record DiagnozisEdit(
        string Bnokod,
        string Bnonev,
        string Tipus
    );
}
