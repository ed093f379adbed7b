/*
 * Builds an XML index of a directory tree on a background thread while a small progress dialog
 * stays on screen. Loading the form starts Start, which writes an indexfile root carrying the
 * label, description and path. It adds directory elements recursively when asked, then the root's
 * own files, and saves the document as the first free numbered .xml file in the indexes folder
 * beside the executable. The helpers share one XmlDataDocument and reach the progress bar only
 * through Invoke, and Start closes the form the same way once the file is written.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using ExtensionStrings = VelreVel.Settings.ExtensionStrings;

namespace VelreVel
{
    public class CreatingIndexFile : Form
    {
        #region Private and readonly fields
        /// <summary>
        /// Worker that runs Start; the form is closed from this thread once the index is saved.
        /// </summary>
        System.Threading.Thread thread;
        /// <summary>
        /// Supplies the root's label and description attributes and decides whether subdirectories
        /// are indexed.
        /// </summary>
        readonly CreateIndexFileClass createIndexFileClass;
        /// <summary>
        /// Root directory to index; it is also written as the root element's path attribute.
        /// </summary>
        readonly string path;
        #endregion

        #region Constructors
        public CreatingIndexFile(CreateIndexFileClass createIndexFileClass, string path)
        {
            this.createIndexFileClass = createIndexFileClass;
            this.path = path;


            InitializeComponent();
        }
        #endregion

        #region CreatingIndexFile_Load
        private void CreatingIndexFile_Load(object sender, System.EventArgs e)
        {
            // Indexing runs off the UI thread so the dialog can paint, which is why every control
            // access from the worker goes through Invoke.
            thread = new System.Threading.Thread(new System.Threading.ThreadStart(Start));
            thread.Start();
        }

        /// <summary>
        /// Appends one directory element per subdirectory of path under xmlElement, then recurses
        /// into it and adds its files. Only the top-level call passes updateProgressBar true, so
        /// the bar's maximum is the number of top-level directories plus one, and nested calls
        /// leave the bar alone.
        /// </summary>
        private void AddDirectoriesToIndexFile(XmlDataDocument xml, XmlElement xmlElement, string path, bool updateProgressBar)
        {
            XmlElement newElement;
            XmlAttribute attribute;

            string[] dirs = Directory.GetDirectories(path);
            if (updateProgressBar) progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = dirs.Length + 1; }));

            string name;
            foreach (string dir in dirs)
            {
                name = Path.GetFileName(dir);
                newElement = xml.CreateElement("directory");
                xmlElement.AppendChild(newElement);

                attribute = xml.CreateAttribute("name");
                attribute.Value = name;
                newElement.Attributes.Append(attribute);

                attribute = xml.CreateAttribute("created");
                // DateTime.ToString() follows the current culture, so the stored creation times
                // change format with the machine's regional settings.
                attribute.Value = Directory.GetCreationTime(dir).ToString();
                newElement.Attributes.Append(attribute);

               

                // Subdirectories are appended before this directory's files, so each directory
                // element lists child directories first and then files. A directory that may not
                // be read keeps only its own element.
                try
                {
                    AddDirectoriesToIndexFile(xml, newElement, dir, false);
                    AddFilesToTheIndexFile(xml, newElement, dir);
                }
                catch (System.UnauthorizedAccessException)
                {
                }
            }
            if (updateProgressBar) progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value += 1; }));

        }

        /// <summary>
        /// Adds one file element per file directly in path, with name, creation time and size in
        /// bytes from FileInfo.Length; it does not descend into subdirectories.
        /// </summary>
        private void AddFilesToTheIndexFile(XmlDataDocument xml, XmlElement xmlElement, string path)
        {
            XmlElement newElement;
            XmlAttribute attribute;

            string name;
            foreach (string file in Directory.GetFiles(path))
            {
                name = Path.GetFileName(file);
                newElement = xml.CreateElement("file");
                xmlElement.AppendChild(newElement);

                attribute = xml.CreateAttribute("name");
                attribute.Value = name;
                newElement.Attributes.Append(attribute);

                attribute = xml.CreateAttribute("created");
                attribute.Value = File.GetCreationTime(file).ToString();
                newElement.Attributes.Append(attribute);

                attribute = xml.CreateAttribute("size");
                attribute.Value = (new FileInfo(file)).Length.ToString();
                newElement.Attributes.Append(attribute);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Without RecurseSubDirectories the index holds only the files
        /// directly in path.
        /// </summary>
        private void Start()
        {
            
            XmlDataDocument xml = new XmlDataDocument();
            XmlElement root = xml.CreateElement("indexfile");
            xml.AppendChild(root);

            XmlAttribute attribute = xml.CreateAttribute("label");
            attribute.Value = createIndexFileClass.Label;
            root.Attributes.Append(attribute);

            attribute = xml.CreateAttribute("description");
            attribute.Value = createIndexFileClass.Description;
            root.Attributes.Append(attribute);

            attribute = xml.CreateAttribute("path");
            attribute.Value = path;
            root.Attributes.Append(attribute);

            

            // Directory elements go before the root's file elements, the same order used inside
            // each directory element.
            if (createIndexFileClass.RecurseSubDirectories)
            {
                AddDirectoriesToIndexFile(xml, root, path, true);
            }
            AddFilesToTheIndexFile(xml, root, path);
            // Picks the lowest number with no existing file, so if 0.xml and 1.xml are present the
            // index is saved as 2.xml.
            int name = 0;
            string indexesDir = Path.Combine(Application.StartupPath, "indexes");
            while (File.Exists(Path.Combine(indexesDir, name.ToString() + ".xml")))
            {
                name++;
            }
            xml.Save(Path.Combine(indexesDir, name.ToString() + ".xml"));
            // Close must run on the UI thread, so it is marshalled through Invoke from the worker.
            this.Invoke(new MethodInvoker(Close));
        }
        #endregion

        

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never creates components, so it stays null and only base
            // disposal runs.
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
            this.creatingLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.cancelButton = new System.Windows.Forms.Button();
            this.addingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // creatingLabel
            // 
            this.creatingLabel.AutoSize = true;
            this.creatingLabel.Location = new System.Drawing.Point(13, 13);
            this.creatingLabel.Name = "creatingLabel";
            this.creatingLabel.Size = new System.Drawing.Size(55, 13);
            this.creatingLabel.TabIndex = 0;
            this.creatingLabel.Text = "Creating...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(16, 46);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(212, 23);
            this.progressBar.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(79, 75);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // addingLabel
            // 
            this.addingLabel.AutoSize = true;
            this.addingLabel.Location = new System.Drawing.Point(13, 30);
            this.addingLabel.Name = "addingLabel";
            this.addingLabel.Size = new System.Drawing.Size(0, 13);
            this.addingLabel.TabIndex = 3;
            // 
            // CreatingIndexFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 104);
            this.Controls.Add(this.addingLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.creatingLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CreatingIndexFile";
            this.ShowInTaskbar = false;
            this.Text = "Creating index file...";
            this.Load += new System.EventHandler(this.CreatingIndexFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IContainer components;
        private Label creatingLabel;
        private ProgressBar progressBar;
        private Button cancelButton;
        private Label addingLabel;
    }
}
