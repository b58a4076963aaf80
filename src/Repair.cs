using System;

namespace IrrigationCRMApp
{
    /// <summary>
    /// Plain data holder for one row of the Repairs table; property names map to the columns read
    /// and written in RepairsDB.
    /// </summary>
    public class Repair
    {
        public Repair() { }

        public int RepairID { get; set; }
        public int CustomerID { get; set; }
        public DateTime Date { get; set; }
        public decimal Cost { get; set; }
        public decimal Expense { get; set; }
        public decimal Profit { get; set; }
        public string FoundUs { get; set; }
        public string Comments { get; set; }
    }
}
