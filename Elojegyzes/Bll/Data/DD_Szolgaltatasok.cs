/*
 * Record pairing a decimal ID_V_TIPUS with the string MEGNEV; instances are immutable and compare
 * by value.
 */
namespace Elojegyzes.Bll.Data;

public record DD_Szolgaltatasok(decimal ID_V_TIPUS, string MEGNEV);
