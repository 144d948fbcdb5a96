/*
 * Maps a wide row keyed by ID_MUNKAADO, made mostly of optional text columns plus a few nullable
 * dates and decimals; Configure adds nothing, so every column name comes from its property name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elojegyzes.Data.Entities
{
    public class FE_MUNKAADO : IEntityTypeConfiguration<FE_MUNKAADO>
    {
        [Key]
        public decimal ID_MUNKAADO { get; set; }
        public string MUNKAADO_NEVE { get; set; }
        /// <summary>
        /// Column names follow property names by convention, so the casing here and in szerzodes_e,
        /// fe_azonosito and archiv must stay as it is unless the column is mapped explicitly.
        /// </summary>
        public string kAPCSOLATTARTO { get; set; }
        public string TELEFON1 { get; set; }
        public string TELEFON2 { get; set; }
        public string EMAIL1 { get; set; }
        public string EMAIL2 { get; set; }
        public string FI_KOD { get; set; }
        /// <summary>
        /// Both are nullable; the model does not relate szerzodes_e to szerzodes_v.
        /// </summary>
        public DateTime? szerzodes_e { get; set; }
        public DateTime? szerzodes_v { get; set; }
        public string IRSZ { get; set; }
        public string CIM { get; set; }
        public string VAROS { get; set; }
        public string ADOSZAM { get; set; }
        public string EMAIL { get; set; }
        public string KAP_BEOSZT { get; set; }
        public string KAP_TEL { get; set; }
        public string KAP_EMAIL { get; set; }
        /// <summary>
        /// AGAZAT and FI_AGAZAT are separate text columns, and neither is linked to another table
        /// in this model.
        /// </summary>
        public string AGAZAT { get; set; }
        public string fe_azonosito { get; set; }
        public string FI_AGAZAT { get; set; }
        public string archiv { get; set; }
        /// <summary>
        /// A nullable decimal, unlike the text FI_KOD above; no relationship is declared for
        /// either.
        /// </summary>
        public decimal? FI_KEZELO { get; set; }
        public DateTime? MODDATUM { get; set; }
        public string LEV_NEV { get; set; }
        public string LEV_CIM { get; set; }
        public string LEV_EMAIL { get; set; }
        public string VEZETO { get; set; }
        public string VEZETO_EMAIL { get; set; }
        public string VEZETO_TEL { get; set; }
        public string UGYINT { get; set; }
        public string UGYINT_EMAIL { get; set; }
        public string UGYINT_TEL { get; set; }
        public string BANK { get; set; }
        public string BANK_SZ { get; set; }
        public string CEGJEGYZEK { get; set; }
        public string MEGJ { get; set; }
        public string FIZETI {  get; set; }
        public string BUKRS {  get; set; }
        public string IDEGENKOD { get; set; }

        public void Configure(EntityTypeBuilder<FE_MUNKAADO> builder)
        {
        }
    }
}
