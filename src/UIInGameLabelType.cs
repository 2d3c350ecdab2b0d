/// <summary>
/// Global enum with no members; its default value is 0.
/// </summary>
public enum UIInGameLabelType
{
}
