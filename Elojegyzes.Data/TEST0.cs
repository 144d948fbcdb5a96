/*
 * Maps one TEST0 row keyed by the decimal TESTID. Configure is empty, so the primary key comes
 * only from the [Key] attribute, and column names, types and nullability follow the property
 * declarations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System;
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class TEST0 : IEntityTypeConfiguration<TEST0>
    {

       [Key]
        public decimal TESTID { get; set; }
        public string MEGNEVEZES { get; set; }
        public string ROVNEV { get; set; }
        public string JELZES { get; set; }
        public string VSOR { get; set; }
        /// <summary>
        /// The FI_ members here are nullable decimals with no relationship configured, so EF Core
        /// treats them as plain values and never loads related rows for them.
        /// </summary>
        public Decimal? FI_EGYSEG { get; set; }
        public Decimal? OLD_ID { get; set; }
        public string HAZI_KERHETI { get; set; }
        public string kommkod { get; set; }
        public Decimal? fi_beav { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public string AKTIV { get; set; }
        public string EGYEDI { get; set; }
        public Decimal? FI_CSOPORT { get; set; }
        public string SURGOS { get; set; }
        public Decimal? ID_MINTAEDENY { get; set; }
        public string idegen_kod { get; set; }
        public Decimal? FI_TEST0_CSOPORTOK { get; set; }
        public string BOVITETTNEV { get; set; }

        /// <summary>
        /// Adds no mapping; anything beyond the attributes and conventions, such as an identity on
        /// TESTID, would have to be declared here.
        /// </summary>
        public void Configure(EntityTypeBuilder<TEST0> builder)
        {
            
        }
    }
}
