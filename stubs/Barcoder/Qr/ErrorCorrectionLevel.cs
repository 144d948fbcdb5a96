// Stand-in for the Barcoder package (not served here). Elojegyzes only names this namespace in a
// using line (AdminService.Doksi.cs) and calls no QR member, so no QR encoder is provided; QR codes
// in the project are made with QRCoder.
namespace Barcoder.Qr
{
    /// <summary>QR error-correction levels (L 7%, M 15%, Q 25%, H 30% of codewords restorable).</summary>
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }
}
