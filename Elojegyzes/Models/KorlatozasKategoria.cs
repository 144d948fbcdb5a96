/*
 * Defines KorlatozasKategoria, a two-string record, and a wrapper whose nested Korl holds
 * KorlatozasTipus and KorlatozasKategoria lists.
 */
using System.Collections.Generic;

namespace Elojegyzes.Models;

public record KorlatozasKategoria(string Kat, string Nev);
public class KorlatozasHelper
{
    public Korl korl { get; set; }
    public class Korl
    {
        public List<KorlatozasTipus> korlatozasTipus { get; set; }
        public List<KorlatozasKategoria> korlatozasKategoria { get; set; }
    }
}
