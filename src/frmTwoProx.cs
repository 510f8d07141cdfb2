/*
 * Runs a Windows Forms screen that works on two measurement points at a time. The constructors
 * store the database name, the machine name and option flags. The Load handler turns those into a
 * local SQL Express connection, the machine and database labels, and two point selectors filled
 * from one points table. Load then calls InitCard, which opens the first data acquisition device
 * listed by the device manager, takes its first analog input subsystem, attaches the error, buffer
 * and queue event handlers and applies acquisition settings. The chosen pair lives in the shared
 * fields PointName1/2 and IndexPoint1/2, and both drop-down handlers rewrite all four together.
 * SetTextVO writes the speed label from any thread by moving the call onto the thread that owns
 * the label.
 */
using System;
using System.Threading.Tasks;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using OpenLayers.Base;
using NationalInstruments;
using NationalInstruments.UI;
using System.Runtime.InteropServices;
using NationalInstruments.Tdms;
using DevComponents.DotNetBar;
using NationalInstruments.Analysis.Dsp.Filters;
using DevComponents.DotNetBar.Controls;

namespace CaltaRix
{
    public partial class frmTwoProx : Form
    {
        private bool newPoint = true;
        /// <summary>
        /// Machine identifier passed to getMachinePoints in Load; it stays Guid.Empty unless the
        /// six-argument constructor sets it.
        /// </summary>
        private Guid MID = Guid.Empty;
        Device device = null;
        /// <summary>
        /// Device manager obtained when the form is created; InitCard asks it for device names and
        /// opens the first one.
        /// </summary>
        DeviceMgr deviceMgr = DeviceMgr.Get();
        double FMax = 500;
        private double displayed_timeLength = 0.2;
        /// <summary>
        /// Zero-based positions of the points chosen in cbxP1 and cbxP2, kept in step with
        /// PointName1 and PointName2 by Load and by both drop-down handlers.
        /// </summary>
        int IndexPoint1 = 0;
        int IndexPoint2 = 0;
        double Blocks = 0;
        string PointName1 = "";
        string PointName2 = "";
        double Accelero1 = 100; double Accelero2 = 100; double Accelero3 = 100;
        double Accelero4 = 100;
        /// <summary>
        /// Starting values only: Load overwrites the first two sensitivities with the Xsens and
        /// Ysens settings, while the third and fourth keep these values in the code shown.
        /// </summary>
        double Sensor1Sensitivity = 1000;
        double Sensor2Sensitivity = 1000;
        double Sensor3Sensitivity = 200;
        double Sensor4Sensitivity = 200;
        double[] amplitudeSpectrumTach;
        double[] phaseSpectrumTach;
        double[] amplitudeSpectrumAcc1;
        double[] phaseSpectrumAcc1;
        double[] amplitudeSpectrumAcc2;
        double[] phaseSpectrumAcc2;
        double Angle1;
        double Angle2;
        /// <summary>
        /// Machine table loaded by GetMachines when no machine was preselected; the first column of
        /// its first row is the machine name shown in lblMachine.
        /// </summary>
        public DataTable DtMac = null;
        int overLap = 70;
        int CurrentStrem = 0;
        int compteur = 0;
        string site = "Default"; string departement = "Default"; string plant = "Default";
        string comp = "Default";
        String routeName = "Default";
        String Pname = "Default";
        String CompName = "Default";
        bool Snd = true;
        bool isNewRoute = false;
        private bool recording = false;
        /// <summary>
        /// Starts null; InitCard takes a non-null value as the sign that an earlier subsystem must
        /// be stopped and disposed before a new one is opened.
        /// </summary>
        AnalogInputSubsystem ainSS;
        Double numberOfBuffers = 0;
        bool AutoScale = false;
        int TimeLength = 10;
        int cursorPositionX = 0;
        int cursorPositionY = 0;
        bool cursorPositionChanged = false;
        /// <summary>
        /// One slot per channel; Load puts an empty array in each, so neither slot is null after
        /// the form has loaded.
        /// </summary>
        double[][] m_aOldData = new double[2][];


