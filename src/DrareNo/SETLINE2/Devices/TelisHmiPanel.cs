using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// The settings panel of a TELIS display: its tag, whether the display stays on and its
    /// contrast. It shows the values the HMI holds and follows their changes; a user change writes
    /// the setting, which the device's mapping sends.
    /// </summary>
    public class TelisHmiPanel : ConfigurationPanel
    {
        private readonly ZENRETIX_TELIS_Hmi hmi;
        private readonly TextBox tagTextBox = new TextBox();
        private readonly NumericUpDown displayContrastUpDown = new NumericUpDown();
        private readonly CheckBox maintainDisplayCheckBox = new CheckBox();

        /// <summary>
        /// True while the controls are set from the settings, so that nothing is written back.
        /// </summary>
        private bool showing;

        public TelisHmiPanel(ZENRETIX_TELIS_Hmi hmi)
        {
            this.hmi = hmi;
            Title = "Display";
            Size = new Size(330, 96);

            AddLabel("Tag", 11);
            // The device keeps 20 characters of the tag.
            tagTextBox.MaxLength = 20;
            tagTextBox.SetBounds(140, 8, 170, 20);
            tagTextBox.Validated += tagTextBox_Validated;
            tagTextBox.KeyDown += tagTextBox_KeyDown;

            AddLabel("Display contrast", 41);
            displayContrastUpDown.Minimum = hmi.DisplayContrastProperty.Minimum;
            displayContrastUpDown.Maximum = hmi.DisplayContrastProperty.Maximum;
            displayContrastUpDown.SetBounds(140, 38, 70, 20);
            displayContrastUpDown.ValueChanged += displayContrastUpDown_ValueChanged;

            maintainDisplayCheckBox.Text = "Maintain display";
            maintainDisplayCheckBox.SetBounds(140, 66, 170, 22);
            maintainDisplayCheckBox.CheckedChanged += maintainDisplayCheckBox_CheckedChanged;

            Controls.AddRange(new Control[] { tagTextBox, displayContrastUpDown, maintainDisplayCheckBox });

            ShowValues();
            hmi.TagProperty.PropertyChanged += setting_PropertyChanged;
            hmi.MaintainDisplayProperty.PropertyChanged += setting_PropertyChanged;
            hmi.DisplayContrastProperty.PropertyChanged += setting_PropertyChanged;
        }

        private void AddLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(8, top, 130, 20);
            Controls.Add(label);
        }

        private void ShowValues()
        {
            showing = true;
            try
            {
                tagTextBox.Text = hmi.TagProperty.Value ?? "";
                displayContrastUpDown.Value = hmi.DisplayContrastProperty.Value;
                maintainDisplayCheckBox.Checked = hmi.MaintainDisplayProperty.Value;
            }
            finally
            {
                showing = false;
            }
        }

        /// <summary>
        /// The settings change on the thread that reads the device; the controls follow on theirs.
        /// </summary>
        void setting_PropertyChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(setting_PropertyChanged), sender, e);
                return;
            }
            ShowValues();
        }

        /// <summary>
        /// The tag is written when the user leaves the box or presses Enter, and only when it
        /// changed.
        /// </summary>
        private void WriteTag()
        {
            if (tagTextBox.Text != (hmi.TagProperty.Value ?? ""))
                hmi.TagProperty.Write(tagTextBox.Text);
        }

        void tagTextBox_Validated(object sender, EventArgs e)
        {
            WriteTag();
        }

        void tagTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                WriteTag();
        }

        void displayContrastUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!showing)
                hmi.DisplayContrastProperty.Write(displayContrastUpDown.Value);
        }

        void maintainDisplayCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!showing)
                hmi.MaintainDisplayProperty.Write(maintainDisplayCheckBox.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                hmi.TagProperty.PropertyChanged -= setting_PropertyChanged;
                hmi.MaintainDisplayProperty.PropertyChanged -= setting_PropertyChanged;
                hmi.DisplayContrastProperty.PropertyChanged -= setting_PropertyChanged;
            }
            base.Dispose(disposing);
        }
    }
}
