/*
 * An EF Core entity for a wide table of text columns under a database-generated ID_FOGTERKEP. Most
 * columns come in pairs of a value and a _jel companion, set out at fixed numbered positions. A
 * second set holds only _jel columns under an s prefix with the same numbering. DATUM, FI_KEZELO
 * and FI_HISTORY are non-nullable, so they get defaults rather than null when unset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FOGTERKEP : IEntityTypeConfiguration<FOGTERKEP>
    {
        /// <summary>
        /// felso, quad1 to quad4 and also each have a _jel companion like the numbered f columns,
        /// giving six pairs outside the numbered set.
        /// </summary>
        public string felso { get; set; }
        public string felso_jel { get; set; }
        public string quad1 { get; set; }
        public string quad1_jel { get; set; }
        public string quad2 { get; set; }
        public string quad2_jel { get; set; }
        public string quad3 { get; set; }
        public string quad3_jel { get; set; }
        public string quad4 { get; set; }
        public string quad4_jel { get; set; }
        /// <summary>
        /// The f numbers have two digits: the first runs from 1 to 4 and the second from 1 to 8.
        /// That gives 32 positions, from f11 to f18 through f41 to f48, with no f19 or f20. Each
        /// position has a value column and a _jel column, so there are 64 properties.
        /// </summary>
        public string f11 { get; set; }
        public string f11_jel { get; set; }
        public string f12 { get; set; }
        public string f12_jel { get; set; }
        public string f13 { get; set; }
        public string f13_jel { get; set; }
        public string f14 { get; set; }
        public string f14_jel { get; set; }
        public string f15 { get; set; }
        public string f15_jel { get; set; }
        public string f16 { get; set; }
        public string f16_jel { get; set; }
        public string f17 { get; set; }
        public string f17_jel { get; set; }
        public string f18 { get; set; }
        public string f18_jel { get; set; }
        public string f21 { get; set; }
        public string f21_jel { get; set; }
        public string f22 { get; set; }
        public string f22_jel { get; set; }
        public string f23 { get; set; }
        public string f23_jel { get; set; }
        public string f24 { get; set; }
        public string f24_jel { get; set; }
        public string f25 { get; set; }
        public string f25_jel { get; set; }
        public string f26 { get; set; }
        public string f26_jel { get; set; }
        public string f27 { get; set; }
        public string f27_jel { get; set; }
        public string f28 { get; set; }
        public string f28_jel { get; set; }
        public string f31 { get; set; }
        public string f31_jel { get; set; }
        public string f32 { get; set; }
        public string f32_jel { get; set; }
        public string f33 { get; set; }
        public string f33_jel { get; set; }
        public string f34 { get; set; }
        public string f34_jel { get; set; }
        public string f35 { get; set; }
        public string f35_jel { get; set; }
        public string f36 { get; set; }
        public string f36_jel { get; set; }
        public string f37 { get; set; }
        public string f37_jel { get; set; }
        public string f38 { get; set; }
        public string f38_jel { get; set; }
        public string f41 { get; set; }
        public string f41_jel { get; set; }
        public string f42 { get; set; }
        public string f42_jel { get; set; }
        public string f43 { get; set; }
        public string f43_jel { get; set; }
        public string f44 { get; set; }
        public string f44_jel { get; set; }
        public string f45 { get; set; }
        public string f45_jel { get; set; }
        public string f46 { get; set; }
        public string f46_jel { get; set; }
        public string f47 { get; set; }
        public string f47_jel { get; set; }
        public string f48 { get; set; }
        public string f48_jel { get; set; }
        public string also { get; set; }
        public string also_jel { get; set; }
        /// <summary>
        /// EF Core finds the [Key] attribute wherever the property is declared, so its place in the
        /// middle of the class makes no difference.
        /// </summary>
        [Key]
        public decimal ID_FOGTERKEP { get; set; }
        /// <summary>
        /// If DATUM is never assigned, it holds DateTime.MinValue rather than null, and that value
        /// is sent on insert.
        /// </summary>
        public DateTime DATUM { get; set; }
        /// <summary>
        /// FI_KEZELO and FI_HISTORY fall back to 0 when unset, and no relationship is configured
        /// for either.
        /// </summary>
        public decimal FI_KEZELO { get; set; }
        public decimal FI_HISTORY { get; set; }
        public string FI_FOGERZEKENYSEG { get; set; }
        public string FI_FOGSZIN { get; set; }
        /// <summary>
        /// The s columns reuse the 32 numbers of the f columns but each has only a _jel column. An
        /// s column and the f column with the same number are separate, and nothing here keeps them
        /// in step.
        /// </summary>
        public string s11_jel { get; set; }
        public string s12_jel { get; set; }
        public string s13_jel { get; set; }
        public string s14_jel { get; set; }
        public string s15_jel { get; set; }
        public string s16_jel { get; set; }
        public string s17_jel { get; set; }
        public string s18_jel { get; set; }
        public string s21_jel { get; set; }
        public string s22_jel { get; set; }
        public string s23_jel { get; set; }
        public string s24_jel { get; set; }
        public string s25_jel { get; set; }
        public string s26_jel { get; set; }
        public string s27_jel { get; set; }
        public string s28_jel { get; set; }
        public string s31_jel { get; set; }
        public string s32_jel { get; set; }
        public string s33_jel { get; set; }
        public string s34_jel { get; set; }
        public string s35_jel { get; set; }
        public string s36_jel { get; set; }
        public string s37_jel { get; set; }
        public string s38_jel { get; set; }
        public string s41_jel { get; set; }
        public string s42_jel { get; set; }
        public string s43_jel { get; set; }
        public string s44_jel { get; set; }
        public string s45_jel { get; set; }
        public string s46_jel { get; set; }
        public string s47_jel { get; set; }
        public string s48_jel { get; set; }
        public void Configure(EntityTypeBuilder<FOGTERKEP> builder)
        {
            // Once applied, this makes the key an identity with seed 1 and step 1. A key left at 0
            // is omitted on insert, and EF Core fills in the generated value after SaveChanges.
            builder.Property(t => t.ID_FOGTERKEP).UseIdentityColumn(1, 1);
        }
    }
}
