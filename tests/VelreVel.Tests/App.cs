using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using VelreVel;
using Xunit;

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<App> { }

/// <summary>
/// The real main window, built once per run (Settings keeps its state in statics) on a UI thread
/// of its own, with settings.xml naming two temporary folders.
/// </summary>
public sealed class App : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "velrevel-" + Guid.NewGuid().ToString("N"));
    public string Left { get { return Path.Combine(Root, "left"); } }
    public string Right { get { return Path.Combine(Root, "right"); } }
    public MainForm Form;
    public string[] StartLeft, StartRight, StartColumns;
    readonly Thread ui;

    public static readonly string Startup = Application.StartupPath;
    public static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;

    public App()
    {
        Directory.CreateDirectory(Left);
        Directory.CreateDirectory(Right);
        Directory.CreateDirectory(Path.Combine(Left, "folder"));
        File.WriteAllText(Path.Combine(Left, "file.txt"), "file");
        string output = Output;
        Environment.CurrentDirectory = output;
        string panel = "<{0}><setting name=\"path\" value=\"{1}\" /><setting name=\"pathtype\" value=\"standard\" />"
            + "<setting name=\"view\" value=\"details\" /></{0}>";
        File.WriteAllText(Path.Combine(Startup, "settings.xml"),
            "<settings>" + string.Format(panel, "leftpanel", Left) + string.Format(panel, "rightpanel", Right) + "</settings>");
        // The right panel's section has no bgimage entry, as a file written by hand may lack it.
        File.WriteAllText(Path.Combine(Startup, "additional.xml"), Regex.Replace(File.ReadAllText(Path.Combine(output, "additional.xml")),
            "<rightpanel>.*</rightpanel>", "<rightpanel />", RegexOptions.Singleline));
        if (Directory.Exists(Path.Combine(Startup, "indexes"))) Directory.Delete(Path.Combine(Startup, "indexes"), true);
        ((ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("VelreVel.Properties.Settings")
            .GetProperty("Default").GetValue(null)).Reset();

        Exception failure = null;
        ManualResetEvent ready = new ManualResetEvent(false);
        ui = new Thread(() =>
        {
            try
            {
                Form = new MainForm();
                Form.Shown += (s, e) => ready.Set();
                Application.Run(Form);
            }
            catch (Exception ex)
            {
                failure = ex;
                ready.Set();
            }
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        ready.WaitOne(60000);
        if (failure != null) throw failure;
        StartLeft = Names(Form.LeftList);
        StartRight = Names(Form.RightList);
        StartColumns = Get(() => Form.LeftList.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray());
    }

    public void Dispose()
    {
        Form.BeginInvoke(new Action(Form.Close));
        ui.Join(30000);
        foreach (string file in new[] { "settings.xml", "additional.xml" }) File.Delete(Path.Combine(Startup, file));
        Directory.Delete(Path.Combine(Startup, "indexes"), true);
        Directory.Delete(Root, true);
    }

    public void Do(Action action) { Form.Invoke(action); }
    public T Get<T>(Func<T> func) { return (T)Form.Invoke(func); }

    public VelreVel.Panel LeftPanel { get { return Form.LeftPanel; } }
    public VelreVel.Panel RightPanel { get { return Form.RightPanel; } }

    public string[] Names(ListView list)
    {
        return Get(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
    }

    public string Cell(ListView list, string name, int column)
    {
        return Get(() => list.Items.Cast<ListViewItem>().First(i => i.Text == name).SubItems[column].Text);
    }

    /// <summary>
    /// Makes the named rows the selection and the first of them the focused row.
    /// </summary>
    public void Select(ListView list, params string[] names)
    {
        Do(() =>
        {
            list.SelectedItems.Clear();
            foreach (ListViewItem item in list.Items)
            {
                item.Selected = names.Contains(item.Text);
            }
            list.Items.Cast<ListViewItem>().First(i => i.Text == names[0]).Focused = true;
        });
    }

    static readonly MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
    static readonly MethodInfo onKeyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// Raises the key on the control as the keyboard would, so that the Panel's own handlers run;
    /// each answer closes the next modal window that opens meanwhile.
    /// </summary>
    public void Key(Control control, Keys key, params Answer[] answers)
    {
        Run(() => onKeyDown.Invoke(control, new object[] { new KeyEventArgs(key) }), answers);
    }

    public void KeyUp(Control control, Keys key, params Answer[] answers)
    {
        Run(() => onKeyUp.Invoke(control, new object[] { new KeyEventArgs(key) }), answers);
    }

    /// <summary>
    /// Runs the action on the UI thread while a timer answers the modal windows it opens, in
    /// order, each answer going to the next window that has its button; returns the texts of the
    /// labels of the windows answered. A window left without an answer for 20 s, as one whose
    /// worker failed, is closed, so that a test fails instead of waiting.
    /// </summary>
    public List<string> Run(Action action, params Answer[] answers)
    {
        List<string> seen = new List<string>();
        Queue<Answer> queue = new Queue<Answer>(answers);
        DateTime last = DateTime.Now;
        Exception clickFailure = null;
        Do(() =>
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Form && f.Visible && f.Modal);
                if (open == null) return;
                Answer answer = queue.Count == 0 ? null : queue.Peek();
                Button button = answer == null ? null
                    : All(open).OfType<Button>().FirstOrDefault(b => b.Text == answer.Button || b.Name == answer.Button);
                if (button == null)
                {
                    if (DateTime.Now - last > TimeSpan.FromSeconds(20)) open.Close();
                    return;
                }
                last = DateTime.Now;
                queue.Dequeue();
                seen.AddRange(All(open).OfType<Label>().Select(l => l.Text));
                // A message box draws its text itself and keeps it in a field.
                seen.AddRange(open.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(open)));
                foreach (KeyValuePair<string, object> value in answer.Values)
                {
                    Control control = All(open).First(c => c.Name == value.Key);
                    if (control is CheckBox) ((CheckBox)control).Checked = (bool)value.Value;
                    else if (control is ListControl) ((ListControl)control).SelectedIndex = (int)value.Value;
                    else control.Text = (string)value.Value;
                }
                if (answer.Before != null) answer.Before(open);
                // Clicked after this tick returns, so that a window the click opens is answered too;
                // what the click throws fails the test, as it would end the program.
                open.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        button.PerformClick();
                    }
                    catch (Exception ex)
                    {
                        clickFailure = clickFailure ?? ex;
                    }
                }));
            };
            timer.Start();
            try
            {
                action();
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
            finally
            {
                timer.Dispose();
            }
        });
        if (clickFailure != null) throw clickFailure;
        Assert.Empty(queue);
        return seen;
    }

    static IEnumerable<Control> All(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control grandChild in All(child)) yield return grandChild;
        }
    }

    public void Click(string menuItem, params Answer[] answers)
    {
        Run(() => Form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
            .SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).First(i => i.Name == menuItem).PerformClick(), answers);
    }

    /// <summary>
    /// Reads a private field or calls a private method of the object, as the program itself does.
    /// </summary>
    public static object Private(object target, string name, params object[] args)
    {
        MemberInfo member = target.GetType().GetMember(name, BindingFlags.NonPublic | BindingFlags.Instance)
            .First(m => !(m is MethodInfo) || ((MethodInfo)m).GetParameters().Length == args.Length);
        return member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((MethodInfo)member).Invoke(target, args);
    }
}

/// <summary>
/// The button to click, by its text or name, the values to give the named controls first, and
/// what else to do to the window before the click.
/// </summary>
public class Answer
{
    public readonly string Button;
    public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    public Action<Form> Before;

    public Answer(string button, params object[] nameValuePairs)
    {
        Button = button;
        for (int i = 0; i < nameValuePairs.Length; i += 2) Values[(string)nameValuePairs[i]] = nameValuePairs[i + 1];
    }
}
