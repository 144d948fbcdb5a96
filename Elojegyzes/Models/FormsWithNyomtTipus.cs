/*
 * Holds form data: a positional record with one form's fields and its margins and paper size as
 * strings, a class with those margins as nullable integers, and a wrapper nesting two lists.
 */
namespace Elojegyzes.Models;
public record FormsWithNyomtTipus(int  Id_forms, decimal? Fi_egyseg, string Label, string NyTipusSzoveg, string Tipus, string Szures, string Archiv, int? Fi_tipus, string Mt, string Mb, string ML, string MR, string PaperW, string PaperH, string Lathato, string Tech, DateTime? Ervenyes, string Verzio, string Oriont, DateTime? Kezd, int? fi_header, int? fi_footer);

public class FormsMargins
{
   public int? Mt { get; set; }
   public int? Mb { get; set; }
   public int? Ml { get; set; }
   public int? Mr { get; set; }
   public int? Paperw {  get; set; }
   public int? Paperh {  get; set; }
   public string? Orientation {  get; set; }
}
public class nyomtatvanyTipus
{
   /// <summary>
   /// The two lists are reached one level down, through the nested NyTipus object held here.
   /// </summary>
   public NyTipus NyomtTipus { get; set; }
   public class NyTipus
   {
      public List<NyomtatvanyTipus> Nyomtatvanytipus { get; set; }
      public List<EgysegSelectMore> Egysegselectmore { get; set; }
   }
}
