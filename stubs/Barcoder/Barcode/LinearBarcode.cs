// Stand-in for the Barcoder package (not served here): a one-row (linear) symbol.
namespace Barcoder.Barcode
{
    /// <summary>A linear barcode: one row of modules, the same for every y.</summary>
    public sealed class LinearBarcode : IBarcode
    {
        private readonly bool[] _modules;

        public LinearBarcode(string content, bool[] modules, int margin)
        {
            Content = content;
            _modules = modules ?? throw new ArgumentNullException(nameof(modules));
            Margin = margin;
        }

        public string Content { get; }
        public int Width => _modules.Length;
        public int Height => 1;
        public int Margin { get; }

        public bool At(int x, int y) => x >= 0 && x < _modules.Length && _modules[x];
    }
}
