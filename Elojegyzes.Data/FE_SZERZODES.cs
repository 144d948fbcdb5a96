/*
 * An EF Core entity mapping one row of a wide table, with a required decimal primary key and many
 * optional decimal, date and text columns. The class is both the row type and its own
 * IEntityTypeConfiguration. Its Configure body is empty, so the mapping comes only from the [Key]
 * attribute and EF Core conventions. No navigation properties are declared, so the model links
 * none of the numeric columns, such as FI_MUNKAADO or FI_KEZELO, to another entity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_SZERZODES : IEntityTypeConfiguration<FE_SZERZODES>
    {
        /// <summary>
        /// The only key column. As a non-nullable decimal it holds 0 until assigned, and this class
        /// configures no value generation for it.
        /// </summary>
        [Key]
        public decimal ID_FE_SZERZODES { get; set; }
        public decimal? FI_MUNKAADO { get; set; }
        /// <summary>
        /// Under default naming each property maps to a column of the same name, so the lower-case
        /// fi_deviza keeps its casing as a column name.
        /// </summary>
        public string fi_deviza { get; set; }
        public string FI_AFA { get; set; }
        public decimal? FI_ELSZ_MOD { get; set; }
        public string KOD { get; set; }
        public DateTime? KOTES { get; set; }
        public DateTime? ERV_KEZD { get; set; }
        public DateTime? ERV_VEGE { get; set; }
        public string TIPUS { get; set; }
        public string ERVENYES_MOD { get; set; }
        public decimal? FELMONDAS_NAP { get; set; }
        public string TEMA { get; set; }
        public string TARGY { get; set; }
        public string FELELOS { get; set; }
        public string UGYINTEZO { get; set; }
        public string JOGI_UGYINTEZO { get; set; }
        public string PENZ_UGYINTEZO { get; set; }
        public string HIVATK_SZAM { get; set; }
        public decimal? FKEV { get; set; }
        public string FKSZAM { get; set; }
        public string FK_MEGNEV { get; set; }
        public string FIZMOD { get; set; }
        public decimal? ESEDEKESSEG { get; set; }
        public string PERIODUS { get; set; }
        public decimal? BRUTTO_PERIODUS { get; set; }
        public DateTime? UTSO_LETSZAM { get; set; }
        public decimal? NETTTO { get; set; }
        public decimal? AFA_ERT { get; set; }
        public decimal? BRUTTO { get; set; }
        public string ALLAPOT { get; set; }
        public string MEGJEGYZ { get; set; }
        public string LETREHOZO { get; set; }
        public DateTime? LETRAHOZVA { get; set; }
        public decimal? FI_FE_ALSZOLGALAT { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public DateTime? MODDATUM { get; set; }
        public string UGYINTEZO_EMAIL { get; set; }
        public string EMAIL_KULDES_PERIOD { get; set; }
        public string EMAIL_KULDES_PERIOD_MOD { get; set; }
        public string EMAIL_KULDES { get; set; }
        public DateTime? EMAIL_UTSO_DATUM { get; set; }
        /// <summary>
        /// Required by the interface; with an empty body it adds nothing to the model.
        /// </summary>
        public void Configure(EntityTypeBuilder<FE_SZERZODES> builder)
        {
        }
    }
}
