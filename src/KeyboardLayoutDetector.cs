using System.Globalization;

/// <summary>
/// Guesses the keyboard layout from the system's input language: French (France, Belgium,
/// Luxembourg, Monaco) and Belgian Dutch type on AZERTY, the QWERTZ languages fall under Other,
/// and the rest on QWERTY.
/// </summary>
public static class KeyboardLayoutDetector
{
    public static KeyboardLayout DetectKeyboardLayout()
    {
        string name = CultureInfo.CurrentCulture.Name;
        switch (name)
        {
            case "fr-FR": case "fr-BE": case "fr-LU": case "fr-MC": case "nl-BE":
                return KeyboardLayout.AZERTY;
        }
        switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
        {
            case "de": case "cs": case "sk": case "hu": case "sl": case "hr":
                return KeyboardLayout.Other;
        }
        return KeyboardLayout.QWERTY;
    }
}
