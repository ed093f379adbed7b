/*
 * Checks that choices made in the settings, language, colour and favourites dialogs reach the
 * static Settings, the open forms and the files written when Settings.Close runs. Dialogs are
 * opened from main menu items through app.Click or app.Run, with Answer values that set named
 * controls and press named buttons in order. Saved reads the stored application settings, and the
 * tests also read settings.xml and additional.xml under App.Startup. Each test puts back in
 * finally what it changed, because the App and Settings are shared with LocalTests.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using VelreVel;
using Xunit;

[Collection("app")]
public class SettingsTests
{
    readonly App app;

    public SettingsTests(App app)
    {
        this.app = app;
    }

    static object Saved(string name)
    {
        // Reads a stored value by name through the static Default instance of
        // VelreVel.Properties.Settings, found by reflection on the application's assembly.
        return ((ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("VelreVel.Properties.Settings")
            .GetProperty("Default").GetValue(null))[name];
    }

    ToolStripItemCollection FavouritesMenu
    {
        // Favourites also appear in the separate favouritesMenuStrip, which the tests check too.
        get { return ((ToolStripMenuItem)app.Form.MainMenuStrip.Items["favouritesToolStripMenuItem"]).DropDownItems; }
    }

    [Fact]
    public void SettingsDialogAppliesItsChoicesWhichAreKeptForTheNextStart()
    {
        try
        {
            // The first Answer sets two check boxes and presses Použít, so the dialog stays open;
            // the second sets one more and closes with OK.
            app.Click("settingsToolStripMenuItem", new Answer("Použít", "showHidden", true, "showIcons", false),
                new Answer("OK", "sortDirectoriesAsFiles", true));
            Assert.True(Settings.ShowHiddenFiles && Settings.SortDirectoriesAsFiles && !Settings.ShowIcons);

            // Settings.Close writes the choices; Language is expected to stay czech, the language
            // in use.
            app.Do(() => Settings.Close());
            Assert.Equal(true, Saved("ShowHidden"));
            Assert.Equal(true, Saved("SortDirectoriesAsFiles"));
            Assert.Equal(false, Saved("ShowIcons"));
            Assert.Equal("czech", Saved("Language"));
        }
        finally
        {
            app.Do(() => { Settings.ShowHiddenFiles = Settings.SortDirectoriesAsFiles = false; Settings.ShowIcons = true; });
        }
    }

    [Fact]
    public void LanguageFileLocalizesTheOpenFormsAndALanguageWithNoFileChangesNothing()
    {
        Func<string> fileMenu = () => app.Get(() => app.Form.MainMenuStrip.Items["fileToolStripMenuItem"].Text);
        Assert.Equal("Soubor", fileMenu());
        Assert.Equal("Oblíbené", app.Get(() => app.Form.MainMenuStrip.Items["favouritesToolStripMenuItem"].Text));
        app.Click("ftpConnectionsToolStripMenuItem", new Answer("Zavřít"));

        // klingon has no language file, so the texts stay Czech; going to Default and back to
        // czech also ends in Czech.
        app.Do(() => Settings.Language = "klingon");
        Assert.Equal("Soubor", fileMenu());
        app.Do(() => { Settings.Language = "Default"; Settings.Language = "czech"; });
        Assert.Equal("Soubor", fileMenu());

        // The language file's common entries replace the built-in English texts.
        app.Do(() =>
        {
            // Switching the right panel to Indexes and back rebuilds its columns, so the first
            // header shows Název.
            app.RightPanel.PathType = VelreVel.Panel.TPathType.Indexes;
            app.RightPanel.PathType = VelreVel.Panel.TPathType.Standard;
            app.RightPanel.path = app.Right;
        });
        Assert.Equal("Název", app.Get(() => app.Form.RightList.Columns[0].Text));
    }

    [Fact]
    public void ColoursChosenInTheDialogRepaintTheRowsOnOk()
    {
        Color odd = Settings.TheListBackgroundColorOdd, even = Settings.TheListBackgroundColorEven;
        // viewPage shows viewTabPage before a colour button is pressed; pick sets the private
        // selectedColorPanel of the form's ColorDialog before its OK, so the dialog returns that
        // colour.
        Action<Form> viewPage = form => ((TabControl)form.Controls.Find("tabControl", true)[0]).SelectedTab =
            (TabPage)form.Controls.Find("viewTabPage", true)[0];
        Func<Color, Action<Form>> pick = color => form => ((Control)typeof(ColorDialog)
            .GetField("selectedColorPanel", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(App.Private(Application.OpenForms.OfType<SettingsForm>().Single(), "colorDialog"))).BackColor = color;
        // The left panel shows app.Left so it has rows to paint.
        app.Do(() => { app.LeftPanel.PathType = VelreVel.Panel.TPathType.Standard; app.LeftPanel.path = app.Left; });
        try
        {
            app.Click("settingsToolStripMenuItem",
                new Answer("oddItemsBGColorButton") { Before = viewPage }, new Answer("OK") { Before = pick(Color.Yellow) },
                new Answer("evenItemsBGColorButton"), new Answer("OK") { Before = pick(Color.Cyan) }, new Answer("oKButton"));
            Assert.Equal(Color.Yellow.ToArgb(), Settings.TheListBackgroundColorOdd.ToArgb());
            // Row 0, the .. row, counts as even and row 1 as odd, so the first two rows read Cyan
            // then Yellow.
            Assert.Equal(new[] { Color.Cyan.ToArgb(), Color.Yellow.ToArgb() },
                app.Get(() => app.Form.LeftList.Items.Cast<ListViewItem>().Take(2).Select(i => i.BackColor.ToArgb()).ToArray()));
        }
        finally
        {
            app.Do(() =>
            {
                Settings.TheListBackgroundColorOdd = odd;
                Settings.TheListBackgroundColorEven = even;
                // The colours are restored and the rows repainted for the tests that follow.
                app.LeftPanel.Repaint();
            });
        }
    }

    [Fact]
    public void ClosingKeepsTheFolderAndTheViewOfEachPanel()
    {
        string folder = Path.Combine(app.Root, "kept");
        Directory.CreateDirectory(folder);
        app.Do(() =>
        {
            app.LeftPanel.PathType = VelreVel.Panel.TPathType.Standard;
            app.LeftPanel.path = folder;
            app.RightPanel.SetView(View.SmallIcon);
        });
        try
        {
            app.Do(() => Settings.Close());
            // settings.xml holds leftpanel and rightpanel elements whose children carry name and
            // value attributes; value returns the one with the given name.
            XElement saved = XElement.Load(Path.Combine(App.Startup, "settings.xml"));
            Func<string, string, string> value = (panel, name) => (string)saved.Element(panel).Elements()
                .Single(e => (string)e.Attribute("name") == name).Attribute("value");
            Assert.Equal(folder, value("leftpanel", "path"));
            Assert.Equal("details", value("leftpanel", "view"));
            // The right view is stored as text and read back through String2View.
            Assert.Equal(View.SmallIcon, VelreVel.Panel.String2View(value("rightpanel", "view")));
        }
        finally
        {
            app.Do(() => app.RightPanel.SetView(View.Details));
        }
    }

    [Fact]
    public void FavouritesAreAddedChosenChangedAndRemovedInBothMenus()
    {
        string first = Path.Combine(app.Root, "fav1"), second = Path.Combine(app.Root, "fav2");
        Directory.CreateDirectory(first);
        Directory.CreateDirectory(second);

        // The first Add with no label raises "Please fill in a label!", answered with OK; the
        // second fills the label and both paths.
        var seen = app.Run(() => app.Form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Last().DropDownItems["manageFavouritesToolStripMenuItem"].PerformClick(),
            new Answer("Add"), new Answer("OK"),
            new Answer("Add", "labelTextBox", "Fav", "pathTextBox", first, "secondPathTextBox", second), new Answer("Close"));
        Assert.Contains("Please fill in a label!", seen);
        Assert.Equal("Fav", app.Get(() => FavouritesMenu[0].Text));
        Assert.Equal("Fav", app.Get(() => app.Form.favouritesMenuStrip.Items[0].Text));

        // Choosing a favourite sets the left panel to its path and the right to its second path.
        app.Do(() => FavouritesMenu[0].PerformClick());
        Assert.Equal(first, app.LeftPanel.path);
        Assert.Equal(second, app.RightPanel.path);

        app.Click("manageFavouritesToolStripMenuItem",
            new Answer("Change", "favouritesListBox", 0, "labelTextBox", "Moved", "pathTextBox", second, "secondPathTextBox", ""), new Answer("Close"));
        Assert.Equal("Moved", app.Get(() => app.Form.favouritesMenuStrip.Items[0].Text));
        app.Do(() => app.Form.favouritesMenuStrip.Items[0].PerformClick());
        Assert.Equal(second, app.LeftPanel.path);
        // Close writes the favourites to additional.xml as label, path and secondpath attributes.
        app.Do(() => Settings.Close());
        Assert.Contains("label=\"Moved\" path=\"" + second + "\" secondpath=\"\"", File.ReadAllText(Path.Combine(App.Startup, "additional.xml")));

        // Remove drops entry 0 from Settings.Favourites and from both menus.
        app.Click("manageFavouritesToolStripMenuItem", new Answer("Remove", "favouritesListBox", 0), new Answer("Close"));
        Assert.Empty(Settings.Favourites);
        Assert.DoesNotContain("Moved", app.Get(() => FavouritesMenu.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
        Assert.DoesNotContain("Moved", app.Get(() => app.Form.favouritesMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
    }
}
