/// <summary>
/// Two colour names, White first, so White is the default.
/// </summary>
public enum UILabelColorType
{
    White,
    WaterBlue
}
