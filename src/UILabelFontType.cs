/// <summary>
/// Global enum naming no members; defaults to 0.
/// </summary>
public enum UILabelFontType
{
}
