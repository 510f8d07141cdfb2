/*
 * Turns one two-channel recording into stored measurements, and also loads machine and point lists
 * from the SQL Server Express database. processWave reads the TDMS file, computes two amplitudes
 * per channel, writes each channel to a WAV file with WriteSamples, and adds one MeasureTable row
 * per channel with InsertMeasure. It relies on form state set elsewhere: connection, PointsTable,
 * currentIndex, database, Fe, CurrentSpeed, MID and Angle1/Angle2. At the end it deletes the TDMS
 * files and re-enables the buttons.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using NationalInstruments.Analysis.Math;
using NationalInstruments.Tdms;

namespace CaltaRix
{
    public partial class frmOneProx : Form
    {
        //Private function for getting machines from the database
        private DataTable GetMachines(string db)
        {
            DataTable table = new DataTable();
            // This uses its own local connection, not the shared connection field, so the database
            // name given in db can differ from the form's current one.
            SqlConnection connection01 = new SqlConnection("Initial Catalog = " + db + ";Data Source = .\\SQLEXPRESS;Persist Security Info=True;Integrated Security = True;");
            try
            {
                connection01.Open();
                SqlCommand cmd = new SqlCommand("SELECT MachineName, MachineID FROM MachineTable", connection01);
                // A timeout of 0 means the command waits with no limit.
                cmd.CommandTimeout = 0;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(table);
                connection01.Close();
            }
            catch (Exception ex)
            {
                // On any failure the error is shown and the table is still returned, empty or
                // partly filled, never null.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection01.Close();
            }
            return table;
        }

        public DataTable getMachinePoints(Guid MID)
        {
            // The shared DT field is replaced on each call, so callers holding an earlier table
            // keep their own copy.
            DT = new DataTable();
            try
            {
                connection.Open();
                // Because of the LEFT JOINs, a machine with no points still returns one row, with
                // null point and component columns.
                SqlCommand cmd1 = new SqlCommand("SELECT Machinetable.MachineName AS MacName, ComponentName AS ComName, PointName AS PtName, PointTable.PointID AS PtID, PointTable.ComponentID AS CompID, PointTable.PointNumber AS PtNum, PointTable.PointsOrder AS PtOrder, PointTable.TriaxConfig AS PtTriConfig, PointTable.SpeedRatio AS PtSpeedRatio   FROM MachineTable LEFT JOIN PointTable  on MachineTable.MachineName = PointTable.MachineName LEFT JOIN ComponentTable ON PointTable.ComponentID = ComponentTable.ComponentID  where Machinetable.MachineID=@MachineID order by PointNumber", connection);
                cmd1.Parameters.Add("@MachineID", SqlDbType.UniqueIdentifier).Value = MID;
                SqlDataAdapter AP = new SqlDataAdapter(cmd1);
                AP.Fill(DT);
                connection.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection.Close();
            }
            return DT;
        }

        void processWave()
        {
            // Reads the recording from a fixed TD1.tdms file in the start-up folder, using its
            // first channel group.
            TdmsFile TD1 = new TdmsFile(Application.StartupPath + "//TD1.tdms", new TdmsFileOptions(TdmsFileFormat.Version20, TdmsFileAccess.Read));
            TdmsChannelGroup tdmsChannelGroup1 = TD1.GetChannelGroups()[0];
            TdmsChannelCollection tdmsChannels1 = tdmsChannelGroup1.GetChannels();
            DataWav1 = tdmsChannelGroup1.GetAnalogWaveform<double>(tdmsChannels1[0]);
            DataWav2 = tdmsChannelGroup1.GetAnalogWaveform<double>(tdmsChannels1[1]);
            // The file is closed here so it can be deleted at the end of the method.
            TD1.Close();

            double[] ch1 = DataWav1.GetRawData();
            double[] ch2 = DataWav2.GetRawData();
            double Max1 = ArrayOperation.GetMax(ch1), Min1 = ArrayOperation.GetMin(ch1);
            double Max2 = ArrayOperation.GetMax(ch2), Min2 = ArrayOperation.GetMin(ch2);
            // Amp is the largest absolute sample and Amp1a is half the peak-to-peak. For example,
            // max 3 and min -5 give Amp 5 and Amp1a 4.
            double Amp1 = Math.Max(Math.Abs(Max1), Math.Abs(Min1));
            double Amp2 = Math.Max(Math.Abs(Max2), Math.Abs(Min2));
            double Amp1a = (Max1 - Min1) / 2;
            double Amp2a = (Max2 - Min2) / 2;

            DataRow point = PointsTable.Rows[currentIndex];
            DateTime d = DateTime.Now; // Measurement Time
            if (!Directory.Exists(Application.StartupPath + "\\Companies\\" + database + "\\TWF")) Directory.CreateDirectory(Application.StartupPath + "\\Companies\\" + database + "\\TWF");
            // Names hold the point name (point[2]), the long date and the time to the second. A
            // second run in the same second gets the same name and overwrites the file.
            string MeasPath = Application.StartupPath + "\\Companies\\" + database + "\\TWF" + "\\Pt-" + point[2] + "_Dir-Prox-1_date" + DateTime.Today.Date.ToLongDateString() + " " + d.Hour.ToString() + "h" + d.Minute.ToString() + "mn" + d.Second.ToString() + "s" + ".WAV";
            string MeasPath2 = Application.StartupPath + "\\Companies\\" + database + "\\TWF" + "\\Pt-" + point[2] + "_Dir-Prox-2_date" + DateTime.Today.Date.ToLongDateString() + " " + d.Hour.ToString() + "h" + d.Minute.ToString() + "mn" + d.Second.ToString() + "s" + ".WAV";
            WriteSamples(MeasPath, ch1, Amp1);
            WriteSamples(MeasPath2, ch2, Amp2);

            try
            {
                // Both inserts share one open connection and are not in a transaction, so if the
                // second one throws, the first row stays.
                connection.Open();
                InsertMeasure(3, point, d, MeasPath, Amp1, Amp1a, Angle1);
                InsertMeasure(4, point, d, MeasPath2, Amp2, Amp2a, Angle2);
                connection.Close();
            }
            catch (Exception myerror)
            {
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(myerror.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection.Close();
            }

            // The TDMS data and index files are removed only after both WAVs and both inserts have
            // been attempted.
            File.Delete(Application.StartupPath + "//TD1.tdms");
            File.Delete(Application.StartupPath + "//TD1.tdms_index");
            // Invoke runs enablingButtons on the form's thread, so this method can run on a worker
            // thread.
            this.Invoke((MethodInvoker)delegate { enablingButtons(); });
        }

        // One channel of the recording as a 16-bit WAV file, normalised by its peak
        private void WriteSamples(string path, double[] samples, double peak)
        {
            // Each sample becomes one 16-bit value, so the buffer needs two bytes per sample; 3
            // samples give 6 bytes.
            short[] shaArray = new short[samples.Length];
            byte[] buffer = new byte[samples.Length * 2];
            for (int I = 0; I < samples.Length; I++)
                shaArray[I] = (short)(samples[I] / peak * short.MaxValue);
            // BlockCopy copies the shorts' raw bytes in memory order, which on little-endian
            // hardware matches WAV PCM byte order.
            System.Buffer.BlockCopy(shaArray, 0, buffer, 0, buffer.Length);
            using (FileStream SignalChannel = new FileStream(path, FileMode.Create))
            {
                // The header is written before the data and is given the data byte count and Fe
                // rounded to an integer.
                WaveHeaderWriter.WriteHeader(SignalChannel, buffer.Length, 1, Convert.ToInt32(Fe));
                SignalChannel.Write(buffer, 0, buffer.Length);
            }
        }

        private void InsertMeasure(int Dir, DataRow point, DateTime d, string MeasPath, double Amp, double AmpA, double Angle)
        {
            // The caller must already have opened connection; this method neither opens nor closes
            // it.
            SqlCommand DBCommand = new SqlCommand("INSERT INTO MeasureTable (MeasureID,Dir,PointID,PointNumber,MachineName,MeasDate,MeasPath,Annotation,Fe,CorrectionFactor,ComponentID,Speed, PointName, CompName,PEAK,MachineID, Param1 ) values " +
                "(@MeasureID,@Dir,@PointID,@PointNumber,@MachineName,@MeasDate,@MeasPath,@Annotation,@Fe,@CorrectionFactor, @ComponentID, @Speed , @PointName, @CompName,@PEAK,@MachineID, @Param1 )", connection);
            // The new ID is also kept in the MeasureID field, so after processWave it holds the
            // second channel's row ID.
            DBCommand.Parameters.Add("@MeasureID", SqlDbType.UniqueIdentifier).Value = MeasureID = Guid.NewGuid();
            DBCommand.Parameters.Add("@Dir", SqlDbType.Int).Value = Dir;
            // new Guid throws FormatException if the column is null or not a GUID; processWave's
            // catch then shows the message.
            DBCommand.Parameters.Add("@PointID", SqlDbType.UniqueIdentifier).Value = new Guid(point[3].ToString());
            DBCommand.Parameters.Add("@PointNumber", SqlDbType.Int).Value = point[6].ToString();
            DBCommand.Parameters.Add("@MachineName", SqlDbType.NVarChar).Value = point[0].ToString();
            DBCommand.Parameters.Add("@MeasDate", SqlDbType.DateTime).Value = d;
            DBCommand.Parameters.Add("@MeasPath", SqlDbType.NVarChar).Value = MeasPath;
            DBCommand.Parameters.Add("@Annotation", SqlDbType.NVarChar).Value = "";
            DBCommand.Parameters.Add("@Fe", SqlDbType.Decimal).Value = Fe;
            DBCommand.Parameters.Add("@CorrectionFactor", SqlDbType.Real).Value = Amp;
            DBCommand.Parameters.Add("@ComponentID", SqlDbType.UniqueIdentifier).Value = new Guid(point[4].ToString());
            // Speed is stored as CurrentSpeed divided by 60, so 3000 gives 50.
            DBCommand.Parameters.Add("@Speed", SqlDbType.Decimal).Value = CurrentSpeed / 60;
            DBCommand.Parameters.Add("@PointName", SqlDbType.NVarChar).Value = point[2].ToString();
            DBCommand.Parameters.Add("@CompName", SqlDbType.NVarChar).Value = point[1].ToString();
            DBCommand.Parameters.Add("@MachineID", SqlDbType.UniqueIdentifier).Value = MID;
            DBCommand.Parameters.Add("@PEAK", SqlDbType.Decimal).Value = AmpA;
            DBCommand.Parameters.Add("@Param1", SqlDbType.Decimal).Value = Angle; // this is angle
            DBCommand.ExecuteNonQuery();
        }
    }
}
