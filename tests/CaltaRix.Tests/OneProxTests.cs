/*
 * xUnit tests open the one-pair screen for a machine and check its labels, graphs, database rows,
 * WAV files and message texts. Each test works on named controls and fields of that screen. Most
 * tests wait for lblSpeed to read 3000 before asserting, so their checks run only after the screen
 * shows a speed. Several tests clear a label and then wait for it to be written again, which
 * proves a fresh update rather than a leftover value. The database and the Turbine machine are
 * static, so every test in the class shares them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using Xunit;

namespace CaltaRix.Tests
{
    // The one-pair screen (probe channels 0 and 2 of the simulated card).
    public class OneProxTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, but these static fields are set up once. Rows
        /// and machines that one test adds therefore stay visible to the other tests.
        /// </summary>
        static readonly Db db = new Db("CALTARIX_ONE");
        /// <summary>
        /// Keeps the returned Guid so that the recording test can compare it with the MachineID
        /// column.
        /// </summary>
        static readonly Guid turbine = db.Machine("Turbine", "P1", "P2", "P3");

        /// <summary>
        /// xUnit calls Dispose after each test, so Ui.CloseAll runs between tests even when an
        /// assertion has failed.
        /// </summary>
        public void Dispose()
        {
            Ui.CloseAll();
        }

        // Opens the screen and waits until its 2 s buffers hold live data only.
        static Form Live(bool useGap)
        {
            Form screen = Ui.Screen(db, "Turbine", useGap, false);
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "3000");
            // 2500 ms is the 2 s buffer plus a 0.5 s margin, counted only from the moment lblSpeed
            // reads 3000.
            Thread.Sleep(2500);
            return screen;
        }

        static double Major(Form screen)
        {
            // Parses the first space-separated word of the annotation caption in the current
            // culture. A caption starting "5.02 " gives 5.02, and a caption that does not start
            // with a number makes double.Parse throw FormatException.
            return double.Parse(Ui.Run(() => ((XYPointAnnotation)Ui.Field(screen, "AnnLabelAxisMajoris")).Caption).Split(' ')[0]);
        }

        [Fact]
        public void Live_view_shows_speed_peak_to_peak_phases_spectra_and_gaps()
        {
            // The expected phases below, 30 and 120, are the same numbers passed here.
            Ui.Shaft(3000, "1,30,-8", null, "0.6,120,-7");
            Form screen = Live(true);
            Ui.Near(10, Ui.Num(screen, "lblPkX"), 0.05);
            Ui.Near(6, Ui.Num(screen, "lblPkY"), 0.05);
            Ui.Phase(30, Ui.Num(screen, "lblPhaseX"));
            Ui.Phase(120, Ui.Num(screen, "lblPhaseY"));
            Ui.Near(-40, Ui.Num(screen, "lblXGAP"), 0.05);
            Ui.Near(-35, Ui.Num(screen, "lblYGAP"), 0.05);
            Ui.Run(() =>
            {
                // The positive and negative peaks, -35 and -45, differ by 10, which matches the
                // lblPkX reading checked above. StartsWith leaves whatever follows the number
                // unchecked.
                Assert.StartsWith("+Pk -35", ((WaveformGraph)Ui.C(screen, "wfCh1")).Annotations[0].Caption);
                Assert.StartsWith("-Pk -45", ((WaveformGraph)Ui.C(screen, "wfCh1")).Annotations[1].Caption);
                double[] spectrum = ((WaveformGraph)Ui.C(screen, "Spec2")).Plots[0].GetYData();
                // Array.IndexOf gives the first index that holds the maximum, so the largest value
                // must first occur at bin 100 and must also be within 0.05 of 3.
                Assert.Equal(100, Array.IndexOf(spectrum, spectrum.Max()));
                Ui.Near(3, spectrum.Max(), 0.05);
            });
        }

        [Fact]
        public void Orbit_buttons_check_one_at_a_time_and_filter_the_orbit()
        {
            Ui.Shaft(3000, "1,0,-8,0.4,0", null, "1,90,-8,0.4,90");
            Form screen = Live(false);
            // With useGap false, the gap label shows N/A instead of a number.
            Assert.Equal("N/A", Ui.Text(screen, "lblXGAP"));
            Ui.Near(5, Major(screen), 0.5);
            Ui.Click(screen, "cBoxCh2");
            Ui.WaitFor(() => ((ButtonX)Ui.C(screen, "cBoxCh2")).Checked);
            // The five buttons act as a group. After the click only cBoxCh2 may be checked, so
            // cBoxNone and cBoxAll must be cleared as well.
            Assert.Equal(new[] { false, true, false, false, false }, Ui.Run(() => new[] { "cBoxCh1", "cBoxCh2", "cBoxCh3", "cBoxNone", "cBoxAll" }.Select(b => ((ButtonX)Ui.C(screen, b)).Checked).ToArray()));
            // The major axis, about 5 before the click, must settle to within 0.3 of 2 once the
            // filter applies.
            Ui.WaitFor(() => Math.Abs(Major(screen) - 2) < 0.3);
        }

        [Fact]
        public void Revolutions_set_the_history_and_ticks_per_revolution_divide_the_speed()
        {
            Ui.Shaft(3000);
            Form screen = Live(false);
            Ui.Run(() =>
            {
                ComboBoxEx revolutions = (ComboBoxEx)Ui.C(screen, "cbxNbRevolutions");
                revolutions.SelectedIndex = 1;
                // Setting SelectedIndex in code does not raise DropDownClosed. The protected
                // ComboBox.OnDropDownClosed is therefore invoked through reflection, hence
                // NonPublic | Instance, so the screen reacts as if a user had closed the list.
                typeof(ComboBox).GetMethod("OnDropDownClosed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(revolutions, new object[] { EventArgs.Empty });
            });
            // Index 1 of the revolutions list must give a wfCh1 trace of 2 * 1024 = 2048 points.
            Ui.WaitFor(() => ((WaveformGraph)Ui.C(screen, "wfCh1")).Plots[0].GetYData().Length == 2 * 1024);
            Ui.Run(() => ((DevComponents.Editors.IntegerInput)Ui.C(screen, "txtTickPerRevolution")).Value = 2);
            // Two ticks per revolution halve the reported speed, so 3000 becomes 1500.
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "1500");
        }

        [Fact]
        public void Recording_saves_two_wav_files_and_rows_and_a_second_click_stops_and_moves_on()
        {
            Ui.Shaft(3000, "1,30,-8", null, "0.6,120,-7");
            Form screen = Live(true);
            // Index 0 must give 5 s of samples, as the WAV size checks below require.
            Ui.Run(() => ((ComboBoxEx)Ui.C(screen, "cbxTimeLength")).SelectedIndex = 0);
            Ui.Click(screen, "btnRecord");
            Ui.WaitFor(() => db.Sql("SELECT * FROM MeasureTable WHERE PointName = 'P1'").Rows.Count == 2, 40);
            DataTable rows = db.Sql("SELECT Dir, MeasPath, Param1, PointID, MachineID FROM MeasureTable WHERE PointName = 'P1' ORDER BY Dir");
            // The two P1 rows, ordered by Dir, must carry Dir 3 and 4. There is one row per WAV
            // file checked in the loop below.
            Assert.Equal(new object[] { 3, 4 }, rows.Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            Assert.Equal(db.Sql("SELECT PointID FROM PointTable WHERE PointName = 'P1' AND MachineName = 'Turbine'").Rows[0][0], rows.Rows[0][3]);
            Assert.Equal(turbine, rows.Rows[1][4]);
            // Param1 is unboxed as decimal first, because unboxing a boxed decimal straight to
            // double throws InvalidCastException. The X phase (30) is in row 0 and the Y phase
            // (120) in row 1.
            Ui.Phase(30, (double)(decimal)rows.Rows[0][2]);
            Ui.Phase(120, (double)(decimal)rows.Rows[1][2]);
            foreach (DataRow row in rows.Rows)
            {
                byte[] wav = File.ReadAllBytes((string)row[1]);
                // Offsets 0, 8 and 36 of the canonical 44-byte RIFF/WAVE header hold "RIFF",
                // "WAVEfmt " and "data". Joined together, they form the single string compared
                // here.
                Assert.Equal("RIFFWAVEfmt data", System.Text.Encoding.ASCII.GetString(wav, 0, 4) + System.Text.Encoding.ASCII.GetString(wav, 8, 8) + System.Text.Encoding.ASCII.GetString(wav, 36, 4));
                // Offsets 22, 24, 34 and 40 hold the channel count, sample rate, bits per sample
                // and data size. The expected values are mono, 51200 Hz, 16 bits, and 5 s * 51200
                // * 2 bytes = 512000 bytes.
                Assert.Equal(new[] { 1, 51200, 16, 5 * 51200 * 2 }, new[] { BitConverter.ToInt16(wav, 22), BitConverter.ToInt32(wav, 24), BitConverter.ToInt16(wav, 34), BitConverter.ToInt32(wav, 40) });
                // The file must be exactly header plus data: 44 + 512000 = 512044 bytes, with
                // nothing after the samples.
                Assert.Equal(44 + 5 * 51200 * 2, wav.Length);
            }
            Ui.WaitFor(() => Ui.C(screen, "btnRecord").Enabled);
            // Clearing lblSpeed and then waiting for 3000 shows that the label keeps being updated
            // after the recording, rather than passing on the value it already showed.
            Ui.Run(() => Ui.C(screen, "lblSpeed").Text = "");
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "3000");

            Ui.Click(screen, "btnRecord");
            // The second click comes 600 ms into a recording and must stop it. The screen then
            // moves to P2, and no P2 row may exist.
            Thread.Sleep(600);
            Ui.Click(screen, "btnRecord");
            Ui.WaitFor(() => Ui.C(screen, "lblPoint").Text == "P2");
            Assert.Equal(0, db.Sql("SELECT * FROM MeasureTable WHERE PointName = 'P2'").Rows.Count);
        }

        [Fact]
        public void A_recording_that_cannot_be_saved_is_reported_and_acquisition_goes_on()
        {
            db.Machine("Blower", "NDE H/V");
            Ui.Shaft(3000);
            Form screen = Ui.Screen(db, "Blower", false, false);
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "3000");
            Ui.Run(() => ((ComboBoxEx)Ui.C(screen, "cbxTimeLength")).SelectedIndex = 0);
            Ui.Click(screen, "btnRecord");
            // The message must name the point with a Pt- prefix. The label reset below then checks
            // that acquisition goes on after the failure.
            Assert.Contains("Pt-NDE H/V", Ui.Message(40));
            Ui.Run(() => Ui.C(screen, "lblSpeed").Text = "");
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "3000");
        }

        [Fact]
        public void Route_buttons_move_through_the_points_and_say_where_the_route_ends()
        {
            Form screen = Ui.Screen(db, "Turbine", false, false);
            // Turbine has three points, so two Next clicks from P1 reach P3 and a third only shows
            // the message. Prev works the same way back to P1.
            Ui.Click(screen, "btnNextPoint_");
            Ui.Click(screen, "btnNextPoint_");
            Ui.WaitFor(() => Ui.C(screen, "lblPoint").Text == "P3");
            Ui.Click(screen, "btnNextPoint_");
            Assert.Equal("You reached the last measurement point.", Ui.Message());
            Ui.Click(screen, "btnPrevPoint_");
            Ui.Click(screen, "btnPrevPoint_");
            Ui.WaitFor(() => Ui.C(screen, "lblPoint").Text == "P1");
            Ui.Click(screen, "btnPrevPoint_");
            Assert.Equal("You have reached the first measurement point.", Ui.Message());
            // Both machine buttons must only report the end of the list; the final check shows the
            // point stays at P1.
            Ui.Click(screen, "btnNextMachine_");
            Assert.Equal("You reached the last Machine.", Ui.Message());
            Ui.Click(screen, "btnPrevMachine_");
            Assert.Equal("You reached the first Machine.", Ui.Message());
            Assert.Equal("P1", Ui.Text(screen, "lblPoint"));
        }

        [Fact]
        public void The_switch_stops_and_restarts_acquisition()
        {
            Ui.Shaft(3000);
            Form screen = Ui.Screen(db, "Turbine", false, false);
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "3000");
            Ui.Run(() => ((SwitchButton)Ui.C(screen, "btnSwitchCard")).Value = false);
            // Writing "off" after the switch is turned off, and finding it unchanged a second
            // later, shows that nothing refreshed the speed while acquisition was stopped.
            Ui.Run(() => Ui.C(screen, "lblSpeed").Text = "off");
            Thread.Sleep(1000);
            Assert.Equal("off", Ui.Text(screen, "lblSpeed"));
            Ui.Run(() => ((SwitchButton)Ui.C(screen, "btnSwitchCard")).Value = true);
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "3000");
        }

        [Fact]
        public void Machines_button_opens_the_machine_list_and_back_button_the_start_window()
        {
            Form screen = Ui.Screen(db, "Turbine", false, false);
            Ui.Click(screen, "btnMachine_");
            Form mac = Ui.Open("frmMacSelection");
            // The screen must be disposed once the next window opens, both for the machine list
            // and for the start window.
            Ui.WaitFor(() => screen.IsDisposed);
            screen = Ui.Screen(db, "Turbine", false, false);
            Ui.Click(screen, "buttonX1");
            Ui.Open("frmDB");
            Ui.WaitFor(() => screen.IsDisposed);
        }

        [Fact]
        public void Without_tachometer_pulses_the_speed_is_zero()
        {
            Ui.Shaft(0);
            Form screen = Ui.Screen(db, "Turbine", false, false);
            // Clearing lblSpeed first means the wait passes only once the screen itself writes 0.
            Ui.Run(() => Ui.C(screen, "lblSpeed").Text = "");
            Ui.WaitFor(() => Ui.C(screen, "lblSpeed").Text == "0");
        }
    }
}
