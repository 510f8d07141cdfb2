/*
 * Lists the machines of the chosen database and opens the probe window for the one picked. On
 * load, the names and IDs from MachineTable on the local SQLEXPRESS instance fill DtMac. The list
 * shows the names in the same order as the rows, so a list index is also a row index. Opening a
 * machine passes on the database, the name, the ID and both choices, then closes this form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CaltaRix
{
    public partial class frmMacSelection : Form
    {
        private string _DB;
        private bool _UseGap;
        private bool _Use4Channel;
        private DataTable DtMac = new DataTable();

        public frmMacSelection(string _database, bool UseGap, bool Use4Channel)
        {
            _DB = _database;
            _UseGap = UseGap;
            _Use4Channel = Use4Channel;
            InitializeComponent();
        }

        private void frmMacSelection_Load(object sender, EventArgs e)
        {
            SqlConnection connection = new SqlConnection("Initial Catalog = " + _DB + ";Data Source = .\\SQLEXPRESS;Persist Security Info=True;Integrated Security = True;");
            try
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("SELECT MachineName, MachineID FROM MachineTable ORDER BY MachineName", connection);
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(DtMac);
                connection.Close();
            }
            catch (SqlException errorException)
            {
                // If Open or Fill fails, the message is shown and loading goes on with whatever
                // rows DtMac holds, possibly none.
                connection.Close();
                DevComponents.DotNetBar.MessageBoxEx.EnableGlass = false;
                DevComponents.DotNetBar.MessageBoxEx.Show(errorException.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            foreach (DataRow row in DtMac.Rows)
                lstMachines.Items.Add(row[0].ToString());
            lblDB.Text = _DB;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, as after a double-click on an empty list,
            // and then nothing opens.
            if (lstMachines.SelectedIndex < 0)
                return;
            DataRow row = DtMac.Rows[lstMachines.SelectedIndex];
            Form screen;
            // Four channels pick the two-pair window, otherwise the single-pair one. row[1] is
            // cast to Guid, which throws unless MachineID holds uniqueidentifier values.
            if (_Use4Channel)
                screen = new frmTwoProx(_DB, row[0].ToString(), true, _UseGap, _Use4Channel, (Guid)row[1]);
            else
                screen = new frmOneProx(_DB, row[0].ToString(), true, _UseGap, _Use4Channel, (Guid)row[1]);
            screen.Show();
            Close();
        }

        private DevComponents.DotNetBar.LabelX lblDB;
        private System.Windows.Forms.ListBox lstMachines;
        private DevComponents.DotNetBar.ButtonX btnOpen;

        private void InitializeComponent()
        {
            this.lblDB = new DevComponents.DotNetBar.LabelX();
            this.lstMachines = new System.Windows.Forms.ListBox();
            this.btnOpen = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // lblDB
            // 
            this.lblDB.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDB.Name = "lblDB";
            this.lblDB.Size = new System.Drawing.Size(360, 24);
            // 
            // lstMachines
            // 
            this.lstMachines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMachines.Name = "lstMachines";
            this.lstMachines.DoubleClick += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(360, 30);
            this.btnOpen.Text = "Open machine";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // frmMacSelection
            // 
            this.ClientSize = new System.Drawing.Size(360, 300);
            this.Controls.Add(this.lstMachines);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.lblDB);
            this.Name = "frmMacSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CaltaRix - Machines";
            this.Load += new System.EventHandler(this.frmMacSelection_Load);
            this.ResumeLayout(false);
        }
    }
}
