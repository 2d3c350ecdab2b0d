/// <summary>
/// Enum in the global namespace with no members; default is 0.
/// </summary>
public enum UILabelStrokeType
{
}
