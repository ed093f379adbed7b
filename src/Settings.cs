/*
 * Loads the application's settings at startup, holds them in static fields while it runs, and
 * writes them back on exit. Init must run first: it loads settings.xml and additional.xml, reads
 * the panel entries and application settings, and sets the language. PostInit then uses the loaded
 * additional.xml and the main form to rebuild favourites, DRARIRAClient entries and background
 * images, and runs LocalizationInit. Close edits the same in-memory XML trees and saves them, so
 * nodes it does not touch survive. Setting Language reloads the language document and re-localizes
 * every open form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

namespace VelreVel
{
    public static class Settings
    {
        public delegate void NormalItemColorChangedEventHandler(Color value);
        public delegate void NormalItemFontChangedEventHandler(Font value);

        /// <summary>
        /// Left and right panel fields are filled by Init from the leftpanel and rightpanel entries
        /// of settings.xml. The background-image fields are filled by PostInit from additional.xml.
        /// </summary>
        public static string LeftPanelPath;
        public static Panel.TPathType LeftPanelPathType;
        public static System.Windows.Forms.View LeftPanelView;
        public static string LeftPanelBGImage;
        public static string RightPanelPath;
        public static Panel.TPathType RightPanelPathType;
        public static System.Windows.Forms.View RightPanelView;
        public static string RightPanelBGImage;
        
        public static System.Windows.Forms.FormWindowState WindowState;
        
        /// <summary>
        /// Loaded from the application settings in Init and written back to them in Close.
        /// </summary>
        public static bool ShowHiddenFiles, ShowSystemFiles;

        public static bool ShowIcons;

        public static bool SortDirectoriesAsFiles;

        public class ExtensionStrings
        {
        }

        /// <summary>
        /// Close writes FTPCommands to ftp.txt, after a line that holds the main thread's ID.
        /// </summary>
        public static bool VerboseFTP = true;
        public static string FTPCommands = "";

        /// <summary>
        /// secondPath is null when the stored secondpath attribute is empty, and Close writes null
        /// back as an empty string, so the value survives a save and load.
        /// </summary>
        public class FavouriteItem
        {
            public string label;
            public string path;
            public string secondPath;
            public FavouriteItem(string label, string path, string secondPath) 
            { 
                this.label = label; 
                this.path = path;
                this.secondPath = secondPath;
            }
        }
       
        /// <summary>
        /// Init sets both events to null, so handlers must be attached after Init has run.
        /// </summary>
        public static event NormalItemColorChangedEventHandler NormalItemColorChanged;

        public static event NormalItemFontChangedEventHandler NormalItemFontChanged;

        /// <summary>
        /// Computed once, when the type is initialized, from the current directory rather than from
        /// the executable's folder.
        /// </summary>
        public static readonly string LanguageDirPath = Environment.CurrentDirectory + "\\lang";
        private static string _language; 
        private static Color _normalItemColor;
        private static Font _normalItemFont;

        public static Color TheListBackgroundColorOdd;
        public static Color TheListBackgroundColorEven;
        /// <summary>
        /// Created empty in Init and filled in PostInit. It is ordered oldest first, while both
        /// favourites menus show the newest item first.
        /// </summary>
        public static List<Settings.FavouriteItem> Favourites;

        public static List<DRARIRAClient> FTPs = new List<DRARIRAClient>();

        /// <summary>
        /// Fixed at ten slots. Close disconnects every slot that is not null.
        /// </summary>
        public static DRARIRAClient[] ConnectedFTPs = new DRARIRAClient[10];
        
        public static string settingsFilePath; // settings.xml
        public static string additionalFilePath; // additional.xml

        /// <summary>
        /// Filled once by LocalizationInit during PostInit. Later changes to Language do not
        /// refresh it.
        /// </summary>
        public static Dictionary<string, string> Localization = 
            new Dictionary<string, string>();
        
        public static MainForm mainForm;
        public static System.Windows.Forms.ToolStripMenuItem mainFormFavouritesMenu;

        /// <summary>
        /// Language is assigned near the end, after mainForm and the language folder are ready,
        /// because its setter loads a language file and localizes the open forms.
        /// </summary>
        public static void Init(MainForm mainForm)
        {
            settingsFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "settings.xml");
            additionalFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "additional.xml");

            // Both documents are kept in the static fields so that PostInit can read them and
            // Close can edit and save the same trees.
            xmlSettings = new System.Xml.XmlDataDocument();
            xmlSettings.Load(settingsFilePath);
             
            xmlAdditional = new System.Xml.XmlDataDocument();
            xmlAdditional.Load(additionalFilePath);

            System.Xml.XmlNode baseNode;

            // Each child element's first attribute names the setting and its second holds the
            // value. A child whose first attribute is "path" and second is "C:\" sets
            // LeftPanelPath to "C:\". Unknown names are ignored.
            baseNode = xmlSettings.GetElementsByTagName("leftpanel")[0];
            foreach (System.Xml.XmlNode node in baseNode.ChildNodes)
            {
                switch (node.Attributes[0].Value)
                {
                    case "path":
                        LeftPanelPath = node.Attributes[1].Value;
                        break;
                    case "pathtype":
                        LeftPanelPathType = Panel.String2TPathType(node.Attributes[1].Value);
                        break;
                    case "view":
                        LeftPanelView = Panel.String2View(node.Attributes[1].Value);
                        break;
                }
            }

            baseNode = xmlSettings.GetElementsByTagName("rightpanel")[0];
            foreach (System.Xml.XmlNode node in baseNode.ChildNodes)
            {
                switch (node.Attributes[0].Value)
                {
                    case "path":
                        RightPanelPath = node.Attributes[1].Value;
                        break;
                    case "pathtype":
                        RightPanelPathType = Panel.String2TPathType(node.Attributes[1].Value);
                        break;
                    case "view":
                        RightPanelView = Panel.String2View(node.Attributes[1].Value);
                        break;
                }
            }

            // These values come from the application settings, not from settings.xml. Close saves
            // them back.
            WindowState = Properties.Settings.Default.WindowState;

            SortDirectoriesAsFiles = Properties.Settings.Default.SortDirectoriesAsFiles;

            ShowHiddenFiles = Properties.Settings.Default.ShowHidden;
            ShowSystemFiles = Properties.Settings.Default.ShowSystem;

            ShowIcons = Properties.Settings.Default.ShowIcons;

            // The backing fields are set directly, so the change events are not raised during
            // startup.
            _normalItemColor = Properties.Settings.Default.NormalItemColor;
            _normalItemFont = Properties.Settings.Default.NormalItemFont;

            TheListBackgroundColorOdd = Properties.Settings.Default.TheListBackgroundColorOdd;
            TheListBackgroundColorEven = Properties.Settings.Default.TheListBackgrouondColorEven;

            // Clearing the events drops any handlers attached before Init.
            NormalItemFontChanged = null;
            NormalItemColorChanged = null;

            Settings.mainForm = mainForm;
            // The item is looked up by its key and cast. AddNewFavourite and the favourites
            // methods insert into and index its DropDownItems.
            mainFormFavouritesMenu = (System.Windows.Forms.ToolStripMenuItem)mainForm.MainMenuStrip.Items["favouritesToolStripMenuItem"];

            {
                // LanguageDirPath is already absolute, so Path.Combine returns it unchanged and
                // the folder is created under the current directory. It must exist before the
                // Language setter, because LanguageToFileName lists its files.
                string path = Path.Combine(System.Windows.Forms.Application.StartupPath, LanguageDirPath);

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // The setter calls LoadLanguage and then localizes every open form.
                Language = Properties.Settings.Default.Language;

                Favourites = new List<FavouriteItem>();
            }
        }// Init()


        /// <summary>
        /// Must follow Init, because it reads xmlAdditional and adds to the Favourites list that
        /// Init creates, through the menus that Init looked up.
        /// </summary>
        public static void PostInit() 
        {
            System.Xml.XmlNode baseNode;

            baseNode = xmlAdditional.GetElementsByTagName("favourites")[0];
            foreach (System.Xml.XmlNode node in baseNode.ChildNodes)
            {
                // An empty secondpath attribute becomes null. Each favourite goes through
                // AddNewFavourite, so the menus are built as the list fills.
                if (node.Attributes["secondpath"].Value == "")
                {
                    AddNewFavourite(new FavouriteItem(node.Attributes["label"].Value, node.Attributes["path"].Value, null));
                }
                else
                {
                    AddNewFavourite(new FavouriteItem(node.Attributes["label"].Value, node.Attributes["path"].Value, node.Attributes["secondpath"].Value));
                }
            }

            baseNode = xmlAdditional.GetElementsByTagName("ftpconnections")[0];
            foreach (System.Xml.XmlNode node in baseNode.ChildNodes)
            {
                // Attributes are read by name, so their order in the file does not matter.
                // Convert.ToInt32 throws on a port that is not numeric.
                FTPs.Add(new DRARIRAClient(node.Attributes["label"].Value, 
                    node.Attributes["server"].Value,
                    Convert.ToInt32(node.Attributes["port"].Value),
                    node.Attributes["user"].Value,
                    node.Attributes["pass"].Value ));

            }
            // Defaults are added before the language file's common entries, which replace them, so
            // the chosen language wins over the built-in English text.
            LocalizationInit();

            // Only entries whose first attribute is "bgimage" are used. Their second attribute
            // holds the image path.
            foreach (System.Xml.XmlNode node in xmlAdditional.GetElementsByTagName("leftpanel")[0].ChildNodes)
            {
                switch (node.Attributes[0].Value)
                {
                    case "bgimage":
                        LeftPanelBGImage = node.Attributes[1].Value;
                        break;
                }
            }
            foreach (System.Xml.XmlNode node in xmlAdditional.GetElementsByTagName("rightpanel")[0].ChildNodes)
            {
                switch (node.Attributes[0].Value)
                {
                    case "bgimage":
                        RightPanelBGImage = node.Attributes[1].Value;
                        break;
                }
            }
    		// Each image named above is loaded once here; LeftPanelBGImage stays null when
    		// additional.xml has no bgimage entry.
    		if (!string.IsNullOrEmpty(LeftPanelBGImage))
		    {
                Settings.mainForm.LeftList.BackgroundImage =
                    Image.FromFile(LeftPanelBGImage);
            }
            
            if (!string.IsNullOrEmpty(RightPanelBGImage))
            {
                Settings.mainForm.RightList.BackgroundImage =
                Image.FromFile(RightPanelBGImage);
            }

        }// PostInit()

        /// <summary>
        /// The panel threads are stopped and the connections closed before anything is saved. The
        /// rest of the method only rewrites XML nodes and application settings and then writes the
        /// files.
        /// </summary>
        public static void Close()
        {
            mainForm.LeftPanel.StopAssociatedThread();
            mainForm.RightPanel.StopAssociatedThread();
            
            // Loops over all slots of ConnectedFTPs, whose length is fixed; empty slots are null.
            for (int i = 0; i < Settings.ConnectedFTPs.Length; i++)
            {
                if (Settings.ConnectedFTPs[i] != null)
                {
                    Settings.ConnectedFTPs[i].Disconnect();
                }
            }
            // RemoveAll clears the element's children and any attributes it has. The element is
            // then rebuilt from the current Favourites list, in list order.
            System.Xml.XmlNode node = xmlAdditional.GetElementsByTagName("favourites")[0];
            node.RemoveAll();
            System.Xml.XmlNode subNode;
            System.Xml.XmlAttribute attr;
            foreach (Settings.FavouriteItem item in Favourites)
            {
                subNode = xmlAdditional.CreateElement("favourite");
                
                attr = xmlAdditional.CreateAttribute("label");
                attr.Value = item.label;
                subNode.Attributes.Append(attr);
                
                attr = xmlAdditional.CreateAttribute("path");
                attr.Value = item.path;
                subNode.Attributes.Append(attr);

                attr = xmlAdditional.CreateAttribute("secondpath");
                // A null secondPath becomes "", which PostInit turns back into null.
                attr.Value = item.secondPath == null ? "": item.secondPath;
                subNode.Attributes.Append(attr);

                node.AppendChild(subNode);

            }

            // The ftpconnections element is rebuilt from FTPs. Only the list is saved, not the
            // ConnectedFTPs slots.
            node = xmlAdditional.GetElementsByTagName("ftpconnections")[0];
            node.RemoveAll();
            foreach (DRARIRAClient item in FTPs)
            {
                node.AppendChild( CreateFTPNode(item) );
            }

			// The panels' folders are kept, and an empty one is replaced with the user's Documents
			// folder; the folders and views are written back into xmlSettings.
			LeftPanelPath = mainForm.LeftPanel.path ?? "";
			RightPanelPath = mainForm.RightPanel.path ?? "";
			if ( LeftPanelPath == "" )
            {
                LeftPanelPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            if (RightPanelPath == "")
            {
                RightPanelPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // View names are written as String2View reads them, for example "smallicons".
            foreach (System.Xml.XmlNode node2 in xmlSettings.GetElementsByTagName("leftpanel")[0].ChildNodes)
            {
                // Only "path" and "view" entries are rewritten. A "pathtype" entry keeps the value
                // it had in the file. The view comes from the static field, not from the panel.
                switch (node2.Attributes[0].Value)
                {
                    case "path":
                        node2.Attributes[1].Value = LeftPanelPath;
                        break;
                    case "view":
                        // View.LargeIcon becomes "largeicon" and then "largeicons". View.Details
                        // has no "icon" and stays "details".
                        node2.Attributes[1].Value = LeftPanelView.ToString().ToLower().Replace("icon", "icons");
                        break;
                }
            }
            foreach (System.Xml.XmlNode node2 in xmlSettings.GetElementsByTagName("rightpanel")[0].ChildNodes)
            {
                switch (node2.Attributes[0].Value)
                {
                    case "path":
                        node2.Attributes[1].Value = RightPanelPath;
                        break;
                    case "view":
                        node2.Attributes[1].Value = RightPanelView.ToString().ToLower().Replace("icon", "icons");
                        break;
                }
            }


            // The bgimage entries get back the values PostInit read, unless they were changed
            // while the program ran.
            foreach (System.Xml.XmlNode node2 in xmlAdditional.GetElementsByTagName("leftpanel")[0].ChildNodes)
            {
                switch (node2.Attributes[0].Value)
                {
                    case "bgimage":
                        node2.Attributes[1].Value = LeftPanelBGImage;
                        break;
                }
            }
            foreach (System.Xml.XmlNode node2 in xmlAdditional.GetElementsByTagName("rightpanel")[0].ChildNodes)
            {
                switch (node2.Attributes[0].Value)
                {
                    case "bgimage":
                        node2.Attributes[1].Value = RightPanelBGImage;
                        break;
                }
            }

            // The dialog's choices are kept for the next start, where Init reads them back.
            Properties.Settings.Default.SortDirectoriesAsFiles = SortDirectoriesAsFiles;
            Properties.Settings.Default.ShowHidden = ShowHiddenFiles;
            Properties.Settings.Default.ShowSystem = ShowSystemFiles;
            Properties.Settings.Default.ShowIcons = ShowIcons;
            Properties.Settings.Default.Language = Language;
            Properties.Settings.Default.NormalItemColor = NormalItemColor;
            Properties.Settings.Default.TheListBackgroundColorOdd = TheListBackgroundColorOdd;
            Properties.Settings.Default.TheListBackgrouondColorEven = TheListBackgroundColorEven;
            // Save persists the values assigned just above. NormalItemFont is not assigned here,
            // because its setter saves it at once.
            Properties.Settings.Default.Save();

            // The settings files go to the executable's folder, taken from the paths set in Init.
            xmlSettings.Save(settingsFilePath);

            xmlAdditional.Save(additionalFilePath);

            // This path is relative to the current directory, unlike the XML files, which go under
            // the startup path.
            string ftpPath = "./ftp.txt";
            System.IO.File.WriteAllText(ftpPath, "Main thread ID is "+System.Threading.Thread.CurrentThread.ManagedThreadId + "\r\n" + Settings.FTPCommands);

        }// Close()

        /// <summary>
        /// Loads each file in LanguageDirPath as XML and compares the label attribute of its first
        /// language element with the given name. It returns the bare file name of the first match,
        /// or "" when no file matches, and LoadLanguage joins the result back to the folder.
        /// </summary>
        public static string LanguageToFileName(string language)
        {
            System.Xml.XmlDataDocument XMLLanguage;
            foreach (string file in Directory.GetFiles(LanguageDirPath))
            {
                XMLLanguage = new System.Xml.XmlDataDocument();
                XMLLanguage.Load(file);
                if (XMLLanguage.GetElementsByTagName("language")[0].
                    Attributes["label"].Value == language)
                {
                    return new FileInfo(file).Name;
                }
            }
            return "";
        }// LanguageToFileName()

        /// <summary>
        /// Returns the label attribute of the first language element in the given file. It is the
        /// reverse of LanguageToFileName.
        /// </summary>
        public static string FileNameToLanguage(string path)
        {
            System.Xml.XmlDataDocument XMLLanguage = new System.Xml.XmlDataDocument();
            XMLLanguage.Load(path);
            return XMLLanguage.GetElementsByTagName("language")[0].
                Attributes["label"].Value;
        }

        /// <summary>
        /// Walks a language node alongside a control tree. A text attribute sets the control's own
        /// text, and each child element is matched to a child control whose name is the element
        /// name in lowercase. For example, an element "OkButton" with text="OK" sets the text of
        /// the child control "okbutton".
        /// </summary>
        static void Localize(System.Windows.Forms.Control control, System.Xml.XmlNode node)
        {
            if ( node.Attributes.Count > 0 && node.Attributes["text"] != null)
            {
                control.Text = node.Attributes["text"].Value;
            }
            System.Windows.Forms.Control childControl;
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                // childControl is null when no control has that name. The checks below then fail,
                // and only the "menu" and guarded text cases can apply.
                childControl = control.Controls[child.Name.ToLower()];
                if ( childControl is System.Windows.Forms.ListView)
                {
                    System.Windows.Forms.ListView listView = (System.Windows.Forms.ListView)childControl;
                    foreach (System.Xml.XmlNode grandChild in child.ChildNodes)
                    {
                        // Each grandchild element names a column key, and its text attribute
                        // becomes that column's header text.
                        listView.Columns[grandChild.Name].Text = grandChild.Attributes["text"].Value;
                    }
                }
                else if ( childControl is System.Windows.Forms.TabControl)
                {
                    foreach (System.Xml.XmlNode grandChild in child.ChildNodes)
                    {
                        // Each grandchild names a tab page, which is localized by recursion with
                        // the same rules.
                        Localize(childControl.Controls[grandChild.Name], grandChild);
                    }
                }
                else if (childControl is System.Windows.Forms.ToolStrip)
                {
                    System.Windows.Forms.ToolStrip toolStrip = (System.Windows.Forms.ToolStrip)childControl;
                    foreach (System.Xml.XmlNode grandChild in child.ChildNodes)
                    {
                        // For a ToolStrip, the text is set as the item's tooltip, not as its
                        // label.
                        toolStrip.Items[grandChild.Name.ToLower()].ToolTipText = grandChild.Attributes["text"].Value;
                    }
                }
                else if ( child.Name.ToLower() == "menu" )
                {
                    // A "menu" element sets the texts of the main menu. It assumes the control is
                    // a Form.
                    SetMenuTexts(((System.Windows.Forms.Form)control).MainMenuStrip, child);
                }
                else
                {
                    // A plain control gets its text only when the element has exactly one
                    // attribute.
                    if (childControl != null
                        && child.Attributes.Count == 1)
                    {
                        childControl.Text = child.Attributes["text"].Value;
                    }
                }
            }


        }// Localize()

        /// <summary>
        /// Does nothing while no language file is loaded. Otherwise it uses the first element named
        /// after the form in lowercase as the root for the recursive Localize.
        /// </summary>
        public static void Localize(System.Windows.Forms.Form form)
        {
            if ( xmlLanguage == null )
            {
                return;
            }
            Localize(form, xmlLanguage.GetElementsByTagName(form.Name.ToLower())[0]);
        }// Localize()

        /// <summary>
        /// Follows a slash-separated path from the language element, then names the list's columns
        /// from the node it reached. Nothing happens without a loaded language file.
        /// </summary>
        public static void Localize(System.Windows.Forms.ListView listView, string uri)
        {
             if ( xmlLanguage != null )
             {
                System.Xml.XmlNode currentNode = xmlLanguage.GetElementsByTagName("language")[0];
                string restUri = uri;
                string currentUri;
                // For uri "ftp/headers", the first pass takes "ftp" and leaves "headers", and the
                // second takes "headers" and leaves "". The loop then ends at the child element
                // named "headers" of the element named "ftp".
                while (restUri.Length > 0)
                {
                   if (restUri.Contains("/"))
                   {
                        currentUri = restUri.Substring(0, restUri.IndexOf("/"));
                   }   
                   else 
                   {
                        currentUri = restUri;
                   }
                   foreach (System.Xml.XmlNode node in currentNode.ChildNodes)
                   {
                        // Names are compared case-sensitively. If a segment is not found,
                        // currentNode stays where it is and the walk goes on with the next
                        // segment.
                        if (node.Name == currentUri)
                        {
                           currentNode = node;
                           break;
                        }
                   }
                   if (restUri.Contains("/"))
                   {
                        restUri = restUri.Substring(restUri.IndexOf("/") + 1);
                   }   
                   else  
                   {
                        restUri = "";
                   }
                }
                // The first node whose lowercased name is contained in the lowercased column name
                // wins. For example, a column named "colName" takes its text from a "name" node.
                foreach (System.Windows.Forms.ColumnHeader colHeader in listView.Columns)
                {
                    foreach (System.Xml.XmlNode node in currentNode)
                    {
                        if (colHeader.Name.ToLower().Contains(node.Name.ToLower()))
                        {
                            colHeader.Text = node.Attributes["text"].Value;
                            break;
                        }
                    }
                }
             }
        }// Localize()

        /// <summary>
        /// Matches by reference through each menu item's Tag. The same index i is used in both
        /// menus, because AddNewFavourite inserts into both at position 0 and keeps their favourite
        /// entries in step.
        /// </summary>
        public static void RemoveFavourite(Settings.FavouriteItem item)
        {
            for (int i = 0; i < Favourites.Count; i++)
            {
                if (Settings.mainFormFavouritesMenu.DropDownItems[i].Tag == item)
                {
                    Settings.mainFormFavouritesMenu.DropDownItems.RemoveAt(i);
                    mainForm.favouritesMenuStrip.Items.RemoveAt(i);
                }
            }
            Favourites.Remove(item);
        }

        /// <summary>
        /// Replaces the old item in place, in both menus and in the list, so its position stays the
        /// same.
        /// </summary>
        public static void ChangeFavourite(Settings.FavouriteItem oldItem, Settings.FavouriteItem newItem)
        {
            for (int i = 0; i < Favourites.Count; i++)
            {
                if (Settings.mainFormFavouritesMenu.DropDownItems[i].Tag == oldItem)
                {
                    Settings.mainFormFavouritesMenu.DropDownItems[i].Text = newItem.label;
                    Settings.mainFormFavouritesMenu.DropDownItems[i].Tag = newItem;
                    mainForm.favouritesMenuStrip.Items[i].Text = newItem.label;
                    mainForm.favouritesMenuStrip.Items[i].Tag = newItem;
                    break;
                }
            }
            // IndexOf returns -1 when oldItem is not in Favourites, and the indexer then throws.
            // oldItem must be a member of the list.
            Favourites[Favourites.IndexOf(oldItem)] = newItem;
        }

        /// <summary>
        /// Appends the item to the list but puts it at the top of both menus. After adding A and
        /// then B, Favourites is [A, B] and each menu shows B, A, a separator, and then the items
        /// it had before.
        /// </summary>
        public static void AddNewFavourite(Settings.FavouriteItem item)
        {
            Favourites.Add(item);

            System.Windows.Forms.ToolStripMenuItem menuItem = new System.Windows.Forms.ToolStripMenuItem(
                item.label, null, new EventHandler(mainForm.toolStripMenuItem_Click));

            menuItem.Tag = item;
            // The separator is added only with the first favourite. It then stays below every
            // favourite, because later items are also inserted at index 0.
            if (Favourites.Count == 1)
            {
                mainForm.favouritesMenuStrip.Items.Insert(0, new System.Windows.Forms.ToolStripSeparator());
                mainFormFavouritesMenu.DropDownItems.Insert(0, new System.Windows.Forms.ToolStripSeparator());
            }
            mainFormFavouritesMenu.DropDownItems.Insert(0, menuItem);
            
            // A second menu item is made because a ToolStripItem can belong to only one owning
            // collection. Each menu gets its own item, with the same label, handler and Tag.
            menuItem = new System.Windows.Forms.ToolStripMenuItem(
                item.label, null, new EventHandler(mainForm.toolStripMenuItem_Click));
            
            menuItem.Tag = item;
            
            mainForm.favouritesMenuStrip.Items.Insert(0, menuItem);
                       
        }


       /// <summary>
       /// Builds a ftpconnection element from one DRARIRAClient. Its name field is stored as the
       /// label attribute and its port as decimal text, matching the names PostInit reads back.
       /// </summary>
       private static System.Xml.XmlNode CreateFTPNode(DRARIRAClient fTP)
       {
           System.Xml.XmlNode ftpNode = xmlAdditional.CreateElement("ftpconnection");
           ftpNode.Attributes.Append(xmlAdditional.CreateAttribute("label"));
           ftpNode.Attributes.Append(xmlAdditional.CreateAttribute("server"));
           ftpNode.Attributes.Append(xmlAdditional.CreateAttribute("user"));
           ftpNode.Attributes.Append(xmlAdditional.CreateAttribute("pass"));
           ftpNode.Attributes.Append(xmlAdditional.CreateAttribute("port"));
           ftpNode.Attributes["label"].Value = fTP.name;
           ftpNode.Attributes["server"].Value = fTP.server;
           ftpNode.Attributes["user"].Value = fTP.user;
           ftpNode.Attributes["pass"].Value = fTP.pass;
           ftpNode.Attributes["port"].Value = fTP.port.ToString();
           return ftpNode;
       }

        /// <summary>
        /// Fills Localization with the built-in texts, keyed by lowercase identifiers. It uses Add,
        /// so each key must be new at this point.
        /// </summary>
        static void LocalizationInit()
        {
            // Values can contain markers such as %i1 to %i6 or %s. They are stored as they are.
            Localization.Add("statuslabel",         "%i1/%i2 in %i3/%i4 files; %i5/%i6 folders");

            Localization.Add("enterafavouriteitemlabel",        "Please fill in a label!");
            Localization.Add("norightstoaccess",                "Access denied, I'm sorry");
            Localization.Add("itemnotdeleted",                  "Error while deleting. Are you allowed to do it?");
            Localization.Add("enternewfilename",            "Fill in a new file name");
            
            Localization.Add("deleteone",                       "Do you really want to delete '%s'?");
            Localization.Add("deletemore",                      "Are sure with deleting?");
            
            Localization.Add("headerstandardname",              "Name");
            Localization.Add("headerstandardsize",              "Size");
            Localization.Add("headerstandarddescription",       "Description");
            
            Localization.Add("indexesshowedpath", "::Index files::");
            Localization.Add("headerindexesname",       "Name");
            Localization.Add("headerindexescreated",    "Created");
            Localization.Add("headerindexesmodified",   "Modified");
            
            Localization.Add("processesdelete", "Do you really want to stop %s?");
            Localization.Add("headerprocessesid",       "ID");
            Localization.Add("headerprocessesname",     "Name");
            Localization.Add("headerprocessescommand",  "Command");
            Localization.Add("headerprocessesstarted",  "Started");
            Localization.Add("headerprocessesthreads",  "Threads");
            Localization.Add("headerprocessestime",     "Time");
            Localization.Add("headerprocessesmemory",   "Memory");
            Localization.Add("processeskill",       "Kill them all");
            Localization.Add("processeskillexcept", "Kill them all except DRARIRA");
            Localization.Add("processeskillexceptmbox", "DO YOU REALLY WANT TO KILL ALL RUNNING PROCESSES EXCEPT DRARIRA COMMANDER?");
            Localization.Add("processeskillmbox",   "DO YOU REALLY WANT TO KILL ALL RUNNING PROCESSES?");
            Localization.Add("processescontextkill", "Kill");
            Localization.Add("processescontextrestart", "Restart");
            
            Localization.Add("headerftpname",       "Name");
            Localization.Add("headerftpsize",       "Size");
            Localization.Add("headerftpcreated",    "Created");
            Localization.Add("headerftprights",     "Rights");
            Localization.Add("headerftpowner",      "Owner/group");
            Localization.Add("ftpnofreeconnections", "No free connections. Disconnect from some server");
            Localization.Add("ftpconnecting",       "Connecting...");
            Localization.Add("ftpcouldnotconnect",  "There is a problem with connecting. Are you using right server and port?");
            Localization.Add("ftpchangingdirectory", "Changing directory...");
            Localization.Add("ftplisting",          "Listing the directory items...");
            Localization.Add("ftpenternewfilename",   "Fill in a new file/directory name");
            Localization.Add("ftpupload", "Uploading...");
            Localization.Add("ftpdownload", "Downloading...");
            Localization.Add("ftpfirstconnecting", "From:");
            Localization.Add("ftpsecondconnecting", "To:");
            Localization.Add("ftpdelete", "Deleting...");
            Localization.Add("ftpcreatedir", "Creating directory...");
            
            // A single entry that holds six labels separated by '|'.
            Localization.Add("newprocessformpriorities", "Real-time|High|Above normal|Normal|Low|IDLE");
            
            // Get all common strings from a language file; they replace the defaults above.
            if (xmlLanguage != null)
            {
                // Each child of the first common element sets the entry named after the element,
                // using its first attribute. Keys not listed above are added as well.
                foreach (System.Xml.XmlNode node in xmlLanguage.GetElementsByTagName("common")[0].ChildNodes)
                {
                    Localization[node.Name] = node.Attributes[0].Value;
                }
            }
        }

        /// <summary>
        /// Loaded in Init and kept until Close, which changes the trees in place before saving
        /// them.
        /// </summary>
        static System.Xml.XmlDataDocument xmlSettings;
        /// <summary>
        /// Null means the built-in texts are in use: the Localize methods do nothing and
        /// LocalizationInit keeps its defaults.
        /// </summary>
        static System.Xml.XmlDataDocument xmlLanguage = null;
        static System.Xml.XmlDataDocument xmlAdditional;

        /// <summary>
        /// Assigning this property reloads the language document and immediately re-localizes every
        /// open form.
        /// </summary>
        public static string Language
        {
            get { return _language; }
            set 
            {
                _language = value;

                LoadLanguage();

                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    Localize(form);
                }

            }
        }
        /// <summary>
        /// "default", in any letter case, clears the document. Any other value is looked up by
        /// label in the language folder.
        /// </summary>
        static void LoadLanguage()
        {
            if (Language.ToLower() == "default")
            {
                xmlLanguage = null;
                return;
            }
            string language =  LanguageToFileName(Language);
            // When no file has that label, or the file is gone, xmlLanguage keeps the document it
            // already had.
            if (language != "")
            {
                language = Path.Combine(LanguageDirPath, language);
                if (File.Exists(language))
                {
                    xmlLanguage = new System.Xml.XmlDataDocument();
                    xmlLanguage.Load(language);
                }
            }
        }// LoadLanguage()

        /// <summary>
        /// Each child element names a top-level item of the menu strip. The item's text is set, and
        /// its sub-items are then handled by the other overload.
        /// </summary>
        private static void SetMenuTexts(System.Windows.Forms.MenuStrip menuStrip, System.Xml.XmlNode xmlNode)
        {
            System.Windows.Forms.ToolStripMenuItem toolStripMenuItem;
            foreach (System.Xml.XmlNode childNode in xmlNode.ChildNodes)
            {
                toolStripMenuItem = (System.Windows.Forms.ToolStripMenuItem)menuStrip.
                    Items[childNode.Name];
                toolStripMenuItem.Text = childNode.Attributes["text"].Value;
                SetMenuTexts(toolStripMenuItem, childNode);
            }
        }// SetMenuTexts()

        /// <summary>
        /// Walks drop-down items by element name. It recurses only into items that themselves have
        /// drop-down items.
        /// </summary>
        private static void SetMenuTexts(System.Windows.Forms.ToolStripMenuItem toolStripMenuItem, System.Xml.XmlNode xmlNode)
        {
            System.Windows.Forms.ToolStripMenuItem stripMenuItem;
            foreach (System.Xml.XmlNode childNode in xmlNode.ChildNodes)
            {
                stripMenuItem = (System.Windows.Forms.ToolStripMenuItem)toolStripMenuItem.
                    DropDownItems[childNode.Name];
                stripMenuItem.Text = childNode.Attributes["text"].Value;
                if (stripMenuItem.DropDownItems.Count > 0)
                {
                    SetMenuTexts(stripMenuItem, childNode);
                }
            }
        }// SetMenuTexts()
        
        
        /// <summary>
        /// Init assigns the backing field directly, so the event is raised only by later
        /// assignments through this setter.
        /// </summary>
        public static Color NormalItemColor 
        {
            get { return _normalItemColor; }
            set
            {
                _normalItemColor = value;
                // Raising the event with no subscriber throws, and Init clears all subscribers;
                // Close saves the colour to the application settings.
                NormalItemColorChanged(value);
                
            }
        }

        /// <summary>
        /// Unlike NormalItemColor, the font is saved to the application settings at once, not in
        /// Close.
        /// </summary>
        public static Font NormalItemFont
        {
            get { return _normalItemFont; }
            set
            {
                // The chained assignment stores the same value in both the backing field and the
                // application settings.
                _normalItemFont = Properties.Settings.Default.NormalItemFont = value;
                Properties.Settings.Default.Save();
                NormalItemFontChanged(value);
            }
        }



    }// Settings class
}
