/*
 * Positional record of a string Doksi, two nullable decimals and leirasnev.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Bll;

public record HistdokumentumAll
    (string Doksi, decimal? history ,decimal? id_leiras,string leirasnev );
