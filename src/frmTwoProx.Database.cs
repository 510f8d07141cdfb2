/*
 * Database lookups and control handlers for the form, all sharing the form's single `connection`
 * field, which each query opens and closes itself. The two `getMachinePoints` overloads load a
 * machine's points into the shared `DT` field and also return it. `GetPlantName` and `GetSiteName`
 * each return the first column of the first matching row, or an empty string when nothing matches.
 * The remaining handlers start or stop the `ainSS` acquisition, or close the form, optionally
 * opening the machine selection form first.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Net.Mail;
using System.Data.SqlClient;

using NationalInstruments;
using NationalInstruments.Analysis.SpectralMeasurements;
using NationalInstruments.Analysis.Math;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;

using OpenLayers.Base;

using System.Runtime.InteropServices;


using DevComponents.DotNetBar;


namespace CaltaRix
{
    public partial class frmTwoProx : Form
    {
        /// <summary>
        /// Looks up the machine by ID, but points are joined on MachineName, so points are found
        /// through the machine's name. Because of the LEFT JOINs, a machine with no points still
        /// returns one row whose point and component columns are null. Rows are sorted by
        /// PointNumber.
        /// </summary>
        public DataTable getMachinePoints(Guid MID)
        {
            // `DT` is replaced on every call, so a table returned earlier is no longer the one
            // held in the field.
            DT = new DataTable();
            try
            {
                connection.Open();
                SqlCommand cmd1 = new SqlCommand("SELECT Machinetable.MachineName AS MacName, ComponentName AS ComName, PointName AS PtName, PointTable.PointID AS PtID, PointTable.ComponentID AS CompID, PointTable.PointNumber AS PtNum, PointTable.PointsOrder AS PtOrder, PointTable.TriaxConfig AS PtTriConfig, PointTable.SpeedRatio AS PtSpeedRatio   FROM MachineTable LEFT JOIN PointTable  on MachineTable.MachineName = PointTable.MachineName LEFT JOIN ComponentTable ON PointTable.ComponentID = ComponentTable.ComponentID  where Machinetable.MachineID=@MachineID order by PointNumber", connection);
                cmd1.Parameters.Add("@MachineID", SqlDbType.UniqueIdentifier).Value = MID;

                SqlDataAdapter AP = new SqlDataAdapter(cmd1);
                AP.Fill(DT);
                connection.Close();
                return DT;
            }
            catch (Exception ex)
            {
                // On any failure the error is shown and the empty (or partly filled) table is
                // returned instead of throwing, so callers must handle zero rows.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection.Close();
                return DT;
            }
        }

        /// <summary>
        /// Same query as the Guid overload, except it filters on MachineName, so `MAC` must match
        /// the stored name.
        /// </summary>
        public DataTable getMachinePoints(string MAC)
        {
            DT = new DataTable();
            try
            {
                connection.Open();

                SqlCommand cmd1 = new SqlCommand("SELECT Machinetable.MachineName AS MacName, ComponentName AS ComName, PointName AS PtName, PointTable.PointID AS PtID, PointTable.ComponentID AS CompID, PointTable.PointNumber AS PtNum, PointTable.PointsOrder AS PtOrder, PointTable.TriaxConfig AS PtTriConfig, PointTable.SpeedRatio AS PtSpeedRatio   FROM MachineTable LEFT JOIN PointTable  on MachineTable.MachineName = PointTable.MachineName LEFT JOIN ComponentTable ON PointTable.ComponentID = ComponentTable.ComponentID  where Machinetable.MachineName=@MacName order by PointNumber", connection);
                cmd1.Parameters.Add("@MacName", SqlDbType.VarChar).Value = MAC;
               
                SqlDataAdapter AP = new SqlDataAdapter(cmd1);
                AP.Fill(DT);
                connection.Close();
                return DT;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                connection.Close();
                return DT;
            }
        }

        private string GetPlantName(string DepName)
        {
            DataTable dt = new DataTable();

            try
            {
                connection.Open();
                SqlCommand cmd1 = new SqlCommand("select PlantName from DepTable  where DepName=@DepName", connection);
                // A timeout of 0 lets the query wait with no time limit.
                cmd1.CommandTimeout = 0;
                cmd1.Parameters.Add("@DepName", SqlDbType.VarChar).Value = DepName;
                SqlDataAdapter AP = new SqlDataAdapter(cmd1);
                AP.Fill(dt);
                connection.Close();


            }
            catch (SqlException ex)
            {
                connection.Close();
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // ExitThread does not stop this method, so execution continues to the return
                // below.
                Application.ExitThread();
            }

            // Example: if two rows match, only the first row's PlantName is returned.
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Its input can be the value returned by GetPlantName. It follows the same pattern:
        /// unlimited timeout, first row only, and an empty string when nothing matches.
        /// </summary>
        private string GetSiteName(string PlantName)
        {
            DataTable dt = new DataTable();

            try
            {
                connection.Open();
                SqlCommand cmd1 = new SqlCommand("select SiteName from PlantTable  where PlantName=@PlantName", connection);
                cmd1.CommandTimeout = 0;
                cmd1.Parameters.Add("@PlantName", SqlDbType.VarChar).Value = PlantName;
                SqlDataAdapter AP = new SqlDataAdapter(cmd1);
                AP.Fill(dt);
                connection.Close();


            }
            catch (SqlException ex)
            {
                connection.Close();
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.ExitThread();
            }

            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Turning the switch off stops `ainSS`. Turning it on starts `ainSS`.
        /// </summary>
        private void btnSwitchCard_ValueChanged(object sender, EventArgs e)
        {

            if (btnSwitchCard.Value == false)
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
                    // If the start fails, the switch is set back to off so it matches the stopped
                    // card.
                    btnSwitchCard.Value = false;
                }
            }

            
        }

        private void buttonX1_Click_1(object sender, EventArgs e)
        {
            this.Close();
           
        }



        private void btnMachine__Click(object sender, EventArgs e)
        {
            try
            {

                // Errors from Stop or Dispose are ignored, so the handler always goes on to open
                // the selection form. This includes the case where the acquisition is already
                // stopped or disposed.
                ainSS.Stop();
                ainSS.Dispose();
            }
            catch
            {
            }
           
           
            // The stored `_DB`, `_UseGap` and `_Use4Channel` settings are passed to the selection
            // form. It is shown before this form closes.
            frmMacSelection mac = new frmMacSelection(_DB,_UseGap,_Use4Channel);
            mac.Show();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // `components` is disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
