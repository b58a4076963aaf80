using System;

namespace IrrigationCRMApp
{
    /// <summary>
    /// Plain data holder for one row of the Installations table; property names map to the columns
    /// read and written in InstallationDB.
    /// </summary>
    public class Installation
    {
        public Installation() { }

        public int InstallID { get; set; }
        public int CustomerID { get; set; }
        public DateTime Date { get; set; }
        public int Zones { get; set; }
        public decimal Cost { get; set; }
        public string Inspection { get; set; }
    }
}
