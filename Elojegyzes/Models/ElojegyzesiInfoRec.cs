/*
 * Immutable record of eight values: six strings, a decimal perc and a DateTime kezd.
 */
using System;
using Elojegyzes.Models;
namespace Elojegyzes.Models
{
	public record ElojegyzesiInfoRec
		(string taj, string betegnev, string kezelonev, string tel,
		string email, string megnev, decimal perc, DateTime kezd);
}
