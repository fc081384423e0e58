/*
 * Fills a flow panel with one UCTileSensor per sensor. Each tile is given its sensor and that
 * sensor's own mSensorLogic. Rename and label updates are forwarded to every tile.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenroZa
{
    /// <summary>
    /// The dashboard: one tile per sensor with its live value, maximum and minimum.
    /// </summary>
    public class UCTableReadings : UserControl
    {
        /// <summary>
        /// Tiles keyed by sensor name, with the same keys as dSensors.
        /// </summary>
        public Dictionary<string, UCTileSensor> dUCSensors = new Dictionary<string, UCTileSensor>();
        public Dictionary<string, CSensor> dSensors;

        public UCTableReadings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds one tile per sensor, keyed by sensor name. Call ClearSensors first.
        /// </summary>
        public void SetSensors(Dictionary<string, CSensor> l_dSensors)
        {
            dSensors = l_dSensors;
            foreach (string sName in dSensors.Keys)
            {
                UCTileSensor uc = new UCTileSensor();
                // The flow panel places tiles in the order they are added and wraps them onto new
                // rows. This margin keeps a 10-pixel gap around each tile.
                uc.Margin = new Padding(10);
                uc.SetSensor(dSensors[sName]);
                // Each tile takes its logic from its own sensor, so there is no separate
                // SetSensorLogic step.
                uc.SetSensorLogic(dSensors[sName].mSensorLogic);
                uc.SetVals();
                dUCSensors[sName] = uc;
                innerPanel.Controls.Add(uc);
            }
        }

        public void ClearSensors()
        {
            foreach (UCTileSensor uc in dUCSensors.Values)
            {
                // Disposing a tile also removes it from innerPanel.
                uc.Dispose();
            }
            dUCSensors.Clear();
        }

        public void DoRename()
        {
            foreach (UCTileSensor uc in dUCSensors.Values)
            {
                uc.DoRename();
            }
        }

        public void UpdateLabels()
        {
            // An exception from any tile is swallowed, and the tiles after it are not updated in
            // that call.
            try
            {
                foreach (UCTileSensor uc in dUCSensors.Values)
                {
                    uc.UpdateLabel();
                }
            }
            catch { }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel pnlTop;
        private Label lblReadings;
        private FlowLayoutPanel innerPanel;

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
            this.lblReadings = new Label();
            this.innerPanel = new FlowLayoutPanel();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.pnlTop.Controls.Add(this.lblReadings);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(30, 0, 30, 0);
            this.pnlTop.Size = new System.Drawing.Size(905, 79);
            this.pnlTop.TabIndex = 0;
            // 
            // lblReadings
            // 
            this.lblReadings.Dock = DockStyle.Fill;
            this.lblReadings.Font = new System.Drawing.Font("Arial", 20.25F);
            this.lblReadings.ForeColor = System.Drawing.Color.White;
            this.lblReadings.Image = global::RenroZa.Properties.Resources.icon_home32;
            this.lblReadings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblReadings.Name = "lblReadings";
            this.lblReadings.TabIndex = 0;
            this.lblReadings.Text = "Dashboard";
            this.lblReadings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // innerPanel
            // 
            this.innerPanel.AutoScroll = true;
            this.innerPanel.Dock = DockStyle.Fill;
            this.innerPanel.Location = new System.Drawing.Point(0, 79);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.Padding = new Padding(10);
            this.innerPanel.Size = new System.Drawing.Size(905, 369);
            this.innerPanel.TabIndex = 1;
            // 
            // UCTableReadings
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.Controls.Add(this.innerPanel);
            this.Controls.Add(this.pnlTop);
            this.Name = "UCTableReadings";
            this.Size = new System.Drawing.Size(905, 448);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
