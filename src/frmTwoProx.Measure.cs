/*
 * Loads the analysis configuration for the current point and fills the FFT grid from it. Looks up
 * a machine's ID by name. Turns the four channels stored in TD1.tdms into normalized WAV files,
 * one per channel, and adds one MeasureTable row for each file. Two channels belong to each of two
 * points. The methods share the form's connection, which each opens and closes itself, plus form
 * fields such as Fe, PointsTable, IndexPoint1/IndexPoint2 and the MeasureID fields. processWave
 * ends by deleting the temporary TDMS files and restoring the controls through enablingButtons.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using System.Xml.Linq;
using DevComponents.DotNetBar;
using NationalInstruments;
using NationalInstruments.Analysis.Math;
using NationalInstruments.Tdms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace CaltaRix
{
    public partial class frmTwoProx : Form
    {
        /// <summary>
        /// Reads the XML configuration named by the current point row, shows every AnalysisConfig
        /// entry in dgConfigAnalysis, and adds one dgFFT row for each entry whose type is FFT.
        /// </summary>
        void GetAnalyseConfig()
        {
            // Column 1 of the returned row supplies the configuration file name, without the .xml
            // extension.
            DataRow dr = PointTableRequete();
            var xelement = XDocument.Load(Application.StartupPath + "\\Resources\\" + "Configurations\\" + dr[1].ToString() + ".xml");
            // Each AnalysisConfig element must contain AnalysisID and col1 through col16. A
            // missing child makes Element return null, and reading Value then throws, which aborts
            // the whole load.
            var query1 = from c in xelement.Descendants("AnalysisConfig")
                         select new
                         {
                             AnalysisID = c.Element("AnalysisID").Value,
                             col1 = c.Element("col1").Value,
                             col2 = c.Element("col2").Value,
                             col3 = c.Element("col3").Value,
                             col4 = c.Element("col4").Value,
                             col5 = c.Element("col5").Value,
                             col6 = c.Element("col6").Value,
                             col7 = c.Element("col7").Value,
                             col8 = c.Element("col8").Value,
                             col9 = c.Element("col9").Value,
                             col10 = c.Element("col10").Value,
                             col11 = c.Element("col11").Value,
                             col12 = c.Element("col12").Value,
                             col13 = c.Element("col13").Value,
                             col14 = c.Element("col14").Value,
                             col15 = c.Element("col15").Value,
                             col16 = c.Element("col16").Value
                         };
            // The query is enumerated twice, once for the grid and once for ConvertToDataTable.
            // Both lists come from the same already-loaded XDocument, so they hold the same
            // entries.
            dgConfigAnalysis.DataSource = query1.ToList();
            dgConfigAnalysis2 = ConvertToDataTable(query1.ToList());

            // i walks the configuration grid rows, while l counts FFT entries found so far and so
            // indexes dgFFT. If three entries exist and only the second and third are FFT, they
            // land in dgFFT rows 0 and 1.
            for (int l = 0, i = 0; i < dgConfigAnalysis.Rows.Count; i++)
            {
                {
                    // for FFTs

                    if (dgConfigAnalysis[1, i].Value.ToString() == "FFT")
                    {
                        // Rows.Add appends at the end, so dgFFT[0, l] addresses the added row only
                        // when dgFFT held no rows before this loop.
                        dgFFT.Rows.Add();
                        // Column 7 of the configuration row is copied into the FFT grid's first
                        // column.
                        dgFFT[0, l].Value = dgConfigAnalysis[7, i].Value;
                        l++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the MachineID stored for the machine named in lblMachine. If the connection
        /// cannot open, it reports the error, ends the UI thread's message loop and returns
        /// Guid.Empty.
        /// </summary>
        Guid GetMacID()
        {
            try
            {
                // A SqlException here is caught below, but any other exception from Open goes to
                // the caller.
                connection.Open();
            }
            catch (SqlException SE)
            {
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(SE.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // ExitThread stops the current thread's message loop rather than returning to
                // normal flow, so callers receiving Guid.Empty are already on the way out.
                Application.ExitThread();
                return Guid.Empty;
            }
            // The name is passed as a parameter, so its text is never spliced into the SQL.
            SqlCommand command = new SqlCommand("select MachineID from MachineTable where MachineName=@MachineName", connection);
            command.Parameters.Add("@MachineName", SqlDbType.VarChar).Value = lblMachine.Text;

            try
            {
                // ExecuteScalar returns the first column of the first row. With no matching
                // machine it returns null and ToString throws, and a value that is not a GUID
                // makes the Guid constructor throw. Either exception reaches the caller.
                return new Guid(command.ExecuteScalar().ToString());
            }
            finally
            {
                // Runs whether the query succeeds or throws, so the connection is not left open
                // after a successful Open.
                connection.Close();
            }
        }

        /// <summary>
        /// Reads four channels from TD1.tdms and scales each to the range -1 to 1. Writes them as
        /// 16-bit WAV files, stores four MeasureTable rows for them, then deletes the temporary
        /// TDMS files and re-enables the controls on the UI thread.
        /// </summary>
        void processWave()
        {
            double Amp1, Amp2, Amp3, Amp4, Max1, Max2, Max3, Max4, Min1, Min2, Min3, Min4;

            // Opens TD1.tdms read-only. The file must hold at least one group, and its first group
            // must have at least four channels, or the indexers below throw.
            TdmsFile TD1 = new TdmsFile(Application.StartupPath + "//TD1.tdms", new TdmsFileOptions(TdmsFileFormat.Version20, TdmsFileAccess.Read));
            TdmsChannelGroupCollection tdmsChannelGroups1 = TD1.GetChannelGroups();
            TdmsChannelGroup tdmsChannelGroup1 = tdmsChannelGroups1[0];
            TdmsChannelCollection tdmsChannels1 = tdmsChannelGroup1.GetChannels();
            TdmsChannel tdmsChannel1 = tdmsChannels1[0];
            TdmsChannel tdmsChannel2 = tdmsChannels1[1];
            TdmsChannel tdmsChannel3 = tdmsChannels1[2];
            TdmsChannel tdmsChannel4 = tdmsChannels1[3];

            // The waveforms are kept in the DataWav fields, so other code in the form can reach
            // the last acquisition after this method returns.
            DataWav1 = tdmsChannelGroup1.GetAnalogWaveform<double>(tdmsChannel1);
            DataWav2 = tdmsChannelGroup1.GetAnalogWaveform<double>(tdmsChannel2);
            DataWav3 = tdmsChannelGroup1.GetAnalogWaveform<double>(tdmsChannel3);
            DataWav4 = tdmsChannelGroup1.GetAnalogWaveform<double>(tdmsChannel4);
            // The file is closed as soon as the waveforms are read. It is deleted near the end of
            // this method.
            TD1.Close();

            double[] ch1 = DataWav1.GetRawData();
            double[] nch1 = new double[ch1.Length];

            double[] ch2 = DataWav2.GetRawData();
            double[] nch2 = new double[ch2.Length];

            double[] ch3 = DataWav3.GetRawData();
            double[] nch3 = new double[ch3.Length];

            double[] ch4 = DataWav4.GetRawData();
            double[] nch4 = new double[ch4.Length];

            Max1 = ArrayOperation.GetMax(ch1);
            Min1 = ArrayOperation.GetMin(ch1);
            // Amp is the largest absolute sample, so dividing by it maps every sample into -1 to
            // 1. With Max1 = 2.0 and Min1 = -4.0, Amp1 is 4.0, so a sample of 2.0 becomes 0.5 and
            // -4.0 becomes -1.
            Amp1 = (Math.Max(Math.Abs(Max1), Math.Abs(Min1)));
            for (int I = 0; I < ch1.Length; I++)
            {
                nch1[I] = ch1[I] / Amp1;
            }

            Max2 = ArrayOperation.GetMax(ch2);
            Min2 = ArrayOperation.GetMin(ch2);
            Amp2 = (Math.Max(Math.Abs(Max2), Math.Abs(Min2)));
            for (int I = 0; I < ch2.Length; I++)
            {
                nch2[I] = ch2[I] / Amp2;
            }

            Max3 = ArrayOperation.GetMax(ch3);
            Min3 = ArrayOperation.GetMin(ch3);
            Amp3 = (Math.Max(Math.Abs(Max3), Math.Abs(Min3)));
            for (int I = 0; I < ch2.Length; I++)
            {
                nch3[I] = ch3[I] / Amp3;
            }

            Max4 = ArrayOperation.GetMax(ch4);
            Min4 = ArrayOperation.GetMin(ch4);
            Amp4 = (Math.Max(Math.Abs(Max4), Math.Abs(Min4)));
            for (int I = 0; I < ch2.Length; I++)
            {
                nch4[I] = ch4[I] / Amp4;
            }

            // Blocks scales with the sampling rate. With Fe = 2560 and samplesPerChannel = 1024 it
            // is 25600 / 1024 = 25.
            Blocks = (10 * Fe) / samplesPerChannel;
            // Nsamp is the sample count implied by the duration. With 25600 samples at Fe = 2560,
            // seconds is 10 and Nsamp is 25600, one short and two bytes per sample.
            double seconds = nch1.Length / Fe;
            int Nsamp = (int)(Fe * TimeSpan.FromSeconds(seconds).TotalSeconds);
            short[] shaArray = new short[Nsamp];
            short[] shaArray2 = new short[Nsamp];
            short[] shaArray3 = new short[Nsamp];
            short[] shaArray4 = new short[Nsamp];
            byte[] buffer = new byte[Nsamp * 2];
            byte[] buffer2 = new byte[Nsamp * 2];
            byte[] buffer3 = new byte[Nsamp * 2];
            byte[] buffer4 = new byte[Nsamp * 2];


            string MeasPath = "";
            string MeasPath2 = "";
            string MeasPath3 = "";
            string MeasPath4 = "";

            DateTime d = DateTime.Now; // Measurement Time
            // Files go under the company folder named by database, in a TWF subfolder that is
            // created on first use.
            if (!Directory.Exists(Application.StartupPath + "\\Companies\\" + database + "\\TWF")) Directory.CreateDirectory(Application.StartupPath + "\\Companies\\" + database + "\\TWF");
            // The name combines point, probe number, long date and an unpadded h/mn/s time.
            // ToLongDateString follows the current culture. Two recordings in the same second get
            // the same name, and FileMode.Create below replaces the earlier file.
            MeasPath = Application.StartupPath + "\\Companies\\" + database + "\\TWF" + "\\Pt-" + PointName1 + "_Dir-Prox-1_date" + DateTime.Today.Date.ToLongDateString() + " " + d.Hour.ToString() + "h" + d.Minute.ToString() + "mn" + d.Second.ToString() +
                  "s" + ".WAV";

            // Channels 1 and 2 are named after PointName1, and channels 3 and 4 after PointName2.
            MeasPath2 = Application.StartupPath + "\\Companies\\" + database + "\\TWF" + "\\Pt-" + PointName1 + "_Dir-Prox-2_date" + DateTime.Today.Date.ToLongDateString() + " " + d.Hour.ToString() + "h" + d.Minute.ToString() + "mn" + d.Second.ToString() +
                  "s" + ".WAV";

            MeasPath3 = Application.StartupPath + "\\Companies\\" + database + "\\TWF" + "\\Pt-" + PointName2 + "_Dir-Prox-1_date" + DateTime.Today.Date.ToLongDateString() + " " + d.Hour.ToString() + "h" + d.Minute.ToString() + "mn" + d.Second.ToString() +
                 "s" + ".WAV";

            MeasPath4 = Application.StartupPath + "\\Companies\\" + database + "\\TWF" + "\\Pt-" + PointName2 + "_Dir-Prox-2_date" + DateTime.Today.Date.ToLongDateString() + " " + d.Hour.ToString() + "h" + d.Minute.ToString() + "mn" + d.Second.ToString() +
                  "s" + ".WAV";

            FileStream SignalChannel0 = new FileStream(MeasPath, FileMode.Create);
            FileStream SignalChannel1 = new FileStream(MeasPath2, FileMode.Create);
            FileStream SignalChannel2 = new FileStream(MeasPath3, FileMode.Create);
            FileStream SignalChannel3 = new FileStream(MeasPath4, FileMode.Create);

            // The header is written first and receives the data byte count up front, so the sample
            // bytes written later must match buffer.Length.
            WaveHeaderWriter.WriteHeader(SignalChannel0, buffer.Length, 1, Convert.ToInt32(Fe));
            WaveHeaderWriter.WriteHeader(SignalChannel1, buffer2.Length, 1, Convert.ToInt32(Fe));
            WaveHeaderWriter.WriteHeader(SignalChannel2, buffer3.Length, 1, Convert.ToInt32(Fe));
            WaveHeaderWriter.WriteHeader(SignalChannel3, buffer4.Length, 1, Convert.ToInt32(Fe));

            // Multiplying the normalized value by 32767 keeps every sample inside the short range.
            // The cast truncates toward zero, so 0.5 gives 16383, not 16384.
            for (int I = 0; I < Nsamp; I++)
            {
                shaArray[I] = (short)(nch1[I] * short.MaxValue);
                shaArray2[I] = (short)(nch2[I] * short.MaxValue);
                shaArray3[I] = (short)(nch3[I] * short.MaxValue);
                shaArray4[I] = (short)(nch4[I] * short.MaxValue);
            }

            // BlockCopy copies raw bytes in the platform's byte order, which on little-endian
            // machines matches the little-endian samples WAV files hold.
            System.Buffer.BlockCopy(shaArray, 0, buffer, 0, buffer.Length);
            SignalChannel0.Write(buffer, 0, buffer.Length);
            SignalChannel0.Close();

            System.Buffer.BlockCopy(shaArray2, 0, buffer2, 0, buffer2.Length);
            SignalChannel1.Write(buffer2, 0, buffer2.Length);
            SignalChannel1.Close();

            System.Buffer.BlockCopy(shaArray3, 0, buffer3, 0, buffer3.Length);
            SignalChannel2.Write(buffer3, 0, buffer3.Length);
            SignalChannel2.Close();

            System.Buffer.BlockCopy(shaArray4, 0, buffer4, 0, buffer4.Length);
            SignalChannel3.Write(buffer4, 0, buffer4.Length);
            SignalChannel3.Close();

            // Each WAV file gets its own ID in a form field, so later code can refer to the four
            // rows just stored.
            MeasureID = Guid.NewGuid();

            // This PEAK value is half the peak-to-peak swing, unlike Amp1, which is the largest
            // absolute value. With Max1 = 2.0 and Min1 = -4.0, PEAK is 3.0 while Amp1 is 4.0.
            double Amp1a = (Max1 - Min1) / 2;

            double Amp2a = (Max2 - Min2) / 2;

            double Amp3a = (Max3 - Min3) / 2;

            double Amp4a = (Max4 - Min4) / 2;


            // The four inserts run one after another on one open connection with no transaction.
            // If one fails, rows already inserted stay, and the WAV files already exist in every
            // case.
            try
            {
                connection.Open();
                SqlDataAdapter MyCommand = new SqlDataAdapter();
                SqlCommand DBCommand = new SqlCommand("INSERT INTO MeasureTable (MeasureID,Dir,PointID,PointNumber,MachineName,MeasDate,MeasPath,Annotation,Fe,CorrectionFactor,ComponentID,Speed, PointName, CompName,PEAK,MachineID, Param1 ) values " +
                    "(@MeasureID,@Dir,@PointID,@PointNumber,@MachineName,@MeasDate,@MeasPath,@Annotation,@Fe,@CorrectionFactor, @ComponentID, @Speed , @PointName, @CompName,@PEAK,@MachineID, @Param1  )", connection);

                // Rows 1 and 2 describe the first point with Dir 3 and 4, and rows 3 and 4 repeat
                // this for the second point.
                DBCommand.Parameters.Add("@MeasureID", SqlDbType.UniqueIdentifier).Value = MeasureID;
                DBCommand.Parameters.Add("@Dir", SqlDbType.Int).Value = 3;
                // PointsTable columns used here are 2 for name, 3 for point ID, 4 for component ID
                // and 6 for point number. The ID columns must hold GUID text, or the Guid
                // constructor throws into the catch below.
                DBCommand.Parameters.Add("@PointID", SqlDbType.UniqueIdentifier).Value = new Guid(PointsTable.Rows[IndexPoint1][3].ToString());
                // The number is passed as a string to an Int parameter, so it must convert to an
                // integer when the command runs.
                DBCommand.Parameters.Add("@PointNumber", SqlDbType.Int).Value = PointsTable.Rows[IndexPoint1][6].ToString();
                DBCommand.Parameters.Add("@MachineName", SqlDbType.NVarChar).Value = lblMachine.Text;
                DBCommand.Parameters.Add("@MeasDate", SqlDbType.DateTime).Value = d;
                DBCommand.Parameters.Add("@MeasPath", SqlDbType.NVarChar).Value = MeasPath;
                DBCommand.Parameters.Add("@Annotation", SqlDbType.NVarChar).Value = "";
                DBCommand.Parameters.Add("@Fe", SqlDbType.Decimal).Value = Fe;
                // CorrectionFactor receives the divisor used in normalization, so a WAV sample
                // times Amp1 / 32767 approximates the original value.
                DBCommand.Parameters.Add("@CorrectionFactor", SqlDbType.Real).Value = (Amp1);
                DBCommand.Parameters.Add("@ComponentID", SqlDbType.UniqueIdentifier).Value = new Guid(PointsTable.Rows[IndexPoint1][4].ToString());
                // CurrentSpeed is divided by 60, so a speed of 1500 is stored as 25.
                DBCommand.Parameters.Add("@Speed", SqlDbType.Decimal).Value = CurrentSpeed / 60;
                DBCommand.Parameters.Add("@PointName", SqlDbType.NVarChar).Value = PointsTable.Rows[IndexPoint1][2].ToString();
                DBCommand.Parameters.Add("@CompName", SqlDbType.NVarChar).Value = "";
                DBCommand.Parameters.Add("@MachineID", SqlDbType.UniqueIdentifier).Value = MID;
                DBCommand.Parameters.Add("@PEAK", SqlDbType.Decimal).Value = Amp1a;
                // Param1 takes the angle for this point and probe from the matching form field.
                DBCommand.Parameters.Add("@Param1", SqlDbType.Decimal).Value = Angle1_1stPointGlobal; // this is angle 
                MyCommand.InsertCommand = DBCommand;
                MyCommand.InsertCommand.ExecuteNonQuery();

                /////////////

                MeasureID2 = Guid.NewGuid();

                // A new adapter and command are built for each insert, so no parameter from the
                // previous row is carried over.
                MyCommand = new SqlDataAdapter();
                DBCommand = new SqlCommand("INSERT INTO MeasureTable (MeasureID,Dir,PointID,PointNumber,MachineName,MeasDate,MeasPath,Annotation,Fe,CorrectionFactor,ComponentID,Speed, PointName, CompName,PEAK,MachineID, Param1 ) values " +
                    "(@MeasureID,@Dir,@PointID,@PointNumber,@MachineName,@MeasDate,@MeasPath,@Annotation,@Fe,@CorrectionFactor, @ComponentID, @Speed , @PointName, @CompName,@PEAK,@MachineID, @Param1)", connection);

                DBCommand.Parameters.Add("@MeasureID", SqlDbType.UniqueIdentifier).Value = MeasureID2;
                DBCommand.Parameters.Add("@Dir", SqlDbType.Int).Value = 4;
                DBCommand.Parameters.Add("@PointID", SqlDbType.UniqueIdentifier).Value = new Guid(PointsTable.Rows[IndexPoint1][3].ToString());
                DBCommand.Parameters.Add("@PointNumber", SqlDbType.Int).Value = PointsTable.Rows[IndexPoint1][6].ToString();
                DBCommand.Parameters.Add("@MachineName", SqlDbType.NVarChar).Value = lblMachine.Text;
                DBCommand.Parameters.Add("@MeasDate", SqlDbType.DateTime).Value = d;
                DBCommand.Parameters.Add("@MeasPath", SqlDbType.NVarChar).Value = MeasPath2;
                DBCommand.Parameters.Add("@Annotation", SqlDbType.NVarChar).Value = "";
                DBCommand.Parameters.Add("@Fe", SqlDbType.Decimal).Value = Fe;
                DBCommand.Parameters.Add("@CorrectionFactor", SqlDbType.Real).Value = (Amp2);
                DBCommand.Parameters.Add("@ComponentID", SqlDbType.UniqueIdentifier).Value = new Guid(PointsTable.Rows[IndexPoint1][4].ToString());
                DBCommand.Parameters.Add("@Speed", SqlDbType.Decimal).Value = CurrentSpeed / 60;
                DBCommand.Parameters.Add("@PointName", SqlDbType.NVarChar).Value = PointsTable.Rows[IndexPoint1][2].ToString();
                DBCommand.Parameters.Add("@CompName", SqlDbType.NVarChar).Value = "";
                DBCommand.Parameters.Add("@MachineID", SqlDbType.UniqueIdentifier).Value = MID;
                DBCommand.Parameters.Add("@PEAK", SqlDbType.Decimal).Value = Amp2a;
                DBCommand.Parameters.Add("@Param1", SqlDbType.Decimal).Value = Angle2_1stPointGlobal;
                MyCommand.InsertCommand = DBCommand;
                MyCommand.InsertCommand.ExecuteNonQuery();

                // Third row: second point, Dir 3, with PointName2's first-probe file.
                MeasureID3 = Guid.NewGuid();
                MyCommand = new SqlDataAdapter();
                DBCommand = new SqlCommand("INSERT INTO MeasureTable (MeasureID,Dir,PointID,PointNumber,MachineName,MeasDate,MeasPath,Annotation,Fe,CorrectionFactor,ComponentID,Speed, PointName, CompName,PEAK,MachineID, Param1 ) values " +
                    "(@MeasureID,@Dir,@PointID,@PointNumber,@MachineName,@MeasDate,@MeasPath,@Annotation,@Fe,@CorrectionFactor, @ComponentID, @Speed , @PointName, @CompName,@PEAK,@MachineID, @Param1 )", connection);

                DBCommand.Parameters.Add("@MeasureID", SqlDbType.UniqueIdentifier).Value = MeasureID3;
                DBCommand.Parameters.Add("@Dir", SqlDbType.Int).Value = 3;
                DBCommand.Parameters.Add("@PointID", SqlDbType.UniqueIdentifier).Value = new Guid(PointsTable.Rows[IndexPoint2][3].ToString());
                DBCommand.Parameters.Add("@PointNumber", SqlDbType.Int).Value = PointsTable.Rows[IndexPoint2][6].ToString();
                DBCommand.Parameters.Add("@MachineName", SqlDbType.NVarChar).Value = lblMachine.Text;
                DBCommand.Parameters.Add("@MeasDate", SqlDbType.DateTime).Value = d;
                DBCommand.Parameters.Add("@MeasPath", SqlDbType.NVarChar).Value = MeasPath3;
                DBCommand.Parameters.Add("@Annotation", SqlDbType.NVarChar).Value = "";
                DBCommand.Parameters.Add("@Fe", SqlDbType.Decimal).Value = Fe;
                DBCommand.Parameters.Add("@CorrectionFactor", SqlDbType.Real).Value = (Amp3);
                DBCommand.Parameters.Add("@ComponentID", SqlDbType.UniqueIdentifier).Value = new Guid(PointsTable.Rows[IndexPoint2][4].ToString());
                DBCommand.Parameters.Add("@Speed", SqlDbType.Decimal).Value = CurrentSpeed / 60;
                DBCommand.Parameters.Add("@PointName", SqlDbType.NVarChar).Value = PointsTable.Rows[IndexPoint2][2].ToString();
                DBCommand.Parameters.Add("@CompName", SqlDbType.NVarChar).Value = "";
                DBCommand.Parameters.Add("@MachineID", SqlDbType.UniqueIdentifier).Value = MID;
                DBCommand.Parameters.Add("@PEAK", SqlDbType.Decimal).Value = Amp3a;
                DBCommand.Parameters.Add("@Param1", SqlDbType.Decimal).Value = Angle1_2ndPointGlobal;
                MyCommand.InsertCommand = DBCommand;
                MyCommand.InsertCommand.ExecuteNonQuery();


                // Fourth row: second point, Dir 4, with PointName2's second-probe file.
                MeasureID4 = Guid.NewGuid();
                MyCommand = new SqlDataAdapter();
                DBCommand = new SqlCommand("INSERT INTO MeasureTable (MeasureID,Dir,PointID,PointNumber,MachineName,MeasDate,MeasPath,Annotation,Fe,CorrectionFactor,ComponentID,Speed, PointName, CompName,PEAK,MachineID, Param1 ) values " +
                    "(@MeasureID,@Dir,@PointID,@PointNumber,@MachineName,@MeasDate,@MeasPath,@Annotation,@Fe,@CorrectionFactor, @ComponentID, @Speed , @PointName, @CompName,@PEAK,@MachineID, @Param1)", connection);

                DBCommand.Parameters.Add("@MeasureID", SqlDbType.UniqueIdentifier).Value = MeasureID4;
                DBCommand.Parameters.Add("@Dir", SqlDbType.Int).Value = 4;
                DBCommand.Parameters.Add("@PointID", SqlDbType.UniqueIdentifier).Value = new Guid(PointsTable.Rows[IndexPoint2][3].ToString());
                DBCommand.Parameters.Add("@PointNumber", SqlDbType.Int).Value = PointsTable.Rows[IndexPoint2][6].ToString();
                DBCommand.Parameters.Add("@MachineName", SqlDbType.NVarChar).Value = lblMachine.Text;
                DBCommand.Parameters.Add("@MeasDate", SqlDbType.DateTime).Value = d;
                DBCommand.Parameters.Add("@MeasPath", SqlDbType.NVarChar).Value = MeasPath4;
                DBCommand.Parameters.Add("@Annotation", SqlDbType.NVarChar).Value = "";
                DBCommand.Parameters.Add("@Fe", SqlDbType.Decimal).Value = Fe;
                DBCommand.Parameters.Add("@CorrectionFactor", SqlDbType.Real).Value = (Amp4);
                DBCommand.Parameters.Add("@ComponentID", SqlDbType.UniqueIdentifier).Value = new Guid(PointsTable.Rows[IndexPoint2][4].ToString());
                DBCommand.Parameters.Add("@Speed", SqlDbType.Decimal).Value = CurrentSpeed / 60;
                DBCommand.Parameters.Add("@PointName", SqlDbType.NVarChar).Value = PointsTable.Rows[IndexPoint2][2].ToString();
                DBCommand.Parameters.Add("@CompName", SqlDbType.NVarChar).Value = "";
                DBCommand.Parameters.Add("@MachineID", SqlDbType.UniqueIdentifier).Value = MID;
                DBCommand.Parameters.Add("@PEAK", SqlDbType.Decimal).Value = Amp4a;
                DBCommand.Parameters.Add("@Param1", SqlDbType.Decimal).Value = Angle2_2ndPointGlobal;
                MyCommand.InsertCommand = DBCommand;
                MyCommand.InsertCommand.ExecuteNonQuery();


                // This Close runs only when all four inserts succeed. The catch closes the
                // connection on failure.
                connection.Close();
            }
            catch (Exception myerror)
            {
                // Errors are shown to the user and not rethrown, so the method goes on to delete
                // the TDMS files and re-enable the controls either way.
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(myerror.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection.Close();
            }


            bool SingleProx = false;
            try
            {
                if (Properties.Settings.Default.SingleProx.Equals("true")) SingleProx = true;
            }
            catch
            {
                SingleProx = false;
            }


            // Deletes the raw and index files of TD1 through TD5. File.Delete does not throw when
            // a file is absent.
            File.Delete(Application.StartupPath + "//TD1.tdms");
            File.Delete(Application.StartupPath + "//TD1.tdms_index");
            File.Delete(Application.StartupPath + "//TD2.tdms");
            File.Delete(Application.StartupPath + "//TD2.tdms_index");
            File.Delete(Application.StartupPath + "//TD3.tdms");
            File.Delete(Application.StartupPath + "//TD3.tdms_index");
            File.Delete(Application.StartupPath + "//TD4.tdms");
            File.Delete(Application.StartupPath + "//TD4.tdms_index");
            File.Delete(Application.StartupPath + "//TD5.tdms");
            File.Delete(Application.StartupPath + "//TD5.tdms_index");
            // Invoke runs enablingButtons on the form's UI thread and waits for it to finish, so
            // this also works when processWave runs on another thread.
            this.Invoke(
                (MethodInvoker)delegate
                {
                    enablingButtons();

                });


        }

        /// <summary>
        /// Hides the status message, restores the record button's color and enabled state, enables
        /// the card switch button and clears the progress bar text. Each change is made through
        /// Invoke on the UI thread.
        /// </summary>
        void enablingButtons()
        {
            // Each Invoke blocks until its delegate finishes on the UI thread, so the five changes
            // happen in the order written. When called from the UI thread, Invoke runs the
            // delegate right away.
            this.Invoke(
               (MethodInvoker)delegate
               {
                   lblMsg.Visible = false;
               });

            this.Invoke(
                 (MethodInvoker)delegate
                 {
                     btnRecord.ColorTable = eButtonColor.BlueWithBackground;
                 });
            this.Invoke(
                 (MethodInvoker)delegate
                 {
                     btnRecord.Enabled = true;
                 });
            this.Invoke(
                (MethodInvoker)delegate
                {
                    btnSwitchCard.Enabled = true;
                });
            this.Invoke(
                (MethodInvoker)delegate
                {
                    progressBarX1.Text = "";
                });
        }
    }
}
