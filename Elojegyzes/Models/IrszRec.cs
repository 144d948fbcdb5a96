/*
 * Record combining a decimal ID_IRSZ with string IRSZ and Hely values.
 */
namespace Elojegyzes.Models;
public record IrszRec(decimal ID_IRSZ, string IRSZ, string Hely);
