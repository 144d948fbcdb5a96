/*
 * Maps the v_Kartonozottak_Egyseg view as a keyless entity type. Rows are read through queries
 * only; EF Core does not track them and cannot write them back. Most columns are strings and come
 * back exactly as the view returns them. Only BToNetto, Mennyiseg and the date and time columns
 * have numeric or temporal types, and all of those are nullable.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Read-only view (set v_Kartonozottak_Egysegs). Callers filter on DbId and sort by Datum, Ido.
/// </summary>
public class v_Kartonozottak_Egyseg : IEntityTypeConfiguration<v_Kartonozottak_Egyseg>
{
    /// <summary>
    /// DbId is the only non-nullable column. A NULL in the view's DbId column makes EF Core fail
    /// while materializing the row, while NULLs elsewhere just become null.
    /// </summary>
    public int DbId { get; set; }
    public string ToList_parm_konzoptki_character { get; set; }
    public string UsrName { get; set; }
    public string PalletA { get; set; }
    public string PalletB { get; set; }
    public string PalletCoCs { get; set; }
    public string PackagingConCs { get; set; }
    public string FrnaCsakLej { get; set; }
    public string LsiFirtAdat { get; set; }
    public string LsiLsLentAdat { get; set; }
    public string LsiAnyagminoVal { get; set; }
    public string Vonalkod { get; set; }
    public string Batch { get; set; }
    public string Anyag { get; set; }
    public string Anyagszoveg { get; set; }
    public string Bejegyzes { get; set; }
    public string Kozpontositott { get; set; }
    public string Lezarva { get; set; }
    /// <summary>
    /// BToNetto and Mennyiseg are decimal?, so sums or comparisons over them must handle rows where
    /// the view gives NULL.
    /// </summary>
    public decimal? BToNetto { get; set; }
    public decimal? Mennyiseg { get; set; }
    public string Me { get; set; }
    public string Tetolista { get; set; }
    public string What1 { get; set; }
    public string What2 { get; set; }
    public string Rte_menny_merete { get; set; }
    public string Rte_menny_egyseg { get; set; }
    public string As77_egyed1 { get; set; }
    public string As77_egyed2 { get; set; }
    public string As77_egyed3 { get; set; }
    public string As77_egyed4 { get; set; }
    public string DoTranszportMode { get; set; }
    public string DoTranszportNo { get; set; }
    public string TranszportModeSzoveg { get; set; }
    public string Uuid { get; set; }
    public string Eventtext { get; set; }
    /// <summary>
    /// Eventtimestamp is a full DateTime? of its own, separate from the Datum and Ido pair further
    /// down.
    /// </summary>
    public DateTime? Eventtimestamp { get; set; }
    public string Eventtype { get; set; }
    public string Token { get; set; }
    public string Error { get; set; }
    public string Z_Id { get; set; }
    public string Szin { get; set; }
    /// <summary>
    /// Datum and Ido are separate columns, so one moment needs both. For example, Datum 2 with Ido
    /// 08:30 and Datum 2 with Ido 14:00 are told apart only by Ido.
    /// </summary>
    public DateTime? Datum { get; set; }
    public TimeSpan? Ido { get; set; }
    public string Hmu_termelesi_ido { get; set; }
    public string Cyf_prueflos_id { get; set; }
    public string Hmu_akt_nyomt { get; set; }
    public string Hmu_min_fesztartaly_batch { get; set; }
    public string Hmu_max_fesztartaly_batch { get; set; }
    public string Flag_uzem { get; set; }
    public string Ellenoiz { get; set; }
    public string Lejaratikod { get; set; }
    public void Configure(EntityTypeBuilder<v_Kartonozottak_Egyseg> builder)
    {
        builder.HasNoKey();
        builder.ToView("v_Kartonozottak_Egyseg");
    }
}
