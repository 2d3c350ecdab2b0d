/// <summary>
/// No members declared; a field of it starts at 0.
/// </summary>
public enum UILabelSizeType
{
}
