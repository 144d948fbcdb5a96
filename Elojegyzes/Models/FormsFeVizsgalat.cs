/*
 * Defines an immutable positional record holding 31 string values, kept as raw text with no
 * parsing or validation.
 */
namespace Elojegyzes.Models
{
    /// <summary>
    /// Each parameter becomes an init-only property of the same name, so eredmeny_ and eredmeny are
    /// separate values; equality compares every value.
    /// </summary>
    public record FormsFeVizsgalat(string eredmeny_, string kovetkezo, string jver1, string jver2, string bver1, string bver2, string pulus, string testmag, string suly, string kovetkezo_het, string munkaado, string fe_irsz, string fe_varos, string fe_cim, string fe_azonosito, string fe_fesz_nev, string fe_fesz_varos, string fe_fesz_cim1, string fe_fesz_cim2, string fe_fesz_orvos, string fe_fesz_kovetkezo, string munkakor, string fe_uzem_nev, string fe_uzem_teor, string fe_munkakor_nev, string fe_telephely_nev, string fe_torzsszam, string csalalnev, string foglalkozas, string eredmeny, string jelleg_nev);
}
