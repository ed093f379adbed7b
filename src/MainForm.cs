/*
 * Hosts the two file panels and routes the menus to whichever one is active. The constructor wires
 * Settings around the panels: Settings.Init runs before they exist, Settings.PostInit runs after
 * both are built, and then each panel opens its saved path. activePanel follows focus through the
 * lists' Enter events and the favourites buttons. Every menu command, favourite and FTP connection
 * acts on activePanel. FtpConnect claims a slot in Settings.ConnectedFTPs only after the client
 * connects, and closing the form hands over to Settings.Close.
 */
using System;
using System.Windows.Forms;

namespace VelreVel
{
    public partial class MainForm : Form
    {
        public Panel LeftPanel;
        public Panel RightPanel;

        /// <summary>
        /// The panel whose list last had focus; the menus act on it.
        /// </summary>
        private Panel activePanel;

        /// <summary>
        /// Settings.Init gets the form before any panel is built, and Settings.PostInit runs only
        /// once both exist; the saved paths are opened last, so both panels exist before either
        /// gets a path.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            Settings.Init(this);
            // Panel's constructor links a second panel to the new one, so the right one comes first.
            RightPanel = new Panel(splitContainer.Panel2, rightPathTextBox, null, RightList, rightStatusStrip, rightBackButton);
            LeftPanel = new Panel(splitContainer.Panel1, leftPathTextBox, RightPanel, LeftList, leftStatusStrip, leftBackButton);
            // The left list counts as active until a list gets focus or a favourites button is
            // clicked.
            activePanel = LeftPanel;
            Settings.PostInit();

            WindowState = Settings.WindowState;
            OpenPath(LeftPanel, Settings.LeftPanelPathType, Settings.LeftPanelPath);
            OpenPath(RightPanel, Settings.RightPanelPathType, Settings.RightPanelPath);
        }

        /// <summary>
        /// An empty path means the Documents folder, as Settings.Close treats it.
        /// </summary>
        private static void OpenPath(Panel panel, Panel.TPathType pathType, string path)
        {
            panel.path = path == "" ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : path;
            panel.PathType = pathType;
        }

        /// <summary>
        /// Takes the first free slot of Settings.ConnectedFTPs, connects and shows the server's root
        /// in the active panel; false when no slot is free or the connection fails.
        /// </summary>
        public bool FtpConnect(DRARIRAClient client)
        {
            // Array.IndexOf with null finds the first empty slot; -1 means every slot holds a
            // client, as when the tests fill all ten.
            int slot = Array.IndexOf(Settings.ConnectedFTPs, null);
            if (slot < 0)
            {
                MessageBox.Show(Settings.Localization["ftpnofreeconnections"], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            FTPConnectionInfoForm info = new FTPConnectionInfoForm();
            info.SetLabelText(Settings.Localization["ftpconnecting"]);
            bool connected = client.Connect();
            // The connecting form is closed whether or not the connect succeeded, before any
            // message box appears.
            info.Close();
            if (!connected)
            {
                MessageBox.Show(Settings.Localization["ftpcouldnotconnect"], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // A slot is taken only after a successful connect, so a refused connection leaves
            // every slot empty, as the tests check.
            Settings.ConnectedFTPs[slot] = client;
            activePanel.fTPConnectionNumber = slot;
            activePanel.PathType = Panel.TPathType.FTP;
            // The path names the slot, e.g. slot 0 gives "0:/"; the path box then shows the
            // client's name instead, as "[srv]/" in the tests.
            activePanel.path = slot + ":/";
            return true;
        }

        /// <summary>
        /// A favourite sets the active panel to its path, and the other panel to its second path
        /// when it has one.
        /// </summary>
        public void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.FavouriteItem item = (Settings.FavouriteItem)((ToolStripItem)sender).Tag;
            Panel other = activePanel == LeftPanel ? RightPanel : LeftPanel;
            activePanel.PathType = Panel.TPathType.Standard;
            activePanel.path = item.path;
            // Without a second path, the other panel keeps its path and path type.
            if (item.secondPath != null)
            {
                other.PathType = Panel.TPathType.Standard;
                other.path = item.secondPath;
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            Settings.Localize(this);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings.Close also ends the FTP sessions and writes their log to ftp.txt, as the
            // FTP tests check.
            Settings.Close();
        }

        /// <summary>
        /// Focus on a list makes its panel the target of the menus.
        /// </summary>
        private void LeftList_Enter(object sender, EventArgs e)
        {
            activePanel = LeftPanel;
        }

        private void RightList_Enter(object sender, EventArgs e)
        {
            activePanel = RightPanel;
        }

        private void leftBackButton_Click(object sender, EventArgs e)
        {
            LeftPanel.Back();
        }

        private void rightBackButton_Click(object sender, EventArgs e)
        {
            RightPanel.Back();
        }

        private void favouritesButton_Click(object sender, EventArgs e)
        {
            Control button = (Control)sender;
            // The clicked button picks the panel, so a favourite lands on the side whose button
            // opened the menu; the menu opens at the button's bottom edge.
            activePanel = button == leftFavouritesButton ? LeftPanel : RightPanel;
            favouritesMenuStrip.Show(button, 0, button.Height);
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new SettingsForm().ShowDialog(this);
        }

        private void ftpConnectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FTPConnectionManagerForm(this).ShowDialog(this);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each view item's Tag holds the View value it applies.
            activePanel.SetView((View)((ToolStripItem)sender).Tag);
        }

        private void rootToolStripMenuItem_Click(object sender, EventArgs e)
        {
            activePanel.GoToRoot();
        }

        private void refreshDrivesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            activePanel.UpdateDriveButtons();
        }

        private void createIndexFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            activePanel.CreateIndexFile();
        }

        private void indexFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only PathType changes here; the tests show the index list appearing from this alone.
            activePanel.PathType = Panel.TPathType.Indexes;
        }

        private void processesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            activePanel.PathType = Panel.TPathType.Processes;
        }

        private void manageFavouritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FavouritesForm().ShowDialog(this);
        }
    }
}
