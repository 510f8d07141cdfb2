using System;
using System.Windows.Forms;

namespace CaltaRix
{
    static class Program
    {
        /// <summary>
        /// The start: frmDB, then each window hands over to the next; the loop ends with the last window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new frmDB().Show();
            Application.Idle += delegate
            {
                if (Application.OpenForms.Count == 0)
                    Application.ExitThread();
            };
            Application.Run();
        }
    }
}
