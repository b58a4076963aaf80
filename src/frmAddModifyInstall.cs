/*
 * Shows a modal dialog that either creates an installation record or edits an existing one,
 * depending on addInstall. The caller sets addInstall and install before showing the form. In edit
 * mode, Load fills the controls from install. Accept validates the input, copies it into an
 * Installation and sends it to InstallationDB, and the caller reads the outcome from DialogResult
 * and from install.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IrrigationCRMApp
{
	public class frmAddModifyInstall : Form
	{
		/// <summary>
		/// The caller sets this before showing the form. True means add; false means modify and
		/// requires install to be set.
		/// </summary>
		public bool addInstall;
		public Installation install;
		private IContainer components;
		private RadioButton rdoYes;
		private RadioButton rdoNo;
		private Label lblInspection;
		private Button btnCancel;
		private Button btnAccept;
		private Label lblCost;
		private TextBox txtCost;
		private TextBox txtZones;
		private Label lblZones;
		private DateTimePicker dtpInstall;
		private Label lblDate;
		private TextBox txtCustomerID;
		private Label lblCustomerID;
		
		public frmAddModifyInstall()
		{
			InitializeComponent();
		}

		// Method to display Installation details
		private void DisplayInstall()
		{
			txtCustomerID.Text = Convert.ToString(this.install.CustomerID);
			dtpInstall.Value = this.install.Date;
			txtZones.Text = Convert.ToString(this.install.Zones);
			txtCost.Text = Convert.ToString(this.install.Cost);
			string inspection = install.Inspection;
			// Spaces are stripped so that a padded value such as "no  " still matches. The match
			// is case-sensitive, and any other value leaves both radio buttons unchecked.
			inspection = inspection.Replace(" ", string.Empty);
			if (inspection == "no")
			{
				rdoNo.Checked = true;
			}
			else if (inspection == "yes")
			{
				rdoYes.Checked = true;
			}
		}

		// Method to check if data is valid
		private bool IsValidData()
		{
			// The checks run left to right and stop at the first failure, so presence is tested
			// before numeric parsing. The last term accepts either radio button.
			return Validator.IsPresent(txtCustomerID) && Validator.IsPresent(txtZones) && Validator.IsPresent(txtCost) && Validator.IsPresent(dtpInstall) && Validator.IsInt32(txtCustomerID) && Validator.IsInt32(txtZones) && Validator.IsDecimal(txtCost) && (Validator.IsPresent(rdoNo) || Validator.IsPresent(rdoYes));
		}

		// Method to get Installation data
		private void PutInstallationData(Installation install)
		{
			install.CustomerID = Convert.ToInt32(txtCustomerID.Text);
			// The date is parsed from the picker's displayed text rather than taken from its
			// Value.
			install.Date = Convert.ToDateTime(dtpInstall.Text);
			install.Zones = Convert.ToInt32(txtZones.Text);
			install.Cost = Convert.ToDecimal(txtCost.Text);
			// When neither button is checked, Inspection keeps the value the object already had.
			if (rdoNo.Checked)
			{
				install.Inspection = "no";
			}
			else if (rdoYes.Checked)
			{
				install.Inspection = "yes";
			}
		}

		// Event handler for Form Load
		private void frmAddModifyInstall_Load(object sender, EventArgs e)
		{
			txtCustomerID.Focus();

			if (addInstall)
			{
				this.Text = "Add Installation";
			}
			else
			{
				this.Text = "Modify Installation";
				DisplayInstall();
			}
		}

		// Event handler for Accept button click
		private void btnAccept_Click(object sender, EventArgs e)
		{
			if (IsValidData())
			{
				if (addInstall)
				{
					install = new Installation();
					PutInstallationData(install);
					try
					{
						install.InstallID = InstallationDB.AddInstallation(install);
						DialogResult = DialogResult.OK;
					}
					catch (Exception ex)
					{
						// An error leaves DialogResult unchanged, so the dialog stays open for
						// another attempt.
						MessageBox.Show(ex.Message, ex.GetType().ToString());
					}
				}
				else
				{
					// Edits go into a copy with the same InstallID, so install still holds the
					// earlier values for UpdateInstall to compare against. install is replaced
					// only after the update succeeds.
					Installation installationTemp = new Installation();
					installationTemp.InstallID = install.InstallID;
					PutInstallationData(installationTemp);

					try
					{
						if (InstallationDB.UpdateInstall(install, installationTemp))
						{
							install = installationTemp;
							this.DialogResult = DialogResult.OK;
						}
						else
						{
							MessageBox.Show("Another user has updated or deleted that installation.", "Database Error");
							// Retry also closes the dialog and tells the caller that the record
							// changed underneath it.
							this.DialogResult = DialogResult.Retry;
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, ex.GetType().ToString());
					}
				}
			}
		}

		// Event handler for Cancel button click
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			rdoYes = new RadioButton();
			rdoNo = new RadioButton();
			lblInspection = new Label();
			btnCancel = new Button();
			btnAccept = new Button();
			lblCost = new Label();
			txtCost = new TextBox();
			txtZones = new TextBox();
			lblZones = new Label();
			dtpInstall = new DateTimePicker();
			lblDate = new Label();
			txtCustomerID = new TextBox();
			lblCustomerID = new Label();
			SuspendLayout();
			// 
			// rdoYes
			// 
			rdoYes.AutoSize = true;
			rdoYes.Location = new System.Drawing.Point(131, 109);
			rdoYes.Name = "rdoYes";
			rdoYes.Size = new System.Drawing.Size(43, 17);
			rdoYes.TabIndex = 6;
			rdoYes.TabStop = true;
			rdoYes.Text = "Yes";
			rdoYes.UseVisualStyleBackColor = true;
			// 
			// rdoNo
			// 
			rdoNo.AutoSize = true;
			rdoNo.Location = new System.Drawing.Point(86, 109);
			rdoNo.Name = "rdoNo";
			rdoNo.Size = new System.Drawing.Size(39, 17);
			rdoNo.TabIndex = 5;
			rdoNo.TabStop = true;
			rdoNo.Text = "No";
			rdoNo.UseVisualStyleBackColor = true;
			// 
			// lblInspection
			// 
			lblInspection.AutoSize = true;
			lblInspection.Location = new System.Drawing.Point(12, 113);
			lblInspection.Name = "lblInspection";
			lblInspection.Size = new System.Drawing.Size(62, 13);
			lblInspection.TabIndex = 36;
			lblInspection.Text = "Inspection: ";
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(148, 138);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 8;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// btnAccept
			// 
			btnAccept.Location = new System.Drawing.Point(67, 138);
			btnAccept.Name = "btnAccept";
			btnAccept.Size = new System.Drawing.Size(75, 23);
			btnAccept.TabIndex = 7;
			btnAccept.Text = "Accept";
			btnAccept.UseVisualStyleBackColor = true;
			btnAccept.Click += new EventHandler(btnAccept_Click);
			// 
			// lblCost
			// 
			lblCost.AutoSize = true;
			lblCost.Location = new System.Drawing.Point(12, 91);
			lblCost.Name = "lblCost";
			lblCost.Size = new System.Drawing.Size(31, 13);
			lblCost.TabIndex = 33;
			lblCost.Text = "Cost:";
			// 
			// txtCost
			// 
			txtCost.Location = new System.Drawing.Point(86, 84);
			txtCost.Name = "txtCost";
			txtCost.Size = new System.Drawing.Size(100, 20);
			txtCost.TabIndex = 4;
			// 
			// txtZones
			// 
			txtZones.Location = new System.Drawing.Point(86, 58);
			txtZones.Name = "txtZones";
			txtZones.Size = new System.Drawing.Size(100, 20);
			txtZones.TabIndex = 3;
			// 
			// lblZones
			// 
			lblZones.AutoSize = true;
			lblZones.Location = new System.Drawing.Point(12, 65);
			lblZones.Name = "lblZones";
			lblZones.Size = new System.Drawing.Size(40, 13);
			lblZones.TabIndex = 30;
			lblZones.Text = "Zones:";
			// 
			// dtpInstall
			// 
			dtpInstall.Location = new System.Drawing.Point(86, 32);
			dtpInstall.Name = "dtpInstall";
			dtpInstall.Size = new System.Drawing.Size(200, 20);
			dtpInstall.TabIndex = 2;
			// 
			// lblDate
			// 
			lblDate.AutoSize = true;
			lblDate.Location = new System.Drawing.Point(12, 38);
			lblDate.Name = "lblDate";
			lblDate.Size = new System.Drawing.Size(33, 13);
			lblDate.TabIndex = 28;
			lblDate.Text = "Date:";
			// 
			// txtCustomerID
			// 
			txtCustomerID.Location = new System.Drawing.Point(86, 6);
			txtCustomerID.Name = "txtCustomerID";
			txtCustomerID.Size = new System.Drawing.Size(100, 20);
			txtCustomerID.TabIndex = 1;
			// 
			// lblCustomerID
			// 
			lblCustomerID.AutoSize = true;
			lblCustomerID.Location = new System.Drawing.Point(12, 9);
			lblCustomerID.Name = "lblCustomerID";
			lblCustomerID.Size = new System.Drawing.Size(68, 13);
			lblCustomerID.TabIndex = 26;
			lblCustomerID.Text = "CustomerID: ";
			// 
			// frmAddModifyInstall
			// 
			AcceptButton = btnAccept;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(293, 172);
			ControlBox = false;
			Controls.Add(rdoYes);
			Controls.Add(rdoNo);
			Controls.Add(lblInspection);
			Controls.Add(btnCancel);
			Controls.Add(btnAccept);
			Controls.Add(lblCost);
			Controls.Add(txtCost);
			Controls.Add(txtZones);
			Controls.Add(lblZones);
			Controls.Add(dtpInstall);
			Controls.Add(lblDate);
			Controls.Add(txtCustomerID);
			Controls.Add(lblCustomerID);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Name = "frmAddModifyInstall";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Add or Modify an Install";
			Load += new EventHandler(frmAddModifyInstall_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
