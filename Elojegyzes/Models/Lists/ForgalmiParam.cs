/*
 * Record grouping an id, orvos and jelleg with kezd, vege and three flags.
 */
using System;

namespace Elojegyzes.Models.Lists
{
    public record ForgalmiParam(int id, string orvos, string jelleg, DateTime kezd, DateTime vege, bool reszlet, bool alkalmas, bool param);
}
