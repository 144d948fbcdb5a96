// Stand-in for the Barcoder package (not served here): what a renderer offers.
namespace Barcoder.Renderer
{
    /// <summary>Writes an encoded barcode to a stream in some image format.</summary>
    public interface IRenderer
    {
        void Render(IBarcode barcode, Stream outputStream);
    }
}
