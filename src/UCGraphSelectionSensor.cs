/*
 * A WinForms card for one sensor that shows its colour dot, name, serial code, live pressure and
 * temperature, and the pressure max and min since the last reset. SetSensor must come first, since
 * almost every other method reads mSensor without a null check; SetSensorLogic then links the
 * CSensorLogic that receives check, colour, name and reset changes. COptions.SensorVariables picks
 * the readings shown: 0 shows pressure only, 1 temperature only, 2 both, and any other value
 * neither. Clicking the ">" label opens FormSensorColor, applies its choices to the sensor, saves
 * the sensor config and tells mSensorLogic.ucGraph about the change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using RenroZa.Properties;

namespace RenroZa
{
    public class UCGraphSelectionSensor : UserControl
    {
        /// <summary>
        /// Sensor shown by this card; it stays null until SetSensor runs.
        /// </summary>
        private CSensor mSensor = null;

        /// <summary>
        /// Used by SetCheck, SetColor and the settings dialog; it stays null until SetSensorLogic
        /// runs.
        /// </summary>
        public CSensorLogic mSensorLogic = null;

        /// <summary>
        /// Set to true by each SetCheck outside calibration mode; nothing here sets it back to
        /// false.
        /// </summary>
        public bool bChanged = false;
        public bool bSelected = false;

        /// <summary>
        /// When true, SetCheck changes only the checkbox and its image, never mSensor.Enabled or
        /// the sensor logic.
        /// </summary>
        public bool bCalibration = false;
        public bool DashBoard = true;

        public UCGraphSelectionSensor(bool l_bCalibration = false)
        {
            bCalibration = l_bCalibration;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the sensor's current circle image; the text labels stay as they are until SetVals
        /// or CheckImageName.
        /// </summary>
        public void SetSensor(CSensor l_Sensor)
        {
            mSensor = l_Sensor;
            pctColor.BackgroundImage = mSensor.circle;
        }

        public void SetSensorLogic(CSensorLogic l_sensorLogic)
        {
            mSensorLogic = l_sensorLogic;

            // The handler is detached so that the SetCheck below cannot raise CheckedChanged and
            // run SetCheck a second time.
            chkSensor.CheckedChanged -= new EventHandler(chkSensor_CheckedChanged);

            // mSensorLogic is assigned above first because SetCheck may call it; mSensor must
            // already be set.
            this.SetCheck(mSensor.Enabled);

            chkSensor.CheckedChanged += new EventHandler(chkSensor_CheckedChanged);
        }

        /// <summary>
        /// If bRenamed is false, the label keeps its current text.
        /// </summary>
        public void DoRename()
        {
            if (mSensor.bRenamed)
            {
                lblSensor.Text = mSensor.SensorNewName;
            }
        }

        public void SetVals()
        {
            // An empty or null new name falls back to the number, e.g. SensorNumber 3 gives
            // "Sensor 3"; Max and Min read "-" until UpdateLabel fills them.
            lblSensor.Text = (mSensor.SensorNewName != null && mSensor.SensorNewName != "") ? mSensor.SensorNewName : "Sensor " + mSensor.SensorNumber;
            lblSerial.Text = mSensor.SensorSerialCode;
            lblMax.Text = "-";
            lblMin.Text = "-";

            if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
            {
                lblUnits.Text = mSensor.SensorUnits;
                lblVal.Text = CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat());
            }
            else
            {
                lblUnits.Text = "";
                lblVal.Text = "";
            }

            if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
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
        /// While the sensor is in alarm, each call flips the name between red and white, so calling
        /// it on a timer makes the name blink; with no alarm it goes back to white.
        /// </summary>
        public void CheckAlarms()
        {
            if (mSensor.InAlarm)
            {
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
        /// Shows Val as given, with no ConvertUnits step, unlike the other value writers.
        /// </summary>
        public void UpdateLabelCalibration(double Val)
        {
            lblVal.Text = Val.ToString(COptions.GetPressureFormat());
        }

        /// <summary>
        /// Both branches do the same work; off the UI thread, Invoke runs it on the control's
        /// thread and blocks the caller until it is done. Each Refresh repaints the label at once.
        /// </summary>
        public void UpdateLabel()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                    {
                        lblVal.Text = CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat());
                        lblVal.Refresh();

                        // Max and min go through the same unit conversion and pressure format as
                        // the live value.
                        lblMax.Text = CSensor.ConvertUnits(mSensor.SensorMaxPresValue).ToString(COptions.GetPressureFormat());
                        lblMin.Text = CSensor.ConvertUnits(mSensor.SensorMinPresValue).ToString(COptions.GetPressureFormat());
                        lblMax.Refresh();
                        lblMin.Refresh();
                    }

                    if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                    {
                        lblTemp.Text = CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());
                        lblTemp.Refresh();
                    }
                }));
            }
            else
            {
                if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                {
                    lblVal.Text = CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat());
                    lblVal.Refresh();

                    lblMax.Text = CSensor.ConvertUnits(mSensor.SensorMaxPresValue).ToString(COptions.GetPressureFormat());
                    lblMin.Text = CSensor.ConvertUnits(mSensor.SensorMinPresValue).ToString(COptions.GetPressureFormat());
                    lblMax.Refresh();
                    lblMin.Refresh();
                }

                if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                {
                    lblTemp.Text = CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());
                    lblTemp.Refresh();
                }
            }
        }

        private void chkSensor_CheckedChanged(object sender, EventArgs e)
        {
            SetCheck(chkSensor.Checked);
        }

        /// <summary>
        /// The chained assignment sets both bSelected and the checkbox. Setting Checked to a new
        /// value raises CheckedChanged, which calls back in with the same value and then finds
        /// nothing left to change. If any step throws, the catch swallows it and the later steps do
        /// not run.
        /// </summary>
        public void SetCheck(bool l_bSelected)
        {
            try
            {
                chkSensor.Checked = bSelected = l_bSelected;

                // Index 1 is the "checked.png" image and index 0 is "unchecked.png" in imageList1.
                if (chkSensor.Checked) chkSensor.ImageIndex = 1;
                else chkSensor.ImageIndex = 0;

                if (!bCalibration)
                {
                    mSensor.Enabled = bSelected = chkSensor.Checked;
                    bChanged = true;

                    // Only when Form_Dashboard.nRun is 0 is the sensor logic told about the new
                    // checked state.
                    if(Form_Dashboard.nRun == 0)
                    {
                        mSensorLogic.CheckCheckedStateSensorNoInvoke(mSensor);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// c becomes the pressure colour and cT the temperature colour. CreateCircle must rebuild
        /// the image before it is assigned to pctColor.
        /// </summary>
        public void SetColor(System.Drawing.Color c, System.Drawing.Color cT)
        {
            mSensor.mColor = c;
            mSensor.mTColor = cT;

            mSensor.CreateCircle();
            pctColor.BackgroundImage = mSensor.circle;
            pctColor.Refresh();
            mSensorLogic.CheckImageNameNoInvoke(mSensor);

            mSensorLogic.ucGraph.SetChanges(mSensor);
        }

        /// <summary>
        /// The dialog is seeded with the current selection, colours, alarm settings and display
        /// name; all changes are applied only on OK.
        /// </summary>
        private void label4_Click(object sender, EventArgs e)
        {
            FormSensorColor frm = new FormSensorColor();
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.SetCheck(bSelected);
            frm.SetColorAndAlarm(mSensor.mColor, mSensor.mTColor, mSensor.bAlarm, mSensor.HighPressureAlarm);
            frm.SetName((mSensor.SensorNewName != null && mSensor.SensorNewName != "") ? mSensor.SensorNewName : "Sensor " + mSensor.SensorNumber);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                mSensor.bAlarm = frm.bAlarm;
                mSensor.HighPressureAlarm = frm.GetAlarm();
                mSensor.SensorNewName = frm.GetName();

                // Zeroing adds the current reading to the old offset, e.g. a reading of 2.5 with
                // offset 1.0 stores 3.5 under the serial code and copies it back to the sensor.
                if (frm.bZero)
                {
                    Form_Dashboard.dCalibrationVals[mSensor.SensorSerialCode] = mSensor.SensorPresValue + mSensor.PressCalibrationVal;
                    mSensor.PressCalibrationVal = Form_Dashboard.dCalibrationVals[mSensor.SensorSerialCode];
                }

                if (frm.bReset)
                {
                    // Max starts at the lowest double and min at the highest, so the first new
                    // reading replaces both.
                    mSensor.SensorMaxPresValue = double.MinValue;
                    mSensor.SensorMinPresValue = double.MaxValue;
                    lblMax.Text = "-";
                    lblMin.Text = "-";
                    mSensorLogic.ResetMaxMin(mSensor);
                }

                // SetCheck runs only when the dialog changed the selection, so an unchanged state
                // does not set bChanged or call the logic.
                if (frm.bSelected != bSelected)
                {
                    SetCheck(frm.bSelected);
                }

                mSensor.SensorNewName = frm.GetName();
                lblSensor.Text = mSensor.SensorNewName;
                lblSensor.Refresh();

                mSensor.mColor = frm.selectedPressureColor;
                mSensor.mTColor = frm.selectedTempColor;

                mSensor.CreateCircle();
                pctColor.BackgroundImage = mSensor.circle;
                pctColor.Refresh();
                mSensorLogic.CheckImageNameNoInvoke(mSensor);

                // The config is saved after the name, alarm, offset and colour changes, so the
                // saved file holds all of them.
                ObjectSerialize.SerializeSensorConfig(mSensor);

                mSensorLogic.ucGraph.SetChanges(mSensor);
            }
            // The dialog is disposed whether it returned OK or not.
            frm.Dispose();
        }

        /// <summary>
        /// Reuses the sensor's existing circle image rather than rebuilding it, unlike SetColor.
        /// </summary>
        public void CheckImageName()
        {
            lblSensor.Text = (mSensor.SensorNewName != null && mSensor.SensorNewName != "") ? mSensor.SensorNewName : "Sensor " + mSensor.SensorNumber;
            lblSensor.Refresh();
            pctColor.BackgroundImage = mSensor.circle;
            pctColor.Refresh();
        }

        /// <summary>
        /// Disposing a child removes it from Controls, so the loop keeps taking index 0 until none
        /// are left. If a child throws, the catch ends the loop, but base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                while (this.Controls.Count > 0)
                    this.Controls[0].Dispose();

                this.Controls.Clear();
            }
            catch
            {

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Container that owns imageList1 and is disposed with this control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the layout: a top bar holding the dot, name, serial and "&gt;" label; a middle
        /// row holding the value and units; a bottom table holding Max and Min. chkSensor starts
        /// hidden, and its CheckedChanged handler is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCGraphSelectionSensor));
            this.lblSensor = new System.Windows.Forms.Label();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.lblSerial = new System.Windows.Forms.Label();
            this.lblVal = new System.Windows.Forms.Label();
            this.lblUnits = new System.Windows.Forms.Label();
            this.pnlBack = new System.Windows.Forms.Panel();
            this.pnlMiddle = new System.Windows.Forms.Panel();
            this.tblMiddle = new System.Windows.Forms.TableLayoutPanel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.tblBottom = new System.Windows.Forms.TableLayoutPanel();
            this.lblMiddle2 = new System.Windows.Forms.Label();
            this.lblMiddle4 = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelMax = new System.Windows.Forms.Label();
            this.tblTemp = new System.Windows.Forms.TableLayoutPanel();
            this.lblTemp = new System.Windows.Forms.Label();
            this.lblUnitsTemp = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.chkSensor = new System.Windows.Forms.CheckBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pctColor = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblMiddle3 = new System.Windows.Forms.Label();
            this.lblMiddle1 = new System.Windows.Forms.Label();
            this.pnlBack.SuspendLayout();
            this.pnlMiddle.SuspendLayout();
            this.tblMiddle.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.tblBottom.SuspendLayout();
            this.tblTemp.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctColor)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSensor
            // 
            this.lblSensor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSensor.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensor.ForeColor = System.Drawing.Color.White;
            this.lblSensor.Location = new System.Drawing.Point(25, 0);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblSensor.Size = new System.Drawing.Size(116, 38);
            this.lblSensor.TabIndex = 3;
            this.lblSensor.Text = "Sensor XXX";
            this.lblSensor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSeparator
            // 
            this.lblSeparator.BackColor = System.Drawing.Color.FromArgb(35, 48, 62);
            this.lblSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSeparator.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator.ForeColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.lblSeparator.Location = new System.Drawing.Point(141, 0);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(20, 38);
            this.lblSeparator.TabIndex = 4;
            this.lblSeparator.Text = "|";
            this.lblSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSerial
            // 
            this.lblSerial.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSerial.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerial.ForeColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.lblSerial.Location = new System.Drawing.Point(161, 0);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(101, 38);
            this.lblSerial.TabIndex = 5;
            this.lblSerial.Text = "Serial";
            this.lblSerial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVal
            // 
            this.lblVal.AutoSize = true;
            this.lblVal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVal.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVal.ForeColor = System.Drawing.Color.White;
            this.lblVal.Location = new System.Drawing.Point(3, 0);
            this.lblVal.Name = "lblVal";
            this.lblVal.Size = new System.Drawing.Size(248, 47);
            this.lblVal.TabIndex = 6;
            this.lblVal.Text = "XXXXXXXX";
            this.lblVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUnits
            // 
            this.lblUnits.AutoSize = true;
            this.lblUnits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUnits.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnits.ForeColor = System.Drawing.Color.White;
            this.lblUnits.Location = new System.Drawing.Point(257, 0);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new System.Drawing.Size(79, 47);
            this.lblUnits.TabIndex = 7;
            this.lblUnits.Text = "Units";
            this.lblUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlBack
            // 
            this.pnlBack.Controls.Add(this.pnlMiddle);
            this.pnlBack.Controls.Add(this.pnlBottom);
            this.pnlBack.Controls.Add(this.pnlTop);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(339, 126);
            this.pnlBack.TabIndex = 8;
            // 
            // pnlMiddle
            // 
            this.pnlMiddle.Controls.Add(this.tblMiddle);
            this.pnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMiddle.Location = new System.Drawing.Point(0, 38);
            this.pnlMiddle.Name = "pnlMiddle";
            this.pnlMiddle.Size = new System.Drawing.Size(339, 47);
            this.pnlMiddle.TabIndex = 14;
            // 
            // tblMiddle
            // 
            this.tblMiddle.ColumnCount = 2;
            this.tblMiddle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tblMiddle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tblMiddle.Controls.Add(this.lblUnits, 1, 0);
            this.tblMiddle.Controls.Add(this.lblVal, 0, 0);
            this.tblMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMiddle.Location = new System.Drawing.Point(0, 0);
            this.tblMiddle.Name = "tblMiddle";
            this.tblMiddle.RowCount = 1;
            this.tblMiddle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMiddle.Size = new System.Drawing.Size(339, 47);
            this.tblMiddle.TabIndex = 8;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.tblBottom);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 85);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(339, 41);
            this.pnlBottom.TabIndex = 15;
            // 
            // tblBottom
            // 
            this.tblBottom.ColumnCount = 5;
            this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tblBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblBottom.Controls.Add(this.lblMiddle1, 1, 0);
            this.tblBottom.Controls.Add(this.lblMiddle3, 1, 1);
            this.tblBottom.Controls.Add(this.lblMiddle2, 3, 0);
            this.tblBottom.Controls.Add(this.lblMiddle4, 3, 1);
            this.tblBottom.Controls.Add(this.lblMin, 4, 1);
            this.tblBottom.Controls.Add(this.lblMax, 1, 1);
            this.tblBottom.Controls.Add(this.label1, 0, 0);
            this.tblBottom.Controls.Add(this.label2, 2, 0);
            this.tblBottom.Controls.Add(this.labelMax, 3, 0);
            this.tblBottom.Controls.Add(this.tblTemp, 0, 1);
            this.tblBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblBottom.Location = new System.Drawing.Point(0, 0);
            this.tblBottom.Name = "tblBottom";
            this.tblBottom.RowCount = 2;
            this.tblBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblBottom.Size = new System.Drawing.Size(339, 41);
            this.tblBottom.TabIndex = 8;
            // 
            // lblMiddle2
            // 
            this.lblMiddle2.BackColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.lblMiddle2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMiddle2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMiddle2.ForeColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.lblMiddle2.Location = new System.Drawing.Point(172, 0);
            this.lblMiddle2.Name = "lblMiddle2";
            this.lblMiddle2.Size = new System.Drawing.Size(1, 20);
            this.lblMiddle2.TabIndex = 13;
            this.lblMiddle2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMiddle4
            // 
            this.lblMiddle4.BackColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.lblMiddle4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMiddle4.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMiddle4.ForeColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.lblMiddle4.Location = new System.Drawing.Point(172, 20);
            this.lblMiddle4.Name = "lblMiddle4";
            this.lblMiddle4.Size = new System.Drawing.Size(1, 21);
            this.lblMiddle4.TabIndex = 13;
            this.lblMiddle4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMin
            // 
            this.lblMin.AutoSize = true;
            this.lblMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMin.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblMin.ForeColor = System.Drawing.Color.FromArgb(234, 52, 90);
            this.lblMin.Location = new System.Drawing.Point(173, 20);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(163, 21);
            this.lblMin.TabIndex = 12;
            this.lblMin.Text = "-";
            this.lblMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1, 20);
            this.label1.TabIndex = 6;
            this.label1.Text = "Temp";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(163, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "Max";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelMax
            // 
            this.labelMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMax.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.labelMax.ForeColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.labelMax.Location = new System.Drawing.Point(173, 0);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(163, 20);
            this.labelMax.TabIndex = 8;
            this.labelMax.Text = "Min";
            this.labelMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tblTemp
            // 
            this.tblTemp.ColumnCount = 2;
            this.tblTemp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblTemp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblTemp.Controls.Add(this.lblTemp, 0, 0);
            this.tblTemp.Controls.Add(this.lblUnitsTemp, 1, 0);
            this.tblTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblTemp.Location = new System.Drawing.Point(3, 23);
            this.tblTemp.Name = "tblTemp";
            this.tblTemp.RowCount = 1;
            this.tblTemp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblTemp.Size = new System.Drawing.Size(1, 15);
            this.tblTemp.TabIndex = 9;
            // 
            // lblTemp
            // 
            this.lblTemp.AutoSize = true;
            this.lblTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTemp.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblTemp.ForeColor = System.Drawing.Color.White;
            this.lblTemp.Location = new System.Drawing.Point(3, 0);
            this.lblTemp.Name = "lblTemp";
            this.lblTemp.Size = new System.Drawing.Size(1, 15);
            this.lblTemp.TabIndex = 10;
            this.lblTemp.Text = "-";
            this.lblTemp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUnitsTemp
            // 
            this.lblUnitsTemp.AutoSize = true;
            this.lblUnitsTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUnitsTemp.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblUnitsTemp.ForeColor = System.Drawing.Color.White;
            this.lblUnitsTemp.Location = new System.Drawing.Point(3, 0);
            this.lblUnitsTemp.Name = "lblUnitsTemp";
            this.lblUnitsTemp.Size = new System.Drawing.Size(1, 15);
            this.lblUnitsTemp.TabIndex = 11;
            this.lblUnitsTemp.Text = "Units";
            this.lblUnitsTemp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(35, 48, 62);
            this.pnlTop.Controls.Add(this.chkSensor);
            this.pnlTop.Controls.Add(this.lblSerial);
            this.pnlTop.Controls.Add(this.lblSeparator);
            this.pnlTop.Controls.Add(this.lblSensor);
            this.pnlTop.Controls.Add(this.pctColor);
            this.pnlTop.Controls.Add(this.label4);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.pnlTop.Size = new System.Drawing.Size(339, 38);
            this.pnlTop.TabIndex = 2;
            // 
            // chkSensor
            // 
            this.chkSensor.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkSensor.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.chkSensor.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.chkSensor.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.chkSensor.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.chkSensor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkSensor.ImageList = this.imageList1;
            this.chkSensor.Location = new System.Drawing.Point(294, 7);
            this.chkSensor.Name = "chkSensor";
            this.chkSensor.Size = new System.Drawing.Size(25, 23);
            this.chkSensor.TabIndex = 2;
            this.chkSensor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkSensor.UseVisualStyleBackColor = true;
            this.chkSensor.Visible = false;
            this.chkSensor.CheckedChanged += new System.EventHandler(this.chkSensor_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "unchecked.png");
            this.imageList1.Images.SetKeyName(1, "checked.png");
            // 
            // pctColor
            // 
            this.pctColor.BackgroundImage = Resources.circle16_1;
            this.pctColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pctColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctColor.Location = new System.Drawing.Point(5, 0);
            this.pctColor.Name = "pctColor";
            this.pctColor.Size = new System.Drawing.Size(20, 38);
            this.pctColor.TabIndex = 0;
            this.pctColor.TabStop = false;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Right;
            this.label4.Font = new System.Drawing.Font("Arial Narrow", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(138, 146, 153);
            this.label4.Location = new System.Drawing.Point(311, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 38);
            this.label4.TabIndex = 6;
            this.label4.Text = ">";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMax.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblMax.ForeColor = System.Drawing.Color.FromArgb(47, 198, 86);
            this.lblMax.Location = new System.Drawing.Point(3, 20);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(163, 21);
            this.lblMax.TabIndex = 11;
            this.lblMax.Text = "-";
            this.lblMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMiddle3
            // 
            this.lblMiddle3.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.lblMiddle3.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMiddle3.ForeColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.lblMiddle3.Location = new System.Drawing.Point(0, 20);
            this.lblMiddle3.Margin = new System.Windows.Forms.Padding(0);
            this.lblMiddle3.Name = "lblMiddle3";
            this.lblMiddle3.Size = new System.Drawing.Size(1, 1);
            this.lblMiddle3.TabIndex = 13;
            this.lblMiddle3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMiddle1
            // 
            this.lblMiddle1.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.lblMiddle1.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMiddle1.ForeColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.lblMiddle1.Location = new System.Drawing.Point(0, 0);
            this.lblMiddle1.Margin = new System.Windows.Forms.Padding(0);
            this.lblMiddle1.Name = "lblMiddle1";
            this.lblMiddle1.Size = new System.Drawing.Size(1, 1);
            this.lblMiddle1.TabIndex = 13;
            this.lblMiddle1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UCGraphSelectionSensor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlBack);
            this.Name = "UCGraphSelectionSensor";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.Size = new System.Drawing.Size(354, 126);
            this.pnlBack.ResumeLayout(false);
            this.pnlMiddle.ResumeLayout(false);
            this.tblMiddle.ResumeLayout(false);
            this.tblMiddle.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.tblBottom.ResumeLayout(false);
            this.tblBottom.PerformLayout();
            this.tblTemp.ResumeLayout(false);
            this.tblTemp.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctColor)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Name label, whose fore colour CheckAlarms toggles between red and white.
        /// </summary>
        private System.Windows.Forms.Label lblSensor;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.Label lblVal;
        private System.Windows.Forms.Label lblUnits;
        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.PictureBox pctColor;
        /// <summary>
        /// Hidden checkbox that holds the selection state used by SetCheck.
        /// </summary>
        private System.Windows.Forms.CheckBox chkSensor;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label lblUnitsTemp;
        private System.Windows.Forms.Label lblTemp;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.TableLayoutPanel tblBottom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelMax;
        private System.Windows.Forms.TableLayoutPanel tblTemp;
        private System.Windows.Forms.Panel pnlMiddle;
        private System.Windows.Forms.TableLayoutPanel tblMiddle;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblMiddle4;
        private System.Windows.Forms.Label lblMiddle2;
        private System.Windows.Forms.Label lblMiddle1;
        private System.Windows.Forms.Label lblMiddle3;
        private System.Windows.Forms.Label lblMax;
    }
}
