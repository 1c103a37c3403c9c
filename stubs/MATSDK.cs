// Stand-in for the MAT (Mobile App Tracking) SDK: not the real SDK; it prints what it is sent.
using static System.FormattableString;
using C = System.Console;

namespace MATSDK
{
    public static class MATBinding
    {
        public static void Init(string id, string key) => C.WriteLine("MAT.Init " + id + " " + key);
        public static void MeasureSession() => C.WriteLine("MAT.MeasureSession");

        /// <summary>
        /// This only prints the event and its items, while the MAT SDK sends them to its tracking
        /// service.
        /// </summary>
        public static void MeasureEvent(MATEvent e)
        {
            C.WriteLine(Invariant($"MAT event {e.name}: {e.revenue} {e.currencyCode} x{e.quantity}"));
            foreach (MATItem i in e.eventItems ?? new MATItem[0])
                C.WriteLine(Invariant($"  item {i.name}: unitPrice {i.unitPrice} revenue {i.revenue} x{i.quantity}"));
        }
    }

    public class MATEvent
    {
        public string name, currencyCode;
        public MATItem[] eventItems;
        public double? revenue;
        public int? quantity;
    }

    public class MATItem
    {
        public string name;
        public double? unitPrice, revenue;
        public int? quantity;
        public MATItem(string name) => this.name = name;
    }
}
