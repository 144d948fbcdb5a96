/*
 * Holds ten optional values: two nullable DateTime fields, six nullable strings and two nullable
 * bools, each settable on its own and null by default.
 */
using System;

namespace Elojegyzes.Models
{
	public class EesztKommListSzuroClass
	{
		public DateTime? Kezd { get; set; }
		public DateTime? Vege { get; set; }
		public string? Nev { get; set; }
		public string? BelepoKod { get; set; }
		public string? Modul { get; set; }
		public string? HibaLeiras { get; set; }
		public string? BelsoKod { get; set; }
		public string? Fuggveny { get; set; }
		/// <summary>
		/// Being bool?, each flag has three states: true, false or null.
		/// </summary>
		public bool? Hibas { get; set; }
		public bool? Kuldendo { get; set; }
	}
}
