namespace RenroZa
{
    partial class Form_Dashboard
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(26, 36, 46);
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Name = "Form_Dashboard";
            this.Text = "RenroZa";
            this.ResumeLayout(false);
        }
    }
}
