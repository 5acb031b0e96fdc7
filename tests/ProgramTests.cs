using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ProgramTests
{
    static readonly string setupExe = Path.Combine(Path.GetTempPath(), "setup.exe");
    static readonly string setupLog = Path.Combine(Path.GetTempPath(), "setup.log");

    // Runs the program as it starts and returns the caption of the message box it shows, closing the box.
    static string RunAndReadCaption()
    {
        string caption = null;
        var timer = new Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
        {
            if (Application.OpenForms.Count == 0) return;
            timer.Stop();
            caption = Application.OpenForms[0].Text;
            Application.OpenForms[0].Close();
        };
        timer.Start();

        Assembly.Load("Program").EntryPoint.Invoke(null, new object[] { new string[0] });
        timer.Stop();
        return caption;
    }

    [Fact]
    public void MainInstallsTheEmbeddedInstallerAndSaysSo()
    {
        File.Delete(setupExe);
        File.Delete(setupLog);

        Assert.Equal("Installation Complete", RunAndReadCaption());
        Assert.True(File.Exists(setupExe));
        Assert.Contains("/passive", File.ReadAllText(setupLog));
    }

    // A folder in the way of setup.log makes the installer exit with an error;
    // one in the way of setup.exe makes the copy to the temp folder fail.
    [Theory]
    [InlineData("setup.log")]
    [InlineData("setup.exe")]
    public void MainSaysSoWhenTheInstallFails(string blocked)
    {
        File.Delete(setupExe);
        File.Delete(setupLog);
        string folder = Path.Combine(Path.GetTempPath(), blocked);
        Directory.CreateDirectory(folder);
        try
        {
            Assert.Equal("Installation Failed", RunAndReadCaption());
        }
        finally
        {
            Directory.Delete(folder);
        }
    }
}
