/*
 * Dialog for the Y axis scale. SetAll fills the check box from Form_Dashboard.AxisAuto and the two
 * text boxes from the given limits. After the dialog closes, GetScale turns the controls back into
 * a tuple of automatic, maximum and minimum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenroZa
{
    /// <summary>
    /// Sets the Y axis scale: automatic, or fixed between a minimum and a maximum.
    /// </summary>
    public class FormScale : Form
    {
        public FormScale()
        {
            InitializeComponent();
        }

        public void SetAll(double max, double min)
        {
            // Only the check box comes from the shared static flag. The limits come from the
            // arguments.
            chkAuto.Checked = Form_Dashboard.AxisAuto;
            // NaN shows as an empty box. Empty text later fails to parse, so for SetAll(NaN, 0)
            // with Automatic unchecked, GetScale returns null.
            txtMax.Text = double.IsNaN(max) ? "" : max.ToString();
            txtMin.Text = double.IsNaN(min) ? "" : min.ToString();
        }

        /// <summary>
        /// Automatic, maximum and minimum; null when a fixed scale has a limit that is not a
        /// number.
        /// </summary>
        public Tuple<bool, double, double> GetScale()
        {
            if (chkAuto.Checked)
                return new Tuple<bool, double, double>(true, 0, 0);
            double max, min;
            // Both limits are parsed with the current culture, which matches the ToString used in
            // SetAll. If max fails to parse, min is not tried, and the two limits are returned as
            // typed, without being compared.
            if (!double.TryParse(txtMax.Text, out max) || !double.TryParse(txtMin.Text, out min))
                return null;
            return new Tuple<bool, double, double>(false, max, min);
        }


        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel pnlTop;
        private Label lblTitle;
        private CheckBox chkAuto;
        private Label lblMax;
        private TextBox txtMax;
        private Label lblMin;
        private TextBox txtMin;
        private Button btnOK;
        private Button btnCancel;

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
            this.panel1 = new Panel();
            this.pnlTop = new Panel();
            this.lblTitle = new Label();
            this.chkAuto = new CheckBox();
            this.lblMax = new Label();
            this.txtMax = new TextBox();
            this.lblMin = new Label();
            this.txtMin = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.panel1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(44, 60, 77);
            this.panel1.Controls.Add(this.chkAuto);
            this.panel1.Controls.Add(this.lblMax);
            this.panel1.Controls.Add(this.txtMax);
            this.panel1.Controls.Add(this.lblMin);
            this.panel1.Controls.Add(this.txtMin);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.pnlTop);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = Color.FromArgb(35, 48, 62);
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(10, 0, 0, 0);
            this.pnlTop.Size = new Size(361, 38);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Y Axis Scale";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkAuto
            // 
            this.chkAuto.Font = new Font("Segoe UI", 10F);
            this.chkAuto.ForeColor = Color.White;
            this.chkAuto.Location = new Point(20, 55);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new Size(200, 23);
            this.chkAuto.TabIndex = 0;
            this.chkAuto.Text = "Automatic";
            // 
            // lblMax
            // 
            this.lblMax.Font = new Font("Segoe UI", 10F);
            this.lblMax.ForeColor = Color.FromArgb(138, 146, 153);
            this.lblMax.Location = new Point(20, 93);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new Size(90, 23);
            this.lblMax.Text = "Maximum";
            // 
            // txtMax
            // 
            this.txtMax.BackColor = Color.FromArgb(32, 43, 56);
            this.txtMax.BorderStyle = BorderStyle.FixedSingle;
            this.txtMax.Font = new Font("Segoe UI", 10F);
            this.txtMax.ForeColor = Color.White;
            this.txtMax.Location = new Point(120, 90);
            this.txtMax.Name = "txtMax";
            this.txtMax.Size = new Size(220, 23);
            this.txtMax.TabIndex = 1;
            // 
            // lblMin
            // 
            this.lblMin.Font = new Font("Segoe UI", 10F);
            this.lblMin.ForeColor = Color.FromArgb(138, 146, 153);
            this.lblMin.Location = new Point(20, 128);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new Size(90, 23);
            this.lblMin.Text = "Minimum";
            // 
            // txtMin
            // 
            this.txtMin.BackColor = Color.FromArgb(32, 43, 56);
            this.txtMin.BorderStyle = BorderStyle.FixedSingle;
            this.txtMin.Font = new Font("Segoe UI", 10F);
            this.txtMin.ForeColor = Color.White;
            this.txtMin.Location = new Point(120, 125);
            this.txtMin.Name = "txtMin";
            this.txtMin.Size = new Size(220, 23);
            this.txtMin.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.FromArgb(32, 43, 56);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.FlatAppearance.BorderColor = Color.FromArgb(44, 53, 61);
            this.btnOK.FlatAppearance.BorderSize = 2;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.Font = new Font("Segoe UI", 9.75F);
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(100, 172);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(71, 30);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.FromArgb(32, 43, 56);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = Color.FromArgb(44, 53, 61);
            this.btnCancel.FlatAppearance.BorderSize = 2;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 9.75F);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.Location = new Point(190, 172);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(71, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // FormScale
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(365, 220);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormScale";
            this.Padding = new Padding(2);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Y Axis Scale";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
