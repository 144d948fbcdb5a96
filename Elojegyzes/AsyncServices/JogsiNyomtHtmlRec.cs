namespace Elojegyzes.AsyncServices;

/// <summary>
/// A stored driving-licence fitness form (DocumentServiceAsync.GetJogsiNyomtHtml): its HTML and the
/// paper image of the exam request it belongs to (PAPIR.KEP; null when there is none).
/// </summary>
public record JogsiNyomtHtmlRec(string Html, byte[] Kep);
