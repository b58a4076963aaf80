/*
 * Shows a modal dialog for adding or editing a repair record, chosen by addRepair. The caller sets
 * addRepair and repair before showing the form. In edit mode, Load copies repair into the
 * controls. Accept validates every field, builds a Repair from the controls and hands it to
 * RepairsDB, and after OK, repair holds the saved values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IrrigationCRMApp
{
	public class frmAddModifyRepair : Form
	{
		public bool addRepair;
		public Repair repair;
		private IContainer components;
		private Button btnCancel;
		private Button btnAccept;
		private TextBox txtComment;
		private Label lblComments;
		private TextBox txtFoundUs;
		private Label lblFoundUs;
		private Label lblProfit;
		private TextBox txtProfit;
		private TextBox txtExpense;
		private Label lblExpense;
		private Label lblCost;
		private TextBox txtCost;
		private DateTimePicker dtpInstall;
		private Label lblDate;
		private TextBox txtCustomerID;
		private Label lblCustomerId;

		public frmAddModifyRepair()
		{
			InitializeComponent();
		}

		// Method to display Repair details
		private void DisplayRepair()
		{
			txtCustomerID.Text = Convert.ToString(this.repair.CustomerID);
			dtpInstall.Value = this.repair.Date;
			txtCost.Text = Convert.ToString(this.repair.Cost);
			txtExpense.Text = Convert.ToString(this.repair.Expense);
			txtProfit.Text = Convert.ToString(this.repair.Profit);
			txtFoundUs.Text = this.repair.FoundUs;
			txtComment.Text = this.repair.Comments;
		}

		// Method to check if data is valid
		private bool IsValidData()
		{
			// Every text box, comments included, must be filled. The customer ID must be an
			// integer and the three money fields must be decimals; these are checked only after
			// all presence tests pass.
			return Validator.IsPresent(txtCustomerID) && Validator.IsPresent(txtCost) && Validator.IsPresent(txtExpense) && Validator.IsPresent(txtProfit) && Validator.IsPresent(txtFoundUs) && Validator.IsPresent(txtComment) && Validator.IsPresent(dtpInstall)
				&& Validator.IsInt32(txtCustomerID) && Validator.IsDecimal(txtCost) && Validator.IsDecimal(txtExpense) && Validator.IsDecimal(txtProfit);
		}

		// Method to get Repair data
		private void PutRepairData(Repair repair)
		{
			repair.CustomerID = Convert.ToInt32(txtCustomerID.Text);
			repair.Date = Convert.ToDateTime(dtpInstall.Text);
			repair.Cost = Convert.ToDecimal(txtCost.Text);
			repair.Expense = Convert.ToDecimal(txtExpense.Text);
			// Profit is stored as typed; nothing here derives it from Cost and Expense, so values
			// of 100, 40 and 50 are saved unchanged.
			repair.Profit = Convert.ToDecimal(txtProfit.Text);
			repair.FoundUs = txtFoundUs.Text;
			repair.Comments = txtComment.Text;
		}

		// Event handler for Form Load
		private void frmAddModifyRepair_Load(object sender, EventArgs e)
		{
			txtCustomerID.Focus();

			if (addRepair)
			{
				this.Text = "Add Repair";
			}
			else
			{
				this.Text = "Modify Repair";
				DisplayRepair();
			}
		}

		// Event handler for Accept button click
		private void btnAccept_Click(object sender, EventArgs e)
		{
			if (IsValidData())
			{
				if (addRepair)
				{
					repair = new Repair();
					PutRepairData(repair);
					try
					{
						repair.RepairID = RepairsDB.AddRepair(repair);
						DialogResult = DialogResult.OK;
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, ex.GetType().ToString());
					}
				}
				else
				{
					// The copy keeps RepairID, while repair keeps the earlier values that
					// UpdateRepair needs as the old side of its comparison. On success the form
					// switches to the copy.
					Repair repairTemp = new Repair();
					repairTemp.RepairID = repair.RepairID;
					PutRepairData(repairTemp);

					try
					{
						if (RepairsDB.UpdateRepair(repair, repairTemp))
						{
							repair = repairTemp;
							this.DialogResult = DialogResult.OK;
						}
						else
						{
							MessageBox.Show("Another user has updated or deleted that repair.", "Database Error");
							// Retry closes the dialog with a result telling the caller that the
							// repair was changed or removed elsewhere.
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

		/// <summary>
		/// No AcceptButton is assigned here, so Enter does not press Accept, while Esc still
		/// triggers Cancel through CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			btnCancel = new Button();
			btnAccept = new Button();
			txtComment = new TextBox();
			lblComments = new Label();
			txtFoundUs = new TextBox();
			lblFoundUs = new Label();
			lblProfit = new Label();
			txtProfit = new TextBox();
			txtExpense = new TextBox();
			lblExpense = new Label();
			lblCost = new Label();
			txtCost = new TextBox();
			dtpInstall = new DateTimePicker();
			lblDate = new Label();
			txtCustomerID = new TextBox();
			lblCustomerId = new Label();
			SuspendLayout();
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(197, 251);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 9;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// btnAccept
			// 
			btnAccept.Location = new System.Drawing.Point(77, 251);
			btnAccept.Name = "btnAccept";
			btnAccept.Size = new System.Drawing.Size(75, 23);
			btnAccept.TabIndex = 8;
			btnAccept.Text = "Accept";
			btnAccept.UseVisualStyleBackColor = true;
			btnAccept.Click += new EventHandler(btnAccept_Click);
			// 
			// txtComment
			// 
			txtComment.Location = new System.Drawing.Point(77, 162);
			txtComment.Multiline = true;
			txtComment.Name = "txtComment";
			txtComment.Size = new System.Drawing.Size(195, 83);
			txtComment.TabIndex = 7;
			// 
			// lblComments
			// 
			lblComments.AutoSize = true;
			lblComments.Location = new System.Drawing.Point(6, 162);
			lblComments.Name = "lblComments";
			lblComments.Size = new System.Drawing.Size(59, 13);
			lblComments.TabIndex = 94;
			lblComments.Text = "Comments:";
			// 
			// txtFoundUs
			// 
			txtFoundUs.Location = new System.Drawing.Point(77, 136);
			txtFoundUs.Name = "txtFoundUs";
			txtFoundUs.Size = new System.Drawing.Size(100, 20);
			txtFoundUs.TabIndex = 6;
			// 
			// lblFoundUs
			// 
			lblFoundUs.AutoSize = true;
			lblFoundUs.Location = new System.Drawing.Point(6, 136);
			lblFoundUs.Name = "lblFoundUs";
			lblFoundUs.Size = new System.Drawing.Size(56, 13);
			lblFoundUs.TabIndex = 93;
			lblFoundUs.Text = "Found Us:";
			// 
			// lblProfit
			// 
			lblProfit.AutoSize = true;
			lblProfit.Location = new System.Drawing.Point(6, 110);
			lblProfit.Name = "lblProfit";
			lblProfit.Size = new System.Drawing.Size(34, 13);
			lblProfit.TabIndex = 92;
			lblProfit.Text = "Profit:";
			// 
			// txtProfit
			// 
			txtProfit.Location = new System.Drawing.Point(77, 110);
			txtProfit.Name = "txtProfit";
			txtProfit.Size = new System.Drawing.Size(100, 20);
			txtProfit.TabIndex = 5;
			// 
			// txtExpense
			// 
			txtExpense.Location = new System.Drawing.Point(77, 84);
			txtExpense.Name = "txtExpense";
			txtExpense.Size = new System.Drawing.Size(100, 20);
			txtExpense.TabIndex = 4;
			// 
			// lblExpense
			// 
			lblExpense.AutoSize = true;
			lblExpense.Location = new System.Drawing.Point(6, 84);
			lblExpense.Name = "lblExpense";
			lblExpense.Size = new System.Drawing.Size(51, 13);
			lblExpense.TabIndex = 91;
			lblExpense.Text = "Expense:";
			// 
			// lblCost
			// 
			lblCost.AutoSize = true;
			lblCost.Location = new System.Drawing.Point(6, 58);
			lblCost.Name = "lblCost";
			lblCost.Size = new System.Drawing.Size(31, 13);
			lblCost.TabIndex = 90;
			lblCost.Text = "Cost:";
			// 
			// txtCost
			// 
			txtCost.Location = new System.Drawing.Point(77, 58);
			txtCost.Name = "txtCost";
			txtCost.Size = new System.Drawing.Size(100, 20);
			txtCost.TabIndex = 3;
			// 
			// dtpInstall
			// 
			dtpInstall.Location = new System.Drawing.Point(77, 32);
			dtpInstall.Name = "dtpInstall";
			dtpInstall.Size = new System.Drawing.Size(200, 20);
			dtpInstall.TabIndex = 2;
			// 
			// lblDate
			// 
			lblDate.AutoSize = true;
			lblDate.Location = new System.Drawing.Point(6, 32);
			lblDate.Name = "lblDate";
			lblDate.Size = new System.Drawing.Size(33, 13);
			lblDate.TabIndex = 84;
			lblDate.Text = "Date:";
			// 
			// txtCustomerID
			// 
			txtCustomerID.Location = new System.Drawing.Point(77, 6);
			txtCustomerID.Name = "txtCustomerID";
			txtCustomerID.Size = new System.Drawing.Size(100, 20);
			txtCustomerID.TabIndex = 1;
			// 
			// lblCustomerId
			// 
			lblCustomerId.AutoSize = true;
			lblCustomerId.Location = new System.Drawing.Point(6, 6);
			lblCustomerId.Name = "lblCustomerId";
			lblCustomerId.Size = new System.Drawing.Size(65, 13);
			lblCustomerId.TabIndex = 81;
			lblCustomerId.Text = "CustomerID:";
			// 
			// frmAddModifyRepair
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Control;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(284, 292);
			ControlBox = false;
			Controls.Add(btnCancel);
			Controls.Add(btnAccept);
			Controls.Add(txtComment);
			Controls.Add(lblComments);
			Controls.Add(txtFoundUs);
			Controls.Add(lblFoundUs);
			Controls.Add(lblProfit);
			Controls.Add(txtProfit);
			Controls.Add(txtExpense);
			Controls.Add(lblExpense);
			Controls.Add(lblCost);
			Controls.Add(txtCost);
			Controls.Add(dtpInstall);
			Controls.Add(lblDate);
			Controls.Add(txtCustomerID);
			Controls.Add(lblCustomerId);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Name = "frmAddModifyRepair";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Add or Modify a Repair";
			Load += new EventHandler(frmAddModifyRepair_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
