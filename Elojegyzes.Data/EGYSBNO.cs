/*
 * Entity keyed by IF_EGYSEG and IF_BNO that carries LATIN, AR and IF_AFA like EGYSBEAV, plus
 * optional decimal columns IF_BETEG, IF_DIAGNOZIS, IF_FESZBOKOTVIZSGALAT, IF_FESZFORM and
 * NOTDELETED.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class EGYSBNO : IEntityTypeConfiguration<EGYSBNO>
  {
        public string FELH_BEJELENT { get; set; }
        [Key]
        public decimal IF_EGYSEG { get; set; }
        [Key]
        public decimal IF_BNO { get; set; }
    public string LATIN { get; set; }
    public decimal? AR { get; set; }
    public string? IF_AFA { get; set; }
    /// <summary>
    /// Nullable and not marked [Key], so despite its name it is an ordinary column.
    /// </summary>
    public decimal? Id { get; set; }
    public decimal? IF_BETEG { get; set; }
    public decimal? IF_DIAGNOZIS { get; set; }
    public decimal? IF_FESZBOKOTVIZSGALAT { get; set; }
    public decimal? IF_FESZFORM { get; set; }
    public decimal? NOTDELETED { get; set; }

    /// <summary>
    /// Left empty, so the mapping comes only from annotations and EF conventions.
    /// </summary>
    public void Configure(EntityTypeBuilder<EGYSBNO> builder)
    {
    }
  }
}
