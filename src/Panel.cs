/*
 * Runs one side of a two-pane file manager: a Panel drives a ListView, its path box, status strip
 * and back button, and fills the list from one of four sources chosen by PathType (local folders,
 * saved index files, an FTP connection from Settings.ConnectedFTPs, or running processes). Setting
 * PathType clears the rows and rebuilds the columns. Setting path navigates, records history and
 * calls RefreshTheList, which clears and refills the list or, for processes, updates the rows in
 * place. Key and mouse handlers dispatch to open, copy, move, delete and rename actions, many of
 * which act between this panel and the partner linked in the constructor. In process mode a
 * one-second timer re-reads the process list, and a loader thread can be stopped through a shared
 * flag before each navigation.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Net.Sockets;
using System.Xml;
using System.Drawing;
using System.Globalization;
using System.Threading;



namespace VelreVel
{
	public class Panel
	{
		/// <summary>
		/// Index into Settings.ConnectedFTPs for FTP mode. FTP paths passed to the path setter
		/// carry it as a prefix, as in "0:/pub".
		/// </summary>
		public int fTPConnectionNumber;

		/// <summary>
		/// True while Refresh runs, so two panels on the same folder refresh each other only once.
		/// </summary>
		public bool refreshing;

		TextBox pathTextBox;
		Panel secondPanel;
		ListView theList;
		/// <summary>
		/// Folders visited before the current one, newest last; Back pops from the end.
		/// </summary>
		List<string> history = new List<string>();
		StatusStrip statusStrip;
		ToolStripProgressBar tspb;
		ToolStripLabel tsl;
		SplitterPanel splitterPanel;

		/// <summary>
		/// Local folder shown in Standard mode. FTP navigation leaves it unchanged and keeps its
		/// own position in fTPPath.
		/// </summary>
		string _path;
		/// <summary>
		/// Current remote directory in FTP mode, such as "/pub". It is reset to "/" when the panel
		/// enters FTP mode.
		/// </summary>
		string fTPPath;
		TPathType _pathType;
		/// <summary>
		/// Set only while Back re-navigates, so the path setter does not push the folder being
		/// returned to back onto history.
		/// </summary>
		bool returning = false;

		enum PanelID { Left, Right };
		PanelID panelID;

		/// <summary>
		/// Flipped for each added row, so consecutive rows get the odd and even background colors
		/// in turn.
		/// </summary>
		bool odd = false;
		/// <summary>
		/// Request to the loader thread to stop. AddItemToTheList checks it before each row, and it
		/// is cleared again once the loader has ended.
		/// </summary>
		bool stopThread;
		Thread thread;

		/// <summary>
		/// Source of the rows shown. Each mode has its own columns (SetColumns) and fill routine.
		/// </summary>
		public enum TPathType { Standard, Indexes, FTP, Processes }
		/// <summary>
		/// The values are single bits so they can be combined into a mask. For example, Directory |
		/// File is 12, and GetSelected uses it to skip the ".." row (UpDir, 2).
		/// </summary>
		public enum TheListItemType { None = 1, UpDir = 2, Directory = 4, File = 8 }

		/// <summary>
		/// Tag stored on each local row: its kind, absolute path and byte size. sortingName is
		/// filled in only by SortTheList.
		/// </summary>
		class TheListItem
		{
			public readonly TheListItemType theListItemType;
			public string sortingName;
			public string fullName;
			public readonly long size;

			public TheListItem(TheListItemType theListItemType, string fullName, long size, ListInfo listInfo)
			{
				// Creating a tag also counts it into the panel's totals. A 300-byte file adds 300
				// to bytesTot and 1 to filesTot, a directory adds 1 to dirsTot, and ".." adds
				// nothing.
				switch (theListItemType)
				{
					case TheListItemType.Directory:
						listInfo.dirsTot += 1;
						break;
					case TheListItemType.File:
						listInfo.bytesTot += size;
						listInfo.filesTot += 1;
						break;
					default:
						break;
				}

				this.theListItemType = theListItemType;
				this.fullName = fullName;
				this.size = size;
			}
		}

		/// <summary>
		/// Counts shown in the status label. The Tot fields accumulate as row tags are created and
		/// are reset by FillTheListWithLocal; the Sel fields are recounted on every selection
		/// change.
		/// </summary>
		class ListInfo
		{
			public long bytesSel;
			public long bytesTot;
			public int filesSel;
			public int filesTot;
			public int dirsSel;
			public int dirsTot;

			public ListInfo()
			{
				Clear();
			}

			public void Clear()
			{
				bytesSel = bytesTot = filesSel = filesTot = dirsSel = dirsTot = 0;
			}
		}

		/// <summary>
		/// Orders two objects by casting the first to string and calling string.CompareTo with the
		/// second, so both must be strings (or the second null).
		/// </summary>
		class FileDirectoryInfo : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((string)x).CompareTo(y);
			}
		}

		/// <summary>
		/// Maps a process id to its row, so the Exited handler can find and remove that row. Adding
		/// an id that is already present throws.
		/// </summary>
		ListInfo listInfo = new ListInfo();
		Button backButton = null;
		Button killThemAllButton;
		Button killThemAllExceptDRARIRAButton;
		Dictionary<int, ListViewItem> processTags = new Dictionary<int, ListViewItem>();

		/// <summary>
		/// The first panel is built with a null partner and becomes Right. The second receives the
		/// first, links both ways and becomes Left. All list, key and mouse handlers are attached
		/// here once; the timer is configured but not started.
		/// </summary>
		public Panel(SplitterPanel splitterPanel,
			TextBox pathTextBox, Panel secondPanel, ListView theList,
			StatusStrip statusStrip, Button backButton)
		{
			this.splitterPanel = splitterPanel;
			this.pathTextBox = pathTextBox;
			this.theList = theList;
			this.statusStrip = statusStrip;
			// The status strip must hold a label at index 0 and a progress bar at index 1, or
			// these casts throw.
			this.tsl = (ToolStripLabel)statusStrip.Items[0];
			this.tspb = (ToolStripProgressBar)statusStrip.Items[1];
			this.backButton = backButton;

			theList.BackColor = Settings.TheListBackgroundColorOdd;

			Settings.NormalItemColorChanged += new Settings.NormalItemColorChangedEventHandler(Settings_NormalItemColorChanged);
			Settings.NormalItemFontChanged += new Settings.NormalItemFontChangedEventHandler(Settings_NormalItemFontChanged);

			if (Settings.ShowIcons)
			{
				theList.LargeImageList = new ImageList();
				theList.SmallImageList = new ImageList();
			}

			theList.KeyDown += new KeyEventHandler(TheList_KeyDown);
			theList.KeyUp += new KeyEventHandler(TheList_KeyUp);
			theList.AfterLabelEdit += new LabelEditEventHandler(TheList_AfterLabelEdit);
			theList.ColumnClick += new ColumnClickEventHandler(TheList_ColumnClick);
			theList.SelectedIndexChanged += new EventHandler(TheList_SelectedIndexChanged);
			theList.MouseMove += new MouseEventHandler(TheList_MouseMove);
			theList.MouseDown += new MouseEventHandler(TheList_MouseDown);
			theList.MouseDoubleClick += new MouseEventHandler(TheList_MouseDoubleClick);

			pathTextBox.KeyUp += new KeyEventHandler(PathTextBox_KeyUp);
			pathTextBox.MouseHover += new EventHandler(pathTextBox_MouseHover);

			// Each column starts as Ascending, so the first header click flips it and sorts
			// Descending.
			foreach (ColumnHeader ch in theList.Columns)
			{
				ch.Tag = System.Windows.Forms.SortOrder.Ascending;
			}

			// Both panels end up pointing at each other, which Refresh, F5, F6 and Ctrl+F6 rely
			// on.
			if (secondPanel != null)
			{
				this.secondPanel = secondPanel;
				secondPanel.secondPanel = this;
			}

			CreateDriveButtons();

			this._pathType = TPathType.Standard;

			// Ensures the index folder exists under the program's directory, so that listing it in
			// Indexes mode finds a folder.
			if (!System.IO.Directory.Exists(Path.Combine(Application.StartupPath,  "indexes"))) {
				System.IO.Directory.CreateDirectory(Path.Combine(Application.StartupPath, "indexes"));
			}

			panelID = (secondPanel != null) ? PanelID.Left : PanelID.Right;
			if (panelID == PanelID.Left)
			{
				theList.View = Settings.LeftPanelView;
			}
			else
			{
				theList.View = Settings.RightPanelView;
			}

			// Ticks only while started by ListLoaded in Processes mode; timer_Tick stops it before
			// each refresh.
			timer.Interval = 1000;
			timer.Tick += new EventHandler(timer_Tick);
		}




		public string path
		{
			set
			{
				// The loader thread is ended before anything else changes, so it cannot add rows
				// to a list that is about to be cleared and refilled.
				StopAssociatedThread();

				switch (PathType)
				{
					case TPathType.Standard:
						// Given a file, the panel opens it with its associated program and stays
						// in the current folder.
						if (System.IO.File.Exists(value))
						{
							OpenFile(value);
							Activate();
							return;
						}
						DirectoryInfo newDirectoryInfo = new DirectoryInfo(value);

						// A folder that is missing, or whose files cannot be listed, produces an
						// error box, and nothing else changes.
						if (IHaveRightsToAccess(value))
						{
							// The previous folder is recorded unless Back is running or this is
							// the first navigation, when _path is still null.
							if (!returning && _path != null)
							{
								history.Add(_path);
							}

							_path = value;
							pathTextBox.Text = value;

							// In Standard mode the list is filled before this call returns, so row
							// 0 exists and can take focus.
							RefreshTheList();
							if (theList.Items.Count > 0)
							{
								theList.Items[0].Focused = true;
							}

							if (history.Count > 0)
							{
								backButton.Enabled = true;
							}
						}
						else
						{
							MessageBox.Show(Settings.Localization["norightstoaccess"], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						break;

					// Switching to Standard clears the index list and sets the local columns. The
					// nested assignment then runs the Standard branch with the same value.
					case TPathType.Indexes:
						PathType = TPathType.Standard;
						path = value;
						if (history.Count > 1)
						{
							backButton.Enabled = true;
						}
						break;

					case TPathType.FTP:
						// Drops the two-character prefix of connection number and colon. For
						// example, "0:/pub" gives "/pub", and "0:/" gives "/", whose length of 1
						// sends the client to the root.
						fTPPath = value.Substring(2);
						try
						{
							if (fTPPath.Length > 1)
							{
								Settings.ConnectedFTPs[fTPConnectionNumber].ChangeDir(fTPPath);
							}
							else
							{
								Settings.ConnectedFTPs[fTPConnectionNumber].ChangeDir("/");
							}
						}
						catch (Exception ex)
						{
							// The connection is gone, for example closed by the server.
							MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						FTPConnectionInfoForm ftpcif = new FTPConnectionInfoForm();
						ftpcif.SetLabelText(Settings.Localization["ftpchangingdirectory"]);
						
						// The box shows the form "[name]/pub", which PathTextBox_KeyUp parses back
						// when Enter is pressed.
						pathTextBox.Text = "[" + Settings.ConnectedFTPs[fTPConnectionNumber].name + "]" + fTPPath;

						ftpcif.SetLabelText(Settings.Localization["ftplisting"]);
						RefreshTheList();

						if (history.Count > 1)
						{
							backButton.Enabled = true;
						}

						ftpcif.Close();

						break;
				}
			}

			get
			{
				return _path;
			}
		}

		/// <summary>
		/// Setting an unchanged value does nothing. Otherwise the rows and columns are rebuilt for
		/// the new mode before any mode-specific setup runs.
		/// </summary>
		public TPathType PathType
		{
			get
			{
				return _pathType;
			}

			set
			{
				if (value != this.PathType)
				{
					_pathType = value;
					theList.Items.Clear();
					SetColumns();

					// The timer is stopped when the panel leaves Processes, so no refresh of
					// process rows runs against another mode's list.
					if (timer.Enabled && value != TPathType.Processes)
					{
						timer.Stop();
					}

					switch (value)
					{
						// Each file in the index folder becomes one row, read by
						// AddIndexFileToTheList.
						case TPathType.Indexes:
							pathTextBox.Text = Settings.Localization["indexesshowedpath"];
							string[] files = System.IO.Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "indexes"));
							foreach (string s in files)
							{
								AddIndexFileToTheList(s);
							}

							break;

						// A new FTP session starts at the remote root. The caller then sets path
						// to list it.
						case TPathType.FTP:
							fTPPath = "/";
							break;

						case TPathType.Processes:
							// The two kill buttons are created on the first entry into Processes
							// and are reused after that.
							if (killThemAllButton == null)
							{
								Control container = theList.Parent;
								killThemAllButton = new Button();
								killThemAllExceptDRARIRAButton = new Button();
								killThemAllButton.AutoSize = killThemAllExceptDRARIRAButton.AutoSize = true;
								killThemAllButton.Text = Settings.Localization["processeskill"];
								killThemAllExceptDRARIRAButton.Text = Settings.Localization["processeskillexcept"];
								killThemAllButton.Parent = killThemAllExceptDRARIRAButton.Parent = container;
								// Places both buttons 3 px above the bottom edge, with the second
								// button 3 px from the right edge and the first 3 px to its left.
								// The bottom-right anchor keeps them there when the container is
								// resized.
								killThemAllButton.Top = container.ClientSize.Height - killThemAllButton.Height - 3;
								killThemAllExceptDRARIRAButton.Top = killThemAllButton.Top;
								killThemAllExceptDRARIRAButton.Left = container.Width - killThemAllExceptDRARIRAButton.Width - 3;
								killThemAllButton.Left = killThemAllExceptDRARIRAButton.Left - killThemAllButton.Width - 3;
								killThemAllButton.Anchor = killThemAllExceptDRARIRAButton.Anchor =
									AnchorStyles.Bottom | AnchorStyles.Right;
								killThemAllButton.Click += new EventHandler(killThemAllButton_Click);
								killThemAllExceptDRARIRAButton.Click += new EventHandler(killThemAllExceptDRARIRAButton_Click);
                                
								// Makes room below the list for the buttons, with a 5 px gap.
								theList.Height -= killThemAllButton.Height + 5;
							}
                            else
                            {
                                // On later entries the existing buttons are attached again to the
                                // list's current parent.
                                killThemAllButton.Parent = killThemAllExceptDRARIRAButton.Parent = theList.Parent;
                            }

							// The first fill runs on this thread, and the timer then keeps the
							// rows current.
							FillTheListWithProcesses();
							timer.Start();

							break;
					}
				}
			}
		}

		
		public void Activate()
		{
			theList.Select();
		}

		/// <summary>
		/// Example: with history [A, B] and current folder C, Back shows B without pushing C, then
		/// removes B, leaving [A]. The entry is removed even if the path setter refused the folder.
		/// </summary>
		public void Back()
		{
			if (history.Count > 0)
			{
				returning = true;
				path = history[history.Count - 1];
				history.RemoveAt(history.Count - 1);
				returning = false;
			}
			if (history.Count == 0)
			{
				backButton.Enabled = false;
			}
		}

		/// <summary>
		/// Works only in Standard mode. The first dialog fills the options object, and the second
		/// builds the index from the current folder with those options.
		/// </summary>
		public void CreateIndexFile()
		{
			switch (PathType)
			{
				case TPathType.Standard:
					CreateIndexFileClass cifc = new CreateIndexFileClass();
					CreateIndexFileForm cif = new CreateIndexFileForm(cifc);
						if (cif.ShowDialog() == DialogResult.OK)
						{
							CreatingIndexFile cii = new CreatingIndexFile(cifc, path);
							cii.ShowDialog();
						}
					break;
			}
		}

		/// <summary>
		/// Path.GetPathRoot turns "C:\a\b" into "C:\".
		/// </summary>
		public void GoToRoot()
		{
			switch (_pathType)
			{
				case TPathType.Standard:
					path = Path.GetPathRoot(path);
					break;
			}
		}

		/// <summary>
		/// After going up in Standard mode, focus returns to the directory that was just left. At a
		/// root there is nothing above, and nothing happens.
		/// </summary>
		public void GoToUpperDirectory()
		{
			string s;
			switch (PathType)
			{
				case TPathType.Standard:
					s = path;
					DirectoryInfo dir = new DirectoryInfo(path);
					if (dir.Parent == null)
					{
						break;
					}
					path = dir.Parent.FullName;
					// The setter has already refilled the list for the parent, so the row whose
					// path equals the folder just left is found and focused.
					foreach (ListViewItem toFocus in theList.Items)
					{
						if (((TheListItem)toFocus.Tag).fullName == s)
						{
							toFocus.Focused = true;
							break;
						}
					}
					break;

				case TPathType.FTP:
					if (!this.PathIsRootDirectory())
					{
						// Example: fTPPath "/pub/linux" has its last '/' at 4, giving "/pub". For
						// "/pub" the last '/' is at 0, which Math.Max raises to 1, giving "/".
						string upper = fTPPath.TrimEnd('/');
						path = this.fTPConnectionNumber + ":" + upper.Substring(0, Math.Max(upper.LastIndexOf('/'), 1));
					}
					break;
			}
		}

		public System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		ToolTip toolTip = new ToolTip();

		/// <summary>
		/// Reloads this list, then the partner's if it shows the same folder. The partner sees this
		/// panel's refreshing flag set and does not call back.
		/// </summary>
		public void Refresh()
		{
			this.refreshing = true;
			RefreshTheList();
			if (path == secondPanel.path && !secondPanel.refreshing)
			{
				secondPanel.Refresh();
			}
			this.refreshing = false;
		}

		/// <summary>
		/// Re-applies the background colors and, on rows that are not selected, the normal font and
		/// color. Alternating colors are used only in Details view.
		/// </summary>
		public void Repaint()
		{
			theList.BackColor = Settings.TheListBackgroundColorOdd;
			if (theList.View == View.Details)
			{
				// The local flag starts true and is flipped before its first test, so the first
				// row gets the even color.
				bool odd = true;
				foreach (ListViewItem lvi in theList.Items)
				{
					if (!IsSelected(lvi))
					{
						lvi.ForeColor = Settings.NormalItemColor;
						lvi.Font = Settings.NormalItemFont;
					}

					if (odd = !odd)
					{
						lvi.BackColor = Settings.TheListBackgroundColorOdd;
					}
					else
					{
						lvi.BackColor = Settings.TheListBackgroundColorEven;
					}
				}
			}
			else
			{
				foreach (ListViewItem lvi in theList.Items)
				{
					lvi.BackColor = Settings.TheListBackgroundColorOdd;
					if (!IsSelected(lvi))
					{
						lvi.ForeColor = Settings.NormalItemColor;
						lvi.Font = Settings.NormalItemFont;
					}
				}
			}
		}

		/// <summary>
		/// The view is remembered in the settings for this panel's side even when it has not
		/// changed.
		/// </summary>
		public void SetView(View view)
		{
			if (theList.View != view)
			{
				bool viewWasDetails = theList.View == View.Details;
				theList.View = view;
				// Only a change into or out of Details changes the row colors, so only then are
				// the rows repainted.
				if (view == View.Details || viewWasDetails)
				{
					Repaint();
				}

			}


			if (panelID == PanelID.Left)
			{
				Settings.LeftPanelView = view;
			}
			else
			{
				Settings.RightPanelView = view;
			}
		}

		/// <summary>
		/// This sets the stop flag and then blocks the caller with 10 ms sleeps until the loader
		/// thread has finished, handling meanwhile the row that the loader may be adding through
		/// Invoke. The flag is reset afterwards so the next fill starts cleanly.
		/// </summary>
		public void StopAssociatedThread()
		{
			if (this.thread != null)
			{
				if (thread.IsAlive)
				{
					stopThread = true;
				}
				// Pumping messages here lets a loader blocked in theList.Invoke finish its row;
				// without it, this wait would never end.
				while (thread.IsAlive)
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}
				stopThread = false;
			}
		}

		/// <summary>
		/// Matches any letter case. "processes" is not among the accepted names and throws like any
		/// unknown name.
		/// </summary>
		public static TPathType String2TPathType(string s)
		{
			switch (s.ToLower())
			{
				case "ftp":
					return TPathType.FTP;
                case "indexes":
					return TPathType.Indexes;
				case "standard":
					return TPathType.Standard;
			}
			throw new Exception("Unknown TPathType");
		}

		public void UpdateDriveButtons()
		{
			DeleteDriveButtons();
			CreateDriveButtons();
		}

		/// <summary>
		/// Needs an exact lowercase name. Anything else gives Details.
		/// </summary>
		public static View String2View(string str)
		{
			switch (str)
			{
				case "details":
					return View.Details;

				case "largeicons":
					return View.LargeIcon;

				case "list":
					return View.List;

				case "smallicons":
					return View.SmallIcon;

				case "tile":
					return View.Tile;
			}

			return View.Details;
		}

		/// <summary>
		/// Expects the document's first node to carry label, description and path attributes. The
		/// file's own creation and last-write dates fill the two date columns.
		/// </summary>
		private void AddIndexFileToTheList(string fileName)
		{
			XmlDataDocument xmlf = new XmlDataDocument();
			xmlf.Load(fileName);
			ListViewItem lvi = new ListViewItem();
			lvi.Text = xmlf.FirstChild.Attributes["label"].Value;

			ListViewItem.ListViewSubItem lvsi = new ListViewItem.ListViewSubItem();
			lvsi.Text = File.GetCreationTime(fileName).ToShortDateString();
			lvi.SubItems.Add(lvsi);
			lvsi = new ListViewItem.ListViewSubItem();
			lvsi.Text = File.GetLastWriteTime(fileName).ToShortDateString();
			lvi.SubItems.Add(lvsi);
			lvi.ToolTipText = xmlf.FirstChild.Attributes["description"].Value + "\nFrom: " + xmlf.FirstChild.Attributes["path"].Value;
			theList.Items.Add(lvi);
		}

		/// <summary>
		/// Adds one local row. A path that is not an existing file is listed as a directory. In
		/// other modes this method adds nothing.
		/// </summary>
		private void AddItemToTheList(string path)
		{
			// Set up ListViewItem
			ListViewItem item = new ListViewItem(theList.Items.Count.ToString());
			if (odd = !odd)
			{
				// FromArgb with only R, G and B builds an opaque copy of the configured color.
				item.BackColor = Color.FromArgb(Settings.TheListBackgroundColorOdd.R, Settings.TheListBackgroundColorOdd.G, Settings.TheListBackgroundColorOdd.B);
			}
			else
			{
				item.BackColor = Color.FromArgb(Settings.TheListBackgroundColorEven.R, Settings.TheListBackgroundColorEven.G, Settings.TheListBackgroundColorEven.B);
			}
			item.Font = Settings.NormalItemFont;
			item.ForeColor = Settings.NormalItemColor;

			switch (PathType)
			{
				case TPathType.Standard:
					FileInfo file;
					if (File.Exists(path))
					{
						file = new FileInfo(path);
						item.Text = file.Name;
						// The size text uses the "N00" format. For example, 12568546 shows as
						// "12,568,546 B" in an English culture.
						item.SubItems.Add(FileSize(file.Length));
						item.SubItems.Add(GetFileType(path));
												
						item.Tag = new TheListItem(TheListItemType.File, path, file.Length, this.listInfo);
						item.UseItemStyleForSubItems = true;
						AddItemToTheList(item);
					}
					else
					{
						// Directories show "---" as their size and an empty type.
						DirectoryInfo dir = new DirectoryInfo(path);
						item.Text = dir.Name;
						item.SubItems.Add("---");
						item.SubItems.Add("");
						
						item.Tag = new TheListItem(TheListItemType.Directory, dir.FullName, 0, this.listInfo);
						item.UseItemStyleForSubItems = true;
						AddItemToTheList(item);
					}

					break;
			}
		}

		/// <summary>
		/// The first column holds the process id. The sub-items are named so that RefreshProcess
		/// can later update each one by key.
		/// </summary>
		void AddItemToTheList(Process process)
		{
			ListViewItem lvi = new ListViewItem(process.Id.ToString());

			Dictionary<string, string> pi = ProcessInformations(process);

			ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
			subItem.Text = pi["name"];
			subItem.Name = "name";
			lvi.SubItems.Add(subItem);

			subItem = new ListViewItem.ListViewSubItem();
			subItem.Text = pi["file"];
			subItem.Name = "file";
			lvi.SubItems.Add(subItem);

			subItem = new ListViewItem.ListViewSubItem();
			subItem.Text = pi["start"];
			subItem.Name = "start";
			lvi.SubItems.Add(subItem);

			subItem = new ListViewItem.ListViewSubItem();
			subItem.Text = pi["threads"];
			subItem.Name = "threads";
			lvi.SubItems.Add(subItem);

			subItem = new ListViewItem.ListViewSubItem();
			subItem.Text = pi["time"];
			subItem.Name = "time";
			lvi.SubItems.Add(subItem);

			subItem = new ListViewItem.ListViewSubItem();
			subItem.Text = pi["memory"];
			subItem.Name = "memory";
			lvi.SubItems.Add(subItem);

			lvi.Tag = process;

			AddItemToTheList(lvi);

			// With SynchronizingObject set to the list, Exited is raised on the list's thread,
			// where process_Exited can remove the row.
			process.SynchronizingObject = theList;
			process.EnableRaisingEvents = true;
			process.Exited += new EventHandler(process_Exited);
			// A duplicate id, or a process that denies access when its exit events are enabled,
			// throws here. FillTheListWithProcesses catches this and skips that process.
			processTags.Add(process.Id, lvi);
		}

		/// <summary>
		/// Returns all six keys. A value that cannot be read shows "?".
		/// </summary>
		Dictionary<string, string> ProcessInformations(Process process)
		{
			Dictionary<string, string> ret = new Dictionary<string, string>();
			// Each property is read in its own try block, because a process may deny some
			// properties while others can still be read.
			try
			{
				ret.Add("name", process.ProcessName);
			}
			catch (Exception)
			{
				ret.Add("name", "?");
			}

			try
			{
				ret.Add("file", process.MainModule.FileName);
			}
			catch (Exception)
			{
				ret.Add("file", "?");
			}

			try
			{
				ret.Add("start", process.StartTime.ToLongTimeString());
			}
			catch (Exception)
			{
				ret.Add("start", "?");
			}

			try
			{
				ret.Add("threads", process.Threads.Count.ToString());
			}
			catch (Exception)
			{
				ret.Add("threads", "?");
			}

			try
			{
				ret.Add("time", process.TotalProcessorTime.TotalSeconds.ToString());
			}
			catch (Exception)
			{
				ret.Add("time", "?");
			}

			try
			{
				// Example: 1234567 bytes shows as "1 234 567", since precision 0 keeps every
				// digit.
				ret.Add("memory", NumberFormat(process.PrivateMemorySize64, ' ', 0));
			}
			catch (Exception)
			{
				ret.Add("memory", "?");
			}

			return ret;
		}

		/// <summary>
		/// Sub-items follow the FTP columns: name, size ("---" for directories), date, rights and
		/// owner/group. The client item itself becomes the tag, which ToTheListItem reads later.
		/// </summary>
		private void AddItemToTheList(DRARIRAClientItem fTPItem)
		{
			ListViewItem item = new ListViewItem(fTPItem.name);
			if (fTPItem.type == DRARIRAClientItem.ItemType.Directory)
			{
				item.SubItems.Add("---");
			}
			else
			{
				item.SubItems.Add(fTPItem.size.ToString());
			}
			item.SubItems.Add(fTPItem.date);
			item.SubItems.Add(fTPItem.rights);
			item.SubItems.Add(fTPItem.owner + "/" + fTPItem.group);
			item.Tag = fTPItem;

			AddItemToTheList(item);
		}

		/// <summary>
		/// Every row added in any mode passes through here, so the stop check, thread marshalling,
		/// progress bar and batched repaint apply to all of them.
		/// </summary>
		private void AddItemToTheList(ListViewItem item)
		{
			// When a stop has been requested, the current thread is aborted. On .NET Framework the
			// abort exception is raised again at the end of the empty catch, so the loader still
			// ends here.
			if (stopThread)
			{
				try
				{
					Thread.CurrentThread.Abort();
				}
				catch (Exception) { }
			}
			// An add from another thread is marshalled to the thread that owns the list.
			if (theList.InvokeRequired)
			{
				// Invoke runs Items.Add on the list's owner thread and blocks until that call is
				// done.
				addItemDelegate d = new addItemDelegate(theList.Items.Add);
				theList.Invoke(d, new object[] { item });
			}
			else
			{
				theList.Items.Add(item);
			}
			// The progress bar advances one step per row until it reaches its Maximum.
			if (tspb != null && tspb.Value < tspb.Maximum)
			{
				tspb.Value += 1;
			}
			// Every 50 rows (at 50, 100 and so on) the update batch is closed and reopened, so the
			// list repaints during a long fill.
			if (theList.Items.Count % 50 == 0)
			{
				theList.EndUpdate();
				theList.BeginUpdate();
			}
		}

		delegate ListViewItem add(ListViewItem item);
		/// <summary>
		/// Adds the ".." row. In Standard mode it is called only outside a root, so the folder
		/// always has a parent.
		/// </summary>
		private void AddGoUpItemToTheList()
		{
			// Up directory must always be shown
			ListViewItem item = new ListViewItem();
			item.Text = "..";

			switch (PathType)
			{
				case TPathType.Standard:
					DirectoryInfo dir = new DirectoryInfo(path);
					item.SubItems.Add("");
					item.Tag = new TheListItem(TheListItemType.UpDir, dir.Parent.FullName, 0, listInfo);
					AddItemToTheList(item);
					break;

				// The FTP ".." row has no tag. EnterPressed and ToTheListItem treat a null tag as
				// the way up.
				case TPathType.FTP:
					AddItemToTheList(item);
					break;
			}
		}

		private void BackSpacePressed()
		{
			GoToUpperDirectory();
		}

		private void ChangeItemSelectedState(ListViewItem item)
		{
			item.Selected = !item.Selected;
		}

		/// <summary>
		/// The icon lists are emptied with the rows, so that ShowIcons' image indexes start again
		/// at 0.
		/// </summary>
		private void ClearTheList()
		{
			theList.Items.Clear();
            
			if (theList.SmallImageList != null)
			{
				theList.SmallImageList.Images.Clear();
			}

			if (theList.LargeImageList != null)
			{
				theList.LargeImageList.Images.Clear();
			}
		}

		/// <summary>
		/// Returns the order of two rows for the given column. The SubItems fallback compares their
		/// texts as strings.
		/// </summary>
		private int Compare(ListViewItem item1, ListViewItem item2, int columnIndex)
		{
			switch (columnIndex)
			{
				case 0:	// Name column

					// Unless directories are sorted as files, the name column compares the
					// prefixed sortingName that SortTheList assigned.
					if (!Settings.SortDirectoriesAsFiles)
					{
						return ((TheListItem)item1.Tag).sortingName.CompareTo(((TheListItem)item2.Tag).sortingName);
					}

					return item1.SubItems[columnIndex].Text.CompareTo(item2.SubItems[columnIndex].Text);

				// Files are compared by their current size on disk, and two rows of the same other
				// kind compare as equal. When the kinds differ, a file ranks after the other row:
				// a file against a directory gives 1.
				case 1:	// Size column
					TheListItem tmpItem1 = (TheListItem)item1.Tag;
					TheListItem tmpItem2 = (TheListItem)item2.Tag;
					if (tmpItem1.theListItemType == tmpItem2.theListItemType)
					{
						if (tmpItem1.theListItemType == TheListItemType.File)
						{
							return Math.Sign(new FileInfo(tmpItem1.fullName).Length - new FileInfo(tmpItem2.fullName).Length);
						}
						else
						{
							return 0;
						}
					}
					else
					{
						if (tmpItem1.theListItemType == TheListItemType.File)
						{
							return 1;
						}
						else
						{
							return -1;
						}
					}


				default:
					return item1.SubItems[columnIndex].Text.CompareTo(item2.SubItems[columnIndex].Text);
			}
		}

		/// <summary>
		/// File.Copy is called without the overwrite flag and fails if the target exists, so an
		/// existing target is deleted first when the user answers Yes; No leaves both as they are.
		/// </summary>
		private void Copy(string source, string destination)
		{
			if (Exists(destination))
			{
				DialogResult res =  MessageBox.Show("The target (" +
						Path.GetFileName(destination) +
						") already exists.\nDo you want to overwrite it?",
						Application.ProductName,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

				if (res == DialogResult.No)
				{
					return;
				}
				Delete(destination);
			}

			// A source that is not a file is copied as a whole directory tree.
			if (File.Exists(source))
			{
				File.Copy(source, destination);
			}
			else
			{
				CopyDirectory(source, destination);
			}
		}

		/// <summary>
		/// Recreates the tree below destination: subfolders first, recursively, then the files of
		/// each level.
		/// </summary>
		private void CopyDirectory(string source, string destination)
		{
			Directory.CreateDirectory(destination);
			foreach (string dir in Directory.GetDirectories(source))
			{
				CopyDirectory(dir, Path.Combine(destination, Path.GetFileName(dir)));
			}
			foreach (string file in Directory.GetFiles(source))
			{
				File.Copy(file, Path.Combine(destination, Path.GetFileName(file)));
			}
		}

		/// <summary>
		/// Moves each selected local item into the partner's folder under a name entered for it. A
		/// dialog opens for every item, and one that is cancelled is skipped.
		/// </summary>
		private void CtrlF6Pressed()
		{
			switch (this.PathType)
			{
				case TPathType.Standard:
					switch (secondPanel.PathType)
					{
						case TPathType.Standard:
							bool noChanges = true;
							foreach (TheListItem item in GetSelected())
							{
								EnterNewFileNameClass enfnc = new EnterNewFileNameClass(item.fullName, secondPanel.path);
								EnterNewFileNameForm enfnf = new EnterNewFileNameForm(enfnc);
								if (enfnf.ShowDialog() == DialogResult.OK)
								{
									Move(enfnc.source, Path.Combine(secondPanel.path, enfnc.destination));
									noChanges = false;
								}
							}
							// Both panels are reloaded only if at least one item was moved.
							if (noChanges == false)
							{
								this.Refresh();
								secondPanel.Refresh();
							}
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Adds one 35 px button per drive on the splitter panel. The button text, such as "C:\",
		/// is the path the click handler opens.
		/// </summary>
		void CreateDriveButtons()
		{
			int index = 0;
			Button tmpButton;
			ToolTip tmpToolTip = new ToolTip();
			string toolTip;
			DriveInfo[] drives = DriveInfo.GetDrives();
			foreach (DriveInfo drive in drives)
			{
				tmpButton = new Button();
				tmpButton.Text = drive.Name;
				tmpButton.Top = 0;
				// Places each button next to the previous one, so the third drive sits at x = 70.
				tmpButton.Left = index++ * 35;
				tmpButton.Width = 35;
				tmpButton.TabStop = false;

				tmpButton.Click += new EventHandler(DriveButton_Click);
				tmpButton.Tag = drive;
				tmpButton.FlatStyle = FlatStyle.Popup;
				tmpButton.Padding = new Padding(1);

				toolTip = "Type: " + drive.DriveType.ToString();
				// Size and label are read only from a ready drive; a drive that is not ready shows
				// the culture's NaN symbol instead of its sizes.
				if (drive.DriveType == DriveType.Fixed)
				{
					toolTip += "\nFree space: ";
					if (drive.IsReady)
					{
						toolTip += FileSize(drive.AvailableFreeSpace);
					}
					else
					{
						toolTip += NumberFormatInfo.CurrentInfo.NaNSymbol;
					}
					toolTip += "\nTotal size: ";
					if (drive.IsReady)
					{
						toolTip += FileSize(drive.TotalSize);
					}
					else
					{
						toolTip += NumberFormatInfo.CurrentInfo.NaNSymbol;
					}
					if (drive.IsReady && drive.VolumeLabel != "")
						toolTip += "\nLabel: " + drive.VolumeLabel;
					if (drive.IsReady)
						toolTip += "\nFile system: " + drive.DriveFormat;
				}
				tmpToolTip.SetToolTip(tmpButton, toolTip);
				splitterPanel.Controls.Add(tmpButton);
			}
		}

		/// <summary>
		/// Pairs a row with the image produced for it.
		/// </summary>
		private class ItemWithIcons
		{
			public ListViewItem LVI;
			public Image Img;
		}

		/// <summary>
		/// Builds a row with name, size (files only) and last access time. Its tag is the
		/// FileSystemInfo itself.
		/// </summary>
		ItemWithIcons CreateListViewItem(FileSystemInfo info)
		{
			ItemWithIcons iwi = new ItemWithIcons();
			iwi.LVI = new ListViewItem(info.Name);

			iwi.LVI.Tag = info;
			ListViewItem.ListViewSubItem tmp = iwi.LVI.SubItems[0];
			tmp.Name = "name";

			tmp = iwi.LVI.SubItems.Add("");
			if ((info.Attributes & FileAttributes.Directory) == 0)
			{
				tmp.Text = ((FileInfo)info).Length.ToString();
			}
			tmp.Name = "size";

			DateTime tdt = info.LastAccessTime;
			tmp = iwi.LVI.SubItems.Add(tdt.ToShortDateString() + ", " + tdt.ToShortTimeString());
			tmp.Name = "access";

			iwi.Img = Common.ImageFromPath(info.FullName);

			return iwi;
		}

		/// <summary>
		/// Deletes a local file, or a directory with everything inside it. Any failure shows a
		/// message instead of throwing.
		/// </summary>
		private void Delete(string path)
		{
			try
			{
				switch (PathType)
				{
					case TPathType.Standard:

						if (System.IO.File.Exists(path))
						{
							System.IO.File.Delete(path);
						}
						else
						{
							System.IO.Directory.Delete(path, true);
						}
						break;

					// These modes remove nothing here. FTP deletes go through FTPDelete.
					case TPathType.FTP:
					case TPathType.Indexes:
						break;
				}
			}
			catch (Exception)
			{
				MessageBox.Show(Settings.Localization["itemnotdeleted"]);
			}
		}

		private void DeleteDriveButtons()
		{
			// Iterates over a copy, because removing from Controls while enumerating it would
			// break the enumeration. Every Button on the splitter panel is removed.
			foreach (Control c in splitterPanel.Controls.Cast<Control>().ToArray())
			{
				if (c is Button)
				{
					splitterPanel.Controls.Remove(c);
				}
			}
		}

		/// <summary>
		/// The focused index is saved before the refresh, so focus can return to the same position
		/// afterwards.
		/// </summary>
		private void DeletePressed()
		{
			int itemIndex = theList.FocusedItem.Index;
			TheListItem[] toDelete;

			switch (PathType)
			{
				case TPathType.Standard:
					// GetSelected builds a TheListItem[] returned as object[], so this cast
					// succeeds. Null means no file or directory was chosen.
					toDelete = (TheListItem[])GetSelected();
					if (toDelete == null)
					{
						return;
					}

					if (toDelete.Length == 1)
					{
						if (MessageBox.Show((Settings.Localization["deleteone"]).Replace("%s", toDelete[0].fullName),
							Application.ProductName,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.Yes)
						{
							Delete(toDelete[0].fullName);
							Refresh();
						}
					}
					else
					{
						if (MessageBox.Show((Settings.Localization["deletemore"]),
							Application.ProductName,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.Yes)
						{
							for (int i = 0; i < toDelete.Length; i++)
							{
								Delete(toDelete[i].fullName);
							}
							Refresh();
						}
					}

					// For example, if the last of 10 rows (index 9) is deleted, focus moves to
					// index 8. A list left empty, at a root, has no row to focus.
					itemIndex = Math.Min(itemIndex, theList.Items.Count - 1);
					if (itemIndex >= 0)
					{
						theList.Items[itemIndex].Focused = true;
					}

					break;

				case TPathType.FTP:
					toDelete = (TheListItem[])GetSelected();
					if (toDelete == null)
					{
						return;
					}

					if (toDelete.Length == 1)
					{
						if (MessageBox.Show((Settings.Localization["deleteone"]).Replace("%s", toDelete[0].fullName),
							Application.ProductName,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.Yes)
						{
							FTPDelete(toDelete[0].fullName, toDelete[0].theListItemType);
							Refresh();
						}
					}
					else
					{
						if (MessageBox.Show((Settings.Localization["deletemore"]),
							Application.ProductName,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.Yes)
						{
							FTPDelete(toDelete.Select(item => item.fullName).ToArray(), toDelete.Select(item => item.theListItemType).ToArray());
							Refresh();
						}
					}

					itemIndex = Math.Min(itemIndex, theList.Items.Count - 1);
					if (itemIndex >= 0)
					{
						theList.Items[itemIndex].Focused = true;
					}

					break;

				case TPathType.Processes:
					// The timer is paused while the confirmation is open. The killed process's row
					// is removed by the Exited handler.
					timer.Enabled = false;
					Process process = (Process)theList.FocusedItem.Tag;
					DialogResult dr = MessageBox.Show((Settings.Localization["processesdelete"]).Replace("%s", process.ProcessName),
							Application.ProductName,
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question);
					if(dr == DialogResult.Yes)
					{
						process.Kill();
					}

					timer.Enabled = true;

					break;
			}
		}

		/// <summary>
		/// The mode is switched first, so the path setter takes its Standard branch.
		/// </summary>
		private void DriveButton_Click(object sender, EventArgs e)
		{
			PathType = TPathType.Standard;

			Button button = (Button)sender;
			path = button.Text;
		}

		private void EndPressed()
		{
			theList.Items[theList.Items.Count - 1].Focused = true;
		}

		private void EnterPressed()
		{
			switch (PathType)
			{
				case TPathType.Standard:

					// Outside a root, row 0 is always "..": fills put it first and sorting never
					// moves it.
					if (!PathIsRootDirectory() && theList.Items[0] == theList.FocusedItem)
					{
						GoToUpperDirectory();
						return;
					}

					{
						ListViewItem toEnter = theList.FocusedItem;
						TheListItem tli = (TheListItem)toEnter.Tag;

						if (tli.theListItemType == TheListItemType.Directory)
						{
							path = tli.fullName;
						}
						else
						{
							OpenFile(tli.fullName);
						}
					}
					break;



				case TPathType.FTP:

					// A null tag is the FTP ".." row. Only directory rows navigate, and FTP files
					// do nothing on Enter.
					DRARIRAClientItem ftpItem = (DRARIRAClientItem)theList.FocusedItem.Tag;
					if (ftpItem == null)
					{
						GoToUpperDirectory();
						return;
					}
					switch (ftpItem.type)
					{
						case DRARIRAClientItem.ItemType.Directory:
							// Example: with fTPPath "/pub" and connection 0, entering "linux" sets
							// path to "0:/pub/linux".
							path = this.fTPConnectionNumber + ":" + fTPPath.TrimEnd('/') + "/" + ftpItem.name;
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Checks the local file system only. In every other mode it returns false, so Copy and
		/// Move skip their overwrite prompt there.
		/// </summary>
		private bool Exists(string path)
		{
			switch (this.PathType)
			{
				case TPathType.Standard:
					return Directory.Exists(path) || File.Exists(path);

				default:
					return false;
			}
		}

		/// <summary>
		/// Opens each selected file in Notepad, passing its path as the argument; directories are
		/// left out by the type mask.
		/// </summary>
		private void F4Pressed()
		{
			switch (PathType)
			{
				case TPathType.Standard:
					TheListItem[] toOpen = GetSelected(TheListItemType.File);
					if (toOpen == null)
					{
						return;
					}
					for (int i = 0; i < toOpen.Length; i++)
					{
						StartProcess("notepad", path, toOpen[i].fullName);
					}
					break;
			}
		}

		/// <summary>
		/// The copy direction depends on both panels' modes: local to local copies files and
		/// folders, local to FTP uploads files, and FTP to local downloads files.
		/// </summary>
		private void F5Pressed()
		{
			TheListItem[] toCopy;

			switch (PathType)
			{
				case TPathType.Standard:
				{
					switch (secondPanel.PathType)
					{
						case TPathType.Standard:

							// Copying onto the same folder is refused before anything is read.
							if (this.path == this.secondPanel.path)
							{
								MessageBox.Show("The source path and the destination is the same!",
									Application.ProductName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
								return;
							}

							toCopy = (TheListItem[])GetSelected();
							
							for (int i = 0; i < toCopy.Length; i++)
							{
								this.Copy(toCopy[i].fullName, Path.Combine(secondPanel.path, Path.GetFileName(toCopy[i].fullName)));
							}
							secondPanel.Refresh();
							break;
						
						// Each upload goes through the partner's connection into its current
						// remote folder, under the file's name only.
						case TPathType.FTP:
							toCopy = GetSelected(TheListItemType.File);

							// The upload goes through the FTP panel's connection, into its folder.
							for (int i = 0; i < toCopy.Length; i++)
							{
								secondPanel.FTPUpload(toCopy[i].fullName, Path.GetFileName(toCopy[i].fullName));
							}
							secondPanel.Refresh();
							break;
					}
					break;
				}

				case TPathType.FTP:
					{
						switch (secondPanel.PathType)
						{
							case TPathType.Standard:
								// The remote path "/pub/a.txt" is saved as "a.txt" in the
								// partner's local folder.
								toCopy = GetSelected(TheListItemType.File);

								for (int i = 0; i < toCopy.Length; i++)
								{
									FTPDownload(toCopy[i].fullName, Path.Combine(secondPanel.path, Path.GetFileName(toCopy[i].fullName)));
								}
								secondPanel.Refresh();
								break;
						}
						break;
					}

				case TPathType.Indexes:
					break;
			}
		}

		/// <summary>
		/// Moves the selected local items into the partner's folder, then reloads both panels.
		/// </summary>
		private void F6Pressed()
		{
			TheListItem[] toMove;

			switch (this.PathType)
			{
				case TPathType.Standard:

					switch (secondPanel.PathType)
					{
						case TPathType.Standard:

							if (this.path == this.secondPanel.path)
							{
								MessageBox.Show("The source path and the destination is the same!",
									Application.ProductName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
								return;
							}

							toMove = (TheListItem[])GetSelected();
							for (int i = 0; i < toMove.Length; i++)
							{
								this.Move(toMove[i].fullName, Path.Combine(secondPanel.path, Path.GetFileName(toMove[i].fullName)));
							}
							Refresh(true);
							theList.Focus();
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Creates a directory in the current local or remote folder, or opens the new-process
		/// dialog in Processes mode.
		/// </summary>
		private void F7Pressed()
		{
			switch (PathType)
			{
				case TPathType.Standard:
					{
						TextBoxFormInfoClass tbfic = new TextBoxFormInfoClass("Enter the name for a directory", "", true);
						TextBoxForm tbf = new TextBoxForm(tbfic);
						if (tbf.ShowDialog() == DialogResult.OK)
						{
							Directory.CreateDirectory(Path.Combine(this.path, tbfic.TextBoxValue));
							this.Refresh();
						}
						break;
						}
				case TPathType.Processes:
					this.StartNewProcessForm();
					break;
				
				case TPathType.FTP:
				{
					TextBoxFormInfoClass tbfic = new TextBoxFormInfoClass("Enter the name for a directory", "", true);
						TextBoxForm tbf = new TextBoxForm(tbfic);
						if (tbf.ShowDialog() == DialogResult.OK)
						{
							// The remote directory is created through a modal operation form on
							// this panel's connection.
							FTPSimpleOperationForm fsof = new FTPSimpleOperationForm(FTP2OperationForm.Action.CreateDir, tbfic.TextBoxValue, this.fTPConnectionNumber);
							fsof.FormClosed += new FormClosedEventHandler(fTPOperationForm_FormClosed);
							fsof.ShowDialog();
							Refresh();
						}
						break;
				}
			}
		}

		/// <summary>
		/// Formats value <paramref name="longSize"/> in following format:
		/// 12,568,546 B
		/// </summary>
		/// <param name="longSize">Long value in [B]ytes</param>
		private string FileSize(long longSize)
		{
			return longSize.ToString("N00") + " B";
		}

		/// <summary>
		/// Formats value <paramref name="longSize"/> with the current number format, followed by " B".
		/// </summary>
		/// <param name="longSize">Long value in [B]ytes</param>
		/// <param name="precision">Precision of formatted number</param>
		private string FileSize(long longSize, int precision)
		{
			string tSize = longSize.ToString();

			if (tSize.Length > precision)
			{
				tSize = tSize.Substring(0, precision);
			}

			return longSize.ToString(NumberFormatInfo.CurrentInfo) + " B";
		}

		/// <summary>
		/// Shows the progress bar, waits for any pending stop request to clear, then fills for the
		/// current mode. Only Processes uses a background thread, started at the end.
		/// </summary>
		private void FillTheList()
		{
			tspb.Visible = true;
			tspb.Value = 0;
			// stopThread is still set only while StopAssociatedThread is waiting for a loader to
			// end.
			while (stopThread)
			{
				Thread.Sleep(10);
			}
			stopThread = false;
			thread = null;
			SetImageLists();

			// A folder is listed before this returns, because the callers focus its rows next.
			switch (PathType)
			{
				case TPathType.Standard:
					FillTheListWithLocal();
					break;

				case TPathType.FTP:
					FillTheListWithDRARIRA();
					break;

				case TPathType.Processes:
					// Only the thread is created here; it starts after the switch, once thread is
					// set.
					thread = new Thread(FillTheListWithProcesses);
					break;
			}

			if (thread != null)
			{
				thread.Start();
			}
		}

		/// <summary>
		/// Adds one row per running process. A process whose row cannot be built is skipped.
		/// ListLoaded then closes the update batch and restarts the timer.
		/// </summary>
		void FillTheListWithProcesses()
		{
			foreach (Process proc in Process.GetProcesses())
			{
				try
				{
					AddItemToTheList(proc);
				}
				catch (Exception)
				{
				}
			}
			ListLoaded();
		}

		/// <summary>
		/// Lists the remote directory: ".." first unless at the root, then directories, then files,
		/// each in the order the client returns.
		/// </summary>
		private void FillTheListWithDRARIRA()
		{          
            // Only if we are not on root directory add the directory Up(..)
            if (fTPPath.Length > 1)
            {
                AddGoUpItemToTheList();
            }

			DRARIRAClientItems items;
			try
			{
				items = Settings.ConnectedFTPs[fTPConnectionNumber].List();
			}
			catch (Exception ex)
			{
				// The connection is gone, for example closed by the server: nothing is listed.
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				items = new DRARIRAClientItems();
			}

			// If listing failed, the empty item set adds no rows here, and the panel shows only
			// ".." (when not at the root).
			foreach (DRARIRAClientItem ftpItem in items.Directories)
			{
				AddItemToTheList(ftpItem);
			}

			foreach (DRARIRAClientItem ftpItem in items.Files)
			{
				AddItemToTheList(ftpItem);
			}

			ListLoaded();
		}

		/// <summary>
		/// Rebuilds the local rows and the totals. Directories come before files, and each group is
		/// sorted with the default string comparer.
		/// </summary>
		private void FillTheListWithLocal()
		{
			listInfo.Clear();
			// Outside a root, the first row is "..".
			if (!PathIsRootDirectory())
			{
				AddGoUpItemToTheList();
			}

			// Throws if the folder cannot be listed. The path setter checks this with
			// IHaveRightsToAccess before getting here.
			string[] dirs = Directory.GetDirectories(path);
			Array.Sort(dirs);
			string[] files = Directory.GetFiles(path);
			Array.Sort(files);

			// Hidden and system entries are listed only when the settings say so.
			foreach (string item in dirs.Concat(files))
			{
				FileAttributes attributes = File.GetAttributes(item);
				if ((Settings.ShowHiddenFiles || (attributes & FileAttributes.Hidden) == 0)
					&& (Settings.ShowSystemFiles || (attributes & FileAttributes.System) == 0))
				{
					AddItemToTheList(item);
				}
			}

			if (Settings.ShowIcons)
			{
				ShowIcons();
			}

			ListLoaded();
		}

		private void fTPOperationForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		/// <summary>
		/// Runs on its own thread, started by Shift+F4 in FTP mode, because it waits for the editor
		/// to exit. It creates an empty local temp file named like the new file, opens it, then
		/// uploads it.
		/// </summary>
		private void FTPCreateFile()
		{
			int savedFTPnum = this.fTPConnectionNumber;
			DRARIRAClient savedClient = Settings.ConnectedFTPs[this.fTPConnectionNumber];
			TextBoxFormInfoClass tbfic = new TextBoxFormInfoClass(Settings.Localization["ftpenternewfilename"], "", true);
			TextBoxForm tbf = new TextBoxForm(tbfic);
			if (tbf.ShowDialog() == DialogResult.OK)
			{
				int num = 0;
				string fileTemp = Path.Combine(Application.StartupPath, "temp");
				// The extension is taken from the last '.'. For example, "notes.txt" gives ".txt".
				// A name without a dot makes LastIndexOf return -1 and Substring throw.
				string extTemp = tbfic.TextBoxValue.Substring(tbfic.TextBoxValue.LastIndexOf('.'));
				if (!Directory.Exists(fileTemp))
				{
					Directory.CreateDirectory(fileTemp);
				}
				// Picks the first free number: if temp\0.txt exists, 1.txt is tried, and so on.
				while (File.Exists(Path.Combine(fileTemp, num.ToString() + extTemp)))
				{
					num++;
				}
				fileTemp = Path.Combine(fileTemp, num.ToString() + extTemp);

				FileStream tmpFile = File.Create(fileTemp);
				tmpFile.Close();
				Process newFile = OpenFile(fileTemp);

				// Blocks this worker thread until the editor that was opened exits.
				newFile.WaitForExit();

				// The temporary file is uploaded under the given name and deleted only if the panel is
				// still in FTP mode on the same connection slot holding the same client as when the
				// editor was opened.
				if (this.PathType != TPathType.FTP)
				{
					return;
				}

				// To be sure that this FTP connection is válid
				if (this.fTPConnectionNumber != savedFTPnum)
				{
					return;
				}
				if (Settings.ConnectedFTPs[this.fTPConnectionNumber] != savedClient)
				{
					return;
				}

				FTPUpload(fileTemp, tbfic.TextBoxValue);
				File.Delete(fileTemp);
			}
		}

		/// <summary>
		/// Each delete runs in its own modal form, one after another. The names and types arrays
		/// are read in pairs by index.
		/// </summary>
		private void FTPDelete(string name, TheListItemType type)
		{
			FTPSimpleOperationForm fsof = new FTPSimpleOperationForm(FTP2OperationForm.Action.Delete, name, fTPConnectionNumber, type);
			fsof.FormClosed += new FormClosedEventHandler(fTPOperationForm_FormClosed);
			fsof.ShowDialog();
		}

        private void FTPDelete(string[] names, TheListItemType[] types)
		{
			for (int i = 0; i < names.Length; i++)
			{
				FTPDelete(names[i], types[i]);
			}
		}

		/// <summary>
		/// Transfers run in a modal form on this panel's connection.
		/// </summary>
		private void FTPDownload(string source, string dest)
		{
			FTP2OperationForm f2f = new FTP2OperationForm(FTP2OperationForm.Action.Download, source, dest, fTPConnectionNumber);
			f2f.FormClosed += new FormClosedEventHandler(fTPOperationForm_FormClosed);
			f2f.ShowDialog();
		}

		private void FTPUpload(string source, string dest)
		{
			FTP2OperationForm f2f = new FTP2OperationForm(FTP2OperationForm.Action.Upload, source, dest, fTPConnectionNumber);
			f2f.FormClosed += new FormClosedEventHandler(fTPOperationForm_FormClosed);
			f2f.ShowDialog();
		}

		/// <summary>
		/// Asks the shell for the type description of the file, such as the text shown in
		/// Explorer's Type column.
		/// </summary>
		private static string GetFileType(string strFilename)
		{
			Common.SHFILEINFO shInfo;
			shInfo = new Common.SHFILEINFO();
			string strResult = "";

			uint uFlags;

			uFlags = 0x400; // SHGFI_TYPENAME

			Common.SHGetFileInfo(strFilename, 0, out shInfo,
				Marshal.SizeOf(shInfo), uFlags);

			strResult = shInfo.szTypeName;

			// An icon handle that comes back with the result is destroyed, since only the text is
			// kept.
			if (shInfo.hIcon != IntPtr.Zero)
			{
				Common.DestroyIcon(shInfo.hIcon);
			}

			return strResult;
		}

		/// <summary>
		/// In Processes mode, the focused process is returned when nothing is selected. FTP rows are
		/// read as in Standard mode; Indexes yields null.
		/// </summary>
		private object[] GetSelected()
		{
			switch (PathType)
			{
				case TPathType.Standard:
				case TPathType.FTP:
					return GetSelected(TheListItemType.Directory | TheListItemType.File);

				case TPathType.Processes:
					List<Process> selProc = new List<Process>();
					// With nothing selected, the focused process is used.
					if (theList.SelectedItems.Count == 0)
					{
						return new Process[1] { (Process)theList.FocusedItem.Tag };
					}

					foreach (ListViewItem lvi in theList.SelectedItems)
					{
						selProc.Add((Process)lvi.Tag);
					}
					return selProc.ToArray();
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns the selected rows whose kind matches the mask or, if nothing is selected, the
		/// focused row alone. Null means nothing matched.
		/// </summary>
		private TheListItem[] GetSelected(TheListItemType type)
		{
			if (theList.SelectedItems.Count == 0)
			{
				TheListItem tag = ToTheListItem(theList.FocusedItem.Tag);
				// Example: the ".." row is UpDir (2), and 2 & 12 is 0, so with only ".." focused,
				// a request for files and directories returns null.
				if ((tag.theListItemType & type) == 0)
				{
					return null;
				}
				return new TheListItem[1] { tag };
			}
			else
			{
				List<TheListItem> selected = new List<TheListItem>();
				foreach (ListViewItem lvi in theList.SelectedItems)
				{
					if ((ToTheListItem(lvi.Tag).theListItemType & type) > 0)
					{
						selected.Add(ToTheListItem(lvi.Tag));
					}
				}
				if (selected.Count == 0)
				{
					return null;
				}
				return selected.ToArray();
			}
		}

		/// <summary>
		/// FTP rows carry a DRARIRAClientItem, and the FTP ".." row no tag; they are read as a
		/// TheListItem whose fullName is the remote path.
		/// </summary>
		private TheListItem ToTheListItem(object tag)
		{
			if (PathType != TPathType.FTP)
			{
				return (TheListItem)tag;
			}
			DRARIRAClientItem ftpItem = (DRARIRAClientItem)tag;
			if (ftpItem == null)
			{
				return new TheListItem(TheListItemType.UpDir, "", 0, new ListInfo());
			}
			// Each call builds a fresh ListInfo, so FTP rows never change the panel's totals.
			// Example: fTPPath "/pub" and name "a.txt" give "/pub/a.txt".
			return new TheListItem(ftpItem.type == DRARIRAClientItem.ItemType.Directory ? TheListItemType.Directory : TheListItemType.File,
				fTPPath.TrimEnd('/') + "/" + ftpItem.name, ftpItem.size, new ListInfo());
		}

		private void HomePressed()
		{
			theList.Items[0].Focused = true;
		}

		/// <summary>
		/// A folder counts as accessible when it exists and its files can be listed. Any exception
		/// from that listing means no access.
		/// </summary>
		private bool IHaveRightsToAccess(string path)
		{
			if (!Exists(path))
			{
				return false;
			}

			try
			{
				Directory.GetFiles(path);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Matches ListView.ListViewItemCollection.Add(ListViewItem), so that method can be handed
		/// to Invoke.
		/// </summary>
		private delegate ListViewItem addItemDelegate(ListViewItem item);

		bool IsSelected(ListViewItem item)
		{
			return item.Selected;
		}

		/// <summary>
		/// On Yes, Settings.Close runs first, then KillProcessesForm is built with true.
		/// </summary>
		void killThemAllButton_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(Settings.Localization["processeskillmbox"],
				Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
				== DialogResult.Yes)
			{
				Settings.Close();
				KillProcessesForm kpf = new KillProcessesForm(true);
			}
		}

		/// <summary>
		/// The timer stays stopped until the kill form closes, when KillThemAllForm_FormClosed
		/// starts it again.
		/// </summary>
		void killThemAllExceptDRARIRAButton_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(Settings.Localization["processeskillexceptmbox"],
				Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
				== DialogResult.Yes)
			{
				timer.Stop();
				KillProcessesForm kpf = new KillProcessesForm(false);
				kpf.FormClosed += new FormClosedEventHandler(KillThemAllForm_FormClosed);
			}
		}

		void KillThemAllForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			timer.Start();
		}

		/// <summary>
		/// Ends the update batch opened by RefreshTheList and clears any stop request. In Processes
		/// mode it restarts the timer that timer_Tick stopped, then hides the progress bar.
		/// </summary>
		private void ListLoaded()
		{
			theList.EndUpdate();
			stopThread = false;
			switch (this.PathType)
			{
				case TPathType.Standard:
					break;

				case TPathType.Processes:
					timer.Start();
					break;

			}
			tspb.Visible = false;
		}

		/// <summary>
		/// Moves ask before replacing an existing target and delete that target on Yes; No leaves
		/// both as they are. Files use File.Move and anything else uses Directory.Move.
		/// </summary>
		private void Move(string source, string destination)
		{
			if (Exists(destination))
			{
				DialogResult res = MessageBox.Show("The target (" +
						Path.GetFileName(destination) +
						" already exists.\nDo you want to overwrite it?",
						Application.ProductName,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

				if (res == DialogResult.No)
				{
					return;
				}
				Delete(destination);
			}
			if (File.Exists(source))
			{
				File.Move(source, destination);
			}
			else
			{
				Directory.Move(source, destination);
			}
		}

		/// <summary>
		/// Moves a tree by recreating each folder and moving files one by one, children first. The
		/// source folder is then deleted, which succeeds only when it is empty.
		/// </summary>
		private void MoveDirectory(string source, string destination)
		{
			Directory.CreateDirectory(destination);
			foreach (string dir in Directory.GetDirectories(source))
			{
				MoveDirectory(dir, Path.Combine(destination, Path.GetFileName(dir)));
			}
			foreach (string file in Directory.GetFiles(source))
			{
				File.Move(file, Path.Combine(destination, Path.GetFileName(file)));
			}
			Directory.Delete(source);
		}

		/// <summary>
		/// Formats integer value according to parameters
		/// </summary>
		/// <param name="number">Integer value to format</param>
		/// <param name="thousandsSep">Character delimiting thousands</param>
		/// <param name="precision">Total amount of numbers to display. 0 display all.</param>
		private string NumberFormat(long number, char thousandsSep, int precision)
		{
			string t1 = number.ToString();

			string ret = "";
			// Zero lifts the limit, so the early break below is never taken and no exponent suffix
			// is added.
			if (precision == 0) precision = int.MaxValue;

			int i;
			for (i = t1.Length - 1; i >= 0; i--)
			{
				if (t1.Length - i > precision)
				{
					break;
				}
				ret = t1[i] + ret;

				if (((t1.Length - i) % 3 == 0) && (i > 0))
				{
					ret = thousandsSep + ret;
				}
			}

			if (t1.Length - i > precision)
			{
				ret = ret + "e" + (t1.Length - i).ToString();
			}

			return ret;
		}

		/// <summary>
		/// Formats double value according to parameters
		/// </summary>
		/// <param name="number">Long floating-point value to format</param>
		/// <param name="thousandsSep">Character delimiting thousands</param>
		/// <param name="decimalSep">Character delimiting decimal part</param>
		/// <param name="precision">Total amount of numbers to display. 0 display all.</param>
		private string NumberFormat(double number, char thousandsSep, char decimalSep, char comma, int precision)
		{
			int floored = (int)number;

			string t1 = floored.ToString();

			string ret = "";

			for (int i = t1.Length - 1; i >= 0; i--)
			{
				ret = t1[i] + ret;

				if ((t1.Length - i) % 3 == 0)
				{
					ret = thousandsSep + ret;
				}
			}

			ret += comma;

			string t2 = number.ToString();

			// The fraction starts just after the first '.' or ',' in the number's text, so either
			// decimal mark is accepted.
			int stPos = t2.IndexOfAny(new char[] { '.', ',' }) + 1;

			t1 = t2.Substring(stPos);

			for (int i = 0; i < t1.Length; i++)
			{
				ret += t1[i];
				if (i % 3 == 2)
				{
					ret += decimalSep;
				}
			}


			return ret;
		}

		/// <summary>
		/// Opens the file through the shell, with its own folder as the working directory.
		/// </summary>
		private System.Diagnostics.Process OpenFile(string path)
		{
			return StartProcess(path, Path.GetDirectoryName(path));
		}

		/// <summary>
		/// Returns whether the panel is at the top of its source; only then is no ".." row added.
		/// </summary>
		private bool PathIsRootDirectory()
		{
			switch (PathType)
			{
				case TPathType.Standard:
					try
					{
						DirectoryInfo dir = new DirectoryInfo(path);
						return dir.Root.FullName.Equals(path);
					}
					catch
					{
						return false;
					}

				// Index and process lists have no parent, so they count as roots.
				case TPathType.Indexes:
					return true;

				case TPathType.FTP:
					return (this.fTPPath == null) || (this.fTPPath == "/") || (this.fTPPath == "");

				default:
					return true;
			}
		}

		/// <summary>
		/// On Enter, the typed text is taken as the new location. In FTP mode it must keep the
		/// "[name]/path" form that the path setter writes.
		/// </summary>
		void PathTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			Control cntrl = (Control)sender;
			if (e.KeyCode == Keys.Return)
			{
				switch (PathType)
				{
					case TPathType.Standard:
						if (Exists(cntrl.Text))
						{
							path = cntrl.Text;
							Activate();
						}
						else
						{
							MessageBox.Show("Given path is invalid", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						break;

					case TPathType.FTP:
						// Example: "[srv]/pub" has ']' at 4, and Substring(1, 3) gives "srv". A
						// different name switches to the first connection with that name, or keeps
						// the current one if none matches.
						string ftpName = cntrl.Text.Substring(1, cntrl.Text.IndexOf(']') -1);
						if (Settings.ConnectedFTPs[this.fTPConnectionNumber].name != ftpName)
						{
							for (int i = 0; i < Settings.ConnectedFTPs.Length; i++)
							{
								if (Settings.ConnectedFTPs[i].name == ftpName)
								{
									this.fTPConnectionNumber = i;
									break;
								}
							}

						}

						// The remote part starts at the first '/', so "[srv]/pub" becomes "0:/pub"
						// for connection 0.
						path = fTPConnectionNumber + ":" + (cntrl.Text.Substring(cntrl.Text.IndexOf('/')));
						break;
				}
			}
		}

		void pathTextBox_MouseHover(object sender, EventArgs e)
		{
			Control cntrl = (Control)sender;
			toolTip.SetToolTip(cntrl, cntrl.Text);
		}

		/// <summary>
		/// Runs on the list's thread because of SynchronizingObject, and removes the row and the
		/// map entry for the process.
		/// </summary>
		void process_Exited(object sender, EventArgs e)
		{
			Process process = (Process)sender;
			theList.Items.Remove(processTags[process.Id]);
			processTags.Remove(process.Id);
		}

		/// <summary>
		/// The menu's Tag holds the Process[] that ShowContextMenu stored there.
		/// </summary>
		void process_Kill(object sender, EventArgs e)
		{
			ToolStripItem tsi = (ToolStripItem)sender;
			foreach (Process process in (Process[])((ContextMenuStrip)tsi.Owner).Tag)
			{
				process.Kill();
			}
		}

		void process_Restart(object sender, EventArgs e)
		{
			ToolStripItem tsi = (ToolStripItem)sender;
			ContextMenuStrip cms = (ContextMenuStrip)tsi.Owner;
			Process[] procs = (Process[])cms.Tag;
			RestartProcessesForm rpf = new RestartProcessesForm(procs);
			rpf.ShowDialog();
		}

		void Refresh(bool RefreshSecondPanel)
		{
			Refresh();
			if (RefreshSecondPanel)
			{
				secondPanel.Refresh();
			}
		}

		/// <summary>
		/// Updates each named sub-item from a fresh read. The id in the first column is left
		/// unchanged.
		/// </summary>
		private void RefreshProcess(ListViewItem item, Process process)
		{
			ListViewItem.ListViewSubItemCollection subItems = item.SubItems;

			foreach (KeyValuePair<string, string> information in ProcessInformations(process))
			{
				subItems[information.Key].Text = information.Value;
			}
		}

		/// <summary>
		/// Refreshes the existing rows in place, then appends processes started since the last
		/// read.
		/// </summary>
		private void RefreshProcesses()
		{
			int processesCount = theList.Items.Count;

			List<int> processIds = new List<int>(processesCount);

			foreach (ListViewItem lvi in theList.Items)
			{
				Process process = (Process)lvi.Tag;
				RefreshProcess(lvi, process);
				processIds.Add(process.Id);
			}

			Process[] allProcesses = Process.GetProcesses();
			tspb.Maximum = allProcesses.Length;

			// Example: with 40 rows and 42 running processes, diff is 2, and the loop adds the
			// first two processes whose ids are not listed yet.
			int diff = allProcesses.Length - processesCount;
			for (int i = 0, j = 0; j < diff; i++)
			{
				while (processIds.Contains(allProcesses[i].Id))
				{
					i++;
				}

				AddItemToTheList(allProcesses[i]);
				j++;
			}

			ListLoaded();
		}

		/// <summary>
		/// Reloads the rows for the current mode. Every branch that opens a BeginUpdate relies on
		/// ListLoaded to end it. Indexes are not reloaded here.
		/// </summary>
		private void RefreshTheList()
		{
			switch (PathType)
			{
				case TPathType.Standard:
				case TPathType.FTP:
					theList.BeginUpdate();
					ClearTheList();
					FillTheList();
					break;
				case TPathType.Processes:
					theList.BeginUpdate();
					// Process rows are refreshed on this thread, where ListLoaded starts the timer
					// again. The BeginUpdate above is ended by ListLoaded at the end of
					// RefreshProcesses.
					RefreshProcesses();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Sets up listview show columns for currently set view of panel
		/// </summary>
		private void SetColumns()
		{
			// The column order must match the order in which each AddItemToTheList overload adds
			// sub-items.
			theList.Columns.Clear();

			switch (_pathType)
			{
				case TPathType.Standard:
					theList.Columns.Add(Settings.Localization["headerstandardname"], 250);
					theList.Columns.Add(Settings.Localization["headerstandardsize"], 73);
					theList.Columns.Add(Settings.Localization["headerstandarddescription"], 200);
					break;

				case TPathType.Indexes:
					theList.Columns.Add(Settings.Localization["headerindexesname"], 250);
					theList.Columns.Add(Settings.Localization["headerindexescreated"], 60);
					theList.Columns.Add(Settings.Localization["headerindexesmodified"], 60);
					break;

				case TPathType.FTP:
					theList.Columns.Add(Settings.Localization["headerftpname"], 150);
					theList.Columns.Add(Settings.Localization["headerftpsize"], 60);
					theList.Columns.Add(Settings.Localization["headerftpcreated"], 110);
					theList.Columns.Add(Settings.Localization["headerftprights"], 60);
					theList.Columns.Add(Settings.Localization["headerftpowner"], 100);
					break;

				case TPathType.Processes:
					theList.Columns.Add(Settings.Localization["headerprocessesid"], 50);
					theList.Columns.Add(Settings.Localization["headerprocessesname"], 100);
					theList.Columns.Add(Settings.Localization["headerprocessescommand"], 200);
					theList.Columns.Add(Settings.Localization["headerprocessesstarted"], 100);
					theList.Columns.Add(Settings.Localization["headerprocessesthreads"], 50);
					theList.Columns.Add(Settings.Localization["headerprocessestime"], 100);
					theList.Columns.Add(Settings.Localization["headerprocessesmemory"], 100);
					break;

				default:
					break;
			}

			foreach (ColumnHeader ch in theList.Columns)
			{
				ch.Tag = System.Windows.Forms.SortOrder.Ascending;
			}
		}

		/// <summary>
		/// With icons on, it creates or empties both image lists. With icons off, any existing
		/// lists are disposed.
		/// </summary>
		private void SetImageLists()
		{
			if (Settings.ShowIcons)
			{
				if (theList.SmallImageList == null)
				{
					theList.SmallImageList = new ImageList();
				}
				else if (theList.SmallImageList.Images.Count > 0)
				{
					theList.SmallImageList.Images.Clear();
				}

				if (theList.LargeImageList == null)
				{
					theList.LargeImageList = new ImageList();
				}
				else if (theList.LargeImageList.Images.Count > 0)
				{
					theList.LargeImageList.Images.Clear();
				}
			}
			else
			{
				if (theList.SmallImageList != null)
				{
					theList.SmallImageList.Dispose();
				}

				if (theList.LargeImageList != null)
				{
					theList.LargeImageList.Dispose();
				}
			}
		}

		void Settings_NormalItemFontChanged(Font value)
		{
			theList.Font = value;
		}

		void Settings_NormalItemColorChanged(Color value)
		{
			theList.ForeColor = value;
		}

		/// <summary>
		/// Creates an empty file and opens it, starts a new process, or creates a remote file,
		/// depending on the mode.
		/// </summary>
		private void ShiftF4Pressed()
		{
			switch (PathType)
			{
				case TPathType.Standard:
					TextBoxFormInfoClass tbfic = new TextBoxFormInfoClass(
						Settings.Localization["enternewfilename"],
						"",
						true);
					TextBoxForm tbf = new TextBoxForm(tbfic);
					if (tbf.ShowDialog() == DialogResult.OK)
					{
						string fileNew = Path.Combine(path, tbfic.TextBoxValue);
						// File.Create truncates an existing file of the same name to zero length.
						FileStream tmpFile = File.Create(fileNew);
						tmpFile.Close();
						Refresh();
						OpenFile(fileNew);
					}
					break;

				case TPathType.Processes:
					StartNewProcessForm();
					break;

				case TPathType.FTP:
					// A separate thread keeps the window responsive while FTPCreateFile waits for
					// the editor to close.
					Thread th = new Thread(FTPCreateFile);
					th.Start();
					break;
			}
		}

		/// <summary>
		/// Adds one icon per file or directory row to both image lists. Rows with no tag and the
		/// ".." row get no icon, and an error on one row is shown before the loop goes on.
		/// </summary>
		private void ShowIcons()
		{
			foreach (ListViewItem lvi in theList.Items)
			{
				try
				{
					if (lvi.Tag == null)
					{
					    continue;
					}

					if (((TheListItem)lvi.Tag).theListItemType != TheListItemType.UpDir)
					{
					    Image tmp = Common.ImageFromPath(((TheListItem)lvi.Tag).fullName);
					    theList.SmallImageList.Images.Add(tmp);
					    theList.LargeImageList.Images.Add(tmp);
					    // Both lists receive each image in the same order, so one index serves
					    // both views. This holds only because both were emptied before the fill.
					    lvi.ImageIndex = theList.SmallImageList.Images.Count - 1;
					}
				}
				catch (Exception Ex)
				{
					MessageBox.Show(Ex.ToString());
					continue;
				}
			}
		}

		/// <summary>
		/// Reorders rows in place: for each position i, every later row that should come before it
		/// is removed and reinserted at i.
		/// </summary>
		private void SortTheList(int columnIndex, System.Windows.Forms.SortOrder sortOrder)
		{

			ListViewItem swap;
			int itemsCount = theList.Items.Count;

			TheListItem cItem;
			foreach (ListViewItem lvi in theList.Items)
			{
				cItem = (TheListItem)lvi.Tag;
				if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
				{
					// The prefixes keep directories first in both orders. Descending moves smaller
					// keys up and gives directories "A", while Ascending moves larger keys up and
					// gives them "N".
					cItem.sortingName = (cItem.theListItemType == TheListItemType.Directory ? "N" : "A") + cItem.fullName;
				}
				else
				{
					cItem.sortingName = (cItem.theListItemType == TheListItemType.Directory ? "A" : "N") + cItem.fullName;
				}
			}

			// Row 0 stays fixed outside a root, where it holds "..". For example, "C:\" equals its
			// root and starts at 0, while "C:\a" starts at 1.
			int firstNonDirIndex = System.IO.Path.GetPathRoot(path) == path ? 0 : 1;

			int lastUsefulIndex;
			if (Settings.SortDirectoriesAsFiles)
			{
				lastUsefulIndex = itemsCount;
			}
			else
			{
				for (int i = firstNonDirIndex; i < itemsCount; i++)
				{
					if (((TheListItem)theList.Items[i].Tag).theListItemType == TheListItemType.File)
					{
						lastUsefulIndex = i;
						break;
					}
				}
				lastUsefulIndex = itemsCount;
			}

			int j;
			while (true)
			{
				// Ascending moves row j up when row i compares as -1 (smaller). Descending below
				// moves it when row i compares as 1 (greater).
				if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
				{
					for (int i = firstNonDirIndex; i < lastUsefulIndex; i++)
					{
						for (j = i + 1; j < itemsCount; j++)
						{
							// Must swap
							if (Compare(theList.Items[i], theList.Items[j], columnIndex) == -1)
							{
								// Row j moves up to i; it is removed first because a ListViewItem
								// cannot belong to the list twice at the same time.
								swap = theList.Items[j];
								theList.Items.RemoveAt(j);
								theList.Items.Insert(i, swap);
							}
						}
					}
				}
				else
				{
					for (int i = firstNonDirIndex; i < itemsCount; i++)
					{
						for (j = i + 1; j < itemsCount; j++)
						{
							// Must swap
							if (Compare(theList.Items[i], theList.Items[j], columnIndex) == 1)
							{
								swap = theList.Items[j];
								theList.Items.RemoveAt(j);
								theList.Items.Insert(i, swap);
							}
						}
					}
				}

				if (lastUsefulIndex < itemsCount && !Settings.SortDirectoriesAsFiles)
				{
					firstNonDirIndex = lastUsefulIndex;
					lastUsefulIndex = itemsCount;
				}
				else
				{
					break;
				}
			}
		}

		private void SpacePressed()
		{
			MessageBox.Show(theList.ToString());
		}

		/// <summary>
		/// The timer pauses while the modal dialog is open, so the process list does not refresh
		/// under it.
		/// </summary>
		private void StartNewProcessForm()
		{
			timer.Stop();
			NewProcessForm npf = new NewProcessForm();
			npf.ShowDialog();
			timer.Start();
		}

		private Process StartProcess(string command, string workingDirectory)
		{
			return StartProcess(command, workingDirectory, "");
		}

		/// <summary>
		/// With shell execution on, FileName can be a document, which opens in its associated
		/// program. Redirection stays off, as shell execution requires.
		/// </summary>
		private Process StartProcess(string command, string workingDirectory, string arguments)
		{
			ProcessStartInfo psi = new ProcessStartInfo();
			psi.FileName = command;
			psi.WorkingDirectory = workingDirectory;
			psi.Arguments = arguments;
			psi.RedirectStandardInput = false;
			psi.RedirectStandardOutput = false;
			psi.UseShellExecute = true;

			Process procStarted = Process.Start(psi);
			return procStarted;
		}

		void TheList_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// A null label means the edit ended without a new name, so nothing changes.
			if (e.Label == null)
			{
				return;
			}

			if (e.Label == "")
			{
				System.Windows.Forms.MessageBox.Show("Fill in a name for this item!",
					System.Windows.Forms.Application.ProductName,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Warning);
				e.CancelEdit = true;
				return;
			}

			// The new name stays in the same folder. A file may replace an existing file after
			// confirmation, while a directory that already exists blocks the rename.
			TheListItem tli = ((TheListItem)theList.Items[e.Item].Tag);
			string newFullName = System.IO.Path.Combine(path, e.Label);

			if (tli.theListItemType == TheListItemType.File)
			{
				if (File.Exists(newFullName))
				{
					if (MessageBox.Show("File " + e.Label + " already exists in this directory,\ndo you want to replace it?",
						Application.ProductName + " problem",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.Yes)
					{
						File.Delete(newFullName);
						File.Move(tli.fullName, newFullName);
						tli.fullName = Path.Combine(Path.GetDirectoryName(tli.fullName), e.Label);
					}
					else
					{
						e.CancelEdit = true;
					}
				}
				else
				{
					File.Move(tli.fullName, newFullName);
					tli.fullName = Path.Combine(Path.GetDirectoryName(tli.fullName), e.Label);
				}
			}
			else
			{
				if (Directory.Exists(newFullName))
				{
					MessageBox.Show("Directory " + e.Label + " already exists in this directory",
						Application.ProductName + " problem",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					e.CancelEdit = true;
				}
				else
				{
					Directory.Move(tli.fullName, newFullName);
					tli.fullName = Path.Combine(Path.GetDirectoryName(tli.fullName), e.Label);
				}
			}

			if (!e.CancelEdit)
			{
				Refresh();
			}
		}

		/// <summary>
		/// Each click flips the sort order stored on the header. On the first click the initial
		/// Ascending becomes Descending.
		/// </summary>
		void TheList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			SortOrder current = (SortOrder)theList.Columns[e.Column].Tag;
			if (current == SortOrder.Ascending)
			{
				current = SortOrder.Descending;
			}
			else
			{
				current = SortOrder.Ascending;
			}
			theList.Columns[e.Column].Tag = current;
			// SortTheList reads local rows; the FTP, process and index lists keep their order.
			if (PathType == TPathType.Standard)
			{
				this.SortTheList(e.Column, current);
			}
		}

		/// <summary>
		/// Keys are handled on KeyDown, so holding a key repeats the action.
		/// </summary>
		void TheList_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Back:
					BackSpacePressed();
					break;

				case Keys.Left:
					GoToUpperDirectory();
					break;

				case Keys.F4:
					if (e.Shift)
					{
						ShiftF4Pressed();
					}
					else
					{
						F4Pressed();
					}
					break;

				case Keys.F5:
					this.F5Pressed();
					break;

				case Keys.F6:
					if (e.Control)
					{
						CtrlF6Pressed();
					}
					else
					{
						this.F6Pressed();
					}
					break;

				case Keys.F7:
					this.F7Pressed();
					break;

				case Keys.Return:
					EnterPressed();
					break;

				// Right opens the focused item only in Details view. In other views it keeps the
				// list's own navigation.
				case Keys.Right:
					if (theList.View == View.Details)
					{
						EnterPressed();
					}
					break;

				case Keys.Space:
					this.SpacePressed();
					break;

				case Keys.Home:
					this.HomePressed();
					break;

				case Keys.End:
					EndPressed();
					break;

				// These keys are left to the ListView's own handling.
				case Keys.Up:
				case Keys.Down:
				case Keys.PageDown:
				case Keys.PageUp:
					break;
			}
		}

		/// <summary>
		/// Delete, Ctrl+R (refresh) and the Apps key (context menu) act when the key is released.
		/// </summary>
		void TheList_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Delete:
					DeletePressed();
					break;

				case Keys.R:
					if (e.Control)
					{
						Refresh();
					}
					break;

				case Keys.Apps:
					ShowContextMenu();
					break;
			}
		}

		void TheList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EnterPressed();
		}

		/// <summary>
		/// Last row whose selection a right-button drag toggled. Each row is toggled once as the
		/// pointer enters it.
		/// </summary>
		private ListViewItem previousItem;
		/// <summary>
		/// Right-clicking a row toggles its selection without changing the others; the ".." row is
		/// ignored.
		/// </summary>
		private void TheList_MouseDown(object sender, MouseEventArgs e)
		{
			switch (PathType)
			{
				case TPathType.Standard:
					if (e.Button == MouseButtons.Right)
					{
						ListViewItem ci = theList.GetItemAt(e.X, e.Y);
						
						if (ci == null) break;
						
						if (((TheListItem)ci.Tag).theListItemType == TheListItemType.UpDir)
						{
							return;
						}

						ChangeItemSelectedState(ci);

						previousItem = ci;
					}
					break;

				case TPathType.FTP:
					if (e.Button == MouseButtons.Right)
					{						
						ListViewItem ci = theList.GetItemAt(e.X, e.Y);
						if (ci != null)
						{
							if (ToTheListItem(ci.Tag).theListItemType == TheListItemType.UpDir)
							{
								return;
							}
							ChangeItemSelectedState(ci);

							previousItem = ci;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Dragging with the right button toggles each new row under the pointer. Rows with the
		/// text ".." are skipped.
		/// </summary>
		private void TheList_MouseMove(object sender, MouseEventArgs e)
		{
			
				if (e.Button == MouseButtons.Right)
				{
					ListViewItem ci = theList.GetItemAt(e.X, e.Y);
					if (ci != previousItem && ci != null && ci.Text != "..")
					{
						ChangeItemSelectedState(ci);
						previousItem = ci;
					}
				}

		}

		/// <summary>
		/// Recounts the selected files, bytes and directories, then fills the status text with
		/// these and the totals.
		/// </summary>
		void TheList_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (this.PathType)
			{
				case TPathType.Standard:

					TheListItem tli;
					listInfo.bytesSel = listInfo.filesSel = listInfo.dirsSel = 0;
					foreach (ListViewItem lvi in theList.SelectedItems)
					{
						tli = (TheListItem)lvi.Tag;
						if (tli.theListItemType == TheListItemType.File)
						{
							listInfo.filesSel++;
							listInfo.bytesSel += tli.size;
						}
						else if (tli.theListItemType == TheListItemType.Directory)
						{
							listInfo.dirsSel++;
						}
					}
					// Example: selecting files of 100 and 250 bytes puts 350 for %i1 and 2 for
					// %i3. %i2, %i4 and %i6 take the totals.
					string tsls = Settings.Localization["statuslabel"];
					tsls = tsls.Replace("%i1", listInfo.bytesSel.ToString());
					tsls = tsls.Replace("%i2", listInfo.bytesTot.ToString());
					tsls = tsls.Replace("%i3", listInfo.filesSel.ToString());
					tsls = tsls.Replace("%i4", listInfo.filesTot.ToString());
					tsls = tsls.Replace("%i5", listInfo.dirsSel.ToString());
					tsl.Text = tsls.Replace("%i6", listInfo.dirsTot.ToString());

					break;
			}

		}

		/// <summary>
		/// The timer stays stopped while a refresh runs; ListLoaded starts it again.
		/// </summary>
		void timer_Tick(object sender, EventArgs e)
		{
			timer.Stop();
			RefreshTheList();
		}

		/// <summary>
		/// Local items get the shell's context menu. Processes get a small menu whose Tag carries
		/// the chosen processes to its handlers.
		/// </summary>
		private void ShowContextMenu()
		{
			string[] paths;
			switch (this.PathType)
			{
				case TPathType.Standard:
					TheListItem[] tmp = (TheListItem[])GetSelected();
					if (tmp.Length == 1)
					{
						this.ShowContextMenu(tmp[0].fullName);
					}
					else
					{
						paths = new string[tmp.Length];
						for (int i = 0; i < tmp.Length; i++)
						{
							paths[i] = tmp[i].fullName;
						}
						this.ShowContextMenu(paths);
					}
					break;

				case TPathType.Processes:
					Process[] processes = (Process[])GetSelected();

					ContextMenuStrip cms = new ContextMenuStrip();
					cms.Items.Add(Settings.Localization["processescontextkill"], null, process_Kill);
					cms.Items.Add(Settings.Localization["processescontextrestart"], null, process_Restart);
					cms.Tag = processes;
					cms.Show(Control.MousePosition);

					break;
			}
		}

		/// <summary>
		/// Shows the shell menu for several items at once at the pointer.
		/// </summary>
		private void ShowContextMenu(string[] paths)
		{
			Point pos = Control.MousePosition;
			Common.IContextMenu3 pIContextMenu3 = null;
			Common.ShowContextMenu(theList.Handle, paths, pos, ref pIContextMenu3);
		}

		private void ShowContextMenu(string path)
		{
			Point pos = Control.MousePosition;
			Common.IContextMenu3 pIContextMenu3 = null;

			// A path equal to the computer name shows the menu of the drives folder instead of a
			// file's menu.
			if (path == SystemInformation.ComputerName)
			{
				IntPtr pMyComputerPIDL = Common.GetSpecialFolderPIDL(Common.CSIDL.CSIDL_DRIVES);
				Common.ShowContextMenu(theList.Handle, pMyComputerPIDL, pos, ref pIContextMenu3);
			}
			else
			{
				Common.ShowContextMenu(theList.Handle, path, pos, ref pIContextMenu3);
			}
		}
	}
}
