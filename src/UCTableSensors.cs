/*
 * A WinForms sensor table: UCTableSensors lists one UCTableSensorsensor row per entry of a sensor
 * dictionary keyed by serial code, inside a scrollable double-buffered panel. SetSensors builds
 * the rows, binding each to its CSensor with SetSensor and filling it with SetVals. Later calls on
 * the table (UpdateLabels, CheckAlarms, ResetAlarms, UpdateImagesAndName) loop over dUCSensors and
 * forward to every row. Rows pick which quantities to show from COptions.SensorVariables: 0 or 2
 * shows pressure, 1 or 2 shows temperature. A row raises LoadCheck when its sensor is enabled or
 * disabled from the context menu, and its zero button writes an offset into the shared
 * Form_Dashboard.dCalibrationVals map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;


namespace RenroZa
{
    /// <summary>
    /// Carries a file path, PDF and CSV export flags, a reload flag and a start time with an event;
    /// nothing in this file reads them.
    /// </summary>
    public class  LoadTestEventArgs: EventArgs
    {
        public string file { get; set;  }
        public bool bExportPDF { get; set; }
        public bool bExportCSV { get; set; }

        public bool bReload { get; set; }
        public DateTime StartTime { get; set; }
    }
    /// <summary>
    /// Carries a CSensorLogic instance with an event.
    /// </summary>
    public class SaveTestEventArgs : EventArgs
    {
        public CSensorLogic tempSensorLogic { get; set; }
    }
    /// <summary>
    /// The bounds are nullable, so a missing min or max can be told apart from a bound of zero.
    /// </summary>
    public class ExportTestEventArgs : EventArgs
    {
        public bool bType { get; set; }
        public string file { get; set; }
        public double? min { get; set; }
        public double? max { get; set; }

        public string template { get; set; }
    }

    /// <summary>
    /// One table row bound to a single CSensor; SetSensor must run before the menu opens or any
    /// update method is called, since each of them reads mSensor.
    /// </summary>
    public class UCTableSensorsensor : UserControl
    {
        private CSensor mSensor;
        private Label lblSensor;
        private Label lblSeparator;
        private Label lblSerial;
        private Label lblVal;
        private Label lblUnits;
        private Panel pnlBack;
        private Panel pnlRight;
        private Panel pnlLeft;
        private PictureBox pctColor;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private Label lblUnitsTemp;
        private Label lblTemp;
        private Panel pnlRightButton;
        private Button btnZero;
        private Label lblTempRange;
        private Label lblPresRange;

        // Loadcheck
        public event LoadCheckEventHandler LoadCheck;

        /// <summary>
        /// Handlers receive the row as sender, plus the sensor's name and its new enabled state.
        /// </summary>
        public delegate void LoadCheckEventHandler(object sender, LoadCheckEventArgs e);

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The menu handlers are attached after InitializeComponent because contextMenuStrip1 and
        /// its single item are created there.
        /// </summary>
        public UCTableSensorsensor()
        {
            InitializeComponent();
            contextMenuStrip1.Items[0].Click += new EventHandler(this.context_Click);
            contextMenuStrip1.Opening += new CancelEventHandler(this.context_Opening);
        }

        private void context_Opening(object sender, CancelEventArgs e)
        {
            // This text is what context_Click compares against, so the two strings must match
            // exactly.
            contextMenuStrip1.Items[0].Text = mSensor.Enabled ? "Disable Sensor" : "Enable Sensor";
        }

        private void context_Click(object sender, EventArgs e)
        {
            // The chosen action follows the menu item's current text, which is set from the
            // sensor's state each time the menu opens.
            if (contextMenuStrip1.Items[0].Text == "Disable Sensor")
            {
                mSensor.Enabled = false;
            }
            else
            {
                mSensor.Enabled = true;
            }
            // Sent after the toggle, so the event carries the sensor's new state.
            LoadCheckEventArgs ee = new LoadCheckEventArgs();
            ee.Enabled = mSensor.Enabled;
            ee.SensorName = mSensor.SensorName;
            OnLoadCheck(ee);
        }

        protected virtual void OnLoadCheck(LoadCheckEventArgs e)
        {
            // With no subscribers nothing is raised.
            LoadCheck?.Invoke(this, e);
        }

        public void SetSensor(CSensor l_Sensor)
        {
            mSensor = l_Sensor;
            pctColor.BackgroundImage = mSensor.circle;
        }

        public void SetVals()
        {
            // A null or empty SensorNewName falls back to the number, e.g. SensorNumber 3 gives
            // "Sensor 3".
            lblSensor.Text = (((mSensor.SensorNewName == null) || (mSensor.SensorNewName == "")) ? ("Sensor " + mSensor.SensorNumber) : (mSensor.SensorNewName));
            lblSerial.Text = mSensor.SensorSerialCode;
            lblPresRange.Text = mSensor.PressureRange;
            lblTempRange.Text = mSensor.TempRange;
            // When pressure is not selected the labels are blanked rather than hidden, so no stale
            // reading stays on screen.
            if ((COptions.SensorVariables == 0) || (COptions.SensorVariables == 2))
            {
                lblUnits.Text = mSensor.SensorUnits;
                lblVal.Text = CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat());
            }
            else
            {
                lblUnits.Text = "";
                lblVal.Text = "";
            }

            // Same rule for temperature, using values 1 or 2.
            if ((COptions.SensorVariables == 1) || (COptions.SensorVariables == 2))
            {
                lblUnitsTemp.Text = mSensor.SensorTempUnits;
                lblTemp.Text = CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());
            }
            else
            {
                lblUnitsTemp.Text = "";
                lblTemp.Text = "";
            }
        }

        /// <summary>
        /// While the sensor is in alarm, each call flips the name between white and red, so
        /// repeated calls make it blink; out of alarm it goes back to white.
        /// </summary>
        public void CheckAlarms()
        {
            // reinicio de letrero
            if (mSensor.InAlarm == true)
            {
                // ok colors in pres
                if (lblSensor.ForeColor == Color.White)
                {
                    lblSensor.ForeColor = Color.Red;
                }
                else
                {
                    lblSensor.ForeColor = Color.White;
                }
            }
            else
            {
                lblSensor.ForeColor = Color.White;
            }
        }

        public void ResetAlarms()
        {
            lblSensor.ForeColor = Color.White;
        }

        /// <summary>
        /// Uses the same name fallback as SetVals and calls Refresh so the change paints at once
        /// instead of on the next paint cycle.
        /// </summary>
        public void CheckImageName()
        {
            lblSensor.Text = (((mSensor.SensorNewName == null) || (mSensor.SensorNewName == "")) ? ("Sensor " + mSensor.SensorNumber) : (mSensor.SensorNewName));
            lblSensor.Refresh();
            pctColor.BackgroundImage = mSensor.circle;
            pctColor.Refresh();
        }

        public void ResetMaxMin()
        {
        }

        public void UpdateImagesAndName()
        {
            pctColor.BackgroundImage = mSensor.circle;
            pctColor.Refresh();
        }

        /// <summary>
        /// Unlike SetVals, a quantity that is not selected is left untouched here, so its labels
        /// keep whatever text they last had.
        /// </summary>
        public void UpdateLabel()
        {
            if ((COptions.SensorVariables == 0) || (COptions.SensorVariables == 2))
            {
                // Actualizar la presion
                lblVal.Text = CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat());
                lblVal.Refresh();
                // The range shows the maximum first and the minimum second, both run through the
                // same unit conversion and format as the live value.
                lblPresRange.Text = "Press. Range: [" + CSensor.ConvertUnits(mSensor.SensorMaxPresValue).ToString(COptions.GetPressureFormat()) + ", " + CSensor.ConvertUnits(mSensor.SensorMinPresValue).ToString(COptions.GetPressureFormat()) + "]";
                lblPresRange.Refresh();
            }
            if ((COptions.SensorVariables == 1) || (COptions.SensorVariables == 2))
            {
                // Actualizar la temperatura
                lblTemp.Text = CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());
                lblTemp.Refresh();
                lblTempRange.Text = "Temp. Range: [" + CSensor.ConvertUnitsTemp(mSensor.SensorMaxTempValue).ToString(COptions.GetTempFormat()) + ", " + CSensor.ConvertUnitsTemp(mSensor.SensorMinTempValue).ToString(COptions.GetTempFormat()) + "]";
                lblTempRange.Refresh();
            }
        }

        /// <summary>
        /// The name changes only when the dialog returns OK. The label gets the raw name, so an
        /// empty name shows blank until SetVals or CheckImageName applies the "Sensor N" fallback.
        /// </summary>
        private void pnlRight_MouseClick(object sender, MouseEventArgs e)
        {
            using (RenameSensor frmRenameSensor = new RenameSensor())
            {
                if (frmRenameSensor.ShowDialog() == DialogResult.OK)
                {
                    mSensor.SensorNewName = frmRenameSensor.GetName();
                    lblSensor.Text = mSensor.SensorNewName;
                    mSensor.bRenamed = true;
                }
            }

        }

        private void pnlRight_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The new offset is the current reading plus the old offset, e.g. a reading of 0.4 with an
        /// offset of 1.0 stores 1.4. The map entry for this serial is overwritten and then copied
        /// back onto the sensor.
        /// </summary>
        private void btnZero_Click(object sender, EventArgs e)
        {
            // Store the Zero value in the map that stores the values;
            Form_Dashboard.dCalibrationVals[mSensor.SensorSerialCode] = mSensor.SensorPresValue + mSensor.PressCalibrationVal;
            mSensor.PressCalibrationVal = Form_Dashboard.dCalibrationVals[mSensor.SensorSerialCode];
        }

        private void pnlRight_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base dispose disposes the child controls; they are detached after it, and any
            // error while doing so is ignored.
            base.Dispose(disposing);
            try
            {
                this.Controls.Clear();
            }
            catch { };
        }

        #region Designer Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblSensor = new System.Windows.Forms.Label();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.lblSerial = new System.Windows.Forms.Label();
            this.lblVal = new System.Windows.Forms.Label();
            this.lblUnits = new System.Windows.Forms.Label();
            this.pnlBack = new System.Windows.Forms.Panel();
            this.lblTempRange = new System.Windows.Forms.Label();
            this.lblPresRange = new System.Windows.Forms.Label();
            this.lblUnitsTemp = new System.Windows.Forms.Label();
            this.lblTemp = new System.Windows.Forms.Label();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pctColor = new System.Windows.Forms.PictureBox();
            this.pnlRightButton = new System.Windows.Forms.Panel();
            this.btnZero = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlBack.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctColor)).BeginInit();
            this.pnlRightButton.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSensor
            // 
            this.lblSensor.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.lblSensor.ForeColor = System.Drawing.Color.White;
            this.lblSensor.Location = new System.Drawing.Point(112, 0);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Size = new System.Drawing.Size(107, 48);
            this.lblSensor.TabIndex = 3;
            this.lblSensor.Text = "Sensor XXX";
            this.lblSensor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSeparator
            // 
            this.lblSeparator.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.lblSeparator.ForeColor = System.Drawing.Color.White;
            this.lblSeparator.Location = new System.Drawing.Point(215, 0);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(20, 46);
            this.lblSeparator.TabIndex = 4;
            this.lblSeparator.Text = "|";
            this.lblSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSerial
            // 
            this.lblSerial.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.lblSerial.ForeColor = System.Drawing.Color.White;
            this.lblSerial.Location = new System.Drawing.Point(232, 14);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(84, 22);
            this.lblSerial.TabIndex = 5;
            this.lblSerial.Text = "Serial";
            this.lblSerial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVal
            // 
            this.lblVal.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.lblVal.ForeColor = System.Drawing.Color.White;
            this.lblVal.Location = new System.Drawing.Point(112, 51);
            this.lblVal.Name = "lblVal";
            this.lblVal.Size = new System.Drawing.Size(176, 28);
            this.lblVal.TabIndex = 6;
            this.lblVal.Text = "XXXXXXXX";
            this.lblVal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnits
            // 
            this.lblUnits.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.lblUnits.ForeColor = System.Drawing.Color.White;
            this.lblUnits.Location = new System.Drawing.Point(294, 61);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new System.Drawing.Size(59, 17);
            this.lblUnits.TabIndex = 7;
            this.lblUnits.Text = "Units";
            this.lblUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlBack
            // 
            this.pnlBack.Controls.Add(this.lblTempRange);
            this.pnlBack.Controls.Add(this.lblPresRange);
            this.pnlBack.Controls.Add(this.lblUnits);
            this.pnlBack.Controls.Add(this.lblVal);
            this.pnlBack.Controls.Add(this.lblUnitsTemp);
            this.pnlBack.Controls.Add(this.lblTemp);
            this.pnlBack.Controls.Add(this.pnlRight);
            this.pnlBack.Controls.Add(this.pnlLeft);
            this.pnlBack.Controls.Add(this.lblSerial);
            this.pnlBack.Controls.Add(this.lblSeparator);
            this.pnlBack.Controls.Add(this.lblSensor);
            this.pnlBack.Controls.Add(this.pnlRightButton);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Padding = new System.Windows.Forms.Padding(60, 0, 30, 0);
            this.pnlBack.Size = new System.Drawing.Size(825, 90);
            this.pnlBack.TabIndex = 8;
            // 
            // lblTempRange
            // 
            this.lblTempRange.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.lblTempRange.ForeColor = System.Drawing.Color.White;
            this.lblTempRange.Location = new System.Drawing.Point(381, 49);
            this.lblTempRange.Name = "lblTempRange";
            this.lblTempRange.Size = new System.Drawing.Size(202, 17);
            this.lblTempRange.TabIndex = 15;
            this.lblTempRange.Text = "Temp. Range";
            this.lblTempRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTempRange.Visible = false;
            // 
            // lblPresRange
            // 
            this.lblPresRange.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.lblPresRange.ForeColor = System.Drawing.Color.White;
            this.lblPresRange.Location = new System.Drawing.Point(380, 29);
            this.lblPresRange.Name = "lblPresRange";
            this.lblPresRange.Size = new System.Drawing.Size(202, 17);
            this.lblPresRange.TabIndex = 14;
            this.lblPresRange.Text = "Pressure Range";
            this.lblPresRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnitsTemp
            // 
            this.lblUnitsTemp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblUnitsTemp.ForeColor = System.Drawing.Color.White;
            this.lblUnitsTemp.Location = new System.Drawing.Point(294, 37);
            this.lblUnitsTemp.Name = "lblUnitsTemp";
            this.lblUnitsTemp.Size = new System.Drawing.Size(54, 17);
            this.lblUnitsTemp.TabIndex = 9;
            this.lblUnitsTemp.Text = "Units";
            this.lblUnitsTemp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTemp
            // 
            this.lblTemp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblTemp.ForeColor = System.Drawing.Color.White;
            this.lblTemp.Location = new System.Drawing.Point(185, 36);
            this.lblTemp.Name = "lblTemp";
            this.lblTemp.Size = new System.Drawing.Size(103, 18);
            this.lblTemp.TabIndex = 8;
            this.lblTemp.Text = "-";
            this.lblTemp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlRight
            // 
            this.pnlRight.BackgroundImage = global::RenroZa.Properties.Resources.threepoints;
            this.pnlRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Location = new System.Drawing.Point(609, 0);
            this.pnlRight.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(37, 90);
            this.pnlRight.TabIndex = 3;
            this.pnlRight.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRight_Paint);
            this.pnlRight.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlRight_MouseClick);
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.pctColor);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(60, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(37, 90);
            this.pnlLeft.TabIndex = 2;
            // 
            // pctColor
            // 
            this.pctColor.BackgroundImage = global::RenroZa.Properties.Resources.circle16_1;
            this.pctColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pctColor.Location = new System.Drawing.Point(7, 14);
            this.pctColor.Name = "pctColor";
            this.pctColor.Size = new System.Drawing.Size(20, 20);
            this.pctColor.TabIndex = 0;
            this.pctColor.TabStop = false;
            // 
            // pnlRightButton
            // 
            this.pnlRightButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlRightButton.Controls.Add(this.btnZero);
            this.pnlRightButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRightButton.Location = new System.Drawing.Point(646, 0);
            this.pnlRightButton.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRightButton.Name = "pnlRightButton";
            this.pnlRightButton.Size = new System.Drawing.Size(149, 90);
            this.pnlRightButton.TabIndex = 4;
            // 
            // btnZero
            // 
            this.btnZero.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZero.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(43)))), ((int)(((byte)(56)))));
            this.btnZero.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(53)))), ((int)(((byte)(61)))));
            this.btnZero.FlatAppearance.BorderSize = 2;
            this.btnZero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZero.Font = new System.Drawing.Font("Arial", 12F);
            this.btnZero.ForeColor = System.Drawing.Color.White;
            this.btnZero.Image = global::RenroZa.Properties.Resources.refresh32;
            this.btnZero.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnZero.Location = new System.Drawing.Point(5, 20);
            this.btnZero.Name = "btnZero";
            this.btnZero.Size = new System.Drawing.Size(139, 49);
            this.btnZero.TabIndex = 14;
            this.btnZero.Text = "Zero Sensor";
            this.btnZero.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnZero.UseVisualStyleBackColor = false;
            this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(113, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(60)))), ((int)(((byte)(77)))));
            this.toolStripMenuItem1.ForeColor = System.Drawing.Color.White;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItem1.Text = "Disable";
            // 
            // UCTableSensorsensor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(36)))), ((int)(((byte)(46)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.pnlBack);
            this.Name = "UCTableSensorsensor";
            this.Size = new System.Drawing.Size(825, 90);
            this.pnlBack.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctColor)).EndInit();
            this.pnlRightButton.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
    /// <summary>
    /// The container for the rows; dUCSensors is the only list the forwarding methods walk, so a
    /// row added through AddSensor alone is shown but never updated.
    /// </summary>
    public class UCTableSensors : UserControl
    {
        private Panel pnlTop;
        private Label lblReadings;
        private Panel outerPanel;
        private Panel innerPanel;
        /// <summary>
        /// The dictionary from the last SetSensors call, keyed by serial code.
        /// </summary>
        public Dictionary<string, CSensor> dSensors;
        /// <summary>
        /// Keyed by the same serial codes as dSensors, with one row control each.
        /// </summary>
        public Dictionary<string, UCTableSensorsensor> dUCSensors = new Dictionary<string, UCTableSensorsensor>();

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public UCTableSensors()
        {
            InitializeComponent();
            Flicker();
        }
        /// <summary>
        /// DoubleBuffered is protected on Panel, so it is set through reflection on both panels to
        /// reduce flicker while rows repaint and scroll.
        /// </summary>
        private void Flicker()
        {
            typeof(Panel).InvokeMember(
           "DoubleBuffered",
           BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null,
           innerPanel, new object[] { true });
            typeof(Panel).InvokeMember(
           "DoubleBuffered",
           BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null,
           outerPanel, new object[] { true });
        }
        public void ResetMaxMin()
        {
        }

        /// <summary>
        /// Existing rows are not removed: rows from an earlier call stay in the panel, and only map
        /// entries with a matching serial are replaced.
        /// </summary>
        public void SetSensors(Dictionary<string, CSensor> l_dSensors)
        {
            // Recibir los sensores
            dSensors = l_dSensors;

            foreach (string sSerial in dSensors.Keys)
            {
                UCTableSensorsensor uc = new UCTableSensorsensor();
                // Docked rows stack from the top, and AddSensor's BringToFront docks each new row
                // below the earlier ones, so rows appear in the dictionary's enumeration order.
                uc.Dock = DockStyle.Top;
                uc.SetSensor(dSensors[sSerial]);
                uc.SetVals();
                dUCSensors[sSerial] = uc;
                AddSensor(uc);

            }
            // Pumps pending window messages so the new rows lay out and paint before this method
            // returns.
            System.Windows.Forms.Application.DoEvents();
        }
        public void AddSensor(UCTableSensorsensor uc)
        {
            this.innerPanel.Controls.Add(uc);
            uc.BringToFront();
        }
        /// <summary>
        /// Disposing each row also removes it from innerPanel. dSensors is left as it was.
        /// </summary>
        public void ClearSensors()
        {
            // Any exception is swallowed; if one Dispose throws, the remaining rows are skipped
            // and the map is not cleared.
            try
            {
                foreach (UCTableSensorsensor uc in dUCSensors.Values)
                {
                    uc.Dispose();
                }
                dUCSensors.Clear();
            }
            catch { };
        }
        /// <summary>
        /// Each call advances every alarmed row's blink by one step.
        /// </summary>
        public void CheckAlarms()
        {
            foreach (UCTableSensorsensor uc in dUCSensors.Values)
            {
                uc.CheckAlarms();
            }
        }
        public void ResetAlarms()
        {
            foreach (UCTableSensorsensor uc in dUCSensors.Values)
            {
                uc.ResetAlarms();
            }
        }

        public void UpdateImagesAndName()
        {
            foreach (UCTableSensorsensor uc in dUCSensors.Values)
            {
                uc.UpdateImagesAndName();
            }
        }
        public void UpdateLabels()
        {
            // Any exception is swallowed, so a failure in one row also skips every row after it in
            // the loop.
            try
            {
                foreach (UCTableSensorsensor uc in dUCSensors.Values)
                {
                    uc.UpdateLabel();
                }
            } catch { }
        }
        /// <summary>
        /// Invalidating and pumping messages during the scroll drag repaints the rows as they move
        /// instead of after the drag ends.
        /// </summary>
        private void innerPanel_Scroll(object sender, ScrollEventArgs e)
        {
            innerPanel.Invalidate();
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Same detach step as in the row control, after the base dispose runs.
            base.Dispose(disposing);
            try
            {
                this.Controls.Clear();
            }
            catch { };
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblReadings = new System.Windows.Forms.Label();
            this.outerPanel = new System.Windows.Forms.Panel();
            this.innerPanel = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            this.outerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(43)))), ((int)(((byte)(56)))));
            this.pnlTop.Controls.Add(this.lblReadings);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.pnlTop.Size = new System.Drawing.Size(905, 79);
            this.pnlTop.TabIndex = 1;
            // 
            // lblReadings
            // 
            this.lblReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblReadings.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
        ((byte)(0)));
            this.lblReadings.ForeColor = System.Drawing.Color.White;
            this.lblReadings.Image = global::RenroZa.Properties.Resources.icon_connected32;
            this.lblReadings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblReadings.Location = new System.Drawing.Point(30, 0);
            this.lblReadings.Name = "lblReadings";
            this.lblReadings.Size = new System.Drawing.Size(845, 79);
            this.lblReadings.TabIndex = 0;
            this.lblReadings.Text = "Sensors";
            this.lblReadings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // outerPanel
            // 
            this.outerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.outerPanel.Controls.Add(this.innerPanel);
            this.outerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outerPanel.Location = new System.Drawing.Point(0, 79);
            this.outerPanel.Name = "outerPanel";
            this.outerPanel.Size = new System.Drawing.Size(905, 369);
            this.outerPanel.TabIndex = 4;
            // 
            // innerPanel
            // 
            this.innerPanel.AutoScroll = true;
            this.innerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerPanel.Location = new System.Drawing.Point(0, 0);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.Size = new System.Drawing.Size(903, 367);
            this.innerPanel.TabIndex = 0;
            this.innerPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.innerPanel_Scroll);
            // 
            // UCTableSensors
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(36)))), ((int)(((byte)(46)))));
            this.Controls.Add(this.outerPanel);
            this.Controls.Add(this.pnlTop);
            this.Name = "UCTableSensors";
            this.Size = new System.Drawing.Size(905, 448);
            this.pnlTop.ResumeLayout(false);
            this.outerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
