// Stand-in for DevComponents DotNetBar controls: thin subclasses of the WinForms controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eButtonColor { BlueWithBackground, Office2007WithBackground, Orange, Yellow, Blue, Magenta, Flat }

    public class ButtonX : Button
    {
        private static readonly Color[] colors =
        {
            Color.FromArgb(194, 217, 247), Color.FromArgb(221, 231, 238), Color.FromArgb(255, 199, 120), Color.FromArgb(255, 238, 150),
            Color.FromArgb(160, 196, 240), Color.FromArgb(232, 170, 232), SystemColors.Control
        };
        private eButtonColor colorTable;
        private bool isChecked;

        public ButtonX()
        {
            BackColor = colors[0];
        }
        public string OptionGroup { get; set; }
        public bool AutoCheckOnClick { get; set; }
        public eButtonColor ColorTable
        {
            get { return colorTable; }
            set { colorTable = value; BackColor = colors[(int)value]; }
        }
        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; Invalidate(); }
        }

        protected override void OnClick(EventArgs e)
        {
            bool grouped = !string.IsNullOrEmpty(OptionGroup);
            if (AutoCheckOnClick && grouped && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    ButtonX b = c as ButtonX;
                    if (b != null && b != this && b.OptionGroup == OptionGroup) b.Checked = false;
                }
            }
            if (AutoCheckOnClick) Checked = grouped || !Checked;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!isChecked) return;
            using (Pen pen = new Pen(Color.DarkOrange, 3)) e.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
        }
    }

    /// <summary>
    /// Adds nothing to Label, so DotNetBar's text markup and styling are not present in this stub.
    /// </summary>
    public class LabelX : Label
    {
    }

    public static class MessageBoxEx
    {
        /// <summary>
        /// Only stored: Show ignores it and opens a plain WinForms MessageBox, whereas DotNetBar's
        /// MessageBoxEx uses this flag for its glass style.
        /// </summary>
        public static bool EnableGlass { get; set; } = true;
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class SwitchButton : CheckBox
    {
        public SwitchButton()
        {
            Appearance = Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
            Text = "OFF";
        }
        public event EventHandler ValueChanged;
        public bool Value
        {
            get { return Checked; }
            set { Checked = value; }
        }
        protected override void OnCheckedChanged(EventArgs e)
        {
            Text = Checked ? "ON" : "OFF";
            base.OnCheckedChanged(e);
            ValueChanged?.Invoke(this, e);
        }
    }

    public class ComboBoxEx : ComboBox
    {
        public ComboBoxEx()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }

    public class ProgressBarX : ProgressBar
    {
    }

    public class DataGridViewX : DataGridView
    {
    }
}

namespace DevComponents.Editors
{
    public class ComboItem
    {
        public string Text { get; set; }
        public override string ToString() => Text;
    }

    public class IntegerInput : NumericUpDown
    {
        public IntegerInput()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }
        public new int Value
        {
            get { return (int)base.Value; }
            set { base.Value = value; }
        }
    }
}
