namespace AKT3.Classes.TextTools
{
    public static class StringUtils
    {
        public static bool IsDigitsOnly(string tekst)
        {
            foreach (char c in tekst)
                if (c < '0' || c > '9')
                    return false;
            return true;
        }
    }
}
