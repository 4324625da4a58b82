using UnityEngine;

/// <summary>
/// Static pass-through to UniClipboard so callers don't depend on the platform board.
/// </summary>
public class TextHelper {
    public static void CopyToPasteboard(string text)
    {
        UniClipboard.SetText(text);
    }

    public static string GetTextFromPasteboard()
    {
        return UniClipboard.GetText();
    }
}
