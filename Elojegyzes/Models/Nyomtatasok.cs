/*
 * Declares mutable data classes with no behaviour. Two of them pair a list with a KezdDat–VegeDat
 * range and differ only in the list's element type. Three further classes each hold a flat set of
 * fields. SzakvelPrintClass combines one instance of each of those three with two strings, so a
 * single object carries everything reached through Egyseg, Beteg and Recept.
 */
namespace Elojegyzes.Models;

public class KulsoBeutFeszPrintModel
{

    public List<KulsoBeuFeszRec> Beutalasok { get; set; }
    /// <summary>
    /// An unset DateTime stays DateTime.MinValue rather than null, and nothing here checks that
    /// KezdDat falls before VegeDat.
    /// </summary>
    public DateTime KezdDat { get; set; }
    public DateTime VegeDat { get; set; }
}

public class KulsoBeutPrintModel
{

    public List<KulsoBeuRec> Beutalasok { get; set; }
    public DateTime KezdDat { get; set; }
    public DateTime VegeDat { get; set; }
}


//SZAKVELEMÉNY

public class EgysegNyomtAdatokClass
{

    public string JelentoKod { get; set; }
    public string EgyegNev { get; set; }
    public string Tel1 { get; set; }
    public string Tel2 { get; set; }
    public string Fax { get; set; }
    public string Email { get; set; }
    public string Oszt_Vez { get; set; }
    public string Titulus { get; set; }
    public string Engedely { get; set; }
}

public class BetegNyomtAdatokClass
{

    public string Taj { get; set; }
    public string BetegNem { get; set; }
    public string BetegNev { get; set; }
    public string AnyjaNev { get; set; }
    public DateTime SzuletesiDat { get; set; }
    public string Varos { get; set; }
    public string Cim { get; set; }
    public string Irsz { get; set; }
    public string Vercsop { get; set; }
    public string Munnev { get; set; }
    public string MunCim { get; set; }
    public string Hozzatart { get; set; }
    public string HozzatartCim { get; set; }
    public string LeanyNev { get; set; }
    public string SzulSuly { get; set; }
    public string EuCard { get; set; }
    public string Kozgyogy { get; set; }
    /// <summary>
    /// This property is non-nullable, so a missing date cannot be null and reads as
    /// DateTime.MinValue until it is assigned.
    /// </summary>
    public DateTime KozgyErvVege { get; set; }
}

public class ReceptNyomtAdatokClass
{

    public string BnoKod { get; set; }
    public string BnoNev { get; set; }
    public decimal Sorszam { get; set; }
    public DateTime Datum_Tol { get; set; }
    public DateTime Datum_Ig { get; set; }
    public string Dozis { get; set; }
    public string Oep_TTT { get; set; }
    public string Oep_Nev { get; set; }
    public string Oep_Ksz { get; set; }
    public string Oep_Atc { get; set; }
    public string Hatoanyag { get; set; }
    public string Gyforma { get; set; }
    public string Adagmod { get; set; }
    public decimal Kodszam { get; set; }
    public string Perjel { get; set; }
    public string Euem_Pontok { get; set; }
    /// <summary>
    /// Like the other decimal fields, this defaults to 0 when unset, which cannot be told apart
    /// from an explicitly set zero.
    /// </summary>
    public decimal Euem_Szaz { get; set; }
    public string Eukiem_Pontok { get; set; }
    public decimal Eukiem_Szaz { get; set; }
    public decimal Hato_Meny { get; set; }
    public string Hato_Egys { get; set; }
    public decimal Oep_Kodszam { get; set; }
    public string Oep_Perjel { get; set; }
    public string Leiras { get; set; }
    public string EuTip { get; set; }
    public decimal Tam_Szaz { get; set; }
    public string Tam_Nev { get; set; }

    /// <summary>
    /// Unlike the decimal numeric fields in this class, this is an int, so it cannot hold values
    /// beyond the Int32 range.
    /// </summary>
    public int NaploSzam { get; set; }


    public string Torzsszam { get; set; }
    public string Kotet { get; set; }
}

/// <summary>
/// Each nested reference is null until assigned, so reading Egyseg.Tel1 before setting Egyseg
/// throws a NullReferenceException.
/// </summary>
public class SzakvelPrintClass
{
    public EgysegNyomtAdatokClass Egyseg { get; set; }
    public BetegNyomtAdatokClass Beteg { get; set; }
    public ReceptNyomtAdatokClass Recept { get; set; }



    public string OrvosNev_Pecset { get; set; }
    public string OrvosBeosztas { get; set; }
}
