/*
 * Declares a positional record that holds a flat set of values (decimals, strings and dates) with
 * no behaviour of its own, and takes them all through its constructor.
 */
using System;

namespace Elojegyzes.Models;

/// <summary>
/// Positional parameters become init-only properties, and equality compares every one of them.
/// ID_VIZSGALAT is the only decimal that cannot be null; the other decimals and all dates accept
/// null. A changed copy needs a with expression.
/// </summary>
public record FeszVizsgalatRec(decimal ID_VIZSGALAT, decimal? FI_UZEM, decimal? FI_MUNKAKOR, decimal? FI_MUNKAVALLALO, string JELLEG_KOD, decimal? FI_KEZELO, string PANASZ, string EREDMENY, string FELTETEL, string BNO, string DIAGNOZIS, string TERAPIA, string JAVASLAT, decimal? FI_HISTORY, decimal? JVER1, decimal? JVER2, decimal? BVER1, decimal? BVER2, decimal? PULZUS, decimal? TESTMAG, decimal? SULY, decimal? KOVETKEZO_HET, string MASOLT, string FIZET, DateTime? DATUM_E, DateTime? DATUM_V, DateTime? KOVETKEZO, string szoveg, string SZ_JOBB_NEKLUL, string SZ_BAL_NELKUL, string SZ_JOBB, string SZ_BAL, string VIZUS, string HALLAS, string VIZELET, string LENCSEVELJOBB, string LENCSEVELBAL, string LEGZESFUNKCIO, decimal? VERCUKOR, decimal? FI_BEOSZTAS, string SZJOBBNEKLULTAVOL, string SZ_BAL_NELKUL_TAVOL, string SZ_JOBB_TAVOL, string SZ_BAL_TAVOL, string LENCSEVELJOBBTAVOL, string LENCSEVELBALTAVOL, decimal? JOBB_DIOPTRIA, decimal? BAL_DIOPTRIA, string szoveg_lang, string FVC, string FEV1, string PEF, string FEV1_SZ, string jogsi_temp, string PALYAZOSZAM, string TORZSSZAM, string KULSOS);
