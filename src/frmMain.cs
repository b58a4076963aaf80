/*
 * Main window for customer records and the entry point to the installation and repair dialogs. The
 * customer field holds the record last read or saved: DisplayCustomer copies it into the text
 * boxes and enables Modify and Delete, and ClearCustomer sets it to null and disables them, so
 * those buttons work only with a loaded customer. Modify and Delete pass that field as the old
 * record to CustomerDB, and when the database reports no row changed, the customer is read again.
 * Installation and repair IDs are typed in, checked by Validator, and the record is fetched before
 * its dialog opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IrrigationCRMApp
{
	/// <summary>
	/// Main window: gets, adds, modifies and deletes customers, and opens the installation and
	/// repair dialogs to add one or to modify the one whose ID is given.
	/// </summary>
	public class frmMain : Form
	{
		/// <summary>
		/// Record as last read from or written to the database; null until a customer is loaded and
		/// again after ClearCustomer.
		/// </summary>
		private Customer customer;
		private IContainer components;
		private Label lblCustomerID;
		private TextBox txtCustomerID;
		private Button btnGetCustomer;
		private Label lblFirstName;
		private TextBox txtFirstName;
		private Label lblLastName;
		private TextBox txtLastName;
		private Label lblPhoneNumber;
		private TextBox txtPhoneNumber;
		private Label lblEmail;
		private TextBox txtEmail;
		private Label lblStreetAddress;
		private TextBox txtStreetAddress;
		private Label lblCity;
		private TextBox txtCity;
		private Label lblState;
		private TextBox txtState;
		private Label lblZipCode;
		private TextBox txtZipCode;
		private Button btnAddCustomer;
		private Button btnModifyCustomer;
		private Button btnDeleteCustomer;
		private Label lblInstallID;
		private TextBox txtInstallID;
		private Button btnAddInstall;
		private Button btnModifyInstall;
		private Label lblRepairID;
		private TextBox txtRepairID;
		private Button btnAddRepair;
		private Button btnModifyRepair;

		public frmMain()
		{
			InitializeComponent();
		}

		// Method to display Customer details
		private void DisplayCustomer()
		{
			txtCustomerID.Text = Convert.ToString(customer.CustomerID);
			txtFirstName.Text = customer.firstName;
			txtLastName.Text = customer.lastName;
			txtPhoneNumber.Text = customer.phoneNumber;
			txtEmail.Text = customer.email;
			txtStreetAddress.Text = customer.streetAddress;
			txtCity.Text = customer.city;
			txtState.Text = customer.state;
			txtZipCode.Text = customer.zipCode;
			btnModifyCustomer.Enabled = true;
			btnDeleteCustomer.Enabled = true;
		}

		// Method to clear Customer details
		private void ClearCustomer()
		{
			// txtCustomerID is left as it is, so after a failed lookup the user still sees the ID
			// that was tried.
			customer = null;
			txtFirstName.Text = "";
			txtLastName.Text = "";
			txtPhoneNumber.Text = "";
			txtEmail.Text = "";
			txtStreetAddress.Text = "";
			txtCity.Text = "";
			txtState.Text = "";
			txtZipCode.Text = "";
			btnModifyCustomer.Enabled = false;
			btnDeleteCustomer.Enabled = false;
		}

		// Method to get a Customer from the database and display it
		private void GetCustomer(int customerID)
		{
			try
			{
				// If the call throws, this assignment does not happen and customer keeps its
				// earlier value.
				customer = CustomerDB.GetCustomer(customerID);
				if (customer == null)
				{
					MessageBox.Show("No customer has ID " + customerID + ".", "Customer Not Found");
					ClearCustomer();
				}
				else
				{
					DisplayCustomer();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ex.GetType().ToString());
			}
		}

		// Method to check if Customer data is valid
		private bool IsValidData()
		{
			// The && chain stops at the first empty field, so the user gets one message and the
			// focus goes to that field.
			return Validator.IsPresent(txtFirstName) && Validator.IsPresent(txtLastName) && Validator.IsPresent(txtPhoneNumber) && Validator.IsPresent(txtEmail) && Validator.IsPresent(txtStreetAddress) && Validator.IsPresent(txtCity) && Validator.IsPresent(txtState) && Validator.IsPresent(txtZipCode);
		}

		// Method to get Customer data
		private void PutCustomerData(Customer customer)
		{
			customer.firstName = txtFirstName.Text;
			customer.lastName = txtLastName.Text;
			customer.phoneNumber = txtPhoneNumber.Text;
			customer.email = txtEmail.Text;
			customer.streetAddress = txtStreetAddress.Text;
			customer.city = txtCity.Text;
			customer.state = txtState.Text;
			customer.zipCode = txtZipCode.Text;
		}

		// Event handler for Get Customer button click
		private void btnGetCustomer_Click(object sender, EventArgs e)
		{
			// IsPresent runs first, so an empty box gets the required-field message instead of the
			// whole-number one; after IsInt32 passes, the Convert below gets text that has already
			// parsed.
			if (Validator.IsPresent(txtCustomerID) && Validator.IsInt32(txtCustomerID))
			{
				GetCustomer(Convert.ToInt32(txtCustomerID.Text));
			}
		}

		// Event handler for Add Customer button click
		private void btnAddCustomer_Click(object sender, EventArgs e)
		{
			if (IsValidData())
			{
				Customer newCustomer = new Customer();
				PutCustomerData(newCustomer);
				try
				{
					// The ID returned by AddCustomer is stored before display, so txtCustomerID
					// shows the new customer's number.
					newCustomer.CustomerID = CustomerDB.AddCustomer(newCustomer);
					customer = newCustomer;
					DisplayCustomer();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, ex.GetType().ToString());
				}
			}
		}

		// Event handler for Modify Customer button click
		private void btnModifyCustomer_Click(object sender, EventArgs e)
		{
			if (IsValidData())
			{
				// Edits go into a copy, so customer keeps the values last read for the concurrency
				// check in UpdateCustomer.
				Customer newCustomer = new Customer();
				// The ID is copied so the new values stand for the same row the old record came
				// from.
				newCustomer.CustomerID = customer.CustomerID;
				PutCustomerData(newCustomer);
				try
				{
					if (CustomerDB.UpdateCustomer(customer, newCustomer))
					{
						customer = newCustomer;
						DisplayCustomer();
					}
					else
					{
						MessageBox.Show("Another user has updated or deleted that customer.", "Database Error");
						// Reloads the current row; if it was deleted, GetCustomer reports it not
						// found and clears the fields.
						GetCustomer(customer.CustomerID);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, ex.GetType().ToString());
				}
			}
		}

		// Event handler for Delete Customer button click
		private void btnDeleteCustomer_Click(object sender, EventArgs e)
		{
			try
			{
				if (CustomerDB.DeleteCustomer(customer))
				{
					ClearCustomer();
					// Done here because ClearCustomer leaves txtCustomerID alone.
					txtCustomerID.Text = "";
				}
				else
				{
					MessageBox.Show("Another user has updated or deleted that customer.", "Database Error");
					GetCustomer(customer.CustomerID);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ex.GetType().ToString());
			}
		}

		// Event handler for Add Installation button click
		private void btnAddInstall_Click(object sender, EventArgs e)
		{
			frmAddModifyInstall addInstallForm = new frmAddModifyInstall();
			// Set before ShowDialog so the dialog opens in add mode with no record.
			addInstallForm.addInstall = true;
			if (addInstallForm.ShowDialog() == DialogResult.OK)
			{
				// On OK, the ID read from the dialog's install is put in txtInstallID, ready for
				// Modify Installation.
				txtInstallID.Text = Convert.ToString(addInstallForm.install.InstallID);
			}
		}

		// Event handler for Modify Installation button click
		private void btnModifyInstall_Click(object sender, EventArgs e)
		{
			if (Validator.IsPresent(txtInstallID) && Validator.IsInt32(txtInstallID))
			{
				try
				{
					// Reading the record first means a missing ID is reported here and no dialog
					// opens.
					Installation install = InstallationDB.GetInstallation(Convert.ToInt32(txtInstallID.Text));
					if (install == null)
					{
						MessageBox.Show("No installation has ID " + txtInstallID.Text + ".", "Installation Not Found");
					}
					else
					{
						// A Retry result needs nothing here: the next Modify reads the record afresh.
						frmAddModifyInstall modifyInstallForm = new frmAddModifyInstall();
						modifyInstallForm.addInstall = false;
						modifyInstallForm.install = install;
						modifyInstallForm.ShowDialog();
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, ex.GetType().ToString());
				}
			}
		}

		// Event handler for Add Repair button click
		private void btnAddRepair_Click(object sender, EventArgs e)
		{
			frmAddModifyRepair addRepairForm = new frmAddModifyRepair();
			// Set before ShowDialog so the dialog opens in add mode with no record.
			addRepairForm.addRepair = true;
			if (addRepairForm.ShowDialog() == DialogResult.OK)
			{
				txtRepairID.Text = Convert.ToString(addRepairForm.repair.RepairID);
			}
		}

		// Event handler for Modify Repair button click
		private void btnModifyRepair_Click(object sender, EventArgs e)
		{
			if (Validator.IsPresent(txtRepairID) && Validator.IsInt32(txtRepairID))
			{
				try
				{
					// The record is fetched before the dialog opens; its result is ignored,
					// because the next Modify reads the record again.
					Repair repair = RepairsDB.GetRepair(Convert.ToInt32(txtRepairID.Text));
					if (repair == null)
					{
						MessageBox.Show("No repair has ID " + txtRepairID.Text + ".", "Repair Not Found");
					}
					else
					{
						frmAddModifyRepair modifyRepairForm = new frmAddModifyRepair();
						modifyRepairForm.addRepair = false;
						modifyRepairForm.repair = repair;
						modifyRepairForm.ShowDialog();
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, ex.GetType().ToString());
				}
			}
		}

		/// <summary>
		/// Disposes the components container only when disposing is true and it exists, then lets
		/// Form release the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out every control. The Names set here are what Validator cuts to name a
		/// field, so txtZipCode is reported as "ZipCode"; labels get TabIndex 50 and up, so Tab
		/// moves through the boxes and buttons in order 1 to 19.
		/// </summary>
		private void InitializeComponent()
		{
			lblCustomerID = new Label();
			txtCustomerID = new TextBox();
			btnGetCustomer = new Button();
			lblFirstName = new Label();
			txtFirstName = new TextBox();
			lblLastName = new Label();
			txtLastName = new TextBox();
			lblPhoneNumber = new Label();
			txtPhoneNumber = new TextBox();
			lblEmail = new Label();
			txtEmail = new TextBox();
			lblStreetAddress = new Label();
			txtStreetAddress = new TextBox();
			lblCity = new Label();
			txtCity = new TextBox();
			lblState = new Label();
			txtState = new TextBox();
			lblZipCode = new Label();
			txtZipCode = new TextBox();
			btnAddCustomer = new Button();
			btnModifyCustomer = new Button();
			btnDeleteCustomer = new Button();
			lblInstallID = new Label();
			txtInstallID = new TextBox();
			btnAddInstall = new Button();
			btnModifyInstall = new Button();
			lblRepairID = new Label();
			txtRepairID = new TextBox();
			btnAddRepair = new Button();
			btnModifyRepair = new Button();
			SuspendLayout();
			// 
			// lblCustomerID
			// 
			lblCustomerID.AutoSize = true;
			lblCustomerID.Location = new System.Drawing.Point(12, 15);
			lblCustomerID.Name = "lblCustomerID";
			lblCustomerID.TabIndex = 50;
			lblCustomerID.Text = "Customer ID:";
			// 
			// txtCustomerID
			// 
			txtCustomerID.Location = new System.Drawing.Point(110, 12);
			txtCustomerID.Name = "txtCustomerID";
			txtCustomerID.Size = new System.Drawing.Size(100, 20);
			txtCustomerID.TabIndex = 1;
			// 
			// btnGetCustomer
			// 
			btnGetCustomer.Location = new System.Drawing.Point(216, 10);
			btnGetCustomer.Name = "btnGetCustomer";
			btnGetCustomer.Size = new System.Drawing.Size(100, 23);
			btnGetCustomer.TabIndex = 2;
			btnGetCustomer.Text = "Get Customer";
			btnGetCustomer.UseVisualStyleBackColor = true;
			btnGetCustomer.Click += new EventHandler(btnGetCustomer_Click);
			// 
			// lblFirstName
			// 
			lblFirstName.AutoSize = true;
			lblFirstName.Location = new System.Drawing.Point(12, 44);
			lblFirstName.Name = "lblFirstName";
			lblFirstName.TabIndex = 51;
			lblFirstName.Text = "First Name:";
			// 
			// txtFirstName
			// 
			txtFirstName.Location = new System.Drawing.Point(110, 41);
			txtFirstName.Name = "txtFirstName";
			txtFirstName.Size = new System.Drawing.Size(150, 20);
			txtFirstName.TabIndex = 3;
			// 
			// lblLastName
			// 
			lblLastName.AutoSize = true;
			lblLastName.Location = new System.Drawing.Point(12, 70);
			lblLastName.Name = "lblLastName";
			lblLastName.TabIndex = 52;
			lblLastName.Text = "Last Name:";
			// 
			// txtLastName
			// 
			txtLastName.Location = new System.Drawing.Point(110, 67);
			txtLastName.Name = "txtLastName";
			txtLastName.Size = new System.Drawing.Size(150, 20);
			txtLastName.TabIndex = 4;
			// 
			// lblPhoneNumber
			// 
			lblPhoneNumber.AutoSize = true;
			lblPhoneNumber.Location = new System.Drawing.Point(12, 96);
			lblPhoneNumber.Name = "lblPhoneNumber";
			lblPhoneNumber.TabIndex = 53;
			lblPhoneNumber.Text = "Phone Number:";
			// 
			// txtPhoneNumber
			// 
			txtPhoneNumber.Location = new System.Drawing.Point(110, 93);
			txtPhoneNumber.Name = "txtPhoneNumber";
			txtPhoneNumber.Size = new System.Drawing.Size(150, 20);
			txtPhoneNumber.TabIndex = 5;
			// 
			// lblEmail
			// 
			lblEmail.AutoSize = true;
			lblEmail.Location = new System.Drawing.Point(12, 122);
			lblEmail.Name = "lblEmail";
			lblEmail.TabIndex = 54;
			lblEmail.Text = "Email:";
			// 
			// txtEmail
			// 
			txtEmail.Location = new System.Drawing.Point(110, 119);
			txtEmail.Name = "txtEmail";
			txtEmail.Size = new System.Drawing.Size(206, 20);
			txtEmail.TabIndex = 6;
			// 
			// lblStreetAddress
			// 
			lblStreetAddress.AutoSize = true;
			lblStreetAddress.Location = new System.Drawing.Point(12, 148);
			lblStreetAddress.Name = "lblStreetAddress";
			lblStreetAddress.TabIndex = 55;
			lblStreetAddress.Text = "Street Address:";
			// 
			// txtStreetAddress
			// 
			txtStreetAddress.Location = new System.Drawing.Point(110, 145);
			txtStreetAddress.Name = "txtStreetAddress";
			txtStreetAddress.Size = new System.Drawing.Size(206, 20);
			txtStreetAddress.TabIndex = 7;
			// 
			// lblCity
			// 
			lblCity.AutoSize = true;
			lblCity.Location = new System.Drawing.Point(12, 174);
			lblCity.Name = "lblCity";
			lblCity.TabIndex = 56;
			lblCity.Text = "City:";
			// 
			// txtCity
			// 
			txtCity.Location = new System.Drawing.Point(110, 171);
			txtCity.Name = "txtCity";
			txtCity.Size = new System.Drawing.Size(150, 20);
			txtCity.TabIndex = 8;
			// 
			// lblState
			// 
			lblState.AutoSize = true;
			lblState.Location = new System.Drawing.Point(12, 200);
			lblState.Name = "lblState";
			lblState.TabIndex = 57;
			lblState.Text = "State:";
			// 
			// txtState
			// 
			txtState.Location = new System.Drawing.Point(110, 197);
			txtState.Name = "txtState";
			txtState.Size = new System.Drawing.Size(150, 20);
			txtState.TabIndex = 9;
			// 
			// lblZipCode
			// 
			lblZipCode.AutoSize = true;
			lblZipCode.Location = new System.Drawing.Point(12, 226);
			lblZipCode.Name = "lblZipCode";
			lblZipCode.TabIndex = 58;
			lblZipCode.Text = "Zip Code:";
			// 
			// txtZipCode
			// 
			txtZipCode.Location = new System.Drawing.Point(110, 223);
			txtZipCode.Name = "txtZipCode";
			txtZipCode.Size = new System.Drawing.Size(150, 20);
			txtZipCode.TabIndex = 10;
			// 
			// btnAddCustomer
			// 
			btnAddCustomer.Location = new System.Drawing.Point(110, 252);
			btnAddCustomer.Name = "btnAddCustomer";
			btnAddCustomer.Size = new System.Drawing.Size(75, 23);
			btnAddCustomer.TabIndex = 11;
			btnAddCustomer.Text = "Add";
			btnAddCustomer.UseVisualStyleBackColor = true;
			btnAddCustomer.Click += new EventHandler(btnAddCustomer_Click);
			// 
			// btnModifyCustomer
			// 
			btnModifyCustomer.Location = new System.Drawing.Point(191, 252);
			btnModifyCustomer.Name = "btnModifyCustomer";
			btnModifyCustomer.Size = new System.Drawing.Size(75, 23);
			btnModifyCustomer.TabIndex = 12;
			btnModifyCustomer.Text = "Modify";
			btnModifyCustomer.Enabled = false;
			btnModifyCustomer.UseVisualStyleBackColor = true;
			btnModifyCustomer.Click += new EventHandler(btnModifyCustomer_Click);
			// 
			// btnDeleteCustomer
			// 
			btnDeleteCustomer.Location = new System.Drawing.Point(272, 252);
			btnDeleteCustomer.Name = "btnDeleteCustomer";
			btnDeleteCustomer.Size = new System.Drawing.Size(75, 23);
			btnDeleteCustomer.TabIndex = 13;
			btnDeleteCustomer.Text = "Delete";
			btnDeleteCustomer.Enabled = false;
			btnDeleteCustomer.UseVisualStyleBackColor = true;
			btnDeleteCustomer.Click += new EventHandler(btnDeleteCustomer_Click);
			// 
			// lblInstallID
			// 
			lblInstallID.AutoSize = true;
			lblInstallID.Location = new System.Drawing.Point(12, 297);
			lblInstallID.Name = "lblInstallID";
			lblInstallID.TabIndex = 59;
			lblInstallID.Text = "Install ID:";
			// 
			// txtInstallID
			// 
			txtInstallID.Location = new System.Drawing.Point(110, 294);
			txtInstallID.Name = "txtInstallID";
			txtInstallID.Size = new System.Drawing.Size(100, 20);
			txtInstallID.TabIndex = 14;
			// 
			// btnAddInstall
			// 
			btnAddInstall.Location = new System.Drawing.Point(216, 292);
			btnAddInstall.Name = "btnAddInstall";
			btnAddInstall.Size = new System.Drawing.Size(110, 23);
			btnAddInstall.TabIndex = 15;
			btnAddInstall.Text = "Add Installation";
			btnAddInstall.UseVisualStyleBackColor = true;
			btnAddInstall.Click += new EventHandler(btnAddInstall_Click);
			// 
			// btnModifyInstall
			// 
			btnModifyInstall.Location = new System.Drawing.Point(332, 292);
			btnModifyInstall.Name = "btnModifyInstall";
			btnModifyInstall.Size = new System.Drawing.Size(110, 23);
			btnModifyInstall.TabIndex = 16;
			btnModifyInstall.Text = "Modify Installation";
			btnModifyInstall.UseVisualStyleBackColor = true;
			btnModifyInstall.Click += new EventHandler(btnModifyInstall_Click);
			// 
			// lblRepairID
			// 
			lblRepairID.AutoSize = true;
			lblRepairID.Location = new System.Drawing.Point(12, 326);
			lblRepairID.Name = "lblRepairID";
			lblRepairID.TabIndex = 60;
			lblRepairID.Text = "Repair ID:";
			// 
			// txtRepairID
			// 
			txtRepairID.Location = new System.Drawing.Point(110, 323);
			txtRepairID.Name = "txtRepairID";
			txtRepairID.Size = new System.Drawing.Size(100, 20);
			txtRepairID.TabIndex = 17;
			// 
			// btnAddRepair
			// 
			btnAddRepair.Location = new System.Drawing.Point(216, 321);
			btnAddRepair.Name = "btnAddRepair";
			btnAddRepair.Size = new System.Drawing.Size(110, 23);
			btnAddRepair.TabIndex = 18;
			btnAddRepair.Text = "Add Repair";
			btnAddRepair.UseVisualStyleBackColor = true;
			btnAddRepair.Click += new EventHandler(btnAddRepair_Click);
			// 
			// btnModifyRepair
			// 
			btnModifyRepair.Location = new System.Drawing.Point(332, 321);
			btnModifyRepair.Name = "btnModifyRepair";
			btnModifyRepair.Size = new System.Drawing.Size(110, 23);
			btnModifyRepair.TabIndex = 19;
			btnModifyRepair.Text = "Modify Repair";
			btnModifyRepair.UseVisualStyleBackColor = true;
			btnModifyRepair.Click += new EventHandler(btnModifyRepair_Click);
			// 
			// frmMain
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(454, 359);
			Controls.Add(lblCustomerID);
			Controls.Add(txtCustomerID);
			Controls.Add(btnGetCustomer);
			Controls.Add(lblFirstName);
			Controls.Add(txtFirstName);
			Controls.Add(lblLastName);
			Controls.Add(txtLastName);
			Controls.Add(lblPhoneNumber);
			Controls.Add(txtPhoneNumber);
			Controls.Add(lblEmail);
			Controls.Add(txtEmail);
			Controls.Add(lblStreetAddress);
			Controls.Add(txtStreetAddress);
			Controls.Add(lblCity);
			Controls.Add(txtCity);
			Controls.Add(lblState);
			Controls.Add(txtState);
			Controls.Add(lblZipCode);
			Controls.Add(txtZipCode);
			Controls.Add(btnAddCustomer);
			Controls.Add(btnModifyCustomer);
			Controls.Add(btnDeleteCustomer);
			Controls.Add(lblInstallID);
			Controls.Add(txtInstallID);
			Controls.Add(btnAddInstall);
			Controls.Add(btnModifyInstall);
			Controls.Add(lblRepairID);
			Controls.Add(txtRepairID);
			Controls.Add(btnAddRepair);
			Controls.Add(btnModifyRepair);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			Name = "frmMain";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Irrigation CRM";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
