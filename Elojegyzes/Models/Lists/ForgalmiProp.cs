/*
 * Record holding Kezd and Vege with three flags; equality compares all five members.
 */
using System;

namespace Elojegyzes.Models.Lists
{
    public record ForgalmiProp(DateTime Kezd, DateTime Vege, bool Alklamas, bool Reszlet, bool param);
}
