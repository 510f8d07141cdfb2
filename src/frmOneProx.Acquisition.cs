/*
 * Turns each completed acquisition buffer into live displays and recorded data for two probe
 * channels plus a speed channel. HandleBufferDone derives a running speed from the third channel's
 * raw counts and shifts the two probe channels and the tach channel into rolling history arrays.
 * It then redraws the waveforms, filtered orbit, spectra and peak labels through Invoke. While
 * recording, it appends each buffer to two data channels until Blocks buffers are written, then
 * stops, post-processes and restarts. applySettings must run first, since it queues the buffers
 * and builds the channel list whose order the handler indexes, and the SQL helpers read machine
 * and point settings keyed by label text.
 */
namespace CaltaRix
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using OpenLayers.Base;
    using System.Windows.Forms;
    using System.Linq;
    using System.Xml.Linq;
    using NationalInstruments.Analysis.Dsp;
    using NationalInstruments.Analysis.Dsp.Filters;
    using NationalInstruments.Tdms;
    using NationalInstruments;

    public partial class frmOneProx : Form
    {
        /// <summary>
        /// Called once per filled OlBuffer. All control updates go through Invoke, and the outer
        /// finally puts the buffer back on the subsystem's queue whether processing succeeds,
        /// throws or finds no samples.
        /// </summary>
        public void HandleBufferDone(object sender, BufferDoneEventArgs bufferDoneData)
        {
            try
            {
                OlBuffer buffer1 = bufferDoneData.OlBuffer;

                // A buffer with no valid samples skips all processing, but the finally block still
                // re-queues it.
                if (buffer1.ValidSamples > 0)
                {
                    // Slots 0 and 1 hold the first two channel-list entries (physical channels 0
                    // and 2) and slot 4 holds the third entry (channel 4) in volts. The positions
                    // must match the channel order that applySettings builds.
                    double[][] data = new double[5][];
                    data[0] = buffer1.GetDataAsSensor(ainSS.ChannelList[0]);
                    data[1] = buffer1.GetDataAsSensor(ainSS.ChannelList[1]);                    
                    data[4] = buffer1.GetDataAsVolts(ainSS.ChannelList[2]);                    
                    
                    // The same third channel is also read as raw unsigned counts, and each nonzero
                    // count is turned into a speed in the loop below.
                    uint[] Rawdata1 = buffer1.GetDataAsRawUInt32(ainSS.ChannelList[2]);
                    double[] rpmdata1 = new double[Rawdata1.Length];

                    double Numerateur = 12000000;
                    double rps = 0;
                    double gain = 1;

                    // Example: a count of 100000 with ticksPerRev 2 gives rps = 12000000 / 200000
                    // = 60, and rpm = 60 * 60 * 1 = 3600. A zero count is mapped to 0 instead of
                    // being divided by.
                    for (int i = 0; i < Rawdata1.Length; i++)
                    {
                        if (Rawdata1[i] != 0)
                            rps = Numerateur / (Rawdata1[i] * ticksPerRev);
                        else
                            rps = 0;
                        rpmdata1[i] = rps * 60 * gain;
                    }

                    

                    Console.WriteLine("UseGap" + _UseGap.ToString());

                    // These defaults hold when no sample exceeds 6 rpm: the display shows "0"
                    // while CurrentSpeed stays 10000. FilterFunction then centres its band on
                    // 10000 / 60 ≈ 166.7 Hz.
                    SetTextVO("0");
                    CurrentSpeed = 10000;

                    // Only the first sample above 6 rpm sets the speed for the whole buffer. Later
                    // samples are not looked at.
                    for (int i = 0; i < rpmdata1.Length; i++)
                    {
                        if (rpmdata1[i] > 6)
                        {
                            CurrentSpeed = rpmdata1[i];
                            SetTextVO(rpmdata1[i].ToString("#"));
                            break;
                        }
                    }

                   
                    try
                    {
                        // The rolling buffers and peak fields are changed inside this UI-thread
                        // delegate. Any exception, such as a new block longer than the history
                        // array, is swallowed by the empty catch.
                        this.lblPkX.Invoke((MethodInvoker) delegate
                        {
                            // This shifts the history left by one block and appends the new block
                            // at the end. Example: history length 8, block length 3: the old items
                            // 3..7 move to 0..4 and the new samples fill 5..7.
                            Array.Copy(longBuffX, 0, longBuffX_temp, 0, longBuffX.Length);
                            Array.Copy(longBuffX_temp, data[0].Length, longBuffX, 0, longBuffX_temp.Length - data[0].Length);
                            Array.Copy(data[0], 0, longBuffX, longBuffX.Length - data[0].Length, data[0].Length);

                            Array.Copy(longBuffY, 0, longBuffY_temp, 0, longBuffY.Length);
                            Array.Copy(longBuffY_temp, data[1].Length, longBuffY, 0, longBuffY_temp.Length - data[1].Length);
                            Array.Copy(data[1], 0, longBuffY, longBuffY.Length - data[1].Length, data[1].Length);
                            
                            Array.Copy(longBuffTach, 0, longBuffTach_temp, 0, longBuffTach.Length);
                            Array.Copy(longBuffTach_temp, data[4].Length, longBuffTach, 0, longBuffTach_temp.Length - data[4].Length);
                            Array.Copy(data[4], 0, longBuffTach, longBuffTach.Length - data[4].Length, data[4].Length);

                            // The peaks come only from the current buffer, not from the whole
                            // rolling history. Peak-to-peak is their difference.
                            Pk1Max = data[0].Max();
                            Pk1Min = data[0].Min();
                            PkPk1 = Pk1Max - Pk1Min;

                            Pk2Max = data[1].Max();
                            Pk2Min = data[1].Min();
                            PkPk2 = Pk2Max - Pk2Min;

                            lblPkX.Text = PkPk1.ToString("0.##");
                            lblPkY.Text = PkPk2.ToString("0.##"); 
                        });
                    }
                    catch
                    {
                        // ignored
                    }
                    
                    // The whole rolling history is re-plotted each time, with a sample spacing of
                    // 1/Fe. The captions use the peak fields set in the delegate above.
                    wfCh1.Invoke((MethodInvoker)delegate
                    {
                        wfCh1.BeginUpdate();
                        wfCh1.Annotations[0].Caption = "+Pk " + Pk1Max.ToString("0.##") + " [mils]";
                        wfCh1.Annotations[1].Caption = "-Pk " + Pk1Min.ToString("0.##") + " [mils]";
                        wfCh1.Plots[0].PlotYAppend(longBuffX, 1 / Fe);
                        wfCh1.EndUpdate();
                    });

                    wfCh2.Invoke((MethodInvoker)delegate
                    {
                        wfCh2.BeginUpdate();
                        wfCh2.Annotations[0].Caption = "+Pk " + Pk2Max.ToString("0.##") + " [mils]";
                        wfCh2.Annotations[1].Caption = "-Pk " + Pk2Min.ToString("0.## [mils]");
                        wfCh2.Plots[0].PlotYAppend(longBuffY, 1 / Fe);
                        wfCh2.EndUpdate();
                    });

                    // The orbit is drawn only when both probe blocks have the same length, because
                    // the filtered X and Y arrays are paired point by point.
                    if (data[0].Length.Equals(data[1].Length))
                        OrbitPlot.Invoke((MethodInvoker)delegate
                        {
                            try
                            {
                                
                                // This sets FiltX and FiltY from the rolling histories. If none of
                                // the four boxes is checked, the values from the previous call
                                // stay in place.
                                FilterFunction(longBuffX, longBuffY);

                                // The largest absolute excursion on either axis, passed to
                                // RoundUpToNearest with step 0.5, gives one symmetric limit for
                                // both axes. This keeps the orbit centred on the origin with equal
                                // scales.
                                double[] MaxValue = { Math.Abs(FiltX.Max()), Math.Abs(FiltX.Min()), Math.Abs(FiltY.Max()), Math.Abs(FiltY.Min())};
                                double MaxValueRounded = RoundUpToNearest(MaxValue.Max(), 0.5);

                                OrbitPlot.BeginUpdate();
                                OrbitPlot.Plots[0].XAxis.Range = new NationalInstruments.UI.Range(-MaxValueRounded, MaxValueRounded);
                                OrbitPlot.Plots[0].YAxis.Range = new NationalInstruments.UI.Range(-MaxValueRounded, MaxValueRounded);
                                OrbitPlot.Plots[0].PlotXYAppend(FiltX, FiltY);

                                double MaxM = 0;
                                int MaxMindex = 0;
                                double[] MValue = new double[FiltX.Length];
                                // Each X/Y pair is stored as a complex number, so Magnitude gives
                                // the point's distance from the origin.
                                ComplexDouble[] list = new ComplexDouble[FiltX.Length];

                                for (int i = 0; i < FiltX.Length; i++)
                                {
                                    list[i].Real = FiltX[i];
                                    list[i].Imaginary = FiltY[i];
                                    MValue[i] = list[i].Magnitude;
                                }

                                // The strict greater-than keeps the first index of a tied maximum.
                                // If every magnitude is 0, the index stays 0.
                                for (int i = 0; i < MValue.Length; i++)
                                    if (MValue[i] > MaxM)
                                    {
                                        MaxM = MValue[i];
                                        MaxMindex = i;
                                    }

                                // The annotation marks the orbit point farthest from the origin
                                // and labels its distance.
                                AnnAxisMajoris.XPosition = list[MaxMindex].Real;
                                AnnAxisMajoris.YPosition = list[MaxMindex].Imaginary;
                                AnnLabelAxisMajoris.Caption = list[MaxMindex].Magnitude.ToString("0.##") + " [Mils]";




                                // The centre is the midpoint of each channel's current peaks.
                                // Example: Pk1Max 3 and Pk1Min -1 put X at 1.
                                AnnCenterGap.SetPosition((Pk1Max + Pk1Min) / 2, (Pk2Max + Pk2Min) / 2);
                                AnnCenterGap.Caption = "[" + ((Pk1Max + Pk1Min) / 2).ToString("0.##") + "] [" + ((Pk2Max + Pk2Min) / 2).ToString("0.##") + "]";
                                OrbitPlot.EndUpdate();

                                // The midpoints are shown as gap values only when _UseGap is set,
                                // which is also the case where applySettings leaves the probe
                                // channels DC-coupled instead of AC.
                                if (_UseGap)
                                {
                                    lblXGAP.Text = ((Pk1Max + Pk1Min) / 2).ToString("0.##");
                                    lblYGAP.Text = ((Pk2Max + Pk2Min) / 2).ToString("0.##");
                                }
                                else
                                {
                                    lblXGAP.Text = "N/A";
                                    lblYGAP.Text = "N/A";
                                }
                                    
                            }
                            catch
                            {
                                
                            }
                            
                        });


                    try
                    {
                        // Both spectra are computed from the rolling histories. Convert.ToInt32
                        // rounds Fe to the nearest integer before it is passed as the rate.
                        Spec1.Invoke((MethodInvoker)delegate 
                        {
                            Spec1.BeginUpdate();
                            Calc_fft1(longBuffX, Convert.ToInt32(Fe));
                            Spec1.EndUpdate();

                            Spec2.BeginUpdate();
                            Calc_fft2(longBuffY, Convert.ToInt32(Fe));
                            Spec2.EndUpdate();
                        });
                    }
                    catch
                    {
                        // ignored
                    }


                    try
                    {
                        if (recording)
                        {
                            // CurrentStrem counts the buffers written so far. Example with Blocks
                            // 10: counts 0..9 append buffers, and the eleventh buffer finds 10, is
                            // not written and ends the recording.
                            if (CurrentStrem < Blocks)

                            {
                                if (progressBarX1.InvokeRequired)
                                    progressBarX1.Invoke((MethodInvoker)delegate
                                    {
                                        // The bar shows the count after this buffer has been
                                        // added.
                                        progressBarX1.Value = CurrentStrem + 1;
                                        progressBarX1.Text = "Recording ... Please Wait";
                                    });
                                CurrentStrem = CurrentStrem + 1;
                                // recording is checked again after lock(this) is taken, so an
                                // append happens only if the flag is still set at that point.
                                lock (this)
                                    if (recording)
                                    {
                                        dataChannel1.AppendData(data[0]);
                                        dataChannel2.AppendData(data[1]);
                                    }
                            }
                            else
                            {
                                // Ending a recording resets the counter, closes both files,
                                // disables the record button and clears the progress bar before
                                // post-processing.
                                recording = false;
                                CurrentStrem = 0;
                                if (file1 != null) file1.Close();
                                if (file2 != null) file2.Close();
                                if (btnRecord.InvokeRequired)
                                    btnRecord.Invoke((MethodInvoker)delegate
                                    {
                                        btnRecord.Enabled = false;
                                    });
                                if (progressBarX1.InvokeRequired)
                                    progressBarX1.Invoke((MethodInvoker)delegate
                                    {
                                        progressBarX1.Value = 0;
                                    });
                                // Acquisition is stopped while processWave runs inside this
                                // handler. The finally restarts it even if processing throws, and
                                // that exception then reaches the message box below.
                                ainSS.Stop();
                                try
                                {
                                    processWave();
                                }
                                finally
                                {
                                    ainSS.Start();
                                }
                            }
                        }
                    }
                    catch (Exception ex1)
                    {
                        MessageBox.Show(ex1.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Outer errors are shown only while the form still exists, so no message box
                // appears after the form has been disposed.
                if (!IsDisposed)
                    MessageBox.Show(ex.Message);
            }
            finally
            {
                // Re-queuing here keeps buffers circulating to the subsystem. If a buffer were not
                // returned, continuous acquisition would run out of queued buffers.
                ainSS.BufferQueue.QueueBuffer(bufferDoneData.OlBuffer);
            }
            
        }
        /// <summary>
        /// Band-passes the two rolling histories around 1x, 2x or 3x the running speed in Hz, with
        /// a band of width deltaF. The boxes are tested in order, so a later checked box overwrites
        /// earlier results. Example: 3000 rpm is 50 Hz, and deltaF 10 gives 45..55 Hz at 1x and
        /// 95..105 Hz at 2x.
        /// </summary>
        private void FilterFunction(double[] X, double[] Y)
        {

            double F1 = CurrentSpeed / 60 - deltaF / 2;
            double F2 = (CurrentSpeed / 60) + (deltaF / 2);

            if (cBoxCh1.Checked)
            {
                // The int casts truncate, so an edge of 45.7 Hz becomes 45.
                int Flower = (int)F1;
                int Fhigher = (int)F2;
                ButterworthBandpassFilter filter1 = new ButterworthBandpassFilter(order, Fe, Flower, Fhigher);
                FiltX = filter1.FilterData(longBuffX);
                FiltY = filter1.FilterData(longBuffY);
            }
            if(cBoxCh2.Checked)
            {
                double F1M2 = 2 * (CurrentSpeed / 60) - deltaF / 2;
                double F2M2 = (2 * (CurrentSpeed / 60)) + (deltaF / 2);
                int Flower = (int)F1M2;
                int Fhigher = (int)F2M2;
                ButterworthBandpassFilter filter1 = new ButterworthBandpassFilter(order, Fe, Flower, Fhigher);
                FiltX = filter1.FilterData(longBuffX);
                FiltY = filter1.FilterData(longBuffY);
            }
            if (cBoxCh3.Checked)
            {
                double F1M3 = 3 * (CurrentSpeed / 60) - deltaF / 2;
                double F2M3 = (3 * (CurrentSpeed / 60)) + (deltaF / 2);
                int Flower = (int)F1M3;
                int Fhigher = (int)F2M3;
                ButterworthBandpassFilter filter1 = new ButterworthBandpassFilter(order, Fe, Flower, Fhigher);
                FiltX = filter1.FilterData(longBuffX);
                FiltY = filter1.FilterData(longBuffY);
            }
            // With no filtering, FiltX and FiltY point at the same arrays as the histories, not at
            // copies.
            if (cBoxNone.Checked)
            {
                FiltX = longBuffX;
                FiltY = longBuffY;
            }
        }

        /// <summary>
        /// Returns the AnalysisConfig value for the machine and point named in the two labels. If
        /// the connection cannot open, it shows the error, calls Application.ExitThread and returns
        /// null. If no row matches, ExecuteScalar yields null and ToString throws, but the finally
        /// still closes the connection.
        /// </summary>
        private string GetConfigFileName()
        {
            try
            {
                connection.Open();
            }
            catch (SqlException errorException)
            {
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(errorException.Message, Application.ProductName,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Hand);
                Application.ExitThread();
                return null;
            }
            
            SqlCommand MachineRequete;
           
            MachineRequete = new SqlCommand("select AnalysisConfig from PointTable where MachineName=@btnCurrentMachine and PointName=@PointName", connection);
            MachineRequete.Parameters.Add("@btnCurrentMachine", SqlDbType.VarChar).Value = lblMachine.Text;
            MachineRequete.Parameters.Add("@PointName", SqlDbType.NVarChar).Value = lblPoint.Text;
            try
            {
                return MachineRequete.ExecuteScalar().ToString();
            }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Reads the first channel of the first group from TD1..TD5.tdms in the startup folder, one
        /// file at a time. Each waveform goes to WriteWav with its label, index and letter. The
        /// field is nulled and GC.Collect is called before the next file is opened, so only one
        /// file's waveform is held at a time.
        /// </summary>
        private void ProcessWav()
        {
            // Each file is opened read-only in the Version20 TDMS format.
            TdmsFile TempTdms5 = new TdmsFile(Application.StartupPath + "//TD1.tdms", new TdmsFileOptions(TdmsFileFormat.Version20, TdmsFileAccess.Read));
            TdmsChannelGroupCollection GroupChanMachine5 = TempTdms5.GetChannelGroups();
            TdmsChannelGroup SpecificGroupMachine5 = GroupChanMachine5[0];
            TdmsChannelCollection ChanList5 = SpecificGroupMachine5.GetChannels();
            TdmsChannel chan5 = ChanList5[0];
            DataWav1 = SpecificGroupMachine5.GetAnalogWaveform<double>(chan5);
            // The waveform is already loaded into DataWav1, so the file can be closed before
            // WriteWav runs.
            TempTdms5.Close();
            WriteWav(DataWav1, "RH ", 0, "A");
            DataWav1 = null;
            TempTdms5.Dispose();
            chan5.Dispose();
            SpecificGroupMachine5.Dispose();
            GC.Collect();
            TdmsFile TempTdms6 = new TdmsFile(Application.StartupPath + "//TD2.tdms", new TdmsFileOptions(TdmsFileFormat.Version20, TdmsFileAccess.Read));
            TdmsChannelGroupCollection GroupChanMachine6 = TempTdms6.GetChannelGroups();
            TdmsChannelGroup SpecificGroupMachine6 = GroupChanMachine6[0];
            TdmsChannelCollection ChanList6 = SpecificGroupMachine6.GetChannels();
            TdmsChannel chan6 = ChanList6[0];
            DataWav2 = SpecificGroupMachine6.GetAnalogWaveform<double>(chan6);
            TempTdms6.Close();
            WriteWav(DataWav2, "RV", 1, "A");
            TempTdms6.Dispose();
            chan6.Dispose();
            SpecificGroupMachine6.Dispose();
            DataWav2 = null;
            GC.Collect();
            TdmsFile TempTdms7 = new TdmsFile(Application.StartupPath + "//TD3.tdms", new TdmsFileOptions(TdmsFileFormat.Version20, TdmsFileAccess.Read));
            TdmsChannelGroupCollection GroupChanMachine7 = TempTdms7.GetChannelGroups();
            TdmsChannelGroup SpecificGroupMachine7 = GroupChanMachine7[0];
            TdmsChannelCollection ChanList7 = SpecificGroupMachine7.GetChannels();
            TdmsChannel chan7 = ChanList7[0];
            DataWav3 = SpecificGroupMachine7.GetAnalogWaveform<double>(chan7);
            TempTdms7.Close();
            WriteWav(DataWav3, "RH", 0, "B");
            TempTdms7.Dispose();
            chan7.Dispose();
            SpecificGroupMachine7.Dispose();
            DataWav3 = null;
            GC.Collect();
            TdmsFile TempTdms8 = new TdmsFile(Application.StartupPath + "//TD4.tdms", new TdmsFileOptions(TdmsFileFormat.Version20, TdmsFileAccess.Read));
            TdmsChannelGroupCollection GroupChanMachine8 = TempTdms8.GetChannelGroups();
            TdmsChannelGroup SpecificGroupMachine8 = GroupChanMachine8[0];
            TdmsChannelCollection ChanList8 = SpecificGroupMachine8.GetChannels();
            TdmsChannel chan8 = ChanList8[0];
            DataWav4 = SpecificGroupMachine8.GetAnalogWaveform<double>(chan8);
            TempTdms8.Close();
            WriteWav(DataWav4, "Ax", 2, "C");
            TempTdms8.Dispose();
            chan8.Dispose();
            SpecificGroupMachine8.Dispose();
            DataWav4 = null;
            GC.Collect();
            TdmsFile TempTdms9 = new TdmsFile(Application.StartupPath + "//TD5.tdms", new TdmsFileOptions(TdmsFileFormat.Version20, TdmsFileAccess.Read));
            TdmsChannelGroupCollection GroupChanMachine9 = TempTdms9.GetChannelGroups();
            TdmsChannelGroup SpecificGroupMachine9 = GroupChanMachine9[0];
            TdmsChannelCollection ChanList9 = SpecificGroupMachine9.GetChannels();
            TdmsChannel chan9 = ChanList9[0];
            DataWav5 = SpecificGroupMachine9.GetAnalogWaveform<double>(chan9);
            TempTdms9.Close();
            WriteWav(DataWav5, "RH", 0, "D");
            TempTdms9.Dispose();
            chan9.Dispose();
            SpecificGroupMachine9.Dispose();
            DataWav5 = null;
            GC.Collect();
        }
        /// <summary>
        /// Without a device it only shows an error. Otherwise it replaces all queued buffers with
        /// nbrBuffer new ones of SamplesPerBuffer samples, sets continuous flow and the clock to
        /// Fe, and rebuilds the channel list. The probe channels are added and Config is called
        /// only when the subsystem supports IEPE; otherwise the list stays empty.
        /// </summary>
        public void applySettings(int nbrBuffer,int SamplesPerBuffer,float Fe)
        {
            if (device == null)
            {
                System.Windows.Forms.MessageBox.Show("Acquisition Device not connected.", "Error");
                return;
            }
            try
            {
                //####Configure and queue the buffers
                numberOfBuffers = nbrBuffer;
                // Previously queued buffers are freed first, so repeated calls do not pile new
                // buffers on top of old ones.
                ainSS.BufferQueue.FreeAllQueuedBuffers();
                daqBuffers = new OlBuffer[Convert.ToInt32(numberOfBuffers)];
                for (int i = 0; i < numberOfBuffers; i++)
                {
                    // create an OlBuffer
                    daqBuffers[i] = new OlBuffer(SamplesPerBuffer, ainSS);

                    // queue the buffer onto the ainSS
                    ainSS.BufferQueue.QueueBuffer(daqBuffers[i]);
                }
                ainSS.DataFlow = DataFlow.Continuous;
                ainSS.Clock.Frequency = Fe;
                ainSS.ChannelList.Clear();
                Int32 Chan0 = 0;
                Int32 Chan1 = 2;
                Int32 index;

                if (ainSS.SupportsIepe)
                {
                    index = Chan0;
                    SupportedChannelInfo sChannelInfo = ainSS.SupportedChannels.GetChannelInfo(SubsystemType.AnalogInput, index);
                    System.ComponentModel.EnumConverter conv = new System.ComponentModel.EnumConverter(typeof(CouplingType));
                    // Coupling starts as DC and is switched to AC when _UseGap is off.
                    sChannelInfo.Coupling = (CouplingType)conv.ConvertFromString("DC");
                    if (!_UseGap)
                        sChannelInfo.Coupling = (CouplingType)conv.ConvertFromString("AC");
                    conv = new System.ComponentModel.EnumConverter(typeof(ExcitationCurrentSource));
                    sChannelInfo.ExcitationCurrentSource = (ExcitationCurrentSource)conv.ConvertFromString("Disabled");
                    // Example: xGain 1 and Sensor1Sensitivity 200 give a sensor gain of 1 * 1000 /
                    // 200 = 5.
                    sChannelInfo.SensorGain = xGain * 1000 / Sensor1Sensitivity;
                    ChannelListEntry channel = new ChannelListEntry(sChannelInfo);
                    ainSS.ChannelList.Add(channel);

                    index = Chan1;
                    SupportedChannelInfo sChannelInfo1 = ainSS.SupportedChannels.GetChannelInfo(SubsystemType.AnalogInput, index);
                    System.ComponentModel.EnumConverter conv1 = new System.ComponentModel.EnumConverter(typeof(CouplingType));
                    sChannelInfo1.Coupling = (CouplingType)conv1.ConvertFromString("DC");
                    if (!_UseGap)
                        sChannelInfo1.Coupling = (CouplingType)conv1.ConvertFromString("AC");
                    conv1 = new System.ComponentModel.EnumConverter(typeof(ExcitationCurrentSource));
                    sChannelInfo1.ExcitationCurrentSource = (ExcitationCurrentSource)conv1.ConvertFromString("Disabled");
                    ChannelListEntry channel1 = new ChannelListEntry(sChannelInfo1);
                    sChannelInfo1.SensorGain = yGain * 1000 / Sensor2Sensitivity;
                    ainSS.ChannelList.Add(channel1);

                    // Channel 4 is added by number with default settings. It becomes list entry 2,
                    // whose raw counts HandleBufferDone turns into speed.
                    ainSS.ChannelList.Add(4);

                    // Config is called only after all three entries are in the list, so the
                    // subsystem is set up with the complete channel list.
                    ainSS.Config();
                }
                
            }
            catch (OlException errorCaught)
            {
                // Only OlException is caught here. Other exceptions propagate to the caller.
                System.Windows.Forms.MessageBox.Show(errorCaught.Message, "Error");
            }
        }
        /// <summary>
        /// Stops acquisition when the switch is off and starts it when on. If start fails, it shows
        /// the error and turns the switch back off. Any exception outside that inner try, including
        /// one from Stop, is swallowed.
        /// </summary>
        private void switchButton1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!btnSwitchCard.Value)
                {
                    ainSS.Stop();
                }
                else
                {
                    try
                    {
                        ainSS.Start();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error");
                        btnSwitchCard.Value = false;
                    }
                }
            }
            catch
            {
                // ignored
            }
        }
        private void btnScale_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Uses the same open-or-exit pattern as GetConfigFileName. It looks up PointID and
        /// AnalysisConfig by machine label and by the point number in column 6 of the current
        /// PointsTable row. If no row matches, Rows[0] throws, and the finally still closes the
        /// connection.
        /// </summary>
        private DataRow PointTableRequete()
        {
            

            try
            {
                connection.Open();
            }
            catch (SqlException errorException)
            {
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(errorException.Message, Application.ProductName,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Hand);
                Application.ExitThread();
                return null;
            }
            SqlCommand MachineRequete;
            DataTable ResultRequete = new DataTable();
            DataRow dr;
            MachineRequete = new SqlCommand("select PointID,AnalysisConfig from PointTable where MachineName=@btnCurrentMachine and PointNumber=@PointNumber",connection);
            MachineRequete.Parameters.Add("@btnCurrentMachine", SqlDbType.VarChar).Value = lblMachine.Text;
            MachineRequete.Parameters.Add("@PointNumber", SqlDbType.Int).Value = PointsTable.Rows[currentIndex][6].ToString();
            
            SqlDataAdapter SQdap = new SqlDataAdapter(MachineRequete);
            try
            {
                SQdap.Fill(ResultRequete);
                dr = ResultRequete.Rows[0];
            }
            finally
            {
                connection.Close();
            }
            return dr;
        }

        /// <summary>
        /// Builds one column per property of T. Nullable property types are unwrapped to their
        /// underlying type, and null values are stored as DBNull. An empty list gives a table with
        /// columns but no rows.
        /// </summary>
        private DataTable ConvertToDataTable<T>(IList<T> data)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            foreach (PropertyDescriptor prop in properties)
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in properties)
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Loads the XML file named by the AnalysisConfig column from Resources\Configurations.
        /// Each AnalysisConfig element becomes a row of seventeen strings, and an element with any
        /// child missing makes .Value throw. The rows are bound to the grid and copied into a
        /// DataTable.
        /// </summary>
        private void GetAnalyseConfig()
        {
            DataRow rowRequete = PointTableRequete();
            XDocument XMLFile = XDocument.Load((Application.StartupPath + "\\Resources\\Configurations\\" + rowRequete[1] + ".xml"));

            var config = from c in XMLFile.Descendants("AnalysisConfig")
                         select new { AnalysisID = c.Element("AnalysisID").Value, col1 = c.Element("col1").Value, col2 = c.Element("col2").Value, col3 = c.Element("col3").Value, col4 = c.Element("col4").Value, col5 = c.Element("col5").Value, col6 = c.Element("col6").Value, col7 = c.Element("col7").Value, col8 = c.Element("col8").Value, col9 = c.Element("col9").Value, col10 = c.Element("col10").Value, col11 = c.Element("col11").Value, col12 = c.Element("col12").Value, col13 = c.Element("col13").Value, col14 = c.Element("col14").Value, col15 = c.Element("col15").Value, col16 = c.Element("col16").Value };

            dgConfigAnalysis.DataSource = config.ToList();
            dgConfigAnalysis2 = ConvertToDataTable(config.ToList());

            // For each grid row whose column 1 reads "FFT", a row is added to dgFFT with that
            // row's column 7. Values are written to dgFFT rows 0, 1, 2 and so on, which line up
            // with the added rows only when dgFFT starts empty.
            int FFTindex = 0;
            for (int i = 0; i < dgConfigAnalysis.Rows.Count; i++)
            {
                if (dgConfigAnalysis[1, i].Value.ToString() == "FFT")
                {
                    dgFFT.Rows.Add();
                    dgFFT[0, FFTindex].Value = dgConfigAnalysis[7, i].Value;
                    FFTindex++;
                }
                    
            }
        }
        /// <summary>
        /// Turns the switch off, disposes the analog-input subsystem (ignoring any error), opens
        /// the database form and closes this one.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            btnSwitchCard.Value = false;
            try
            {
                ainSS.Dispose();
            }
            catch
            {
                
            }
            frmDB NewCollect = new frmDB();
            NewCollect.Show();
            Close();
        }
        /// <summary>
        /// Returns Guid.Empty after showing the error and calling ExitThread when the connection
        /// cannot open. Otherwise it parses the MachineID text for the machine label. The Guid
        /// constructor throws on text that is not a GUID, and the finally still closes the
        /// connection.
        /// </summary>
        private Guid GetMacID()
        {
            try
            {
                connection.Open();
            }
            catch (SqlException errorException)
            {
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(errorException.Message, Application.ProductName,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Hand);
                Application.ExitThread();
                return Guid.Empty;
            }

            SqlCommand MachineRequete;
            MachineRequete = new SqlCommand("select MachineID from MachineTable where MachineName=@MachineName", connection);
            MachineRequete.Parameters.Add("@MachineName", SqlDbType.VarChar).Value = lblMachine.Text;

            try
            {
                return new Guid(MachineRequete.ExecuteScalar().ToString());
            }
            finally
            {
                connection.Close();
            }
        }
    }

    
}
