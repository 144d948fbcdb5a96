// Stand-in for the Barcoder package (not served here): draws an encoded barcode as SVG, one
// rectangle per run of dark modules.
using System.Globalization;
using System.Text;

namespace Barcoder.Renderer.Svg
{
    /// <summary>Drawing options; null means the defaults.</summary>
    public sealed class SvgRendererOptions
    {
        /// <summary>Width of one module in SVG user units.</summary>
        public double ModuleSize { get; set; } = 1;

        /// <summary>Bar height of a linear barcode in SVG user units.</summary>
        public double BarHeight { get; set; } = 50;

        /// <summary>Colour of the dark modules.</summary>
        public string Foreground { get; set; } = "#000000";

        /// <summary>Background colour; null or empty leaves the background transparent.</summary>
        public string Background { get; set; } = "#ffffff";
    }

    /// <summary>Renders an <see cref="IBarcode"/> as an SVG document.</summary>
    public sealed class SvgRenderer : IRenderer
    {
        private readonly SvgRendererOptions _options;

        public SvgRenderer(SvgRendererOptions options)
        {
            _options = options ?? new SvgRendererOptions();
        }

        /// <summary>
        /// Writes the SVG to <paramref name="outputStream"/> (UTF-8, no byte order mark). The
        /// stream is flushed and left open, positioned after the written text.
        /// </summary>
        public void Render(IBarcode barcode, Stream outputStream)
        {
            if (barcode == null)
                throw new ArgumentNullException(nameof(barcode));
            if (outputStream == null)
                throw new ArgumentNullException(nameof(outputStream));

            double module = _options.ModuleSize;
            bool linear = barcode.Height == 1;
            double rowHeight = linear ? _options.BarHeight : module;
            int columns = barcode.Width + 2 * barcode.Margin;
            int marginRows = linear ? 0 : barcode.Margin;
            double width = columns * module;
            double height = barcode.Height * rowHeight + 2 * marginRows * module;

            var sb = new StringBuilder();
            sb.Append("<svg xmlns=\"http://www.w3.org/2000/svg\" version=\"1.1\"")
              .Append(" viewBox=\"0 0 ").Append(Num(width)).Append(' ').Append(Num(height)).Append('"')
              .Append(" shape-rendering=\"crispEdges\">\n");

            if (!string.IsNullOrEmpty(_options.Background))
                sb.Append("<rect x=\"0\" y=\"0\" width=\"").Append(Num(width)).Append("\" height=\"").Append(Num(height))
                  .Append("\" fill=\"").Append(_options.Background).Append("\"/>\n");

            sb.Append("<g fill=\"").Append(_options.Foreground).Append("\">\n");
            for (int y = 0; y < barcode.Height; y++)
            {
                double top = marginRows * module + y * rowHeight;
                int x = 0;
                while (x < barcode.Width)
                {
                    if (!barcode.At(x, y))
                    {
                        x++;
                        continue;
                    }
                    int start = x;
                    while (x < barcode.Width && barcode.At(x, y))
                        x++;
                    sb.Append("<rect x=\"").Append(Num((start + barcode.Margin) * module))
                      .Append("\" y=\"").Append(Num(top))
                      .Append("\" width=\"").Append(Num((x - start) * module))
                      .Append("\" height=\"").Append(Num(rowHeight)).Append("\"/>\n");
                }
            }
            sb.Append("</g>\n</svg>\n");

            using (var writer = new StreamWriter(outputStream, new UTF8Encoding(false), 4096, leaveOpen: true))
            {
                writer.Write(sb.ToString());
                writer.Flush();
            }
        }

        private static string Num(double v) => v.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
