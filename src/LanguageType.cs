/// <summary>
/// Selects the target language; with NONE, the language-checking generators return empty text.
/// </summary>
public enum LanguageType
{
    NONE = 0,
    JAVA = 1,
    CSHARP = 2,
}
