using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the plug-in as NX does, on a session written from the test's XML.</summary>
public static class Nx
{
    public class Result
    {
        public string Output;
        public string Clipboard;
        public XDocument Session;
        /// <summary>The Windows Forms message boxes shown, their texts.</summary>
        public List<string> Messages = new List<string>();
        public XElement Part(string name) => Session.Root.Elements("part").Single(p => (string)p.Attribute("name") == name);
        public string Attr(string part, string title) => (string)Part(part).Elements("attr").SingleOrDefault(a => (string)a.Attribute("title") == title)?.Attribute("value");
    }

    public static T Find<T>(Control parent, Func<T, bool> which = null) where T : Control =>
        parent.Controls.Cast<Control>().SelectMany(c => new[] { c as T }.Concat(new[] { Find(c, which) })).FirstOrDefault(c => c != null && (which == null || which(c)));

    public static void Click(Control parent, string text) => Find<Button>(parent, b => b.Text == text).PerformClick();

    public static object Call(object obj, string method, params object[] args) =>
        obj.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(obj, args);

    /// <summary>Lets the dialogs' timers and painting run for a while.</summary>
    public static void Pump(int ms = 400)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end) Application.DoEvents();
    }

    public static Action<Form> Answer(DialogResult answer) => f => { f.DialogResult = answer; f.Close(); };

    public static string PluginVersion => typeof(Program).Assembly.GetName().Version.ToString();

    /// <summary>
    /// Runs the command; each form that opens (message boxes included) goes to the next of the
    /// dialog handlers, and once they run out message boxes are answered OK and other forms closed.
    /// </summary>
    public static Result Run(string sessionXml, string command, params Action<Form>[] dialogs)
    {
        var r = new Result();
        var handled = new HashSet<Form>();
        var pending = new Queue<Action<Form>>(dialogs);
        Exception error = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !handled.Add(f)) continue;
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
                if (text != null) r.Messages.Add((string)text);
                // Handlers run from the message loop, so a dialog they open is answered in turn.
                if (pending.Count > 0) { var handle = pending.Dequeue(); f.BeginInvoke((Action)(() => { try { handle(f); } catch (Exception ex) { error = error ?? ex; f.Close(); } })); }
                else if (text != null) Answer(DialogResult.OK)(f);
                else f.Close();
            }
        };
        timer.Start();
        string path = Path.GetTempFileName();
        File.WriteAllText(path, sessionXml);
        NXOpen.Session.Load(path);
        // A new NX session loads the plug-in anew.
        foreach (var f in typeof(Program).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            f.SetValue(null, null);
        Clipboard.Clear();
        var output = new StringWriter();
        var old = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Startup();
            foreach (var t in typeof(Program).Assembly.GetTypes().Where(t => t != typeof(Program) && t.TypeInitializer != null))
                t.TypeInitializer.Invoke(null, null);
            Program.Main(new[] { command });
            while (Application.OpenForms.Count > 0)
                Application.DoEvents();
            Program.GetUnloadOption("");
        }
        finally
        {
            Console.SetOut(old);
            timer.Dispose();
        }
        NXOpen.Session.Save(path);
        r.Output = output.ToString();
        r.Clipboard = Clipboard.GetText();
        r.Session = XDocument.Load(path);
        File.Delete(path);
        if (error != null) throw new Exception("dialog handler failed", error);
        return r;
    }

    /// <summary>A part element: name "@DB/no/A", DB_PART_NO, DB_PART_NAME and an empty DB_PART_DESC, then the given content.</summary>
    public static string Part(string no, string name, string content = "", string extraAttrs = "") =>
        $"<part name='@DB/{no}/A'><attr title='DB_PART_NO' value='{no}'/><attr title='DB_PART_NAME' value='{name}'/><attr title='DB_PART_DESC' value=''/>{extraAttrs}{content}</part>";

    public static string Comp(string name, string no, string extra = "") => $"<component name='{name}' part='@DB/{no}/A' {extra}/>";

    public static string Session(string work, string parts, string sessionAttrs = "", string tc = "") =>
        $"<session work='@DB/{work}/A' {sessionAttrs}>{parts}{(tc.StartsWith("<tc") ? tc : "<tc>" + tc + "</tc>")}</session>";
}
