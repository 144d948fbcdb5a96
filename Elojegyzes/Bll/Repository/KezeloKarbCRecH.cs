/*
 * Holds one row of a maintenance record: 32 values taken in a fixed constructor order, with one
 * DateTime and all the others strings. StringLength attributes set maximum lengths on 23 of the
 * values, and the rest have no limit declared here.
 */
using Elojegyzes.Data;
using HtmlAgilityPack;
using LinqToDB;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Win32;
using QRCoder;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.Contracts;
using System.Reflection.Metadata;


namespace Elojegyzes.Bll.Repository
{
    #region karb

    /// <summary>
    /// Two instances are equal when all 32 values match. Positional properties are init-only, so a
    /// changed copy comes from a with-expression, and callers must pass the arguments in this exact
    /// order.
    /// </summary>
    public record KezeloKarbCRecH(
    string ID_KEZELO,
    [StringLength(6)] string BELEPOKOD,
    [StringLength(60)] string KEZELONEV,
    [StringLength(30)] string PWD,
    string AKTIVKEZELO,
    string KEZELOTIP,
    [StringLength(250)] string KEZELOBEOSZT,
    [StringLength(250)] string KEZELOBEOSZT_EN,
    DateTime MODDATUM,
    string AVBJOG,
    [StringLength(30)] string AVBKOD,
    [StringLength(30)] string AVBJELSZO,
    [StringLength(60)] string AVBJOGCIM,
    string PWD_KELL,

    [StringLength(15)] string ANTSZ,
    string BEKULDO_ORVOS,
    [StringLength(120)] string EMAIL,
    [StringLength(120)] string SZAKTERULET,
    [StringLength(50)] string SM_USER,
    [StringLength(50)] string SM_PWD,
    [StringLength(2)] string SAP_KOD,
    [StringLength(30)] string SZLATIP,
    [StringLength(30)] string SSO_ID,
    [StringLength(1)] string SSO_ADMIN,
    [StringLength(60)] string agazat,
    [StringLength(250)] string ELOJEGYZES_SMS,
    [StringLength(250)] string ELOJEGYZES_EMAIL,
    [StringLength(50)] string OJOTE_USER,
    [StringLength(50)] string OJOTE_PASSW,
    string orvos_azon_tip,
    string ELOJEGYZES,
    string NOTIFICATION);
    #endregion
}
