/*
 * Immutable positional record of a decimal id, a name string, a bool flag and an int count.
 */
namespace Elojegyzes.Models.Fesz;

public record MunkaadoRecRec(decimal Id_munkaado,string Munkaado_neve,bool jel, int db)
{

}
