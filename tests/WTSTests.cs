/*
 * Drives the WTS main window through its buttons and dialogs, then checks its labels, list rows
 * and progress bars and the data file. Each test starts from a fresh copy of loads.original.xml,
 * and Dispose disposes the window and calls Ui.Reset. Dialog work is passed to Ui.Then before the
 * Press that opens the dialog. Publish sends messages on subjects prefixed with "WTS.OB.", and
 * Edit and Status change or read the data file directly. The standalone test repeats a short run
 * in a separate AppDomain whose config differs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using PELVAVIO.Messaging.TibPubSub;
using Xunit;

namespace PELVAVIO.WTSClient.Tests
{
	/// <summary>
	/// The jobs through the real window, its dialogs and the stand-ins, each on its own copy of the
	/// load-tracking data file.
	/// </summary>
	public class WTSTests : IDisposable
	{
		/// <summary>
		/// Stays null until Start or the sign-in test builds the window, which is why Dispose
		/// checks it.
		/// </summary>
		private WTS m_WTS = null;
		private string m_DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "loads.xml");

		public WTSTests()
		{
			// Overwrite is true, so a loads.xml changed by an earlier test is replaced; xUnit
			// builds a new instance for every test.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "loads.original.xml"), m_DataFile, true);
		}

		public void Dispose()
		{
			if(m_WTS != null)
			{
				m_WTS.Dispose();
			}
			Ui.Reset();
		}

		#region Helpers
		/// <summary>
		/// The action sets both text boxes before clicking OK, so btnOK_Click reads these values.
		/// </summary>
		private static Action<Form> SignIn(string userName, string password)
		{
			return delegate(Form login)
			{
				Ui.Named<TextBox>(login, "txtUserName").Text = userName;
				Ui.Named<TextBox>(login, "txtPassword").Text = password;
				Ui.Click("OK")(login);
			};
		}

		private void Start()
		{
			// The sign-in action is handed over before the window is built, since the sign-in test
			// expects the Login caption after new WTS() and Show().
			Ui.Then(SignIn("dock", "secret"));
			m_WTS = new WTS();
			m_WTS.Show();
		}

		private static string[] Loads(Form select)
		{
			return Ui.Named<ListView>(select, "lvLoads").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		private void Choose(string loadNumber)
		{
			Ui.Then(delegate(Form select)
			{
				foreach(ListViewItem item in Ui.Named<ListView>(select, "lvLoads").Items)
				{
					// Selects only the row whose text equals loadNumber and deselects the rest;
					// with no match, nothing is selected.
					item.Selected = item.Text == loadNumber;
				}
				Ui.Click("OK")(select);
			});
			Press("btnSelectLoad");
		}

		private void Setup(decimal highlight, decimal clear, decimal max, decimal location, string button)
		{
			Ui.Then(delegate(Form setup)
			{
				// Each value must lie within its control's Minimum and Maximum, or setting it
				// throws.
				Ui.Named<NumericUpDown>(setup, "nudHighlightInterval").Value = highlight;
				Ui.Named<NumericUpDown>(setup, "nudScansInterval").Value = clear;
				Ui.Named<NumericUpDown>(setup, "nudMaxLoadContainers").Value = max;
				Ui.Named<NumericUpDown>(setup, "nudLocationId").Value = location;
				Ui.Click(button)(setup);
			});
			Press("btnSetup");
		}

		private void Press(string button)
		{
			Ui.Named<Button>(m_WTS, button).PerformClick();
		}

		private string[] Rows(string listView)
		{
			// Each row becomes its subitem texts joined by "|", e.g. "PT5002|R14|RACK103|Loaded";
			// an empty last column leaves a trailing "|".
			return Ui.Named<ListView>(m_WTS, listView).Items.Cast<ListViewItem>()
				.Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
		}

		private string Text(string label)
		{
			return Ui.Named<Control>(m_WTS, label).Text;
		}

		private int Progress(string bar)
		{
			return Ui.Named<ProgressBar>(m_WTS, bar).Value;
		}

		private static void Publish(string subject, PELVAVIO.Messaging.CommonTypes.Message message)
		{
			// "D1.11.LOAD" becomes "WTS.OB.D1.11.LOAD".
			new TibPubSub().Publish("WTS.OB." + subject, message);
		}

		private static LoadMessage Racks(string rack)
		{
			// The rack is inserted as raw text, so it must hold no XML markup characters or
			// LoadMessage throws XmlException.
			return new LoadMessage("<Scan><RackId>" + rack + "</RackId></Scan>");
		}

		/// <summary>
		/// Changes the data file as another client would.
		/// </summary>
		private void Edit(string xpath, Action<XmlElement> change)
		{
			// The whole file is read and rewritten; the tests then press Refresh, Close or Delete
			// so the window meets the change.
			XmlDocument doc = new XmlDocument();
			doc.Load(m_DataFile);
			change((XmlElement)doc.SelectSingleNode(xpath));
			doc.Save(m_DataFile);
		}

		private string Status(int loadId)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(m_DataFile);
			XmlElement load = (XmlElement)doc.SelectSingleNode("//WTSLoad[@WTS_LOAD_ID='" + loadId + "']");
			// Tests read "1" before closing and "2" after a close.
			return load == null ? "deleted" : load.GetAttribute("WTS_LOAD_STATUS_TYPE_ID");
		}

		private void AssertCleared()
		{
			Assert.Equal("", Text("lblLoadNumber"));
			Assert.Empty(Rows("lvDetails"));
			Assert.False(Ui.Named<Button>(m_WTS, "btnRefresh").Enabled);
		}
		#endregion

		[Fact]
		public void SignInRefusesAnEmptyPasswordThenShowsTheWindow()
		{
			// The empty password fails, the OK click dismisses the Login Failed box, and the
			// second sign-in succeeds, giving the three captions asserted below.
			Ui.Then(SignIn("dock", ""));
			Ui.Then(Ui.Click("OK"));
			Ui.Then(SignIn("dock", "secret"));
			m_WTS = new WTS();
			m_WTS.Show();

			Assert.Equal(new[] { "Login", "Login Failed", "Login" }, Ui.Seen);
			Assert.True(Ui.Named<Button>(m_WTS, "btnSelectLoad").Enabled);
		}

		[Fact]
		public void SetupShowsTheSettingsAndOkAppliesThem()
		{
			Start();
			decimal[] shown = null;
			Ui.Then(delegate(Form setup)
			{
				shown = new[] { "nudHighlightInterval", "nudScansInterval", "nudMaxLoadContainers", "nudLocationId" }
					.Select(n => Ui.Named<NumericUpDown>(setup, n).Value).ToArray();
				Ui.Click("Cancel")(setup);
			});
			Press("btnSetup");
			// These are the values the window puts into the dialog before any change.
			Assert.Equal(new decimal[] { 5, 30, 6, 1 }, shown);

			// With max 8 the eight rows of L1002 stay uncoloured, whereas with the default 6 the
			// rows at indexes 6 and 7 are red.
			Setup(5, 30, 8, 1, "OK");
			Choose("L1002");
			Assert.DoesNotContain(Ui.Named<ListView>(m_WTS, "lvDetails").Items.Cast<ListViewItem>(), i => i.BackColor == Color.Red);

			string[] listed = null;
			Setup(5, 30, 8, 2, "OK");
			// Cancel must discard location 1, so Select Load still lists only the location-2 load.
			Setup(5, 30, 8, 1, "Cancel");
			Ui.Then(delegate(Form select) { listed = Loads(select); Ui.Click("Cancel")(select); });
			Press("btnSelectLoad");
			Assert.Equal(new[] { "L2001" }, listed);
		}

		[Fact]
		public void SelectLoadListsTheOpenLoadsAndShowsTheChosenOne()
		{
			Start();
			string[] listed = null;
			Ui.Then(delegate(Form select) { listed = Loads(select); Ui.Click("OK")(select); });
			Ui.Then(Ui.Click("OK"));
			Choose("L1001");

			Assert.Equal(new[] { "L1001", "L1002", "L1003" }, listed);
			// Login plus the three dialog captions produced by the first Select Load, its
			// follow-up box and the dialog opened by Choose.
			Assert.Equal(4, Ui.Seen.Count);
			Assert.Equal(new[] { "L1001", "D1", "11" }, new[] { Text("lblLoadNumber"), Text("lblDockNumber"), Text("lblDoorNumber") });
			Assert.Equal(new[] { "PT5001|R12|RACK101|", "PT5001|R12|RACK102|", "PT5002|R14|RACK103|Loaded", "PT5003|||" }, Rows("lvDetails"));
			// 25 matches one of four rows loaded, the same 1-of-4 rate that becomes 50 when a
			// second rack is loaded; 33 becomes 66 once one more ticket is marked picked.
			Assert.Equal(33, Progress("pbPick"));
			Assert.Equal(25, Progress("pbLoad"));

			// Another load: rows past the max are red, and the old load's subjects are dropped.
			Choose("L1002");
			Assert.Equal(new[] { 6, 7 }, Ui.Named<ListView>(m_WTS, "lvDetails").Items.Cast<ListViewItem>()
				.Where(i => i.BackColor == Color.Red).Select(i => i.Index));
			// After switching to L1002 at door 12, a LOAD for door 11 must be ignored, so only
			// RACK201 appears.
			Publish("D1.11.LOAD", Racks("RACK101"));
			Publish("D1.12.LOAD", Racks("RACK201"));
			Assert.True(Ui.WaitFor(() => Rows("lvScans").Length > 0));
			Assert.Equal(new[] { "Rack: RACK201|Loaded" }, Rows("lvScans"));
		}

		[Fact]
		public void RefreshClearsALoadClosedOrDeletedMeanwhile()
		{
			Start();
			Choose("L1003");
			// Load 3 is closed in the file behind the window's back; the OK action dismisses the
			// box that Refresh raises.
			Edit("//WTSLoad[@WTS_LOAD_ID='3']", load => load.SetAttribute("WTS_LOAD_STATUS_TYPE_ID", "2"));
			Ui.Then(Ui.Click("OK"));
			Press("btnRefresh");
			Assert.Equal("Load Closed", Ui.Seen.Last());
			AssertCleared();

			Choose("L1001");
			// Removing the element makes Refresh report the load as deleted instead of closed.
			Edit("//WTSLoad[@WTS_LOAD_ID='1']", load => load.ParentNode.RemoveChild(load));
			Ui.Then(Ui.Click("OK"));
			Press("btnRefresh");
			Assert.Equal("Load Deleted", Ui.Seen.Last());
			AssertCleared();
		}

		[Fact]
		public void CloseLoadChecksTheMaxAsksAndClosesOnTheServer()
		{
			Start();
			Choose("L1002");
			// L1002 has eight rows against a max of 6, so closing is refused before any question
			// is asked.
			Ui.Then(Ui.Click("OK"));
			Press("btnCloseLoad");
			Assert.Equal("Max Load Exceeded", Ui.Seen.Last());

			Choose("L1003");
			// Answering No must leave the load shown and its file status at "1".
			Ui.Then(Ui.Click("No"));
			Press("btnCloseLoad");
			Assert.Equal("L1003", Text("lblLoadNumber"));
			Assert.Equal("1", Status(3));

			Ui.Then(Ui.Click("Yes"));
			Press("btnCloseLoad");
			AssertCleared();
			Assert.Equal("2", Status(3));

			// A load closed by another client meanwhile is refused by the server.
			Choose("L1001");
			// The server is expected to refuse because the file already says closed; Yes answers
			// the question and OK dismisses the error, with the load still shown.
			Edit("//WTSLoad[@WTS_LOAD_ID='1']", load => load.SetAttribute("WTS_LOAD_STATUS_TYPE_ID", "2"));
			Ui.Then(Ui.Click("Yes"));
			Ui.Then(Ui.Click("OK"));
			Press("btnCloseLoad");
			Assert.Equal("Closing Load Error", Ui.Seen.Last());
			Assert.Equal("L1001", Text("lblLoadNumber"));
		}

		[Fact]
		public void DeleteLoadDeletesOnTheServer()
		{
			Start();
			Choose("L1003");
			Ui.Then(Ui.Click("Yes"));
			Press("btnDeleteLoad");
			AssertCleared();
			Assert.Equal("deleted", Status(3));

			Choose("L1001");
			// The load is already gone from the file, so the delete must fail with an error box.
			Edit("//WTSLoad[@WTS_LOAD_ID='1']", load => load.ParentNode.RemoveChild(load));
			Ui.Then(Ui.Click("Yes"));
			Ui.Then(Ui.Click("OK"));
			Press("btnDeleteLoad");
			Assert.Equal("Deleting Load Error", Ui.Seen.Last());
		}

		[Fact]
		public void RackLoadedTurnsItsRowLoadedAndAnUnknownRackIsInvalid()
		{
			Start();
			Choose("L1001");
			Publish("D1.11.LOAD", Racks("RACK101"));
			Assert.True(Ui.WaitFor(() => Rows("lvScans").Length == 1));
			// The matching detail row gains the Loaded status, and the load bar moves from 25 to
			// 50 (two of four rows).
			Assert.Equal("PT5001|R12|RACK101|Loaded", Rows("lvDetails")[0]);
			Assert.Equal("Rack: RACK101|Loaded", Rows("lvScans")[0]);
			Assert.Equal(Color.Green, Ui.Named<ListView>(m_WTS, "lvScans").Items[0].BackColor);
			Assert.Equal("1", Text("lblCurrentScanCount"));
			Assert.Equal(50, Progress("pbLoad"));

			Ui.Then(Ui.Click("OK"));
			// The OK action dismisses the Invalid Rack! box; the new scan row goes on top, in red,
			// and the load bar stays at 50.
			Publish("D1.11.LOAD", Racks("RACK999"));
			Assert.True(Ui.WaitFor(() => Rows("lvScans").Length == 2));
			Assert.Equal("Invalid Rack!", Ui.Seen.Last());
			Assert.Equal("Rack: RACK999|Invalid Rack", Rows("lvScans")[0]);
			Assert.Equal(Color.Red, Ui.Named<ListView>(m_WTS, "lvScans").Items[0].BackColor);
			Assert.Equal(50, Progress("pbLoad"));
		}

		[Fact]
		public void RackUnloadedClearsItsRowStatus()
		{
			Start();
			Choose("L1001");
			// RACK103 was the only loaded row, so unloading it empties its status column and drops
			// the bar to 0.
			Publish("D1.11.UNLOAD", Racks("RACK103"));
			Assert.True(Ui.WaitFor(() => Rows("lvScans").Length == 1));
			Assert.Equal("PT5002|R14|RACK103|", Rows("lvDetails")[2]);
			Assert.Equal("Rack: RACK103|Unloaded", Rows("lvScans")[0]);
			Assert.Equal(0, Progress("pbLoad"));
		}

		[Fact]
		public void PickCompleteReadsTheLoadAgain()
		{
			Start();
			Choose("L1001");
			// Marking PT5002 picked in the file changes nothing until PICKCOMPLETE makes the
			// window read the load again, raising the pick bar from 33 to 66.
			Edit("//WTSPickTicket[@ID_NUMBER='PT5002']", ticket => ticket.SetAttribute("WTS_PICK_TICKET_STATUS_TYPE_ID", "2"));
			Publish("D1.11.PICKCOMPLETE", new PickCompleteMessage());
			Assert.True(Ui.WaitFor(() => Progress("pbPick") == 66));
		}

		[Fact]
		public void ScanRowsLoseTheirColourThenClear()
		{
			Start();
			// A 1 second highlight and a 2 second clear keep the waits short; the row must lose
			// its colour first while the count stays at 1.
			Setup(1, 2, 6, 1, "OK");
			Choose("L1001");
			Publish("D1.11.LOAD", Racks("RACK101"));
			Assert.True(Ui.WaitFor(() => Rows("lvScans").Length == 1));
			ListViewItem scan = Ui.Named<ListView>(m_WTS, "lvScans").Items[0];
			Assert.Equal(Color.Green, scan.BackColor);
			// The item is held directly, so its colour can be checked after the interval ends.
			Assert.True(Ui.WaitFor(() => scan.BackColor == SystemColors.Window));
			Assert.Equal("1", Text("lblCurrentScanCount"));
			Assert.True(Ui.WaitFor(() => Rows("lvScans").Length == 0));
			Assert.Equal("0", Text("lblCurrentScanCount"));
		}

		[Fact]
		public void StandaloneShowsTheDummyLoadAndLeavesTheServerAlone()
		{
			// Settings are read once in a domain, so this job runs in a domain of its own whose
			// config has STANDALONE_FLAG true.
			AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
			// The test config is copied with STANDALONE_FLAG set to true and saved as
			// standalone.config for the new domain.
			XmlDocument config = new XmlDocument();
			config.Load(setup.ConfigurationFile);
			((XmlElement)config.SelectSingleNode("//add[@key='STANDALONE_FLAG']")).SetAttribute("value", "true");
			setup.ConfigurationFile = Path.Combine(setup.ApplicationBase, "standalone.config");
			config.Save(setup.ConfigurationFile);
			AppDomain domain = AppDomain.CreateDomain("Standalone", null, setup);
			// DoCallBack runs the static Standalone in the new domain; any failure comes back only
			// as the "failure" string.
			domain.DoCallBack(Standalone);
			Assert.Null(domain.GetData("failure"));
			AppDomain.Unload(domain);
		}

		private static void Standalone()
		{
			// A new instance in the new domain copies the data file again, and using disposes the
			// window there.
			using(WTSTests test = new WTSTests())
			{
				try
				{
					// LoadData reads dummy_data.xml from the working folder.
					Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
					// Any exception, including a failed assertion, is caught and stored rather
					// than crossing the domain boundary.
					test.RunStandalone();
				}
				catch(Exception ex)
				{
					AppDomain.CurrentDomain.SetData("failure", ex.ToString());
				}
			}
		}

		private void RunStandalone()
		{
			Start();
			Choose("L1003");
			// The standalone data yields these dummy rows for L1003 instead of the file's rows.
			Assert.Equal(new[] { "PT9001|R90|RACK901|", "PT9001|R90|RACK902|", "PT9002|R91|RACK903|" }, Rows("lvDetails"));
			Ui.Then(Ui.Click("Yes"));
			Press("btnCloseLoad");
			AssertCleared();

			Choose("L1003");
			Ui.Then(Ui.Click("Yes"));
			Press("btnDeleteLoad");
			AssertCleared();
			// Both close and delete succeed in the window, yet load 3 keeps status "1" in the
			// file.
			Assert.Equal("1", Status(3));
		}
	}
}
