/*
 * Single-string record exposing Hely as an init-only property with value-based equality.
 */
namespace Elojegyzes.Models;
public record IrszToVaros(string Hely);
