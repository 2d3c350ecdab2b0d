namespace PRIDALIN.DQ2
{
    public static class Extensions
    {
        public static bool IsNullOrEmpty<T>(this T[] array)
        {
            return array == null || array.Length == 0;
        }
    }
}
