/*
 * Drives the file panels through their key, mouse and label-edit handlers on real folders, and
 * checks both the disk and the listed rows. xUnit builds a new instance for every test, so the
 * constructor makes two new folders under app.Root and points both panels at them in Standard
 * mode. Tests then write files, call Refresh so the listings see them, select rows with app.Select
 * and send keys with app.Key or app.KeyUp. Handlers that raise dialogs run through app.Run with
 * Answer values in the order the dialogs are expected, and the texts it returns are checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VelreVel;
using Xunit;

/// <summary>
/// Jobs of a panel in Standard mode, each on folders of its own, through the Panel's key handlers.
/// </summary>
[Collection("app")]
public class LocalTests
{
    /// <summary>
    /// The App is the fixture of the "app" collection and is shared with SettingsTests; xUnit runs
    /// the classes of one collection one after another, never in parallel, so static settings
    /// changed here must be put back.
    /// </summary>
    readonly App app;
    readonly string left, right;
    readonly ListView leftList;

    public LocalTests(App app)
    {
        this.app = app;
        left = Folder();
        right = Folder();
        // leftList is the ListView the left panel fills; most tests work on it alone.
        leftList = app.Form.LeftList;
        Go(left, right);
    }

    string Folder()
    {
        // The name is the first 8 of the 32 hex digits of a new GUID, so folders of different
        // tests do not meet under app.Root.
        string path = Path.Combine(app.Root, Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(path);
        return path;
    }

    void Go(string leftPath, string rightPath)
    {
        // Setting path makes the panel list that folder, which
        // CopyAndMoveIntoTheSameFolderAreRefused relies on when it finds f.txt with no Refresh.
        app.Do(() =>
        {
            app.LeftPanel.PathType = VelreVel.Panel.TPathType.Standard;
            app.RightPanel.PathType = VelreVel.Panel.TPathType.Standard;
            app.LeftPanel.path = leftPath;
            app.RightPanel.path = rightPath;
        });
    }

    void Refresh()
    {
        // Files written after the panels were pointed at their folders are not listed until this
        // reloads them.
        app.Do(() => { app.LeftPanel.Refresh(); app.RightPanel.Refresh(); });
    }

    [Fact]
    public void StartListsTheFoldersOfTheSettings()
    {
        Assert.Equal(new[] { "..", "folder", "file.txt" }, app.StartLeft);
        Assert.Equal(new[] { ".." }, app.StartRight);
        Assert.Equal(new[] { "Name", "Size", "Description" }, app.StartColumns);
        // One button per drive is expected beside the list, found among leftList's parent's
        // controls by a DriveInfo Tag.
        Assert.Equal(DriveInfo.GetDrives().Length,
            app.Get(() => leftList.Parent.Controls.OfType<Button>().Count(b => b.Tag is DriveInfo)));
    }

    [Fact]
    public void EnterEntersAFolderAndBackspaceOrUpRowReturnFocusingIt()
    {
        Directory.CreateDirectory(Path.Combine(left, "sub"));
        File.WriteAllText(Path.Combine(left, "sub", "inner.txt"), "x");
        Refresh();

        app.Select(leftList, "sub");
        app.Key(leftList, Keys.Return);
        Assert.Equal(Path.Combine(left, "sub"), app.LeftPanel.path);
        Assert.Equal(new[] { "..", "inner.txt" }, app.Names(leftList));

        app.Key(leftList, Keys.Back);
        Assert.Equal(left, app.LeftPanel.path);
        // After going up, the row of the folder just left is focused, here sub.
        Assert.Equal("sub", app.Get(() => leftList.FocusedItem.Text));

        app.Key(leftList, Keys.Return);
        // Home focuses the .. row, and Return on it goes up like Backspace.
        app.Key(leftList, Keys.Home);
        app.Key(leftList, Keys.Return);
        Assert.Equal(left, app.LeftPanel.path);

        // Back() goes from left down to sub, so it returns to the folder shown before, not to the
        // parent.
        app.Do(() => app.LeftPanel.Back());
        Assert.Equal(Path.Combine(left, "sub"), app.LeftPanel.path);

        // Nothing is above a root.
        string root = Path.GetPathRoot(left);
        app.Do(() => app.LeftPanel.path = root);
        app.Key(leftList, Keys.Back);
        Assert.Equal(root, app.LeftPanel.path);
    }

    [Fact]
    public void HomeAndEndFocusTheFirstAndTheLastRow()
    {
        File.WriteAllText(Path.Combine(left, "a.txt"), "a");
        File.WriteAllText(Path.Combine(left, "b.txt"), "b");
        Refresh();

        // The .. row counts as the first row, so End reaches b.txt and Home reaches .., with the
        // files in name order.
        app.Key(leftList, Keys.End);
        Assert.Equal("b.txt", app.Get(() => leftList.FocusedItem.Text));
        app.Key(leftList, Keys.Home);
        Assert.Equal("..", app.Get(() => leftList.FocusedItem.Text));
    }

    [Fact]
    public void PathBoxGoesToATypedPathAndRefusesAWrongOne()
    {
        // pathTextBox is the panel's private text box; Return on KeyUp makes the panel go to the
        // typed path.
        TextBox box = (TextBox)App.Private(app.LeftPanel, "pathTextBox");
        app.Do(() => box.Text = right);
        app.KeyUp(box, Keys.Return);
        Assert.Equal(right, app.LeftPanel.path);

        app.Do(() => box.Text = Path.Combine(right, "missing"));
        // The wrong path raises a message box, so the handler runs through app.Run, which answers
        // it with OK; path stays on right.
        var seen = app.Run(() => App.Private(box, "OnKeyUp", new KeyEventArgs(Keys.Return)), new Answer("OK"));
        Assert.Contains("Given path is invalid", seen);
        Assert.Equal(right, app.LeftPanel.path);
    }

    [Fact]
    public void StatusLineCountsTheSelectionAndTheTotals()
    {
        File.WriteAllText(Path.Combine(left, "a.txt"), "123456");
        File.WriteAllText(Path.Combine(left, "b.txt"), "1234567890");
        Directory.CreateDirectory(Path.Combine(left, "d"));
        Refresh();

        app.Select(leftList, "a.txt");
        ToolStripLabel status = (ToolStripLabel)App.Private(app.LeftPanel, "tsl");
        // a.txt holds 6 bytes and b.txt 10, so 16 in all: with a.txt alone selected the line reads
        // 6/16 bytes in 1 of 2 files and 0 of the 1 folder d.
        Assert.Equal("6/16 in 1/2 files; 0/1 folders", app.Get(() => status.Text));
        app.Select(leftList, "a.txt", "d");
        // Adding d raises the folders to 1/1 and leaves the bytes at 6.
        Assert.Equal("6/16 in 1/2 files; 1/1 folders", app.Get(() => status.Text));
    }

    [Fact]
    public void ColumnClicksSortBothWaysAlsoAfterAnotherMode()
    {
        File.WriteAllText(Path.Combine(left, "a.txt"), new string('a', 100));
        File.WriteAllText(Path.Combine(left, "b.txt"), "b");
        Directory.CreateDirectory(Path.Combine(left, "c"));
        Refresh();

        // Column 1 is Size: the first click puts the folder c ahead of the files and b.txt of 1
        // byte before a.txt of 100; .. stays on top.
        app.Do(() => App.Private(leftList, "OnColumnClick", new ColumnClickEventArgs(1)));
        Assert.Equal(new[] { "..", "c", "b.txt", "a.txt" }, app.Names(leftList));
        // A second click on the same column reverses it: largest file first and the folder c last.
        app.Do(() => App.Private(leftList, "OnColumnClick", new ColumnClickEventArgs(1)));
        Assert.Equal(new[] { "..", "a.txt", "b.txt", "c" }, app.Names(leftList));
        Assert.Equal("100 B", app.Cell(leftList, "a.txt", 1));

        app.Do(() => app.LeftPanel.PathType = VelreVel.Panel.TPathType.Indexes);
        Go(left, right);
        // After the switch to Indexes mode and back, two clicks on Name, column 0, still sort,
        // giving c, b.txt, a.txt.
        app.Do(() => App.Private(leftList, "OnColumnClick", new ColumnClickEventArgs(0)));
        app.Do(() => App.Private(leftList, "OnColumnClick", new ColumnClickEventArgs(0)));
        Assert.Equal(new[] { "..", "c", "b.txt", "a.txt" }, app.Names(leftList));

        // Description: the folder's row has none, and sorts before the files, then after them.
        app.Do(() => App.Private(leftList, "OnColumnClick", new ColumnClickEventArgs(2)));
        Assert.Equal(new[] { "..", "c", "b.txt", "a.txt" }, app.Names(leftList));
        Assert.Equal("", app.Cell(leftList, "c", 2));
        app.Do(() => App.Private(leftList, "OnColumnClick", new ColumnClickEventArgs(2)));
        Assert.Equal(new[] { "..", "b.txt", "a.txt", "c" }, app.Names(leftList));

        // Sorting directories as files, by name.
        try
        {
            // Settings is static and shared, so the setting is put back in finally even if the
            // assert fails.
            Settings.SortDirectoriesAsFiles = true;
            // With SortDirectoriesAsFiles, a click on Name puts c among the files by name, after
            // b.txt.
            app.Do(() => App.Private(leftList, "OnColumnClick", new ColumnClickEventArgs(0)));
            Assert.Equal(new[] { "..", "a.txt", "b.txt", "c" }, app.Names(leftList));
        }
        finally
        {
            Settings.SortDirectoriesAsFiles = false;
        }
    }

    [Fact]
    public void F5CopiesFilesAndFoldersAndAsksBeforeOverwriting()
    {
        File.WriteAllText(Path.Combine(left, "f.txt"), "new");
        Directory.CreateDirectory(Path.Combine(left, "d", "e"));
        File.WriteAllText(Path.Combine(left, "d", "e", "inner.txt"), "inner");
        File.WriteAllText(Path.Combine(right, "f.txt"), "old");
        Refresh();

        app.Select(leftList, "f.txt", "d");
        // d holds a subfolder e with a file and f.txt clashes with the older one in right: No
        // keeps the old f.txt but still copies the whole tree of d, and the right list shows both.
        app.Key(leftList, Keys.F5, new Answer("No"));
        Assert.Equal("old", File.ReadAllText(Path.Combine(right, "f.txt")));
        Assert.Equal("inner", File.ReadAllText(Path.Combine(right, "d", "e", "inner.txt")));
        Assert.Equal(new[] { "..", "d", "f.txt" }, app.Names(app.Form.RightList));

        app.Select(leftList, "f.txt");
        // Yes overwrites, and copying leaves the source as it was.
        app.Key(leftList, Keys.F5, new Answer("Yes"));
        Assert.Equal("new", File.ReadAllText(Path.Combine(right, "f.txt")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(left, "f.txt")));
    }

    [Fact]
    public void CopyAndMoveIntoTheSameFolderAreRefused()
    {
        File.WriteAllText(Path.Combine(left, "f.txt"), "f");
        Go(left, left);

        app.Select(leftList, "f.txt");
        // Both panels show left, so F5 and F6 each raise the same message, answered with OK, and
        // neither copies nor moves: left still holds only f.txt.
        Assert.Contains("The source path and the destination is the same!", app.Run(() => App.Private(leftList, "OnKeyDown", new KeyEventArgs(Keys.F5)), new Answer("OK")));
        Assert.Contains("The source path and the destination is the same!", app.Run(() => App.Private(leftList, "OnKeyDown", new KeyEventArgs(Keys.F6)), new Answer("OK")));
        Assert.Equal(new[] { "f.txt" }, Directory.GetFiles(left).Select(Path.GetFileName));
    }

    [Fact]
    public void F6MovesAndCtrlF6MovesUnderTheGivenName()
    {
        File.WriteAllText(Path.Combine(left, "f.txt"), "f");
        File.WriteAllText(Path.Combine(left, "g.txt"), "g");
        File.WriteAllText(Path.Combine(left, "kept.txt"), "left");
        File.WriteAllText(Path.Combine(right, "kept.txt"), "right");
        Refresh();

        app.Select(leftList, "f.txt", "kept.txt");
        // No to the clash on kept.txt leaves both kept.txt files as they were while f.txt is
        // moved.
        app.Key(leftList, Keys.F6, new Answer("No"));
        Assert.Equal("f", File.ReadAllText(Path.Combine(right, "f.txt")));
        Assert.Equal("left", File.ReadAllText(Path.Combine(left, "kept.txt")));
        Assert.Equal("right", File.ReadAllText(Path.Combine(right, "kept.txt")));
        Assert.Equal(new[] { "..", "g.txt", "kept.txt" }, app.Names(leftList));

        app.Select(leftList, "g.txt");
        // Ctrl+F6 asks for a destination name; the Answer fills destinationTextBox with h.txt
        // before OK, so g.txt arrives in right as h.txt and leaves left.
        app.Key(leftList, Keys.F6 | Keys.Control, new Answer("OK", "destinationTextBox", "h.txt"));
        Assert.Equal("g", File.ReadAllText(Path.Combine(right, "h.txt")));
        Assert.False(File.Exists(Path.Combine(left, "g.txt")));
        Assert.Contains("h.txt", app.Names(app.Form.RightList));
    }

    [Fact]
    public void F7MakesAFolderAndRefusesAnEmptyName()
    {
        // Three dialogs in order: the name box with an empty TextBox, the error it raises, then
        // the name box again with made.
        var seen = app.Run(() => App.Private(leftList, "OnKeyDown", new KeyEventArgs(Keys.F7)),
            new Answer("OK", "TextBox", ""), new Answer("OK"), new Answer("OK", "TextBox", "made"));
        Assert.Contains("You must enter some text!", seen);
        Assert.True(Directory.Exists(Path.Combine(left, "made")));
        Assert.Equal(new[] { "..", "made" }, app.Names(leftList));
    }

    [Fact]
    public void DeleteAsksThenDeletesOneOrSeveral()
    {
        File.WriteAllText(Path.Combine(left, "a.txt"), "a");
        File.WriteAllText(Path.Combine(left, "b.txt"), "b");
        Directory.CreateDirectory(Path.Combine(left, "d", "e"));
        Refresh();

        app.Select(leftList, "a.txt");
        // Delete acts on KeyUp and asks first: No keeps a.txt, Yes removes it.
        app.KeyUp(leftList, Keys.Delete, new Answer("No"));
        Assert.True(File.Exists(Path.Combine(left, "a.txt")));
        app.KeyUp(leftList, Keys.Delete, new Answer("Yes"));
        Assert.False(File.Exists(Path.Combine(left, "a.txt")));

        app.Select(leftList, "b.txt", "d");
        // One Yes deletes both b.txt and the folder d with its subfolder e.
        var seen = app.Run(() => App.Private(leftList, "OnKeyUp", new KeyEventArgs(Keys.Delete)), new Answer("Yes"));
        Assert.Contains("Are sure with deleting?", seen);
        Assert.Empty(Directory.GetFileSystemEntries(left));
        Assert.Equal(new[] { ".." }, app.Names(leftList));
    }

    [Fact]
    public void RenamingInPlaceRenamesAndRefusesAnEmptyNameOrAClash()
    {
        File.WriteAllText(Path.Combine(left, "a.txt"), "a");
        File.WriteAllText(Path.Combine(left, "b.txt"), "b");
        Directory.CreateDirectory(Path.Combine(left, "d"));
        Refresh();
        // OnAfterLabelEdit takes a row index, and renames and reloads move rows, so each index is
        // looked up by text when needed.
        Func<string, int> index = name => app.Get(() => leftList.Items.Cast<ListViewItem>().First(i => i.Text == name).Index);

        // An edit with a new text renames on disk, here the folder d to e, with no question.
        app.Do(() => App.Private(leftList, "OnAfterLabelEdit", new LabelEditEventArgs(index("d"), "e")));
        Assert.True(Directory.Exists(Path.Combine(left, "e")));

        LabelEditEventArgs empty = new LabelEditEventArgs(index("a.txt"), "");
        // An empty name raises a message, answered with OK, and the edit is cancelled through
        // CancelEdit.
        app.Run(() => App.Private(leftList, "OnAfterLabelEdit", empty), new Answer("OK"));
        Assert.True(empty.CancelEdit);

        // Renaming a.txt to the existing b.txt asks first: No leaves b.txt with its own content,
        // Yes replaces it with a.txt's.
        app.Run(() => App.Private(leftList, "OnAfterLabelEdit", new LabelEditEventArgs(index("a.txt"), "b.txt")), new Answer("No"));
        Assert.Equal("b", File.ReadAllText(Path.Combine(left, "b.txt")));
        app.Run(() => App.Private(leftList, "OnAfterLabelEdit", new LabelEditEventArgs(index("a.txt"), "b.txt")), new Answer("Yes"));
        Assert.Equal("a", File.ReadAllText(Path.Combine(left, "b.txt")));
        Assert.Equal(new[] { "..", "e", "b.txt" }, app.Names(leftList));
    }

    [Fact]
    public void ShiftF4CreatesAndListsAFile()
    {
        // Mono refuses to shell-open the new document here; the file is made and listed before.
        Record.Exception(() => app.Key(leftList, Keys.F4 | Keys.Shift, new Answer("OK", "TextBox", "new.txt")));
        Assert.True(File.Exists(Path.Combine(left, "new.txt")));
        Assert.Contains("new.txt", app.Names(leftList));
    }

    [Fact]
    public void F4HandsTheSelectedFilesToNotepad()
    {
        File.WriteAllText(Path.Combine(left, "a.txt"), "a");
        Refresh();
        // stubs lies five levels above App.Output; putting it first on PATH, with the ':'
        // separator, makes a notepad there found first.
        string stubs = Path.GetFullPath(Path.Combine(App.Output, "../../../../../stubs"));
        Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        Environment.SetEnvironmentVariable("TMPDIR", left);

        app.Select(leftList, "a.txt");
        app.Key(leftList, Keys.F4);
        string log = Path.Combine(left, "notepad.log");
        // The log may appear after F4 returns, so it is polled up to 100 times, 100 ms apart,
        // before the assert.
        for (int i = 0; i < 100 && !File.Exists(log); i++) Thread.Sleep(100);
        Assert.Contains(Path.Combine(left, "a.txt"), File.ReadAllText(log));
    }

    [Fact]
    public void ViewMenuSetsTheViewOfTheActivePanel()
    {
        // The View menu acts on the active panel, here the left one.
        app.Click("listToolStripMenuItem");
        Assert.Equal(View.List, app.Get(() => leftList.View));
        app.Click("detailsToolStripMenuItem");
        Assert.Equal(View.Details, app.Get(() => leftList.View));
    }

    [Fact]
    public void HiddenFilesAreListedOnlyWhenTheSettingsSaySo()
    {
        File.WriteAllText(Path.Combine(left, ".dot"), "x");
        Refresh();
        Assert.Equal(new[] { ".." }, app.Names(leftList));
        // ShowHiddenFiles is on only around one Refresh inside a single app.Do, so it is false
        // again before anything else runs while the listing keeps .dot.
        app.Do(() => { Settings.ShowHiddenFiles = true; app.LeftPanel.Refresh(); Settings.ShowHiddenFiles = false; });
        Assert.Equal(new[] { "..", ".dot" }, app.Names(leftList));
    }
}
