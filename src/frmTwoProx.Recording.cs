/*
 * Handles acquisition, recording and post-processing for the two-probe form. applySettings queues
 * driver buffers and, when IEPE is supported, configures channels 0 to 4 on the acquisition
 * subsystem, and the switch handler starts or stops that subsystem. btnRecord_Click creates
 * TD1.tdms with a channel group on the first press and closes the files on the second. ProcessWav
 * reads the first channel of TD1 to TD5.tdms one file at a time and passes each waveform to
 * WriteWav, which normalizes it and writes a 16-bit WAV under TempWAV. Calc_fft and Calc_fft2 turn
 * sample arrays into Hamming-windowed amplitude spectra, and the SQL helpers load machines,
 * points, departments and route points from a local SQL Server Express database.
 */
using System;
using System.Diagnostics;
using System.Linq;
using NationalInstruments.Analysis.Math;
using NationalInstruments.Analysis.SpectralMeasurements;
using NationalInstruments.Tdms;



using System.IO;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

//For graph ploting resource
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using OpenLayers.Base;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;

namespace CaltaRix
{
    public partial class frmTwoProx : Form
    {
        /*
        * this function proccess the wav file
        */
        private void ProcessWav()
        {
            //process wav file
            TdmsFile tdmsFile = new TdmsFile(Application.StartupPath + "//TD1.tdms", new TdmsFileOptions(TdmsFileFormat.PreviousRelease, TdmsFileAccess.Read));
            // Only the first channel of the first group is read. The whole channel is loaded into
            // memory as a waveform, so the file can be closed before WriteWav runs.
            var root = tdmsFile.GetChannelGroups();
            var group = root[0];
            var chans = group.GetChannels();
            var chan = chans[0];
            DataWav1 = group.GetAnalogWaveform<double>(chan);
            tdmsFile.Close();
            // The point letter and direction text passed here become part of the WAV file name
            // built in WriteWav.
            WriteWav(DataWav1, "RH ", 0, "A");

            // The waveform field is cleared and a collection is forced before the next file is
            // opened, so the previous samples can be reclaimed first.
            DataWav1 = null;
            tdmsFile.Dispose();
            chan.Dispose();
            group.Dispose();
            GC.Collect();

            //process wav file
            TdmsFile tdmsFilex = new TdmsFile(Application.StartupPath + "//TD2.tdms", new TdmsFileOptions(TdmsFileFormat.PreviousRelease, TdmsFileAccess.Read));
            var rootx = tdmsFilex.GetChannelGroups();
            var groupx = rootx[0];
            var chansx = groupx.GetChannels();
            var chanx = chansx[0];
            DataWav2 = groupx.GetAnalogWaveform<double>(chanx);
            tdmsFilex.Close();
            WriteWav(DataWav2, "RV", 1, "A");
            tdmsFilex.Dispose();
            chanx.Dispose();
            groupx.Dispose();
            DataWav2 = null;
            GC.Collect();

            TdmsFile tdmsFiley = new TdmsFile(Application.StartupPath + "//TD3.tdms", new TdmsFileOptions(TdmsFileFormat.PreviousRelease, TdmsFileAccess.Read));
            var rooty = tdmsFiley.GetChannelGroups();
            var groupy = rooty[0];
            var chansy = groupy.GetChannels();
            var chany = chansy[0];
            DataWav3 = groupy.GetAnalogWaveform<double>(chany);
            tdmsFiley.Close();
            WriteWav(DataWav3, "RH", 0, "B");
            tdmsFiley.Dispose();
            chany.Dispose();
            groupy.Dispose();
            DataWav3 = null;
            GC.Collect();

            //process wav file
            TdmsFile tdmsFilez = new TdmsFile(Application.StartupPath + "//TD4.tdms", new TdmsFileOptions(TdmsFileFormat.PreviousRelease, TdmsFileAccess.Read));
            var rootz = tdmsFilez.GetChannelGroups();
            var groupz = rootz[0];
            var chansz = groupz.GetChannels();
            var chanz = chansz[0];
            DataWav4 = groupz.GetAnalogWaveform<double>(chanz);
            tdmsFilez.Close();
            WriteWav(DataWav4, "Ax", 2, "C");
            tdmsFilez.Dispose();
            chanz.Dispose();
            groupz.Dispose();
            DataWav4 = null;
            GC.Collect();

            //process wav file
            TdmsFile tdmsFileaa = new TdmsFile(Application.StartupPath + "//TD5.tdms", new TdmsFileOptions(TdmsFileFormat.PreviousRelease, TdmsFileAccess.Read));
            var rootaa = tdmsFileaa.GetChannelGroups();
            var groupaa = rootaa[0];
            var chansaa = groupaa.GetChannels();
            var chanaa = chansaa[0];
            DataWav5 = groupaa.GetAnalogWaveform<double>(chanaa);
            tdmsFileaa.Close();
            WriteWav(DataWav5, "RH", 0, "D");
            tdmsFileaa.Dispose();
            chanaa.Dispose();
            groupaa.Dispose();
            DataWav5 = null;
            GC.Collect();
        }
        /*
         * this function used WindowFFT of NationalInstraments library 
         */

