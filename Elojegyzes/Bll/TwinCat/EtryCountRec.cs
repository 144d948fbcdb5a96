
/*
 * Value-equality record of these counts; its constructor takes EloDb before EsemDb.
 */
namespace Elojegyzes.Bll.TwinCat;

public record EtryCountRec(decimal? Id_egyseg, int? EloDb, int? EsemDb);
