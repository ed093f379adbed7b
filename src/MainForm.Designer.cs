using System.Windows.Forms;

namespace VelreVel
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("File");
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Settings...", null, new System.EventHandler(this.settingsToolStripMenuItem_Click));
            this.ftpConnectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("FTP connections...", null, new System.EventHandler(this.ftpConnectionsToolStripMenuItem_Click));
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Exit", global::VelreVel.Properties.Resources.exitIcon, new System.EventHandler(this.exitToolStripMenuItem_Click));
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("View");
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Details", null, new System.EventHandler(this.viewToolStripMenuItem_Click));
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("List", null, new System.EventHandler(this.viewToolStripMenuItem_Click));
            this.largeIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Large icons", null, new System.EventHandler(this.viewToolStripMenuItem_Click));
            this.smallIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Small icons", null, new System.EventHandler(this.viewToolStripMenuItem_Click));
            this.tileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Tile", null, new System.EventHandler(this.viewToolStripMenuItem_Click));
            this.goToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Go");
            this.rootToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Root", null, new System.EventHandler(this.rootToolStripMenuItem_Click));
            this.refreshDrivesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Refresh drives", null, new System.EventHandler(this.refreshDrivesToolStripMenuItem_Click));
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Tools");
            this.createIndexFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Create index file...", null, new System.EventHandler(this.createIndexFileToolStripMenuItem_Click));
            this.indexFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Index files", global::VelreVel.Properties.Resources.indexesIcon, new System.EventHandler(this.indexFilesToolStripMenuItem_Click));
            this.processesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Processes", null, new System.EventHandler(this.processesToolStripMenuItem_Click));
            this.favouritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Favourites");
            this.manageFavouritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("Manage favourites...", null, new System.EventHandler(this.manageFavouritesToolStripMenuItem_Click));
            this.favouritesMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.leftToolPanel = new System.Windows.Forms.Panel();
            this.leftBackButton = new System.Windows.Forms.Button();
            this.leftPathTextBox = new System.Windows.Forms.TextBox();
            this.leftFavouritesButton = new System.Windows.Forms.Button();
            this.LeftList = new System.Windows.Forms.ListView();
            this.leftStatusStrip = new System.Windows.Forms.StatusStrip();
            this.rightToolPanel = new System.Windows.Forms.Panel();
            this.rightBackButton = new System.Windows.Forms.Button();
            this.rightPathTextBox = new System.Windows.Forms.TextBox();
            this.rightFavouritesButton = new System.Windows.Forms.Button();
            this.RightList = new System.Windows.Forms.ListView();
            this.rightStatusStrip = new System.Windows.Forms.StatusStrip();
            this.menuStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem, this.viewToolStripMenuItem, this.goToolStripMenuItem,
                this.toolsToolStripMenuItem, this.favouritesToolStripMenuItem });
            this.menuStrip.Name = "menuStrip";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.settingsToolStripMenuItem, this.ftpConnectionsToolStripMenuItem,
                new System.Windows.Forms.ToolStripSeparator(), this.exitToolStripMenuItem });
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.ftpConnectionsToolStripMenuItem.Name = "ftpConnectionsToolStripMenuItem";
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.detailsToolStripMenuItem, this.listToolStripMenuItem, this.largeIconsToolStripMenuItem,
                this.smallIconsToolStripMenuItem, this.tileToolStripMenuItem });
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Tag = System.Windows.Forms.View.Details;
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Tag = System.Windows.Forms.View.List;
            this.largeIconsToolStripMenuItem.Name = "largeIconsToolStripMenuItem";
            this.largeIconsToolStripMenuItem.Tag = System.Windows.Forms.View.LargeIcon;
            this.smallIconsToolStripMenuItem.Name = "smallIconsToolStripMenuItem";
            this.smallIconsToolStripMenuItem.Tag = System.Windows.Forms.View.SmallIcon;
            this.tileToolStripMenuItem.Name = "tileToolStripMenuItem";
            this.tileToolStripMenuItem.Tag = System.Windows.Forms.View.Tile;
            this.goToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.rootToolStripMenuItem, this.refreshDrivesToolStripMenuItem });
            this.goToolStripMenuItem.Name = "goToolStripMenuItem";
            this.rootToolStripMenuItem.Name = "rootToolStripMenuItem";
            this.refreshDrivesToolStripMenuItem.Name = "refreshDrivesToolStripMenuItem";
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.createIndexFileToolStripMenuItem, this.indexFilesToolStripMenuItem, this.processesToolStripMenuItem });
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.createIndexFileToolStripMenuItem.Name = "createIndexFileToolStripMenuItem";
            this.indexFilesToolStripMenuItem.Name = "indexFilesToolStripMenuItem";
            this.processesToolStripMenuItem.Name = "processesToolStripMenuItem";
            // Settings inserts the favourites above this item.
            this.favouritesToolStripMenuItem.DropDownItems.Add(this.manageFavouritesToolStripMenuItem);
            this.favouritesToolStripMenuItem.Name = "favouritesToolStripMenuItem";
            this.manageFavouritesToolStripMenuItem.Name = "manageFavouritesToolStripMenuItem";
            // 
            // favouritesMenuStrip
            // 
            this.favouritesMenuStrip.Name = "favouritesMenuStrip";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Size = new System.Drawing.Size(1000, 600);
            this.splitContainer.SplitterDistance = 497;
            InitializeHalf(this.splitContainer.Panel1, this.leftToolPanel, this.leftBackButton, this.leftPathTextBox,
                this.leftFavouritesButton, this.LeftList, this.leftStatusStrip, "left");
            this.leftBackButton.Click += new System.EventHandler(this.leftBackButton_Click);
            this.LeftList.Enter += new System.EventHandler(this.LeftList_Enter);
            this.LeftList.Name = "LeftList";
            InitializeHalf(this.splitContainer.Panel2, this.rightToolPanel, this.rightBackButton, this.rightPathTextBox,
                this.rightFavouritesButton, this.RightList, this.rightStatusStrip, "right");
            this.rightBackButton.Click += new System.EventHandler(this.rightBackButton_Click);
            this.RightList.Enter += new System.EventHandler(this.RightList_Enter);
            this.RightList.Name = "RightList";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 624);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.menuStrip);
            this.Icon = global::VelreVel.Properties.Resources.mainicon;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "VelreVel";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Lays out one half: below the drive buttons that Panel adds at the top, a bar with the
        /// back button, the path box and the favourites button (in a container of its own, so that
        /// removing the drive buttons leaves it), then the list and the status strip.
        /// </summary>
        private void InitializeHalf(SplitterPanel half, System.Windows.Forms.Panel toolPanel, Button backButton,
            TextBox pathTextBox, Button favouritesButton, ListView list, StatusStrip statusStrip, string side)
        {
            toolPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            toolPanel.Location = new System.Drawing.Point(0, 25);
            toolPanel.Name = side + "ToolPanel";
            toolPanel.Size = new System.Drawing.Size(half.Width, 26);
            toolPanel.Controls.AddRange(new Control[] { backButton, pathTextBox, favouritesButton });

            backButton.Enabled = false;
            backButton.Image = global::VelreVel.Properties.Resources.backButton;
            backButton.Location = new System.Drawing.Point(0, 0);
            backButton.Name = side + "BackButton";
            backButton.Size = new System.Drawing.Size(40, 24);
            backButton.Text = "<";
            backButton.TabStop = false;

            pathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pathTextBox.Location = new System.Drawing.Point(43, 2);
            pathTextBox.Name = side + "PathTextBox";
            pathTextBox.Size = new System.Drawing.Size(half.Width - 76, 20);

            favouritesButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            favouritesButton.Image = global::VelreVel.Properties.Resources.favouritesIcon;
            favouritesButton.Location = new System.Drawing.Point(half.Width - 30, 0);
            favouritesButton.Name = side + "FavouritesButton";
            favouritesButton.Size = new System.Drawing.Size(28, 24);
            favouritesButton.Text = "*";
            favouritesButton.TabStop = false;
            favouritesButton.Click += new System.EventHandler(this.favouritesButton_Click);

            list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            list.Columns.Add("name", "Name", 250);
            list.Columns.Add("size", "Size", 73);
            list.Columns.Add("description", "Description", 200);
            list.FullRowSelect = true;
            list.HideSelection = false;
            list.LabelEdit = true;
            list.ShowItemToolTips = true;
            list.Location = new System.Drawing.Point(0, 53);
            list.Size = new System.Drawing.Size(half.Width, half.Height - 53 - 22);
            list.View = View.Details;

            statusStrip.Items.Add(new ToolStripStatusLabel());
            statusStrip.Items.Add(new ToolStripProgressBar());
            statusStrip.Name = side + "StatusStrip";

            half.Controls.AddRange(new Control[] { toolPanel, list, statusStrip });
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ftpConnectionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeIconsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallIconsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rootToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshDrivesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createIndexFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem processesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem favouritesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageFavouritesToolStripMenuItem;
        public System.Windows.Forms.ContextMenuStrip favouritesMenuStrip;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Panel leftToolPanel;
        private System.Windows.Forms.Button leftBackButton;
        private System.Windows.Forms.TextBox leftPathTextBox;
        private System.Windows.Forms.Button leftFavouritesButton;
        public System.Windows.Forms.ListView LeftList;
        private System.Windows.Forms.StatusStrip leftStatusStrip;
        private System.Windows.Forms.Panel rightToolPanel;
        private System.Windows.Forms.Button rightBackButton;
        private System.Windows.Forms.TextBox rightPathTextBox;
        private System.Windows.Forms.Button rightFavouritesButton;
        public System.Windows.Forms.ListView RightList;
        private System.Windows.Forms.StatusStrip rightStatusStrip;
    }
}
