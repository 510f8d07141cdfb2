/*
 * Exercises the program's opening path on a test database. A database name typed into frmDB leads
 * to frmMacSelection, and choosing a machine there opens frmOneProx or frmTwoProx depending on the
 * four-channel flag. Each test drives the forms through Ui, which runs them on one shared UI
 * thread. Dispose closes every open form afterwards, so the next test starts with none.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CaltaRix.Tests
{
    // The start: frmDB -> frmMacSelection -> the screen of the chosen machine.
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Static, so the database is built once for the class even though xUnit makes a new
        /// instance per test; rows one test deletes stay deleted for the tests that follow.
        /// </summary>
        static readonly Db db = new Db("CALTARIX_START");
        static readonly Guid turbine = db.Machine("Turbine", "P1", "P2", "P3");
        static readonly Guid pump = db.Machine("Pump", "A1", "A2");

        /// <summary>
        /// xUnit calls this after each test, so a failed test's windows and running acquisition do
        /// not reach the next test.
        /// </summary>
        public void Dispose()
        {
            Ui.CloseAll();
        }

        [Fact]
        public void Start_window_lists_the_machines_of_that_database()
        {
            // A second database holding another machine shows that the list is read from the named
            // database only: "Fan" must not appear.
            Db other = new Db("CALTARIX_OTHER");
            other.Machine("Fan", "F1");
            Ui.Run(() => new frmDB().Show());
            Form start = Ui.Open("frmDB");
            // The name is typed into the text box as a user would, so frmDB's own OK handling
            // decides which database frmMacSelection opens.
            Ui.Run(() => Ui.C(start, "txtDB").Text = db.Name);
            Ui.Click(start, "btnOK");
            Form mac = Ui.Open("frmMacSelection");
            // Waiting for frmDB to be hidden confirms the hand-over to the machine list has
            // finished.
            Ui.WaitFor(() => !start.Visible);
            // Turbine was inserted before Pump, so the expected order is alphabetical, not
            // insertion order.
            Assert.Equal(new[] { "Pump", "Turbine" }, Ui.Run(() => ((ListBox)Ui.C(mac, "lstMachines")).Items.Cast<string>().ToArray()));
        }

        [Fact]
        public void Choosing_a_machine_opens_the_one_pair_screen_with_acquisition_running()
        {
            // Default channels at 3000 rpm; the speed label is expected to show exactly this
            // value.
            Ui.Shaft(3000);
            // useGap true and four-channel false select the one-pair screen.
            Form screen = Ui.Screen(db, "Turbine", true, false);
            Assert.Equal(db.Name, Ui.Text(screen, "lblDB"));
            Assert.Equal("Turbine", Ui.Text(screen, "lblMachine"));
            // P1 is the first point created for Turbine, with PointNumber 1, and is the one
            // expected on opening.
            Assert.Equal("P1", Ui.Text(screen, "lblPoint"));
            // Db.Machine names the machine's single component after the machine plus " rotor".
            Assert.Equal("Turbine rotor", Ui.Text(screen, "lblComp"));
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "3000");
            // ainSS is a private field of the screen, read by reflection; the card must already be
            // running without the switch being touched.
            Assert.True(Ui.Run(() => ((OpenLayers.Base.AnalogInputSubsystem)Ui.Field(screen, "ainSS")).IsRunning));
            // Stops acquisition before the test ends, so the card is idle for Dispose and the next
            // test.
            Ui.Run(() => ((DevComponents.DotNetBar.Controls.SwitchButton)Ui.C(screen, "btnSwitchCard")).Value = false);
        }

        [Fact]
        public void Four_channels_opens_the_two_pair_screen_with_both_point_lists()
        {
            Form screen = Ui.Screen(db, "Pump", false, true);
            // Both pair selectors are expected to list every point of the machine.
            foreach (string list in new[] { "cbxP1", "cbxP2" })
                Assert.Equal(new[] { "A1", "A2" }, Ui.Run(() => ((ComboBox)Ui.C(screen, list)).Items.Cast<object>().Select(i => i.ToString()).ToArray()));
            // With two points, the first pair starts on the first point and the second pair on the
            // second.
            Assert.Equal("A1", Ui.Text(screen, "cbxP1"));
            Assert.Equal("A2", Ui.Text(screen, "cbxP2"));
            Ui.CloseAll();
            // With only A1 left there is no second point, and the assertion below expects the
            // second list to fall back to A1.
            db.Sql("DELETE FROM PointTable WHERE PointName = 'A2'");
            screen = Ui.Screen(db, "Pump", false, true);
            Assert.Equal("A1", Ui.Text(screen, "cbxP2"));
        }

        [Fact]
        public void A_database_that_does_not_exist_shows_the_database_error()
        {
            // Post, not Run: the constructor shows a modal error box, and Invoke would not return
            // until that box is closed, which only Message does.
            Ui.Post(() => new frmMacSelection("CALTARIX_NONE", false, false).Show());
            Assert.Contains("does not exist", Ui.Message());
            // After the error is dismissed the form still opens, with an empty machine list.
            Assert.Equal(0, Ui.Run(() => ((ListBox)Ui.C(Ui.Open("frmMacSelection"), "lstMachines")).Items.Count));
        }

        [Fact]
        public void A_machine_removed_before_opening_has_no_points()
        {
            Guid gone = db.Machine("Gone", "G1");
            Ui.Run(() => new frmMacSelection(db.Name, false, false).Show());
            Form mac = Ui.Open("frmMacSelection");
            // The MachineTable row is deleted after the form has loaded its list, so "Gone" can
            // still be selected; its PointTable row is left in place.
            db.Sql("DELETE FROM MachineTable WHERE MachineID = @p0", gone);
            Ui.Run(() => ((ListBox)Ui.C(mac, "lstMachines")).SelectedItem = "Gone");
            Ui.Click(mac, "btnOpen");
            // The message is compared verbatim.
            Assert.Equal("the current Machine do not have Points created.", Ui.Message());
        }
    }
}
