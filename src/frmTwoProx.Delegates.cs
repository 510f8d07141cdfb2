/*
 * Adds to the frmTwoProx form a private delegate type that takes one double and returns nothing.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using NationalInstruments.Analysis.Math;
using System.Media;
using DevComponents.Editors;

namespace CaltaRix
{
    public partial class frmTwoProx : Form
    {
        private delegate void SetTextCallback(double text);
    }
}
