/*
 * Shows a borderless, always-on-top dialog with a dark title row and a centered message. Callers
 * set the icon and title with SetTitle and the text with SetLabel before ShowDialog. The OK button
 * returns DialogResult.OK and is the AcceptButton, so a click or Enter closes the dialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RenroZa
{
    /// <summary>
    /// Borderless message box with one OK button. The title shows an information icon, or an
    /// alarm icon for a warning.
    /// </summary>
    public class MessageI : Form
    {
        public MessageI()
        {
            InitializeComponent();
        }

        public void SetTitle(bool bInfo, string sTitle)
        {
            // When bInfo is true this picks the information icon, otherwise the alarm icon; the
            // designer starts the dialog with the information icon.
            pctIcon.BackgroundImage = bInfo ? Properties.Resources.info32 : Properties.Resources.alarm32;
            lblTitle.Text = sTitle;
        }

        public void SetLabel(string sText)
        {
            lblMessage.Text = sText;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel pnlTop;
        private PictureBox pctIcon;
        private Label lblTitle;
        private Label lblMessage;
        private Button btnOK;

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
            this.pctIcon = new PictureBox();
            this.lblTitle = new Label();
            this.lblMessage = new Label();
            this.btnOK = new Button();
            this.panel1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(44, 60, 77);
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.pnlTop);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = Color.FromArgb(35, 48, 62);
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Controls.Add(this.pctIcon);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(5, 0, 0, 0);
            this.pnlTop.Size = new Size(361, 38);
            // 
            // pctIcon
            // 
            this.pctIcon.BackgroundImage = Properties.Resources.info32;
            this.pctIcon.BackgroundImageLayout = ImageLayout.Center;
            this.pctIcon.Dock = DockStyle.Left;
            this.pctIcon.Name = "pctIcon";
            this.pctIcon.Size = new Size(49, 38);
            this.pctIcon.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Notice";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new Font("Segoe UI", 10F);
            this.lblMessage.ForeColor = Color.White;
            this.lblMessage.Location = new Point(20, 50);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(321, 70);
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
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
            this.btnOK.Location = new Point(145, 130);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(71, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // MessageI
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(365, 179);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "MessageI";
            this.Padding = new Padding(2);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MessageI";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctIcon)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
