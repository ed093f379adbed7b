/*
 * Starts a program from a typed command line at a chosen priority. The combo box is filled from a
 * localized, '|'-separated list whose positions index the priorities array, so the two must keep
 * the same order and length.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace VelreVel
{
    /// <summary>
    /// Asks for a command (the program, then its arguments) and a priority; OK starts it at that
    /// priority.
    /// </summary>
    public class NewProcessForm : Form
    {
        /// <summary>
        /// In the order of Localization["newprocessformpriorities"], Real-time to IDLE.
        /// </summary>
        private static readonly ProcessPriorityClass[] priorities = {
            ProcessPriorityClass.RealTime, ProcessPriorityClass.High, ProcessPriorityClass.AboveNormal,
            ProcessPriorityClass.Normal, ProcessPriorityClass.BelowNormal, ProcessPriorityClass.Idle };

        public NewProcessForm()
        {
            InitializeComponent();
            priorityComboBox.Items.AddRange(Settings.Localization["newprocessformpriorities"].Split('|'));
            // Index 3 is ProcessPriorityClass.Normal, the default choice.
            priorityComboBox.SelectedIndex = 3;
        }

        private void oKButton_Click(object sender, EventArgs e)
        {
            // The text splits at its first space only, e.g. "notepad a b.txt" gives "notepad" and
            // "a b.txt"; an empty box gives one empty part, which Process.Start rejects.
            string[] command = commandTextBox.Text.Trim().Split(new char[] { ' ' }, 2);
            try
            {
                Process process = Process.Start(command[0], command.Length > 1 ? command[1] : "");
                process.PriorityClass = priorities[priorityComboBox.SelectedIndex];
            }
            catch (Exception ex)
            {
                // A failure either in starting or in setting the priority is shown, and the dialog
                // stays open for another try.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // OK is reported only after the process has started with its priority set.
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Enter presses OK through AcceptButton, and Escape or Cancel closes the dialog with
        /// DialogResult.Cancel without starting anything.
        /// </summary>
        private void InitializeComponent()
        {
            this.commandLabel = new System.Windows.Forms.Label();
            this.commandTextBox = new System.Windows.Forms.TextBox();
            this.priorityComboBox = new System.Windows.Forms.ComboBox();
            this.oKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // commandLabel
            // 
            this.commandLabel.Location = new System.Drawing.Point(12, 9);
            this.commandLabel.AutoSize = true;
            this.commandLabel.Text = "Command:";
            // 
            // commandTextBox
            // 
            this.commandTextBox.Location = new System.Drawing.Point(12, 25);
            this.commandTextBox.Name = "commandTextBox";
            this.commandTextBox.Size = new System.Drawing.Size(260, 20);
            // 
            // priorityComboBox
            // 
            this.priorityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.priorityComboBox.Location = new System.Drawing.Point(12, 51);
            this.priorityComboBox.Name = "priorityComboBox";
            this.priorityComboBox.Size = new System.Drawing.Size(120, 21);
            // 
            // oKButton
            // 
            this.oKButton.Location = new System.Drawing.Point(116, 80);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new System.Drawing.Size(75, 23);
            this.oKButton.Text = "OK";
            this.oKButton.Click += new System.EventHandler(this.oKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 80);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // NewProcessForm
            // 
            this.AcceptButton = this.oKButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 112);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.commandLabel, this.commandTextBox, this.priorityComboBox, this.oKButton, this.cancelButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewProcessForm";
            this.ShowInTaskbar = false;
            this.Text = "New process";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label commandLabel;
        private TextBox commandTextBox;
        private ComboBox priorityComboBox;
        private Button oKButton;
        private Button cancelButton;
    }
}
