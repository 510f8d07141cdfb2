/*
 * Sets up the measurement form. The constructors take the database name and the chosen machine.
 * The load handler fills labels, gains and sensitivities from settings, loads the machine's points
 * into PointsTable, shows the first point and opens the first data-acquisition device. InitCard
 * wires the device's buffer, queue and error events and calls applySettings. The FFT helpers turn
 * a channel's samples into a Hamming-windowed peak-amplitude spectrum plotted against rpm, and
 * Calc_fft1 also measures each probe's phase relative to longBuffTach at the running-speed bin.
 * Most state lives in form fields shared between these handlers and the Buttons part.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using OpenLayers.Base;
using NationalInstruments.Tdms;
using NationalInstruments.Analysis.SpectralMeasurements;
using NationalInstruments.Analysis.Math;
using NationalInstruments.Analysis.Dsp.Filters;
using NationalInstruments.Analysis.Dsp;
using System.Threading.Tasks;
using System.Collections;

using System.Data.SqlClient;
using NationalInstruments;
using CaltaRix;

namespace CaltaRix
{
    public partial class frmOneProx : Form
    {
        /// <summary>
        /// Revolutions kept in the time and orbit plots. The combo selection replaces this value;
        /// Load selects index 4, which means 5 revolutions.
        /// </summary>
        int NbRevolutions = 5;

        /// <summary>
        /// Stores only the database name; connection keeps its empty default.
        /// </summary>
        public frmOneProx(string _database)
        {
            _DB = _database;
            InitializeComponent();
        }

        /// <summary>
        /// With MacSel true, Load shows MachineName instead of the first machine read from the
        /// database. The connection string targets the local SQLEXPRESS instance with Windows
        /// authentication and the given catalog; the connection is built here but not opened.
        /// </summary>
        public frmOneProx(string _database, string MachineName, bool MacSel, bool UseGap, bool Use4Channel, Guid MID)
        {
            _DB = _database;
            _Mac = MachineName;
            MachineSelected = MacSel;
            this.MID = MID;
            _UseGap = UseGap;
            _Use4Channel = Use4Channel;
            connection = new SqlConnection("Initial Catalog = " + _DB + ";Data Source = .\\SQLEXPRESS;Persist Security Info=True;Integrated Security = True;");
            InitializeComponent();
        }

        /// <summary>
        /// Designer constructor; it leaves _DB null.
        /// </summary>
        public frmOneProx()
        {
            InitializeComponent();
        }


        #region Variabels
        double[] amplitudeSpectrumTach, phaseSpectrumTach, amplitudeSpectrumAcc1, phaseSpectrumAcc1, amplitudeSpectrumAcc2, phaseSpectrumAcc2;
        bool newPoint = true;
        //globals
        public DataTable DtMac;
        private string site, departement, plant, comp,routeName;
        private string Pname;// Point Name
        private string CompName;//Measure Name
        private bool Snd = false;
        private bool isNewRoute = false;
        /// <summary>
        /// Analog input subsystem of the current device. It is null until InitCard finds a device,
        /// and it is disposed by InitCard, Dispose and btnMachine__Click.
        /// </summary>
        private OpenLayers.Base.AnalogInputSubsystem ainSS = null;

        private double displayed_timeLength = 0.2;

        /// <summary>
        /// Acquisition buffers per capture, set by btnRecord_Click and WriteWav; btnRecord_Click
        /// also uses it as the progress bar maximum.
        /// </summary>
        private double Blocks = 0;

        private double FMax = 500;
        private double numberOfBuffers = 0;
        private double max1, max2, min1, min2;
        /// <summary>
        /// Probe sensitivities; Load replaces the first two with the Xsens and Ysens settings.
        /// </summary>
        private double Sensor1Sensitivity = 1000;
        private double Sensor2Sensitivity = 1000;
        private double Sensor3Sensitivity = 200;
        private double Sensor4Sensitivity = 200;

        /// <summary>
        /// Load sets both gains from the same y1Attenuator setting.
        /// </summary>
        private double xGain;
        private double yGain;
        private int overLap = 70;

        /// <summary>
        /// btnRecord_Click creates only file1 and closes file2 only when it is non-null.
        /// </summary>
        private TdmsFile file1;
        private TdmsFile file2;
        private TdmsFile file3;
        private TdmsFile file4;
        private TdmsFile file5;

        private TdmsChannelGroup channelGroup1;
        private TdmsChannelGroup channelGroup2;
        private TdmsChannelGroup channelGroup3;
        private TdmsChannelGroup channelGroup4;
        private TdmsChannelGroup channelGroup5;


        private TdmsChannel dataChannel1;
        private TdmsChannel dataChannel2;
        private TdmsChannel dataChannel3;
        private TdmsChannel dataChannel4;
        private TdmsChannel dataChannel5;

        private OlBuffer[] daqBuffers;
        /// <summary>
        /// Reset to 0 when a recording stops.
        /// </summary>
        private int CurrentStrem = 0;
        private int compteur = 0;

        private double[] amplitudePeak;
        private double[] locationPeak;
        private double[] secondDerivativePeak;

        /// <summary>
        /// True between the start and stop clicks of btnRecord.
        /// </summary>
        private bool recording = false;
        private bool AutoScale = false;
        /// <summary>
        /// Seconds of signal that WriteWav saves; cbxTime sets it to 60–300.
        /// </summary>
        private int TimeLength = 10;
        private bool Filter = false;

        private int cursorPositionX = 0;
        private int cursorPositionY = 0;
        private bool cursorPositionChanged = false;
        private double CurrentSpeed = 0;

        /// <summary>
        /// One array per channel; Load sets both to empty arrays.
        /// </summary>
        private double[][] m_aOldData = new double[2][];
        private int bufferNumber = 0;
        private int order = 2;
        private double centralFe = 0;
        private double deltaF = 4;
        private NationalInstruments.AnalogWaveform<double> DataWav1;
        private NationalInstruments.AnalogWaveform<double> DataWav2;
        private NationalInstruments.AnalogWaveform<double> DataWav3;
        private NationalInstruments.AnalogWaveform<double> DataWav4;
        private NationalInstruments.AnalogWaveform<double> DataWav5;

        /// <summary>
        /// Each buffer holds 102400 samples, which is 2 s at Fe = 51200 Hz. The X, Y and tach
        /// buffers feed the phase spectra in Calc_fft1.
        /// </summary>
        private double[] longBuffX = new double[102400];
        private double[] longBuffY = new double[102400];
        private double[] longBuffTach = new double[102400];

        private double[] longBuffX_temp = new double[102400];
        private double[] longBuffY_temp = new double[102400];
        private double[] longBuffTach_temp = new double[102400];

        private string database = "";
        private int IndexBuf = 0;

        private DataTable dgConfigAnalysis2;

        int trim = 0;
        int currentStep = -1;
        /// <summary>
        /// Sampling rate in Hz; it matches the 51200 passed to applySettings in InitCard.
        /// </summary>
        double Fe = 51200;
        double[] SpeedProfile = new double[12800];

        private Guid MID;
        private Task task1;

        double[] _LongBuf = new double[1024 * 100];
        /// <summary>
        /// Samples per acquisition buffer per channel; 10240 is 0.2 s at 51200 Hz.
        /// </summary>
        int samplesPerChannel = 10240;
        double[] _LongBuf2 = new double[1024 * 100];

        private int _PointNumber;
        private double MaximumDetected = 0;
        private bool MachineSelected = false;// active touts les points de la machine courante
        string route;

        private Guid _PointID;
        private Guid _CompID;
        /// <summary>
        /// Route rows for the machine. The navigation helpers compare columns 0, 1 and 2 with
        /// lblMachine, lblComp and lblPoint.
        /// </summary>
        private DataTable PointsTable;
        private DataTable DT;
        private string _RouteName;

        private string InitFromRoute;
        private string[] devices;
        public System.Data.DataTable PtTable;
        public string _DB;
        public string _Mac;
        private bool _UseGap = false;
        private bool _Use4Channel = false;
        private string currentMachine;
        private Guid MACID;
        private double Angle1 = 0;
        private double Angle2 = 0;
        private double Pk1Max = 0;
        private double Pk1Min = 0;
        private double PkPk1 = 0;
        private double Pk2Max = 0;
        private double Pk2Min = 0;
        private double PkPk2 = 0;
        private double _MaxOrbitScale = 0.0;
        /// <summary>
        /// Stays 1 until the tick input changes.
        /// </summary>
        private double ticksPerRev = 1;
        private SqlConnection connection = new SqlConnection();
        private Device device=null;
        /// <summary>
        /// Device manager obtained when the form is constructed; InitCard takes the first device it
        /// reports.
        /// </summary>
        private DeviceMgr deviceMgr = DeviceMgr.Get();

        private double[] FiltX = new double[102400];
        private double[] FiltY = new double[102400];
        private double OV2 = 0;
        private double PEAK = 0;

        private Guid MeasureID;
        private string TdmsPath;
        private DataTable dtMachineOnRoute;
        /// <summary>
        /// Row of PointsTable that the labels show; it starts at 0.
        /// </summary>
        private int currentIndex;
        private string _MachineName;
        private DataTable measuredPoints;
        private int machineRouteindex = 0;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.ButtonX btnRecord;
        private NationalInstruments.UI.WindowsForms.WaveformGraph wfTACH;
        private NationalInstruments.UI.WaveformPlot waveformPlot5;
        private NationalInstruments.UI.XAxis xAxis5;
        private NationalInstruments.UI.YAxis yAxis5;
        private NationalInstruments.UI.WindowsForms.WaveformGraph Spec2;
        private NationalInstruments.UI.WaveformPlot waveformPlot4;
        private NationalInstruments.UI.XAxis xAxis4;
        private NationalInstruments.UI.YAxis yAxis4;
        private NationalInstruments.UI.WindowsForms.WaveformGraph Spec1;
        private NationalInstruments.UI.WaveformPlot waveformPlot3;
        private NationalInstruments.UI.XAxis xAxis3;
        private NationalInstruments.UI.YAxis yAxis3;
        private NationalInstruments.UI.WindowsForms.WaveformGraph wfCh1;
        private NationalInstruments.UI.WaveformPlot waveformPlot1;
        private NationalInstruments.UI.XAxis xAxis1;
        private NationalInstruments.UI.YAxis yAxis1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxTime;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem6;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private DevComponents.DotNetBar.Controls.SwitchButton btnSwitchCard;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
        private NationalInstruments.UI.XYPointAnnotation annSpeed;
        private DevComponents.DotNetBar.ButtonX btnSelectMachine;
        private DevComponents.DotNetBar.LabelX lblMsg;
        private DevComponents.DotNetBar.LabelX lblDB;
        private DevComponents.DotNetBar.LabelX lblPoint;
        private DevComponents.DotNetBar.LabelX lblMachine;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.Button btnPrevious_;
        private System.Windows.Forms.Button btnNext_;
        private System.Windows.Forms.Button btnPrevPoint_;
        private System.Windows.Forms.Button btnNextPoint_;
        private System.Windows.Forms.Button btnRoute_;
        private System.Windows.Forms.Button btnPrevMachine_;
        private System.Windows.Forms.Button btnMachine_;
        private System.Windows.Forms.Button btnNextMachine_;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel14;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.LabelX lblComp;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel18;
        private DevComponents.DotNetBar.LabelX labelX11;
        private DevComponents.DotNetBar.LabelX labelX12;
        private System.Windows.Forms.TableLayoutPanel pnlMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel17;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel19;
        private System.Windows.Forms.Panel PanelA;
        private NationalInstruments.UI.WindowsForms.ScatterGraph OrbitPlot;
        private NationalInstruments.UI.ScatterPlot scatterPlot1;
        private NationalInstruments.UI.XAxis xAxis6;
        private NationalInstruments.UI.YAxis yAxis6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel20;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel21;
        private DevComponents.DotNetBar.ButtonX cBoxCh1;
        private DevComponents.DotNetBar.ButtonX cBoxCh2;
        private DevComponents.DotNetBar.ButtonX cBoxCh3;
        private DevComponents.DotNetBar.ButtonX cBoxNone;
        private DevComponents.DotNetBar.ButtonX cBoxAll;
        private NationalInstruments.UI.XYPointAnnotation xyPointAnnotation1;
        private NationalInstruments.UI.XYPointAnnotation xyPointAnnotation2;
        private NationalInstruments.UI.WindowsForms.WaveformGraph wfCh2;
        private NationalInstruments.UI.XYPointAnnotation xyPointAnnotation3;
        private NationalInstruments.UI.XAxis xAxis2;
        private NationalInstruments.UI.YAxis yAxis2;
        private NationalInstruments.UI.XYPointAnnotation xyPointAnnotation4;
        private NationalInstruments.UI.WaveformPlot waveformPlot2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevComponents.DotNetBar.LabelX lblPkY;
        private DevComponents.DotNetBar.LabelX labelX7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevComponents.DotNetBar.LabelX lblPkX;
        private DevComponents.DotNetBar.LabelX labelX4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private DevComponents.DotNetBar.LabelX lblSpeed;
        private DevComponents.DotNetBar.LabelX labelX9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private DevComponents.DotNetBar.LabelX lblPhaseX;
        private DevComponents.DotNetBar.LabelX labelX14;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private DevComponents.DotNetBar.LabelX lblPhaseY;
        private DevComponents.DotNetBar.LabelX labelX16;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxNbRevolutions;
        private DevComponents.Editors.ComboItem comboItem7;
        private DevComponents.Editors.ComboItem comboItem8;
        private DevComponents.Editors.ComboItem comboItem9;
        private DevComponents.Editors.ComboItem comboItem10;
        private DevComponents.Editors.ComboItem comboItem11;
        private DevComponents.Editors.ComboItem comboItem12;
        private DevComponents.Editors.ComboItem comboItem13;
        private DevComponents.Editors.ComboItem comboItem14;
        private DevComponents.Editors.ComboItem comboItem15;
        private DevComponents.Editors.ComboItem comboItem16;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgConfigAnalysis;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgFFT;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private NationalInstruments.UI.XYPointAnnotation AnnCenterGap;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private DevComponents.DotNetBar.LabelX lblXGAP;
        private DevComponents.DotNetBar.LabelX labelX8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private DevComponents.DotNetBar.LabelX lblYGAP;
        private DevComponents.DotNetBar.LabelX labelX13;
        private NationalInstruments.UI.XYCursor Curs1;
        private NationalInstruments.UI.XYCursor Curs2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel22;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.Editors.IntegerInput txtTickPerRevolution;
        private DevComponents.DotNetBar.LabelX labelX10;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxTimeLength;
        private DevComponents.Editors.ComboItem comboItem17;
        private DevComponents.Editors.ComboItem comboItem18;
        private DevComponents.Editors.ComboItem comboItem19;
        private DevComponents.Editors.ComboItem comboItem20;
        private DevComponents.Editors.ComboItem comboItem21;
        private DevComponents.Editors.ComboItem comboItem22;
        private DevComponents.Editors.ComboItem comboItem23;
        private DevComponents.Editors.ComboItem comboItem24;
        private NationalInstruments.UI.XYPointAnnotation AnnAxisMajoris;
        private NationalInstruments.UI.XYPointAnnotation AnnLabelAxisMajoris;
        #endregion


        #region Events

        /// <summary>
        /// Order matters here. Gains, sensitivities and the empty history arrays are set first,
        /// then PointsTable is loaded and the first point is shown through btnNextPoint_, and only
        /// then is the device opened.
        /// </summary>
        private void frmOneProx_Load(object sender, EventArgs e)
        {
            OrbitPlot.Plots[0].XAxis.Mode = NationalInstruments.UI.AxisMode.Fixed;
            OrbitPlot.Plots[0].YAxis.Mode = NationalInstruments.UI.AxisMode.Fixed;

            database = _DB;

            lblDB.Text = _DB;

            if (MachineSelected == false)
            {
                // Without a preselected machine, the first row from GetMachines supplies the name
                // (column 0) and the Guid (column 1). An empty table leaves the label as designed.
                DtMac = GetMachines(_DB);
                if (DtMac.Rows.Count > 0)
                {
                    currentMachine = lblMachine.Text = DtMac.Rows[0].ItemArray[0].ToString();
                    // The Guid is parsed from the row's text, so a value that is not a Guid throws
                    // FormatException.
                    lblMachine.Tag = MACID = new System.Guid(DtMac.Rows[0].ItemArray[1].ToString());
                }
            }
            else
            {
                currentMachine = lblMachine.Text = _Mac;
            }

            xGain = Properties.Settings.Default.y1Attenuator;
            yGain = Properties.Settings.Default.y1Attenuator;

            Sensor1Sensitivity = Properties.Settings.Default.Xsens;
            Sensor2Sensitivity = Properties.Settings.Default.Ysens;

            m_aOldData[0] = new double[0];
            m_aOldData[1] = new double[0];

            // Points are looked up by MID, the Guid given to the full constructor.
            PointsTable = getMachinePoints(MID);
            btnNextPoint_.PerformClick();
            InitCard();      

            btnSwitchCard.Value = true;

            cbxNbRevolutions.SelectedIndex = 4;
            cbxTimeLength.SelectedIndex = 1;

        }

        /// <summary>
        /// Releases any previous subsystem and device, then opens the first device the manager
        /// reports. It takes that device's analog input subsystem 0 and subscribes the error,
        /// buffer, queue-done and queue-stopped handlers before calling applySettings, whose last
        /// argument matches Fe. With no devices nothing is opened. A failure opening the subsystem
        /// is shown and ends setup before any handler is attached.
        /// </summary>
        private void InitCard()
        {
            try
            {
                if (ainSS != null)
                {
                    if (ainSS.IsRunning)
                        ainSS.Stop();
                    ainSS.Dispose();
                    device.AnalogInputSubsystem(0).Dispose();
                    device.Dispose();
                }
                string[] deviceNames = deviceMgr.GetDeviceNames();
                if (deviceNames.Length != 0)
                {

                    device = deviceMgr.GetDevice(deviceNames[0]);
                    Console.WriteLine(deviceNames[0]);
                    try
                    {
                        ainSS = device.AnalogInputSubsystem(0);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                    Console.WriteLine("ainSS activated");
                    ainSS.DriverRunTimeErrorEvent += new DriverRunTimeErrorEventHandler(HandleDriverRunTimeErrorEvent);
                    ainSS.BufferDoneEvent += new BufferDoneHandler(HandleBufferDone);
                    Console.WriteLine("HandleBufferDone");
                    ainSS.QueueDoneEvent += new QueueDoneHandler(HandleQueueDone);
                    Console.WriteLine("HandleQueueDone");
                    ainSS.QueueStoppedEvent += new QueueStoppedHandler(HandleQueueStopped);
                    Console.WriteLine("HandleQueueStopped");

                    applySettings(5, 30720, 51200f);
                    Console.WriteLine("applySettings");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// On driver runtime error shows the error in a message box.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventData">A <see cref="DriverRunTimeErrorEventArgs"/> that contains the event data.</param>
        public void HandleDriverRunTimeErrorEvent(
            object sender, DriverRunTimeErrorEventArgs eventData)
        {
            string msg = String.Format(
            "Error: {0} Occured on subsystem {1} element {2} at time {3}",
            eventData.Message,
            eventData.Subsystem,
            eventData.Subsystem.Element,
            eventData.DateTime.ToString("T"));
            MessageBox.Show(msg, "Error"); // Event Error
        }
        public void HandleQueueStopped(object sender, GeneralEventArgs eventData)
        {
            string Event = String.Format(
            "Queue Stopped received on subsystem {0} element {1} at time {2}",
            eventData.Subsystem,
            eventData.Subsystem.Element,
            eventData.DateTime.ToString("T"));
        }
        public void HandleQueueDone(object sender, GeneralEventArgs eventData)
        {
            string Event = String.Format(
            "Queue Done received on {0} element {1} at time {2}",
            eventData.Subsystem,
            eventData.Subsystem.Element,
            eventData.DateTime.ToString("T"));
        }

        #endregion

        /// <summary>
        /// Sets lblSpeed from any thread. Off the UI thread the method re-invokes itself through
        /// Invoke with the same text, so the label is only written on the UI thread. Exceptions,
        /// such as one raised after the form is disposed, are swallowed.
        /// </summary>
        private void SetTextVO(string text)
        {
            try
            {
                if (this.lblSpeed.InvokeRequired)
                {
                    SetTextCallbackT d = new SetTextCallbackT(SetTextVO);
                    this.Invoke(d, new object[] { text });
                }
                else
                {
                    lblSpeed.Text = text;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lifts a negative angle by adding 360 until it is non-negative; for example, -370 becomes
        /// 350. Values of 360 or more are returned unchanged.
        /// </summary>
        private double MODULO(double phase)
        {
            while (phase < 0.0)
            {
                phase += 360.0;
            }
            return phase;
        }
        /// <summary>
        /// Converts radians to degrees and folds negative angles the same way; for example, -π/2
        /// gives -90, which becomes 270.
        /// </summary>
        private double ConvertAngleToDeg(double phase)
        {
            phase = 180 * phase / Math.PI;
            while (phase < 0.0)
            {
                phase += 360.0;
            }
            return phase;
        }

        /// <summary>
        /// Plots the peak-amplitude spectrum of waveform on Spec1 with the X axis in rpm. It sets
        /// lblPhaseX and lblPhaseY to the phase of longBuffX and longBuffY relative to longBuffTach
        /// at the bin of CurrentSpeed. The Fe parameter hides the field of the same name.
        /// </summary>
        public void Calc_fft1(double[] waveform, int Fe)
        {
            double[] Vm;
            StringBuilder units;

            ScalingMode scaling = ScalingMode.Linear;
            DisplayUnits display = DisplayUnits.PeakAmplitude;
            ScaledWindow window = ScaledWindow.CreateHammingWindow();

            double windowCorrectionFactor;
            double windowCorrectedPowerFactor;
            double deltaFreq;

            double[] tempArray = new double[waveform.Length];
            // Windowing works on this copy, so the caller's samples are left unchanged.
            Array.ConstrainedCopy(waveform, 0, tempArray, 0, waveform.Length);
            window.Apply(tempArray, out windowCorrectionFactor, out windowCorrectedPowerFactor);

            // deltaFreq is the bin width, Fe / N for N samples; for example, 10240 samples at
            // 51200 Hz give 5 Hz bins.
            double[] powerSpectrum = Measurements.AutoPowerSpectrum(tempArray, 1.0 / Fe, out deltaFreq);

            units = new StringBuilder("V", 256);


            // Converts the power spectrum to linear peak amplitude using the window's correction
            // factors; units is the unit-label buffer, starting as V.
            Vm = Measurements.SpectrumUnitConversion(powerSpectrum, SpectrumType.Power, scaling, display, deltaFreq, windowCorrectionFactor, windowCorrectedPowerFactor, units);

            // Bin of the running speed: rpm / 60 gives Hz, which is divided by the bin width. For
            // example, 3000 rpm is 50 Hz, which is bin 10 with 5 Hz bins.
            MaximumDetected = CurrentSpeed / 60.0 / deltaFreq;

            double newDf;
            // The three long buffers are analysed at the same rate and length, so their bins line
            // up and their phases can be subtracted bin by bin.
            Measurements.AmplitudePhaseSpectrum(longBuffTach, false, 1.0 / Fe, out amplitudeSpectrumTach, out phaseSpectrumTach, out newDf);
            Measurements.AmplitudePhaseSpectrum(longBuffY, false, 1.0 / Fe, out amplitudeSpectrumAcc2, out phaseSpectrumAcc2, out newDf);
            Measurements.AmplitudePhaseSpectrum(longBuffX, false, 1.0 / Fe, out amplitudeSpectrumAcc1, out phaseSpectrumAcc1, out newDf);

            // Phase of each probe relative to the tach at the speed bin, in degrees. For example,
            // tach 30° and X 100° give -70, which MODULO turns into 290.
            Angle1 = MODULO(ConvertAngleToDeg(phaseSpectrumTach[Convert.ToInt32(MaximumDetected)]) - ConvertAngleToDeg(phaseSpectrumAcc1[Convert.ToInt32(MaximumDetected)]));
            Angle2 = MODULO(ConvertAngleToDeg(phaseSpectrumTach[Convert.ToInt32(MaximumDetected)]) - ConvertAngleToDeg(phaseSpectrumAcc2[Convert.ToInt32(MaximumDetected)]));

            lblPhaseX.Text = Angle1.ToString("0.#");
            lblPhaseY.Text = Angle2.ToString("0.#");

            // Zeroes the bins below 4 Hz. With 5 Hz bins, Convert.ToInt32(0.8) = 1, so only the DC
            // bin is cleared.
            for (int i = 0; i < Convert.ToInt32(4 / deltaFreq); i++)
                Vm[i] = 0;

            //Calcul Courbe Gap X -----------------------
            this.Spec1.BeginUpdate();
            // PlotY starts at 0 with a step of deltaFreq × 60, so the X axis reads in rpm. The
            // range is fixed at 0–18000 rpm, which is 300 Hz, and Curs1 marks CurrentSpeed.
            Spec1.Plots[0].PlotY(Vm, 0.0, deltaFreq * 60);
            Spec1.Plots[0].XAxis.Range = new NationalInstruments.UI.Range(0, 18000);
            this.Curs1.XPosition = CurrentSpeed;

            this.Spec1.EndUpdate();
            return;
        }

        /// <summary>
        /// Computes the same spectrum as Calc_fft1 without the phase part and draws it on Spec2,
        /// with Curs2 at CurrentSpeed.
        /// </summary>
        public void Calc_fft2(double[] waveform, int Fe)
        {
            double[] Vm;
            StringBuilder units;

            ScalingMode scaling = ScalingMode.Linear;
            DisplayUnits display = DisplayUnits.PeakAmplitude;
            ScaledWindow window = ScaledWindow.CreateHammingWindow();

            double windowCorrectionFactor;
            double windowCorrectedPowerFactor;
            double deltaFreq;

            double[] tempArray = new double[waveform.Length];
            Array.ConstrainedCopy(waveform, 0, tempArray, 0, waveform.Length);
            window.Apply(tempArray, out windowCorrectionFactor, out windowCorrectedPowerFactor);

            double[] powerSpectrum = Measurements.AutoPowerSpectrum(tempArray, 1.0 / Fe, out deltaFreq);

            units = new StringBuilder("V", 256);


            Vm = Measurements.SpectrumUnitConversion(powerSpectrum, SpectrumType.Power, scaling, display, deltaFreq, windowCorrectionFactor, windowCorrectedPowerFactor, units);

            for (int i = 0; i < Convert.ToInt32(4 / deltaFreq); i++)
                Vm[i] = 0;

            //Calcul Courbe Gap X -----------------------
            this.Spec2.BeginUpdate();
            Spec2.Plots[0].PlotY(Vm, 0.0, deltaFreq * 60);
            Spec2.Plots[0].XAxis.Range = new NationalInstruments.UI.Range(0, 18000);
            this.Curs2.XPosition = CurrentSpeed;

            this.Spec2.EndUpdate();

            return;
        }
    
        /// <summary>
        /// Rounds up to the next multiple of roundto; for example, 7.2 with 2.5 gives ceiling(2.88)
        /// × 2.5 = 7.5. A zero roundto returns the input, avoiding a division by zero. A negative
        /// roundto moves toward zero instead; for example, 7.2 with -2.5 gives 5.
        /// </summary>
        public static double RoundUpToNearest(double passednumber, double roundto)
        {
            if (roundto == 0.0)
            {
                return passednumber;
            }
            else
            {
                return Math.Ceiling(passednumber / roundto) * roundto;
            }
        }


    }
}
