/*
 * Declares private delegate types on the frmOneProx form for void callbacks that take a single
 * double value or a single string.
 */
using System;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace CaltaRix
{
    public partial class frmOneProx : Form
    {
        #region Threading Delegate
        //Safe Threading Subs
        private delegate void SetTextCallback(double text);
        /// <summary>
        /// Has the same void shape as SetTextCallback, but its one argument is a string instead of
        /// a double.
        /// </summary>
        private delegate void SetTextCallbackT(string text);
        #endregion
    }
}