        double max1;
        double max2;
        double min1;
        double min2;
        double xGain;
        double yGain;
        int bufferNumber = 0;

        int order = 2;
        double centralFe = 0;
        double deltaF = 2;
        NationalInstruments.Tdms.TdmsFile file1;
        NationalInstruments.Tdms.TdmsFile file2;
        NationalInstruments.Tdms.TdmsFile file3;
        NationalInstruments.Tdms.TdmsFile file4;
        NationalInstruments.Tdms.TdmsFile file5;

        NationalInstruments.Tdms.TdmsChannelGroup channelGroup1;
        NationalInstruments.Tdms.TdmsChannelGroup channelGroup2;
        NationalInstruments.Tdms.TdmsChannelGroup channelGroup3;
        NationalInstruments.Tdms.TdmsChannelGroup channelGroup4;
        NationalInstruments.Tdms.TdmsChannelGroup channelGroup5;

        NationalInstruments.Tdms.TdmsChannel dataChannel1;
        NationalInstruments.Tdms.TdmsChannel dataChannel2;
        NationalInstruments.Tdms.TdmsChannel dataChannel3;
        NationalInstruments.Tdms.TdmsChannel dataChannel4;
        NationalInstruments.Tdms.TdmsChannel dataChannel5;

        /// <summary>
        /// Each long buffer holds 102400 values, ten times samplesPerChannel (10240); at Fe = 51200
        /// values per second, 102400 values would span two seconds.
        /// </summary>
        double[] longBuffX1 = new double[102400];
        double[] longBuffY1 = new double[102400];
        double[] longBuffTach1 = new double[102400];

        double[] longBuffX_temp1 = new double[102400];
        double[] longBuffY_temp1 = new double[102400];
        double[] longBuffTach_temp1 = new double[102400];

        double[] longBuffX2 = new double[102400];
        double[] longBuffY2 = new double[102400];
        double[] longBuffTach2 = new double[102400];

        double[] longBuffX_temp2 = new double[102400];
        double[] longBuffY_temp2 = new double[102400];
        double[] longBuffTach_temp = new double[102400];

        private string database = "";
        AnalogWaveform<double> DataWav1;
        AnalogWaveform<double> DataWav2;
        AnalogWaveform<double> DataWav3;
        AnalogWaveform<double> DataWav4;
        AnalogWaveform<double> DataWav5;

        int IndexBuf = 0;

        int trim = 0;


        int currentStep = -1;

        OlBuffer[] daqBuffers;
        double Fe = 51200;
        double[] SpeedProfile = new double[12800];
        int samplesPerChannel = 10240;
        double[] FiltX;
        double[] FiltY;

        double[] _LongBuf = new double[102400];
        double[] _LongBuf2 = new double[102400];
        double MaximumDetected = 0;
        double[] amplitudePeak;
        double[] locationPeak;
        double[] secondDerivativePeak;
        bool Filter = false;
        Task task1;
        double CurrentSpeed;
        bool MachineSelected = false;

        /// <summary>
        /// Field-initializer connection with a fixed catalog; frmTwoProx_Load replaces it with one
        /// built from _DB, so any code that runs after Load uses the caller's database.
        /// </summary>
        System.Data.SqlClient.SqlConnection connection =
       new System.Data.SqlClient.SqlConnection(
  "Initial Catalog = GALVIVAN;" +
  "Data Source = .\\SQLEXPRESS;" +
  "Persist Security Info=True;" +
    "Integrated Security = True;");

