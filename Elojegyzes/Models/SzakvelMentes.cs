/*
 * Holds twelve values that are passed once to the constructor and exposed as init-only properties,
 * so they can be set only during construction, an object initializer or a with expression. Because
 * it is a record class, two instances compare equal when every property matches, and ToString
 * lists all twelve properties.
 */
using System;

namespace Elojegyzes.Models
{
    public record class SzakvelMentes
    {
        /// <summary>
        /// Parameter names are spelled exactly like the properties, so each assignment needs this.
        /// to reach the property rather than the parameter.
        /// </summary>
        public SzakvelMentes(string DrugTTT, decimal EsemId, decimal BetegId, decimal Fi_Bno, string Dozis, string Naploszam, DateTime Datum_Tol, DateTime Datum_Ig, string Fi_Eupontok, string Jogcim, string Pecset, string Bno)
        {
            this.DrugTTT = DrugTTT;
            this.EsemId = EsemId;
            this.BetegId = BetegId;
            this.Fi_Bno = Fi_Bno;
            this.Dozis = Dozis;
            this.Naploszam = Naploszam;
            this.Datum_Tol = Datum_Tol;
            this.Datum_Ig = Datum_Ig;
            this.Fi_Eupontok = Fi_Eupontok;
            this.Jogcim = Jogcim;
            this.Pecset = Pecset;
            this.Bno = Bno;
        }
        public string DrugTTT { get; init; }
        public decimal EsemId { get; init; }
        public decimal BetegId { get; init; }
        public decimal Fi_Bno { get; init; }
        public string Dozis { get; init; }
        public string Naploszam { get; init; }
        public DateTime Datum_Tol { get; init; }
        public DateTime Datum_Ig { get; init; }
        public string Fi_Eupontok { get; init; }
        public string Jogcim { get; init; }
        public string Pecset { get; init; }
        public string Bno { get; init; }
    }
}
