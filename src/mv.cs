using System.Globalization;

public static class mv
{
    public static string bdq(long money)
    {
        return money.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
