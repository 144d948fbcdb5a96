/*
 * Entity for _BNO rows, with a decimal key and many descriptive columns. Unlike the entities keyed
 * by an identity, this one has an empty Configure, so this class requests no identity strategy for
 * ID_BNO.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _BNO : IEntityTypeConfiguration<_BNO>
    {
        [Key]
        public decimal ID_BNO { get; set; }
        public decimal FI_BNOFA { get; set; }
        public string BNOKOD { get; set; }
        public string BNONEV { get; set; }
        public string BNONEM { get; set; }
        /// <summary>
        /// ALSOKORHAT and FELSOKORHAT are non-nullable ints, so every row stores both, as 0 if
        /// unset, and nothing here enforces any order between them.
        /// </summary>
        public int ALSOKORHAT { get; set; }
        public int FELSOKORHAT { get; set; }
        public string BNOERV { get; set; }
        public string ONKOLOGIA { get; set; }
        public string FODIAGNOZIS { get; set; }
        public string SAJAT { get; set; }
        /// <summary>
        /// FI_BNO_VALOS is a nullable int, while FI_BNOFA is a required decimal.
        /// </summary>
        public Nullable<int> FI_BNO_VALOS { get; set; }
        public string WMEMUTET { get; set; }
        public string FERTOZO { get; set; }
        public string REPERV { get; set; }
        public string X_TIPUS { get; set; }
        public string FNO { get; set; }
        public string MERTEKEGYS { get; set; }
        public string EGYSEG { get; set; }
        public string REP_3P { get; set; }
        public void Configure(EntityTypeBuilder<_BNO> builder)
        {
        }
    }
}