        public Tuple<double, double[], double[], double, double> Calc_fft(double[] waveformX, double[] waveformY,
                                       int Fe)
        {
            // Builds amplitude spectra of two signals and the phase of each relative to the tach
            // buffer at one bin. Both inputs are sampled at Fe, so the sample interval given to
            // the library is 1/Fe. The returned frequency step is the one computed for waveformY,
            // which equals the X one when both arrays have the same length.
            double[] spectrum, spectrumY;

            ScalingMode scalingMode = ScalingMode.Linear;
            DisplayUnits displayUnits = DisplayUnits.PeakAmplitude;

            var window = NationalInstruments.Analysis.Dsp.ScaledWindow.CreateHammingWindow();

            double cg, enbw, freqInc;

            // The window is applied to a copy, so waveformX keeps its raw samples for the phase
            // spectrum below.
            double[] waveform1 = new double[waveformX.Length];

            Array.ConstrainedCopy(waveformX, 0, waveform1, 0, waveformX.Length);

            window.Apply(waveform1, out cg, out enbw);

            // AutoPowerSpectrum gives the power spectrum and the bin width freqInc.
            // SpectrumUnitConversion then uses the window's coherent gain and ENBW to rescale it
            // to linear peak amplitude.
            double[] powerSpectrum = NationalInstruments.Analysis.SpectralMeasurements.Measurements.AutoPowerSpectrum(waveform1, 1.0 / Fe, out freqInc);

            StringBuilder units = new StringBuilder("V", 256);

            spectrum = NationalInstruments.Analysis.SpectralMeasurements.Measurements.SpectrumUnitConversion(
            powerSpectrum, SpectrumType.Power, scalingMode, displayUnits, freqInc, cg, enbw, units);

            // This is a bin index: CurrentSpeed divided by 60, then by the bin width. For example,
            // CurrentSpeed 3000 and freqInc 0.5 give 50 / 0.5 = bin 100. It is recomputed after
            // the Y spectrum with that spectrum's freqInc.
            MaximumDetected = (CurrentSpeed / 60) / freqInc;

            // Zeroes the bins below about 4 Hz. With freqInc 0.3, 4 / 0.3 = 13.33 rounds to 13
            // bins, covering 0 to 3.9 Hz. The spectrum must have at least that many bins.
            int cuts = Convert.ToInt32(4 / freqInc);

            for (int j = 0; j < cuts; j++)
                spectrum[j] = 0;

            // The second signal gets the same windowed spectrum and the same low-frequency
            // zeroing.
            double[] waveformY1 = new double[waveformY.Length];

            Array.ConstrainedCopy(waveformY, 0, waveformY1, 0, waveformY.Length);

            window.Apply(waveformY1, out cg, out enbw);

            double[] powerSpectrumY = NationalInstruments.Analysis.SpectralMeasurements.Measurements.AutoPowerSpectrum(waveformY1, 1.0 / Fe, out freqInc);

            units = new StringBuilder("V", 256);

            spectrumY = NationalInstruments.Analysis.SpectralMeasurements.Measurements.SpectrumUnitConversion(
            powerSpectrumY, SpectrumType.Power, scalingMode, displayUnits, freqInc, cg, enbw, units);

            MaximumDetected = (CurrentSpeed / 60) / freqInc;

            cuts = Convert.ToInt32(4 / freqInc);

            for (int j = 0; j < cuts; j++)
                spectrumY[j] = 0;

            double phaseFreqInc;

            // Phase spectra come from the unwindowed arrays, and the tach phase comes from the
            // longBuffTach1 field. Each of the three spectra needs more than MaximumDetected bins.
            // All results are stored in fields.
            Measurements.AmplitudePhaseSpectrum(longBuffTach1, false, (1.0 / Fe),
                                       out amplitudeSpectrumTach, out phaseSpectrumTach, out phaseFreqInc);
            Measurements.AmplitudePhaseSpectrum(waveformY, false, (1.0 / Fe),
                                           out amplitudeSpectrumAcc2, out phaseSpectrumAcc2, out phaseFreqInc);
            Measurements.AmplitudePhaseSpectrum(waveformX, false, (1.0 / Fe),
                                           out amplitudeSpectrumAcc1, out phaseSpectrumAcc1, out phaseFreqInc);

            // This is the phase of each signal behind the tach at the speed bin, in degrees. Each
            // phase is first mapped to 0..360, so the difference lies between -360 and 360, and
            // MODULO brings it into 0..360. For example, tach 30 and signal 350 give -320, which
            // is stored as 40.
            Angle1 = MODULO((ConvertAngleToDeg(phaseSpectrumTach[Convert.ToInt32(MaximumDetected)]) - ConvertAngleToDeg(phaseSpectrumAcc1[Convert.ToInt32(MaximumDetected)])));
            Angle2 = MODULO((ConvertAngleToDeg(phaseSpectrumTach[Convert.ToInt32(MaximumDetected)]) - ConvertAngleToDeg(phaseSpectrumAcc2[Convert.ToInt32(MaximumDetected)])));

            return Tuple.Create(freqInc, spectrum, spectrumY, Angle1, Angle2);


        }
        /// <summary>
        /// Adds 360 until the angle is not negative. Values of 360 or more are returned unchanged;
        /// the differences built in Calc_fft never reach that.
        /// </summary>
        private double MODULO(double phase)
        {
            while (phase < 0) { phase = phase + 360; }
            return phase;
        }
        /// <summary>
        /// Converts radians to degrees and shifts negatives into the non-negative range, so -PI/2
        /// gives -90 and then 270.
        /// </summary>
        private double ConvertAngleToDeg(double phase)
        {
            phase = 180 * phase / Math.PI;
            while (phase < 0) { phase = phase + 360; }
            return phase;
        }


