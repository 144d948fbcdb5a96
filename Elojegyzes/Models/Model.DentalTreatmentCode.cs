using LinqToDB.Mapping;

namespace Elojegyzes.Models;

public partial class Model
{
	/// <summary>
	/// Every string property starts as null despite default!, which only silences the nullability
	/// warning, so callers must null-check fields a query did not set. ERV is the exception: left
	/// unset it reads as DateTime.MinValue, not null, so an "is there a validity date" test must
	/// check both. Record equality compares every field, so two entries with the same ID_BEAVFOG
	/// but any differing column are not equal.
	/// </summary>
	public record BeavFogRec
	{
		/// <summary>
		/// Azonosító
		/// </summary>
		public long   ID_BEAVFOG      { get; init; } = default!;
		
		/// <summary>
		/// Kód
		/// </summary>
		public string KOD             { get; init; } = default!;
		
		/// <summary>
		/// Pont
		/// </summary>
		public long?  PONT            { get; init; }
		
		/// <summary>
		/// Név
		/// </summary>
		public string NEV             { get; init; } = default!;
		
		/// <summary>
		/// Jel
		/// </summary>
		public string JEL             { get; init; } = default!;
		
		/// <summary>
		/// Max1
		/// </summary>
		public long?  MAX1            { get; init; } = default!;
		
		/// <summary>
		/// Fog
		/// </summary>
		public string FOG             { get; init; } = default!;
		
		/// <summary>
		/// Kizáró1
		/// </summary>
		public string KIZARO1         { get; init; } = default!;
		
		/// <summary>
		/// Kizáró2
		/// </summary>
		public string KIZARO2         { get; init; } = default!;
		
		/// <summary>
		/// Kizáró3
		/// </summary>
		public string KIZARO3         { get; init; } = default!;
		
		/// <summary>
		/// Kizáró4
		/// </summary>
		public string KIZARO4         { get; init; } = default!;
		
		/// <summary>
		/// Kizáró5
		/// </summary>
		public string KIZARO5         { get; init; } = default!;
		
		/// <summary>
		/// Kizáró6
		/// </summary>
		public string KIZARO6         { get; init; } = default!;
		
		/// <summary>
		/// Kell1
		/// </summary>
		public string KELL1           { get; init; } = default!;
		
		/// <summary>
		/// Kell2
		/// </summary>
		public string KELL2           { get; init; } = default!;
		
		/// <summary>
		/// Kell3
		/// </summary>
		public string KELL3           { get; init; } = default!;
		/// <summary>
		/// The KELL fields stop at four while the KIZARO fields run to six and the T fields to
		/// twenty-nine, so code walking these numbered groups needs a separate count for each.
		/// </summary>
		public string KELL4           { get; init; } = default!;
		/// <summary>
		/// BNO-kell
		/// </summary>
		public string BNOKELL         { get; init; } = default!;
		
		/// <summary>
		/// Leírás
		/// </summary>
		public string LEIRAS          { get; init; } = default!;
		
		/// <summary>
		/// Ik_hónap
		/// </summary>
		public long?  IK_HONAP        { get; init; } = default!;
		
		/// <summary>
		/// IK_menny
		/// </summary>
		public long?  IK_MENNY       { get; init; } = default!;
		
		/// <summary>
		/// IK_tan
		/// </summary>
		public long?  IK_TANEV        { get; init; } = default!;
		
		/// <summary>
		/// Evesstat
		/// </summary>
		public long?  EVESSTAT        { get; init; } = default!;
		
		/// <summary>
		/// ERV
		/// </summary>
		public DateTime? ERV              { get; init; } = DateTime.MinValue;
		
		/// <summary>
		/// BNO
		/// </summary>
		public string BNO             { get; init; } = default!;
		
		/// <summary>
		/// Jelölés
		/// </summary>
		public string JELOLES         { get; init; } = default!;
		
		/// <summary>
		/// Szint
		/// </summary>
		public string SZINT           { get; init; } = default!;
		
		/// <summary>
		/// Tétel 1
		/// </summary>
		public string T01             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 2
		/// </summary>
		public string T02             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 3
		/// </summary>
		public string T03             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 04
		/// </summary>
		public string T04             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 05
		/// </summary>
		public string T05             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 06
		/// </summary>
		public string T06             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 07
		/// </summary>
		public string T07             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 08
		/// </summary>
		public string T08             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 09
		/// </summary>
		public string T09             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 10
		/// </summary>
		public string T10             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 11
		/// </summary>
		public string T11             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 12
		/// </summary>
		public string T12             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 13
		/// </summary>
		public string T13             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 14
		/// </summary>
		public string T14             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 15
		/// </summary>
		public string T15             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 16
		/// </summary>
		public string T16             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 17
		/// </summary>
		public string T17             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 18
		/// </summary>
		public string T18             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 19
		/// </summary>
		public string T19             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 20
		/// </summary>
		public string T20             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 21
		/// </summary>
		public string T21             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 22
		/// </summary>
		public string T22             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 23
		/// </summary>
		public string T23             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 24
		/// </summary>
		public string T24             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 25
		/// </summary>
		public string T25             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 26
		/// </summary>
		public string T26             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 27
		/// </summary>
		public string T27             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 28
		/// </summary>
		public string T28             { get; init; } = default!;
		
		/// <summary>
		/// Tétel 29
		/// </summary>
		public string T29             { get; init; } = default!;
		
		/// <summary>
		/// Minidő
		/// </summary>
		public long?  MINIDO          { get; init; } = default!;
		
		/// <summary>
		/// Archiv
		/// </summary>
		public string ARCHIV          { get; init; } = default!;
		/// <summary>
		/// Terület kat
		/// </summary>
		public string TERKAT          { get; init; } = default!;
	}

	/// <summary>
	/// A positional record compares by Kod alone, so instances with the same Kod are equal and
	/// collapse in Distinct or a HashSet. String equality here is ordinal and case-sensitive, so
	/// "a" and "A" stay distinct filter values.
	/// </summary>
	public record FogTerkat(string Kod)
	{
		//Filtereléshez
	}

	/// <summary>
	/// Positional parameters become properties with exactly these names, so bnoNev stays lower-case
	/// while Id_BNO and Bnokod do not; name-based mapping or serialisation sees them as written.
	/// Id_BNO is decimal, unlike the long ID_BEAVFOG, so joining the two needs a conversion.
	/// </summary>
	public partial record FogBNORec(decimal Id_BNO, string Bnokod, string bnoNev)
	{

	}
}
