/*
 * Shows a borderless, always-on-top dialog for editing one sensor's display settings: its name, a
 * pressure and a temperature colour, a high-pressure alarm limit, and flags for showing it on the
 * graph, zeroing it, and resetting its max and min. The caller loads current values through
 * SetColorAndAlarm, SetCheck and SetName before showing it. After the dialog closes, the caller
 * reads the public fields, GetName and GetAlarm. The checkbox handlers copy each tick state into
 * its matching bool field. Clicking a colour swatch opens a colour dialog and stores the chosen
 * colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenroZa
{
    public class FormSensorColor : Form
    {
        #region variable
        /// <summary>
        /// Set by SetCheck and the checkbox handlers, and read by the caller once the dialog has
        /// closed.
        /// </summary>
        public bool bSelected = false;
        /// <summary>
        /// No setter loads these two flags, so each new dialog starts with both unticked.
        /// </summary>
        public bool bZero = false;
        public bool bReset = false;
        public bool bAlarm = false;

        public Color selectedPressureColor;
        public Color selectedTempColor;
        /// <summary>
        /// Changed only by SetColorAndAlarm, never by typing, so it stays the value GetAlarm falls
        /// back to.
        /// </summary>
        public double HighPressureAlarm = 0;
        #endregion
        public FormSensorColor()
        {
            InitializeComponent();
            // A SensorVariables value of 0 shows only the pressure pair, 1 only the temperature
            // pair, and 2 both; any other value hides all four labels.
            lblTempColor.Visible = (COptions.SensorVariables == 1) || (COptions.SensorVariables == 2);
            lblTempPicker.Visible = (COptions.SensorVariables == 1) || (COptions.SensorVariables == 2);
            lblPressureColor.Visible = (COptions.SensorVariables == 0) || (COptions.SensorVariables == 2);
            lblPressurePicker.Visible = (COptions.SensorVariables == 0) || (COptions.SensorVariables == 2);
        }
        /// <summary>
        /// Wired to the pressure swatch's Click, so the sender is the swatch label.
        /// </summary>
        private void lblPressureColor_Click(object sender, EventArgs e)
        {
            Point screenLoc = ((Control)sender).PointToScreen(Point.Empty);

            // Opens the dialog just under the clicked label; a swatch at screen point (400,300)
            // that is 18 high gives (400,318).
            ColorDialogEx cd = new ColorDialogEx("Choose a color", screenLoc.X, screenLoc.Y + ((Control)sender).Height);
            cd.Color = selectedPressureColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                // On Cancel, both the field and the swatch keep their old colour.
                selectedPressureColor = lblPressurePicker.BackColor = cd.Color;
            }
        }

        private void lblTempColor_Click(object sender, EventArgs e)
        {
            Point screenLoc = ((Control)sender).PointToScreen(Point.Empty);

            ColorDialogEx cd = new ColorDialogEx("Choose a color", screenLoc.X, screenLoc.Y + ((Control)sender).Height);
            cd.Color = selectedTempColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                selectedTempColor = lblTempPicker.BackColor = cd.Color;
            }
        }

        public void SetColorAndAlarm(Color _color, Color _tColor)
        {
            selectedPressureColor = _color;
            selectedTempColor = _tColor;

            lblPressurePicker.BackColor = _color;
            lblTempPicker.BackColor = _tColor;
        }

        public void SetColorAndAlarm(Color _color, Color _tColor, bool _bAlarm, double _alarm)
        {
            SetColorAndAlarm(_color, _tColor);
            // Assigning bAlarm directly keeps it right even when Checked does not change and no
            // CheckedChanged event fires.
            chkAlarm.Checked = bAlarm = _bAlarm;
            HighPressureAlarm = _alarm;
            // ToString and GetAlarm's TryParse both use the current culture, so the shown value
            // parses back.
            txtAlarm.Text = _alarm.ToString();
        }

        public void SetCheck(bool _bSelected)
        {
            chkSelected.Checked = bSelected = _bSelected;
        }

        public void SetName(string _name)
        {
            txtName.Text = _name;
        }

        public string GetName()
        {
            return txtName.Text;
        }

        /// <summary>
        /// The limit typed in, or the one given by SetColorAndAlarm when the text is not a number.
        /// </summary>
        public double GetAlarm()
        {
            double alarm;
            // Empty text also fails to parse and returns the stored limit.
            return double.TryParse(txtAlarm.Text, out alarm) ? alarm : HighPressureAlarm;
        }

        private void chkSelected_CheckedChanged(object sender, EventArgs e)
        {
            bSelected = chkSelected.Checked;
        }

        private void chkAlarm_CheckedChanged(object sender, EventArgs e)
        {
            bAlarm = chkAlarm.Checked;
        }

        private void chkZero_CheckedChanged(object sender, EventArgs e)
        {
            bZero = chkZero.Checked;
        }

        private void chkReset_CheckedChanged(object sender, EventArgs e)
        {
            bReset = chkReset.Checked;
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        private Button btnSave;
        private Button btnCancel;
        private Panel panel1;
        private Panel pnlTop;
        private Label lblSensor;
        private PictureBox pctColor;
        private Label lblPressurePicker;
        private Label lblPressureColor;
        private ImageList imageList1;
        private Label lblTempPicker;
        private Label lblTempColor;
        private Label lblName;
        private TextBox txtName;
        private CheckBox chkSelected;
        private CheckBox chkAlarm;
        private TextBox txtAlarm;
        private CheckBox chkZero;
        private CheckBox chkReset;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnSave and btnCancel carry DialogResult values, so clicking either closes a modal
        /// ShowDialog with OK or Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSensorColor));
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.panel1 = new Panel();
            this.lblTempPicker = new Label();
            this.lblTempColor = new Label();
            this.imageList1 = new ImageList(this.components);
            this.lblPressurePicker = new Label();
            this.lblPressureColor = new Label();
            this.pnlTop = new Panel();
            this.lblSensor = new Label();
            this.pctColor = new PictureBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.chkSelected = new CheckBox();
            this.chkAlarm = new CheckBox();
            this.txtAlarm = new TextBox();
            this.chkZero = new CheckBox();
            this.chkReset = new CheckBox();
            this.panel1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((ISupportInitialize)(this.pctColor)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.BackColor = Color.FromArgb(32, 43, 56);
            this.btnSave.DialogResult = DialogResult.OK;
            this.btnSave.FlatAppearance.BorderColor = Color.FromArgb(44, 53, 61);
            this.btnSave.FlatAppearance.BorderSize = 2;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = Color.White;
            this.btnSave.ImageAlign = ContentAlignment.TopCenter;
            this.btnSave.Location = new Point(81, 276);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(71, 30);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "OK";
            this.btnSave.TextAlign = ContentAlignment.TopCenter;
            this.btnSave.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.FromArgb(32, 43, 56);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = Color.FromArgb(44, 53, 61);
            this.btnCancel.FlatAppearance.BorderSize = 2;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.ImageAlign = ContentAlignment.TopCenter;
            this.btnCancel.Location = new Point(167, 276);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(71, 30);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = ContentAlignment.TopCenter;
            this.btnCancel.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(44, 60, 77);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.chkSelected);
            this.panel1.Controls.Add(this.chkAlarm);
            this.panel1.Controls.Add(this.txtAlarm);
            this.panel1.Controls.Add(this.chkZero);
            this.panel1.Controls.Add(this.chkReset);
            this.panel1.Controls.Add(this.lblTempPicker);
            this.panel1.Controls.Add(this.lblTempColor);
            this.panel1.Controls.Add(this.lblPressurePicker);
            this.panel1.Controls.Add(this.lblPressureColor);
            this.panel1.Controls.Add(this.pnlTop);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(321, 335);
            this.panel1.TabIndex = 19;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new Font("Segoe UI", 10F);
            this.lblName.ForeColor = Color.FromArgb(138, 146, 153);
            this.lblName.Location = new Point(25, 50);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(45, 19);
            this.lblName.TabIndex = 60;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.BackColor = Color.FromArgb(32, 43, 56);
            this.txtName.BorderStyle = BorderStyle.FixedSingle;
            this.txtName.Font = new Font("Segoe UI", 9.75F);
            this.txtName.ForeColor = Color.White;
            this.txtName.Location = new Point(142, 48);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(148, 23);
            this.txtName.TabIndex = 1;
            // 
            // chkSelected
            // 
            this.chkSelected.Font = new Font("Segoe UI", 10F);
            this.chkSelected.ForeColor = Color.White;
            this.chkSelected.Location = new Point(25, 135);
            this.chkSelected.Name = "chkSelected";
            this.chkSelected.Size = new Size(265, 23);
            this.chkSelected.TabIndex = 2;
            this.chkSelected.Text = "Show on graph";
            this.chkSelected.CheckedChanged += new EventHandler(this.chkSelected_CheckedChanged);
            // 
            // chkAlarm
            // 
            this.chkAlarm.Font = new Font("Segoe UI", 10F);
            this.chkAlarm.ForeColor = Color.White;
            this.chkAlarm.Location = new Point(25, 165);
            this.chkAlarm.Name = "chkAlarm";
            this.chkAlarm.Size = new Size(115, 23);
            this.chkAlarm.TabIndex = 3;
            this.chkAlarm.Text = "High alarm";
            this.chkAlarm.CheckedChanged += new EventHandler(this.chkAlarm_CheckedChanged);
            // 
            // txtAlarm
            // 
            this.txtAlarm.BackColor = Color.FromArgb(32, 43, 56);
            this.txtAlarm.BorderStyle = BorderStyle.FixedSingle;
            this.txtAlarm.Font = new Font("Segoe UI", 9.75F);
            this.txtAlarm.ForeColor = Color.White;
            this.txtAlarm.Location = new Point(142, 165);
            this.txtAlarm.Name = "txtAlarm";
            this.txtAlarm.Size = new Size(148, 23);
            this.txtAlarm.TabIndex = 4;
            // 
            // chkZero
            // 
            this.chkZero.Font = new Font("Segoe UI", 10F);
            this.chkZero.ForeColor = Color.White;
            this.chkZero.Location = new Point(25, 200);
            this.chkZero.Name = "chkZero";
            this.chkZero.Size = new Size(265, 23);
            this.chkZero.TabIndex = 5;
            this.chkZero.Text = "Zero sensor";
            this.chkZero.CheckedChanged += new EventHandler(this.chkZero_CheckedChanged);
            // 
            // chkReset
            // 
            this.chkReset.Font = new Font("Segoe UI", 10F);
            this.chkReset.ForeColor = Color.White;
            this.chkReset.Location = new Point(25, 230);
            this.chkReset.Name = "chkReset";
            this.chkReset.Size = new Size(265, 23);
            this.chkReset.TabIndex = 6;
            this.chkReset.Text = "Reset max and min";
            this.chkReset.CheckedChanged += new EventHandler(this.chkReset_CheckedChanged);
            // 
            // lblTempPicker
            // 
            this.lblTempPicker.BackColor = Color.White;
            this.lblTempPicker.Location = new Point(142, 103);
            this.lblTempPicker.Name = "lblTempPicker";
            this.lblTempPicker.Size = new Size(148, 18);
            this.lblTempPicker.TabIndex = 59;
            this.lblTempPicker.Click += new EventHandler(this.lblTempColor_Click);
            // 
            // lblTempColor
            // 
            this.lblTempColor.AutoSize = true;
            this.lblTempColor.Font = new Font("Segoe UI", 10F);
            this.lblTempColor.ForeColor = Color.FromArgb(138, 146, 153);
            this.lblTempColor.Location = new Point(25, 103);
            this.lblTempColor.Name = "lblTempColor";
            this.lblTempColor.Size = new Size(82, 19);
            this.lblTempColor.TabIndex = 58;
            this.lblTempColor.Text = "Temp. Color";
            this.lblTempColor.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "unchecked_light2.png");
            this.imageList1.Images.SetKeyName(1, "checked_light2.png");
            // 
            // lblPressurePicker
            // 
            this.lblPressurePicker.BackColor = Color.White;
            this.lblPressurePicker.Location = new Point(142, 80);
            this.lblPressurePicker.Name = "lblPressurePicker";
            this.lblPressurePicker.Size = new Size(148, 18);
            this.lblPressurePicker.TabIndex = 23;
            this.lblPressurePicker.Click += new EventHandler(this.lblPressureColor_Click);
            // 
            // lblPressureColor
            // 
            this.lblPressureColor.AutoSize = true;
            this.lblPressureColor.Font = new Font("Segoe UI", 10F);
            this.lblPressureColor.ForeColor = Color.FromArgb(138, 146, 153);
            this.lblPressureColor.Location = new Point(25, 80);
            this.lblPressureColor.Name = "lblPressureColor";
            this.lblPressureColor.Size = new Size(98, 19);
            this.lblPressureColor.TabIndex = 22;
            this.lblPressureColor.Text = "Pressure Color";
            this.lblPressureColor.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = Color.FromArgb(35, 48, 62);
            this.pnlTop.Controls.Add(this.lblSensor);
            this.pnlTop.Controls.Add(this.pctColor);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(5, 0, 0, 0);
            this.pnlTop.Size = new Size(321, 38);
            this.pnlTop.TabIndex = 16;
            // 
            // lblSensor
            // 
            this.lblSensor.Dock = DockStyle.Left;
            this.lblSensor.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSensor.ForeColor = Color.White;
            this.lblSensor.Location = new Point(54, 0);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Padding = new Padding(5, 0, 0, 0);
            this.lblSensor.Size = new Size(193, 38);
            this.lblSensor.TabIndex = 3;
            this.lblSensor.Text = "Sensor Color";
            this.lblSensor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pctColor
            // 
            this.pctColor.BackgroundImage = Properties.Resources.icon_settings32;
            this.pctColor.BackgroundImageLayout = ImageLayout.Center;
            this.pctColor.Dock = DockStyle.Left;
            this.pctColor.Location = new Point(5, 0);
            this.pctColor.Name = "pctColor";
            this.pctColor.Size = new Size(49, 38);
            this.pctColor.TabIndex = 0;
            this.pctColor.TabStop = false;
            // 
            // FormSensorColor
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(325, 339);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormSensorColor";
            this.Padding = new Padding(2);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FormSensorColor";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            ((ISupportInitialize)(this.pctColor)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
	}
}