        public void Calc_fft2(double[] waveform, int Fe)
        {
            // Builds the same Hamming-windowed peak-amplitude spectrum as Calc_fft for one signal,
            // but draws it on Spec2 instead of returning it.
            double[] spectrum;

            ScalingMode scalingMode = ScalingMode.Linear;
            DisplayUnits displayUnits = DisplayUnits.PeakAmplitude;

            var window = NationalInstruments.Analysis.Dsp.ScaledWindow.CreateHammingWindow();

            double cg, enbw, freqInc;
            double[] waveform1 = new double[waveform.Length];

            Array.ConstrainedCopy(waveform, 0, waveform1, 0, waveform.Length);

            window.Apply(waveform1, out cg, out enbw);

            double[] powerSpectrum = NationalInstruments.Analysis.SpectralMeasurements.Measurements.AutoPowerSpectrum(waveform1, 1.0 / Fe, out freqInc);

            StringBuilder units = new StringBuilder("V", 256);
            spectrum = NationalInstruments.Analysis.SpectralMeasurements.Measurements.SpectrumUnitConversion(
               powerSpectrum, SpectrumType.Power, scalingMode, displayUnits, freqInc, cg, enbw, units);

            // Bins below about 4 Hz are cleared, as in Calc_fft.
            int cuts = Convert.ToInt32(4 / freqInc); for (int j = 0; j < cuts; j++) spectrum[j] = 0;
            // BeginUpdate and EndUpdate batch the redraw, so the new plot and axis range appear
            // together.
            Spec2.BeginUpdate();
            // The x step is freqInc * 60, so the axis reads in per-minute units. With freqInc 0.5,
            // bins are 30 apart and the fixed range 0 to 18000 covers the first 600 bins.
            Spec2.Plots[0].PlotY(spectrum, 0, freqInc * 60);
            Spec2.Plots[0].XAxis.Range = new NationalInstruments.UI.Range(0, 18000);
            Spec2.EndUpdate();
        }

