/*
 * These tests run the customer, installation and repair data classes and their add and modify
 * forms against a live database. Some tests call the DB classes directly. Others fill form
 * controls by name and click buttons, then read the saved rows back through the DB classes' Get
 * methods. Two shared helpers keep each test short: NewCustomer builds the input rows and Accept
 * confirms a dialog.
 */
using System;
using System.Windows.Forms;
using IrrigationCRMApp;
using Xunit;

// Runs on the MariaDB that the README's test command starts, with src/Irrigation.sql loaded.
// Each test makes its own rows and drives the forms as a user would, off every path that shows
// a message box (under Xvfb one waits for a click that never comes).
public class IrrigationTests
{
    /// <summary>
    /// Every field is filled and only firstName and city vary, so tests can check those two values
    /// after a round trip.
    /// </summary>
    private static Customer NewCustomer(string firstName, string city)
    {
        return new Customer
        {
            firstName = firstName, lastName = "Reyes", phoneNumber = "559-555-0100",
            email = "reyes@example.com", streetAddress = "12 Vine St", city = city,
            state = "CA", zipCode = "93701"
        };
    }

    /// <summary>
    /// Fails the test at the click if the accept handler does not end the dialog with OK, rather
    /// than failing later on a missing row.
    /// </summary>
    private static void Accept(Form form)
    {
        ((Button)form.Controls["btnAccept"]).PerformClick();
        Assert.Equal(DialogResult.OK, form.DialogResult);
    }

    [Fact]
    public void CustomerDB_AddsGetsUpdatesAndDeletes()
    {
        Customer customer = NewCustomer("Ann", "Fresno");
        customer.CustomerID = CustomerDB.AddCustomer(customer);
        Customer stored = CustomerDB.GetCustomer(customer.CustomerID);
        Assert.Equal("Ann", stored.firstName);
        Assert.Equal("Fresno", stored.city);
        // An ID that matches no row is expected to give null, not an exception.
        Assert.Null(CustomerDB.GetCustomer(-1));

        Customer changed = NewCustomer("Beth", "Fresno");
        changed.CustomerID = customer.CustomerID;
        // The update takes the old and new copies. The second call with the same outdated stored
        // copy must return false, so an update only succeeds while the old copy still matches the
        // row.
        Assert.True(CustomerDB.UpdateCustomer(stored, changed));
        Assert.Equal("Beth", CustomerDB.GetCustomer(customer.CustomerID).firstName);
        Assert.False(CustomerDB.UpdateCustomer(stored, changed));

        // A delete with the outdated copy must fail, and a delete with the current copy must
        // succeed.
        Assert.False(CustomerDB.DeleteCustomer(stored));
        Assert.True(CustomerDB.DeleteCustomer(changed));
        Assert.Null(CustomerDB.GetCustomer(customer.CustomerID));

        // Users adding at once each get back the ID of the customer they added.
        int[] customerIDs = new int[40];
        // Forty adds run in parallel. Each ID must read back with its own "User" + i name, so
        // AddCustomer has to return the ID of the row it just added.
        System.Threading.Tasks.Parallel.For(0, customerIDs.Length,
            i => customerIDs[i] = CustomerDB.AddCustomer(NewCustomer("User" + i, "Clovis")));
        for (int i = 0; i < customerIDs.Length; i++)
            Assert.Equal("User" + i, CustomerDB.GetCustomer(customerIDs[i]).firstName);
    }

