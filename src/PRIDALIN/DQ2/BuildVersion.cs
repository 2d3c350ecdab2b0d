/*
 * The build number as a constant, and again with a leading "v".
 */
namespace PRIDALIN.DQ2
{
    public static class BuildVersion
    {
        public const string VERSION = "0.9.2";

        public static string VersionString
        {
            get { return "v" + VERSION; }
        }
    }
}