        int _PointNumber;
        public DataTable PtTable;
        string route;
        Guid _PointID;
        Guid _CompID;
        DataTable PointsTable;
        DataTable DT;
        string _RouteName;
        string InitFromRoute;
        string[] devices;
        public string _DB;
        public string _Mac;
        Tuple<double, double[], double[], double, double> SpectrumToPlot1;
        Tuple<double, double[], double[], double, double> SpectrumToPlot2;
        double Pk1Max_1;
        double Pk1Min_1;
        double PkPk1_1;
        double Pk2Max_1;
        double Pk2Min_1;
        double PkPk2_1;
        double _MaxOrbitScale;
        double Pk1Max_2;
        double Pk1Min_2;
        double PkPk1_2;
        double Pk2Max_2;
        double Pk2Min_2;
        double PkPk2_2;
        double Angle1_2ndPointGlobal;
        double Angle2_2ndPointGlobal;
        double Angle1_1stPointGlobal;
        double Angle2_1stPointGlobal;
        string TdmsPath;
        DataTable dtMachineOnRoute;
        int currentIndex;
        string _MachineName;
        DataTable measuredPoints;
        DataTable dgConfigAnalysis2;
        Guid MeasureID;
        Guid MeasureID2;
        Guid MeasureID3;
        Guid MeasureID4;
        /// <summary>
        /// Options set only by the six-argument constructor; the other constructors leave both
        /// false.
        /// </summary>
        bool _UseGap = false;
        bool _Use4Channel = false;
        double OV2 = 0;
        int machineRouteindex = 0;
        bool OrbitVisible = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.ButtonX btnRecord;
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
        private DevComponents.DotNetBar.ButtonX btnSelectMachine;
        private DevComponents.DotNetBar.LabelX lblMsg;
        private DevComponents.DotNetBar.LabelX lblDB;
        private DevComponents.DotNetBar.LabelX lblMachine;
        private DevComponents.DotNetBar.LabelX labelX10;
        private System.Windows.Forms.TableLayoutPanel pnlMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel17;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel19;
        private System.Windows.Forms.Panel PanelA;
        private NationalInstruments.UI.WindowsForms.ScatterGraph Orbit1;
        private NationalInstruments.UI.ScatterPlot OrbitPlot1;
        private NationalInstruments.UI.XAxis xAxis6;
        private NationalInstruments.UI.YAxis yAxis6;
        private System.Windows.Forms.TableLayoutPanel tblOrbits;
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
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevComponents.DotNetBar.LabelX lblPkY1;
        private DevComponents.DotNetBar.LabelX labelX7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private DevComponents.DotNetBar.LabelX lblPkX1;
        private DevComponents.DotNetBar.LabelX labelX4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private DevComponents.DotNetBar.LabelX lblSpeed;
        private DevComponents.DotNetBar.LabelX labelX9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private DevComponents.DotNetBar.LabelX lblPhaseX1;
        private DevComponents.DotNetBar.LabelX labelX14;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private DevComponents.DotNetBar.LabelX lblPhaseY1;
        private DevComponents.DotNetBar.LabelX labelX16;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgFFT;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgConfigAnalysis;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private DevComponents.DotNetBar.LabelX lblXGAP1;
        private DevComponents.DotNetBar.LabelX labelX8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private DevComponents.DotNetBar.LabelX lblYGAP1;
        private DevComponents.DotNetBar.LabelX labelX13;
        private DevComponents.DotNetBar.Controls.SwitchButton swOrbitSpec;
        private System.Windows.Forms.Panel pnlActiv;
        private NationalInstruments.UI.WindowsForms.ScatterGraph Orbit2;
        private NationalInstruments.UI.ScatterPlot OrbitPlot2;
        private NationalInstruments.UI.XAxis xAxis7;
        private NationalInstruments.UI.YAxis yAxis7;
        private NationalInstruments.UI.WindowsForms.WaveformGraph wfCh4;
        private NationalInstruments.UI.XYPointAnnotation xyPointAnnotation7;
        private NationalInstruments.UI.XAxis xAxis11;
        private NationalInstruments.UI.YAxis yAxis11;
        private NationalInstruments.UI.XYPointAnnotation xyPointAnnotation8;
        private NationalInstruments.UI.WaveformPlot waveformPlot9;
        private NationalInstruments.UI.WindowsForms.WaveformGraph wfCh3;
        private NationalInstruments.UI.XYPointAnnotation xyPointAnnotation5;
        private NationalInstruments.UI.XAxis xAxis10;
        private NationalInstruments.UI.YAxis yAxis10;
        private NationalInstruments.UI.XYPointAnnotation xyPointAnnotation6;
        private NationalInstruments.UI.WaveformPlot waveformPlot8;
        private System.Windows.Forms.TableLayoutPanel tblSpec;
        private NationalInstruments.UI.WindowsForms.WaveformGraph Spec4;
        private NationalInstruments.UI.WaveformPlot waveformPlot6;
        private NationalInstruments.UI.XAxis xAxis8;
        private NationalInstruments.UI.YAxis yAxis8;
        private NationalInstruments.UI.WindowsForms.WaveformGraph Spec3;
        private NationalInstruments.UI.WaveformPlot waveformPlot7;
        private NationalInstruments.UI.XAxis xAxis9;
        private NationalInstruments.UI.YAxis yAxis9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.Button btnPrevious_;
        private System.Windows.Forms.Button btnNext_;
        private System.Windows.Forms.Button btnPrevPoint_;
        private System.Windows.Forms.Button btnNextPoint_;
        private System.Windows.Forms.Button btnRoute_;
        private System.Windows.Forms.Button btnPrevMachine_;
        private System.Windows.Forms.Button btnMachine_;
        private System.Windows.Forms.Button btnNextMachine_;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private DevComponents.DotNetBar.Controls.SwitchButton btnSwitchCard;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel20;
        private DevComponents.DotNetBar.LabelX labelX3;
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
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel18;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel22;
        private DevComponents.DotNetBar.LabelX lblPkY2;
        private DevComponents.DotNetBar.LabelX labelX11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel23;
        private DevComponents.DotNetBar.LabelX lblPkX2;
        private DevComponents.DotNetBar.LabelX labelX15;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel24;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel25;
        private DevComponents.DotNetBar.LabelX lblPhaseX2;
        private DevComponents.DotNetBar.LabelX labelX20;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel26;
        private DevComponents.DotNetBar.LabelX lblPhaseY2;
        private DevComponents.DotNetBar.LabelX labelX22;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewX1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewX2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel27;
        private DevComponents.DotNetBar.LabelX lblXGAP2;
        private DevComponents.DotNetBar.LabelX labelX24;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel28;
        private DevComponents.DotNetBar.LabelX lblYGAP2;
        private DevComponents.DotNetBar.LabelX labelX26;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel29;
        private NationalInstruments.UI.XYPointAnnotation AnnCenterGap2;
        private NationalInstruments.UI.XYPointAnnotation AnnCenterGap1;
        private NationalInstruments.UI.XYCursor Curs2;
        private NationalInstruments.UI.XYCursor Curs1;
        private NationalInstruments.UI.XYCursor Curs4;
        private NationalInstruments.UI.XYCursor Curs3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxP2;
        private DevComponents.Editors.ComboItem comboItem27;
        private DevComponents.Editors.ComboItem comboItem28;
        private DevComponents.Editors.ComboItem comboItem29;
        private DevComponents.Editors.ComboItem comboItem30;
        private DevComponents.Editors.ComboItem comboItem31;
        private DevComponents.Editors.ComboItem comboItem32;
        private DevComponents.Editors.ComboItem comboItem33;
        private DevComponents.Editors.ComboItem comboItem34;
        private DevComponents.Editors.ComboItem comboItem35;
        private DevComponents.Editors.ComboItem comboItem36;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbxP1;
        private DevComponents.Editors.ComboItem comboItem17;
        private DevComponents.Editors.ComboItem comboItem18;
        private DevComponents.Editors.ComboItem comboItem19;
        private DevComponents.Editors.ComboItem comboItem20;
        private DevComponents.Editors.ComboItem comboItem21;
        private DevComponents.Editors.ComboItem comboItem22;
        private DevComponents.Editors.ComboItem comboItem23;
        private DevComponents.Editors.ComboItem comboItem24;
        private DevComponents.Editors.ComboItem comboItem25;
        private DevComponents.Editors.ComboItem comboItem26;


