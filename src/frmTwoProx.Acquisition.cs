/*
 * Handles each completed analog-input buffer from an OpenLayers subsystem and drives the live
 * display and recording of two probe pairs plus a tach. Each block is split into four sensor
 * channels and a tach channel, whose raw counter values give the running speed. New samples are
 * pushed into fixed-length rolling buffers on the UI thread. Those buffers then feed phase, peak,
 * waveform, orbit (through FilterFunction and RoundUpToNearest) and spectrum displays. While
 * recording, blocks are appended until a block count is reached, after which acquisition is paused
 * around processWave. Helper methods compute an averaged windowed spectrum, read point settings
 * from SQL Server, and turn a typed list into a DataTable.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;
using NationalInstruments.Analysis.SpectralMeasurements;
using NationalInstruments.Analysis.Math;
using OpenLayers.Base;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Data.SqlClient;
using NationalInstruments.Analysis.Dsp;
using NationalInstruments.Analysis.Dsp.Filters;
using DevComponents.DotNetBar;

namespace CaltaRix
{
    public partial class frmTwoProx
    {
        /// <summary>
        /// Runs once per filled buffer. The outer finally hands the buffer back to the subsystem's
        /// queue on every path, including the early return and any exception, so acquisition keeps
        /// getting buffers.
        /// </summary>
        public void HandleBufferDone(object sender, BufferDoneEventArgs bufferDoneData)
        {
            try
            {

                OlBuffer buffer = bufferDoneData.OlBuffer;

                // An empty buffer skips all processing; the finally below still requeues it.
                if (buffer.ValidSamples <= 0)
                {
                    return;
                }

                // Entries 0 to 3 are the two X/Y probe pairs in sensor units; entry 4 is the tach
                // channel in volts and is only used for the tach waveform.
                double[][] data = new double[5][];
                data[0] = buffer.GetDataAsSensor(ainSS.ChannelList[0]);
                data[1] = buffer.GetDataAsSensor(ainSS.ChannelList[1]);
                data[2] = buffer.GetDataAsSensor(ainSS.ChannelList[2]);
                data[3] = buffer.GetDataAsSensor(ainSS.ChannelList[3]);
                data[4] = buffer.GetDataAsVolts(ainSS.ChannelList[4]);

                // The same fifth channel read as raw 32-bit counts; each count is taken as a
                // period measured in ticks of a 12 MHz counter clock.
                uint[] ctr1Data = buffer.GetDataAsRawUInt32(ainSS.ChannelList[4]);

                var rpmData = new double[ctr1Data.Length];
                var digFilt = 1.0;
                var f_counter = 12.0e6; //12MHz
                var speed1x_RPM = 1.0;

                for (int i = 0; i < ctr1Data.Length; ++i)
                {
                    // A zero count gives 0 rather than dividing by zero. Example: a count of
                    // 120000 gives 12e6 / 120000 = 100 revolutions per second, and then 100 * 60 =
                    // 6000 RPM.
                    var rps = ctr1Data[i] == 0 ? 0 : (f_counter / (ctr1Data[i] * digFilt));
                    rpmData[i] = rps * 60 * speed1x_RPM;
                }

                Console.WriteLine("UseGap" + _UseGap.ToString());

                // Before the search, the speed label reads "0" and CurrentSpeed is 10000. If no
                // sample exceeds 6 RPM, both stay that way, so the filters and spectrum cursors
                // then work at 10000 RPM.
                SetTextVO("0");
                CurrentSpeed = 10000;
                // Only the first sample above 6 RPM is used; later samples in the block are
                // ignored.
                for (int i = 0; i < rpmData.Length; i++)
                {
                    if (rpmData[i] > 6)
                    {
                        CurrentSpeed = rpmData[i];
                        SetTextVO(rpmData[i].ToString("#"));
                        Console.WriteLine("Speed = " + rpmData[i].ToString("#"));
                        break;
                    }
                }

                try
                {
                    // Control.Invoke runs this block on the thread that owns the label and waits
                    // for it to finish. As a result, the rolling buffers and the peak fields are
                    // always written on that one thread.
                    lblPkX1.Invoke(new MethodInvoker(delegate
                    {
                        // Each rolling buffer is updated in three steps: copy it to its temp twin,
                        // copy the temp back shifted left by the block length, then write the new
                        // block at the end. Example: with 8192 points and a 1024-sample block, old
                        // points 1024 to 8191 move to 0 to 7167 and the new block fills 7168 to
                        // 8191. The temp array must be at least as long as its buffer, and a block
                        // must not be longer than the buffer.
                        Array.Copy(longBuffX1, 0, longBuffX_temp1, 0, longBuffX1.Length);
                        Array.Copy(longBuffX_temp1, data[0].Length, longBuffX1, 0, longBuffX_temp1.Length - data[0].Length);
                        Array.Copy(data[0], 0, longBuffX1, longBuffX1.Length - data[0].Length, data[0].Length);
                        
                        Array.Copy(longBuffY1, 0, longBuffY_temp1, 0, longBuffY1.Length);
                        Array.Copy(longBuffY_temp1, data[1].Length, longBuffY1, 0, longBuffY_temp1.Length - data[1].Length);
                        Array.Copy(data[1], 0, longBuffY1, longBuffY1.Length - data[1].Length, data[1].Length);

                        Array.Copy(longBuffX2, 0, longBuffX_temp2, 0, longBuffX2.Length);
                        Array.Copy(longBuffX_temp2, data[2].Length, longBuffX2, 0, longBuffX_temp2.Length - data[2].Length);
                        Array.Copy(data[2], 0, longBuffX2, longBuffX2.Length - data[2].Length, data[2].Length);

                        Array.Copy(longBuffY2, 0, longBuffY_temp2, 0, longBuffY2.Length);
                        Array.Copy(longBuffY_temp2, data[3].Length, longBuffY2, 0, longBuffY_temp2.Length - data[3].Length);
                        Array.Copy(data[3], 0, longBuffY2, longBuffY2.Length - data[3].Length, data[3].Length);

                        Array.Copy(longBuffTach1, 0, longBuffTach_temp, 0, longBuffTach1.Length);
                        Array.Copy(longBuffTach_temp, data[4].Length, longBuffTach1, 0, longBuffTach_temp.Length - data[4].Length);
                        Array.Copy(data[4], 0, longBuffTach1, longBuffTach1.Length - data[4].Length, data[4].Length);

                        // The three-argument Calc_fft returns a tuple. Items 4 and 5 go to the
                        // phase labels and the shared angle fields for each probe pair, and items
                        // 1 to 3 are used later by the spectrum plots.
                        SpectrumToPlot1 = Calc_fft(longBuffX1, longBuffY1, Convert.ToInt32(Fe));
                        lblPhaseX1.Text = SpectrumToPlot1.Item4.ToString("0.#");
                        Angle1_1stPointGlobal = SpectrumToPlot1.Item4;
                        lblPhaseY1.Text = SpectrumToPlot1.Item5.ToString("0.#");
                        Angle2_1stPointGlobal = SpectrumToPlot1.Item5;

                        SpectrumToPlot2 = Calc_fft(longBuffX2, longBuffY2, Convert.ToInt32(Fe));
                        lblPhaseX2.Text = SpectrumToPlot2.Item4.ToString("0.#");
                        Angle1_2ndPointGlobal = SpectrumToPlot2.Item4;
                        lblPhaseY2.Text = SpectrumToPlot2.Item5.ToString("0.#");
                        Angle2_2ndPointGlobal = SpectrumToPlot2.Item5;

                        // Peaks come from the newest block only, not from the whole rolling
                        // buffer. The waveform annotations, orbit centre and gap labels all reuse
                        // these fields.
                        Pk1Max_1 = data[0].Max();
                        Pk1Min_1 = data[0].Min();
                        PkPk1_1 = Pk1Max_1 - Pk1Min_1;

                        Pk2Max_1 = data[1].Max();
                        Pk2Min_1 = data[1].Min();
                        PkPk2_1 = Pk2Max_1 - Pk2Min_1;

                        lblPkX1.Text = PkPk1_1.ToString("0.##");
                        lblPkY1.Text = PkPk2_1.ToString("0.##");

                        Pk1Max_2 = data[2].Max();
                        Pk1Min_2 = data[2].Min();
                        PkPk1_2 = Pk1Max_2 - Pk1Min_2;

                        Pk2Max_2 = data[3].Max();
                        Pk2Min_2 = data[3].Min();
                        PkPk2_2 = Pk2Max_2 - Pk2Min_2;

                        lblPkX2.Text = PkPk1_2.ToString("0.##");
                        lblPkY2.Text = PkPk2_2.ToString("0.##");
                    }));
                }
                catch (Exception exp)
                {
                    // A failure after the form is disposed is not reported.
                    if (!IsDisposed)
                        MessageBox.Show(exp.Message);
                }

                // 
                // wfCh1
                // 

                wfCh1.Invoke(new MethodInvoker(delegate
                {
                    wfCh1.BeginUpdate();
                    wfCh1.Annotations[0].Caption = "+Pk " + Pk1Max_1.ToString("0.##") + " [mils]";
                    wfCh1.Annotations[1].Caption = "-Pk " + Pk1Min_1.ToString("0.##") + " [mils]";                    
                    // The graph receives the whole rolling buffer with a spacing of 1/Fe seconds
                    // per point.
                    wfCh1.Plots[0].PlotYAppend(longBuffX1, 1 / Fe);
                    wfCh1.EndUpdate();
                }));

                // 
                // wfCh2
                // 

                wfCh2.Invoke(new MethodInvoker(delegate
                {
                    wfCh2.BeginUpdate();
                    wfCh2.Annotations[0].Caption = "+Pk " + Pk2Max_1.ToString("0.##") + " [mils]";                    
                    // Here the unit sits inside the format string. The bracket and letter
                    // characters are copied literally, so the caption reads the same as on the
                    // first channel.
                    wfCh2.Annotations[1].Caption = "-Pk " + Pk2Min_1.ToString("0.## [mils]");
                    wfCh2.Plots[0].PlotYAppend(longBuffY1, 1 / Fe);
                    wfCh2.EndUpdate();
                }));

                // 
                // wfCh3
                // 

                wfCh3.Invoke(new MethodInvoker(delegate
                {
                    wfCh3.BeginUpdate();
                    wfCh3.Annotations[0].Caption = "+Pk " + Pk1Max_2.ToString("0.##") + " [mils]";                    
                    wfCh3.Annotations[1].Caption = "-Pk " + Pk1Min_2.ToString("0.## [mils]");
                    wfCh3.Plots[0].PlotYAppend(longBuffX2, 1 / Fe);
                    wfCh3.EndUpdate();
                }));

                // 
                // wfCh4
                // 

                wfCh4.Invoke(new MethodInvoker(delegate
                {
                    wfCh4.BeginUpdate();
                    wfCh4.Annotations[0].Caption = "+Pk " + Pk2Max_2.ToString("0.##") + " [mils]";                    
                    wfCh4.Annotations[1].Caption = "-Pk " + Pk2Min_2.ToString("0.## [mils]");
                    wfCh4.Plots[0].PlotYAppend(longBuffY2, 1 / Fe);
                    wfCh4.EndUpdate();
                }));

                // Orbit plots and spectrum plots are alternatives: one block updates one or the
                // other, never both.
                if (OrbitVisible)
                {
                    // Both orbits are skipped unless the first pair's new blocks have equal
                    // length.
                    if (data[0].Length.Equals(data[1].Length))
                    {
                        
                        Orbit1.Invoke(new MethodInvoker(delegate
                        {
                
                            try
                            {
                                // FilterFunction leaves its result in the FiltX and FiltY fields,
                                // which the following lines read right away. Both must be set
                                // before the first call, or the Max call throws and the empty
                                // catch swallows it.
                                FilterFunction(longBuffX1, longBuffY1);

                                double[] MaxValue = { Math.Abs(FiltX.Max()), Math.Abs(FiltX.Min()), Math.Abs(FiltY.Max()), Math.Abs(FiltY.Min()) };
                                // The axes are made square around zero using the largest absolute
                                // filtered value, rounded up to 0.5. Example: extremes of 1.23,
                                // -0.8, 0.9 and -1.1 give 1.23, which becomes a range of -1.5 to
                                // 1.5.
                                double MaxValueRounded = RoundUpToNearest(MaxValue.Max(), 0.5);

                                Orbit1.BeginUpdate();

                                Orbit1.Plots[0].XAxis.Range = new Range(-MaxValueRounded, MaxValueRounded);
                                Orbit1.Plots[0].YAxis.Range = new Range(-MaxValueRounded, MaxValueRounded);

                                Orbit1.Plots[0].PlotXYAppend(FiltX, FiltY);

                                // The centre marker sits at the mid-point of each channel's peaks.
                                // Example: +Pk 3.2 and -Pk 1.0 give 2.1.
                                AnnCenterGap1.SetPosition(((Pk1Max_1 + Pk1Min_1) / 2.0), ((Pk2Max_1 + Pk2Min_1) / 2.0));

                                AnnCenterGap1.Caption = "[" + ((Pk1Max_1 + Pk1Min_1) / 2.0).ToString("0.##") + "] [" + ((Pk2Max_1 + Pk2Min_1) / 2.0).ToString("0.##") + "]";
                                
                                Orbit1.EndUpdate();

                                if (_UseGap)
                                {
                                    lblXGAP1.Text = ((Pk1Max_1 + Pk1Min_1) / 2.0).ToString("0.##");
                                    lblYGAP1.Text = ((Pk2Max_1 + Pk2Min_1) / 2.0).ToString("0.##");
                                }
                                else
                                {
                                    lblXGAP1.Text = "N/A";
                                    lblYGAP1.Text = "N/A";
                                }
                            }
                            catch
                            {
                            }

                            // The second orbit has its own try block, so a failure in the first
                            // one does not stop it. FilterFunction overwrites FiltX and FiltY
                            // here, which is why the first orbit must finish with them before this
                            // call.
                            try
                            {
                                FilterFunction(longBuffX2, longBuffY2);

                                double[] MaxValue = { Math.Abs(FiltX.Max()), Math.Abs(FiltX.Min()), Math.Abs(FiltY.Max()), Math.Abs(FiltY.Min()) };
                                double MaxValueRounded = RoundUpToNearest(MaxValue.Max(), 0.5);

                                Orbit2.BeginUpdate();

                                Orbit2.Plots[0].XAxis.Range = new Range(-MaxValueRounded, MaxValueRounded);
                                Orbit2.Plots[0].YAxis.Range = new Range(-MaxValueRounded, MaxValueRounded);

                                Orbit2.Plots[0].PlotXYAppend(FiltX, FiltY);

                                AnnCenterGap2.SetPosition(((Pk1Max_2 + Pk1Min_2) / 2.0), ((Pk2Max_2 + Pk2Min_2) / 2.0));

                                AnnCenterGap2.Caption = "[" + ((Pk1Max_2 + Pk1Min_2) / 2.0).ToString("0.##") + "] [" + ((Pk2Max_2 + Pk2Min_2) / 2.0).ToString("0.##") + "]";
                                
                                Orbit2.EndUpdate();

                                if (_UseGap)
                                {
                                    lblXGAP2.Text = ((Pk1Max_2 + Pk1Min_2) / 2.0).ToString("0.##");
                                    lblYGAP2.Text = ((Pk2Max_2 + Pk2Min_2) / 2.0).ToString("0.##");
                                }
                                else
                                {
                                    lblXGAP2.Text = "N/A";
                                    lblYGAP2.Text = "N/A";
                                }
                            }
                            catch
                            {
                            }
                        }));
                    }
                }
                else
                {
                    try
                    {
                        Spec1.Invoke(new MethodInvoker(delegate
                        {
                            Spec1.BeginUpdate();
                            // The x step is item 1 times 60, so spectrum bins are laid out in the
                            // same per-minute units as CurrentSpeed. That lets the cursor below be
                            // placed directly at the running speed.
                            Spec1.Plots[0].PlotY(SpectrumToPlot1.Item2, 0, SpectrumToPlot1.Item1 * 60);
                            // The visible range is fixed at 0 to 18000, whatever the sampling
                            // settings.
                            Spec1.Plots[0].XAxis.Range = new Range(0, 18000);
                            Curs1.XPosition = CurrentSpeed;
                            Spec1.EndUpdate();

                            Spec2.BeginUpdate();
                            Spec2.Plots[0].PlotY(SpectrumToPlot1.Item3, 0, SpectrumToPlot1.Item1 * 60);
                            Spec2.Plots[0].XAxis.Range = new Range(0, 18000);
                            Curs2.XPosition = CurrentSpeed;
                            Spec2.EndUpdate();

                            Spec3.BeginUpdate();
                            Spec3.Plots[0].PlotY(SpectrumToPlot2.Item2, 0, SpectrumToPlot2.Item1 * 60);
                            Spec3.Plots[0].XAxis.Range = new Range(0, 18000);
                            Curs3.XPosition = CurrentSpeed;
                            Spec3.EndUpdate();

                            Spec4.BeginUpdate();
                            Spec4.Plots[0].PlotY(SpectrumToPlot2.Item3, 0, SpectrumToPlot2.Item1 * 60);
                            Spec4.Plots[0].XAxis.Range = new Range(0, 18000);
                            Curs4.XPosition = CurrentSpeed;
                            Spec4.EndUpdate();
                        }));
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // Recording counts blocks in CurrentStrem until it reaches Blocks. After that,
                    // the stop-and-process branch below runs once.
                    if (recording == true)
                    {
                        if (CurrentStrem < Blocks)
                        {
                            // The progress bar moves only through Invoke, so it changes only when
                            // this code runs off the UI thread.
                            if (progressBarX1.InvokeRequired)
                            {
                                progressBarX1.Invoke(new MethodInvoker(delegate
                                {
                                    progressBarX1.Value = CurrentStrem + 1;
                                    progressBarX1.Text = "Recording ... Please Wait";
                                }));
                            }
                            CurrentStrem++;
                            
                            // Recording is checked again under the lock, so blocks are appended
                            // only while the flag is still set. The flag can also be read
                            // elsewhere under the same lock. Only the four probe channels are
                            // recorded, not the tach.
                            lock (this)
                                if (recording)
                                {
                                    dataChannel1.AppendData(data[0]);
                                    dataChannel2.AppendData(data[1]);
                                    dataChannel3.AppendData(data[2]);
                                    dataChannel4.AppendData(data[3]);
                                }
                        }
                        else
                        {
                            // The counter and flag are reset before the files are closed, so later
                            // buffers do not append to closed files.
                            recording = false;
                            CurrentStrem = 0;
                            
                            if (file1 != null) file1.Close();
                            if (file2 != null) file2.Close();
                            if (file3 != null) file3.Close();
                            if (file4 != null) file4.Close();

                            if (btnRecord.InvokeRequired)
                            {
                                btnRecord.Invoke(new MethodInvoker(delegate
                                {
                                    btnRecord.Enabled = false;
                                }));
                            }

                            if (progressBarX1.InvokeRequired)
                            {
                                progressBarX1.Invoke(new MethodInvoker(delegate
                                {
                                    progressBarX1.Value = 0;
                                }));
                            }

                            // The subsystem is stopped while processWave runs. The finally starts
                            // it again even if processing throws, and the outer finally still
                            // requeues this buffer.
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
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            catch (Exception ex)
            {
                if (!IsDisposed)
                    MessageBox.Show(ex.ToString());
            }
            finally
            {
                ainSS.BufferQueue.QueueBuffer(bufferDoneData.OlBuffer);
            }
        }
        
        /// <summary>
        /// Picks a band-pass filter around the 1x, 2x or 3x running frequency, based on the check
        /// boxes, and applies the same filter to both inputs. The checks run in order and each
        /// overwrites FiltX and FiltY, so the last checked box wins, with None overriding all. If
        /// no box is checked, the fields keep their previous contents.
        /// </summary>
        private void FilterFunction(double[] X, double[] Y)
        {
            // The band is deltaF wide and centred on the running frequency in Hz. Example: 6000
            // RPM is 100 Hz, so a deltaF of 10 gives 95 to 105.
            double fc_L = CurrentSpeed / 60 - deltaF / 2;
            double fc_H = CurrentSpeed / 60 + deltaF / 2;
            if (cBoxCh1.Checked)
            {
                // The edges are truncated to whole hertz before the filter is built, so 95.7
                // becomes 95.
                int lc1 = (int)fc_L;
                int uc1 = (int)fc_H;

                var filter = new ButterworthBandpassFilter(order, Fe, lc1, uc1);
                FiltX = filter.FilterData(X);
                FiltY = filter.FilterData(Y);
            }
            if (cBoxCh2.Checked)
            {
                // Harmonic bands keep the same width. At 100 Hz with a deltaF of 10, the 2x band
                // is 195 to 205 and the 3x band is 295 to 305.
                double fc_L2 = 2 * (CurrentSpeed / 60) - deltaF / 2;
                double fc_H2 = 2 * (CurrentSpeed / 60) + deltaF / 2;
                int lc2 = (int)fc_L2;
                int uc2 = (int)fc_H2;

                var filter = new ButterworthBandpassFilter(order, Fe, lc2, uc2);
                FiltX = filter.FilterData(X);
                FiltY = filter.FilterData(Y);
            }
            if (cBoxCh3.Checked)
            {
                double fc_L3 = 3 * (CurrentSpeed / 60) - deltaF / 2;
                double fc_H3 = 3 * (CurrentSpeed / 60) + deltaF / 2;
                int lc3 = (int)fc_L3;
                int uc3 = (int)fc_H3;

                var filter = new ButterworthBandpassFilter(order, Fe, lc3, uc3);
                FiltX = filter.FilterData(X);
                FiltY = filter.FilterData(Y);
            }
            if (cBoxNone.Checked)
            {
                FiltX = X;
                FiltY = Y;
            }
        }

        /// <summary>
        /// Rounds up to the next multiple of roundto; a roundto of zero returns the number
        /// unchanged.
        /// </summary>
        public static double RoundUpToNearest(double passednumber, double roundto)
        {
            // 23.45 -> 23.5 or 24
            if (roundto == 0)
            {
                return passednumber;
            }
            else
            {
                // Example: 23.45 with 0.5 gives Ceiling(46.9) = 47, so 23.5. Ceiling moves toward
                // positive infinity, so -1.2 with 0.5 gives -1.0.
                return Math.Ceiling(passednumber / roundto) * roundto;
            }
        }

        /// <summary>
        /// Averages nb_Averages windowed spectra, each taken from overlapping blocks of the
        /// waveform. It returns nblines magnitudes with the lowest bins set to zero. nblines must
        /// be at least 3, because the first three bins are cleared unconditionally.
        /// </summary>
        private double[] Calc_fft(double[] waveform, int nblines, int Fmax, int nb_Averages, int novlap, int Fe, int unitout, int WindType, int CutFrequency)
        {
            StringBuilder units = new StringBuilder("V", 256);
            int k, blockSize, ResampleSize, y1;
            double resolution, FmaxHz;
            double dt = 1.0 / Fe;
            // These values only set the target length for tiling: the total samples needed,
            // rounded up to whole seconds of data at Fe plus one extra second.
            double span = nblines * ((double)Fe / Fmax);
            double overlapLines = (novlap * span) / 100.0;
            double stepLines = span - overlapLines;
            double totalSampleCount = nb_Averages * stepLines + span;
            int offset;
            int i_dblocksize = Convert.ToInt32(totalSampleCount / Fe) + 1;
            int i_dblocksize_x_Fe = i_dblocksize * Fe;
            ScaledWindow windowNumber;

            double[] data = new double[waveform.Length];
            // A short waveform is repeated end to end until it covers the target. Example: 1000
            // samples with a target of 3000 gives 3000 / 1000 + 1 = 4 copies, so 4000 samples.
            if (waveform.Length < i_dblocksize_x_Fe)
            {
                data = new Double[i_dblocksize_x_Fe];
                int ii = data.Length / waveform.Length + 1;
                double[] data2 = new Double[waveform.Length * ii];
                data = new Double[waveform.Length * ii];
                for (int i = 0; i < ii; i++) waveform.CopyTo(data2, i * waveform.Length);
                data = data2;
            }
            else
                data = waveform;

            
            double[] tempFFT = new double[10];
            offset = Convert.ToInt32(2.0 * (Fe / 2.56) / Fmax * nblines * 1.28);


            int calculations = Convert.ToInt32((data.Length - offset) / (offset - (offset * (novlap / 100))));

            // Example: Fe 25600, Fmax 1000 and nblines 800 give 25600 / 2.56 / 1000 * 800 = 8000,
            // so ResampleSize is 20480 samples per block.
            blockSize = Convert.ToInt32((Fe / 2.56) / Fmax * nblines);
            ResampleSize = Convert.ToInt32(blockSize * 2.56);

            // novlap becomes a sample count here. Example: 50 percent of 20480 is 10240, so y1,
            // the step between blocks, is 10240.
            novlap = Convert.ToInt32(novlap * ResampleSize / 100);

            resolution = dt * ResampleSize;
            // This start value is replaced by the bin spacing that AutoPowerSpectrum returns,
            // whenever at least one average runs.
            FmaxHz = Convert.ToDouble(Fmax) / nblines;
            
            y1 = ResampleSize - novlap;

            // Type 0 is rectangular, and 2 to 14 select the named windows. Type 1 and any code
            // outside 0 to 14 fall to the Hanning default.
            switch (WindType)
            {
                case 0: windowNumber = ScaledWindow.CreateRectangularWindow();
                    break;

                default: windowNumber = ScaledWindow.CreateHanningWindow();
                    break;

                case 2: windowNumber = ScaledWindow.CreateHammingWindow();
                    break;

                case 3: windowNumber = ScaledWindow.CreateBlackmanHarrisWindow();
                    break;

                case 4: windowNumber = ScaledWindow.CreateExactBlackmanWindow();
                    break;

                case 5: windowNumber = ScaledWindow.CreateBlackmanWindow();
                    break;

                case 6: windowNumber = ScaledWindow.CreateFlatTopWindow();
                    break;

                case 7: windowNumber = ScaledWindow.CreateBlackmanHarris4TermWindow();
                    break;

                case 8: windowNumber = ScaledWindow.CreateBlackmanHarris7TermWindow();
                    break;

                case 9: windowNumber = ScaledWindow.CreateLowSideLobeWindow();
                    break;

                case 10: windowNumber = ScaledWindow.CreateBlackmanNuttallWindow();
                    break;

                case 11: windowNumber = ScaledWindow.CreateDolphChebyshevWindow();
                    break;

                case 12: windowNumber = ScaledWindow.CreateTriangleWindow();
                    break;

                case 13: windowNumber = ScaledWindow.CreateKaiserWindow();
                    break;

                case 14: windowNumber = ScaledWindow.CreateGaussianWindow();
                    break;
            }


            // Array.Resize keeps the ten zeros and adds more zeros, so the accumulator starts at
            // zero for all nblines bins.
            Array.Resize(ref tempFFT, nblines);
            var vp = new double[nblines];

            double enbw;
            double invcoherentGain;

            for (k = 0; k < nb_Averages; k++)
            {
                // Each block takes ResampleSize - 1 samples starting at k * y1. The data must hold
                // at least (nb_Averages - 1) * y1 + ResampleSize - 1 samples, or ConstrainedCopy
                // throws.
                double[] timeVoltageData = new double[ResampleSize - 1];
                Array.ConstrainedCopy(data, k * y1, timeVoltageData, 0, ResampleSize - 1);
                // The window is applied in place. Its equivalent noise bandwidth and inverse
                // coherent gain are passed to the unit conversion below.
                windowNumber.Apply(timeVoltageData, out enbw, out invcoherentGain);

                var amplitudeSpectrum = Measurements.AutoPowerSpectrum(timeVoltageData, dt, out FmaxHz);

                units = new StringBuilder("V", 256);
                // The power spectrum is converted to a linear RMS-volts magnitude using the
                // spacing returned just above.
                vp = Measurements.SpectrumUnitConversion(amplitudeSpectrum, SpectrumType.Magnitude, ScalingMode.Linear, DisplayUnits.VoltsRms, FmaxHz, enbw, invcoherentGain, units);
                // The converted spectrum is cut or zero-padded to exactly nblines, so the
                // accumulation loop never reads past its end.
                double[] vps = new double[nblines];
                if (vp != null)
                    Array.Copy(vp, vps, Math.Min(vp.Length, vps.Length));

                vp = vps;

                for (int i = 0; i < tempFFT.Length; i++)
                {
                    tempFFT[i] = tempFFT[i] + vp[i];
                }
            }

            // The sums are divided by the number of averages and then square-rooted.
            for (int i = 0; i < tempFFT.Length; i++)
            {
                tempFFT[i] = Math.Sqrt(tempFFT[i] / nb_Averages);
            }
            // The three lowest bins, which include DC, are always cleared.
            tempFFT[0] = 0;
            tempFFT[1] = 0;
            tempFFT[2] = 0;
            // Form.Activate brings this form to the front each time a spectrum is computed.
            Activate();



            // Bins below CutFrequency are cleared as well. Example: a cut of 10 Hz with a spacing
            // of 1.25 Hz gives a limit of 8, so bins 0 to 7 become zero.
            var limit = Convert.ToInt32(CutFrequency / FmaxHz);

            for (int i = 0; i < limit; ++i)            
                tempFFT[i] = 0;
            return tempFFT;
            }

        /// <summary>
        /// Looks up PointID and AnalysisConfig for the selected machine and point, and returns the
        /// first matching row.
        /// </summary>
        private DataRow PointTableRequete()
        {
            try
            {
                // If the connection fails to open, the error is shown, this thread's message loop
                // is ended, and null is returned.
                connection.Open();
            }
            catch (SqlException e)
            {
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                Application.ExitThread();
                return null;
            }
            
            var cmd = new SqlCommand("select PointID,AnalysisConfig from PointTable where MachineName=@btnCurrentMachine and PointNumber=@PointNumber", connection);
            cmd.Parameters.Add("@btnCurrentMachine", SqlDbType.VarChar).Value = lblMachine.Text;
            // The point number comes from column 6 of the current row in PointsTable.
            cmd.Parameters.Add("@PointNumber", SqlDbType.Int).Value = PointsTable.Rows[currentIndex][6].ToString();
            var adapter = new SqlDataAdapter(cmd);
            var retTab = new DataTable();
            DataRow row;
            try
            {
                adapter.Fill(retTab);
                // An empty result makes Rows[0] throw. The finally still closes the connection
                // before the exception leaves the method.
                row = retTab.Rows[0];
            }
            finally
            {
                connection.Close();
            }

            return row;
        }

        /// <summary>
        /// Builds one column per public property of T, reading properties through TypeDescriptor,
        /// then adds one row per item in list order.
        /// </summary>
        private DataTable ConvertToDataTable<T>(IList<T> data)
        {
            PropertyDescriptorCollection props =
            TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                // Nullable property types are unwrapped to their underlying type, because
                // DataTable columns do not take Nullable types.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Returns the AnalysisConfig text for the current machine and PointName1. It opens and
        /// closes the shared connection the same way as PointTableRequete.
        /// </summary>
        private string GetConfigFileName()
        {
            try
            {
                connection.Open();
            }
            catch (SqlException e)
            {
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                Application.ExitThread();
                return null;
            }

            var cmd = new SqlCommand("select AnalysisConfig from PointTable where MachineName=@btnCurrentMachine and PointName=@PointName", connection);
            cmd.Parameters.Add("@btnCurrentMachine", SqlDbType.VarChar).Value = lblMachine.Text;
            cmd.Parameters.Add("@PointName", SqlDbType.NVarChar).Value = PointName1;
            try
            {
                // ExecuteScalar returns the first column of the first row, or null when nothing
                // matches. A null makes ToString throw, with the finally still closing the
                // connection.
                return cmd.ExecuteScalar().ToString();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
