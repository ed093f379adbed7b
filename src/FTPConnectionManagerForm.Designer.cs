using System.Windows.Forms;
namespace VelreVel
{
    partial class FTPConnectionManagerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.connectionListBox = new System.Windows.Forms.ListBox();
            this.editFTPConnectionButton = new System.Windows.Forms.Button();
            this.deleteFTPConnectionButton = new System.Windows.Forms.Button();
            this.newFTPConnectionButton = new System.Windows.Forms.Button();
            this.closeFTPConnectionsButton = new System.Windows.Forms.Button();
            this.connectFTPConnectionButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // connectionListBox
            // 
            this.connectionListBox.FormattingEnabled = true;
            this.connectionListBox.Location = new System.Drawing.Point(6, 19);
            this.connectionListBox.Name = "connectionListBox";
            this.connectionListBox.Size = new System.Drawing.Size(101, 108);
            this.connectionListBox.TabIndex = 0;
            // 
            // editFTPConnectionButton
            // 
            this.editFTPConnectionButton.Location = new System.Drawing.Point(132, 41);
            this.editFTPConnectionButton.Name = "editFTPConnectionButton";
            this.editFTPConnectionButton.Size = new System.Drawing.Size(75, 23);
            this.editFTPConnectionButton.TabIndex = 2;
            this.editFTPConnectionButton.Text = "Edit...";
            this.editFTPConnectionButton.UseVisualStyleBackColor = true;
            this.editFTPConnectionButton.Click += new System.EventHandler(this.editFTPConnectionButton_Click);
            // 
            // deleteFTPConnectionButton
            // 
            this.deleteFTPConnectionButton.Location = new System.Drawing.Point(132, 71);
            this.deleteFTPConnectionButton.Name = "deleteFTPConnectionButton";
            this.deleteFTPConnectionButton.Size = new System.Drawing.Size(75, 23);
            this.deleteFTPConnectionButton.TabIndex = 3;
            this.deleteFTPConnectionButton.Text = "Delete";
            this.deleteFTPConnectionButton.UseVisualStyleBackColor = true;
            this.deleteFTPConnectionButton.Click += new System.EventHandler(this.deleteFTPConnectionButton_Click);
            // 
            // newFTPConnectionButton
            // 
            this.newFTPConnectionButton.Location = new System.Drawing.Point(132, 101);
            this.newFTPConnectionButton.Name = "newFTPConnectionButton";
            this.newFTPConnectionButton.Size = new System.Drawing.Size(75, 23);
            this.newFTPConnectionButton.TabIndex = 4;
            this.newFTPConnectionButton.Text = "New...";
            this.newFTPConnectionButton.UseVisualStyleBackColor = true;
            this.newFTPConnectionButton.Click += new System.EventHandler(this.newFTPConnectionButton_Click);
            // 
            // closeFTPConnectionsButton
            // 
            this.closeFTPConnectionsButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeFTPConnectionsButton.Location = new System.Drawing.Point(132, 130);
            this.closeFTPConnectionsButton.Name = "closeFTPConnectionsButton";
            this.closeFTPConnectionsButton.Size = new System.Drawing.Size(75, 23);
            this.closeFTPConnectionsButton.TabIndex = 6;
            this.closeFTPConnectionsButton.Text = "Close";
            this.closeFTPConnectionsButton.UseVisualStyleBackColor = true;
            this.closeFTPConnectionsButton.Click += new System.EventHandler(this.closeFTPConnectionsButton_Click);
            // 
            // connectFTPConnectionButton
            // 
            this.connectFTPConnectionButton.Location = new System.Drawing.Point(132, 12);
            this.connectFTPConnectionButton.Name = "connectFTPConnectionButton";
            this.connectFTPConnectionButton.Size = new System.Drawing.Size(75, 23);
            this.connectFTPConnectionButton.TabIndex = 7;
            this.connectFTPConnectionButton.Text = "Connect";
            this.connectFTPConnectionButton.UseVisualStyleBackColor = true;
            this.connectFTPConnectionButton.Click += new System.EventHandler(this.connectFTPConnectionButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.connectionListBox);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(113, 140);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Saved connections";
            // 
            // FTPConnectionManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeFTPConnectionsButton;
            this.ClientSize = new System.Drawing.Size(212, 162);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.connectFTPConnectionButton);
            this.Controls.Add(this.closeFTPConnectionsButton);
            this.Controls.Add(this.newFTPConnectionButton);
            this.Controls.Add(this.deleteFTPConnectionButton);
            this.Controls.Add(this.editFTPConnectionButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FTPConnectionManagerForm";
            this.ShowInTaskbar = false;
            this.Text = "FTP connections manager";
            this.Load += new System.EventHandler(this.FTPConnectionManagerForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button editFTPConnectionButton;
        private System.Windows.Forms.Button deleteFTPConnectionButton;
        private System.Windows.Forms.Button newFTPConnectionButton;
        private System.Windows.Forms.Button closeFTPConnectionsButton;
        private System.Windows.Forms.Button connectFTPConnectionButton;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.ListBox connectionListBox;
    }
}
