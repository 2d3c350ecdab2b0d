namespace PRIDALIN.DQ2
{
    /// <summary>
    /// What a screen is opened with; subclasses carry the content.
    /// </summary>
    public class UIRequest
    {
    }
}
