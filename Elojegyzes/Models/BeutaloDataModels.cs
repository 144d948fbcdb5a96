using System.Collections.Generic;

namespace Elojegyzes.Models;

/// <summary>Labor beutaló adatok</summary>
public record LaborBeutaloDataRec(BeutaloRec Beutalo, List<DiagnosisBnoItem> Bnos, int[] VizsgIds, string BekuldoNev = "");

/// <summary>Diagnózis BNO kód és név</summary>
public record DiagnosisBnoItem(int Id, string Kod, string Nev);

/// <summary>RTG beutaló adatok</summary>
public record RtgBeutaloDataRec(BeutaloRec Beutalo, List<DiagnosisBnoItem> Bnos, int[] VizsgIds, string BekuldoNev = "", string Kerszov = "");

/// <summary>Labor csoport vizsgálat lookup record</summary>
public record CsopLabVizsgRec(
    decimal Id_Csoport,
    decimal? Fi_Egyseg,
    string Megnev,
    decimal? Elevul);

/// <summary>Labor csoport vizsgálat tagokhoz rendelés record</summary>
public record CsopLabVizsgTagokRec(
    decimal? Testid);
