/*
 * Mutable class whose constructor copies three nullable values into settable properties; instances
 * compare by reference.
 */
namespace Elojegyzes.Bll.TwinCat;
public class EntryCount
{
    public EntryCount(decimal? Id_egyseg, int? EsemDb, int? EloDb)
    {
        this.Id_egyseg = Id_egyseg;
        this.EsemDb = EsemDb;
        this.EloDb = EloDb;
    }

    public decimal? Id_egyseg { get; set; }
    public int? EsemDb { get; set; }
    public int? EloDb { get; set; }
}
