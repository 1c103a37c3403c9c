// Stand-in for the maker's price helper: a small working replacement reading the number and currency of a store price.
using System.Text.RegularExpressions;

namespace Herocraft.Utils.MoneyFormat
{
    public static class MoneyForMat
    {
        static string currency;
        public static string GetDescription() => currency;

        public static string GetValue(string storePrice)
        {
            string s = storePrice ?? "";
            Match m = Regex.Match(s, @"[0-9](?:[0-9.,\s]*[0-9])?");
            string t = s.Remove(m.Index, m.Length).Trim();
            currency = t == "$" ? "USD" : t == "€" ? "EUR" : t == "£" ? "GBP" : t.ToLower().Contains("руб") ? "RUB" : t;
            // A last ',' or '.' with one or two digits after it is the decimal point; other separators go.
            return Regex.Replace(Regex.Replace(m.Value, @"[.,](?=[0-9]{1,2}$)", "#"), "[^0-9#]", "").Replace('#', '.');
        }
    }
}