        /*
         * Apply desired settings to the OpenLayers driver and then queue the buffers
         */
        public void applySettings(int nbrBuffer, int SamplesPerBuffer, float Fe)
        {
            // Without a device the method only warns and leaves the buffers and channels as they
            // were.
            if (device == null)
            {
                MessageBox.Show("Acquisition Device not connected.", "Error");
                return;
            }

            try
            {
                //Configure and Queue the Buffers



                numberOfBuffers = nbrBuffer;
                // Buffers queued by an earlier call are freed before new ones are made, so
                // repeated calls do not pile up buffers on the queue.
                ainSS.BufferQueue.FreeAllQueuedBuffers();
                daqBuffers = new OlBuffer[Convert.ToInt32(numberOfBuffers)];


                // Creates one OlBuffer of SamplesPerBuffer samples for each requested buffer and
                // queues each on the subsystem. For example, 4 buffers of 1024 samples gives four
                // queued buffers.
                for (int i = 0; i < numberOfBuffers; i++)
                {
                    daqBuffers[i] = new OlBuffer(SamplesPerBuffer, ainSS);
                    ainSS.BufferQueue.QueueBuffer(daqBuffers[i]);
                }
                // Configure and Apply the subsystem Configuration

                ainSS.DataFlow = DataFlow.Continuous;


                ainSS.Clock.Frequency = Fe;


                // The list is rebuilt from empty, with entries added in a fixed order: 0, 1, 2, 3,
                // then 4.
                ainSS.ChannelList.Clear();
                int chanX1 = 0,
                    chanY1 = 1,
                    chanX2 = 2,
                    chanY2 = 3;
                bool acCoupling = false;

                // Channels are configured and Config is called only when the subsystem supports
                // IEPE. Otherwise the channel list stays cleared and Config is not called.
                if (ainSS.SupportsIepe)
                {

                    SupportedChannelInfo s0 = ainSS.SupportedChannels.GetChannelInfo(SubsystemType.AnalogInput, chanX1);
                    EnumConverter conv = new EnumConverter(typeof(CouplingType));
                    // Coupling is set to DC and then, because acCoupling is false, replaced by AC,
                    // so all four configured channels end up AC coupled.
                    s0.Coupling = (CouplingType)conv.ConvertFromString("DC");
                    if (!acCoupling)
                        s0.Coupling = (CouplingType)conv.ConvertFromString("AC");
                    conv = new EnumConverter(typeof(ExcitationCurrentSource));
                    // Channels 0 and 1 have excitation disabled, while 2 and 3 below use the
                    // internal current source. All four are given a sensor gain of 1.
                    s0.ExcitationCurrentSource = (ExcitationCurrentSource)conv.ConvertFromString("Disabled");
                    s0.SensorGain = 1;
                    ChannelListEntry s0e = new ChannelListEntry(s0);
                    ainSS.ChannelList.Add(s0e);

                    SupportedChannelInfo s1 = ainSS.SupportedChannels.GetChannelInfo(SubsystemType.AnalogInput, chanY1);
                    conv = new EnumConverter(typeof(CouplingType));
                    s1.Coupling = (CouplingType)conv.ConvertFromString("DC");
                    if (!acCoupling)
                        s1.Coupling = (CouplingType)conv.ConvertFromString("AC");
                    conv = new EnumConverter(typeof(ExcitationCurrentSource));
                    s1.ExcitationCurrentSource = (ExcitationCurrentSource)conv.ConvertFromString("Disabled");
                    ChannelListEntry s1e = new ChannelListEntry(s1);
                    s1.SensorGain = 1;
                    ainSS.ChannelList.Add(s1e);

                    SupportedChannelInfo s2 = ainSS.SupportedChannels.GetChannelInfo(SubsystemType.AnalogInput, chanX2);
                    conv = new EnumConverter(typeof(CouplingType));
                    s2.Coupling = (CouplingType)conv.ConvertFromString("DC");
                    if (!acCoupling)
                        s2.Coupling = (CouplingType)conv.ConvertFromString("AC");
                    conv = new EnumConverter(typeof(ExcitationCurrentSource));
                    s2.ExcitationCurrentSource = (ExcitationCurrentSource)conv.ConvertFromString("Internal");
                    s2.SensorGain = 1;
                    ChannelListEntry s2e = new ChannelListEntry(s2);
                    ainSS.ChannelList.Add(s2e);

                    SupportedChannelInfo s3 = ainSS.SupportedChannels.GetChannelInfo(SubsystemType.AnalogInput, chanY2);
                    conv = new EnumConverter(typeof(CouplingType));
                    s3.Coupling = (CouplingType)conv.ConvertFromString("DC");
                    if (!acCoupling)
                        s3.Coupling = (CouplingType)conv.ConvertFromString("AC");
                    conv = new EnumConverter(typeof(ExcitationCurrentSource));
                    s3.ExcitationCurrentSource = (ExcitationCurrentSource)conv.ConvertFromString("Internal");
                    s3.SensorGain = 1;
                    ChannelListEntry s3e = new ChannelListEntry(s3);
                    ainSS.ChannelList.Add(s3e);


                    // Channel 4 is added by number, without the coupling and excitation settings,
                    // after the four configured entries.
                    ainSS.ChannelList.Add(4);

                    // Config applies the buffers, clock and channel list to the driver. It must
                    // run before the switch handler starts the subsystem.
                    ainSS.Config();



                }
            }
            catch (OlException ex)
            {
                // Driver errors are only shown to the user; anything applied before the failure
                // stays in place.
                MessageBox.Show(ex.Message, "Error");
            }

        }

