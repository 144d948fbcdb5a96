namespace Elojegyzes.Models.Fesz;

/// <summary>
/// One choice of the lung-function dropdown (FE_LEGZESFUNKCIO): id and name.
/// </summary>
public record DD_legzesfunkcio(decimal ID_LEGZESFUNKCIO, string MEGNEV);