    [Fact]
    public void InstallDialog_AddsAndModifiesAnInstallation()
    {
        // The form is shown before its controls are filled, so whatever it does on showing runs
        // first.
        frmAddModifyInstall form = new frmAddModifyInstall { addInstall = true };
        form.Show();
        form.Controls["txtCustomerID"].Text = "7";
        form.Controls["txtZones"].Text = "4";
        form.Controls["txtCost"].Text = "1250.50";
        ((RadioButton)form.Controls["rdoYes"]).Checked = true;
        Accept(form);
        form.Close();
        // After Accept, form.install carries the saved installation and its new InstallID.
        Installation stored = InstallationDB.GetInstallation(form.install.InstallID);
        // The date picker was left alone, so the stored date is expected to be today.
        Assert.Equal(DateTime.Today, stored.Date);
        Assert.Equal(4, stored.Zones);
        Assert.Equal(1250.50m, stored.Cost);
        Assert.Equal("yes", stored.Inspection);

        // In modify mode with stored passed in, the form preloads its controls from it, as the
        // next three asserts check.
        form = new frmAddModifyInstall { addInstall = false, install = stored };
        form.Show();
        Assert.Equal("4", form.Controls["txtZones"].Text);
        Assert.Equal(DateTime.Today, ((DateTimePicker)form.Controls["dtpInstall"]).Value.Date);
        Assert.True(((RadioButton)form.Controls["rdoYes"]).Checked);
        form.Controls["txtZones"].Text = "6";
        ((RadioButton)form.Controls["rdoNo"]).Checked = true;
        Accept(form);
        form.Close();
        Installation modified = InstallationDB.GetInstallation(stored.InstallID);
        Assert.Equal(6, modified.Zones);
        Assert.Equal("no", modified.Inspection);
        // The pre-edit copy no longer matches the row, so updating from it must fail.
        Assert.False(InstallationDB.UpdateInstall(stored, modified));
    }

    [Fact]
    public void RepairDialog_AddsAndModifiesARepair()
    {
        frmAddModifyRepair form = new frmAddModifyRepair { addRepair = true };
        form.Show();
        form.Controls["txtCustomerID"].Text = "7";
        form.Controls["txtCost"].Text = "300";
        form.Controls["txtExpense"].Text = "120.25";
        form.Controls["txtProfit"].Text = "179.75";
        form.Controls["txtFoundUs"].Text = "Referral";
        form.Controls["txtComment"].Text = "Broken valve";
        Accept(form);
        form.Close();
        // After Accept, form.repair carries the saved repair and its new RepairID.
        Repair stored = RepairsDB.GetRepair(form.repair.RepairID);
        Assert.Equal(DateTime.Today, stored.Date);
        Assert.Equal(120.25m, stored.Expense);
        Assert.Equal("Broken valve", stored.Comments);

        form = new frmAddModifyRepair { addRepair = false, repair = stored };
        form.Show();
        Assert.Equal("Referral", form.Controls["txtFoundUs"].Text);
        // The profit must round-trip exactly as typed.
        Assert.Equal("179.75", form.Controls["txtProfit"].Text);
        form.Controls["txtComment"].Text = "Valve replaced";
        Accept(form);
        form.Close();
        Repair modified = RepairsDB.GetRepair(stored.RepairID);
        Assert.Equal("Valve replaced", modified.Comments);
        Assert.Equal(179.75m, modified.Profit);
        // The pre-edit copy is outdated here too, so updating from it must fail.
        Assert.False(RepairsDB.UpdateRepair(stored, modified));
    }

    [Fact]
    public void MainWindow_GetsAndModifiesACustomer()
    {
        int customerID = CustomerDB.AddCustomer(NewCustomer("Carl", "Visalia"));
        frmMain form = new frmMain();
        form.Show();
        form.Controls["txtCustomerID"].Text = customerID.ToString();
        ((Button)form.Controls["btnGetCustomer"]).PerformClick();
        Assert.Equal("Carl", form.Controls["txtFirstName"].Text);
        Assert.Equal("Visalia", form.Controls["txtCity"].Text);

        form.Controls["txtCity"].Text = "Tulare";
        ((Button)form.Controls["btnModifyCustomer"]).PerformClick();
        form.Close();
        Assert.Equal("Tulare", CustomerDB.GetCustomer(customerID).city);
    }
}
