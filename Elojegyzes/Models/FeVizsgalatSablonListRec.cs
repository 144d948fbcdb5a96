
/*
 * Immutable positional record whose text fields Megnevezes and Egyseg may be null.
 */
namespace Elojegyzes.Models;

public record FeVizsgalatSablonListRec(decimal Id_Fe_V_Sabl,string? Megnevezes
    ,string? Egyseg);
