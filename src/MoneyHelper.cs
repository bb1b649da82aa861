/*
 * Formats an amount with comma group separators whatever the device's locale, so 1234567 gives
 * 1,234,567.
 */
using System.Globalization;

public static class MoneyHelper
{
    public static string FormatMoney(long money)
    {
        return money.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
