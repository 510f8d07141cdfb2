using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace CaltaRix
{
    partial class frmOneProx
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel13 = new TableLayoutPanel();
            this.btnPrevMachine_ = new Button();
            this.btnMachine_ = new Button();
            this.btnNextMachine_ = new Button();
            this.btnPrevPoint_ = new Button();
            this.btnNextPoint_ = new Button();
            this.buttonX1 = new ButtonX();
            this.labelX11 = new LabelX();
            this.lblMachine = new LabelX();
            this.labelX6 = new LabelX();
            this.lblComp = new LabelX();
            this.labelX12 = new LabelX();
            this.lblPoint = new LabelX();
            this.lblDB = new LabelX();
            this.btnRecord = new ButtonX();
            this.progressBarX1 = new ProgressBarX();
            this.lblMsg = new LabelX();
            this.tableLayoutPanel1 = new TableLayoutPanel();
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
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.labelX9 = new LabelX();
            this.lblSpeed = new LabelX();
            this.labelX1 = new LabelX();
            this.btnSwitchCard = new SwitchButton();
            this.labelX4 = new LabelX();
            this.lblPkX = new LabelX();
            this.labelX7 = new LabelX();
            this.lblPkY = new LabelX();
            this.labelX14 = new LabelX();
            this.lblPhaseX = new LabelX();
            this.labelX16 = new LabelX();
            this.lblPhaseY = new LabelX();
            this.labelX8 = new LabelX();
            this.lblXGAP = new LabelX();
            this.labelX13 = new LabelX();
            this.lblYGAP = new LabelX();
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
            this.labelX5 = new LabelX();
            this.txtTickPerRevolution = new IntegerInput();
            this.labelX10 = new LabelX();
            this.cbxTimeLength = new ComboBoxEx();
            this.comboItem17 = new ComboItem();
            this.comboItem18 = new ComboItem();
            this.comboItem19 = new ComboItem();
            this.comboItem20 = new ComboItem();
            this.comboItem21 = new ComboItem();
            this.comboItem22 = new ComboItem();
            this.comboItem23 = new ComboItem();
            this.comboItem24 = new ComboItem();
            this.labelX2 = new LabelX();
            this.cbxTime = new ComboBoxEx();
            this.comboItem1 = new ComboItem();
            this.comboItem2 = new ComboItem();
            this.comboItem3 = new ComboItem();
            this.comboItem4 = new ComboItem();
            this.comboItem5 = new ComboItem();
            this.OrbitPlot = new ScatterGraph();
            this.AnnCenterGap = new XYPointAnnotation();
            this.AnnAxisMajoris = new XYPointAnnotation();
            this.AnnLabelAxisMajoris = new XYPointAnnotation();
            this.scatterPlot1 = new ScatterPlot();
            this.xAxis6 = new XAxis();
            this.yAxis6 = new YAxis();
            this.tableLayoutPanel21 = new TableLayoutPanel();
            this.cBoxCh1 = new ButtonX();
            this.cBoxCh2 = new ButtonX();
            this.cBoxCh3 = new ButtonX();
            this.cBoxNone = new ButtonX();
            this.cBoxAll = new ButtonX();
            this.dgFFT = new DataGridViewX();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.dgConfigAnalysis = new DataGridViewX();
            this.tableLayoutPanel13.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel21.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.ColumnCount = 7;
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tableLayoutPanel13.Controls.Add(this.btnPrevMachine_, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.btnMachine_, 1, 0);
            this.tableLayoutPanel13.Controls.Add(this.btnNextMachine_, 2, 0);
            this.tableLayoutPanel13.Controls.Add(this.btnPrevPoint_, 3, 0);
            this.tableLayoutPanel13.Controls.Add(this.btnNextPoint_, 4, 0);
            this.tableLayoutPanel13.Controls.Add(this.buttonX1, 6, 0);
            this.tableLayoutPanel13.Controls.Add(this.labelX11, 0, 1);
            this.tableLayoutPanel13.Controls.Add(this.lblMachine, 1, 1);
            this.tableLayoutPanel13.Controls.Add(this.labelX6, 2, 1);
            this.tableLayoutPanel13.Controls.Add(this.lblComp, 3, 1);
            this.tableLayoutPanel13.Controls.Add(this.labelX12, 4, 1);
            this.tableLayoutPanel13.Controls.Add(this.lblPoint, 5, 1);
            this.tableLayoutPanel13.Controls.Add(this.lblDB, 6, 1);
            this.tableLayoutPanel13.Controls.Add(this.btnRecord, 0, 2);
            this.tableLayoutPanel13.Controls.Add(this.progressBarX1, 1, 2);
            this.tableLayoutPanel13.Controls.Add(this.lblMsg, 5, 2);
            this.tableLayoutPanel13.Dock = DockStyle.Top;
            this.tableLayoutPanel13.SetColumnSpan(this.progressBarX1, 4);
            this.tableLayoutPanel13.SetColumnSpan(this.lblMsg, 2);
            this.tableLayoutPanel13.Size = new Size(1280, 96);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 3;
            this.tableLayoutPanel13.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel13.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel13.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            // 
            // btnPrevMachine_
            // 
            this.btnPrevMachine_.Dock = DockStyle.Fill;
            this.btnPrevMachine_.Name = "btnPrevMachine_";
            this.btnPrevMachine_.Text = "<< Prev Machine";
            this.btnPrevMachine_.Click += new System.EventHandler(this.btnPrevMachine__Click);
            // 
            // btnMachine_
            // 
            this.btnMachine_.Dock = DockStyle.Fill;
            this.btnMachine_.Name = "btnMachine_";
            this.btnMachine_.Text = "Machines";
            this.btnMachine_.Click += new System.EventHandler(this.btnMachine__Click);
            // 
            // btnNextMachine_
            // 
            this.btnNextMachine_.Dock = DockStyle.Fill;
            this.btnNextMachine_.Name = "btnNextMachine_";
            this.btnNextMachine_.Text = "Next Machine >>";
            this.btnNextMachine_.Click += new System.EventHandler(this.btnNextMachine__Click);
            // 
            // btnPrevPoint_
            // 
            this.btnPrevPoint_.Dock = DockStyle.Fill;
            this.btnPrevPoint_.Name = "btnPrevPoint_";
            this.btnPrevPoint_.Text = "< Prev Point";
            this.btnPrevPoint_.Click += new System.EventHandler(this.btnPrevPoint__Click);
            // 
            // btnNextPoint_
            // 
            this.btnNextPoint_.Dock = DockStyle.Fill;
            this.btnNextPoint_.Name = "btnNextPoint_";
            this.btnNextPoint_.Text = "Next Point >";
            this.btnNextPoint_.Click += new System.EventHandler(this.btnNextPoint__Click);
            // 
            // buttonX1
            // 
            this.buttonX1.ColorTable = eButtonColor.Office2007WithBackground;
            this.buttonX1.Dock = DockStyle.Fill;
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Text = "Back";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // labelX11
            // 
            this.labelX11.Dock = DockStyle.Fill;
            this.labelX11.Name = "labelX11";
            this.labelX11.Text = "Machine";
            // 
            // lblMachine
            // 
            this.lblMachine.Dock = DockStyle.Fill;
            this.lblMachine.Name = "lblMachine";
            this.lblMachine.Text = "-";
            // 
            // labelX6
            // 
            this.labelX6.Dock = DockStyle.Fill;
            this.labelX6.Name = "labelX6";
            this.labelX6.Text = "Component";
            // 
            // lblComp
            // 
            this.lblComp.Dock = DockStyle.Fill;
            this.lblComp.Name = "lblComp";
            this.lblComp.Text = "-";
            // 
            // labelX12
            // 
            this.labelX12.Dock = DockStyle.Fill;
            this.labelX12.Name = "labelX12";
            this.labelX12.Text = "Point";
            // 
            // lblPoint
            // 
            this.lblPoint.Dock = DockStyle.Fill;
            this.lblPoint.Name = "lblPoint";
            this.lblPoint.Text = "-";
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
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.wfCh1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.wfCh2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.Spec1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.Spec2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel7, 2, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.SetRowSpan(this.tableLayoutPanel7, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            // 
            // wfCh1
            // 
            this.wfCh1.Annotations.AddRange(new Annotation[] { this.xyPointAnnotation1, this.xyPointAnnotation2 });
            this.wfCh1.Caption = "Prox X";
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
            this.wfCh2.Caption = "Prox Y";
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
            // Spec1
            // 
            this.Spec1.Caption = "Spectrum X";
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
            this.Spec2.Caption = "Spectrum Y";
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
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 1;
            this.tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.OrbitPlot, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel21, 0, 2);
            this.tableLayoutPanel7.Dock = DockStyle.Fill;
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 3;
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 190F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel2.Controls.Add(this.labelX9, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblSpeed, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelX1, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnSwitchCard, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelX4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblPkX, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelX7, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblPkY, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelX14, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblPhaseX, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.labelX16, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblPhaseY, 3, 2);
            this.tableLayoutPanel2.Controls.Add(this.labelX8, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblXGAP, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelX13, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblYGAP, 3, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelX3, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.cbxNbRevolutions, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelX5, 2, 4);
            this.tableLayoutPanel2.Controls.Add(this.txtTickPerRevolution, 3, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelX10, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.cbxTimeLength, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelX2, 2, 5);
            this.tableLayoutPanel2.Controls.Add(this.cbxTime, 3, 5);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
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
            this.btnSwitchCard.ValueChanged += new System.EventHandler(this.switchButton1_ValueChanged);
            // 
            // labelX4
            // 
            this.labelX4.Dock = DockStyle.Fill;
            this.labelX4.Name = "labelX4";
            this.labelX4.Text = "Pk-Pk X [mils]";
            // 
            // lblPkX
            // 
            this.lblPkX.Dock = DockStyle.Fill;
            this.lblPkX.Name = "lblPkX";
            this.lblPkX.Text = "-";
            // 
            // labelX7
            // 
            this.labelX7.Dock = DockStyle.Fill;
            this.labelX7.Name = "labelX7";
            this.labelX7.Text = "Pk-Pk Y [mils]";
            // 
            // lblPkY
            // 
            this.lblPkY.Dock = DockStyle.Fill;
            this.lblPkY.Name = "lblPkY";
            this.lblPkY.Text = "-";
            // 
            // labelX14
            // 
            this.labelX14.Dock = DockStyle.Fill;
            this.labelX14.Name = "labelX14";
            this.labelX14.Text = "Phase X [deg]";
            // 
            // lblPhaseX
            // 
            this.lblPhaseX.Dock = DockStyle.Fill;
            this.lblPhaseX.Name = "lblPhaseX";
            this.lblPhaseX.Text = "-";
            // 
            // labelX16
            // 
            this.labelX16.Dock = DockStyle.Fill;
            this.labelX16.Name = "labelX16";
            this.labelX16.Text = "Phase Y [deg]";
            // 
            // lblPhaseY
            // 
            this.lblPhaseY.Dock = DockStyle.Fill;
            this.lblPhaseY.Name = "lblPhaseY";
            this.lblPhaseY.Text = "-";
            // 
            // labelX8
            // 
            this.labelX8.Dock = DockStyle.Fill;
            this.labelX8.Name = "labelX8";
            this.labelX8.Text = "Gap X [mils]";
            // 
            // lblXGAP
            // 
            this.lblXGAP.Dock = DockStyle.Fill;
            this.lblXGAP.Name = "lblXGAP";
            this.lblXGAP.Text = "-";
            // 
            // labelX13
            // 
            this.labelX13.Dock = DockStyle.Fill;
            this.labelX13.Name = "labelX13";
            this.labelX13.Text = "Gap Y [mils]";
            // 
            // lblYGAP
            // 
            this.lblYGAP.Dock = DockStyle.Fill;
            this.lblYGAP.Name = "lblYGAP";
            this.lblYGAP.Text = "-";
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
            this.cbxNbRevolutions.DropDownClosed += new System.EventHandler(this.cbxNbRevolutions_DropDownClosed);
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
            // labelX5
            // 
            this.labelX5.Dock = DockStyle.Fill;
            this.labelX5.Name = "labelX5";
            this.labelX5.Text = "Ticks / Rev";
            // 
            // txtTickPerRevolution
            // 
            this.txtTickPerRevolution.Dock = DockStyle.Fill;
            this.txtTickPerRevolution.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.txtTickPerRevolution.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.txtTickPerRevolution.Name = "txtTickPerRevolution";
            this.txtTickPerRevolution.Value = 1;
            this.txtTickPerRevolution.ValueChanged += new System.EventHandler(this.txtTickPerRevolution_ValueChanged);
            // 
            // labelX10
            // 
            this.labelX10.Dock = DockStyle.Fill;
            this.labelX10.Name = "labelX10";
            this.labelX10.Text = "Record length";
            // 
            // cbxTimeLength
            // 
            this.cbxTimeLength.Dock = DockStyle.Fill;
            this.cbxTimeLength.Items.AddRange(new object[] { this.comboItem17, this.comboItem18, this.comboItem19, this.comboItem20, this.comboItem21, this.comboItem22, this.comboItem23, this.comboItem24 });
            this.cbxTimeLength.Name = "cbxTimeLength";
            this.comboItem17.Text = "5 s";
            this.comboItem18.Text = "10 s";
            this.comboItem19.Text = "15 s";
            this.comboItem20.Text = "20 s";
            this.comboItem21.Text = "30 s";
            this.comboItem22.Text = "60 s";
            this.comboItem23.Text = "90 s";
            this.comboItem24.Text = "120 s";
            // 
            // labelX2
            // 
            this.labelX2.Dock = DockStyle.Fill;
            this.labelX2.Name = "labelX2";
            this.labelX2.Text = "WAV length";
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
            // OrbitPlot
            // 
            this.OrbitPlot.Annotations.AddRange(new Annotation[] { this.AnnCenterGap, this.AnnAxisMajoris, this.AnnLabelAxisMajoris });
            this.OrbitPlot.Caption = "Orbit";
            this.OrbitPlot.Dock = DockStyle.Fill;
            this.OrbitPlot.Name = "OrbitPlot";
            this.OrbitPlot.Plots.AddRange(new ScatterPlot[] { this.scatterPlot1 });
            this.OrbitPlot.XAxes.AddRange(new XAxis[] { this.xAxis6 });
            this.OrbitPlot.YAxes.AddRange(new YAxis[] { this.yAxis6 });
            this.AnnCenterGap.Caption = "Center";
            this.AnnLabelAxisMajoris.Caption = "Major axis";
            this.scatterPlot1.LineColor = Color.Lime;
            this.scatterPlot1.XAxis = this.xAxis6;
            this.scatterPlot1.YAxis = this.yAxis6;
            this.xAxis6.Caption = "X [mils]";
            this.yAxis6.Caption = "Y [mils]";
            // 
            // tableLayoutPanel21
            // 
            this.tableLayoutPanel21.ColumnCount = 5;
            this.tableLayoutPanel21.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel21.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel21.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel21.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel21.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel21.Controls.Add(this.cBoxCh1, 0, 0);
            this.tableLayoutPanel21.Controls.Add(this.cBoxCh2, 1, 0);
            this.tableLayoutPanel21.Controls.Add(this.cBoxCh3, 2, 0);
            this.tableLayoutPanel21.Controls.Add(this.cBoxNone, 3, 0);
            this.tableLayoutPanel21.Controls.Add(this.cBoxAll, 4, 0);
            this.tableLayoutPanel21.Dock = DockStyle.Fill;
            this.tableLayoutPanel21.Name = "tableLayoutPanel21";
            this.tableLayoutPanel21.RowCount = 1;
            this.tableLayoutPanel21.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // cBoxCh1
            // 
            this.cBoxCh1.Checked = true;
            this.cBoxCh1.Dock = DockStyle.Fill;
            this.cBoxCh1.Name = "cBoxCh1";
            this.cBoxCh1.Text = "1X";
            this.cBoxCh1.Click += new System.EventHandler(this.cBoxCh1_Click);
            // 
            // cBoxCh2
            // 
            this.cBoxCh2.Dock = DockStyle.Fill;
            this.cBoxCh2.Name = "cBoxCh2";
            this.cBoxCh2.Text = "2X";
            this.cBoxCh2.Click += new System.EventHandler(this.cBoxCh2_Click);
            // 
            // cBoxCh3
            // 
            this.cBoxCh3.Dock = DockStyle.Fill;
            this.cBoxCh3.Name = "cBoxCh3";
            this.cBoxCh3.Text = "3X";
            this.cBoxCh3.Click += new System.EventHandler(this.cBoxCh3_Click);
            // 
            // cBoxNone
            // 
            this.cBoxNone.Dock = DockStyle.Fill;
            this.cBoxNone.Name = "cBoxNone";
            this.cBoxNone.Text = "None";
            this.cBoxNone.Click += new System.EventHandler(this.cBoxNone_Click);
            // 
            // cBoxAll
            // 
            this.cBoxAll.Dock = DockStyle.Fill;
            this.cBoxAll.Name = "cBoxAll";
            this.cBoxAll.Text = "All";
            this.cBoxAll.Click += new System.EventHandler(this.cBoxAll_Click);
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
            // frmOneProx
            // 
            this.ClientSize = new Size(1280, 800);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel13);
            this.Controls.Add(this.dgFFT);
            this.Controls.Add(this.dgConfigAnalysis);
            this.Name = "frmOneProx";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CaltaRix - One proximity pair";
            this.Load += new System.EventHandler(this.frmOneProx_Load);
            this.Shown += new System.EventHandler(this.frmOneProx_Shown);
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel21.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
