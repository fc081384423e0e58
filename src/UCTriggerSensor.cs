/*
 * A WinForms user control that shows one sensor's name and lets the user set a low and a high
 * pressure alarm threshold, each with an on/off toggle. SetSensor fills the label and, when a
 * prior record is passed, the toggles and text boxes. The CheckedChanged handlers keep each
 * toggle's image (index 0 off, 1 on) in step with its state and copy the state into the held
 * record. GetTriggered needs SetSensor to have run first, because it reads the sensor's serial,
 * and it builds a new record from the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenroZa
{
    public class UCTriggerSensor : UserControl
    {
        private CSensor mSensor;
        private Label lblSensor;
        private Panel pnlBack;
        private TextBox txtLowPresAlarm;
        private TextBox txtHighPresAlarm;
        private ImageList imageList1;
        private CheckBox chkAlarmLow;
        private CheckBox chkAlarmHigh;
        private Label label1;
        private Label label5;
        /// <summary>
        /// Record that the toggle handlers write flags into; GetTriggered replaces it with a new
        /// instance.
        /// </summary>
        private CTriggered t = new CTriggered();
        private IContainer components = null;

        public UCTriggerSensor()
        {
            InitializeComponent();
            // Index 0 is the image keyed "unchecked_light2.png", so both toggles start out looking
            // off.
            chkAlarmHigh.ImageIndex = 0;
            chkAlarmLow.ImageIndex = 0;

        }

        public void SetSensor(CSensor l_Sensor, CTriggered tr)
        {
            mSensor = l_Sensor;
            // Only null falls back to SensorName, so an empty new name still replaces the original
            // name on the label.
            lblSensor.Text = mSensor.SensorNewName == null ? mSensor.SensorName : mSensor.SensorNewName;
            t.SensorName = lblSensor.Text;
            t.SensorSerial = mSensor.SensorSerialCode;
            // With a null record, the controls keep the designer defaults: both toggles off, and
            // thresholds "5" and "-5".
            if (tr != null)
            {
                // Setting Checked to a new value raises CheckedChanged, which already sets the
                // image and flag. The blocks below also set the image when the value does not
                // change.
                chkAlarmHigh.Checked = tr.bMax;
                chkAlarmLow.Checked = tr.bMin;
                // ToString formats with the current culture, and so does double.Parse in
                // GetTriggered, so the values round-trip under the same culture.
                txtHighPresAlarm.Text = tr.MaxPres.ToString();
                txtLowPresAlarm.Text = tr.MinPres.ToString();

                try
                {
                    if (chkAlarmHigh.Checked)
                        chkAlarmHigh.ImageIndex = 1;
                    else
                        chkAlarmHigh.ImageIndex = 0;
                }
                catch { }

                try
                {
                    if (chkAlarmLow.Checked)
                        chkAlarmLow.ImageIndex = 1;
                    else
                        chkAlarmLow.ImageIndex = 0;
                }
                catch { }


            }
        }


        private void chkAlarmLow_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkAlarmLow.Checked)
                    chkAlarmLow.ImageIndex = 1;
                else
                    chkAlarmLow.ImageIndex = 0;
            }
            catch { }
            t.bMin = chkAlarmLow.Checked;
        }
        private void chkAlarmHigh_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkAlarmHigh.Checked)
                    chkAlarmHigh.ImageIndex = 1;
                else
                    chkAlarmHigh.ImageIndex = 0;
            }
            catch { }
            t.bMax = chkAlarmHigh.Checked;
        }

        public CTriggered GetTriggered()
        {
            // A fresh record is built here, so sensor name and flags come from the controls and
            // the serial from the sensor.
            t = new CTriggered();
            t.bMax = chkAlarmHigh.Checked;
            t.SensorName = lblSensor.Text;
            // mSensor is only set by SetSensor, so that call must come first.
            t.SensorSerial = mSensor.SensorSerialCode;
            t.bMin = chkAlarmLow.Checked;
            // Parse throws FormatException on empty or non-numeric text such as "abc". Text "5"
            // gives 5.0.
            t.MaxPres = double.Parse(txtHighPresAlarm.Text);
            t.MinPres = double.Parse(txtLowPresAlarm.Text);
            return t;
        }



        #region Diese Methoden sind NEU und dienen zum korrekten Disposen des UserControls


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            try
            {
                // Removes child controls after the base dispose has disposed them.
                this.Controls.Clear();                  // UserControl soll alle Controls entfernen lassen
            }
            catch { };
        }



        #endregion Diese Methoden sind NEU und dienen zum korrekten (?) Disposen des UserControls


        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UCTriggerSensor));
            this.lblSensor = new Label();
            this.pnlBack = new Panel();
            this.label1 = new Label();
            this.label5 = new Label();
            this.chkAlarmHigh = new CheckBox();
            this.imageList1 = new ImageList(this.components);
            this.chkAlarmLow = new CheckBox();
            this.txtHighPresAlarm = new TextBox();
            this.txtLowPresAlarm = new TextBox();
            this.pnlBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSensor
            // 
            this.lblSensor.BorderStyle = BorderStyle.FixedSingle;
            this.lblSensor.Dock = DockStyle.Top;
            this.lblSensor.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSensor.ForeColor = Color.White;
            this.lblSensor.Location = new Point(0, 0);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Size = new Size(350, 32);
            this.lblSensor.TabIndex = 3;
            this.lblSensor.Text = "Sensor XXX";
            this.lblSensor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = Color.FromArgb(26, 36, 46);
            this.pnlBack.Controls.Add(this.label1);
            this.pnlBack.Controls.Add(this.label5);
            this.pnlBack.Controls.Add(this.chkAlarmHigh);
            this.pnlBack.Controls.Add(this.chkAlarmLow);
            this.pnlBack.Controls.Add(this.txtHighPresAlarm);
            this.pnlBack.Controls.Add(this.txtLowPresAlarm);
            this.pnlBack.Controls.Add(this.lblSensor);
            this.pnlBack.Dock = DockStyle.Fill;
            this.pnlBack.Location = new Point(2, 2);
            this.pnlBack.Margin = new Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new Size(350, 103);
            this.pnlBack.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 10F);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(7, 72);
            this.label1.Name = "label1";
            this.label1.Size = new Size(139, 16);
            this.label1.TabIndex = 56;
            this.label1.Text = "High Pressure (bars)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Arial", 10F);
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(7, 43);
            this.label5.Name = "label5";
            this.label5.Size = new Size(136, 16);
            this.label5.TabIndex = 55;
            this.label5.Text = "Low Pressure (bars)";
            // 
            // chkAlarmHigh
            // 
            this.chkAlarmHigh.Appearance = Appearance.Button;
            this.chkAlarmHigh.FlatAppearance.BorderColor = Color.FromArgb(32, 43, 56);
            this.chkAlarmHigh.FlatAppearance.CheckedBackColor = Color.FromArgb(32, 43, 56);
            this.chkAlarmHigh.FlatAppearance.MouseDownBackColor = Color.FromArgb(32, 43, 56);
            this.chkAlarmHigh.FlatAppearance.MouseOverBackColor = Color.FromArgb(26, 36, 46);
            this.chkAlarmHigh.FlatStyle = FlatStyle.Flat;
            this.chkAlarmHigh.ImageList = this.imageList1;
            this.chkAlarmHigh.Location = new Point(219, 70);
            this.chkAlarmHigh.Name = "chkAlarmHigh";
            this.chkAlarmHigh.Size = new Size(25, 23);
            this.chkAlarmHigh.TabIndex = 54;
            this.chkAlarmHigh.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.chkAlarmHigh.UseVisualStyleBackColor = true;
            this.chkAlarmHigh.CheckedChanged += new EventHandler(this.chkAlarmHigh_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "unchecked_light2.png");
            this.imageList1.Images.SetKeyName(1, "checked_light2.png");
            // 
            // chkAlarmLow
            // 
            this.chkAlarmLow.Appearance = Appearance.Button;
            this.chkAlarmLow.FlatAppearance.BorderColor = Color.FromArgb(32, 43, 56);
            this.chkAlarmLow.FlatAppearance.CheckedBackColor = Color.FromArgb(32, 43, 56);
            this.chkAlarmLow.FlatAppearance.MouseDownBackColor = Color.FromArgb(32, 43, 56);
            this.chkAlarmLow.FlatAppearance.MouseOverBackColor = Color.FromArgb(26, 36, 46);
            this.chkAlarmLow.FlatStyle = FlatStyle.Flat;
            this.chkAlarmLow.ImageList = this.imageList1;
            this.chkAlarmLow.Location = new Point(219, 39);
            this.chkAlarmLow.Name = "chkAlarmLow";
            this.chkAlarmLow.Size = new Size(25, 23);
            this.chkAlarmLow.TabIndex = 53;
            this.chkAlarmLow.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.chkAlarmLow.UseVisualStyleBackColor = true;
            this.chkAlarmLow.CheckedChanged += new EventHandler(this.chkAlarmLow_CheckedChanged);
            // 
            // txtHighPresAlarm
            // 
            this.txtHighPresAlarm.BackColor = Color.White;
            this.txtHighPresAlarm.BorderStyle = BorderStyle.None;
            this.txtHighPresAlarm.Font = new Font("Arial", 10F);
            this.txtHighPresAlarm.ForeColor = Color.Black;
            this.txtHighPresAlarm.Location = new Point(166, 73);
            this.txtHighPresAlarm.Name = "txtHighPresAlarm";
            this.txtHighPresAlarm.Size = new Size(38, 16);
            this.txtHighPresAlarm.TabIndex = 42;
            this.txtHighPresAlarm.Text = "5";
            this.txtHighPresAlarm.TextAlign = HorizontalAlignment.Right;
            // 
            // txtLowPresAlarm
            // 
            this.txtLowPresAlarm.BackColor = Color.White;
            this.txtLowPresAlarm.BorderStyle = BorderStyle.None;
            this.txtLowPresAlarm.Font = new Font("Arial", 10F);
            this.txtLowPresAlarm.ForeColor = Color.Black;
            this.txtLowPresAlarm.Location = new Point(166, 42);
            this.txtLowPresAlarm.Name = "txtLowPresAlarm";
            this.txtLowPresAlarm.Size = new Size(38, 16);
            this.txtLowPresAlarm.TabIndex = 41;
            this.txtLowPresAlarm.Text = "-5";
            this.txtLowPresAlarm.TextAlign = HorizontalAlignment.Right;
            // 
            // UCTriggerSensor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlBack);
            this.Name = "UCTriggerSensor";
            this.Padding = new Padding(2);
            this.Size = new Size(354, 107);
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Vom Windows Form-Designer generierter Code
    }
}
