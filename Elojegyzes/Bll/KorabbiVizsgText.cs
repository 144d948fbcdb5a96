namespace Elojegyzes.Bll;

/// <summary>
/// Positional record: equality compares every value, `with` copies, and deconstruction follows
/// parameter order, so reordering or inserting parameters shifts callers' deconstruction positions
/// and the ToString output.
/// </summary>
public partial record KorabbiVizsgText(
    string panasz,
    string bor,
    string mirigy,
    string csont,
    string szaj,
    string fog,
    string tudo,
    string sziv,
    string err,
    string has,
    string ideg,
    string kieg,
    string vizus,
    string hallas,
    string vizelet,
    string lencsevel_bal_tavol ,
    string lencsevel_jobb_tavol,
    string sz_bal_tavol,
    string sz_jobb_tavol,
    string sz_bal_nelkul_tavol,
    string sz_jobb_neklul_tavol,
    decimal? bal_dioptria,
    string lencsevel_bal,
    string lencsevel_jobb,
    string sz_bal,
    string sz_jobb,
    string sz_bal_nelkul,
    string sz_jobb_neklul,
    decimal? jobb_dioptria,
    string? fev1_sz,
    string? pef,
    string fev1,
    string fvc,
    decimal? vercukor,
    string legzesfunkcio,
    decimal? suly,
    decimal? testmag,
    decimal? jver2,
    decimal? jver1,
    decimal? bver2,
    decimal? bver1,
    decimal? pulzus
);
