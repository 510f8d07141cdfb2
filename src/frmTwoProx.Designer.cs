using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace CaltaRix
{
    partial class frmTwoProx
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel13 = new TableLayoutPanel();
            this.btnMachine_ = new Button();
            this.lblMachine = new LabelX();
            this.lblDB = new LabelX();
            this.btnRecord = new ButtonX();
            this.progressBarX1 = new ProgressBarX();
            this.lblMsg = new LabelX();
            this.buttonX1 = new ButtonX();
            this.labelX9 = new LabelX();
            this.lblSpeed = new LabelX();
            this.labelX1 = new LabelX();
            this.btnSwitchCard = new SwitchButton();
            this.labelX2 = new LabelX();
            this.swOrbitSpec = new SwitchButton();
            this.labelX3 = new LabelX();
            this.cbxNbRevolutions = new ComboBoxEx();
            this.comboItem7 = new ComboItem();
            this.comboItem8 = new ComboItem();
            this.comboItem9 = new ComboItem();
            this.comboItem10 = new ComboItem();
            this.comboItem11 = new ComboItem();
            this.comboItem12 = new ComboItem();
            this.comboItem13 = new ComboItem();
            this.comboItem14 = new ComboItem();
            this.comboItem15 = new ComboItem();
            this.comboItem16 = new ComboItem();
            this.labelX10 = new LabelX();
            this.cbxTime = new ComboBoxEx();
            this.comboItem1 = new ComboItem();
            this.comboItem2 = new ComboItem();
            this.comboItem3 = new ComboItem();
            this.comboItem4 = new ComboItem();
            this.comboItem5 = new ComboItem();
            this.cBoxCh1 = new ButtonX();
            this.cBoxCh2 = new ButtonX();
            this.cBoxCh3 = new ButtonX();
            this.cBoxNone = new ButtonX();
            this.cBoxAll = new ButtonX();
            this.tableLayoutPanel11 = new TableLayoutPanel();
            this.cbxP1 = new ComboBoxEx();
            this.wfCh1 = new WaveformGraph();
            this.xyPointAnnotation1 = new XYPointAnnotation();
            this.xyPointAnnotation2 = new XYPointAnnotation();
            this.waveformPlot1 = new WaveformPlot();
            this.xAxis1 = new XAxis();
            this.yAxis1 = new YAxis();
            this.wfCh2 = new WaveformGraph();
            this.xyPointAnnotation3 = new XYPointAnnotation();
            this.xyPointAnnotation4 = new XYPointAnnotation();
            this.waveformPlot2 = new WaveformPlot();
            this.xAxis2 = new XAxis();
            this.yAxis2 = new YAxis();
            this.labelX4 = new LabelX();
            this.lblPkX1 = new LabelX();
            this.labelX7 = new LabelX();
            this.lblPkY1 = new LabelX();
            this.labelX14 = new LabelX();
            this.lblPhaseX1 = new LabelX();
            this.labelX16 = new LabelX();
            this.lblPhaseY1 = new LabelX();
            this.labelX8 = new LabelX();
            this.lblXGAP1 = new LabelX();
            this.labelX13 = new LabelX();
            this.lblYGAP1 = new LabelX();
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.cbxP2 = new ComboBoxEx();
            this.wfCh3 = new WaveformGraph();
            this.xyPointAnnotation5 = new XYPointAnnotation();
            this.xyPointAnnotation6 = new XYPointAnnotation();
            this.waveformPlot8 = new WaveformPlot();
            this.xAxis10 = new XAxis();
            this.yAxis10 = new YAxis();
            this.wfCh4 = new WaveformGraph();
            this.xyPointAnnotation7 = new XYPointAnnotation();
            this.xyPointAnnotation8 = new XYPointAnnotation();
            this.waveformPlot9 = new WaveformPlot();
            this.xAxis11 = new XAxis();
            this.yAxis11 = new YAxis();
            this.labelX15 = new LabelX();
            this.lblPkX2 = new LabelX();
            this.labelX11 = new LabelX();
            this.lblPkY2 = new LabelX();
            this.labelX20 = new LabelX();
            this.lblPhaseX2 = new LabelX();
            this.labelX22 = new LabelX();
            this.lblPhaseY2 = new LabelX();
            this.labelX24 = new LabelX();
            this.lblXGAP2 = new LabelX();
            this.labelX26 = new LabelX();
            this.lblYGAP2 = new LabelX();
            this.pnlActiv = new Panel();
            this.tblSpec = new TableLayoutPanel();
            this.Spec1 = new WaveformGraph();
            this.Curs1 = new XYCursor();
            this.waveformPlot3 = new WaveformPlot();
            this.xAxis3 = new XAxis();
            this.yAxis3 = new YAxis();
            this.Spec2 = new WaveformGraph();
            this.Curs2 = new XYCursor();
            this.waveformPlot4 = new WaveformPlot();
            this.xAxis4 = new XAxis();
            this.yAxis4 = new YAxis();
            this.Spec3 = new WaveformGraph();
            this.Curs3 = new XYCursor();
            this.waveformPlot7 = new WaveformPlot();
            this.xAxis9 = new XAxis();
            this.yAxis9 = new YAxis();
            this.Spec4 = new WaveformGraph();
            this.Curs4 = new XYCursor();
            this.waveformPlot6 = new WaveformPlot();
            this.xAxis8 = new XAxis();
            this.yAxis8 = new YAxis();
            this.tblOrbits = new TableLayoutPanel();
            this.Orbit1 = new ScatterGraph();
            this.AnnCenterGap1 = new XYPointAnnotation();
            this.OrbitPlot1 = new ScatterPlot();
            this.xAxis6 = new XAxis();
            this.yAxis6 = new YAxis();
            this.Orbit2 = new ScatterGraph();
            this.AnnCenterGap2 = new XYPointAnnotation();
            this.OrbitPlot2 = new ScatterPlot();
            this.xAxis7 = new XAxis();
            this.yAxis7 = new YAxis();
            this.dgFFT = new DataGridViewX();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.dgConfigAnalysis = new DataGridViewX();
            this.tableLayoutPanel13.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tblSpec.SuspendLayout();
            this.tblOrbits.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.ColumnCount = 16;
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel13.Controls.Add(this.btnMachine_, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.lblMachine, 1, 0);
            this.tableLayoutPanel13.Controls.Add(this.lblDB, 4, 0);
            this.tableLayoutPanel13.Controls.Add(this.btnRecord, 6, 0);
            this.tableLayoutPanel13.Controls.Add(this.progressBarX1, 8, 0);
            this.tableLayoutPanel13.Controls.Add(this.lblMsg, 10, 0);
            this.tableLayoutPanel13.Controls.Add(this.buttonX1, 15, 0);
            this.tableLayoutPanel13.Controls.Add(this.labelX9, 0, 1);
            this.tableLayoutPanel13.Controls.Add(this.lblSpeed, 1, 1);
            this.tableLayoutPanel13.Controls.Add(this.labelX1, 2, 1);
            this.tableLayoutPanel13.Controls.Add(this.btnSwitchCard, 3, 1);
            this.tableLayoutPanel13.Controls.Add(this.labelX2, 4, 1);
            this.tableLayoutPanel13.Controls.Add(this.swOrbitSpec, 5, 1);
            this.tableLayoutPanel13.Controls.Add(this.labelX3, 6, 1);
            this.tableLayoutPanel13.Controls.Add(this.cbxNbRevolutions, 7, 1);
            this.tableLayoutPanel13.Controls.Add(this.labelX10, 8, 1);
            this.tableLayoutPanel13.Controls.Add(this.cbxTime, 9, 1);
            this.tableLayoutPanel13.Controls.Add(this.cBoxCh1, 10, 1);
            this.tableLayoutPanel13.Controls.Add(this.cBoxCh2, 11, 1);
            this.tableLayoutPanel13.Controls.Add(this.cBoxCh3, 12, 1);
            this.tableLayoutPanel13.Controls.Add(this.cBoxNone, 13, 1);
            this.tableLayoutPanel13.Controls.Add(this.cBoxAll, 14, 1);
            this.tableLayoutPanel13.Dock = DockStyle.Top;
            this.tableLayoutPanel13.SetColumnSpan(this.lblMachine, 3);
            this.tableLayoutPanel13.SetColumnSpan(this.lblDB, 2);
            this.tableLayoutPanel13.SetColumnSpan(this.btnRecord, 2);
            this.tableLayoutPanel13.SetColumnSpan(this.progressBarX1, 2);
            this.tableLayoutPanel13.SetColumnSpan(this.lblMsg, 5);
            this.tableLayoutPanel13.Size = new Size(1280, 68);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 2;
            this.tableLayoutPanel13.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            this.tableLayoutPanel13.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            // 
            // btnMachine_
            // 
            this.btnMachine_.Dock = DockStyle.Fill;
            this.btnMachine_.Name = "btnMachine_";
            this.btnMachine_.Text = "Machines";
            this.btnMachine_.Click += new System.EventHandler(this.btnMachine__Click);
            // 
            // lblMachine
            // 
            this.lblMachine.Dock = DockStyle.Fill;
            this.lblMachine.Name = "lblMachine";
            this.lblMachine.Text = "-";
            // 
            // lblDB
            // 
            this.lblDB.Dock = DockStyle.Fill;
            this.lblDB.Name = "lblDB";
            this.lblDB.Text = "-";
            // 
            // btnRecord
            // 
            this.btnRecord.ColorTable = eButtonColor.Office2007WithBackground;
            this.btnRecord.Dock = DockStyle.Fill;
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Text = "Record";
            this.btnRecord.Click += new System.EventHandler(this.btnRecord_Click);
            // 
            // progressBarX1
            // 
            this.progressBarX1.Dock = DockStyle.Fill;
            this.progressBarX1.Name = "progressBarX1";
            // 
            // lblMsg
            // 
            this.lblMsg.Dock = DockStyle.Fill;
            this.lblMsg.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.lblMsg.ForeColor = Color.Red;
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Text = "Recording ... Please Wait";
            this.lblMsg.Visible = false;
            // 
            // buttonX1
            // 
            this.buttonX1.ColorTable = eButtonColor.Office2007WithBackground;
            this.buttonX1.Dock = DockStyle.Fill;
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Text = "Exit";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click_1);
            // 
            // labelX9
            // 
            this.labelX9.Dock = DockStyle.Fill;
            this.labelX9.Name = "labelX9";
            this.labelX9.Text = "Speed [RPM]";
            // 
            // lblSpeed
            // 
            this.lblSpeed.Dock = DockStyle.Fill;
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Text = "-";
            // 
            // labelX1
            // 
            this.labelX1.Dock = DockStyle.Fill;
            this.labelX1.Name = "labelX1";
            this.labelX1.Text = "Acquisition";
            // 
            // btnSwitchCard
            // 
            this.btnSwitchCard.Dock = DockStyle.Fill;
            this.btnSwitchCard.Name = "btnSwitchCard";
            this.btnSwitchCard.ValueChanged += new System.EventHandler(this.btnSwitchCard_ValueChanged);
            // 
            // labelX2
            // 
            this.labelX2.Dock = DockStyle.Fill;
            this.labelX2.Name = "labelX2";
            this.labelX2.Text = "Spectra / Orbits";
            // 
            // swOrbitSpec
            // 
            this.swOrbitSpec.Dock = DockStyle.Fill;
            this.swOrbitSpec.Name = "swOrbitSpec";
            this.swOrbitSpec.Value = true;
            this.swOrbitSpec.ValueChanged += new System.EventHandler(this.swOrbitSpec_ValueChanged);
            // 
            // labelX3
            // 
            this.labelX3.Dock = DockStyle.Fill;
            this.labelX3.Name = "labelX3";
            this.labelX3.Text = "Revolutions";
            // 
            // cbxNbRevolutions
            // 
            this.cbxNbRevolutions.Dock = DockStyle.Fill;
            this.cbxNbRevolutions.Items.AddRange(new object[] { this.comboItem7, this.comboItem8, this.comboItem9, this.comboItem10, this.comboItem11, this.comboItem12, this.comboItem13, this.comboItem14, this.comboItem15, this.comboItem16 });
            this.cbxNbRevolutions.Name = "cbxNbRevolutions";
            this.comboItem7.Text = "1 Rev";
            this.comboItem8.Text = "2 Rev";
            this.comboItem9.Text = "3 Rev";
            this.comboItem10.Text = "4 Rev";
            this.comboItem11.Text = "5 Rev";
            this.comboItem12.Text = "6 Rev";
            this.comboItem13.Text = "7 Rev";
            this.comboItem14.Text = "8 Rev";
            this.comboItem15.Text = "9 Rev";
            this.comboItem16.Text = "10 Rev";
            // 
            // labelX10
            // 
            this.labelX10.Dock = DockStyle.Fill;
            this.labelX10.Name = "labelX10";
            this.labelX10.Text = "Record length";
            // 
            // cbxTime
            // 
            this.cbxTime.Dock = DockStyle.Fill;
            this.cbxTime.Items.AddRange(new object[] { this.comboItem1, this.comboItem2, this.comboItem3, this.comboItem4, this.comboItem5 });
            this.cbxTime.Name = "cbxTime";
            this.cbxTime.SelectedIndexChanged += new System.EventHandler(this.cbxTime_SelectedIndexChanged);
            this.comboItem1.Text = "60 s";
            this.comboItem2.Text = "120 s";
            this.comboItem3.Text = "180 s";
            this.comboItem4.Text = "240 s";
            this.comboItem5.Text = "300 s";
            // 
            // cBoxCh1
            // 
            this.cBoxCh1.AutoCheckOnClick = true;
            this.cBoxCh1.Checked = true;
            this.cBoxCh1.Dock = DockStyle.Fill;
            this.cBoxCh1.Name = "cBoxCh1";
            this.cBoxCh1.OptionGroup = "orbit";
            this.cBoxCh1.Text = "1X";
            // 
            // cBoxCh2
            // 
            this.cBoxCh2.AutoCheckOnClick = true;
            this.cBoxCh2.Dock = DockStyle.Fill;
            this.cBoxCh2.Name = "cBoxCh2";
            this.cBoxCh2.OptionGroup = "orbit";
            this.cBoxCh2.Text = "2X";
            // 
            // cBoxCh3
            // 
            this.cBoxCh3.AutoCheckOnClick = true;
            this.cBoxCh3.Dock = DockStyle.Fill;
            this.cBoxCh3.Name = "cBoxCh3";
            this.cBoxCh3.OptionGroup = "orbit";
            this.cBoxCh3.Text = "3X";
            // 
            // cBoxNone
            // 
            this.cBoxNone.AutoCheckOnClick = true;
            this.cBoxNone.Dock = DockStyle.Fill;
            this.cBoxNone.Name = "cBoxNone";
            this.cBoxNone.OptionGroup = "orbit";
            this.cBoxNone.Text = "None";
            // 
            // cBoxAll
            // 
            this.cBoxAll.AutoCheckOnClick = true;
            this.cBoxAll.Dock = DockStyle.Fill;
            this.cBoxAll.Name = "cBoxAll";
            this.cBoxAll.OptionGroup = "orbit";
            this.cBoxAll.Text = "All";
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.ColumnCount = 4;
            this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel11.Controls.Add(this.cbxP1, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.wfCh1, 0, 1);
            this.tableLayoutPanel11.Controls.Add(this.wfCh2, 0, 2);
            this.tableLayoutPanel11.Controls.Add(this.labelX4, 0, 3);
            this.tableLayoutPanel11.Controls.Add(this.lblPkX1, 1, 3);
            this.tableLayoutPanel11.Controls.Add(this.labelX7, 2, 3);
            this.tableLayoutPanel11.Controls.Add(this.lblPkY1, 3, 3);
            this.tableLayoutPanel11.Controls.Add(this.labelX14, 0, 4);
            this.tableLayoutPanel11.Controls.Add(this.lblPhaseX1, 1, 4);
            this.tableLayoutPanel11.Controls.Add(this.labelX16, 2, 4);
            this.tableLayoutPanel11.Controls.Add(this.lblPhaseY1, 3, 4);
            this.tableLayoutPanel11.Controls.Add(this.labelX8, 0, 5);
            this.tableLayoutPanel11.Controls.Add(this.lblXGAP1, 1, 5);
            this.tableLayoutPanel11.Controls.Add(this.labelX13, 2, 5);
            this.tableLayoutPanel11.Controls.Add(this.lblYGAP1, 3, 5);
            this.tableLayoutPanel11.Dock = DockStyle.Left;
            this.tableLayoutPanel11.SetColumnSpan(this.cbxP1, 4);
            this.tableLayoutPanel11.SetColumnSpan(this.wfCh1, 4);
            this.tableLayoutPanel11.SetColumnSpan(this.wfCh2, 4);
            this.tableLayoutPanel11.Size = new Size(320, 730);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 6;
            this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            // 
            // cbxP1
            // 
            this.cbxP1.Dock = DockStyle.Fill;
            this.cbxP1.Name = "cbxP1";
            this.cbxP1.DropDownClosed += new System.EventHandler(this.cbxP1_DropDownClosed);
            // 
            // wfCh1
            // 
            this.wfCh1.Annotations.AddRange(new Annotation[] { this.xyPointAnnotation1, this.xyPointAnnotation2 });
            this.wfCh1.Caption = "Pair 1 - Prox X";
            this.wfCh1.Dock = DockStyle.Fill;
            this.wfCh1.Name = "wfCh1";
            this.wfCh1.Plots.AddRange(new WaveformPlot[] { this.waveformPlot1 });
            this.wfCh1.XAxes.AddRange(new XAxis[] { this.xAxis1 });
            this.wfCh1.YAxes.AddRange(new YAxis[] { this.yAxis1 });
            this.xyPointAnnotation1.Caption = "+Pk";
            this.xyPointAnnotation2.Caption = "-Pk";
            this.waveformPlot1.LineColor = Color.Lime;
            this.waveformPlot1.XAxis = this.xAxis1;
            this.waveformPlot1.YAxis = this.yAxis1;
            this.xAxis1.Caption = "Time [s]";
            this.yAxis1.Caption = "[mils]";
            // 
            // wfCh2
            // 
            this.wfCh2.Annotations.AddRange(new Annotation[] { this.xyPointAnnotation3, this.xyPointAnnotation4 });
            this.wfCh2.Caption = "Pair 1 - Prox Y";
            this.wfCh2.Dock = DockStyle.Fill;
            this.wfCh2.Name = "wfCh2";
            this.wfCh2.Plots.AddRange(new WaveformPlot[] { this.waveformPlot2 });
            this.wfCh2.XAxes.AddRange(new XAxis[] { this.xAxis2 });
            this.wfCh2.YAxes.AddRange(new YAxis[] { this.yAxis2 });
            this.xyPointAnnotation3.Caption = "+Pk";
            this.xyPointAnnotation4.Caption = "-Pk";
            this.waveformPlot2.LineColor = Color.Cyan;
            this.waveformPlot2.XAxis = this.xAxis2;
            this.waveformPlot2.YAxis = this.yAxis2;
            this.xAxis2.Caption = "Time [s]";
            this.yAxis2.Caption = "[mils]";
            // 
            // labelX4
            // 
            this.labelX4.Dock = DockStyle.Fill;
            this.labelX4.Name = "labelX4";
            this.labelX4.Text = "Pk-Pk X [mils]";
            // 
            // lblPkX1
            // 
            this.lblPkX1.Dock = DockStyle.Fill;
            this.lblPkX1.Name = "lblPkX1";
            this.lblPkX1.Text = "-";
            // 
            // labelX7
            // 
            this.labelX7.Dock = DockStyle.Fill;
            this.labelX7.Name = "labelX7";
            this.labelX7.Text = "Pk-Pk Y [mils]";
            // 
            // lblPkY1
            // 
            this.lblPkY1.Dock = DockStyle.Fill;
            this.lblPkY1.Name = "lblPkY1";
            this.lblPkY1.Text = "-";
            // 
            // labelX14
            // 
            this.labelX14.Dock = DockStyle.Fill;
            this.labelX14.Name = "labelX14";
            this.labelX14.Text = "Phase X [deg]";
            // 
            // lblPhaseX1
            // 
            this.lblPhaseX1.Dock = DockStyle.Fill;
            this.lblPhaseX1.Name = "lblPhaseX1";
            this.lblPhaseX1.Text = "-";
            // 
            // labelX16
            // 
            this.labelX16.Dock = DockStyle.Fill;
            this.labelX16.Name = "labelX16";
            this.labelX16.Text = "Phase Y [deg]";
            // 
            // lblPhaseY1
            // 
            this.lblPhaseY1.Dock = DockStyle.Fill;
            this.lblPhaseY1.Name = "lblPhaseY1";
            this.lblPhaseY1.Text = "-";
            // 
            // labelX8
            // 
            this.labelX8.Dock = DockStyle.Fill;
            this.labelX8.Name = "labelX8";
            this.labelX8.Text = "Gap X [mils]";
            // 
            // lblXGAP1
            // 
            this.lblXGAP1.Dock = DockStyle.Fill;
            this.lblXGAP1.Name = "lblXGAP1";
            this.lblXGAP1.Text = "-";
            // 
            // labelX13
            // 
            this.labelX13.Dock = DockStyle.Fill;
            this.labelX13.Name = "labelX13";
            this.labelX13.Text = "Gap Y [mils]";
            // 
            // lblYGAP1
            // 
            this.lblYGAP1.Dock = DockStyle.Fill;
            this.lblYGAP1.Name = "lblYGAP1";
            this.lblYGAP1.Text = "-";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 4;
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel7.Controls.Add(this.cbxP2, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.wfCh3, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.wfCh4, 0, 2);
            this.tableLayoutPanel7.Controls.Add(this.labelX15, 0, 3);
            this.tableLayoutPanel7.Controls.Add(this.lblPkX2, 1, 3);
            this.tableLayoutPanel7.Controls.Add(this.labelX11, 2, 3);
            this.tableLayoutPanel7.Controls.Add(this.lblPkY2, 3, 3);
            this.tableLayoutPanel7.Controls.Add(this.labelX20, 0, 4);
            this.tableLayoutPanel7.Controls.Add(this.lblPhaseX2, 1, 4);
            this.tableLayoutPanel7.Controls.Add(this.labelX22, 2, 4);
            this.tableLayoutPanel7.Controls.Add(this.lblPhaseY2, 3, 4);
            this.tableLayoutPanel7.Controls.Add(this.labelX24, 0, 5);
            this.tableLayoutPanel7.Controls.Add(this.lblXGAP2, 1, 5);
            this.tableLayoutPanel7.Controls.Add(this.labelX26, 2, 5);
            this.tableLayoutPanel7.Controls.Add(this.lblYGAP2, 3, 5);
            this.tableLayoutPanel7.Dock = DockStyle.Left;
            this.tableLayoutPanel7.SetColumnSpan(this.cbxP2, 4);
            this.tableLayoutPanel7.SetColumnSpan(this.wfCh3, 4);
            this.tableLayoutPanel7.SetColumnSpan(this.wfCh4, 4);
            this.tableLayoutPanel7.Size = new Size(320, 730);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 6;
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            // 
            // cbxP2
            // 
            this.cbxP2.Dock = DockStyle.Fill;
            this.cbxP2.Name = "cbxP2";
            this.cbxP2.DropDownClosed += new System.EventHandler(this.cbxP2_DropDownClosed);
            // 
            // wfCh3
            // 
            this.wfCh3.Annotations.AddRange(new Annotation[] { this.xyPointAnnotation5, this.xyPointAnnotation6 });
            this.wfCh3.Caption = "Pair 2 - Prox X";
            this.wfCh3.Dock = DockStyle.Fill;
            this.wfCh3.Name = "wfCh3";
            this.wfCh3.Plots.AddRange(new WaveformPlot[] { this.waveformPlot8 });
            this.wfCh3.XAxes.AddRange(new XAxis[] { this.xAxis10 });
            this.wfCh3.YAxes.AddRange(new YAxis[] { this.yAxis10 });
            this.xyPointAnnotation5.Caption = "+Pk";
            this.xyPointAnnotation6.Caption = "-Pk";
            this.waveformPlot8.LineColor = Color.Lime;
            this.waveformPlot8.XAxis = this.xAxis10;
            this.waveformPlot8.YAxis = this.yAxis10;
            this.xAxis10.Caption = "Time [s]";
            this.yAxis10.Caption = "[mils]";
            // 
            // wfCh4
            // 
            this.wfCh4.Annotations.AddRange(new Annotation[] { this.xyPointAnnotation7, this.xyPointAnnotation8 });
            this.wfCh4.Caption = "Pair 2 - Prox Y";
            this.wfCh4.Dock = DockStyle.Fill;
            this.wfCh4.Name = "wfCh4";
            this.wfCh4.Plots.AddRange(new WaveformPlot[] { this.waveformPlot9 });
            this.wfCh4.XAxes.AddRange(new XAxis[] { this.xAxis11 });
            this.wfCh4.YAxes.AddRange(new YAxis[] { this.yAxis11 });
            this.xyPointAnnotation7.Caption = "+Pk";
            this.xyPointAnnotation8.Caption = "-Pk";
            this.waveformPlot9.LineColor = Color.Cyan;
            this.waveformPlot9.XAxis = this.xAxis11;
            this.waveformPlot9.YAxis = this.yAxis11;
            this.xAxis11.Caption = "Time [s]";
            this.yAxis11.Caption = "[mils]";
            // 
            // labelX15
            // 
            this.labelX15.Dock = DockStyle.Fill;
            this.labelX15.Name = "labelX15";
            this.labelX15.Text = "Pk-Pk X [mils]";
            // 
            // lblPkX2
            // 
            this.lblPkX2.Dock = DockStyle.Fill;
            this.lblPkX2.Name = "lblPkX2";
            this.lblPkX2.Text = "-";
            // 
            // labelX11
            // 
            this.labelX11.Dock = DockStyle.Fill;
            this.labelX11.Name = "labelX11";
            this.labelX11.Text = "Pk-Pk Y [mils]";
            // 
            // lblPkY2
            // 
            this.lblPkY2.Dock = DockStyle.Fill;
            this.lblPkY2.Name = "lblPkY2";
            this.lblPkY2.Text = "-";
            // 
            // labelX20
            // 
            this.labelX20.Dock = DockStyle.Fill;
            this.labelX20.Name = "labelX20";
            this.labelX20.Text = "Phase X [deg]";
            // 
            // lblPhaseX2
            // 
            this.lblPhaseX2.Dock = DockStyle.Fill;
            this.lblPhaseX2.Name = "lblPhaseX2";
            this.lblPhaseX2.Text = "-";
            // 
            // labelX22
            // 
            this.labelX22.Dock = DockStyle.Fill;
            this.labelX22.Name = "labelX22";
            this.labelX22.Text = "Phase Y [deg]";
            // 
            // lblPhaseY2
            // 
            this.lblPhaseY2.Dock = DockStyle.Fill;
            this.lblPhaseY2.Name = "lblPhaseY2";
            this.lblPhaseY2.Text = "-";
            // 
            // labelX24
            // 
            this.labelX24.Dock = DockStyle.Fill;
            this.labelX24.Name = "labelX24";
            this.labelX24.Text = "Gap X [mils]";
            // 
            // lblXGAP2
            // 
            this.lblXGAP2.Dock = DockStyle.Fill;
            this.lblXGAP2.Name = "lblXGAP2";
            this.lblXGAP2.Text = "-";
            // 
            // labelX26
            // 
            this.labelX26.Dock = DockStyle.Fill;
            this.labelX26.Name = "labelX26";
            this.labelX26.Text = "Gap Y [mils]";
            // 
            // lblYGAP2
            // 
            this.lblYGAP2.Dock = DockStyle.Fill;
            this.lblYGAP2.Name = "lblYGAP2";
            this.lblYGAP2.Text = "-";
            // 
            // pnlActiv
            // 
            this.pnlActiv.Dock = DockStyle.Fill;
            this.pnlActiv.Name = "pnlActiv";
            // 
            // tblSpec
            // 
            this.tblSpec.ColumnCount = 2;
            this.tblSpec.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tblSpec.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tblSpec.Controls.Add(this.Spec1, 0, 0);
            this.tblSpec.Controls.Add(this.Spec2, 1, 0);
            this.tblSpec.Controls.Add(this.Spec3, 0, 1);
            this.tblSpec.Controls.Add(this.Spec4, 1, 1);
            this.tblSpec.Dock = DockStyle.Fill;
            this.tblSpec.Name = "tblSpec";
            this.tblSpec.RowCount = 2;
            this.tblSpec.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tblSpec.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            // 
            // Spec1
            // 
            this.Spec1.Caption = "Pair 1 - Spectrum X";
            this.Spec1.Cursors.AddRange(new XYCursor[] { this.Curs1 });
            this.Spec1.Dock = DockStyle.Fill;
            this.Spec1.Name = "Spec1";
            this.Spec1.Plots.AddRange(new WaveformPlot[] { this.waveformPlot3 });
            this.Spec1.XAxes.AddRange(new XAxis[] { this.xAxis3 });
            this.Spec1.YAxes.AddRange(new YAxis[] { this.yAxis3 });
            this.Curs1.Color = Color.Red;
            this.Curs1.Plot = this.waveformPlot3;
            this.waveformPlot3.XAxis = this.xAxis3;
            this.waveformPlot3.YAxis = this.yAxis3;
            this.xAxis3.Caption = "Frequency [CPM]";
            this.yAxis3.Caption = "[mils]";
            // 
            // Spec2
            // 
            this.Spec2.Caption = "Pair 1 - Spectrum Y";
            this.Spec2.Cursors.AddRange(new XYCursor[] { this.Curs2 });
            this.Spec2.Dock = DockStyle.Fill;
            this.Spec2.Name = "Spec2";
            this.Spec2.Plots.AddRange(new WaveformPlot[] { this.waveformPlot4 });
            this.Spec2.XAxes.AddRange(new XAxis[] { this.xAxis4 });
            this.Spec2.YAxes.AddRange(new YAxis[] { this.yAxis4 });
            this.Curs2.Color = Color.Red;
            this.Curs2.Plot = this.waveformPlot4;
            this.waveformPlot4.XAxis = this.xAxis4;
            this.waveformPlot4.YAxis = this.yAxis4;
            this.xAxis4.Caption = "Frequency [CPM]";
            this.yAxis4.Caption = "[mils]";
            // 
            // Spec3
            // 
            this.Spec3.Caption = "Pair 2 - Spectrum X";
            this.Spec3.Cursors.AddRange(new XYCursor[] { this.Curs3 });
            this.Spec3.Dock = DockStyle.Fill;
            this.Spec3.Name = "Spec3";
            this.Spec3.Plots.AddRange(new WaveformPlot[] { this.waveformPlot7 });
            this.Spec3.XAxes.AddRange(new XAxis[] { this.xAxis9 });
            this.Spec3.YAxes.AddRange(new YAxis[] { this.yAxis9 });
            this.Curs3.Color = Color.Red;
            this.Curs3.Plot = this.waveformPlot7;
            this.waveformPlot7.XAxis = this.xAxis9;
            this.waveformPlot7.YAxis = this.yAxis9;
            this.xAxis9.Caption = "Frequency [CPM]";
            this.yAxis9.Caption = "[mils]";
            // 
            // Spec4
            // 
            this.Spec4.Caption = "Pair 2 - Spectrum Y";
            this.Spec4.Cursors.AddRange(new XYCursor[] { this.Curs4 });
            this.Spec4.Dock = DockStyle.Fill;
            this.Spec4.Name = "Spec4";
            this.Spec4.Plots.AddRange(new WaveformPlot[] { this.waveformPlot6 });
            this.Spec4.XAxes.AddRange(new XAxis[] { this.xAxis8 });
            this.Spec4.YAxes.AddRange(new YAxis[] { this.yAxis8 });
            this.Curs4.Color = Color.Red;
            this.Curs4.Plot = this.waveformPlot6;
            this.waveformPlot6.XAxis = this.xAxis8;
            this.waveformPlot6.YAxis = this.yAxis8;
            this.xAxis8.Caption = "Frequency [CPM]";
            this.yAxis8.Caption = "[mils]";
            // 
            // tblOrbits
            // 
            this.tblOrbits.ColumnCount = 2;
            this.tblOrbits.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tblOrbits.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tblOrbits.Controls.Add(this.Orbit1, 0, 0);
            this.tblOrbits.Controls.Add(this.Orbit2, 1, 0);
            this.tblOrbits.Dock = DockStyle.Fill;
            this.tblOrbits.Name = "tblOrbits";
            this.tblOrbits.RowCount = 1;
            this.tblOrbits.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // Orbit1
            // 
            this.Orbit1.Annotations.AddRange(new Annotation[] { this.AnnCenterGap1 });
            this.Orbit1.Caption = "Pair 1 - Orbit";
            this.Orbit1.Dock = DockStyle.Fill;
            this.Orbit1.Name = "Orbit1";
            this.Orbit1.Plots.AddRange(new ScatterPlot[] { this.OrbitPlot1 });
            this.Orbit1.XAxes.AddRange(new XAxis[] { this.xAxis6 });
            this.Orbit1.YAxes.AddRange(new YAxis[] { this.yAxis6 });
            this.AnnCenterGap1.Caption = "Center";
            this.OrbitPlot1.LineColor = Color.Lime;
            this.OrbitPlot1.XAxis = this.xAxis6;
            this.OrbitPlot1.YAxis = this.yAxis6;
            this.xAxis6.Caption = "X [mils]";
            this.yAxis6.Caption = "Y [mils]";
            // 
            // Orbit2
            // 
            this.Orbit2.Annotations.AddRange(new Annotation[] { this.AnnCenterGap2 });
            this.Orbit2.Caption = "Pair 2 - Orbit";
            this.Orbit2.Dock = DockStyle.Fill;
            this.Orbit2.Name = "Orbit2";
            this.Orbit2.Plots.AddRange(new ScatterPlot[] { this.OrbitPlot2 });
            this.Orbit2.XAxes.AddRange(new XAxis[] { this.xAxis7 });
            this.Orbit2.YAxes.AddRange(new YAxis[] { this.yAxis7 });
            this.AnnCenterGap2.Caption = "Center";
            this.OrbitPlot2.LineColor = Color.Lime;
            this.OrbitPlot2.XAxis = this.xAxis7;
            this.OrbitPlot2.YAxis = this.yAxis7;
            this.xAxis7.Caption = "X [mils]";
            this.yAxis7.Caption = "Y [mils]";
            // 
            // dgFFT
            // 
            this.dgFFT.AllowUserToAddRows = false;
            this.dgFFT.Name = "dgFFT";
            this.dgFFT.Size = new Size(120, 60);
            this.dgFFT.Visible = false;
            this.dgFFT.Columns.AddRange(new DataGridViewColumn[] { this.Column1 });
            // 
            // Column1
            // 
            this.Column1.HeaderText = "FFT";
            this.Column1.Name = "Column1";
            // 
            // dgConfigAnalysis
            // 
            this.dgConfigAnalysis.AllowUserToAddRows = false;
            this.dgConfigAnalysis.Name = "dgConfigAnalysis";
            this.dgConfigAnalysis.Size = new Size(120, 60);
            this.dgConfigAnalysis.Visible = false;
            // 
            // frmTwoProx
            // 
            this.ClientSize = new Size(1280, 800);
            this.Controls.Add(this.pnlActiv);
            this.Controls.Add(this.tableLayoutPanel7);
            this.Controls.Add(this.tableLayoutPanel11);
            this.Controls.Add(this.tableLayoutPanel13);
            this.Controls.Add(this.dgFFT);
            this.Controls.Add(this.dgConfigAnalysis);
            this.Name = "frmTwoProx";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CaltaRix - Two proximity pairs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTwoProx_FormClosing);
            this.Load += new System.EventHandler(this.frmTwoProx_Load);
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tblSpec.ResumeLayout(false);
            this.tblOrbits.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
