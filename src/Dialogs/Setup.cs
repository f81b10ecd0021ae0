/*
 * Edits four numeric settings for a caller that sets the properties before showing the dialog and
 * reads them back after it closes with OK. Each property reads or writes its NumericUpDown
 * directly. Both buttons carry a DialogResult, so no click handler is needed. The designer limits
 * the values to 1–3600 seconds for both intervals, 1–999 containers and 0–99999 for the location.
 */
using System;
using System.Windows.Forms;

namespace PELVAVIO.WTSClient.Dialogs
{
	/// <summary>
	/// Setup dialog for the scan intervals, the max containers per load and the location.
	/// </summary>
	public class Setup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown nudHighlightInterval;
		private System.Windows.Forms.NumericUpDown nudScansInterval;
		private System.Windows.Forms.NumericUpDown nudMaxLoadContainers;
		private System.Windows.Forms.NumericUpDown nudLocationId;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Constructor.
		/// </summary>
		public Setup()
		{
			InitializeComponent();
		}

		#region Properties
		/// <summary>
		/// Seconds before the scan rows lose their colour.
		/// </summary>
		public decimal HighlightInterval
		{
			get { return nudHighlightInterval.Value; }
			// NumericUpDown rejects a value outside its Minimum and Maximum with
			// ArgumentOutOfRangeException, so a caller must stay within 1–3600 here.
			set { nudHighlightInterval.Value = value; }
		}

		/// <summary>
		/// Seconds before the scan list clears.
		/// </summary>
		public decimal ScansInterval
		{
			get { return nudScansInterval.Value; }
			set { nudScansInterval.Value = value; }
		}

		/// <summary>
		/// Max containers per load.
		/// </summary>
		public decimal MaxLoadContainers
		{
			get { return nudMaxLoadContainers.Value; }
			set { nudMaxLoadContainers.Value = value; }
		}

		/// <summary>
		/// Location whose loads Select Load lists.
		/// </summary>
		public int LocationId
		{
			// The cast truncates any fraction; the 0–99999 range always fits an int.
			get { return (int)nudLocationId.Value; }
			set { nudLocationId.Value = value; }
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.nudHighlightInterval = new System.Windows.Forms.NumericUpDown();
			this.nudScansInterval = new System.Windows.Forms.NumericUpDown();
			this.nudMaxLoadContainers = new System.Windows.Forms.NumericUpDown();
			this.nudLocationId = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudHighlightInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScansInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxLoadContainers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudLocationId)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(140, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Highlight Interval (sec):";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(140, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "Clear Interval (sec):";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(140, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "Max Containers per Load:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(140, 20);
			this.label4.TabIndex = 6;
			this.label4.Text = "Location:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// nudHighlightInterval
			// 
			this.nudHighlightInterval.Location = new System.Drawing.Point(156, 12);
			this.nudHighlightInterval.Maximum = new System.Decimal(new int[] {3600, 0, 0, 0});
			this.nudHighlightInterval.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nudHighlightInterval.Name = "nudHighlightInterval";
			this.nudHighlightInterval.Size = new System.Drawing.Size(72, 20);
			this.nudHighlightInterval.TabIndex = 1;
			this.nudHighlightInterval.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			// 
			// nudScansInterval
			// 
			this.nudScansInterval.Location = new System.Drawing.Point(156, 40);
			this.nudScansInterval.Maximum = new System.Decimal(new int[] {3600, 0, 0, 0});
			this.nudScansInterval.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nudScansInterval.Name = "nudScansInterval";
			this.nudScansInterval.Size = new System.Drawing.Size(72, 20);
			this.nudScansInterval.TabIndex = 3;
			this.nudScansInterval.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			// 
			// nudMaxLoadContainers
			// 
			this.nudMaxLoadContainers.Location = new System.Drawing.Point(156, 68);
			this.nudMaxLoadContainers.Maximum = new System.Decimal(new int[] {999, 0, 0, 0});
			this.nudMaxLoadContainers.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nudMaxLoadContainers.Name = "nudMaxLoadContainers";
			this.nudMaxLoadContainers.Size = new System.Drawing.Size(72, 20);
			this.nudMaxLoadContainers.TabIndex = 5;
			this.nudMaxLoadContainers.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			// 
			// nudLocationId
			// 
			this.nudLocationId.Location = new System.Drawing.Point(156, 96);
			this.nudLocationId.Maximum = new System.Decimal(new int[] {99999, 0, 0, 0});
			this.nudLocationId.Name = "nudLocationId";
			this.nudLocationId.Size = new System.Drawing.Size(72, 20);
			this.nudLocationId.TabIndex = 7;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(76, 128);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(156, 128);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			// 
			// Setup
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(240, 160);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.nudLocationId);
			this.Controls.Add(this.nudMaxLoadContainers);
			this.Controls.Add(this.nudScansInterval);
			this.Controls.Add(this.nudHighlightInterval);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Setup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Setup";
			((System.ComponentModel.ISupportInitialize)(this.nudHighlightInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudScansInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxLoadContainers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudLocationId)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