        /*
         * GUI author event 
         */

        private void switchButton1_ValueChanged(object sender, EventArgs e)
        {
            // The switch state drives acquisition directly: off stops the subsystem, and on starts
            // it with the configuration from applySettings.
            if (!btnSwitchCard.Value) ainSS.Stop();
            else ainSS.Start();
        }

        private void btnScale_ValueChanged(object sender, EventArgs e)
        {

        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Acquisition is switched off and the subsystem disposed before the database form
            // opens. Closing this form then runs frmTwoProx_FormClosing.
            btnSwitchCard.Value = false;

            ainSS.Dispose();


            frmDB frm = new frmDB();
            frm.Show();
            this.Close();
        }
        //Private function for getting machines from the database
        private DataTable GetMachines(string db)
        {
            DataTable table = new DataTable();
            // The catalog name is concatenated into a connection string for the local SQLEXPRESS
            // instance, using Windows authentication.
            var connection01 = new SqlConnection("Initial Catalog = " + db + ";Data Source = .\\SQLEXPRESS;Persist Security Info=True;Integrated Security = True;");
            try
            {
                connection01.Open();

                SqlCommand cmd = new SqlCommand("SELECT MachineName FROM MachineTable", connection01);
                // A CommandTimeout of 0 lets the query wait without a time limit.
                cmd.CommandTimeout = 0;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(table);
                connection01.Close();
            }
            catch (Exception ex)
            {
                // On failure the error is shown and the table is returned as far as it was filled,
                // so callers get a table rather than null.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection01.Close();
                return table;
            }

            return table;
        }
        //Private function to get points according to machine name
        private DataTable GetPointsByMachine(string db, string Mac)
        {
            DataTable table = new DataTable();
            var connection01 = new SqlConnection("Initial Catalog = " + db + ";Data Source = .\\SQLEXPRESS;Persist Security Info=True;Integrated Security = True;");
            try
            {

                connection01.Open();
                // The left outer join keeps points that have no component with the same machine
                // and component ID, giving them a null ComponentName. Rows come back ordered by
                // point number.
                SqlCommand cmd = new SqlCommand("Select p.PointName, p.PointNumber, p.PointID, p.ComponentID, c.ComponentName From PointTable as p    " +
                    " Left outer join ComponentTable as c on p.MachineName = c.MachineName and p.ComponentID = c.ComponentID" +
                    " Where p.MachineName=@MachineName Order by p.PointNumber", connection01);
                cmd.Parameters.Add("@MachineName", SqlDbType.NVarChar).Value = Mac;
                cmd.CommandTimeout = 0;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(table);
                connection01.Close();
            }
            catch (Exception ex)
            {
                // The error is shown and the empty or partial table is returned, as in
                // GetMachines.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection01.Close();
                return table;

            }
            return table;

        }


