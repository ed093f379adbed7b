namespace VelreVel
{
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button oKButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage displayTabPage;
        private System.Windows.Forms.CheckBox sortDirectoriesAsFiles;
        private System.Windows.Forms.CheckBox showIcons;
        private System.Windows.Forms.CheckBox showHidden;
        private System.Windows.Forms.Label languageLabel;
        private System.Windows.Forms.CheckBox showSystem;
        private System.Windows.Forms.ComboBox languageComboBox;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.TabPage viewTabPage;
        private System.Windows.Forms.GroupBox backgroundGroupBox;
        private System.Windows.Forms.Button evenItemsBGColorButton;
        private System.Windows.Forms.PictureBox evenItemsBGColorPictureBox;
        private System.Windows.Forms.Label evenItemsBGColorLabel;
        private System.Windows.Forms.Label oddItemsBGColorLabel;
        private System.Windows.Forms.Button oddItemsBGColorButton;
        private System.Windows.Forms.PictureBox oddItemsBGColorPictureBox;
        private System.Windows.Forms.Label fontLabel;
        private System.Windows.Forms.Button normalItemsFontButton;
        private System.Windows.Forms.Label rightListBGLabel;
        private System.Windows.Forms.Label leftListBGLabel;
        private System.Windows.Forms.PictureBox rightListBGPictureBox;
        private System.Windows.Forms.PictureBox leftListBGPictureBox;
        private System.Windows.Forms.Button rightListBGButton;
        private System.Windows.Forms.Button leftListBGButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.CheckBox rightListBGCheckBox;
        private System.Windows.Forms.CheckBox leftListBGCheckBox;
        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.applyButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.oKButton = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.displayTabPage = new System.Windows.Forms.TabPage();
            this.sortDirectoriesAsFiles = new System.Windows.Forms.CheckBox();
            this.showIcons = new System.Windows.Forms.CheckBox();
            this.showHidden = new System.Windows.Forms.CheckBox();
            this.languageLabel = new System.Windows.Forms.Label();
            this.showSystem = new System.Windows.Forms.CheckBox();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.viewTabPage = new System.Windows.Forms.TabPage();
            this.backgroundGroupBox = new System.Windows.Forms.GroupBox();
            this.rightListBGLabel = new System.Windows.Forms.Label();
            this.leftListBGLabel = new System.Windows.Forms.Label();
            this.rightListBGPictureBox = new System.Windows.Forms.PictureBox();
            this.leftListBGPictureBox = new System.Windows.Forms.PictureBox();
            this.rightListBGButton = new System.Windows.Forms.Button();
            this.leftListBGButton = new System.Windows.Forms.Button();
            this.evenItemsBGColorButton = new System.Windows.Forms.Button();
            this.evenItemsBGColorPictureBox = new System.Windows.Forms.PictureBox();
            this.evenItemsBGColorLabel = new System.Windows.Forms.Label();
            this.oddItemsBGColorLabel = new System.Windows.Forms.Label();
            this.oddItemsBGColorButton = new System.Windows.Forms.Button();
            this.oddItemsBGColorPictureBox = new System.Windows.Forms.PictureBox();
            this.fontLabel = new System.Windows.Forms.Label();
            this.normalItemsFontButton = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.leftListBGCheckBox = new System.Windows.Forms.CheckBox();
            this.rightListBGCheckBox = new System.Windows.Forms.CheckBox();
            this.tabControl.SuspendLayout();
            this.displayTabPage.SuspendLayout();
            this.viewTabPage.SuspendLayout();
            this.backgroundGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightListBGPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftListBGPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.evenItemsBGColorPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oddItemsBGColorPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Location = new System.Drawing.Point(220, 309);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 1;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(139, 309);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // oKButton
            // 
            this.oKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.oKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.oKButton.Location = new System.Drawing.Point(58, 309);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new System.Drawing.Size(75, 23);
            this.oKButton.TabIndex = 3;
            this.oKButton.Text = "OK";
            this.oKButton.UseVisualStyleBackColor = true;
            this.oKButton.Click += new System.EventHandler(this.oKButton_Click);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.displayTabPage);
            this.tabControl.Controls.Add(this.viewTabPage);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(283, 291);
            this.tabControl.TabIndex = 9;
            // 
            // displayTabPage
            // 
            this.displayTabPage.Controls.Add(this.sortDirectoriesAsFiles);
            this.displayTabPage.Controls.Add(this.showIcons);
            this.displayTabPage.Controls.Add(this.showHidden);
            this.displayTabPage.Controls.Add(this.languageLabel);
            this.displayTabPage.Controls.Add(this.showSystem);
            this.displayTabPage.Controls.Add(this.languageComboBox);
            this.displayTabPage.Location = new System.Drawing.Point(4, 22);
            this.displayTabPage.Name = "displayTabPage";
            this.displayTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.displayTabPage.Size = new System.Drawing.Size(275, 265);
            this.displayTabPage.TabIndex = 0;
            this.displayTabPage.Text = "Display";
            this.displayTabPage.UseVisualStyleBackColor = true;
            // 
            // sortDirectoriesAsFiles
            // 
            this.sortDirectoriesAsFiles.AutoSize = true;
            this.sortDirectoriesAsFiles.Location = new System.Drawing.Point(6, 6);
            this.sortDirectoriesAsFiles.Name = "sortDirectoriesAsFiles";
            this.sortDirectoriesAsFiles.Size = new System.Drawing.Size(260, 17);
            this.sortDirectoriesAsFiles.TabIndex = 0;
            this.sortDirectoriesAsFiles.Text = "Sort directories as files (not directories before files)";
            this.sortDirectoriesAsFiles.UseVisualStyleBackColor = true;
            this.sortDirectoriesAsFiles.CheckedChanged += new System.EventHandler(this.sortDirectoriesAsFiles_CheckedChanged);
            // 
            // showIcons
            // 
            this.showIcons.AutoSize = true;
            this.showIcons.Location = new System.Drawing.Point(6, 78);
            this.showIcons.Name = "showIcons";
            this.showIcons.Size = new System.Drawing.Size(81, 17);
            this.showIcons.TabIndex = 8;
            this.showIcons.Text = "Show icons";
            this.showIcons.UseVisualStyleBackColor = true;
            this.showIcons.CheckedChanged += new System.EventHandler(this.showIcons_CheckedChanged);
            // 
            // showHidden
            // 
            this.showHidden.AutoSize = true;
            this.showHidden.Location = new System.Drawing.Point(6, 30);
            this.showHidden.Name = "showHidden";
            this.showHidden.Size = new System.Drawing.Size(181, 17);
            this.showHidden.TabIndex = 4;
            this.showHidden.Text = "Show hidden files and directories";
            this.showHidden.UseVisualStyleBackColor = true;
            this.showHidden.CheckedChanged += new System.EventHandler(this.showHidden_CheckedChanged);
            // 
            // languageLabel
            // 
            this.languageLabel.AutoSize = true;
            this.languageLabel.Location = new System.Drawing.Point(6, 118);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(58, 13);
            this.languageLabel.TabIndex = 7;
            this.languageLabel.Text = "Language:";
            // 
            // showSystem
            // 
            this.showSystem.AutoSize = true;
            this.showSystem.Location = new System.Drawing.Point(6, 54);
            this.showSystem.Name = "showSystem";
            this.showSystem.Size = new System.Drawing.Size(181, 17);
            this.showSystem.TabIndex = 5;
            this.showSystem.Text = "Show system files and directories";
            this.showSystem.UseVisualStyleBackColor = true;
            this.showSystem.CheckedChanged += new System.EventHandler(this.showSystem_CheckedChanged);
            // 
            // languageComboBox
            // 
            this.languageComboBox.FormattingEnabled = true;
            this.languageComboBox.Items.AddRange(new object[] {
            "Default"});
            this.languageComboBox.Location = new System.Drawing.Point(83, 115);
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Size = new System.Drawing.Size(121, 21);
            this.languageComboBox.TabIndex = 6;
            this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.languageComboBox_SelectedIndexChanged);
            // 
            // viewTabPage
            // 
            this.viewTabPage.Controls.Add(this.backgroundGroupBox);
            this.viewTabPage.Controls.Add(this.fontLabel);
            this.viewTabPage.Controls.Add(this.normalItemsFontButton);
            this.viewTabPage.Location = new System.Drawing.Point(4, 22);
            this.viewTabPage.Name = "viewTabPage";
            this.viewTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.viewTabPage.Size = new System.Drawing.Size(275, 265);
            this.viewTabPage.TabIndex = 1;
            this.viewTabPage.Text = "View";
            this.viewTabPage.UseVisualStyleBackColor = true;
            // 
            // backgroundGroupBox
            // 
            this.backgroundGroupBox.Controls.Add(this.rightListBGCheckBox);
            this.backgroundGroupBox.Controls.Add(this.leftListBGCheckBox);
            this.backgroundGroupBox.Controls.Add(this.rightListBGLabel);
            this.backgroundGroupBox.Controls.Add(this.leftListBGLabel);
            this.backgroundGroupBox.Controls.Add(this.rightListBGPictureBox);
            this.backgroundGroupBox.Controls.Add(this.leftListBGPictureBox);
            this.backgroundGroupBox.Controls.Add(this.rightListBGButton);
            this.backgroundGroupBox.Controls.Add(this.leftListBGButton);
            this.backgroundGroupBox.Controls.Add(this.evenItemsBGColorButton);
            this.backgroundGroupBox.Controls.Add(this.evenItemsBGColorPictureBox);
            this.backgroundGroupBox.Controls.Add(this.evenItemsBGColorLabel);
            this.backgroundGroupBox.Controls.Add(this.oddItemsBGColorLabel);
            this.backgroundGroupBox.Controls.Add(this.oddItemsBGColorButton);
            this.backgroundGroupBox.Controls.Add(this.oddItemsBGColorPictureBox);
            this.backgroundGroupBox.Location = new System.Drawing.Point(9, 38);
            this.backgroundGroupBox.Name = "backgroundGroupBox";
            this.backgroundGroupBox.Size = new System.Drawing.Size(260, 224);
            this.backgroundGroupBox.TabIndex = 18;
            this.backgroundGroupBox.TabStop = false;
            this.backgroundGroupBox.Text = "Background";
            // 
            // rightListBGLabel
            // 
            this.rightListBGLabel.AutoSize = true;
            this.rightListBGLabel.Location = new System.Drawing.Point(7, 132);
            this.rightListBGLabel.Name = "rightListBGLabel";
            this.rightListBGLabel.Size = new System.Drawing.Size(35, 13);
            this.rightListBGLabel.TabIndex = 24;
            this.rightListBGLabel.Text = "Right:";
            // 
            // leftListBGLabel
            // 
            this.leftListBGLabel.AutoSize = true;
            this.leftListBGLabel.Location = new System.Drawing.Point(7, 75);
            this.leftListBGLabel.Name = "leftListBGLabel";
            this.leftListBGLabel.Size = new System.Drawing.Size(28, 13);
            this.leftListBGLabel.TabIndex = 23;
            this.leftListBGLabel.Text = "Left:";
            // 
            // rightListBGPictureBox
            // 
            this.rightListBGPictureBox.Location = new System.Drawing.Point(72, 132);
            this.rightListBGPictureBox.Name = "rightListBGPictureBox";
            this.rightListBGPictureBox.Size = new System.Drawing.Size(100, 50);
            this.rightListBGPictureBox.TabIndex = 22;
            this.rightListBGPictureBox.TabStop = false;
            // 
            // leftListBGPictureBox
            // 
            this.leftListBGPictureBox.Location = new System.Drawing.Point(72, 75);
            this.leftListBGPictureBox.Name = "leftListBGPictureBox";
            this.leftListBGPictureBox.Size = new System.Drawing.Size(100, 50);
            this.leftListBGPictureBox.TabIndex = 21;
            this.leftListBGPictureBox.TabStop = false;
            // 
            // rightListBGButton
            // 
            this.rightListBGButton.Location = new System.Drawing.Point(178, 146);
            this.rightListBGButton.Name = "rightListBGButton";
            this.rightListBGButton.Size = new System.Drawing.Size(75, 23);
            this.rightListBGButton.TabIndex = 20;
            this.rightListBGButton.Text = "Change...";
            this.rightListBGButton.UseVisualStyleBackColor = true;
            this.rightListBGButton.Click += new System.EventHandler(this.rightListBGButton_Click);
            // 
            // leftListBGButton
            // 
            this.leftListBGButton.Location = new System.Drawing.Point(179, 89);
            this.leftListBGButton.Name = "leftListBGButton";
            this.leftListBGButton.Size = new System.Drawing.Size(75, 23);
            this.leftListBGButton.TabIndex = 19;
            this.leftListBGButton.Text = "Change";
            this.leftListBGButton.UseVisualStyleBackColor = true;
            this.leftListBGButton.Click += new System.EventHandler(this.leftListBGButton_Click);
            // 
            // evenItemsBGColorButton
            // 
            this.evenItemsBGColorButton.Location = new System.Drawing.Point(179, 45);
            this.evenItemsBGColorButton.Name = "evenItemsBGColorButton";
            this.evenItemsBGColorButton.Size = new System.Drawing.Size(75, 23);
            this.evenItemsBGColorButton.TabIndex = 18;
            this.evenItemsBGColorButton.Text = "Change...";
            this.evenItemsBGColorButton.UseVisualStyleBackColor = true;
            this.evenItemsBGColorButton.Click += new System.EventHandler(this.evenItemsBGColorButton_Click);
            // 
            // evenItemsBGColorPictureBox
            // 
            this.evenItemsBGColorPictureBox.Location = new System.Drawing.Point(147, 45);
            this.evenItemsBGColorPictureBox.Name = "evenItemsBGColorPictureBox";
            this.evenItemsBGColorPictureBox.Size = new System.Drawing.Size(23, 23);
            this.evenItemsBGColorPictureBox.TabIndex = 17;
            this.evenItemsBGColorPictureBox.TabStop = false;
            // 
            // evenItemsBGColorLabel
            // 
            this.evenItemsBGColorLabel.AutoSize = true;
            this.evenItemsBGColorLabel.Location = new System.Drawing.Point(10, 51);
            this.evenItemsBGColorLabel.Name = "evenItemsBGColorLabel";
            this.evenItemsBGColorLabel.Size = new System.Drawing.Size(62, 13);
            this.evenItemsBGColorLabel.TabIndex = 16;
            this.evenItemsBGColorLabel.Text = "Even items:";
            // 
            // oddItemsBGColorLabel
            // 
            this.oddItemsBGColorLabel.AutoSize = true;
            this.oddItemsBGColorLabel.Location = new System.Drawing.Point(7, 20);
            this.oddItemsBGColorLabel.Name = "oddItemsBGColorLabel";
            this.oddItemsBGColorLabel.Size = new System.Drawing.Size(57, 13);
            this.oddItemsBGColorLabel.TabIndex = 15;
            this.oddItemsBGColorLabel.Text = "Odd items:";
            // 
            // oddItemsBGColorButton
            // 
            this.oddItemsBGColorButton.Location = new System.Drawing.Point(179, 15);
            this.oddItemsBGColorButton.Name = "oddItemsBGColorButton";
            this.oddItemsBGColorButton.Size = new System.Drawing.Size(75, 23);
            this.oddItemsBGColorButton.TabIndex = 11;
            this.oddItemsBGColorButton.Text = "Change...";
            this.oddItemsBGColorButton.UseVisualStyleBackColor = true;
            this.oddItemsBGColorButton.Click += new System.EventHandler(this.oddItemsBGColorButton_Click);
            // 
            // oddItemsBGColorPictureBox
            // 
            this.oddItemsBGColorPictureBox.Location = new System.Drawing.Point(148, 13);
            this.oddItemsBGColorPictureBox.Name = "oddItemsBGColorPictureBox";
            this.oddItemsBGColorPictureBox.Size = new System.Drawing.Size(25, 25);
            this.oddItemsBGColorPictureBox.TabIndex = 14;
            this.oddItemsBGColorPictureBox.TabStop = false;
            // 
            // fontLabel
            // 
            this.fontLabel.AutoSize = true;
            this.fontLabel.Location = new System.Drawing.Point(6, 14);
            this.fontLabel.Name = "fontLabel";
            this.fontLabel.Size = new System.Drawing.Size(28, 13);
            this.fontLabel.TabIndex = 17;
            this.fontLabel.Text = "Font";
            // 
            // normalItemsFontButton
            // 
            this.normalItemsFontButton.Location = new System.Drawing.Point(83, 9);
            this.normalItemsFontButton.Name = "normalItemsFontButton";
            this.normalItemsFontButton.Size = new System.Drawing.Size(75, 23);
            this.normalItemsFontButton.TabIndex = 16;
            this.normalItemsFontButton.Text = "Change...";
            this.normalItemsFontButton.UseVisualStyleBackColor = true;
            this.normalItemsFontButton.Click += new System.EventHandler(this.normalItemsButton_Click);
            // 
            // fontDialog
            // 
            this.fontDialog.ShowColor = true;
            this.fontDialog.ShowHelp = true;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.Filter = "BMP|*.bmp|JPEG|*.jpg;*.jpeg|PNG|*.png";
            // 
            // leftListBGCheckBox
            // 
            this.leftListBGCheckBox.AutoSize = true;
            this.leftListBGCheckBox.Location = new System.Drawing.Point(10, 94);
            this.leftListBGCheckBox.Name = "leftListBGCheckBox";
            this.leftListBGCheckBox.Size = new System.Drawing.Size(15, 14);
            this.leftListBGCheckBox.TabIndex = 25;
            this.leftListBGCheckBox.UseVisualStyleBackColor = true;
            // 
            // rightListBGCheckBox
            // 
            this.rightListBGCheckBox.AutoSize = true;
            this.rightListBGCheckBox.Location = new System.Drawing.Point(10, 155);
            this.rightListBGCheckBox.Name = "rightListBGCheckBox";
            this.rightListBGCheckBox.Size = new System.Drawing.Size(15, 14);
            this.rightListBGCheckBox.TabIndex = 26;
            this.rightListBGCheckBox.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.oKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(307, 344);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.oKButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.applyButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.tabControl.ResumeLayout(false);
            this.displayTabPage.ResumeLayout(false);
            this.displayTabPage.PerformLayout();
            this.viewTabPage.ResumeLayout(false);
            this.viewTabPage.PerformLayout();
            this.backgroundGroupBox.ResumeLayout(false);
            this.backgroundGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightListBGPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftListBGPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.evenItemsBGColorPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.oddItemsBGColorPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
