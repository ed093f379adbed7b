/*
 * Checks the index files made from the left panel's folder: their XML content, that none is made
 * on cancel, what an unreadable folder gives, and the list that shows the indexes. Before each
 * test, the constructor builds a small tree, empties the indexes folder and opens the tree after
 * App's left folder, so Back has a folder to return to. Create clicks the menu, answers the dialog
 * and loads the one new file. Names flattens the elements of an index into a string for compact
 * asserts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using VelreVel;
using Xunit;

[Collection("app")]
public class IndexTests
{
    readonly App app;
    readonly string tree;
    /// <summary>
    /// Index files are written to the indexes folder under App.Startup.
    /// </summary>
    readonly string indexes = Path.Combine(App.Startup, "indexes");

    public IndexTests(App app)
    {
        this.app = app;
        tree = Path.Combine(app.Root, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(tree, "sub", "deeper"));
        // Contents of 1, 2 and 3 characters give each file a different size in the index.
        File.WriteAllText(Path.Combine(tree, "top.txt"), "1");
        File.WriteAllText(Path.Combine(tree, "sub", "s.txt"), "22");
        File.WriteAllText(Path.Combine(tree, "sub", "deeper", "d.txt"), "333");
        foreach (string file in Directory.GetFiles(indexes)) File.Delete(file);
        app.Do(() =>
        {
            app.LeftPanel.PathType = VelreVel.Panel.TPathType.Standard;
            // Opening app.Left before the tree puts it in the panel's history for the Back test.
            app.LeftPanel.path = app.Left;
            app.LeftPanel.path = tree;
        });
    }

    XElement Create(string label, bool recurse)
    {
        int before = Directory.GetFiles(indexes).Length;
        app.Click("createIndexFileToolStripMenuItem", new Answer("OK", "labelTextBox", label,
            "descriptionTextBox", label + " description", "recurseCheckBox", recurse));
        Assert.Equal(before + 1, Directory.GetFiles(indexes).Length);
        // Files are numbered from 0, so with no index yet the new one is 0.xml, then 1.xml.
        return XElement.Load(Path.Combine(indexes, before + ".xml"));
    }

    static string Names(XElement element)
    {
        // Each element becomes kind:name, with =size when the element has a size and its children
        // in brackets, e.g. "directory:sub(file:s.txt=2)".
        return string.Join(" ", element.Elements().Select(e => e.Name.LocalName + ":" + (string)e.Attribute("name")
            + (e.Attribute("size") == null ? "" : "=" + (string)e.Attribute("size"))
            + (e.HasElements ? "(" + Names(e) + ")" : "")));
    }

    [Fact]
    public void CreatesIndexFilesWithAndWithoutSubfoldersAndNoneOnCancel()
    {
        XElement recursive = Create("Deep", true);
        Assert.Equal("Deep", (string)recursive.Attribute("label"));
        Assert.Equal("Deep description", (string)recursive.Attribute("description"));
        Assert.Equal(tree, (string)recursive.Attribute("path"));
        Assert.Equal("directory:sub(directory:deeper(file:d.txt=3) file:s.txt=2) file:top.txt=1", Names(recursive));
        Assert.All(recursive.Descendants(), e => Assert.NotNull(e.Attribute("created")));

        // Without recursion only the top-level file is listed, with no folders at all.
        Assert.Equal("file:top.txt=1", Names(Create("Flat", false)));

        app.Click("createIndexFileToolStripMenuItem", new Answer("Cancel"));
        // Cancel adds no third file.
        Assert.Equal(2, Directory.GetFiles(indexes).Length);
    }

    [DllImport("libc")]
    static extern uint geteuid();

    [DllImport("libc")]
    static extern int seteuid(uint euid);

    static void Run(string command, string arguments)
    {
        Process.Start(command, arguments).WaitForExit();
    }

    /// <summary>
    /// Root may read any folder, so the index is made as another user when the tests run as root;
    /// meanwhile a control touched from another thread throws.
    /// </summary>
    [Fact]
    public void AFolderThatMayNotBeReadKeepsOnlyItsName()
    {
        string closed = Path.Combine(tree, "closed");
        Directory.CreateDirectory(closed);
        File.WriteAllText(Path.Combine(closed, "inside.txt"), "x");
        // chmod 000 bars reading the closed folder, and the indexes folder is opened to everyone
        // so that a non-root user can write the index.
        Run("chmod", "000 " + closed);
        Run("chmod", "777 " + indexes);
        bool root = geteuid() == 0;
        Control.CheckForIllegalCrossThreadCalls = true;
        // seteuid changes only the effective user, so the test can switch back to 0 afterwards.
        if (root) seteuid(65534);
        XElement index;
        try
        {
            index = Create("Closed", true);
        }
        finally
        {
            if (root) seteuid(0);
            Control.CheckForIllegalCrossThreadCalls = false;
            // 755 restores access to the folder so that later cleanup can delete it.
            Run("chmod", "755 " + closed);
        }
        // The unreadable folder keeps its element but gets no children, so inside.txt is never
        // listed.
        Assert.Equal("", Names(index.Elements().Single(e => (string)e.Attribute("name") == "closed")));
        Assert.Equal("directory:deeper(file:d.txt=3) file:s.txt=2", Names(index.Elements().Single(e => (string)e.Attribute("name") == "sub")));
        Assert.Equal(new[] { "top.txt" }, index.Elements("file").Select(e => (string)e.Attribute("name")));
    }

    [Fact]
    public void IndexListShowsEachFileAndBackReturnsToTheFolder()
    {
        Create("Deep", true);
        Create("Flat", false);
        ListView list = app.Form.LeftList;

        app.Click("indexFilesToolStripMenuItem");
        Assert.Equal(new[] { "Deep", "Flat" }, app.Names(list).OrderBy(n => n));
        // Column 1 shows the creation date, which is today's short date.
        Assert.Equal(DateTime.Now.ToShortDateString(), app.Cell(list, "Deep", 1));
        // The tooltip joins the description and the source folder with a newline.
        Assert.Equal("Flat description\nFrom: " + tree,
            app.Get(() => list.Items.Cast<ListViewItem>().First(i => i.Text == "Flat").ToolTipText));

        app.Do(() => app.LeftPanel.Back());
        Assert.Equal(app.Left, app.LeftPanel.path);
        // Back leaves the index list for the folder that was open before it; App supplies that
        // folder's contents.
        Assert.Equal(new[] { "..", "folder", "file.txt" }, app.Names(list));
    }
}
