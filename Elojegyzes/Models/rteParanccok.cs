/*
 * Holds helper entries: a class filled through its constructor, a wrapper nesting a list of them
 * beside a JSON string, a record with an Id and three of their fields, and a record of raw bytes.
 */
namespace Elojegyzes.Models;
public class RteSeged
{
   public RteSeged(string Kiiras, string Vnev, string Mezo, string Teszt, string Tipus)
   {
      this.Kiiras = Kiiras;
      this.Vnev = Vnev;
      this.Mezo = Mezo;
      this.Teszt = Teszt;
      this.Tipus = Tipus;
   }
   public string Kiiras { get; set; }
   public string Vnev { get; set; }   
   public string Mezo { get; set; }
   public string Teszt { get; set; }
   public string Tipus { get; set; }
}
public class RteSegedMain
{
   public rteSegedMain RteSeged { get; set; }
   public class rteSegedMain
   {
      public List<RteSeged> rteSeged { get; set; }
      public string rteSegedJson { get; set; }
   }
}
public record RteSegedRec(int Id, string Kiiras, string Vnev, string Tipus);
public record FormsLoadByte(byte[] Bytes);
