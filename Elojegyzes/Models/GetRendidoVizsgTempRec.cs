/*
 * Positional record of nine values, where beteg is the only nullable value type.
 */
#nullable disable

using System;

namespace Elojegyzes.Models;

public record GetRendidoVizsgTempRec(decimal ID_RENDIDO, DateTime KEZD, DateTime VEGE, decimal OSZTAS, string Fi_elomod, decimal Idegyseg, string Kiiras, decimal? beteg, string net);
