/*
 * Record of two strings, NEV and ARCHIV, stored as given without validation and compared by value.
 */
namespace Elojegyzes.Bll.Data;
public record DD_KozterekJellegRec(string NEV, string ARCHIV);
