using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
        return ((ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("VelreVel.Properties.Settings")
            .GetProperty("Default").GetValue(null))[name];
    }

    ToolStripItemCollection FavouritesMenu
    {
        get { return ((ToolStripMenuItem)app.Form.MainMenuStrip.Items["favouritesToolStripMenuItem"]).DropDownItems; }
    }

    [Fact]
    public void SettingsDialogAppliesItsChoicesWhichAreKeptForTheNextStart()
    {
        try
        {
            app.Click("settingsToolStripMenuItem", new Answer("Použít", "showHidden", true, "showIcons", false),
                new Answer("OK", "sortDirectoriesAsFiles", true));
            Assert.True(Settings.ShowHiddenFiles && Settings.SortDirectoriesAsFiles && !Settings.ShowIcons);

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

        app.Do(() => Settings.Language = "klingon");
        Assert.Equal("Soubor", fileMenu());
        app.Do(() => { Settings.Language = "Default"; Settings.Language = "czech"; });
        Assert.Equal("Soubor", fileMenu());
    }

    [Fact]
    public void FavouritesAreAddedChosenChangedAndRemovedInBothMenus()
    {
        string first = Path.Combine(app.Root, "fav1"), second = Path.Combine(app.Root, "fav2");
        Directory.CreateDirectory(first);
        Directory.CreateDirectory(second);

        var seen = app.Run(() => app.Form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Last().DropDownItems["manageFavouritesToolStripMenuItem"].PerformClick(),
            new Answer("Add"), new Answer("OK"),
            new Answer("Add", "labelTextBox", "Fav", "pathTextBox", first, "secondPathTextBox", second), new Answer("Close"));
        Assert.Contains("Please fill in a label!", seen);
        Assert.Equal("Fav", app.Get(() => FavouritesMenu[0].Text));
        Assert.Equal("Fav", app.Get(() => app.Form.favouritesMenuStrip.Items[0].Text));

        app.Do(() => FavouritesMenu[0].PerformClick());
        Assert.Equal(first, app.LeftPanel.path);
        Assert.Equal(second, app.RightPanel.path);

        app.Click("manageFavouritesToolStripMenuItem",
            new Answer("Change", "favouritesListBox", 0, "labelTextBox", "Moved", "pathTextBox", second, "secondPathTextBox", ""), new Answer("Close"));
        Assert.Equal("Moved", app.Get(() => app.Form.favouritesMenuStrip.Items[0].Text));
        app.Do(() => app.Form.favouritesMenuStrip.Items[0].PerformClick());
        Assert.Equal(second, app.LeftPanel.path);
        app.Do(() => Settings.Close());
        Assert.Contains("label=\"Moved\" path=\"" + second + "\" secondpath=\"\"", File.ReadAllText(Path.Combine(App.Startup, "additional.xml")));

        app.Click("manageFavouritesToolStripMenuItem", new Answer("Remove", "favouritesListBox", 0), new Answer("Close"));
        Assert.Empty(Settings.Favourites);
        Assert.DoesNotContain("Moved", app.Get(() => FavouritesMenu.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
        Assert.DoesNotContain("Moved", app.Get(() => app.Form.favouritesMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
    }
}
