/*
 * Declares four positional record classes used as flat data rows; each record gets a constructor,
 * init-only properties and value-based equality from its declaration alone.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

namespace Elojegyzes.Bll;

/// <summary>
/// Among the value-type fields, only FI_KEZELO and KIALLITAS may be null.
/// </summary>
public record class EesztBeutaloListRec(decimal ID_EESZT_BEUTALO, decimal FI_HISTORY, decimal FI_BETEG, decimal? FI_KEZELO, string ALLAPOT, string BEUTALOAZONOSITO, DateTime? KIALLITAS, string ELLINTNEV, string ELLEGYSNEV, string KEZELONEV, string EESZT_ID, string EESZT_VERSION, string EESZT_INTEGRATIONID);
public record class IntezmenyValaszto_EgysegekRec(decimal ID_EESZT_EUSZOLG_ENGEDELY_PUBLIKUS, string SZERVEZETI_EGYSEG_KOD, string SZERVEZETI_EGYSEG_NEV, string SZAKMA_KOD, string SZAKMA_NEV);
public record class IntezmenyValaszto_IntezmenyekRec(decimal ID_EESZT_EUSZOLG_PUBLIKUS, string EUSZOLG_AZONOSITO, string KOZPONTITORZS_NEV, string SZEKHELY_MEGYE, string SZEKHELY_IRSZ, string SZEKHELY_TELEPULES, string SZEKHELY_CIM);
/// <summary>
/// Equality compares both members, so records with the same ID_MUNKAADO but different Nev are
/// unequal.
/// </summary>
public record class BetegMkhelyKeres_CegRec(decimal ID_MUNKAADO, string Nev);
