// Stand-in for NX as the host program: not NX. Does NX's part in starting the plug-in: loads the
// session file, calls Program.Startup(), Program.Main(COMMAND) and Program.GetUnloadOption(""),
// then prints the clipboard text and writes the session, with all changes, back out.
using System;
using System.Windows.Forms;

static class NXHost
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length != 2 && !(args.Length == 4 && args[2] == "--out"))
        {
            Console.Error.WriteLine("usage: NXHost <session file> <COMMAND> [--out <file>]");
            return 2;
        }
        // Windows, where NX runs, always names the machine.
        if (Environment.GetEnvironmentVariable("COMPUTERNAME") == null)
            Environment.SetEnvironmentVariable("COMPUTERNAME", Environment.MachineName);
        NXOpen.Session.Load(args[0]);
        Program.Startup();
        Program.Main(new[] { args[1] });
        // NX keeps its message loop running, so modeless dialogs stay usable until they close.
        while (Application.OpenForms.Count > 0)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        Console.WriteLine("[unload] " + (NXOpen.Session.LibraryUnloadOption)Program.GetUnloadOption(""));
        string clip = Clipboard.GetText();
        if (clip != "")
            Console.WriteLine("[clipboard]\n" + clip);
        NXOpen.Session.Save(args.Length == 4 ? args[3] : args[0]);
        return 0;
    }
}
