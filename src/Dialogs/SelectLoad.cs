using System;
using System.Windows.Forms;

using PELVAVIO.WarehouseTracking.ServiceInterfaces;
using PELVAVIO.WarehouseTracking.DomainObjects;
using PELVAVIO.Common.Remoting;
using PELVAVIO.Common.UI.WinForms;

namespace PELVAVIO.WTSClient.Dialogs
{
	/// <summary>
	/// Lists the open loads of a location and returns the one chosen.
	/// </summary>
	public class SelectLoad : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lvLoads;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private int m_LocationId = 0;
		private int m_LoadId = 0;
		private string m_LoadNumber = null;
		private string m_DockNumber = null;
		private string m_DoorNumber = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SelectLoad()
		{
			InitializeComponent();
		}

		#region Properties
		/// <summary>
		/// Location whose open loads are listed.
		/// </summary>
		public int LocationId
		{
			get { return m_LocationId; }
			set { m_LocationId = value; }
		}

		/// <summary>
		/// Id of the chosen load.
		/// </summary>
		public int LoadId
		{
			get { return m_LoadId; }
		}

		/// <summary>
		/// Number of the chosen load.
		/// </summary>
		public string LoadNumber
		{
			get { return m_LoadNumber; }
		}

		/// <summary>
		/// Dock of the chosen load.
		/// </summary>
		public string DockNumber
		{
			get { return m_DockNumber; }
		}

		/// <summary>
		/// Door of the chosen load.
		/// </summary>
		public string DoorNumber
		{
			get { return m_DoorNumber; }
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvLoads = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvLoads
			// 
			this.lvLoads.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader1,
																					  this.columnHeader2,
																					  this.columnHeader3});
			this.lvLoads.FullRowSelect = true;
			this.lvLoads.GridLines = true;
			this.lvLoads.HideSelection = false;
			this.lvLoads.Location = new System.Drawing.Point(8, 8);
			this.lvLoads.MultiSelect = false;
			this.lvLoads.Name = "lvLoads";
			this.lvLoads.Size = new System.Drawing.Size(304, 180);
			this.lvLoads.TabIndex = 0;
			this.lvLoads.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Load #";
			this.columnHeader1.Width = 100;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Dock #";
			this.columnHeader2.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Door #";
			this.columnHeader3.Width = 100;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(156, 196);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(236, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// SelectLoad
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 228);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lvLoads);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectLoad";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Load";
			this.Load += new System.EventHandler(this.SelectLoad_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lists the open loads of the location.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void SelectLoad_Load(object sender, System.EventArgs e)
		{
			ILoadTracking LoadTrackingService = new ServiceFactory().CreateServerActivatedObject(typeof(ILoadTracking)) as ILoadTracking;
			foreach(WTSLoad load in LoadTrackingService.GetOpenLoadsByLocation(m_LocationId))
			{
				ListViewItem loadItem = new ListViewItem(load.LOAD_NUMBER);
				loadItem.Tag = load;
				loadItem.SubItems.Add(load.DOCK_NUMBER);
				loadItem.SubItems.Add(load.DOOR_NUMBER);
				lvLoads.Items.Add(loadItem);
			}
		}

		/// <summary>
		/// OK button click event handler.  Without a chosen load the dialog stays open.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(lvLoads.SelectedItems.Count == 0)
			{
				CommonMessageBox.Show("Please select a load.", "Select Load");
				return;
			}

			WTSLoad load = (WTSLoad)lvLoads.SelectedItems[0].Tag;
			m_LoadId = load.WTS_LOAD_ID;
			m_LoadNumber = load.LOAD_NUMBER;
			m_DockNumber = load.DOCK_NUMBER;
			m_DoorNumber = load.DOOR_NUMBER;
			this.DialogResult = DialogResult.OK;
		}
	}
}
