/*
 * Lists the saved DRARIRAClient entries from Settings.FTPs and lets the user connect to, edit,
 * delete or create them. The handlers keep the list box and Settings.FTPs in step: delete removes
 * the selected entry from both, and new adds to the box, runs edit, then adds to Settings.FTPs.
 * Connect passes the selection to mainForm.FtpConnect and closes the dialog only when that returns
 * true. Edit, delete and connect are disabled when the list is empty and re-enabled by the edit
 * handler, which new also runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelreVel
{
    public partial class FTPConnectionManagerForm : Form
    {
        private MainForm mainForm;

        public FTPConnectionManagerForm(MainForm mainForm)
        {
            InitializeComponent();
            
            this.mainForm = mainForm;

            // The list box holds the same objects as Settings.FTPs, which delete relies on when it
            // removes the selected item by reference.
            foreach (DRARIRAClient connection in Settings.FTPs)
            {
                connectionListBox.Items.Add(connection);
            }

            if (Settings.FTPs.Count == 0)
            {
                editFTPConnectionButton.Enabled = false;
                deleteFTPConnectionButton.Enabled = false;
                connectFTPConnectionButton.Enabled = false;
            }

            connectionListBox.Focus();
        }

        private void connectFTPConnectionButton_Click(object sender, EventArgs e)
        {
            if (connectionListBox.SelectedItem == null) return;
            if(mainForm.FtpConnect((DRARIRAClient)connectionListBox.SelectedItem)) this.Close();
        }

        /// <summary>
        /// Compares each entry's name field, not its displayed text, so new can pick a default name
        /// that is not yet used.
        /// </summary>
        private bool ConnectionListBoxContainsItem(string text)
        {
            foreach (DRARIRAClient item in connectionListBox.Items)
            {
                if(item.name == text)
                {
                    return true;
                }
            }
            return false;
            
        }
        
        private void deleteFTPConnectionButton_Click(object sender, EventArgs e)
        {
            if (connectionListBox.SelectedItem == null) return;
            if (MessageBox.Show("Delete " + ((DRARIRAClient)connectionListBox.SelectedItem).name + "?",
                "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The index is kept so that after removal the selection moves to the item now in
                // that slot, or to the last one.
                int i = connectionListBox.SelectedIndex;
                Settings.FTPs.Remove((DRARIRAClient)connectionListBox.Items[i]);
                connectionListBox.Items.RemoveAt(i);
                if (connectionListBox.Items.Count == 0)
                {
                    deleteFTPConnectionButton.Enabled = false;
                    editFTPConnectionButton.Enabled = false;
                    connectFTPConnectionButton.Enabled = false;
                }
                else
                {
                    // For example, deleting index 2 of 3 items leaves 2 items, and Math.Min(2, 1)
                    // selects index 1.
                    connectionListBox.SelectedIndex = Math.Min(i, connectionListBox.Items.Count - 1);
                }
            }
        }

        private void editFTPConnectionButton_Click(object sender, EventArgs e)
        {
            if (connectionListBox.SelectedItem == null) return;
            // Re-enables the buttons because new runs this handler right after adding an entry,
            // possibly to an empty list.
            editFTPConnectionButton.Enabled = true;
            deleteFTPConnectionButton.Enabled = true;
            connectFTPConnectionButton.Enabled = true;
            FTPConnectionForm window = new FTPConnectionForm((DRARIRAClient)connectionListBox.SelectedItem);
            window.Owner = this;
            window.ShowDialog();
            // Writing the selected item back into its own slot makes the list box redraw it, so a
            // changed name shows.
            connectionListBox.Items[connectionListBox.SelectedIndex] = connectionListBox.SelectedItem;
        }

        private void newFTPConnectionButton_Click(object sender, EventArgs e)
        {
            string text = "New";
            // Picks the first unused name: with New and New 1 taken, the loop tries New 1, then
            // settles on New 2.
            if (ConnectionListBoxContainsItem("New"))
            {
                int i = 1;
                while (true)
                {
                    if (!ConnectionListBoxContainsItem("New " + i.ToString()))
                    {
                        text = "New " + i.ToString();
                        break;
                    }
                    else
                    {
                        i++;
                    }
                }

            }

            DRARIRAClient newFTP = new DRARIRAClient(text, "", 21, "", "");
            connectionListBox.Items.Add(newFTP);
            connectionListBox.SelectedIndex = connectionListBox.Items.Count - 1;
            editFTPConnectionButton_Click(null, null);
            // The entry goes into Settings.FTPs after the edit dialog closes, whatever that dialog
            // returned.
            Settings.FTPs.Add((DRARIRAClient)connectionListBox.SelectedItem);
            
        }

        private void closeFTPConnectionsButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FTPConnectionManagerForm_Load(object sender, EventArgs e)
        {
            Settings.Localize(this);
        }
    }
}
