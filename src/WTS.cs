/*
 * Runs a Windows Forms window that follows one outbound load at a time. After a login dialog it
 * reads its settings from the application config and lets the user pick a load. It then subscribes
 * to three message subjects built from the dock and door, and fills a list of pick tickets and
 * racks, either from the load tracking service or, in standalone mode, from a local XML file.
 * Incoming LOAD and UNLOAD messages mark or clear rack rows and add colored entries to a scan
 * list, and PICKCOMPLETE reloads the data. A positive m_ActiveLoadId marks an active load, and
 * ClearLoadfromDevice resets it together with the screen and the subscriptions.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using PELVAVIO.WarehouseTracking.ServiceInterfaces;
using PELVAVIO.WarehouseTracking.DomainObjects;
using PELVAVIO.Common.Remoting;
using PELVAVIO.Common.UI.WinForms;
using PELVAVIO.Common.DomainObjects;
using PELVAVIO.Common.PELVAVIOException;
using PELVAVIO.Messaging.TibPubSub;
using PELVAVIO.Messaging.CommonTypes;
using PELVAVIO.Security.ExceptionObjects;
using PELVAVIO.ApplicationServices.Security;

namespace PELVAVIO.WTSClient
{
	public class WTS : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnSelectLoad;
		private System.Windows.Forms.Button btnCloseLoad;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblDockNumber;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblLoadNumber;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ProgressBar pbLoad;
		private System.Windows.Forms.ProgressBar pbPick;
		private System.Windows.Forms.ListView lvDetails;
		private System.Windows.Forms.Button btnSetup;
		private System.Windows.Forms.Timer timerHighlight;
		private System.Windows.Forms.Timer timerScans;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblDoorNumber;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListView lvScans;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblCurrentScanCount;

		private static readonly log4net.ILog log =
			log4net.LogManager.GetLogger(typeof(WTS));

		/// <summary>
		/// Shared by every instance; each service call below creates a fresh ILoadTracking proxy
		/// through it.
		/// </summary>
		protected static ServiceFactory sf = new ServiceFactory();
		/// <summary>
		/// Holds the subject subscriptions; the same subject strings must be passed to UnSubscribe
		/// as were passed to Subscribe.
		/// </summary>
		private TibPubSub m_TibPubSub = new TibPubSub();
		/// <summary>
		/// Passed to Subscribe for all three subjects, so it is the single receiver of incoming
		/// messages.
		/// </summary>
		private WTSMessageHandler m_wtsMsgHandler = null;
		private string m_MessageSubjectPrefix = null;
		/// <summary>
		/// Read from LOCATION_ID after login, changeable in Setup, and passed to the SelectLoad
		/// dialog to filter loads.
		/// </summary>
		private int m_LocationId = 0;
		/// <summary>
		/// Zero means no load is active; a positive value means the three subjects for the current
		/// dock and door are subscribed.
		/// </summary>
		private int m_ActiveLoadId = 0;
		private string m_ActiveLoadNumber = null;
		private string m_ActiveDockNumber = null;
		private string m_ActiveDoorNumber = null;
		/// <summary>
		/// Row limit for a load: rows at index m_MaxLoadContainers or later are shown in red, and
		/// Close Load is refused when the row count exceeds it.
		/// </summary>
		private int m_MaxLoadContainers = 0;
		private System.Windows.Forms.Button btnDeleteLoad;


		/// <summary>
		/// Main application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Configures log4net before the first log call so that the start message is written.
			log4net.Config.DOMConfigurator.Configure();
			log.Info("WTSClient.exe starting!");

			// Blocks until the main form closes, so the ending message is logged only after the
			// window is gone.
			System.Windows.Forms.Application.Run(new WTS());
			
			
			log.Info("WTSClient.exe ending!");
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public WTS()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Remoting is configured before any service proxy is created through sf.
			PELVAVIO.Common.Remoting.RemotingConfigurationHelper.Configure();

			// Created before login because it keeps a reference to this form for message
			// callbacks.
			m_wtsMsgHandler = new WTSMessageHandler(this);

			// Login
			using(PELVAVIO.WTSClient.Dialogs.Login login = new PELVAVIO.WTSClient.Dialogs.Login())
			{
				// Settings are read only after a successful login; cancelling the dialog ends the
				// process immediately through Environment.Exit.
				if(login.ShowDialog() == DialogResult.OK)
				{
					m_MessageSubjectPrefix = System.Configuration.ConfigurationSettings.AppSettings["MESSAGE_SUBJECT_PREFIX"];
					m_LocationId = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LOCATION_ID"]);
					m_MaxLoadContainers = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["MAX_CONTAINERS_PER_LOAD"]);
					// The config gives seconds; Timer.Interval needs milliseconds, so a setting of
					// 3 becomes 3000.
					timerHighlight.Interval = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["HIGHLIGHT_INTERVAL"]) * 1000;
					timerScans.Interval = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["CLEAR_INTERVAL"]) * 1000;
					
					// Select Load stays disabled until login succeeds; the other load buttons stay
					// disabled until a load is chosen.
					btnSelectLoad.Enabled = true;
				}
				else
				{
					Environment.Exit(0);
				}
			}

			
		}

		/// <summary>
		/// Releases the resources used by the form.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// Same subject format as btnSelectLoad_Click, so the subscriptions for the active dock
			// and door are released when the form is disposed.
			if( m_ActiveLoadId > 0)
			{
				m_TibPubSub.UnSubscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber + "." + m_ActiveDoorNumber + ".LOAD");
				m_TibPubSub.UnSubscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber + "." + m_ActiveDoorNumber + ".UNLOAD");
				m_TibPubSub.UnSubscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber + "." + m_ActiveDoorNumber + ".PICKCOMPLETE");
			}
			
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WTS));
			this.btnSelectLoad = new System.Windows.Forms.Button();
			this.btnCloseLoad = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvScans = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.label6 = new System.Windows.Forms.Label();
			this.lblCurrentScanCount = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lblDoorNumber = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.pbPick = new System.Windows.Forms.ProgressBar();
			this.label3 = new System.Windows.Forms.Label();
			this.lvDetails = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.pbLoad = new System.Windows.Forms.ProgressBar();
			this.label2 = new System.Windows.Forms.Label();
			this.lblDockNumber = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblLoadNumber = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.timerHighlight = new System.Windows.Forms.Timer(this.components);
			this.timerScans = new System.Windows.Forms.Timer(this.components);
			this.btnSetup = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnDeleteLoad = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSelectLoad
			// 
			this.btnSelectLoad.BackColor = System.Drawing.SystemColors.Control;
			this.btnSelectLoad.Enabled = false;
			this.btnSelectLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSelectLoad.Location = new System.Drawing.Point(312, 8);
			this.btnSelectLoad.Name = "btnSelectLoad";
			this.btnSelectLoad.Size = new System.Drawing.Size(76, 34);
			this.btnSelectLoad.TabIndex = 1;
			this.btnSelectLoad.Text = "Select Load";
			this.btnSelectLoad.Click += new System.EventHandler(this.btnSelectLoad_Click);
			// 
			// btnCloseLoad
			// 
			this.btnCloseLoad.BackColor = System.Drawing.SystemColors.Control;
			this.btnCloseLoad.Enabled = false;
			this.btnCloseLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCloseLoad.Location = new System.Drawing.Point(512, 8);
			this.btnCloseLoad.Name = "btnCloseLoad";
			this.btnCloseLoad.Size = new System.Drawing.Size(76, 34);
			this.btnCloseLoad.TabIndex = 2;
			this.btnCloseLoad.Text = "Close Load";
			this.btnCloseLoad.Click += new System.EventHandler(this.btnCloseLoad_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
			this.btnRefresh.Enabled = false;
			this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRefresh.Location = new System.Drawing.Point(616, 8);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(76, 34);
			this.btnRefresh.TabIndex = 4;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.lblDoorNumber);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.pbPick);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.lvDetails);
			this.groupBox1.Controls.Add(this.pbLoad);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.lblDockNumber);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.lblLoadNumber);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Enabled = false;
			this.groupBox1.Location = new System.Drawing.Point(8, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(776, 508);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvScans);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.lblCurrentScanCount);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(452, 172);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(316, 324);
			this.groupBox2.TabIndex = 30;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Current Scans";
			// 
			// lvScans
			// 
			this.lvScans.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader4,
																					  this.columnHeader5});
			this.lvScans.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvScans.FullRowSelect = true;
			this.lvScans.GridLines = true;
			this.lvScans.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvScans.HideSelection = false;
			this.lvScans.Location = new System.Drawing.Point(8, 20);
			this.lvScans.MultiSelect = false;
			this.lvScans.Name = "lvScans";
			this.lvScans.Size = new System.Drawing.Size(300, 188);
			this.lvScans.TabIndex = 25;
			this.lvScans.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Scan";
			this.columnHeader4.Width = 152;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Status";
			this.columnHeader5.Width = 115;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(16, 212);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 23);
			this.label6.TabIndex = 28;
			this.label6.Text = "Scan Count:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblCurrentScanCount
			// 
			this.lblCurrentScanCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 86.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCurrentScanCount.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCurrentScanCount.Location = new System.Drawing.Point(108, 200);
			this.lblCurrentScanCount.Name = "lblCurrentScanCount";
			this.lblCurrentScanCount.Size = new System.Drawing.Size(196, 116);
			this.lblCurrentScanCount.TabIndex = 27;
			this.lblCurrentScanCount.Text = "0";
			this.lblCurrentScanCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblCurrentScanCount.Click += new System.EventHandler(this.lblCurrentScanCount_Click);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(4, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 23);
			this.label5.TabIndex = 29;
			this.label5.Text = "Load Status:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDoorNumber
			// 
			this.lblDoorNumber.BackColor = System.Drawing.SystemColors.Window;
			this.lblDoorNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDoorNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDoorNumber.Location = new System.Drawing.Point(560, 72);
			this.lblDoorNumber.Name = "lblDoorNumber";
			this.lblDoorNumber.Size = new System.Drawing.Size(204, 23);
			this.lblDoorNumber.TabIndex = 28;
			this.lblDoorNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(456, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 23);
			this.label7.TabIndex = 27;
			this.label7.Text = "Door #:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pbPick
			// 
			this.pbPick.Location = new System.Drawing.Point(560, 104);
			this.pbPick.Name = "pbPick";
			this.pbPick.Size = new System.Drawing.Size(204, 28);
			this.pbPick.Step = 1;
			this.pbPick.TabIndex = 23;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(456, 108);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 22;
			this.label3.Text = "Pick Progress:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lvDetails
			// 
			this.lvDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader6,
																						this.columnHeader2,
																						this.columnHeader3});
			this.lvDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvDetails.FullRowSelect = true;
			this.lvDetails.GridLines = true;
			this.lvDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvDetails.HideSelection = false;
			this.lvDetails.Location = new System.Drawing.Point(8, 32);
			this.lvDetails.MultiSelect = false;
			this.lvDetails.Name = "lvDetails";
			this.lvDetails.Size = new System.Drawing.Size(436, 464);
			this.lvDetails.TabIndex = 18;
			this.lvDetails.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Pick Ticket";
			this.columnHeader1.Width = 105;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Route";
			this.columnHeader6.Width = 82;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Rack";
			this.columnHeader2.Width = 98;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Status";
			this.columnHeader3.Width = 124;
			// 
			// pbLoad
			// 
			this.pbLoad.Location = new System.Drawing.Point(560, 136);
			this.pbLoad.Name = "pbLoad";
			this.pbLoad.Size = new System.Drawing.Size(204, 28);
			this.pbLoad.Step = 1;
			this.pbLoad.TabIndex = 15;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(456, 140);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 23);
			this.label2.TabIndex = 14;
			this.label2.Text = "Load Progress:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDockNumber
			// 
			this.lblDockNumber.BackColor = System.Drawing.SystemColors.Window;
			this.lblDockNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDockNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDockNumber.Location = new System.Drawing.Point(560, 44);
			this.lblDockNumber.Name = "lblDockNumber";
			this.lblDockNumber.Size = new System.Drawing.Size(204, 23);
			this.lblDockNumber.TabIndex = 10;
			this.lblDockNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(456, 44);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 23);
			this.label4.TabIndex = 9;
			this.label4.Text = "Dock #:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblLoadNumber
			// 
			this.lblLoadNumber.BackColor = System.Drawing.SystemColors.Window;
			this.lblLoadNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblLoadNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLoadNumber.Location = new System.Drawing.Point(560, 16);
			this.lblLoadNumber.Name = "lblLoadNumber";
			this.lblLoadNumber.Size = new System.Drawing.Size(204, 23);
			this.lblLoadNumber.TabIndex = 8;
			this.lblLoadNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(484, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Load #:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// timerHighlight
			// 
			this.timerHighlight.Enabled = true;
			this.timerHighlight.Interval = 2000;
			this.timerHighlight.Tick += new System.EventHandler(this.timerHighlight_Tick);
			// 
			// timerScans
			// 
			this.timerScans.Enabled = true;
			this.timerScans.Interval = 4000;
			this.timerScans.Tick += new System.EventHandler(this.timerScans_Tick);
			// 
			// btnSetup
			// 
			this.btnSetup.BackColor = System.Drawing.SystemColors.Control;
			this.btnSetup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSetup.Location = new System.Drawing.Point(708, 8);
			this.btnSetup.Name = "btnSetup";
			this.btnSetup.Size = new System.Drawing.Size(76, 34);
			this.btnSetup.TabIndex = 10;
			this.btnSetup.Text = "Setup";
			this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 10);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(88, 36);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 11;
			this.pictureBox1.TabStop = false;
			// 
			// btnDeleteLoad
			// 
			this.btnDeleteLoad.BackColor = System.Drawing.SystemColors.Control;
			this.btnDeleteLoad.Enabled = false;
			this.btnDeleteLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDeleteLoad.Location = new System.Drawing.Point(412, 8);
			this.btnDeleteLoad.Name = "btnDeleteLoad";
			this.btnDeleteLoad.Size = new System.Drawing.Size(76, 34);
			this.btnDeleteLoad.TabIndex = 12;
			this.btnDeleteLoad.Text = "Delete Load";
			this.btnDeleteLoad.Click += new System.EventHandler(this.btnDeleteLoad_Click);
			// 
			// WTS
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.btnDeleteLoad);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnSetup);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.btnCloseLoad);
			this.Controls.Add(this.btnSelectLoad);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WTS";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Warehouse - RFID OB Load Validation";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Setup button click event handler.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void btnSetup_Click(object sender, System.EventArgs e)
		{
			// The dialog edits values in seconds. The intervals are converted from milliseconds
			// with integer division, so 4000 ms becomes "4" and then 4m, and on OK they are
			// multiplied back, so 4m becomes 4000.
			using(PELVAVIO.WTSClient.Dialogs.Setup setup = new PELVAVIO.WTSClient.Dialogs.Setup())
			{
				setup.HighlightInterval = decimal.Parse((timerHighlight.Interval/1000).ToString());
				setup.ScansInterval = decimal.Parse((timerScans.Interval/1000).ToString());
				setup.MaxLoadContainers = decimal.Parse(m_MaxLoadContainers.ToString());
				setup.LocationId = m_LocationId;
				if(setup.ShowDialog () == DialogResult.OK)
				{
					timerHighlight.Interval = int.Parse((setup.HighlightInterval * 1000).ToString());
					timerScans.Interval = int.Parse((setup.ScansInterval * 1000).ToString());
					m_MaxLoadContainers = int.Parse(setup.MaxLoadContainers.ToString());
					m_LocationId = setup.LocationId;
				}
			}
		}

		/// <summary>
		/// Select load button click event handler.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void btnSelectLoad_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			// Select Load
			using(PELVAVIO.WTSClient.Dialogs.SelectLoad select = new PELVAVIO.WTSClient.Dialogs.SelectLoad())
			{
				select.LocationId = m_LocationId;
				if(select.ShowDialog () == DialogResult.OK)
				{
					// Clears any previous load first, which unsubscribes the old dock and door
					// subjects before the new IDs overwrite them.
					if( m_ActiveLoadId > 0)
					{
						ClearLoadfromDevice();
					}

					m_ActiveLoadId = select.LoadId;
					m_ActiveLoadNumber = select.LoadNumber;
					m_ActiveDockNumber = select.DockNumber;
					m_ActiveDoorNumber = select.DoorNumber;

					
					try
					{
						// Subjects are prefix, dock, door and kind joined by dots. With prefix P,
						// dock 3 and door 12 the first one is "P.3.12.LOAD".
						m_TibPubSub.Subscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber  + "." + m_ActiveDoorNumber + ".LOAD", m_wtsMsgHandler);
						m_TibPubSub.Subscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber  + "." + m_ActiveDoorNumber + ".UNLOAD", m_wtsMsgHandler);
						m_TibPubSub.Subscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber  + "." + m_ActiveDoorNumber + ".PICKCOMPLETE", m_wtsMsgHandler);
					}
					catch(Exception ex)
					{
						CommonMessageBox.Show(ex.Message, "Error Loading Load");
						// A subscribe failure drops the subjects already subscribed and the new
						// load's IDs, and resets the cursor, before it returns.
						ClearLoadfromDevice();
						this.Cursor = Cursors.Default;
						return;
					}

					// Buttons and the details group are enabled only once all three subscriptions
					// succeed.
					btnRefresh.Enabled = true;
					btnCloseLoad.Enabled = true;
					btnDeleteLoad.Enabled = true;
					groupBox1.Enabled = true;
					
					// LoadData fills the rows; the progress bars are computed afterwards from
					// those rows.
					LoadData(m_ActiveLoadId);
					UpdateDetails();
					UpdateLoadProgress();
					UpdatePickProgress();

				}
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Refresh button click event handler.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			// UpdateDetails is not called here because LoadData already calls it.
			LoadData(m_ActiveLoadId);
			UpdateLoadProgress();
			UpdatePickProgress();
		}

		/// <summary>
		/// Close load button click event handler.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void btnCloseLoad_Click(object sender, System.EventArgs e)
		{
			// Refuses to close the load when the rows exceed the limit, before any confirmation is
			// shown.
			if(lvDetails.Items.Count > m_MaxLoadContainers)
			{
				CommonMessageBox.Show("The load has more than the allowed max containers.", "Max Load Exceeded");
				return;
			}

			if(CommonMessageBoxQuestion.Show("Are you sure you want to close load for dock: "
												+ m_ActiveDockNumber + " and door: " + m_ActiveDoorNumber
												+ "?\n\n- ASN will be sent"
												+ "\n- BOL will be printed"
												+ "\n- Shipping Manifest will be printed"
												, "Close Load") == DialogResult.Yes)
			{
				ILoadTracking LoadTrackingService = sf.CreateServerActivatedObject(typeof(ILoadTracking)) as ILoadTracking;
				try
				{
					// In standalone mode no server call is made, but the screen is still cleared.
					if(!bool.Parse(System.Configuration.ConfigurationSettings.AppSettings["STANDALONE_FLAG"]))
					{
						LoadTrackingService.CloseLoad(m_ActiveLoadId);
					}

					// Reached only when CloseLoad did not throw; a BusinessRuleException leaves
					// the load on screen and subscribed.
					ClearLoadfromDevice();
				}
				catch(BusinessRuleException ex)
				{
					CommonMessageBox.Show(ex.Message, "Closing Load Error");
				}

			}
		}

		/// <summary>
		/// Delete load button click event handler.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void btnDeleteLoad_Click(object sender, System.EventArgs e)
		{

			if(CommonMessageBoxQuestion.Show("Are you sure you want to delete load for dock: "
				+ m_ActiveDockNumber + " and door: " + m_ActiveDoorNumber
				+ "?"
				, "Delete Load") == DialogResult.Yes)
			{
				ILoadTracking LoadTrackingService = sf.CreateServerActivatedObject(typeof(ILoadTracking)) as ILoadTracking;
				try
				{
					// Same standalone rule as Close Load: the server delete is skipped, but the
					// local state is still cleared.
					if(!bool.Parse(System.Configuration.ConfigurationSettings.AppSettings["STANDALONE_FLAG"]))
					{
						LoadTrackingService.DeleteLoad(m_ActiveLoadId);
					}

					ClearLoadfromDevice();
				}
				catch(BusinessRuleException ex)
				{
					CommonMessageBox.Show(ex.Message, "Deleting Load Error");
				}

			}
		}

		/// <summary>
		/// Clears the currently viewed load from the screen and unsubscribes for messages.
		/// </summary>
		private void ClearLoadfromDevice()
		{
			// Resets the screen to its no-load state. It is used after close, delete, a subscribe
			// failure, a deleted or closed load, and before switching loads.
			btnRefresh.Enabled = false;
			btnDeleteLoad.Enabled = false;
			btnCloseLoad.Enabled = false;

			lvDetails.Items.Clear();
			lvScans.Items.Clear();

			lblLoadNumber.Text = "";
			lblDockNumber.Text = "";
			lblDoorNumber.Text = "";

			pbPick.Value = 0;
			pbLoad.Value = 0;

			// The guard uses the current IDs, so it must run before they are reset below.
			if(m_ActiveLoadId > 0)
			{
				// Unsubscribe for Messages
				m_TibPubSub.UnSubscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber  + "." + m_ActiveDoorNumber + ".LOAD");
				m_TibPubSub.UnSubscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber  + "." + m_ActiveDoorNumber + ".UNLOAD");
				m_TibPubSub.UnSubscribe(m_MessageSubjectPrefix + "." + m_ActiveDockNumber  + "." + m_ActiveDoorNumber + ".PICKCOMPLETE");
			}
			// Select Load stays enabled, so the user can pick another load.
			m_ActiveLoadId = 0;
			m_ActiveLoadNumber = null;
			m_ActiveDoorNumber = null;
			m_ActiveDockNumber = null;

			groupBox1.Enabled = false;
		}

		/// <summary>
		/// Event handler for messages received by the wtsMsgHandler.
		/// </summary>
		/// <param name="msg"></param>
		public void OnWTSMsg(IPubSubMsg msg)
		{
			// Receives messages from WTSMessageHandler and dispatches on the subject suffix.
			string strSubject = msg.Subject;
			
			// UNLOAD must be tested before LOAD, because a subject ending in "UNLOAD" also ends in
			// "LOAD".
			if(strSubject.EndsWith("UNLOAD"))
			{
				// The payload is expected in a field named "xml". A message without it, or with a
				// value that is not an XmlDocument, is ignored.
				XmlDocumentField xmlDocField = msg.Message.Fields["xml"] as XmlDocumentField;
				if(xmlDocField == null)
				{
					return;
				}

				XmlDocument xmlDoc = xmlDocField.GetValue() as System.Xml.XmlDocument;
				if(xmlDoc == null)
				{
					return;
				}

				log.Debug("UNLOAD: " + xmlDoc.InnerXml);

				// Every RackId element anywhere in the document is processed, and the text of its
				// first child is taken as the container ID.
				XmlNodeList nlRacks = xmlDoc.SelectNodes("//RackId");
				if(nlRacks == null)
				{
					return;
				}

				foreach(XmlNode node in nlRacks)
				{
					if(node.FirstChild != null)
					{
						UnloadContainer(node.FirstChild.Value.ToString());
					}
				}
			}
			else if(strSubject.EndsWith("LOAD"))
			{
				XmlDocumentField xmlDocField = msg.Message.Fields["xml"] as XmlDocumentField;
				if(xmlDocField == null)
				{
					return;
				}

				XmlDocument xmlDoc = xmlDocField.GetValue() as System.Xml.XmlDocument;
				if(xmlDoc == null)
				{
					return;
				}

				log.Debug("LOAD: " + xmlDoc.InnerXml);

				XmlNodeList nlRacks = xmlDoc.SelectNodes("//RackId");
				if(nlRacks == null)
				{
					return;
				}

				foreach(XmlNode node in nlRacks)
				{
					if(node.FirstChild != null)
					{
						LoadContainer(node.FirstChild.Value.ToString());
					}
				}
			}
			else if(strSubject.EndsWith("PICKCOMPLETE"))
			{
				log.Debug("PICK COMPLETE");

				PickComplete();
			}
 
		}

		/// <summary>
		/// Process the scan command.
		/// </summary>
		/// <param name="ContainerId">ContainerId of rack scanned.</param>
		/// <param name="Status">Status of rack scanned.</param>
		/// <param name="Found">True if rack was on the current load, otherwise false.</param>
		private void Scan(string ContainerId, string Status, bool Found)
		{
			// The first column holds the label passed in, such as "Rack: R1"; the second holds the
			// status, or "Invalid Rack" when the rack is not on the load.
			ListViewItem scanItem = new ListViewItem(ContainerId);
			
			if(Found)
			{
				scanItem.BackColor = System.Drawing.Color.Green;
				scanItem.ForeColor = System.Drawing.Color.White;

				scanItem.SubItems.Add(Status);
			}
			else
			{
				scanItem.BackColor = System.Drawing.Color.Red;
				scanItem.ForeColor = System.Drawing.Color.White;
				scanItem.SubItems.Add("Invalid Rack");

				// A modal box is shown for an unknown rack, so processing of the rest of the
				// message waits until it is dismissed.
				CommonMessageBox.Show("Invalid Rack: " + ContainerId 
										+ "\n\nPlease return cart to outbound staging area."
										, "Invalid Rack!");
			}

			// Newest scans go at the top; the count label shows how many scans have arrived since
			// the list was last cleared.
			lvScans.Items.Insert(0, scanItem);

			lblCurrentScanCount.Text = lvScans.Items.Count.ToString();

			// Restarting both timers delays the color reset and the list clear until the full
			// intervals pass with no new scan.
			timerHighlight.Stop();
			timerHighlight.Start();

			timerScans.Stop();
			timerScans.Start();
		}

		/// <summary>
		/// Loads the container on the load.
		/// </summary>
		/// <param name="ContainerId">Container to load.</param>
		private void LoadContainer(string ContainerId)
		{
			// An empty rack ID is skipped entirely and produces no scan entry.
			if(ContainerId == null || ContainerId == "")
			{
				return;
			}

			bool bFound = false;
			foreach(ListViewItem item in lvDetails.Items)
			{
				// Column 2 holds the rack serial number and column 3 the status. Only the first
				// matching row is updated.
				if(item.SubItems[2].Text == ContainerId)
				{
					item.SubItems[3].Text = "Loaded";
					bFound = true;
					break;
				}
			}

			// The scan entry is added whether or not the rack was found; bFound decides its color
			// and message.
			Scan("Rack: " + ContainerId, "Loaded", bFound);
			UpdateLoadProgress();
		}

		/// <summary>
		/// Unload the container from the load.
		/// </summary>
		/// <param name="ContainerId">Container to unload.</param>
		private void UnloadContainer(string ContainerId)
		{
			if(ContainerId == null || ContainerId == "")
			{
				return;
			}

			// Clearing the status text makes the row count as not loaded in UpdateLoadProgress.
			bool bFound = false;
			foreach(ListViewItem item in lvDetails.Items)
			{
				if(item.SubItems[2].Text == ContainerId)
				{
					item.SubItems[3].Text = "";
					bFound = true;
					break;
				}
			}

			Scan("Rack: " + ContainerId, "Unloaded", bFound);
			UpdateLoadProgress();
			// Row colors are recomputed here as well, although the row count does not change.
			UpdateDetails();
		}

		/// <summary>
		/// Picking is complete.  Refresh the load.
		/// </summary>
		private void PickComplete()
		{
			// Reloads from the source and recomputes both progress bars, the same as pressing
			// Refresh.
			btnRefresh_Click(null, null);
		}

		#region Load up the load from the database

		/// <summary>
		/// Load the load information.
		/// </summary>
		/// <param name="LoadId">LoadId to select and load.</param>
		private void LoadData(int LoadId)
		{
			// Rebuilds lvDetails from scratch for LoadId. Labels are filled from the active
			// fields, not from the fetched load.
			this.Cursor = Cursors.WaitCursor;

			lvDetails.BeginUpdate();

			lvDetails.Items.Clear();

			pbPick.Value = 0;
			pbLoad.Value = 0;

			lblLoadNumber.Text = m_ActiveLoadNumber;
			lblDockNumber.Text = m_ActiveDockNumber;
			lblDoorNumber.Text = m_ActiveDoorNumber;

			try
			{
				WTSLoad load;
				// Standalone mode reads dummy_data.xml from the working directory and does not use
				// LoadId.
				if(bool.Parse(System.Configuration.ConfigurationSettings.AppSettings["STANDALONE_FLAG"]))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load("dummy_data.xml");

					load = SerializationUtility.XmlDeserialize(typeof(WTSLoad), doc) as WTSLoad;
				}
				else
				{
					ILoadTracking LoadTrackingService = sf.CreateServerActivatedObject(typeof(ILoadTracking)) as ILoadTracking;
					load = LoadTrackingService.GetById(LoadId);

					// A missing load or one that is no longer Open clears the screen. The early
					// returns end the list update and reset the cursor themselves, because they
					// skip the code at the bottom.
					if(load == null)
					{
						CommonMessageBox.Show("The load has been deleted!", "Load Deleted");
						ClearLoadfromDevice();

						lvDetails.EndUpdate();
						this.Cursor = Cursors.Default;

						return;
					}
					else if(load.WTS_LOAD_STATUS_TYPE_ID != (int)WTSLoad.LoadStatusTypes.Open)
					{
						CommonMessageBox.Show("The load has been closed!", "Load Closed");
						ClearLoadfromDevice();

						lvDetails.EndUpdate();
						this.Cursor = Cursors.Default;

						return;
					}

				}
				
				// Load up the Load
				foreach( WTSPickTicket pickticket in load.PickTickets)
				{
					// A ticket without containers still gets one row, with empty route, rack and
					// status, so it counts toward progress and the row limit.
					if(pickticket.CONTAINERS.Length == 0)
					{
						ListViewItem pickItem = new ListViewItem(pickticket.ID_NUMBER);
						pickItem.Tag = pickticket;
						pickItem.SubItems.Add("");
						pickItem.SubItems.Add("");
						pickItem.SubItems.Add("");
						lvDetails.Items.Add(pickItem);
					}
					else
					{
						foreach(WTSContainerInstance containerInst in pickticket.CONTAINERS)
						{
							ListViewItem containerItem = new ListViewItem(pickticket.ID_NUMBER);
							containerItem.Tag = pickticket;
							// Column order matches the headers: ticket, route (the second
							// reference number), rack serial trimmed of spaces, and status.
							containerItem.SubItems.Add(containerInst.REFERENCES[1].REFERENCE_NUMBER);
							containerItem.SubItems.Add(containerInst.CONTAINER_INSTANCE_DOC.ContainerInstance.SERIAL_NUMBER.Trim());

							string strStatus = "";
							// Only the Loaded status is shown as text; every other container
							// status leaves the column blank, and a blank counts as not loaded.
							switch(containerInst.WTS_CONTAINER_STATUS_TYPE_ID)
							{
								case (int)WTSContainer.ContainerStatus.Loaded:
									strStatus = "Loaded";
									break;
								default:
									break;
							}


							containerItem.SubItems.Add(strStatus);
							lvDetails.Items.Add(containerItem);
						}
					}

				}
			}
			catch(Exception)
			{
				// Any failure leaves whatever rows were added before it, and the code below still
				// runs.
				CommonMessageBox.Show("Error retrieving load!", "Error");
			}
			UpdateDetails();

			lvDetails.EndUpdate();

			this.Cursor = Cursors.Default;
		}

		#endregion

		#region Update Load Information

		/// <summary>
		/// Update the load details.  This hilights rows that exceed the 
		/// allowed maximum for load.
		/// </summary>
		private void UpdateDetails()
		{
			this.Cursor = Cursors.WaitCursor;

			foreach(ListViewItem item in lvDetails.Items)
			{
				// Index is zero-based, so with a limit of 20 the rows at index 0 to 19 are white
				// and the 21st row onward is red.
				if(item.Index > m_MaxLoadContainers - 1)
				{
					item.BackColor = System.Drawing.Color.Red;
					item.ForeColor = System.Drawing.Color.White;
				}
				else
				{
					item.BackColor = System.Drawing.Color.White;
					item.ForeColor = System.Drawing.Color.Black;
				}
			}

			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Update the load progress bar.
		/// </summary>
		private void UpdateLoadProgress()
		{
			this.Cursor = Cursors.WaitCursor;

			pbLoad.Value = 0;
			decimal decTotalRows = 0;
			decimal decLoadedRows = 0;
			decimal decCalc = 0;

			foreach(ListViewItem item in lvDetails.Items)
			{
				decTotalRows++;
				// Any non-blank status counts as loaded. With 4 rows and 3 statuses filled, 3 / 4
				// * 100 = 75, so the bar shows 75.
				if(item.SubItems[3].Text != "")
				{
					decLoadedRows++;
				}
			}

			// With no rows the bar stays at zero, and no division by zero occurs.
			if(decTotalRows != 0)
			{
				decCalc = (decLoadedRows / decTotalRows) * 100;
				pbLoad.Value = (int)decCalc;
			}

			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Update the picking progress bar.
		/// </summary>
		private void UpdatePickProgress()
		{
			this.Cursor = Cursors.WaitCursor;

			pbPick.Value = 0;
			decimal decTotalTickets = 0;
			decimal decPickedTickets = 0;
			decimal decCalc = 0;

			string strPrevPickTicket = "";
			foreach(ListViewItem item in lvDetails.Items)
			{
				// Each row's Tag was set to its pick ticket in LoadData, so the cast depends on
				// rows coming only from there.
				WTSPickTicket pt = (WTSPickTicket)item.Tag;

				// A ticket is counted once per consecutive run of its rows, which works because
				// LoadData adds all rows of a ticket together. For rows A, A, B where only A is
				// Picked, 1 / 2 * 100 gives 50.
				if(pt.ID_NUMBER != strPrevPickTicket)
				{
					decTotalTickets++;
					if(pt.WTS_PICK_TICKET_STATUS_TYPE_ID == (int)WTSPickTicket.PickTicketStatus.Picked)
					{
						decPickedTickets++;
					}
				}
				strPrevPickTicket = pt.ID_NUMBER;
			}

			if(decTotalTickets != 0)
			{
				decCalc = (decPickedTickets / decTotalTickets) * 100;
				pbPick.Value = (int)decCalc;
			}

			this.Cursor = Cursors.Default;
		}

		#endregion

		#region Highlight and Clear timers

		/// <summary>
		/// Highlight timer event handler.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void timerHighlight_Tick(object sender, System.EventArgs e)
		{
			// Returns every scan row to normal window colors. Because this timer repeats, it also
			// keeps resetting rows added later.
			foreach (ListViewItem item in lvScans.Items)
			{
				item.ForeColor = System.Drawing.SystemColors.WindowText;
				item.BackColor = System.Drawing.SystemColors.Window;
			}

		}

		/// <summary>
		/// Clear scans timer event handler.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void timerScans_Tick(object sender, System.EventArgs e)
		{
			// Empties the scan list and resets the count label to 0 once the clear interval passes
			// with no new scan.
			lvScans.Items.Clear();
			lblCurrentScanCount.Text = lvScans.Items.Count.ToString();
		}

		#endregion

		/// <summary>
		/// Bound to the Click event of the scan count label in InitializeComponent; it does
		/// nothing.
		/// </summary>
		private void lblCurrentScanCount_Click(object sender, System.EventArgs e)
		{
	
		}
	}
}
