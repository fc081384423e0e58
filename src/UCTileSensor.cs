/*
 * Shows one sensor on a dashboard tile: its name, a main reading with units, max/min labels beside
 * it, and a bottom strip for a second reading. SetSensor must be called before any display method,
 * because they all read mSensor without a null check. After that, SetVals fills the name and units
 * once, and UpdateLabel refreshes the readings and extremes on each later call.
 * COptions.SensorVariables picks the layout: 0 shows pressure, 2 shows pressure in the middle and
 * temperature in the bottom strip, and any other value shows temperature. CheckAlarms flashes the
 * background only if it is called again and again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RenroZa
{
    public partial class UCTileSensor : UserControl
    {
        /// <summary>
        /// Set only through SetSensor; every method that reads it fails if it is still unset.
        /// </summary>
        private CSensor mSensor;
        public CSensorLogic mSensorLogic;
        public bool bChanged = false;
        public bool bSelected = false;
        public bool bCalibration = false;
        public bool DashBoard = true;

        public UCTileSensor(bool l_bCalibration = false)
        {
            // Stored before InitializeComponent builds the child controls.
            bCalibration = l_bCalibration;
            InitializeComponent();
            
        }

        public void SetSensor(CSensor l_Sensor)
        {
            mSensor = l_Sensor;
        }

        public void SetSensorLogic(CSensorLogic l_sensorLogic)
        {
            mSensorLogic = l_sensorLogic;
        }

        //Checks if sensor is renamed
        public void DoRename()
        {
            // The label changes only when the sensor reports a rename; otherwise it keeps its
            // current text.
            if (mSensor.bRenamed)
            {
                lblSensor.Text = mSensor.SensorNewName;
            }
        }

        public void ResetMaxMin()
        {

        }
        public void SetVals()
        {
            // A null or empty custom name falls back to a generated one, e.g. sensor number 3
            // shows as "Sensor 3".
            lblSensor.Text = (mSensor.SensorNewName == null ||
                mSensor.SensorNewName == "") ?
                "Sensor " + mSensor.SensorNumber : mSensor.SensorNewName;

            // The extremes start as dashes until UpdateLabel supplies real values.
            lblMax.Text = "-";
            lblMin.Text = "-";
            // Value 0 gives pressure units and value, any value other than 0 or 2 gives
            // temperature, and the bottom strip stays hidden in both cases.
            if (COptions.SensorVariables != 2)
            {
                tblBottom.Visible = false;
                lblUnits.Text = (COptions.SensorVariables == 0) ? mSensor.SensorUnits : mSensor.SensorTempUnits;


                lblVal.Text = (COptions.SensorVariables == 0) ?
                    CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat()) :
                    CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());
            }
            else
            {
                // With both variables shown, pressure goes in the large middle label and
                // temperature in the bottom strip.
                tblBottom.Visible = true;
                lblUnits.Text = mSensor.SensorUnits;
                lblVal.Text = CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat());

                lblUnitsTemp.Text = mSensor.SensorTempUnits;
                lblTemp.Text = CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());
            }
        }

        //Check if sensors is in an alarm state and flash background in red
        public void CheckAlarms()
        {
            if (mSensor.InAlarm)
            {
                // Each call in alarm swaps the color, White to Red then back, so the flash rate is
                // the rate of the caller's calls. Both tables get the same color, so they flash
                // together.
                if (tblMiddle.BackColor == Color.White)
                    tblMiddle.BackColor = tblBottom.BackColor = Color.Red;
                else
                    tblMiddle.BackColor = tblBottom.BackColor = Color.White;

            }
            else
            {
                // Leaving the alarm state always restores white, even if the last toggle left the
                // tile red.
                tblMiddle.BackColor = tblBottom.BackColor = Color.White;
            }
        }

        public void ResetAlarms()
        {
            tblMiddle.BackColor = tblBottom.BackColor = Color.White;
        }

        public void UpdateLabelCalibration(double Val)
        {
            // The value is formatted as given, without the ConvertUnits step that the other
            // pressure paths use.
            lblVal.Text = Val.ToString(COptions.GetPressureFormat());
        }

        //Update all labels
        public void UpdateLabel()
        {
            // Labels must be changed on the UI thread. Invoke runs the same work there and blocks
            // the calling thread until it finishes. The else branch repeats that work when the
            // call is already on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    if (COptions.SensorVariables != 2)
                    {
                        tblBottom.Visible = false;
                        lblVal.Text = (COptions.SensorVariables == 0) ?
                            CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat()) :
                            CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());


                        // In single-variable mode the extremes follow the chosen variable, using
                        // the matching conversion and format.
                        lblMax.Text = (COptions.SensorVariables == 0) ?
                            CSensor.ConvertUnits(mSensor.SensorMaxPresValue).ToString(COptions.GetPressureFormat()) :
                            CSensor.ConvertUnitsTemp(mSensor.SensorMaxTempValue).ToString(COptions.GetTempFormat());

                        lblMin.Text = (COptions.SensorVariables == 0) ?
                            CSensor.ConvertUnits(mSensor.SensorMinPresValue).ToString(COptions.GetPressureFormat()) :
                            CSensor.ConvertUnitsTemp(mSensor.SensorMinTempValue).ToString(COptions.GetTempFormat());
                    }
                    else
                    {
                        tblBottom.Visible = true;
                        lblVal.Text = CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat());
                        lblTemp.Text = CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());
                        lblTemp.Refresh();

                        // In mode 2 the max and min labels show pressure extremes only; the
                        // temperature extremes are not displayed.
                        lblMax.Text = CSensor.ConvertUnits(mSensor.SensorMaxPresValue).ToString(COptions.GetPressureFormat());

                        lblMin.Text = CSensor.ConvertUnits(mSensor.SensorMinPresValue).ToString(COptions.GetPressureFormat());
                    }

                    // Refresh repaints at once instead of waiting for the message loop, so the new
                    // text shows even if the UI thread stays busy.
                    lblVal.Refresh();
                    lblMax.Refresh();
                    lblMin.Refresh();
                }));
            }
            else
            {
                if (COptions.SensorVariables != 2)
                {
                    tblBottom.Visible = false;
                    lblVal.Text = (COptions.SensorVariables == 0) ?
                        CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat()) :
                        CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());


                    lblMax.Text = (COptions.SensorVariables == 0) ?
                        CSensor.ConvertUnits(mSensor.SensorMaxPresValue).ToString(COptions.GetPressureFormat()) :
                        CSensor.ConvertUnitsTemp(mSensor.SensorMaxTempValue).ToString(COptions.GetTempFormat());

                    lblMin.Text = (COptions.SensorVariables == 0) ?
                        CSensor.ConvertUnits(mSensor.SensorMinPresValue).ToString(COptions.GetPressureFormat()) :
                        CSensor.ConvertUnitsTemp(mSensor.SensorMinTempValue).ToString(COptions.GetTempFormat());
                }
                else
                {
                    tblBottom.Visible = true;
                    lblVal.Text = CSensor.ConvertUnits(mSensor.SensorPresValue).ToString(COptions.GetPressureFormat());
                    lblTemp.Text = CSensor.ConvertUnitsTemp(mSensor.SensorTempValue).ToString(COptions.GetTempFormat());
                    lblTemp.Refresh();

                    lblMax.Text = CSensor.ConvertUnits(mSensor.SensorMaxPresValue).ToString(COptions.GetPressureFormat());

                    lblMin.Text = CSensor.ConvertUnits(mSensor.SensorMinPresValue).ToString(COptions.GetPressureFormat());

                }

                lblVal.Refresh();
                lblMax.Refresh();
                lblMin.Refresh();
            }
        }

        public void CheckImageName()
        {
            // Uses the same name fallback as SetVals, then repaints the label at once.
            lblSensor.Text = (mSensor.SensorNewName == null ||
                mSensor.SensorNewName == "") ?
                "Sensor " + mSensor.SensorNumber : mSensor.SensorNewName;

            lblSensor.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container holds the image list created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            try
            {
                // Disposing a child control removes it from Controls, so always disposing index 0
                // empties the collection.
                while (Controls.Count > 0)
                {
                    Controls[0].Dispose();
                }
                Controls.Clear();

            }
            catch (Exception)
            {
            }
            base.Dispose(disposing);
        }
    }
}
