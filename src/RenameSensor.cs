/*
 * Collects a new sensor display name in a borderless, always-on-top dialog, and the caller reads
 * it with GetName after ShowDialog returns. OK and Cancel set the DialogResult, and Enter and
 * Escape trigger them as AcceptButton and CancelButton.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenroZa
{
    /// <summary>
    /// Asks for a sensor's new display name.
    /// </summary>
    public class RenameSensor : Form
    {
        public RenameSensor()
        {
            InitializeComponent();
        }

        public string GetName()
        {
            // Leading and trailing spaces are dropped, so a name typed as only spaces comes back
            // empty.
            return txtName.Text.Trim();
        }


        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel pnlTop;
        private Label lblTitle;
        private Label lblName;
        private TextBox txtName;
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
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.panel1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(44, 60, 77);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.txtName);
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
            this.lblTitle.Text = "Rename Sensor";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblName
            // 
            this.lblName.Font = new Font("Segoe UI", 10F);
            this.lblName.ForeColor = Color.FromArgb(138, 146, 153);
            this.lblName.Location = new Point(20, 58);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(90, 23);
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.BackColor = Color.FromArgb(32, 43, 56);
            this.txtName.BorderStyle = BorderStyle.FixedSingle;
            this.txtName.Font = new Font("Segoe UI", 10F);
            this.txtName.ForeColor = Color.White;
            this.txtName.Location = new Point(120, 55);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(220, 23);
            this.txtName.TabIndex = 0;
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
            this.btnOK.Location = new Point(100, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(71, 30);
            this.btnOK.TabIndex = 1;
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
            this.btnCancel.Location = new Point(190, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(71, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // RenameSensor
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(365, 150);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "RenameSensor";
            this.Padding = new Padding(2);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Rename Sensor";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
