/*
 * Holds one row of user data as an immutable positional record. The row is keyed by a decimal
 * ID_KEZELO and carries name and password strings, flag fields, role text in two languages, a
 * modification timestamp, and SSO, SMS and email settings. The record has no members beyond its
 * parameters, so C# record rules give it value equality and with-expressions.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Bll.VwKezeloKarbC
{
    #region partial
    #endregion partial

    /// <summary>
    /// Equality compares every parameter, including PWD and the other password fields, and the
    /// generated ToString prints them all. StringLength only declares limits for validation; the
    /// constructor accepts longer strings.
    /// </summary>
    public record KezeloKarbCRec
    (

        decimal ID_KEZELO,
        [StringLength(6)]
        string BELEPOKOD,
        [StringLength(60)]
        string KEZELONEV,
        [StringLength(30)]
        string PWD,
        string AKTIVKEZELO,
        string KEZELOTIP,
        [StringLength(250)]
        string KEZELOBEOSZT,
        [StringLength(250)]
        string KEZELOBEOSZT_EN,
        DateTime MODDATUM,
        string AVBJOG,
        [StringLength(30)]
        string AVBKOD,
        [StringLength(30)]
        string AVBJELSZO,
        [StringLength(60)]
        string AVBJOGCIM,
        string PWD_KELL,
        [StringLength(15)]
        string ANTSZ,
        string BEKULDO_ORVOS,
        [StringLength(120)]
        string EMAIL,
        [StringLength(120)]
        string SZAKTERULET,
        [StringLength(50)]
        string SM_USER,
        [StringLength(50)]
        string SM_PWD,
        [StringLength(2)]
        string SAP_KOD,
        [StringLength(30)]
        string SZLATIP,
        [StringLength(30)]
        string SSO_ID,
        [StringLength(1)]
        string SSO_ADMIN,
        [StringLength(60)]
        string agazat,
        [StringLength(250)]
        string ELOJEGYZES_SMS,
        [StringLength(250)]
        string ELOJEGYZES_EMAIL,
        [StringLength(50)]
        string OJOTE_USER,
        [StringLength(50)]
        string OJOTE_PASSW,
        string orvos_azon_tip,
        string ELOJEGYZES,
        string NOTIFICATION
    )
        #region interfaces
        #endregion interfaces
    {
        #region methods
        #endregion methods
    }

}
