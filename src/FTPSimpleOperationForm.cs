/*
 * Runs one remote delete or create-folder request on a background thread while a marquee bar
 * animates. Each constructor stores the item name, connection number and action in an Info, and
 * the delete overload also keeps whether the item is a file or a folder. The caption comes from
 * the overload used, not from the action value. When shown, the form starts Delete or CreateDir
 * according to the action, and the worker uses the client at that number in
 * Settings.ConnectedFTPs. The error string and the finished flag are the only fields the worker
 * writes for the UI to read.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ExtensionStrings = VelreVel.Settings.ExtensionStrings;
namespace VelreVel
{
    /// <summary>
    /// Marquee dialog for deleting a remote item or creating a remote folder. The worker sets
    /// finished, also when the request fails, and the timer closes the form.
    /// </summary>
    public class FTPSimpleOperationForm : Form
    {


        IContainer components;
        Label actionLabel;
        Label nameLabel;
        ProgressBar progressBar1;
        Timer timer1;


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
            this.actionLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // actionLabel
            // 
            this.actionLabel.AutoSize = true;
            this.actionLabel.Location = new System.Drawing.Point(12, 9);
            this.actionLabel.Name = "actionLabel";
            this.actionLabel.Size = new System.Drawing.Size(62, 13);
            this.actionLabel.TabIndex = 1;
            this.actionLabel.Text = "actionLabel";
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 30);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(59, 13);
            this.nameLabel.TabIndex = 2;
            this.nameLabel.Text = "nameLabel";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(15, 47);
            this.progressBar1.MarqueeAnimationSpeed = 25;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(153, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Value = 10;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FTPSimpleOperationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(180, 79);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.actionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FTPSimpleOperationForm";
            this.ShowInTaskbar = false;
            this.Text = "FTP action in progress...";
            this.Shown += new System.EventHandler(this.FTPSimpleOperationForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Carries the worker's arguments through the single object parameter of
        /// ParameterizedThreadStart. The three-argument constructor leaves type unset, and only
        /// Delete reads it.
        /// </summary>
        private class Info
        {
            public string name;
            public int fTPConnectionNumber;
            public Panel.TheListItemType type;
            public FTP2OperationForm.Action action;
            public Info(string name, int fTPConnectionNumber, Panel.TheListItemType type, FTP2OperationForm.Action action)
            {
                this.name = name;
                this.fTPConnectionNumber = fTPConnectionNumber;
                this.type = type;
                this.action = action;
            }
            public Info(string name, int fTPConnectionNumber, FTP2OperationForm.Action action)
            {
                this.name = name;
                this.fTPConnectionNumber = fTPConnectionNumber;
                this.action = action;
            }
        }

        private Info info;
        bool finished;
        string error;

        /// <summary>
        /// Used for folder creation: the caption is always the create-folder text and no item type
        /// is stored.
        /// </summary>
        public FTPSimpleOperationForm(FTP2OperationForm.Action action, string name, int fTPConnectionNumber)
        {
            InitializeComponent();
            actionLabel.Text = Settings.Localization["ftpcreatedir"];
            nameLabel.Text = name;

            info = new Info(name, fTPConnectionNumber, action);
        }

        /// <summary>
        /// Used for deletion: the caption is always the delete text, and type chooses between
        /// removing a file and removing a folder.
        /// </summary>
        public FTPSimpleOperationForm(FTP2OperationForm.Action action, string name, int fTPConnectionNumber, Panel.TheListItemType type)
        {
            InitializeComponent();
            actionLabel.Text = Settings.Localization["ftpdelete"];
            nameLabel.Text = name;

            info = new Info(name, fTPConnectionNumber, type, action);
        }

        private void FTPSimpleOperationForm_Shown(object sender, System.EventArgs e)
        {
            // The bar is forced to repaint before the worker starts so the marquee is visible at
            // once.
            progressBar1.Invalidate();
            progressBar1.Refresh();
            progressBar1.Show();
            progressBar1.Update();
            System.Threading.Thread thread = null;
            switch (info.action)
            {
                case FTP2OperationForm.Action.Delete:
                    thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(Delete)); break;
                case FTP2OperationForm.Action.CreateDir:
                    thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(CreateDir)); break;
            }
            thread.Start(info);
        }

        private void Delete(object infoo)
        {
            Info realInfo = (Info)infoo;
            DRARIRAClient fTPClient = Settings.ConnectedFTPs[realInfo.fTPConnectionNumber];
            try
            {
                // Anything not marked as a file is removed as a directory.
                if (realInfo.type == Panel.TheListItemType.File)
                {
                    fTPClient.RemoveFile(realInfo.name);
                }
                else
                {
                    fTPClient.RemoveDir(realInfo.name);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            finished = true;
        }

        private void CreateDir(object infoo)
        {
            Info realInfo = (Info)infoo;
            DRARIRAClient fTPClient = Settings.ConnectedFTPs[realInfo.fTPConnectionNumber];
            try
            {
                fTPClient.MakeDir(realInfo.name);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            finished = true;
        }

        /// <summary>
        /// With no Interval set, the timer ticks every 100 ms. A failed request is told before the
        /// form closes.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (finished)
            {
                timer1.Stop();
                if (error != null) MessageBox.Show(error, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

    }

}
