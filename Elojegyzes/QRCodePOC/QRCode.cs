using System;
using System.Drawing;
using QRCoder;

namespace QRCodePOC
{
    /// <summary>
    /// Contains the code for QRCode.
    /// </summary>
    public class QRCode : AbstractQRCode, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QRCode"/> class.
        /// </summary>
        public QRCode() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="QRCode"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public QRCode(QRCodeData data)
           : base(data) { }

        /// <summary>
        ///   Gets a graphic as byte[]
        /// </summary>
        /// <param name="pixelsPerModule">
        ///   Size of each module in pixels
        /// </param>
        /// <returns>
        ///   Representation of the qr code in byte[] representation
        /// </returns>
        public byte[] GetGraphic(int pixelsPerModule)
        {
            // Uses black dark modules on a white background and always draws the quiet zones.
            return GetGraphic(pixelsPerModule, Color.Black, Color.White, true);
        }

        /// <summary>
        ///   Gets a graphic as byte[]
        /// </summary>
        /// <param name="pixelsPerModule">
        ///   Size of each module in pixels
        /// </param>
        /// <param name="darkColorHtmlHex">
        ///   Color of the dark modules in HTML hex code, e.g. #000000 for black
        /// </param>
        /// <param name="lightColorHtmlHex">
        ///   Color of the light modules in HTML hex code, e.g. #FFFFFF for white
        /// </param>
        /// <returns>
        ///   Representation of the qr code in byte[] representation
        /// </returns>
        public byte[] GetGraphic(
            int pixelsPerModule,
            string darkColorHtmlHex,
            string lightColorHtmlHex,
            bool drawQuietZones = true
        )
        {
            // Both strings are parsed before any rendering starts, so a malformed code throws here
            // and no image is produced. For example, "#FF8000" yields R=255, G=128, B=0. Named
            // colors such as "Red" are also accepted.
            var darkColor = ColorTranslator.FromHtml(darkColorHtmlHex);
            var lightColor = ColorTranslator.FromHtml(lightColorHtmlHex);
            return GetGraphic(pixelsPerModule, darkColor, lightColor, drawQuietZones);
        }

        /// <summary>
        ///   Gets a graphic as byte[]
        /// </summary>
        /// <param name="pixelsPerModule">
        ///   Size of each module in pixels
        /// </param>
        /// <param name="darkColor">
        ///   Color of the dark modules
        /// </param>
        /// <param name="lightColor">
        ///   Color of the light modules
        /// </param>
        /// <returns>
        ///   Representation of the qr code in byte[] representation
        /// </returns>
        public byte[] GetGraphic(
            int pixelsPerModule,
            Color darkColor,
            Color lightColor,
            bool drawQuietZones = true
        )
        {
            // Only the red, green and blue bytes are handed to PngByteQRCode, so any alpha in the
            // colors is not passed on. The renderer is not disposed: disposing it disposes the
            // QrCodeData it shares with this object, which a later call draws from again.
            PngByteQRCode qrCode = new PngByteQRCode(QrCodeData);
                return qrCode.GetGraphic(
                    pixelsPerModule,
                    new[] { darkColor.R, darkColor.G, darkColor.B },
                    new[] { lightColor.R, lightColor.G, lightColor.B },
                    drawQuietZones
                );
        }
    }
}
