/*
 * A settings dialog that copies values from the static Settings class into its controls on Load
 * and writes them back in ApplyChanges. Apply always calls ApplyChanges, while OK calls it only
 * when the changed flag is set. Each control's handler sets that flag, and the flag is cleared
 * after loading and after applying. Pending background colours live only as solid bitmaps in the
 * swatch picture boxes. Chosen background image paths, by contrast, go to Settings as soon as they
 * are picked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace VelreVel {
	public partial class SettingsForm : System.Windows.Forms.Form {
		/// <summary>
		/// Marks edits that have not yet been written to Settings.
		/// </summary>
		private bool changed = false;
		
		public SettingsForm() {
			
			InitializeComponent();
		}
		
		private void SettingsForm_Load(object sender, System.EventArgs e) {
			if (Settings.SortDirectoriesAsFiles) {
				sortDirectoriesAsFiles.Checked = true;
			}
			if (Settings.ShowHiddenFiles) {
				showHidden.Checked = true;
			}
			if (Settings.ShowSystemFiles) {
				showSystem.Checked = true;
			}
			if (Settings.ShowIcons) {
				showIcons.Checked = true;
			}
			// Index 0 is the designer's "Default" entry. It stays selected unless some file's
			// language name equals Settings.Language. Items.Add appends, so Count - 1 is the entry
			// just added. If two files give the same name, the later one wins.
			languageComboBox.SelectedIndex = 0;
			foreach (var langFile in Directory.GetFiles(Settings.LanguageDirPath)) {
				var thisLang = Settings.FileNameToLanguage(langFile);
				languageComboBox.Items.Add(thisLang);
				if (thisLang == Settings.Language) {
					languageComboBox.SelectedIndex = languageComboBox.Items.Count - 1;
				}
			}
			fontLabel.Font = Settings.NormalItemFont;
			fontLabel.ForeColor = Settings.NormalItemColor;
			oddItemsBGColorPictureBox.Image = CreateSolidImage(Settings.TheListBackgroundColorOdd);
			evenItemsBGColorPictureBox.Image = CreateSolidImage(Settings.TheListBackgroundColorEven);
			// Setting Checked and SelectedIndex above raises the handlers that set changed.
			// Clearing it here means opening the form and pressing OK writes nothing.
			changed = false;
			Settings.Localize(this);
			// Two 16x16 solid icons are built for the tabs: aqua at index 0 for View and brown at
			// index 1 for Display.
			ImageList imageList = new ImageList();
			Bitmap image = new Bitmap(16, 16);
			for (int i = 0; i < 16; i++) {
				for (int o = 0; o < 16; o++) {
					image.SetPixel(i, o, Color.Aqua);
				}
			}
			imageList.Images.Add(image);
			image = new Bitmap(16, 16);
			for (int i = 0; i < 16; i++) {
				for (int o = 0; o < 16; o++) {
					image.SetPixel(i, o, Color.Brown);
				}
			}
			imageList.Images.Add(image);
			tabControl.ImageList = imageList;
			viewTabPage.ImageIndex = 0;
			displayTabPage.ImageIndex = 1;
		}

		/// <summary>
		/// When nothing changed, ApplyChanges is skipped. The form still closes either way.
		/// </summary>
		private void oKButton_Click(object sender, System.EventArgs e) {
			if (changed) {
				ApplyChanges();
			}
			this.Close();
		}

		private void applyButton_Click(object sender, System.EventArgs e) {
			ApplyChanges();
		}
		
		private void ApplyChanges() {
			Settings.SortDirectoriesAsFiles = sortDirectoriesAsFiles.Checked;
			Settings.ShowHiddenFiles = showHidden.Checked;
			Settings.ShowSystemFiles = showSystem.Checked;
			Settings.Language = languageComboBox.SelectedItem.ToString();
			Settings.NormalItemFont = fontLabel.Font;
			Settings.NormalItemColor = fontLabel.ForeColor;
			// The colours are compared by reading pixel (0, 0) of each swatch, which works because
			// CreateSolidImage fills every pixel with one colour, and then taken from the swatches.
			// Only one branch runs. Toggling icons refreshes both panes, which paints the colours
			// too; otherwise a colour change repaints them.
			Color even = ((Bitmap)evenItemsBGColorPictureBox.Image).GetPixel(0, 0);
			Color odd = ((Bitmap)oddItemsBGColorPictureBox.Image).GetPixel(0, 0);
			bool colorsChanged = Settings.TheListBackgroundColorEven != even || Settings.TheListBackgroundColorOdd != odd;
			Settings.TheListBackgroundColorEven = even;
			Settings.TheListBackgroundColorOdd = odd;
			if (Settings.ShowIcons != showIcons.Checked) {
				Settings.ShowIcons = showIcons.Checked;
				((MainForm)this.Owner).LeftPanel.Refresh();
				((MainForm)this.Owner).RightPanel.Refresh();
			} else if (colorsChanged) {
				((MainForm)this.Owner).LeftPanel.Repaint();
				((MainForm)this.Owner).RightPanel.Repaint();
			}
			changed = false;
		}
		
		/// <summary>
		/// Returns the position of page among the control's child controls, or -1 if it is not one
		/// of them.
		/// </summary>
		private int TabPageControlToTabPageIndex(TabControl control, TabPage page) {
			for (int i = 0; i < control.Controls.Count; i++) {
				if (control.Controls[i] == page) {
					return i;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// changed is set even when the dialog is cancelled. The label's font and colour hold the
		/// pending choice until ApplyChanges copies them.
		/// </summary>
		private void normalItemsButton_Click(object sender, System.EventArgs e) {
			fontDialog.Color = Settings.NormalItemColor;
			fontDialog.Font = Settings.NormalItemFont;
			if (fontDialog.ShowDialog() == DialogResult.OK) {
				fontLabel.Font = fontDialog.Font;
				fontLabel.ForeColor = fontDialog.Color;
			}
			changed = true;
		}

		private void sortDirectoriesAsFiles_CheckedChanged(object sender, EventArgs e) {
			changed = true;
		}

		private void showHidden_CheckedChanged(object sender, EventArgs e) {
			changed = true;
		}
		
		private void showSystem_CheckedChanged(object sender, EventArgs e) {
			changed = true;
		}
		
		private void showIcons_CheckedChanged(object sender, EventArgs e) {
			changed = true;
		}
		
		private void languageComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			changed = true;
		}
		
		/// <summary>
		/// The chosen colour is shown in the swatch and goes to Settings on Apply or OK.
		/// </summary>
		private void oddItemsBGColorButton_Click(object sender, EventArgs e) {
			// The dialog opens on the saved colour, not on the swatch's pending one. Settings is
			// left untouched here.
			colorDialog.Color = Settings.TheListBackgroundColorOdd;
			if (colorDialog.ShowDialog() == DialogResult.OK) {
				oddItemsBGColorPictureBox.Image = CreateSolidImage(colorDialog.Color);
				changed = true;
			}
		}
		
		private void evenItemsBGColorButton_Click(object sender, EventArgs e) {
			colorDialog.Color = Settings.TheListBackgroundColorEven;
			if (colorDialog.ShowDialog() == DialogResult.OK) {
				evenItemsBGColorPictureBox.Image = CreateSolidImage(colorDialog.Color);
				changed = true;
			}
		}
		
		/// <summary>
		/// A 23x23 bitmap filled with one colour, so ApplyChanges can recover the colour from pixel
		/// (0, 0).
		/// </summary>
		private System.Drawing.Image CreateSolidImage(Color color) {
			Bitmap image = new Bitmap(23, 23);
			for (int x = 0 ; x < 23 ; x++) {
				for (int y = 0 ; y < 23 ; y++) {
					image.SetPixel(x, y, color);
				}
			}
			return image;
		}

		/// <summary>
		/// The path is stored in Settings immediately, without setting changed, and the old preview
		/// image is disposed before it is replaced.
		/// </summary>
		private void leftListBGButton_Click(object sender, EventArgs e) {
			if (openFileDialog.ShowDialog() == DialogResult.OK) {
				Settings.LeftPanelBGImage = openFileDialog.FileName;
				if (leftListBGPictureBox.Image != null) leftListBGPictureBox.Image.Dispose();
				leftListBGPictureBox.Image = Image.FromFile(openFileDialog.FileName);
			}
		}
		
		/// <summary>
		/// Works like the left-panel handler but for the right panel's path and preview.
		/// </summary>
		private void rightListBGButton_Click(object sender, EventArgs e) {
			if (openFileDialog.ShowDialog() == DialogResult.OK) {
				Settings.RightPanelBGImage = openFileDialog.FileName;
				if (rightListBGPictureBox.Image != null) rightListBGPictureBox.Image.Dispose();
				rightListBGPictureBox.Image = Image.FromFile(openFileDialog.FileName);
			}
		}
	}
}
