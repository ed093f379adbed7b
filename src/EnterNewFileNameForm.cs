/*
 * Lets the user edit a destination name beside a display of the source, both taken from the
 * EnterNewFileNameClass given to the constructor. Only OK writes the edited text back; any other
 * way out leaves destination as it was.
 */
using System;
using System.Windows.Forms;

namespace VelreVel
{
    /// <summary>
    /// Shows the source and asks for the destination, which starts as handed in; OK writes the
    /// text back into the given class.
    /// </summary>
    public class EnterNewFileNameForm : Form
    {
        private EnterNewFileNameClass info;

        public EnterNewFileNameForm(EnterNewFileNameClass info)
        {
            InitializeComponent();
            this.info = info;
            sourceLabel.Text = info.source;
            // Prefilled, so pressing OK without editing returns the same destination.
            destinationTextBox.Text = info.destination;
        }

        private void oKButton_Click(object sender, EventArgs e)
        {
            info.destination = destinationTextBox.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.sourceLabel = new System.Windows.Forms.Label();
            this.destinationTextBox = new System.Windows.Forms.TextBox();
            this.oKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // sourceLabel
            // 
            this.sourceLabel.AutoEllipsis = true;
            this.sourceLabel.Location = new System.Drawing.Point(12, 9);
            this.sourceLabel.Name = "sourceLabel";
            this.sourceLabel.Size = new System.Drawing.Size(300, 18);
            // 
            // destinationTextBox
            // 
            this.destinationTextBox.Location = new System.Drawing.Point(12, 28);
            this.destinationTextBox.Name = "destinationTextBox";
            this.destinationTextBox.Size = new System.Drawing.Size(300, 20);
            // 
            // oKButton
            // 
            this.oKButton.Location = new System.Drawing.Point(156, 56);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new System.Drawing.Size(75, 23);
            this.oKButton.Text = "OK";
            this.oKButton.Click += new System.EventHandler(this.oKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(237, 56);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // EnterNewFileNameForm
            // 
            this.AcceptButton = this.oKButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(324, 88);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.sourceLabel, this.destinationTextBox, this.oKButton, this.cancelButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterNewFileNameForm";
            this.ShowInTaskbar = false;
            this.Text = "Enter a new name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label sourceLabel;
        private TextBox destinationTextBox;
        private Button oKButton;
        private Button cancelButton;
    }
}
