/*
 * Handles the form's button and selector events: starting and stopping a two-channel recording
 * into a TDMS file, saving a waveform as a normalised 16-bit WAV file, sizing the live plot
 * histories by revolution count, keeping five toggle buttons mutually exclusive, and walking a
 * route of measurement points held in PointsTable. Recording is a two-click toggle driven by the
 * shared recording flag. The first click builds file1, its group and two channels; the second
 * closes the file and moves to the next point through btnNextPoint_. Route navigation shares
 * currentIndex with the texts of lblMachine, lblComp and lblPoint, which the index helpers compare
 * against each row to find where the current point or machine ends.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using NationalInstruments.UI.WindowsForms;
using OpenLayers.Base;
using NationalInstruments.Tdms;
using System.IO;
using NationalInstruments;
using System.Diagnostics;
using NationalInstruments.Analysis.SpectralMeasurements;
using NationalInstruments.Analysis.Math;
using NationalInstruments.UI;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Globalization;

namespace CaltaRix
{
    public partial class frmOneProx : Form
    {
        /// <summary>
        /// Toggles recording. The first click prepares a fresh TDMS file and sets recording. The
        /// second click restores the idle UI, closes the file and advances the route.
        /// </summary>
        private void btnRecord_Click(object sender, EventArgs e)
        {
            if (!recording)
            {
                #region Delete Old Temp Files
                // Removes the TD1/TD2 files and their .tdms_index companions from a previous
                // capture before file1 is recreated at the same path. File.Delete does not throw
                // for a missing file, so a failure here, such as a file still held open, is only
                // shown and the capture setup continues.
                try
                {
                    File.Delete(Application.StartupPath + "//TD1.tdms");
                    File.Delete(Application.StartupPath + "//TD1.tdms_index");
                    File.Delete(Application.StartupPath + "//TD2.tdms");
                    File.Delete(Application.StartupPath + "//TD2.tdms_index");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #endregion

                #region Capture
                // Yellow marks the setup phase; the button turns orange once the file and channels
                // are in place.
                btnRecord.ColorTable = eButtonColor.Yellow;
                int M = 0;
                // Scans the first column of dgFFT for its largest value into M; a null or
                // unparsable cell ends the scan silently through the empty catch.
                try
                {
                    if (dgFFT.Rows.Count > 0)
                    {
                        M = Convert.ToInt32(dgFFT[0, 0].Value.ToString());
                        for (int i = 1; i < dgFFT.Rows.Count; i++)
                        {
                            if (Convert.ToDouble(dgFFT[0, i].Value) > M)
                                M = Convert.ToInt32(dgFFT[0, i].Value.ToString());

                        }
                    }

                }
                catch { }
          
     
                    // A new file1 is built on each start, with one group holding two double
                    // channels, PROX0 and PROX1; they are linked to the file further down.
                    file1 = new TdmsFile(Application.StartupPath + "//TD1.tdms", new TdmsFileOptions());
                    channelGroup1 = new TdmsChannelGroup("TDMSEXP0");
                    dataChannel1 = new TdmsChannel("PROX0", TdmsDataType.Double);
                    dataChannel2 = new TdmsChannel("PROX1", TdmsDataType.Double);              
                
           
                // Tag "1" marks the button as recording; the stop branch sets it back to "0".
                btnRecord.Tag = "1";
                // The combo index is zero-based, so the first entry means one revolution.
                NbRevolutions = cbxNbRevolutions.SelectedIndex + 1;
                int TimeL = 10;
                // Maps the capture-length combo to seconds. An unset index (-1) or any index past
                // the eight listed entries falls back to 10 s.
                switch (cbxTimeLength.SelectedIndex)
                {
                    case 0:
                        TimeL = 5;
                        break;
                    case 1:
                        TimeL = 10;
                        break;
                    case 2:
                        TimeL = 15;
                        break;
                    case 3:
                        TimeL = 20;
                        break;
                    case 4:
                        TimeL = 30;
                        break;
                    case 5:
                        TimeL = 60;
                        break;
                    case 6:
                        TimeL = 90;
                        break;
                    case 7:
                        TimeL = 120;
                        break;
                    default:                       
                        TimeL = 10;
                        break;
                }
                // Number of acquisition buffers in the capture, which also becomes the progress
                // bar maximum. For example, 10 s at Fe = 51200 Hz with 10240 samples per buffer
                // gives 512000 / 10240 = 50 blocks.
                Blocks = (TimeL * Fe) / samplesPerChannel;
                progressBarX1.Maximum = Convert.ToInt16(Blocks);

                // Links the group into the file and the two channels into the group, so both
                // channels belong to file1.
                TdmsChannelGroupCollection collectiongroup = file1.GetChannelGroups();
                collectiongroup.Add(channelGroup1);

                //add the channels in the channelgroup
                TdmsChannelCollection collectionchannel = channelGroup1.GetChannels();
                collectionchannel.Add(dataChannel1);
                collectionchannel.Add(dataChannel2);

                // The flag is set only after the file, group and channels exist, so any code that
                // checks recording finds them built.
                recording = true;
                lblMsg.Visible = true;
                btnRecord.ColorTable = eButtonColor.Orange;
                #endregion
            }
            else
            {
                if (recording)
                {
                    // Restores the idle look through Invoke before the flag is cleared.
                    enablingButtons();
                    recording = false;
                    CurrentStrem = 0;
                    // Closing under lock(this) serialises the close with any other block that
                    // locks on the form.
                    lock (this) file1.Close();
                    // file2 is closed only if it exists; this method never creates it.
                    if (file2 != null) file2.Close();                   
                    lblMsg.Visible = false;
                    btnRecord.Tag = "0";
                    progressBarX1.Value = 0;
                    btnRecord.ColorTable = eButtonColor.Office2007WithBackground;
                    // Stopping a recording moves the route to the next measurement point
                    // automatically.
                    btnNextPoint_.PerformClick();
                }
            }
        }

        /// <summary>
        /// Resets the recording controls to their idle state. Each change goes through Invoke, so
        /// the method can be called from a non-UI thread; each Invoke waits until the UI thread has
        /// run it.
        /// </summary>
        void enablingButtons()
        {
            this.Invoke(new MethodInvoker(() => { lblMsg.Visible = false; }));
            this.Invoke(new MethodInvoker(() => { btnRecord.ColorTable = eButtonColor.Office2007WithBackground; }));
            this.Invoke(new MethodInvoker(() => { btnRecord.Enabled = true; }));
            this.Invoke(new MethodInvoker(() => { btnSwitchCard.Enabled = true; }));
            this.Invoke(new MethodInvoker(() => { progressBarX1.Text = ""; }));
        }

        private void frmOneProx_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets TimeLength, which WriteWav uses, to 60–300 seconds in one-minute steps. Any other
        /// index keeps the previous value.
        /// </summary>
        private void cbxTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region TimeLength
            switch (cbxTime.SelectedIndex)
            {
                case 0:
                    TimeLength = 60;
                    break;
                case 1:
                    TimeLength = 120;
                    break;
                case 2:
                    TimeLength = 180;
                    break;
                case 3:
                    TimeLength = 240;
                    break;
                case 4:
                    TimeLength = 300;
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Writes a waveform as a mono 16-bit WAV file under TempWAV, named from currentMachine,
        /// the point, the direction and the current time. Samples are divided by the absolute peak
        /// so they fall within -1..1, then scaled by short.MaxValue. The peak itself is passed to
        /// the header writer.
        /// </summary>
        private void WriteWav(AnalogWaveform<double> wave, string Direction, int Dir, string Pt)
        {
            double Peak;
            double[] data = wave.GetRawData();
            double[] Normdata = new double[data.Length];
            double MAX;
            double MIN;

            MAX = ArrayOperation.GetMax(data);
            MIN = ArrayOperation.GetMin(data);

            // Peak is the larger magnitude of the max and the min. For example, max 0.8 and min
            // -1.2 give 1.2, so the normalised data spans -1 to about 0.67.
            Peak = System.Math.Max(System.Math.Abs(MAX), System.Math.Abs(MIN));

            for (int i = 0; i < data.Length; i++)
            {
                Normdata[i] = data[i] / Peak;
            }

            // These assignments change the shared samplesPerChannel and Blocks fields, which
            // btnRecord_Click also uses.
            samplesPerChannel = 10240;
            if (TimeLength > 0)
                Blocks = (TimeLength * Fe) / samplesPerChannel;
            else
                Blocks = (10 * Fe) / samplesPerChannel;

            int WaveSize = 0;
            // The number of samples written is Fe times the length. For example, 60 s at 51200 Hz
            // gives 3072000 samples and a 6144000-byte buffer. A non-positive TimeLength falls
            // back to 10 s.
            if (TimeLength > 0)
                WaveSize = (int)(Fe * TimeSpan.FromSeconds(TimeLength).TotalSeconds);
            else
                WaveSize = (int)(Fe * TimeSpan.FromSeconds(10).TotalSeconds);

            short[] shortBuf = new short[WaveSize];
            byte[] byteBuf = new byte[WaveSize * 2];

            DateTime dt = DateTime.Now;
            try
            {
                if (!Directory.Exists(Application.StartupPath + "\\TempWAV\\"))
                    Directory.CreateDirectory(Application.StartupPath + "\\TempWAV\\");

                // Taking the month name from the invariant culture keeps the file name the same on
                // any locale. The day, month and year come from fresh DateTime.Now reads, while
                // the hour, minute and second come from dt.
                String month = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(System.DateTime.Now.Month);
                String day = System.DateTime.Now.Day.ToString();
                String year = System.DateTime.Now.Year.ToString();

                string FilePath = Application.StartupPath + "\\TempWAV\\" +currentMachine +"_Pt-" + Pt + "_Dir-" + Direction + "_date-" + month + " " + day + ", " + year + " " + dt.Hour + "h" + dt.Minute + "mn" + dt.Second + "s.WAV";
                using (Stream fs = new FileStream(FilePath, FileMode.Create))
                {
                    // The header receives the data byte count, one channel, the sample rate as an
                    // integer, and the peak, before the samples follow it.
                    WaveHeaderWriter.WriteHeader(fs, byteBuf.Length, 1, Convert.ToInt32(Fe), Peak);
                    for (int j = 0; j < WaveSize; j++)
                    {
                        shortBuf[j] = (short)(Normdata[j] * short.MaxValue);
                    }
                    // BlockCopy copies raw bytes, so each short keeps the machine's byte order,
                    // which is little-endian on x86/x64 as WAV expects.
                    Buffer.BlockCopy(shortBuf, 0, byteBuf, 0, byteBuf.Length);
                    fs.Write(byteBuf, 0, byteBuf.Length);
                    fs.Close();              
                }
            }
            catch (Exception ex)
            {
                // Errors from creating the folder or writing the file are shown to the user and
                // not rethrown.
                MessageBoxEx.Show(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Sizes the history of both time plots and the orbit plot to the samples in NbRevolutions
        /// turns, at Fe / (rpm / 60) samples per turn. For example, 51200 Hz at 3000 rpm is 1024
        /// samples per turn, so 5 turns keep 5120 points.
        /// </summary>
        private void cbxNbRevolutions_DropDownClosed(object sender, EventArgs e)
        {
            NbRevolutions = cbxNbRevolutions.SelectedIndex + 1;

            wfCh1.Plots[0].HistoryCapacity = Convert.ToInt32(Fe * NbRevolutions / (CurrentSpeed / 60));
            wfCh2.Plots[0].HistoryCapacity = Convert.ToInt32(Fe * NbRevolutions / (CurrentSpeed / 60));
            OrbitPlot.Plots[0].HistoryCapacity = Convert.ToInt32(Fe * NbRevolutions / (CurrentSpeed / 60));
        }

        /// <summary>
        /// cBoxCh1 through cBoxAll act as one radio group. Clicking an unchecked button clears the
        /// other four and checks it; clicking the checked one changes nothing, so one choice stays
        /// selected.
        /// </summary>
        private void cBoxCh1_Click(object sender, EventArgs e)
        {
            if (!cBoxCh1.Checked)
            {
                cBoxCh2.Checked = false;
                cBoxCh3.Checked = false;
                cBoxNone.Checked = false;
                cBoxAll.Checked = false;

                cBoxCh1.Checked = true;
            }
        }

        private void cBoxCh2_Click(object sender, EventArgs e)
        {
            if (!cBoxCh2.Checked)
            {
                cBoxCh1.Checked = false;
                cBoxCh3.Checked = false;
                cBoxNone.Checked = false;
                cBoxAll.Checked = false;

                cBoxCh2.Checked = true;
            }
        }

        private void cBoxCh3_Click(object sender, EventArgs e)
        {
            if (!cBoxCh3.Checked)
            {
                cBoxCh2.Checked = false;
                cBoxCh1.Checked = false;
                cBoxNone.Checked = false;
                cBoxAll.Checked = false;

                cBoxCh3.Checked = true;
            }
        }

        private void cBoxNone_Click(object sender, EventArgs e)
        {
            if (!cBoxNone.Checked)
            {
                cBoxCh2.Checked = false;
                cBoxCh3.Checked = false;
                cBoxCh1.Checked = false;
                cBoxAll.Checked = false;

                cBoxNone.Checked = true;
            }
        }

        private void cBoxAll_Click(object sender, EventArgs e)
        {
            if (!cBoxAll.Checked)
            {
                cBoxCh2.Checked = false;
                cBoxCh3.Checked = false;
                cBoxNone.Checked = false;
                cBoxCh1.Checked = false;

                cBoxAll.Checked = true;
            }
        }

        #region Machine Control
        /// <summary>
        /// Scans forward from currentIndex for the first row whose machine, component or point
        /// column differs from the labels, which is the start of the next point. If every remaining
        /// row matches, it warns and returns currentIndex unchanged. Rows of one point are skipped
        /// only while they are contiguous.
        /// </summary>
        private int getNextPointIndex()
        {
            int reslt = currentIndex;
            for (int i = currentIndex; i < PointsTable.Rows.Count; i++)
            {
                if (PointsTable.Rows[i].ItemArray[0].ToString() != lblMachine.Text || PointsTable.Rows[i].ItemArray[1].ToString() != lblComp.Text || PointsTable.Rows[i].ItemArray[2].ToString() != lblPoint.Text)
                {
                    reslt = i;
                    break;
                }
                if (i == PointsTable.Rows.Count - 1)
                {
                    MessageBox.Show("You reached the last measurement point.", "Route");
                }
            }
            return reslt;
        }
        /// <summary>
        /// Moves the labels to the next route point and sets newPoint. If the index equals the row
        /// count, the route wraps to the first row and machineRouteindex counts a completed pass.
        /// An empty table only shows a warning.
        /// </summary>
        private void btnNextPoint__Click(object sender, EventArgs e)
        {
            if (PointsTable.Rows.Count > 0)
            {
                progressBarX1.Value = 0;
                lblMsg.Visible = false;
                newPoint = true;
                currentIndex = getNextPointIndex();
                if (currentIndex.Equals(PointsTable.Rows.Count))
                {
                    currentIndex = 0;
                    machineRouteindex++;                   
                    MessageBox.Show("You have reached the last measurement point.", "Route");
                    lblMachine.Text = PointsTable.Rows[currentIndex].ItemArray[0].ToString();
                    _MachineName = lblMachine.Text;
                    lblPoint.Text = PointsTable.Rows[currentIndex].ItemArray[2].ToString();
                    lblComp.Text = PointsTable.Rows[currentIndex].ItemArray[1].ToString();
                }
                else
                {
                    lblPoint.Text = PointsTable.Rows[currentIndex].ItemArray[2].ToString();
                    lblComp.Text = PointsTable.Rows[currentIndex].ItemArray[1].ToString();
                    lblMachine.Text = PointsTable.Rows[currentIndex].ItemArray[0].ToString();
                    _MachineName = lblMachine.Text;
                }
            }
            else
                MessageBox.Show("the current Machine do not have Points created.", "Missing Data");
        }
        /// <summary>
        /// Backward counterpart of getNextPointIndex. It walks down to the nearest row whose
        /// machine, component or point differs, which is the last row of the previous point rather
        /// than its first. At row 0 it warns and keeps currentIndex.
        /// </summary>
        private int getPreviousPointIndex()
        {
            int reslt = currentIndex;
            for (int i = currentIndex; i >= 0; i--)
            {
                if (PointsTable.Rows[i].ItemArray[0].ToString() != lblMachine.Text || PointsTable.Rows[i].ItemArray[1].ToString() != lblComp.Text || PointsTable.Rows[i].ItemArray[2].ToString() != lblPoint.Text )
                {
                    reslt = i;
                    break;
                }
                if (i == 0)
                {
                    MessageBox.Show("You reached the first measurement point.", "Route");
                }
            }
            return reslt;
        }
        /// <summary>
        /// Jumps to the first row of the next machine. When none follows, the index stays where it
        /// is and the labels are rewritten from the current row.
        /// </summary>
        private void btnNextMachine__Click(object sender, EventArgs e)
        {
            currentIndex = getNextMachineIndex();
            lblMachine.Text = PointsTable.Rows[currentIndex].ItemArray[0].ToString();
            _MachineName = lblMachine.Text;
            lblPoint.Text = PointsTable.Rows[currentIndex].ItemArray[2].ToString();
            lblComp.Text = PointsTable.Rows[currentIndex].ItemArray[1].ToString();
        }
        /// <summary>
        /// Returns the nearest earlier row with another machine name, which is the last row of the
        /// previous machine. At the start of the table it warns and keeps currentIndex.
        /// </summary>
        private int getPreviousMachineIndex()
        {
            int reslt = currentIndex;
            for (int i = currentIndex; i >= 0; i--)
            {
                if (PointsTable.Rows[i].ItemArray[0].ToString() != lblMachine.Text)
                {
                    reslt = i;
                    break;
                }
                if (i == 0)
                {
                    MessageBox.Show("You reached the first Machine.", "Route");
                }
            }
            return reslt;
        }
        private void btnPrevMachine__Click(object sender, EventArgs e)
        {
            currentIndex = getPreviousMachineIndex();
            lblMachine.Text = PointsTable.Rows[currentIndex].ItemArray[0].ToString();
            _MachineName = lblMachine.Text;
            lblPoint.Text = PointsTable.Rows[currentIndex].ItemArray[2].ToString();
            lblComp.Text = PointsTable.Rows[currentIndex].ItemArray[1].ToString();
        }
        /// <summary>
        /// Forward scan on the machine column only. It returns the first row of the next machine,
        /// or currentIndex if no other machine follows.
        /// </summary>
        private int getNextMachineIndex()
        {
            int reslt = currentIndex;
            for (int i = currentIndex; i < PointsTable.Rows.Count; i++)
            {
                if (PointsTable.Rows[i].ItemArray[0].ToString() != lblMachine.Text )
                {
                    reslt = i;
                    break;
                }
                if (i == PointsTable.Rows.Count - 1)
                {
                    MessageBox.Show("You reached the last Machine.", "Route");
                }
            }
            return reslt;
        }
        /// <summary>
        /// newPoint is set whether or not the index moves. At row 0 the method only warns;
        /// otherwise the labels move to the row that getPreviousPointIndex finds.
        /// </summary>
        private void btnPrevPoint__Click(object sender, EventArgs e)
        {

            newPoint = true;

            if (currentIndex.Equals(0))
            {
                MessageBox.Show("You have reached the first measurement point.", "Route");
            }
            else
            {
                currentIndex = getPreviousPointIndex();
                lblMachine.Text = PointsTable.Rows[currentIndex].ItemArray[0].ToString();               
                lblPoint.Text = PointsTable.Rows[currentIndex].ItemArray[2].ToString();
                lblComp.Text = PointsTable.Rows[currentIndex].ItemArray[1].ToString();
                _MachineName = lblMachine.Text;
            }
        }
        #endregion

        /// <summary>
        /// Stops and releases the acquisition subsystem before handing over to the machine
        /// selection form, which receives the database and the gap and four-channel options. Any
        /// exception there, including one from a null ainSS, is ignored.
        /// </summary>
        private void btnMachine__Click(object sender, EventArgs e)
        {
            try
            {
                ainSS.Stop();
                ainSS.Dispose();
            }
            catch { }
            frmMacSelection mac = new frmMacSelection(_DB, _UseGap, _Use4Channel);                              
            mac.Show();           
            Close();
        }

        /// <summary>
        /// Copies the integer tick count into the double ticksPerRev.
        /// </summary>
        private void txtTickPerRevolution_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                ticksPerRev = txtTickPerRevolution.Value;
            }
            catch { }
        }

        /// <summary>
        /// Disposes the designer components and the acquisition subsystem together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && ainSS != null)
            {
                ainSS.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
