/*
 * Drives the two-pair screen against the simulated card, whose shaft speed and per-channel signals
 * are set through environment variables by Ui.Shaft before the screen opens. Live gives most tests
 * a screen with acquisition on and settled buffers. The tests then read labels, graph data,
 * private fields, and the rows and WAV files that recording writes to the class's database.
 * Because Shaft's variables are process-wide, a test that sets an unusual value restores the
 * defaults in a finally block, and Dispose closes every form after each test.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using NationalInstruments.UI.WindowsForms;
using OpenLayers.Base;
using Xunit;

namespace CaltaRix.Tests
{
    // The two-pair screen (probe channels 0, 1 and 2, 3 of the simulated card).
    public class TwoProxTests : IDisposable
    {
        /// <summary>
        /// Created once for the class; Compressor has points P1, P2 and P3 with PointNumber 1, 2
        /// and 3.
        /// </summary>
        static readonly Db db = new Db("CALTARIX_TWO");
        static readonly Guid compressor = db.Machine("Compressor", "P1", "P2", "P3");

        public void Dispose()
        {
            Ui.CloseAll();
        }

        // Opens the screen, turns acquisition on and waits until its 2 s buffers hold live data only.
        static Form Live()
        {
            // Channels 0 to 3 get amplitudes 1, 0.8, 0.6 and 0.4, phases 30, 60, 120 and 200, and
            // DC offsets -8, -8, -9 and -9.
            Ui.Shaft(3000, "1,30,-8", "0.8,60,-8", "0.6,120,-9", "0.4,200,-9");
            Form screen = Ui.Screen(db, "Compressor", false, true);
            Ui.Run(() => ((SwitchButton)Ui.C(screen, "btnSwitchCard")).Value = true);
            // The speed label only shows that acquisition has started; the sleep below then covers
            // the 2 s buffers with 0.5 s to spare.
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "3000");
            Thread.Sleep(2500);
            return screen;
        }

        [Fact]
        public void Live_view_shows_both_pairs_with_spectra_or_orbits()
        {
            Form screen = Live();
            // Each expected peak is twice the channel's amplitude (1 gives 2, 0.4 gives 0.8),
            // rounded to one decimal so small acquisition noise does not matter.
            Assert.Equal(new[] { 2, 1.6, 1.2, 0.8 }, new[] { "lblPkX1", "lblPkY1", "lblPkX2", "lblPkY2" }.Select(l => Math.Round(Ui.Num(screen, l), 1)).ToArray());
            // Each phase label is checked against the channel's phase from Live; for 30, Phase
            // expects 81 - 30 = 51 degrees.
            Ui.Phase(30, Ui.Num(screen, "lblPhaseX1"));
            Ui.Phase(60, Ui.Num(screen, "lblPhaseY1"));
            Ui.Phase(120, Ui.Num(screen, "lblPhaseX2"));
            Ui.Phase(200, Ui.Num(screen, "lblPhaseY2"));
            Ui.Run(() =>
            {
                // Spec3 is expected to carry channel 2, the one with amplitude 0.6: its largest
                // bin sits at index 100, and its height matches that amplitude within 0.01.
                double[] spectrum = ((WaveformGraph)Ui.C(screen, "Spec3")).Plots[0].GetYData();
                Assert.Equal(100, Array.IndexOf(spectrum, spectrum.Max()));
                Ui.Near(0.6, spectrum.Max(), 0.01);
                // pnlActiv holds one table at a time, so Controls[0] names the current view;
                // switching swOrbitSpec off replaces the spectra with the orbits.
                Assert.Equal("tblSpec", ((Panel)Ui.C(screen, "pnlActiv")).Controls[0].Name);
                ((SwitchButton)Ui.C(screen, "swOrbitSpec")).Value = false;
                Assert.Equal("tblOrbits", ((Panel)Ui.C(screen, "pnlActiv")).Controls[0].Name);
            });
            // The orbit must have points before cBoxNone is used, and the gap label reads N/A
            // because this screen was opened without gap.
            Ui.WaitFor(() => ((ScatterGraph)Ui.C(screen, "Orbit2")).Plots[0].GetXData().Length > 0 && Ui.C(screen, "lblXGAP2").Text == "N/A");
            Ui.Click(screen, "cBoxNone");
            // The click is posted, so the test waits for the button to report Checked, then gives
            // the orbits a second to redraw with the new setting.
            Ui.WaitFor(() => ((DevComponents.DotNetBar.ButtonX)Ui.C(screen, "cBoxNone")).Checked);
            Thread.Sleep(1000);
            // The largest X of orbit 2 is then expected to equal channel 2's amplitude, 0.6,
            // within 0.05, rather than being offset by its -9 DC level.
            Ui.Near(0.6, Ui.Run(() => ((ScatterGraph)Ui.C(screen, "Orbit2")).Plots[0].GetXData().Max()), 0.05);
            Ui.Run(() => ((SwitchButton)Ui.C(screen, "swOrbitSpec")).Value = true);
            Assert.Equal("tblSpec", Ui.Run(() => ((Panel)Ui.C(screen, "pnlActiv")).Controls[0].Name));
        }

        [Fact]
        public void Recording_saves_four_wav_files_and_rows_for_the_chosen_points()
        {
            Form screen = Live();
            Ui.Run(() =>
            {
                // Setting SelectedIndex from code does not raise DropDownClosed, so the protected
                // OnDropDownClosed is invoked by reflection to run whatever the combo boxes do
                // after a user's pick.
                MethodInfo closed = typeof(ComboBox).GetMethod("OnDropDownClosed", BindingFlags.NonPublic | BindingFlags.Instance);
                ((ComboBox)Ui.C(screen, "cbxP1")).SelectedIndex = 2;
                closed.Invoke(Ui.C(screen, "cbxP1"), new object[] { EventArgs.Empty });
                ((ComboBox)Ui.C(screen, "cbxP2")).SelectedIndex = 0;
                closed.Invoke(Ui.C(screen, "cbxP2"), new object[] { EventArgs.Empty });
            });
            Ui.Click(screen, "btnRecord");
            // Up to 60 s is allowed for the recording's four rows to appear.
            Ui.WaitFor(() => db.Sql("SELECT * FROM MeasureTable").Rows.Count == 4, 60);
            DataTable rows = db.Sql("SELECT PointName, Dir, Param1, MeasPath FROM MeasureTable ORDER BY PointName DESC, Dir");
            // Sorting by name descending puts P3 before P1, and each point gets two rows,
            // directions 3 and 4; so the first pair's channels 0 and 1 land on P3, and channels 2
            // and 3 on P1.
            Assert.Equal(new[] { "P3 3", "P3 4", "P1 3", "P1 4" }, rows.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).ToArray());
            double[] phases = { 30, 60, 120, 200 };
            for (int i = 0; i < 4; i++)
            {
                // Param1 comes back boxed as decimal and is unboxed as such before widening; row i
                // carries channel i's phase, e.g. 30 for P3 direction 3.
                Ui.Phase(phases[i], (double)(decimal)rows.Rows[i][2]);
                // Each file is expected to be a 44-byte header plus 10 × 51200 two-byte samples,
                // 1,024,044 bytes in all.
                Assert.Equal(44 + 10 * 51200 * 2, new FileInfo((string)rows.Rows[i][3]).Length);
                Assert.Contains(db.Name, (string)rows.Rows[i][3]);
            }
            // Waits for the record button to come back enabled before Dispose closes the screen.
            Ui.WaitFor(() => Ui.C(screen, "btnRecord").Enabled);
        }

        [Fact]
        public void The_switch_stops_acquisition_and_closing_the_screen_releases_the_card()
        {
            Form screen = Live();
            // The card object is taken once, so its state can still be read after the screen is
            // disposed.
            AnalogInputSubsystem card = (AnalogInputSubsystem)Ui.Field(screen, "ainSS");
            Ui.Run(() => ((SwitchButton)Ui.C(screen, "btnSwitchCard")).Value = false);
            Assert.False(card.IsRunning);
            Ui.Run(() => ((SwitchButton)Ui.C(screen, "btnSwitchCard")).Value = true);
            Assert.True(card.IsRunning);
            // buttonX1 closes the screen, and closing must stop the card even though the switch is
            // still on.
            Ui.Click(screen, "buttonX1");
            Ui.WaitFor(() => screen.IsDisposed);
            Assert.False(card.IsRunning);
        }

        [Fact]
        public void A_configuration_the_card_rejects_is_reported()
        {
            try
            {
                // "x" is not a valid channel setting, so opening the screen is expected to fail
                // with a message naming channel 0's variable.
                Ui.Shaft(3000, "x");
                // The machine list is opened directly with the four-channel flag, so opening
                // Compressor goes to the two-pair screen.
                Ui.Run(() => new frmMacSelection(db.Name, false, true).Show());
                Form mac = Ui.Open("frmMacSelection");
                Ui.Run(() => ((ListBox)Ui.C(mac, "lstMachines")).SelectedItem = "Compressor");
                Ui.Click(mac, "btnOpen");
                Assert.Equal("Bad DAQ_STANDIN_CH0", Ui.Message());
            }
            finally
            {
                // Restores the default channels even if the assertion fails, since every later
                // test shares these variables.
                Ui.Shaft(3000);
            }
        }

        [Fact]
        public void Machines_button_opens_the_machine_list()
        {
            Form screen = Ui.Screen(db, "Compressor", false, true);
            // Going back to the machine list is expected to dispose this screen, not just hide it.
            Ui.Click(screen, "btnMachine_");
            Ui.Open("frmMacSelection");
            Ui.WaitFor(() => screen.IsDisposed);
        }
    }
}
