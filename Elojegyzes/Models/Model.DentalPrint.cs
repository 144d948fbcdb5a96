/*
 * Nests two immutable positional records in the partial Model class; the records compare by value,
 * not by reference.
 */
using System;
using LinqToDB;
using Elojegyzes.Models;
using LinqToDB.Mapping;
using System.Security.Cryptography;

namespace Elojegyzes.Models
{
    public partial class Model
    {

        public record NyomtatBNOFogRec(
            string BnoKod, string BnoNev);

        /// <summary>
        /// Menny is the only int field; all the other fields are strings.
        /// </summary>
        public record NyomtatBeavFogRec(
            string WHOkod, string WHONev, int Menny, string Felszin, string Fogszam, string Megnev);

    }
}
