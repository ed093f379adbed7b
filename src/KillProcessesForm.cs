using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace VelreVel
{
    /// <summary>
    /// Shows itself, kills every process it is allowed to kill and closes. The program's own
    /// process is spared, or killed last when killMyself is true.
    /// </summary>
    public class KillProcessesForm : Form
    {
        private bool killMyself;
        private Label processLabel;

        public KillProcessesForm(bool killMyself)
        {
            this.processLabel = new System.Windows.Forms.Label();
            this.processLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.processLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ClientSize = new System.Drawing.Size(260, 50);
            this.Controls.Add(this.processLabel);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "KillProcessesForm";
            this.ShowInTaskbar = false;
            this.Text = "Killing processes...";

            this.killMyself = killMyself;
            Show();
            // Runs once the caller has returned, so that a FormClosed handler it adds is called.
            BeginInvoke(new MethodInvoker(KillThemAll));
        }

        private void KillThemAll()
        {
            Process myself = Process.GetCurrentProcess();
            foreach (Process process in Process.GetProcesses())
            {
                if (process.Id == myself.Id)
                {
                    continue;
                }
                processLabel.Text = process.Id.ToString();
                processLabel.Refresh();
                try
                {
                    process.Kill();
                }
                catch (Exception) { }
            }
            if (killMyself)
            {
                myself.Kill();
            }
            Close();
        }
    }
}
