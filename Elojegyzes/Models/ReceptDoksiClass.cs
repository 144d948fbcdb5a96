/*
 * Holds five strings copied from constructor arguments into PascalCase properties. The names
 * differ between the two sides, for example extracode is stored in ExtrCode and barcode in
 * BarCode.
 */
namespace Elojegyzes.Models
{
    public class ReceptDoksiClass
    {
        public ReceptDoksiClass(string header,
                                string content,
                                string barcode,
                                string extracode,
                                string barCodeNumber)
        {
            // No this. prefix is needed here, because each parameter name differs in case or
            // spelling from its property.
            Header = header;
            Content = content;
            BarCode = barcode;
            ExtrCode = extracode;
            BarCodeNumber = barCodeNumber;
        }

        public string Header { get; set; }
        public string Content { get; set; }
        public string BarCode { get; set; }
        public string ExtrCode { get; set; }
        public string BarCodeNumber { get; set; }
    }
}