        /// <summary>
        /// Has the same signature as SetTextVO, so that method can wrap itself in this delegate and
        /// pass it to Invoke.
        /// </summary>
        public delegate void SetTextCallbackT(string text);

        /// <summary>
        /// Stores the database name before InitializeComponent. Load later reads _DB for the
        /// connection and the database label, and because MachineSelected stays false, Load looks
        /// up the machines itself.
        /// </summary>
        public frmTwoProx(string _database)
        {
            _DB = _database;
            InitializeComponent();
        }

        /// <summary>
        /// Passing MacSel as true makes Load show MachineName directly instead of reading the
        /// machine table.
        /// </summary>
        public frmTwoProx(string _database, string MachineName, bool MacSel)
        {
            _DB = _database;
            _Mac = MachineName;
            MachineSelected = MacSel;
            InitializeComponent();
        }

        /// <summary>
        /// Leaves _DB and _Mac null and MID at Guid.Empty. Load uses these defaults as they are.
        /// </summary>
        public frmTwoProx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Also sets the gap and four-channel options and the machine identifier that Load uses to
        /// fetch the points.
        /// </summary>
        public frmTwoProx(string _database, string MachineName, bool MacSel, bool UseGap, bool Use4Channel, Guid MID)
        {
            _DB = _database;
            _Mac = MachineName;
            MachineSelected = MacSel;
            _UseGap = UseGap;
            _Use4Channel = Use4Channel;
            this.MID = MID;
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form loads, and the order of steps matters. The connection and labels
        /// need the fields set by the constructor. The points must be loaded before the selectors
        /// can be filled. InitCard is called only after the initial point pair has been recorded.
        /// </summary>
        private void frmTwoProx_Load(object sender, EventArgs e)
        {
            // Selects the fifth entry of the revolutions list as the starting choice.
            cbxNbRevolutions.SelectedIndex = 4;
            // Fixed axis mode stops both orbit graphs from rescaling themselves when their plotted
            // data changes.
            Orbit1.Plots[0].XAxis.Mode = AxisMode.Fixed;
            Orbit1.Plots[0].YAxis.Mode = AxisMode.Fixed;
            Orbit2.Plots[0].XAxis.Mode = AxisMode.Fixed;
            Orbit2.Plots[0].YAxis.Mode = AxisMode.Fixed;
            // Rebuilt from _DB in place of the field initializer's fixed catalog. Integrated
            // Security logs in with the current Windows account, and .\SQLEXPRESS names the
            // SQLEXPRESS instance on the local machine.
            connection = new System.Data.SqlClient.SqlConnection(
 "Initial Catalog = " + _DB + ";" +
 "Data Source = .\\SQLEXPRESS;" +
   "Persist Security Info=True;" +
   "Integrated Security = True;");

            lblDB.Text = _DB;
            database = _DB;


            // Without a preselected machine, the first machine returned by GetMachines is shown;
            // an empty table leaves lblMachine with its designer text.
            if (!MachineSelected)
            {
                DtMac = GetMachines(_DB);
                if (DtMac.Rows.Count > 0)
                    lblMachine.Text = DtMac.Rows[0].ItemArray[0].ToString();
            }
            else
                lblMachine.Text = _Mac;

            xGain = Properties.Settings.Default.y1Attenuator;
            yGain = Properties.Settings.Default.y1Attenuator;


            // Settings replace the field defaults of 1000 for the first two sensor sensitivities.
            Sensor1Sensitivity = Properties.Settings.Default.Xsens;
            Sensor2Sensitivity = Properties.Settings.Default.Ysens;





            m_aOldData[0] = new double[0];
            m_aOldData[1] = new double[0];

            // Column 2 of each point row is the name listed in both selectors. The rows are read
            // through the counter i, which moves in step with the foreach, so both boxes list the
            // same names in table order.
            PointsTable=getMachinePoints(MID);

            cbxP1.Items.Clear();
            cbxP2.Items.Clear();
            int i = 0;
            foreach (DataRow Rows in PointsTable.Rows)
            {
                cbxP1.Items.Add(PointsTable.Rows[i][2].ToString());
                cbxP2.Items.Add(PointsTable.Rows[i][2].ToString());
                i++;
            }
            // The first box starts on the first point. The second starts on index 1, or on 0 when
            // only one point exists: for one item, Math.Min(1, 1 - 1) = 0, and for three items,
            // Math.Min(1, 2) = 1.
            cbxP1.SelectedIndex = 0;
            cbxP2.SelectedIndex = Math.Min(1, cbxP2.Items.Count - 1);
            // Names and indexes copy the starting selections, so later code sees the same pair
            // that the selectors show.
            PointName1 = cbxP1.Items[0].ToString();
            PointName2 = cbxP2.Items[cbxP2.SelectedIndex].ToString();

            IndexPoint1 = 0;
            IndexPoint2 = cbxP2.SelectedIndex;



            // InitCard shows its own errors in a message box and does not throw, so Load goes on
            // to the panel setup even when no card is opened.
            InitCard();



            // Clearing first leaves tblSpec as the only child, so Controls[0] below refers to it
            // and it is docked to fill the panel.
            pnlActiv.Controls.Clear();
            pnlActiv.Controls.Add(tblSpec);
            pnlActiv.Controls[0].Dock = DockStyle.Fill;
            pnlActiv.Controls[0].Visible = true;
            pnlActiv.Visible = true;


        }

        /// <summary>
        /// Both handlers refresh both names and both indexes, so the pair stays consistent
        /// whichever box was changed.
        /// </summary>
        private void cbxP1_DropDownClosed(object sender, EventArgs e)
        {
            PointName1 = cbxP1.Items[cbxP1.SelectedIndex].ToString();
            PointName2 = cbxP2.Items[cbxP2.SelectedIndex].ToString();
            IndexPoint1 = cbxP1.SelectedIndex;
            IndexPoint2 = cbxP2.SelectedIndex;
        }

        /// <summary>
        /// Same update as cbxP1_DropDownClosed, so closing either list gives the same result.
        /// </summary>
        private void cbxP2_DropDownClosed(object sender, EventArgs e)
        {
            PointName1 = cbxP1.Items[cbxP1.SelectedIndex].ToString();
            PointName2 = cbxP2.Items[cbxP2.SelectedIndex].ToString();
            IndexPoint1 = cbxP1.SelectedIndex;
            IndexPoint2 = cbxP2.SelectedIndex;
        }


        /// <summary>
        /// Opens the first device named by the device manager and prepares its first analog input
        /// subsystem. When no device is listed it does nothing. Any exception is shown in a message
        /// box and not passed to the caller.
        /// </summary>
        private void InitCard()
        {
            try
            {

                // The running subsystem is stopped before it is disposed, and the device is
                // released, so a repeated call starts again from a newly obtained device.
                if (ainSS != null)
                {
                    // Reset and release resources.
                    if (ainSS.IsRunning)
                        ainSS.Stop();
                    ainSS.Dispose();
                    device.AnalogInputSubsystem(0).Dispose();
                    device.Dispose();
                }
                // This local array hides the devices field; only the first name in it is used.
                string[] devices = deviceMgr.GetDeviceNames();
                if (devices.Length > 0)
                {
                    device = deviceMgr.GetDevice(devices[0]);
                    Console.WriteLine(devices[0]);
                    // A failure to open the subsystem is shown to the user and ends InitCard
                    // before any handler is attached or any settings are applied.
                    try
                    {
                        ainSS = device.AnalogInputSubsystem(0);

                    }
                    catch (Exception e)
                    {

                        MessageBox.Show(e.Message);
                        return;
                    }
                    Console.WriteLine("ainSS activated");

                    // Handlers are attached to the newly opened subsystem object before
                    // applySettings, so they are in place once acquisition is configured.
                    ainSS.DriverRunTimeErrorEvent += new DriverRunTimeErrorEventHandler(HandleDriverRunTimeErrorEvent);
                    ainSS.BufferDoneEvent += new BufferDoneHandler(HandleBufferDone);
                    Console.WriteLine("HandleBufferDone");

                    ainSS.QueueDoneEvent += new QueueDoneHandler(HandleQueueDone);
                    Console.WriteLine("HandleQueueDone");

                    ainSS.QueueStoppedEvent += new QueueStoppedHandler(HandleQueueStopped);
                    Console.WriteLine("HandleQueueStopped");

                    applySettings(20, 51200, 51200f);
                    Console.WriteLine("applySettings");

                }

            }
            catch (Exception e)
            {
                // Catches failures from the device lookup, the disposal of the earlier subsystem,
                // handler attachment and applySettings.
                MessageBox.Show(e.Message);
            }


        }

        /// <summary>
        /// Occurs when an error occurs during I/O operation.
        /// </summary>
        /// <param name="sender">The object from which the event originated.</param>
        /// <param name="eventData">The class that captures the events done on the buffer.</param>
        public void HandleDriverRunTimeErrorEvent(Object sender, DriverRunTimeErrorEventArgs eventData)
        {
            // The "T" format gives the current culture's long time pattern, so the message shows
            // the time of day without a date; MessageBox.Show then blocks the calling thread until
            // the box is closed.
            string message = String.Format("Error: {0} Occured on subsystem {1} element {2} at time {3}",
                eventData.Message, eventData.Subsystem, eventData.Subsystem.Element,
                eventData.DateTime.ToString("T"));
            MessageBox.Show(message, "Error");
        }

        /// <summary>
        /// Occurs when a queue has been stopped.
        /// </summary>
        /// <param name="sender">The object from which the event originated.</param>
        /// <param name="eventData">The class that captures the events done on the buffer.</param>
        public void HandleQueueStopped(Object sender, GeneralEventArgs eventData)
        {
            string message = String.Format(
                "Queue Stopped received on subsystem {0} element {1} at time {2}",
               eventData.Subsystem, eventData.Subsystem.Element, eventData.DateTime.ToString("T"));

        }

        /// <summary>
        /// Occurs when all the the buffers in the queue have completed I/O.
        /// </summary>
        /// <param name="sender">The object from which the event originated.</param>
        /// <param name="eventData">The class that captures the events done on the buffer.</param>
        public void HandleQueueDone(Object sender, GeneralEventArgs eventData)
        {
            string message = String.Format(
                "Queue Done received on {0} element {1} at time {2}",
               eventData.Subsystem, eventData.Subsystem.Element, eventData.DateTime.ToString("T"));
        }

        /// <summary>
        /// Sets lblSpeed from any thread. Off the owning thread it calls itself through Invoke,
        /// which waits until the UI thread has run the call. On that second pass InvokeRequired is
        /// false, so the text is assigned.
        /// </summary>
        private void SetTextVO(string text)
        {
           
            if (this.lblSpeed.InvokeRequired)
            {
                // The delegate wraps this same method, so the call made through Invoke takes the
                // else branch.
                SetTextCallbackT d = new SetTextCallbackT(SetTextVO);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.lblSpeed.Text = text;
            }




        }
    }
}
