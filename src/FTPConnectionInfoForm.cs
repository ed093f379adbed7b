using System.Windows.Forms;

namespace VelreVel
{
    /// <summary>
    /// Small window with a label, shown from its creation until Close while the panel changes an
    /// FTP directory and lists it.
    /// </summary>
    public class FTPConnectionInfoForm : Form
    {
        private Label infoLabel;

        public FTPConnectionInfoForm()
        {
            this.infoLabel = new System.Windows.Forms.Label();
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ClientSize = new System.Drawing.Size(220, 50);
            this.Controls.Add(this.infoLabel);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FTPConnectionInfoForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FTP";
            Show();
        }

        public void SetLabelText(string text)
        {
            infoLabel.Text = text;
            Refresh();
        }
    }
}
