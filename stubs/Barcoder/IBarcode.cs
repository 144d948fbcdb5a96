// Stand-in for the Barcoder package (not served here): the encoded symbol as a grid of modules.
namespace Barcoder
{
    /// <summary>An encoded barcode: a grid of dark (true) and light (false) modules.</summary>
    public interface IBarcode
    {
        /// <summary>The text that was encoded.</summary>
        string Content { get; }

        /// <summary>Width of the symbol in modules, quiet zones excluded.</summary>
        int Width { get; }

        /// <summary>Height of the symbol in modules (1 for a linear barcode).</summary>
        int Height { get; }

        /// <summary>Quiet zone (light modules) a renderer should leave on the left and right.</summary>
        int Margin { get; }

        /// <summary>True when the module at column x, row y is dark.</summary>
        bool At(int x, int y);
    }
}
