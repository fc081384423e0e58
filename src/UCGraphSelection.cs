/*
 * Builds one UCGraphSelectionSensor tile per sensor in a scrolling panel and forwards
 * SetSensorLogic, DoRename and UpdateLabels to every tile. The select-all box writes only the
 * public flags bSelected and bChanged, which other code reads. RecoverBackupState sets the box
 * back from the sensors' Enabled values without raising bChanged. SetSensorLogic may be called
 * before or after SetSensors: before, the stored logic is handed to each new tile; after, the
 * existing tiles get it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RenroZa
{
    /// <summary>
    /// Column of sensor tiles beside the graph, with a box that selects or clears them all. The
    /// box only sets bSelected and bChanged; the logic's timer pushes the change to the tiles.
    /// </summary>
    public class UCGraphSelection : UserControl
    {
        /// <summary>
        /// Tiles keyed by sensor name, with the same keys as dSensors.
        /// </summary>
        public Dictionary<string, UCGraphSelectionSensor> dUCSensors = new Dictionary<string, UCGraphSelectionSensor>();
        public Dictionary<string, CSensor> dSensors;
        public CSensorLogic mSensorLogic;
        /// <summary>
        /// Starts true, to match the select-all box, which the designer code creates checked.
        /// </summary>
        public bool bSelected = true;
        /// <summary>
        /// Nothing in this class resets this flag, so the code that reads it must clear it.
        /// </summary>
        public bool bChanged = false;
        /// <summary>
        /// Set while the box is changed from code, so that change is not taken as the user's.
        /// </summary>
        private bool bRecovering = false;

        public UCGraphSelection()
        {
            InitializeComponent();
        }

        public void SetSensorLogic(CSensorLogic l_sensorLogic)
        {
            mSensorLogic = l_sensorLogic;
            // Tiles added later by SetSensors receive mSensorLogic there, so this loop covers only
            // the tiles that already exist.
            foreach (UCGraphSelectionSensor uc in dUCSensors.Values)
            {
                uc.SetSensorLogic(l_sensorLogic);
            }
        }

        /// <summary>
        /// Adds one tile per sensor, keyed by sensor name. Call ClearSensors first.
        /// </summary>
        public void SetSensors(Dictionary<string, CSensor> l_dSensors)
        {
            dSensors = l_dSensors;
            foreach (string sName in dSensors.Keys)
            {
                UCGraphSelectionSensor uc = new UCGraphSelectionSensor();
                uc.Dock = DockStyle.Top;
                uc.SetSensor(dSensors[sName]);
                uc.SetVals();
                if (mSensorLogic != null)
                    uc.SetSensorLogic(mSensorLogic);
                dUCSensors[sName] = uc;
                innerPanel.Controls.Add(uc);
                // Top docking lays out controls from the back of the z-order. Bringing each new
                // tile to the front therefore places it below the earlier tiles, so tiles run top
                // to bottom in the dictionary's order.
                uc.BringToFront();
            }
        }

        public void ClearSensors()
        {
            foreach (UCGraphSelectionSensor uc in dUCSensors.Values)
            {
                // Disposing a tile also removes it from innerPanel.
                uc.Dispose();
            }
            dUCSensors.Clear();
        }

        public void DoRename()
        {
            foreach (UCGraphSelectionSensor uc in dUCSensors.Values)
            {
                uc.DoRename();
            }
        }

        /// <summary>
        /// Shows the box checked when every sensor is enabled, without marking a change.
        /// </summary>
        public void RecoverBackupState()
        {
            // CheckedChanged fires synchronously inside the assignment below, so the flag has to
            // be set before it.
            bRecovering = true;
            // All returns true for an empty dictionary. So zero sensors give a checked box, a null
            // dSensors an unchecked one, and one disabled sensor out of three an unchecked one.
            chkAll.Checked = bSelected = dSensors != null && dSensors.Values.All(x => x.Enabled);
            bRecovering = false;
        }

        public void UpdateLabels()
        {
            // An exception from any tile is swallowed, and the tiles after it are not updated in
            // that call.
            try
            {
                foreach (UCGraphSelectionSensor uc in dUCSensors.Values)
                {
                    uc.UpdateLabel();
                }
            }
            catch { }
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            if (bRecovering)
                return;
            bSelected = chkAll.Checked;
            bChanged = true;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel pnlTop;
        private CheckBox chkAll;
        private Panel innerPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlTop = new Panel();
            this.chkAll = new CheckBox();
            this.innerPanel = new Panel();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.pnlTop.Controls.Add(this.chkAll);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(10, 0, 0, 0);
            this.pnlTop.Size = new System.Drawing.Size(360, 40);
            this.pnlTop.TabIndex = 0;
            // 
            // chkAll
            // 
            this.chkAll.Checked = true;
            this.chkAll.Dock = DockStyle.Fill;
            this.chkAll.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.chkAll.ForeColor = System.Drawing.Color.White;
            this.chkAll.Name = "chkAll";
            this.chkAll.TabIndex = 0;
            this.chkAll.Text = "Select all";
            this.chkAll.CheckedChanged += new EventHandler(this.chkAll_CheckedChanged);
            // 
            // innerPanel
            // 
            this.innerPanel.AutoScroll = true;
            this.innerPanel.Dock = DockStyle.Fill;
            this.innerPanel.Location = new System.Drawing.Point(0, 40);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.Size = new System.Drawing.Size(360, 408);
            this.innerPanel.TabIndex = 1;
            // 
            // UCGraphSelection
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.Controls.Add(this.innerPanel);
            this.Controls.Add(this.pnlTop);
            this.Name = "UCGraphSelection";
            this.Size = new System.Drawing.Size(360, 448);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
