/// <summary>
/// Nomes dos botões do Input Manager usados pelo código.
/// </summary>
public static class CyveviaInputConstants
{
    public const string strScreenshot = "Screenshot";
}
