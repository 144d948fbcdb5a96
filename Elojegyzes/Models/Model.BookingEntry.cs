/*
 * Declares a positional record inside the partial Model class, carrying four integer fields, two
 * text fields and two DateTime values.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Elojegyzes.Models
{
    public partial class Model
    {

        public record ElojegyzesRec(
        int Id,
        DateTime Idopont,
        string Statusz,
        int DolgozoId,
        string Felhaszn,
        int SzolgId,
        int Torol,
        DateTime Vege);

    }
}
