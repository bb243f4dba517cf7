/*
 * Checks the version gate that runs before a command such as COPYID. The gate compares the
 * plugin's version with the name of the ZJFUGTOOL item, and the ugmgr flag can switch it off. When
 * a newer version is found, it announces it and turns update.txt into update.bat in the export
 * directory. On one particular machine name it instead offers to publish through the admin dialog,
 * which writes the library, the update script and the release note. COPYID's clipboard result
 * shows whether the command itself ran.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Nx;

public class UpdateTests
{
    /// <summary>
    /// The item's name holds the published version and desc holds the release note shown with the
    /// update message.
    /// </summary>
    static string Tool(string name, string exportDir) => $"<item id='ZJFUGTOOL' name='{name}' desc='新功能'><rev id='A' exportdir='{exportDir}'/></item>";
    static string Machine(string tc, string ugmgr = "1") => Session("870A001", Part("870A001", "机身"), $"ugmgr='{ugmgr}'", tc);

    static string ExportDir()
    {
        // Each call makes a fresh temp directory, so files written by one test cannot be seen by
        // another.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void SameVersionOrInactiveUgmgrLetsTheCommandRun()
    {
        // COMPUTERNAME is set for the process before Run, so the machine name the gate reads here
        // is an ordinary one and not the publishing one.
        Environment.SetEnvironmentVariable("COMPUTERNAME", "WS01");
        Assert.Equal("870A001", Run(Machine(Tool(PluginVersion, ExportDir())), "COPYID").Clipboard);
        // With ugmgr 0 the older version 0.9 is ignored and the command still copies 870A001.
        Assert.Equal("870A001", Run(Machine(Tool("0.9", ExportDir()), "0"), "COPYID").Clipboard);
    }

    [Fact]
    public void NewVersionIsAnnouncedAndUpdateTxtStartedAsUpdateBat()
    {
        Environment.SetEnvironmentVariable("COMPUTERNAME", "WS01");
        string dir = ExportDir();
        File.WriteAllText(Path.Combine(dir, "update.txt"), "rem");
        var r = Run(Machine(Tool("0.9", dir)), "COPYID");
        Assert.Equal("发现新版本，马上更新！请一分钟后再试！\n新功能", r.Messages[0]);
        // The command does not run after the update notice, so nothing is copied.
        Assert.Equal("", r.Clipboard);
        Assert.True(File.Exists(Path.Combine(dir, "update.bat")));
        // update.txt is renamed rather than copied, so only update.bat remains.
        Assert.False(File.Exists(Path.Combine(dir, "update.txt")));
    }

    [Fact]
    public void PublishingMachinePublishesThroughAdminDialog()
    {
        Environment.SetEnvironmentVariable("COMPUTERNAME", "SOLDETO-PC");
        string dir = ExportDir();
        // OK answers the copy-to-server question, and the second lambda enters the release note in
        // the admin dialog and publishes.
        var r = Run(Machine(Tool("0.9", dir)), "COPYID", Answer(System.Windows.Forms.DialogResult.OK), f =>
        {
            Find<System.Windows.Forms.TextBox>(f).Text = "修正另存";
            Click(f, "发布");
        });
        Assert.Equal("是否复制到服务器！", r.Messages[0]);
        var tool = r.Session.Descendants("item").Single(i => (string)i.Attribute("id") == "ZJFUGTOOL");
        Assert.Equal(PluginVersion, (string)tool.Attribute("name"));
        Assert.Equal("修正另存", (string)tool.Attribute("desc"));
        Assert.True(File.Exists(Path.Combine(dir, "LibPdiZ.dll")));
        // The written update.txt copies LibPdiZ.dll from the script's own folder, given by %~dp0.
        Assert.Contains("copy /y \"%~dp0LibPdiZ.dll\" \"LibPdiZ.dll\"", File.ReadAllText(Path.Combine(dir, "update.txt")));
        Assert.Equal("", r.Clipboard);
    }

    [Fact]
    public void EmptyReleaseNoteIsRefused()
    {
        string dir = ExportDir();
        // Pressing 发布 with no note is rejected, and no update script is written.
        var r = Run(Machine(Tool(PluginVersion, dir)), "ADMIN", f => { Click(f, "发布"); f.Close(); });
        Assert.Equal(new[] { "请输入更新说明！" }, r.Messages);
        Assert.False(File.Exists(Path.Combine(dir, "update.txt")));
    }
}
