/*
 * Restarts a set of processes while a small dialog without a control box names each one in turn.
 * The work runs in the Shown handler, so the dialog is on screen first. The form closes itself
 * once every process has been handled.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace VelreVel
{
    /// <summary>
    /// Kills each given process and starts its executable again, then closes.
    /// </summary>
    public class RestartProcessesForm : Form
    {
        private Process[] processes;
        private Label processLabel;

        public RestartProcessesForm(Process[] processes)
        {
            this.processLabel = new System.Windows.Forms.Label();
            this.processLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.processLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ClientSize = new System.Drawing.Size(260, 50);
            this.Controls.Add(this.processLabel);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "RestartProcessesForm";
            this.ShowInTaskbar = false;
            this.Text = "Restarting processes...";
            this.Shown += new EventHandler(RestartProcessesForm_Shown);

            this.processes = processes;
        }

        private void RestartProcessesForm_Shown(object sender, EventArgs e)
        {
            foreach (Process process in processes)
            {
                try
                {
                    processLabel.Text = process.ProcessName;
                    // Refresh repaints the label at once, since the loop keeps the UI thread busy
                    // until it ends.
                    processLabel.Refresh();
                    // The file name is read before Kill, while the process can still be queried.
                    string fileName = process.MainModule.FileName;
                    process.Kill();
                    // Waiting for the exit keeps the new instance from starting while the old one
                    // is still running.
                    process.WaitForExit();
                    Process.Start(fileName);
                }
                catch (Exception ex)
                {
                    // A failure is shown for that process only; the loop goes on with the rest.
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            Close();
        }
    }
}
