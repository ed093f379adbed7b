/*
 * Shows progress for one FTP download or upload, run over a client looked up by number in
 * Settings.ConnectedFTPs. The constructor fills the labels and packs source, destination and
 * connection number into an Info, and when the form is shown a worker thread runs Download or
 * Upload with it. The worker opens the transfer, stores FileSize as total and adds each DoDownload
 * or DoUpload return value to transferred until one is zero or less. It then records any exception
 * message and sets finished. A 500 ms timer reads the counters on the UI thread, updates the bar
 * and percent text, and closes the form after the worker ends.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using ExtensionStrings = VelreVel.Settings.ExtensionStrings;

namespace VelreVel
{
    public class FTP2OperationForm : Form
    {
        /// <summary>
        /// Any value other than Download runs as an upload in this form; Delete and CreateDir are
        /// the cases FTPSimpleOperationForm switches on.
        /// </summary>
        public enum Action { Download, Upload, Delete, CreateDir };
        private Action action;

        /// <summary>
        /// Bundles the worker's arguments so they fit through the single object parameter of
        /// ParameterizedThreadStart.
        /// </summary>
        private class Info
        {
            public string source;
            public string dest;
            public int fTPConnectionNumber;
            public Info(string source, string dest, int fTPConnectionNumber)
            {
                this.source = source;
                this.dest = dest;
                this.fTPConnectionNumber = fTPConnectionNumber;
            }
        }

        private Info info;

        /// <summary>
        /// The worker thread writes these counters and timer1_Tick reads them on the UI thread,
        /// both through Interlocked. finished is set when the transfer has ended or failed.
        /// </summary>
        private long total;
        private long transferred;
        private bool finished;
        private string error;


        private IContainer components;
        private Button cancelButton;
        private Label actionLabel;
        private Label sourceLabel;
        private Label destinationLabel;
        private Label secondConnectingLabel;
        private Label firstConnectingLabel;
        public ProgressBar progressBar;
        public Label percentLabel;
        private System.Windows.Forms.Timer timer1;


        public FTP2OperationForm(Action action, string source, string destination, int fTPConnectionNumber)
        {
            InitializeComponent();

            // Every action other than Download gets the upload caption.
            if (action == Action.Download) actionLabel.Text = Settings.Localization["ftpdownload"];
            else actionLabel.Text = Settings.Localization["ftpupload"];
            sourceLabel.Text = source;
            destinationLabel.Text = destination;
            firstConnectingLabel.Text = Settings.Localization["ftpfirstconnecting"];
            secondConnectingLabel.Text = Settings.Localization["ftpsecondconnecting"];
            this.action = action;
            this.info = new Info(source, destination, fTPConnectionNumber);


        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("What a pitty.\r\nThis operation is not impemented int current version ;D");
        
        }
        private void Upload(object infoo)
        {
            Info realInfo = (Info)infoo;
            DRARIRAClient fTPClient = Settings.ConnectedFTPs[realInfo.fTPConnectionNumber];
            try
            {
                fTPClient.OpenUpload(realInfo.source, realInfo.dest);
                Interlocked.Exchange(ref total, fTPClient.FileSize);
                transferred = 0;
                long wasTransferred = 0;
                // Worked example: if DoUpload returns 1024, then 1024, then 0, transferred reaches
                // 2048 and the zero ends the loop.
                do
                {
                    wasTransferred = fTPClient.DoUpload();
                    Interlocked.Add(ref transferred, wasTransferred);
                }
                while (wasTransferred > 0);
            }
            catch (System.Exception ex)
            {
                // The message is shown later by timer1_Tick. finished is set after the catch, so
                // it is raised on success and failure alike.
                error = ex.Message;
            }
            finished = true;
        }

        private void Download(object infoo)
        {
            Info realInfo = (Info)infoo;
            DRARIRAClient fTPClient = Settings.ConnectedFTPs[realInfo.fTPConnectionNumber];
            try
            {
                fTPClient.OpenDownload(realInfo.source, realInfo.dest);
                Interlocked.Exchange(ref total, fTPClient.FileSize);
                transferred = 0;
                long wasTransferred = 0;
                do
                {
                    wasTransferred = fTPClient.DoDownload();
                    Interlocked.Add(ref transferred, wasTransferred);
                }
                while (wasTransferred > 0);
            }
            catch (System.Exception ex)
            {
                error = ex.Message;
            }
            finished = true;
        }

        private void FTPOperationForm_Shown(object sender, System.EventArgs e)
        {

            Thread thread;
            // Mirrors the caption choice in the constructor: Download starts Download, and
            // anything else starts Upload.
            if (action == Action.Download) thread = new Thread(new ParameterizedThreadStart(Download));
            else thread = new Thread(new ParameterizedThreadStart(Upload));
            
            thread.Start(info);
        }

        /// <summary>
        /// Percent is 100 * transferred / total, so 512 of 2048 gives 25 and shows "25%"; it stays
        /// 0 while total is 0. A string longer than five characters is cut to four, so 33.3333
        /// shows "33.3%". A failed transfer is told before the form closes.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (finished)
            {
                timer1.Stop();
                if (error != null) MessageBox.Show(error, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // The local copy shadows the field, so total is read once per tick.
            long total = Interlocked.Read(ref this.total);
            double percent = total == 0 ? 0 : 100*((double)Interlocked.Read(ref transferred) / total);
            // The cast truncates, so 99.9 percent fills the bar only to 99 within its default 0 to
            // 100 range.
            progressBar.Value = (int)percent;

            string percentText = percent.ToString();
            if (percentText.Length > 5) percentLabel.Text = percentText.Substring(0, 4) + "%";
            else percentLabel.Text = percentText + "%";

            
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cancelButton = new System.Windows.Forms.Button();
            this.actionLabel = new System.Windows.Forms.Label();
            this.sourceLabel = new System.Windows.Forms.Label();
            this.destinationLabel = new System.Windows.Forms.Label();
            this.secondConnectingLabel = new System.Windows.Forms.Label();
            this.firstConnectingLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.percentLabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(96, 119);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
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
            // sourceLabel
            // 
            this.sourceLabel.AutoSize = true;
            this.sourceLabel.Location = new System.Drawing.Point(12, 35);
            this.sourceLabel.Name = "sourceLabel";
            this.sourceLabel.Size = new System.Drawing.Size(65, 13);
            this.sourceLabel.TabIndex = 2;
            this.sourceLabel.Text = "sourceLabel";
            // 
            // destinationLabel
            // 
            this.destinationLabel.AutoSize = true;
            this.destinationLabel.Location = new System.Drawing.Point(12, 61);
            this.destinationLabel.Name = "destinationLabel";
            this.destinationLabel.Size = new System.Drawing.Size(84, 13);
            this.destinationLabel.TabIndex = 3;
            this.destinationLabel.Text = "destinationLabel";
            // 
            // secondConnectingLabel
            // 
            this.secondConnectingLabel.AutoSize = true;
            this.secondConnectingLabel.Location = new System.Drawing.Point(12, 48);
            this.secondConnectingLabel.Name = "secondConnectingLabel";
            this.secondConnectingLabel.Size = new System.Drawing.Size(122, 13);
            this.secondConnectingLabel.TabIndex = 4;
            this.secondConnectingLabel.Text = "secondConnectingLabel";
            // 
            // firstConnectingLabel
            // 
            this.firstConnectingLabel.AutoSize = true;
            this.firstConnectingLabel.Location = new System.Drawing.Point(12, 22);
            this.firstConnectingLabel.Name = "firstConnectingLabel";
            this.firstConnectingLabel.Size = new System.Drawing.Size(103, 13);
            this.firstConnectingLabel.TabIndex = 5;
            this.firstConnectingLabel.Text = "firstConnectingLabel";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 90);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(236, 23);
            this.progressBar.TabIndex = 6;
            // 
            // percentLabel
            // 
            this.percentLabel.AutoSize = true;
            this.percentLabel.Location = new System.Drawing.Point(12, 74);
            this.percentLabel.Name = "percentLabel";
            this.percentLabel.Size = new System.Drawing.Size(71, 13);
            this.percentLabel.TabIndex = 7;
            this.percentLabel.Text = "percentLlabel";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FTP2OperationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(257, 150);
            this.ControlBox = false;
            this.Controls.Add(this.percentLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.firstConnectingLabel);
            this.Controls.Add(this.secondConnectingLabel);
            this.Controls.Add(this.destinationLabel);
            this.Controls.Add(this.sourceLabel);
            this.Controls.Add(this.actionLabel);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FTP2OperationForm";
            this.ShowInTaskbar = false;
            this.Text = "FTP action in progress...";
            this.Shown += new System.EventHandler(this.FTPOperationForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