        private void btnSelectMachine_Click(object sender, EventArgs e)
        {

        }



        /*
         * this handle closing events 
         */
        private void frmTwoProx_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any exception during shutdown is ignored, so the form still closes.
            try
            {
                // Shutdown work runs only when a subsystem exists. It stops a running acquisition,
                // then disposes the subsystem, the device's first analog input subsystem and the
                // device.
                if (ainSS != null)
                {


                    if (ainSS.IsRunning)
                        ainSS.Stop();


                    ainSS.Dispose();



                    device.AnalogInputSubsystem(0).Dispose();
                    device.Dispose();


                    // Every other process with the same process name is then killed, while the
                    // current one goes on closing.
                    Process self = Process.GetCurrentProcess();
                    // Iterate all other processes with the same name but different IDs and kill 'em all
                    var otherThreads = Process.GetProcesses().Where(p => p.ProcessName == self.ProcessName && p.Id != self.Id);
                    foreach (var thread in otherThreads) thread.Kill();
                }

            }
            catch (Exception ex)
            {
            }


        }

        /*
         * Start or stop acquisition 
         */
        private void btnRecord_Click(object sender, EventArgs e)
        {

            // The recording flag toggles. The first press prepares a fresh TD1.tdms, and the
            // second closes the files and resets the controls.
            if (!recording)
            {
                try
                {
                    // The old data and index files are removed first. File.Delete does nothing for
                    // a missing file, so an error here means an existing file could not be
                    // deleted, and only a message is shown.
                    System.IO.File.Delete(Application.StartupPath + "//TD1.tdms");
                    System.IO.File.Delete(Application.StartupPath + "//TD1.tdms_index");
                }
                catch (Exception exp)
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(exp.Message);
                }
                btnRecord.BackColor = Color.DimGray;


                // The new file is created with default options, whereas ProcessWav opens the same
                // path read-only in the previous-release format.
                file1 = new TdmsFile(Application.StartupPath + "//TD1.tdms", new TdmsFileOptions());




                // The group and first channel names include compteur; the other channels use fixed
                // names.
                channelGroup1 = new TdmsChannelGroup("TDMSEXP" + compteur.ToString());

                dataChannel1 = new TdmsChannel("Acc" + compteur.ToString(), TdmsDataType.Double);
                dataChannel2 = new TdmsChannel("Acc1", TdmsDataType.Double);
                dataChannel3 = new TdmsChannel("Acc2", TdmsDataType.Double);
                dataChannel4 = new TdmsChannel("Acc3", TdmsDataType.Double);

                dataChannel5 = new TdmsChannel("Speed4", TdmsDataType.Double);

                btnRecord.Tag = "1";

                // Blocks counts 10240-sample blocks in the recording. With TimeLength 60 and Fe
                // 10240, 60 * 10240 / 10240 = 60 blocks. A TimeLength of 0 means a 10-second
                // length.
                samplesPerChannel = 1024 * 10;
                if (TimeLength > 0)
                {
                    Blocks = TimeLength * Fe / samplesPerChannel;
                }
                else
                {
                    Blocks = 10.0 * Fe / samplesPerChannel;

                }

                // Convert.ToInt16 rounds to the nearest whole block for the progress bar maximum
                // and throws if the count exceeds 32767.
                progressBarX1.Maximum = Convert.ToInt16(Blocks);

                var root = file1.GetChannelGroups();

                root.Add(channelGroup1);

                // Four channels are attached to the new group.
                var chans = channelGroup1.GetChannels();
                chans.Add(dataChannel1);
                chans.Add(dataChannel2);
                chans.Add(dataChannel3);
                chans.Add(dataChannel4);




                // The flag is set only after the file, group and channels exist.
                recording = true;

                lblMsg.Visible = true;
                btnRecord.BackColor = Color.MediumVioletRed;

            }
            else
            {
                // Stopping clears the flag and the stream counter, then closes file1 inside a lock
                // on the form, so the close cannot overlap other code that locks the form. file2
                // and file3 are closed only if they were opened.
                recording = false;
                btnRecord.Enabled = true;
                CurrentStrem = 0;
                lock (this) file1.Close();
                if (file2 != null) file2.Close();
                if (file3 != null) file3.Close();
                lblMsg.Visible = false;
                btnRecord.Tag = "0";

                progressBarX1.Value = 0;
                btnRecord.BackColor = Color.DodgerBlue;

            }


        }
        /*
         * select recodring time
         */

        private void cbxTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the five list entries to 60 through 300 seconds in 60-second steps; any other
            // index keeps the previous TimeLength.
            switch (cbxTime.SelectedIndex)
            {
                case 0: TimeLength = 60; break;
                case 1: TimeLength = 120; break;
                case 2: TimeLength = 180; break;
                case 3: TimeLength = 240; break;
                case 4: TimeLength = 300; break;
            }
        }



        private void WriteWav(NationalInstruments.AnalogWaveform<double> wave, string Direction, int Dir, string Pt)
        {
            // Peak-normalizes the waveform and writes it as 16-bit samples after a WAV header.
            // maxAbsValue is the larger of the absolute maximum and minimum, so every sample ends
            // up in -1..1. For example, max 2 and min -3 give 3, and a sample of 1.5 becomes 0.5.
            // An all-zero waveform gives 0 here and NaN samples.
            var recordedValue4 = wave.GetRawData();

            var recValue = new double[recordedValue4.Length];
            double maxValueReqData, minValueReqData;
            maxValueReqData = ArrayOperation.GetMax(recordedValue4);
            minValueReqData = ArrayOperation.GetMin(recordedValue4);
            double maxAbsValue;
            maxAbsValue = Math.Max(Math.Abs(maxValueReqData), Math.Abs(minValueReqData));

            for (int z = 0; z < recordedValue4.Length; z++)
            {
                recValue[z] = recordedValue4[z] / maxAbsValue;
            }



            // Blocks is recomputed here the same way as in btnRecord_Click.
            samplesPerChannel = 1024 * 10;
            if (TimeLength > 0)
                Blocks = TimeLength * Fe / samplesPerChannel;
            else Blocks = 10.0 * Fe / samplesPerChannel;

            // The number of samples written is Fe times the selected length, or 10 seconds when no
            // length is set. For example, Fe 10240 and 60 s give 614400 samples. The waveform must
            // hold at least that many, and any samples beyond that are not written.
            int sampleCount = 0;
            if (TimeLength > 0)
                sampleCount = (int)(Fe * TimeSpan.FromSeconds(TimeLength).TotalSeconds);
            else sampleCount = (int)(Fe * TimeSpan.FromSeconds(10).TotalSeconds);


            short[] intData = new short[sampleCount];
            // Two bytes are reserved for each 16-bit sample.
            byte[] bytesData = new byte[sampleCount * 2];
            string fileNameTarget = "";


            DateTime time = DateTime.Now;

            try
            {
                if (!Directory.Exists(Application.StartupPath + "\\TempWAV\\"))
                    Directory.CreateDirectory(Application.StartupPath + "\\TempWAV\\");
                string monthName = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(DateTime.Now.Month);
                string day = DateTime.Now.Day.ToString();
                string year = DateTime.Now.Year.ToString();

                // The name combines the machine label, point, direction and the current date and
                // time to the second. Two calls with the same labels in the same second therefore
                // write to one file, and FileMode.Create makes the second replace the first.
                fileNameTarget = Application.StartupPath + "\\TempWAV\\" +
                lblMachine.Text + "_Pt-" + Pt + "_Dir-" + Direction + "_date-" + monthName + " " + day + ", " + year +
                " " + time.Hour + "h" + time.Minute + "mn" + time.Second + "s" + ".WAV";
                using (FileStream fs = new FileStream(fileNameTarget, FileMode.Create))
                {
                    // The header receives the data byte count, the value 1, Fe rounded to an
                    // integer and maxAbsValue, and is written before the sample bytes.
                    WaveHeaderWriter.WriteHeader(fs, bytesData.Length,
                         1, Convert.ToInt32(Fe), maxAbsValue);
                    for (int i = 0; i < sampleCount; i++)
                    {

                        // Scales each sample to the 16-bit range and truncates toward zero. For
                        // example, 0.25 * 32767 = 8191.75 becomes 8191, and 1.0 maps to 32767.
                        intData[i] = (short)(recValue[i] * short.MaxValue);

                    }
                    // BlockCopy copies the shorts in machine byte order, which matches the
                    // little-endian samples WAV uses on little-endian hardware.
                    Buffer.BlockCopy(intData, 0, bytesData, 0, bytesData.Length);
                    fs.Write(bytesData, 0, bytesData.Length);
                    fs.Close();
                }

            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message);

            }


        }
        /*
         * Related to display control
         */
        private void swOrbitSpec_ValueChanged(object sender, EventArgs e)
        {
            // Only one table is hosted in pnlActiv at a time: off shows the orbit table and on
            // shows the spectrum table, with OrbitVisible recording which one is shown.
            // Controls.Clear removes controls without disposing them, so either table can be added
            // again later.
            if (!swOrbitSpec.Value)
            {
                pnlActiv.Controls.Clear();
                pnlActiv.Controls.Add(tblOrbits);
                pnlActiv.Controls[0].Dock = DockStyle.Fill;
                pnlActiv.Controls[0].Visible = true;
                pnlActiv.Visible = true;

                OrbitVisible = true;

            }
            else
            {
                pnlActiv.Controls.Clear();
                pnlActiv.Controls.Add(tblSpec);
                pnlActiv.Controls[0].Dock = DockStyle.Fill;
                pnlActiv.Controls[0].Visible = true;
                pnlActiv.Visible = true;

                OrbitVisible = false;

            }
        }

        //Get DepName from machine name
        private string GetDepName(string machineName)
        {
            // Uses the shared connection field, which must be closed on entry because Open throws
            // on an already open connection. Returns the first matching DepName, or an empty
            // string when none matches.
            DataTable DTT = new DataTable();
            try
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("select DepName from MachineTable " +
                    " where MachineName=@machineName", connection);
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add("@machineName", SqlDbType.VarChar).Value = machineName;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(DTT);
                connection.Close();
            }
            catch (SqlException ex)
            {
                // A SQL error ends the thread's message loop through ExitThread, but the method
                // still returns, giving an empty string. Other exception types are not caught
                // here.
                connection.Close();
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.ExitThread();
            }
            return DTT.Rows.Count > 0 ? DTT.Rows[0][0].ToString() : "";
        }
        //Get Points for selected route
        public DataTable getRoutePoints(string routeName)
        {
            // Replaces the DT field with a new table and returns that same table.
            DT = new DataTable();
            try
            {
                connection.Open();
                // The innermost query selects the route's points with their point and component
                // data. The next level adds F0 from KinematicTable, and the outer level joins
                // MachineTable for MachineID. All joins are left joins, so route rows without
                // matches are kept with nulls, and results are ordered by route position.
                SqlCommand cmd = new SqlCommand("SELECT MacName, ComName, PtName, PtID, CompID, MachineID, PtNum, PtOrder, " +
                    " PtTriConfig, PtSpeedRatio, F0, rDir, Pos FROM(SELECT MacName, ComName, PtName, PtID, CompID, PtNum, PtOrder, " +
                    " PtTriConfig, PtSpeedRatio, KinematicTable.F0 AS F0, rDir, Pos FROM (SELECT RouteTable.MachineName AS MacName, " +
                    " ComponentName AS ComName, PointName AS PtName, RouteTable.PointID AS PtID, " +
                    " PointTable.ComponentID AS CompID, PointTable.PointNumber AS PtNum, " +
                    " PointTable.PointsOrder AS PtOrder, PointTable.TriaxConfig AS PtTriConfig, PointTable.SpeedRatio AS PtSpeedRatio, " +
                    " RouteTable.Dir AS rDir, Position AS Pos FROM RouteTable LEFT JOIN PointTable LEFT JOIN ComponentTable ON " +
                    " PointTable.ComponentID = ComponentTable.ComponentID ON RouteTable.PointID = PointTable.PointID" +
                    " WHERE RouteName = @RouteName) AS Route LEFT JOIN KinematicTable ON Route.PtID = KinematicTable.PointID) AS R LEFT JOIN " +
                    " MachineTable ON R.MacName = MachineTable.MachineName ORDER BY Pos ASC; ", connection);
                cmd.Parameters.Add("@RouteName", SqlDbType.VarChar).Value = routeName;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(DT);
                connection.Close();
                return DT;
            }
            catch (Exception ex)
            {
                // On error the message is shown and DT is returned, empty or partly filled.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection.Close();
                return DT;
            }
        }

    }
}
