/*
 * An immutable, value-compared record of two decimals and two non-nullable strings.
 */
namespace Elojegyzes.Bll
{
    public record PrevEsemBeavRec(decimal Id_Ambbeav, string BeavKod, decimal BeavMenny, string BeavNev);
}
