/*
 * Keeps a read-only grid in step with the sensors' dAlarm dictionaries. Each call adds rows only
 * for alarms not yet listed and records them in mShown. Rows are never edited in place: when a
 * listed alarm disappears, the whole list is cleared and rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RenroZa
{
    /// <summary>
    /// List of every sensor's recorded alarms, newest first.
    /// </summary>
    public class UCTableAlarms : UserControl
    {
        public UCTableAlarms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The alarms already listed, so each refresh only adds the new ones.
        /// </summary>
        private readonly HashSet<CAlarm> mShown = new HashSet<CAlarm>();

        public void Clear()
        {
            dataGridView1.Rows.Clear();
            mShown.Clear();
        }

        /// <summary>
        /// Lists the alarms of all the given sensors: new ones go on top, and the list starts
        /// again when a listed alarm is gone. Sensor threads add to dAlarm while this runs, so
        /// each sensor's alarms are copied first; a copy that meets an add half done is left for
        /// the window's next refresh.
        /// </summary>
        public void SetAlarms(IEnumerable<CSensor> sensors)
        {
            // This is a set, so an alarm found under more than one sensor is listed once.
            var alarms = new HashSet<CAlarm>();
            try
            {
                foreach (CSensor s in sensors)
                    alarms.UnionWith(s.dAlarm.Values.ToArray());
            }
            catch (Exception)
            {
                Form_Dashboard.SetAlarm();
                // The grid is left untouched when the copy fails.
                return;
            }
            // Dropping null keeps it out of the list and out of the subset test.
            alarms.Remove(null);
            // For example, with A and B shown and B and C now present, A is gone, so the grid
            // clears and then lists B and C again.
            if (!mShown.IsSubsetOf(alarms))
                Clear();
            // Alarms are taken oldest first and each is inserted at row 0. Times 1, 2 and 3
            // therefore end as rows 3, 2, 1, with the newest on top.
            foreach (CAlarm a in alarms.Where(x => !mShown.Contains(x)).OrderBy(x => x.TimeStamp))
            {
                // The value passes through ConvertUnits, is formatted with the pressure format,
                // and gets the unit text appended.
                dataGridView1.Rows.Insert(0, a.circle, a.SensorName, a.SensorSerial, a.Kind,
                    CSensor.ConvertUnits(a.Value).ToString(COptions.GetPressureFormat()) + " " + COptions.PressureUnits,
                    a.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                mShown.Add(a);
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel pnlTop;
        private Label lblAlarms;
        private DataGridView dataGridView1;
        private DataGridViewImageColumn colColor;
        private DataGridViewTextBoxColumn colSensor;
        private DataGridViewTextBoxColumn colSerial;
        private DataGridViewTextBoxColumn colKind;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewTextBoxColumn colTime;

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
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            this.pnlTop = new Panel();
            this.lblAlarms = new Label();
            this.dataGridView1 = new DataGridView();
            this.colColor = new DataGridViewImageColumn();
            this.colSensor = new DataGridViewTextBoxColumn();
            this.colSerial = new DataGridViewTextBoxColumn();
            this.colKind = new DataGridViewTextBoxColumn();
            this.colValue = new DataGridViewTextBoxColumn();
            this.colTime = new DataGridViewTextBoxColumn();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FromArgb(32, 43, 56);
            this.pnlTop.Controls.Add(this.lblAlarms);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(30, 0, 30, 0);
            this.pnlTop.Size = new System.Drawing.Size(905, 79);
            this.pnlTop.TabIndex = 0;
            // 
            // lblAlarms
            // 
            this.lblAlarms.Dock = DockStyle.Fill;
            this.lblAlarms.Font = new System.Drawing.Font("Arial", 20.25F);
            this.lblAlarms.ForeColor = System.Drawing.Color.White;
            this.lblAlarms.Image = global::RenroZa.Properties.Resources.alarm32;
            this.lblAlarms.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAlarms.Name = "lblAlarms";
            this.lblAlarms.TabIndex = 0;
            this.lblAlarms.Text = "Alarms";
            this.lblAlarms.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.dataGridView1.BorderStyle = BorderStyle.None;
            this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            headerStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            headerStyle.Font = new System.Drawing.Font("Arial", 12F);
            headerStyle.ForeColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView1.ColumnHeadersHeight = 40;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.colColor,
            this.colSensor,
            this.colSerial,
            this.colKind,
            this.colValue,
            this.colTime});
            defaultStyle.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            defaultStyle.Font = new System.Drawing.Font("Arial", 10F);
            defaultStyle.ForeColor = System.Drawing.Color.White;
            defaultStyle.SelectionBackColor = System.Drawing.Color.FromArgb(44, 60, 77);
            defaultStyle.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridView1.DefaultCellStyle = defaultStyle;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 30;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.TabIndex = 1;
            // 
            // columns
            // 
            this.colColor.FillWeight = 5F;
            this.colColor.HeaderText = "";
            this.colColor.Name = "colColor";
            this.colSensor.FillWeight = 20F;
            this.colSensor.HeaderText = "Sensor";
            this.colSensor.Name = "colSensor";
            this.colSerial.FillWeight = 15F;
            this.colSerial.HeaderText = "Serial";
            this.colSerial.Name = "colSerial";
            this.colKind.FillWeight = 20F;
            this.colKind.HeaderText = "Alarm";
            this.colKind.Name = "colKind";
            this.colValue.FillWeight = 15F;
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colTime.FillWeight = 25F;
            this.colTime.HeaderText = "Time";
            this.colTime.Name = "colTime";
            // 
            // UCTableAlarms
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.pnlTop);
            this.Name = "UCTableAlarms";
            this.Size = new System.Drawing.Size(905, 448);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
