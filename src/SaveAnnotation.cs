/*
 * A borderless, always-on-top dialog that collects a name and multiline comments. The caller may
 * preload the comments with SetComments and sets Text for the header. It then shows the dialog
 * and, on OK, reads GetName and GetComments. Both buttons close the form through their
 * DialogResult, with no click handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenroZa
{
    /// <summary>
    /// Asks for a name and comment lines, for a note or for a saved test. The header shows the
    /// form's Text, so the caller can say what is being saved.
    /// </summary>
    public class SaveAnnotation : Form
    {
        public SaveAnnotation()
        {
            InitializeComponent();
        }

        public void SetComments(List<string> lComments)
        {
            // Each list item becomes one line of the comments box.
            txtComments.Lines = lComments.ToArray();
        }

        public string GetName()
        {
            // Leading and trailing spaces are dropped, so a name of only spaces comes back as an
            // empty string.
            return txtName.Text.Trim();
        }

        public List<string> GetComments()
        {
            return txtComments.Lines.ToList();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The copy happens once, at load, so a Text set before showing appears in the header,
            // but a later change does not.
            lblTitle.Text = Text;
            base.OnLoad(e);
        }


        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel pnlTop;
        private Label lblTitle;
        private Label lblName;
        private TextBox txtName;
        private Label lblComments;
        private TextBox txtComments;
        /// <summary>
        /// This is the AcceptButton, so Enter in the name box closes the dialog with OK. In the
        /// comments box Enter adds a line instead, because that box sets AcceptsReturn.
        /// </summary>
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
            this.lblComments = new Label();
            this.txtComments = new TextBox();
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
            this.panel1.Controls.Add(this.lblComments);
            this.panel1.Controls.Add(this.txtComments);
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
            this.pnlTop.Size = new Size(401, 38);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Save Note";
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
            this.txtName.Size = new Size(260, 23);
            this.txtName.TabIndex = 0;
            // 
            // lblComments
            // 
            this.lblComments.Font = new Font("Segoe UI", 10F);
            this.lblComments.ForeColor = Color.FromArgb(138, 146, 153);
            this.lblComments.Location = new Point(20, 93);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new Size(90, 23);
            this.lblComments.Text = "Comments";
            // 
            // txtComments
            // 
            this.txtComments.AcceptsReturn = true;
            this.txtComments.BackColor = Color.FromArgb(32, 43, 56);
            this.txtComments.BorderStyle = BorderStyle.FixedSingle;
            this.txtComments.Font = new Font("Segoe UI", 10F);
            this.txtComments.ForeColor = Color.White;
            this.txtComments.Location = new Point(120, 90);
            this.txtComments.Multiline = true;
            this.txtComments.ScrollBars = ScrollBars.Vertical;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new Size(260, 150);
            this.txtComments.TabIndex = 1;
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
            this.btnOK.Location = new Point(210, 255);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(71, 30);
            this.btnOK.TabIndex = 2;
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
            this.btnCancel.Location = new Point(300, 255);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(71, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // SaveAnnotation
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(405, 300);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SaveAnnotation";
            this.Padding = new Padding(2);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Save Note";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
