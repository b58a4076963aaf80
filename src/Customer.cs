/*
 * Holds one customer's ID, name, phone, email and postal address as settable properties, which
 * CustomerDB fills from the Customers table and reads back for writes.
 */
namespace IrrigationCRMApp
{
    public class Customer
    {
        public Customer() { }

        public int CustomerID { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string phoneNumber { get; set; }
        public string email { get; set; }
        public string streetAddress { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zipCode { get; set; }
    }
}
