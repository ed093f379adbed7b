/*
 * Maintains Settings.Favourites through a list box whose entry at position i shows the label of
 * Settings.Favourites[i]. Every handler reaches the settings entry by the selected index, so both
 * lists must stay in the same order. Selecting an entry loads it into the three editor boxes. Add,
 * Change and Remove call the Settings methods first and then mirror the change in the list box.
 */
using System;
using System.Windows.Forms;

namespace VelreVel
{
    /// <summary>
    /// Favourites manager: the list of Settings.Favourites (same order) and an editor of the
    /// selected one. Add and Change take the label, path and second path from the editor; an
    /// empty label is refused.
    /// </summary>
    public class FavouritesForm : Form
    {
        public FavouritesForm()
        {
            InitializeComponent();
            foreach (Settings.FavouriteItem item in Settings.Favourites)
            {
                favouritesListBox.Items.Add(item.label);
            }
        }

        /// <summary>
        /// Builds a new item from the editor. If the label is empty, it warns, focuses the label
        /// box and returns null. A label of only spaces still passes, and an empty second path
        /// becomes null.
        /// </summary>
        private Settings.FavouriteItem EditedItem()
        {
            if (labelTextBox.Text == "")
            {
                MessageBox.Show(Settings.Localization["enterafavouriteitemlabel"], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                labelTextBox.Focus();
                return null;
            }
            return new Settings.FavouriteItem(labelTextBox.Text, pathTextBox.Text,
                secondPathTextBox.Text == "" ? null : secondPathTextBox.Text);
        }

        private void favouritesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection leaves the editor text in place.
            if (favouritesListBox.SelectedIndex < 0) return;
            Settings.FavouriteItem item = Settings.Favourites[favouritesListBox.SelectedIndex];
            labelTextBox.Text = item.label;
            pathTextBox.Text = item.path;
            secondPathTextBox.Text = item.secondPath;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            Settings.FavouriteItem item = EditedItem();
            if (item == null) return;
            Settings.AddNewFavourite(item);
            // Items.Add returns the new index. Selecting that index raises SelectedIndexChanged,
            // which reloads the editor from Settings.Favourites at the same index, so this relies
            // on the new favourite having been appended there.
            favouritesListBox.SelectedIndex = favouritesListBox.Items.Add(item.label);
        }

        private void changeButton_Click(object sender, EventArgs e)
        {
            int i = favouritesListBox.SelectedIndex;
            // With no selection, EditedItem is not called, so no warning appears and nothing
            // changes.
            Settings.FavouriteItem item = i < 0 ? null : EditedItem();
            if (item == null) return;
            Settings.ChangeFavourite(Settings.Favourites[i], item);
            favouritesListBox.Items[i] = item.label;
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            int i = favouritesListBox.SelectedIndex;
            if (i < 0) return;
            Settings.RemoveFavourite(Settings.Favourites[i]);
            // The editor boxes keep the removed item's text.
            favouritesListBox.Items.RemoveAt(i);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.favouritesListBox = new System.Windows.Forms.ListBox();
            this.labelLabel = new System.Windows.Forms.Label();
            this.labelTextBox = new System.Windows.Forms.TextBox();
            this.pathLabel = new System.Windows.Forms.Label();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.secondPathLabel = new System.Windows.Forms.Label();
            this.secondPathTextBox = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.Button();
            this.changeButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // favouritesListBox
            // 
            this.favouritesListBox.Location = new System.Drawing.Point(12, 12);
            this.favouritesListBox.Name = "favouritesListBox";
            this.favouritesListBox.Size = new System.Drawing.Size(150, 160);
            this.favouritesListBox.SelectedIndexChanged += new System.EventHandler(this.favouritesListBox_SelectedIndexChanged);
            // 
            // editor: label, path, second path
            // 
            this.labelLabel.Location = new System.Drawing.Point(170, 12);
            this.labelLabel.Text = "Label:";
            this.labelTextBox.Location = new System.Drawing.Point(170, 28);
            this.labelTextBox.Name = "labelTextBox";
            this.pathLabel.Location = new System.Drawing.Point(170, 54);
            this.pathLabel.Text = "Path:";
            this.pathTextBox.Location = new System.Drawing.Point(170, 70);
            this.pathTextBox.Name = "pathTextBox";
            this.secondPathLabel.Location = new System.Drawing.Point(170, 96);
            this.secondPathLabel.Text = "Second path (other panel):";
            this.secondPathTextBox.Location = new System.Drawing.Point(170, 112);
            this.secondPathTextBox.Name = "secondPathTextBox";
            this.labelLabel.AutoSize = this.pathLabel.AutoSize = this.secondPathLabel.AutoSize = true;
            this.labelTextBox.Size = this.pathTextBox.Size = this.secondPathTextBox.Size = new System.Drawing.Size(250, 20);
            // 
            // buttons
            // 
            this.addButton.Location = new System.Drawing.Point(170, 149);
            this.addButton.Name = "addButton";
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            this.changeButton.Location = new System.Drawing.Point(253, 149);
            this.changeButton.Name = "changeButton";
            this.changeButton.Text = "Change";
            this.changeButton.Click += new System.EventHandler(this.changeButton_Click);
            this.removeButton.Location = new System.Drawing.Point(336, 149);
            this.removeButton.Name = "removeButton";
            this.removeButton.Text = "Remove";
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(345, 185);
            this.closeButton.Name = "closeButton";
            this.closeButton.Text = "Close";
            this.addButton.Size = this.changeButton.Size = this.removeButton.Size =
                this.closeButton.Size = new System.Drawing.Size(75, 23);
            // 
            // FavouritesForm
            // 
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(432, 218);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.favouritesListBox, this.labelLabel, this.labelTextBox, this.pathLabel, this.pathTextBox,
                this.secondPathLabel, this.secondPathTextBox, this.addButton, this.changeButton,
                this.removeButton, this.closeButton });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FavouritesForm";
            this.ShowInTaskbar = false;
            this.Text = "Favourites";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ListBox favouritesListBox;
        private Label labelLabel;
        private TextBox labelTextBox;
        private Label pathLabel;
        private TextBox pathTextBox;
        private Label secondPathLabel;
        private TextBox secondPathTextBox;
        private Button addButton;
        private Button changeButton;
        private Button removeButton;
        private Button closeButton;
    }
}
