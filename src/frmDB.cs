/*
 * First window: it passes the database name and the gap and four-channel choices to the machine
 * list window, then closes itself.
 */
using System;
using System.Windows.Forms;

namespace CaltaRix
{
    public partial class frmDB : Form
    {
        public frmDB()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            frmMacSelection mac = new frmMacSelection(txtDB.Text.Trim(), chkUseGap.Checked, chkUse4Channel.Checked);
            mac.Show();
            // Main ends the message loop only when no form is open, so closing this form after
            // Show keeps the program running.
            Close();
        }

        private System.Windows.Forms.TextBox txtDB;
        private System.Windows.Forms.CheckBox chkUseGap;
        private System.Windows.Forms.CheckBox chkUse4Channel;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.ButtonX btnOK;

        private void InitializeComponent()
        {
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.txtDB = new System.Windows.Forms.TextBox();
            this.chkUseGap = new System.Windows.Forms.CheckBox();
            this.chkUse4Channel = new System.Windows.Forms.CheckBox();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(12, 15);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(120, 23);
            this.labelX1.Text = "Database (company)";
            // 
            // txtDB
            // 
            this.txtDB.Location = new System.Drawing.Point(140, 12);
            this.txtDB.Name = "txtDB";
            this.txtDB.Size = new System.Drawing.Size(200, 23);
            // 
            // chkUseGap
            // 
            this.chkUseGap.Location = new System.Drawing.Point(140, 45);
            this.chkUseGap.Name = "chkUseGap";
            this.chkUseGap.Size = new System.Drawing.Size(200, 23);
            this.chkUseGap.Text = "Use gap";
            // 
            // chkUse4Channel
            // 
            this.chkUse4Channel.Location = new System.Drawing.Point(140, 72);
            this.chkUse4Channel.Name = "chkUse4Channel";
            this.chkUse4Channel.Size = new System.Drawing.Size(200, 23);
            this.chkUse4Channel.Text = "4 channels (two pairs)";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(240, 105);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 28);
            this.btnOK.Text = "Open";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmDB
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(360, 145);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.txtDB);
            this.Controls.Add(this.chkUseGap);
            this.Controls.Add(this.chkUse4Channel);
            this.Controls.Add(this.btnOK);
            this.Name = "frmDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CaltaRix - Database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
