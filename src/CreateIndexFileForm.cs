/*
 * Collects a label, a description and a recurse flag for a new index file into the
 * CreateIndexFileClass passed to the constructor. OK copies the three fields across and closes
 * with DialogResult.OK. Cancel, Escape or closing the window leave the object untouched, so the
 * caller should read it only after an OK result.
 */
using System;
using System.Windows.Forms;

namespace VelreVel
{
    /// <summary>
    /// Asks for the label, the description and whether subdirectories are indexed too; OK fills
    /// the given class.
    /// </summary>
    public class CreateIndexFileForm : Form
    {
        private CreateIndexFileClass info;

        public CreateIndexFileForm(CreateIndexFileClass info)
        {
            InitializeComponent();
            this.info = info;
        }

        private void oKButton_Click(object sender, EventArgs e)
        {
            info.Label = labelTextBox.Text;
            info.Description = descriptionTextBox.Text;
            info.RecurseSubDirectories = recurseCheckBox.Checked;
            // Set before Close so that ShowDialog returns OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelLabel = new System.Windows.Forms.Label();
            this.labelTextBox = new System.Windows.Forms.TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.recurseCheckBox = new System.Windows.Forms.CheckBox();
            this.oKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLabel, labelTextBox
            // 
            this.labelLabel.Location = new System.Drawing.Point(12, 15);
            this.labelLabel.AutoSize = true;
            this.labelLabel.Text = "Label:";
            this.labelTextBox.Location = new System.Drawing.Point(85, 12);
            this.labelTextBox.Name = "labelTextBox";
            this.labelTextBox.Size = new System.Drawing.Size(180, 20);
            // 
            // descriptionLabel, descriptionTextBox
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 41);
            this.descriptionLabel.AutoSize = true;
            this.descriptionLabel.Text = "Description:";
            this.descriptionTextBox.Location = new System.Drawing.Point(85, 38);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new System.Drawing.Size(180, 50);
            // 
            // recurseCheckBox
            // 
            this.recurseCheckBox.AutoSize = true;
            this.recurseCheckBox.Location = new System.Drawing.Point(85, 94);
            this.recurseCheckBox.Name = "recurseCheckBox";
            this.recurseCheckBox.Text = "Recurse subdirectories";
            // 
            // oKButton
            // 
            this.oKButton.Location = new System.Drawing.Point(109, 120);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new System.Drawing.Size(75, 23);
            this.oKButton.Text = "OK";
            this.oKButton.Click += new System.EventHandler(this.oKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(190, 120);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // CreateIndexFileForm
            // 
            this.AcceptButton = this.oKButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(277, 152);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.labelLabel, this.labelTextBox, this.descriptionLabel, this.descriptionTextBox,
                this.recurseCheckBox, this.oKButton, this.cancelButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateIndexFileForm";
            this.ShowInTaskbar = false;
            this.Text = "Create index file";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label labelLabel;
        private TextBox labelTextBox;
        private Label descriptionLabel;
        private TextBox descriptionTextBox;
        private CheckBox recurseCheckBox;
        private Button oKButton;
        private Button cancelButton;
    }
}
