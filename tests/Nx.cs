using System;
using System.IO;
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
        public XElement Part(string name) => Session.Root.Elements("part").Single(p => (string)p.Attribute("name") == name);
        public string Attr(string part, string title) => (string)Part(part).Elements("attr").SingleOrDefault(a => (string)a.Attribute("title") == title)?.Attribute("value");
    }

    public static string Version => typeof(Program).Assembly.GetName().Version.ToString();

    public static Result Run(string sessionXml, string command)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, sessionXml);
        NXOpen.Session.Load(path);
        Clipboard.Clear();
        var output = new StringWriter();
        var old = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Startup();
            Program.Main(new[] { command });
            Program.GetUnloadOption("");
        }
        finally
        {
            Console.SetOut(old);
        }
        NXOpen.Session.Save(path);
        var r = new Result { Output = output.ToString(), Clipboard = Clipboard.GetText(), Session = XDocument.Load(path) };
        File.Delete(path);
        return r;
    }

    /// <summary>A part element: name "@DB/no/A", DB_PART_NO and DB_PART_NAME, then the given content.</summary>
    public static string Part(string no, string name, string content = "", string extraAttrs = "") =>
        $"<part name='@DB/{no}/A'><attr title='DB_PART_NO' value='{no}'/><attr title='DB_PART_NAME' value='{name}'/>{extraAttrs}{content}</part>";

    public static string Comp(string name, string no, string extra = "") => $"<component name='{name}' part='@DB/{no}/A' {extra}/>";

    public static string Session(string work, string parts, string sessionAttrs = "", string tc = "") =>
        $"<session work='@DB/{work}/A' {sessionAttrs}>{parts}<tc>{tc}</tc></session>";
}
