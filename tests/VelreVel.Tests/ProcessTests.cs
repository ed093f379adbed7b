using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VelreVel;
using Xunit;

/// <summary>
/// The Processes mode, acting only on processes the tests start, by id. The kill-all buttons end
/// every process in sight and are tried only inside a PID namespace of one's own (README).
/// </summary>
[Collection("app")]
public class ProcessTests : IDisposable
{
    readonly App app;
    readonly ListView list;

    public ProcessTests(App app)
    {
        this.app = app;
        list = app.Form.LeftList;
        app.Do(() => app.LeftPanel.PathType = VelreVel.Panel.TPathType.Processes);
    }

    readonly List<Process> started = new List<Process>();

    public void Dispose()
    {
        app.Do(() => app.LeftPanel.PathType = VelreVel.Panel.TPathType.Standard);
        foreach (Process process in started.Where(p => !Ended(p))) process.Kill();
    }

    /// <summary>
    /// A sleep that is not a child of this process, as the processes of a user are not; the shell
    /// that started it waits for its end.
    /// </summary>
    Process Sleep()
    {
        ProcessStartInfo info = new ProcessStartInfo("sh", "-c \"sleep 300 > /dev/null 2>&1 & echo $!; wait\"");
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        Process shell = Process.Start(info);
        started.Add(Process.GetProcessById(int.Parse(shell.StandardOutput.ReadLine())));
        return started.Last();
    }

    ListViewItem Row(int id)
    {
        return app.Get(() => list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == id.ToString()));
    }

    void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
        Assert.True(condition());
    }

    static bool Ended(Process process)
    {
        return Process.GetProcesses().All(p => p.Id != process.Id);
    }

    void Focus(Process process)
    {
        app.Do(() => { list.SelectedItems.Clear(); list.Items.Cast<ListViewItem>().First(i => i.Text == process.Id.ToString()).Focused = true; });
    }

    /// <summary>
    /// Rows of ended processes go when Process.Exited is raised, which Mono does not do inside the
    /// test host; the program itself drops them (README).
    /// </summary>
    [Fact]
    public void ListShowsProcessesAndRefreshesItselfUntilLeft()
    {
        Process first = Sleep();
        app.KeyUp(list, Keys.R | Keys.Control);
        Assert.EndsWith("sleep", app.Get(() => Row(first.Id).SubItems[1].Text));
        Assert.EndsWith("sleep", app.Get(() => Row(first.Id).SubItems[2].Text));

        Process second = Sleep();
        WaitFor(() => Row(second.Id) != null);

        // A header click leaves the rows in their order.
        Assert.True(app.Get(() =>
        {
            string[] listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            App.Private(list, "OnColumnClick", new ColumnClickEventArgs(1));
            return listed.SequenceEqual(list.Items.Cast<ListViewItem>().Select(i => i.Text));
        }));

        app.Do(() => app.LeftPanel.PathType = VelreVel.Panel.TPathType.Standard);
        Assert.False(app.Get(() => app.LeftPanel.timer.Enabled));
    }

    [Fact]
    public void DeleteAsksAndKillsOnlyOnYes()
    {
        Process process = Sleep();
        app.KeyUp(list, Keys.R | Keys.Control);
        app.Do(() => app.LeftPanel.timer.Stop());
        Focus(process);
        var seen = app.Run(() => App.Private(list, "OnKeyUp", new KeyEventArgs(Keys.Delete)), new Answer("No"));
        Assert.Contains(seen, text => text != null && text.StartsWith("Do you really want to stop") && text.EndsWith("sleep?"));
        Thread.Sleep(500);
        Assert.False(Ended(process));
        app.KeyUp(list, Keys.Delete, new Answer("Yes"));
        WaitFor(() => Ended(process));
    }

    /// <summary>
    /// Runs the context menu's item as the menu of the Apps key would: its owner carries the
    /// selected processes.
    /// </summary>
    void ContextMenuItem(string handler, params Process[] processes)
    {
        ContextMenuStrip menu = new ContextMenuStrip();
        menu.Tag = processes;
        app.Do(() => App.Private(app.LeftPanel, handler, menu.Items.Add(handler), EventArgs.Empty));
    }

    [Fact]
    public void ContextKillKillsTheSelectionAndRestartStartsItsExecutableAgain()
    {
        Process a = Sleep(), b = Sleep();
        ContextMenuItem("process_Kill", a, b);
        WaitFor(() => Ended(a) && Ended(b));

        // A program that waits without arguments, so that its restart stays to be seen.
        string idle = Path.Combine(app.Root, "idle");
        File.WriteAllText(idle + ".c", "#include <unistd.h>\nint main(void) { for (;;) pause(); }\n");
        Process.Start("cc", "-o " + idle + " " + idle + ".c").WaitForExit();
        Process old = Process.Start(idle);
        ContextMenuItem("process_Restart", old);
        Assert.True(old.WaitForExit(5000));
        Process restarted = Process.GetProcessesByName("idle").Single(p => p.Id != old.Id);
        Assert.Equal(idle, restarted.MainModule.FileName);
        restarted.Kill();
    }

    [Fact]
    public void F7StartsANewProcessAtTheChosenPriority()
    {
        int[] before = Process.GetProcessesByName("sleep").Select(p => p.Id).ToArray();
        app.Key(list, Keys.F7, new Answer("OK", "commandTextBox", "sleep 301", "priorityComboBox", 4));
        Process started = Process.GetProcessesByName("sleep").Single(p => !before.Contains(p.Id));
        Assert.Equal(ProcessPriorityClass.BelowNormal, started.PriorityClass);
        started.Kill();
    }
}
