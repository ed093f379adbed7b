/*
 * Drives the program's FTP features end to end against a real pyftpdlib server on loopback.
 * FtpServer is a class fixture: one server and one root folder serve all the tests in FtpTests and
 * are removed at the end. Before each test, the constructor rebuilds the server tree, makes a
 * fresh local folder for the right panel and empties Settings.ConnectedFTPs. Every test therefore
 * starts with slot 0 free and with the left panel as the one that connects. The tests press keys
 * and answer dialogs through App, then read back the lists, the path box and the files on disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using VelreVel;
using Xunit;

/// <summary>
/// The real FTP server of Debian's python3-pyftpdlib on a free port of 127.0.0.1, ended by id.
/// </summary>
public sealed class FtpServer : IDisposable
{
    /// <summary>
    /// A fresh GUID per server keeps each server's root apart, as when the lost-connection test
    /// runs a second server beside the fixture.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "velrevel-ftp-" + Guid.NewGuid().ToString("N"));
    public readonly int Port;
    readonly Process process;

    public FtpServer()
    {
        Directory.CreateDirectory(Root);
        // Port 0 lets the system pick a free port, which is read and then released for the server
        // to bind.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // exec replaces the shell with python, so the Process is the server itself and Kill in
        // Dispose ends it; its output is discarded.
        process = Process.Start(new ProcessStartInfo("sh", "-c \"exec /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "
            + Port + " -w -d " + Root + " -u user -P pass > /dev/null 2>&1\"") { UseShellExecute = false });
        // Polls up to 100 times, 100 ms apart, until the port accepts; after about ten seconds the
        // constructor returns anyway.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", Port).Close();
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        // The recursive delete removes whatever the last test left in the root.
        Directory.Delete(Root, true);
    }
}

/// <summary>
/// Sharing the "app" collection gives this class the same App as the other tests and keeps them
/// from running in parallel.
/// </summary>
[Collection("app")]
public class FtpTests : IClassFixture<FtpServer>
{
    readonly App app;
    readonly FtpServer server;
    readonly ListView ftpList;
    readonly string local;

    public FtpTests(App app, FtpServer server)
    {
        this.app = app;
        this.server = server;
        ftpList = app.Form.LeftList;
        // Emptying the root first undoes any upload, new folder or deletion from the previous
        // test.
        foreach (string entry in Directory.GetFileSystemEntries(server.Root))
        {
            if (Directory.Exists(entry)) Directory.Delete(entry, true); else File.Delete(entry);
        }
        Directory.CreateDirectory(Path.Combine(server.Root, "pub", "deep"));
        // "remote!" is 7 bytes, the size the listing test expects.
        File.WriteAllText(Path.Combine(server.Root, "readme.txt"), "remote!");
        // The link target is relative, so link.txt points at readme.txt inside the root.
        Process.Start("ln", "-s readme.txt " + Path.Combine(server.Root, "link.txt")).WaitForExit();
        local = Path.Combine(app.Root, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(local);
        app.Do(() =>
        {
            // Every slot is disconnected and freed, so FtpConnect gets slot 0 and the
            // refused-connection test can check that all slots are empty.
            for (int i = 0; i < Settings.ConnectedFTPs.Length; i++)
            {
                if (Settings.ConnectedFTPs[i] != null) Settings.ConnectedFTPs[i].Disconnect();
                Settings.ConnectedFTPs[i] = null;
            }
            // The right panel shows the fresh local folder, which receives downloads and supplies
            // uploads.
            app.RightPanel.PathType = VelreVel.Panel.TPathType.Standard;
            app.RightPanel.path = local;
        });
    }

    DRARIRAClient Client(int port)
    {
        // The name "srv" is what the path box shows in brackets, e.g. "[srv]/".
        return new DRARIRAClient("srv", "127.0.0.1", port, "user", "pass");
    }

    bool Connect()
    {
        return app.Get(() => app.Form.FtpConnect(Client(server.Port)));
    }

    string PathBox()
    {
        // pathTextBox is private to Panel, so it is reached through App.Private.
        TextBox box = (TextBox)App.Private(app.LeftPanel, "pathTextBox");
        return app.Get(() => box.Text);
    }

    [Fact]
    public void ConnectListsFoldersFilesAndLinksWithTheirDetails()
    {
        Assert.True(Connect());
        Assert.Equal("[srv]/", PathBox());
        // Sorting the names checks the set only; the next line checks that the folder comes first
        // in the list's own order.
        Assert.Equal(new[] { "pub", "link.txt", "readme.txt" }, app.Names(ftpList).OrderBy(n => n != "pub").ThenBy(n => n));
        Assert.Equal("pub", app.Names(ftpList)[0]);
        // Column 1 holds the size, shown as "---" for a folder; column 3 holds the permissions,
        // which start with "l" for a link.
        Assert.Equal("---", app.Cell(ftpList, "pub", 1));
        Assert.Equal("7", app.Cell(ftpList, "readme.txt", 1));
        Assert.StartsWith("-rw", app.Cell(ftpList, "readme.txt", 3));
        Assert.StartsWith("l", app.Cell(ftpList, "link.txt", 3));
        Assert.Contains("/", app.Cell(ftpList, "readme.txt", 4));

        // A header click leaves the rows in their order.
        string[] listed = app.Names(ftpList);
        app.Do(() => App.Private(ftpList, "OnColumnClick", new ColumnClickEventArgs(1)));
        Assert.Equal(listed, app.Names(ftpList));
    }

    [Fact]
    public void ManagerConnectsTheChosenEntryAndItsButtonsWaitForAChoice()
    {
        DRARIRAClient saved = Client(server.Port);
        app.Do(() => Settings.FTPs.Add(saved));
        try
        {
            // The answers are taken in order: the edit, delete and connect buttons are pressed
            // with no entry chosen and must do nothing, then connect is pressed with the last
            // entry selected.
            app.Click("ftpConnectionsToolStripMenuItem", new Answer("editFTPConnectionButton"),
                new Answer("deleteFTPConnectionButton"), new Answer("connectFTPConnectionButton"),
                new Answer("connectFTPConnectionButton", "connectionListBox", Settings.FTPs.Count - 1));
            // saved is still listed, which shows that the delete pressed with nothing chosen
            // removed nothing.
            Assert.Contains(saved, Settings.FTPs);
            Assert.Same(saved, Settings.ConnectedFTPs[0]);
            Assert.Equal("[srv]/", PathBox());
        }
        finally
        {
            app.Do(() => Settings.FTPs.Remove(saved));
        }
    }

    [Fact]
    public void ARefusedConnectionOrNoFreeSlotIsSaidAndNothingIsTaken()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The listener is stopped right after it starts, so connecting to this port is refused.
        int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        bool connected = true;
        var seen = app.Run(() => connected = app.Form.FtpConnect(Client(closedPort)), new Answer("OK"));
        Assert.False(connected);
        Assert.Contains(Settings.Localization["ftpcouldnotconnect"], seen);
        Assert.All(Settings.ConnectedFTPs, Assert.Null);

        // Ten clients that never connected fill the slots, leaving no free slot for the reachable
        // server.
        app.Do(() => { for (int i = 0; i < 10; i++) Settings.ConnectedFTPs[i] = Client(1); });
        seen = app.Run(() => connected = app.Form.FtpConnect(Client(server.Port)), new Answer("OK"));
        Assert.False(connected);
        Assert.Contains(Settings.Localization["ftpnofreeconnections"], seen);
        // The slots are emptied again so that later tests start with all of them free.
        app.Do(() => { for (int i = 0; i < 10; i++) Settings.ConnectedFTPs[i] = null; });
    }

    [Fact]
    public void EnterGoesIntoAFolderBackspaceUpAndATypedPathThere()
    {
        Connect();
        app.Select(ftpList, "pub");
        app.Key(ftpList, Keys.Return);
        Assert.Equal("[srv]/pub", PathBox());
        // Inside pub, ".." is listed before the folder's own entries.
        Assert.Equal(new[] { "..", "deep" }, app.Names(ftpList));

        app.Key(ftpList, Keys.Back);
        Assert.Equal("[srv]/", PathBox());
        Assert.Contains("readme.txt", app.Names(ftpList));

        TextBox box = (TextBox)App.Private(app.LeftPanel, "pathTextBox");
        app.Do(() => box.Text = "[srv]/pub/deep");
        // A typed path is taken on the KeyUp of Return in the path box.
        app.KeyUp(box, Keys.Return);
        Assert.Equal("[srv]/pub/deep", PathBox());
        // A file added on the server side appears in the list only after Ctrl+R.
        File.WriteAllText(Path.Combine(server.Root, "pub", "deep", "later.txt"), "x");
        app.KeyUp(ftpList, Keys.R | Keys.Control);
        Assert.Equal(new[] { "..", "later.txt" }, app.Names(ftpList));
    }

    [Fact]
    public void F5UploadsIntoTheFtpFolderAndDownloadsIntoTheOtherPanel()
    {
        // 1,500,000 seeded random bytes make a large file whose content is the same on every run.
        byte[] bytes = new byte[1500000];
        new Random(1).NextBytes(bytes);
        File.WriteAllBytes(Path.Combine(local, "big.bin"), bytes);
        Connect();
        app.Select(ftpList, "pub");
        app.Key(ftpList, Keys.Return);
        // The right panel is refreshed so that it lists big.bin, which was written after the
        // folder was first shown.
        app.Do(() => app.RightPanel.Refresh());

        app.Select(app.Form.RightList, "big.bin");
        // F5 on the local side uploads into the folder the FTP panel shows, here pub.
        app.Key(app.Form.RightList, Keys.F5);
        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(server.Root, "pub", "big.bin")));
        Assert.Contains("big.bin", app.Names(ftpList));

        File.Delete(Path.Combine(local, "big.bin"));
        app.Select(ftpList, "big.bin");
        // F5 on the FTP side downloads into the right panel's folder, after the local copy has
        // been deleted.
        app.Key(ftpList, Keys.F5);
        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(local, "big.bin")));
        Assert.Contains("big.bin", app.Names(app.Form.RightList));

        File.WriteAllText(Path.Combine(server.Root, "pub", "empty.txt"), "");
        app.KeyUp(ftpList, Keys.R | Keys.Control);
        app.Select(ftpList, "empty.txt");
        // A zero-length file must still arrive, as an empty file.
        app.Key(ftpList, Keys.F5);
        Assert.Equal(0, new FileInfo(Path.Combine(local, "empty.txt")).Length);

        // A file gone from the server since the listing: its refusal is told.
        File.Delete(Path.Combine(server.Root, "pub", "empty.txt"));
        File.Delete(Path.Combine(local, "empty.txt"));
        app.Select(ftpList, "empty.txt");
        // OnKeyDown is called through App.Run so that the error box can be answered and its text
        // collected; the server's reply starts with 550.
        var seen = app.Run(() => App.Private(ftpList, "OnKeyDown", new KeyEventArgs(Keys.F5)), new Answer("OK"));
        Assert.Contains(seen, text => text != null && text.StartsWith("550"));
        Assert.False(File.Exists(Path.Combine(local, "empty.txt")));
    }

    [Fact]
    public void F7MakesAFolderAndDeleteRemovesOneOrSeveral()
    {
        Connect();
        // F7 asks for a name, and the answer types "made" into the dialog's TextBox.
        app.Key(ftpList, Keys.F7, new Answer("OK", "TextBox", "made"));
        Assert.True(Directory.Exists(Path.Combine(server.Root, "made")));
        Assert.Contains("made", app.Names(ftpList));

        app.Select(ftpList, "readme.txt");
        app.KeyUp(ftpList, Keys.Delete, new Answer("Yes"));
        Assert.False(File.Exists(Path.Combine(server.Root, "readme.txt")));

        app.Select(ftpList, "made", "link.txt");
        // Deleting two entries asks for confirmation once, and then both go, leaving only pub.
        var seen = app.Run(() => App.Private(ftpList, "OnKeyUp", new KeyEventArgs(Keys.Delete)), new Answer("Yes"));
        Assert.Contains("Are sure with deleting?", seen);
        Assert.Equal(new[] { "pub" }, Directory.GetFileSystemEntries(server.Root).Select(Path.GetFileName));
        Assert.Equal(new[] { "pub" }, app.Names(ftpList));

        // pub is emptied first, so the last delete removes an empty folder.
        Directory.Delete(Path.Combine(server.Root, "pub", "deep"));
        app.Select(ftpList, "pub");
        app.KeyUp(ftpList, Keys.Delete, new Answer("Yes"));
        Assert.Empty(Directory.GetFileSystemEntries(server.Root));
        Assert.Empty(app.Names(ftpList));
    }

    /// <summary>
    /// A server that ends while connected: the request and the listing after it are told to have
    /// failed, and the program goes on.
    /// </summary>
    [Fact]
    public void ALostConnectionIsToldAndTheProgramGoesOn()
    {
        // The second server is disposed at the end of the using block, so the connection is
        // already lost when F7 is pressed.
        using (FtpServer other = new FtpServer())
        {
            Assert.True(app.Get(() => app.Form.FtpConnect(Client(other.Port))));
        }
        // Three dialogs follow: the folder name, then one error for the request and one for the
        // listing after it.
        var seen = app.Run(() => App.Private(ftpList, "OnKeyDown", new KeyEventArgs(Keys.F7)),
            new Answer("OK", "TextBox", "made"), new Answer("OK"), new Answer("OK"));
        Assert.Contains("Connection closed", seen);
        // After the failure the list is empty, but the path stays at the server root.
        Assert.Empty(app.Names(ftpList));
        Assert.Equal("[srv]/", PathBox());
    }

    [Fact]
    public void ClosingDisconnectsAndWritesTheCommandsToFtpTxt()
    {
        Connect();
        app.Do(() => Settings.Close());
        // Settings.Close writes ftp.txt to the working folder, and each logged command and reply
        // carries the client's name in brackets.
        string log = File.ReadAllText("ftp.txt");
        Assert.Contains("[srv] LIST", log);
        Assert.Contains("[srv] QUIT", log);
        Assert.Contains("[srv] 221", log);
    }
}
