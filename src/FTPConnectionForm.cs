/*
 * Edits the name, server, port, user and password of the DRARIRAClient it is given. On OK the
 * fields are written straight into that same object; before then nothing in it changes.
 */
using System;
using System.Windows.Forms;

namespace VelreVel
{
    /// <summary>
    /// Edits the given connection in place on OK; Cancel leaves it as it was.
    /// </summary>
    public class FTPConnectionForm : Form
    {
        private DRARIRAClient connection;

        public FTPConnectionForm(DRARIRAClient connection)
        {
            InitializeComponent();

            this.connection = connection;
            nameTextBox.Text = connection.name;
            serverTextBox.Text = connection.server;
            // The control allows 0 to 65535. A port outside that range makes this assignment throw
            // ArgumentOutOfRangeException, so the form is never shown.
            portNumericUpDown.Value = connection.port;
            userTextBox.Text = connection.user;
            passTextBox.Text = connection.pass;
        }

        private void oKButton_Click(object sender, EventArgs e)
        {
            connection.name = nameTextBox.Text;
            connection.server = serverTextBox.Text;
            // The control has no decimal places, so the cast from decimal loses nothing.
            connection.port = (int)portNumericUpDown.Value;
            connection.user = userTextBox.Text;
            // Written last, after all the other fields, and just before the dialog result is set.
            connection.pass = passTextBox.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.portLabel = new System.Windows.Forms.Label();
            this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.userLabel = new System.Windows.Forms.Label();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.passLabel = new System.Windows.Forms.Label();
            this.passTextBox = new System.Windows.Forms.TextBox();
            this.oKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels and fields, one row each
            // 
            this.nameLabel.Location = new System.Drawing.Point(12, 15);
            this.nameLabel.Text = "Name:";
            this.nameTextBox.Location = new System.Drawing.Point(80, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(150, 20);
            this.serverLabel.Location = new System.Drawing.Point(12, 41);
            this.serverLabel.Text = "Server:";
            this.serverTextBox.Location = new System.Drawing.Point(80, 38);
            this.serverTextBox.Name = "serverTextBox";
            this.serverTextBox.Size = new System.Drawing.Size(150, 20);
            this.portLabel.Location = new System.Drawing.Point(12, 67);
            this.portLabel.Text = "Port:";
            this.portNumericUpDown.Location = new System.Drawing.Point(80, 64);
            this.portNumericUpDown.Maximum = 65535;
            this.portNumericUpDown.Name = "portNumericUpDown";
            this.portNumericUpDown.Size = new System.Drawing.Size(70, 20);
            this.userLabel.Location = new System.Drawing.Point(12, 93);
            this.userLabel.Text = "User:";
            this.userTextBox.Location = new System.Drawing.Point(80, 90);
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.Size = new System.Drawing.Size(150, 20);
            this.passLabel.Location = new System.Drawing.Point(12, 119);
            this.passLabel.Text = "Password:";
            this.passTextBox.Location = new System.Drawing.Point(80, 116);
            this.passTextBox.Name = "passTextBox";
            this.passTextBox.Size = new System.Drawing.Size(150, 20);
            this.passTextBox.UseSystemPasswordChar = true;
            this.nameLabel.AutoSize = this.serverLabel.AutoSize = this.portLabel.AutoSize =
                this.userLabel.AutoSize = this.passLabel.AutoSize = true;
            // 
            // oKButton
            // 
            this.oKButton.Location = new System.Drawing.Point(74, 146);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new System.Drawing.Size(75, 23);
            this.oKButton.Text = "OK";
            this.oKButton.Click += new System.EventHandler(this.oKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(155, 146);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // FTPConnectionForm
            // 
            this.AcceptButton = this.oKButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(242, 180);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.nameLabel, this.nameTextBox, this.serverLabel, this.serverTextBox,
                this.portLabel, this.portNumericUpDown, this.userLabel, this.userTextBox,
                this.passLabel, this.passTextBox, this.oKButton, this.cancelButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FTPConnectionForm";
            this.ShowInTaskbar = false;
            this.Text = "FTP connection";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label nameLabel;
        private TextBox nameTextBox;
        private Label serverLabel;
        private TextBox serverTextBox;
        private Label portLabel;
        private NumericUpDown portNumericUpDown;
        private Label userLabel;
        private TextBox userTextBox;
        private Label passLabel;
        private TextBox passTextBox;
        private Button oKButton;
        private Button cancelButton;
    }
}
