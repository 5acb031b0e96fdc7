using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void MainInstallsTheEmbeddedInstallerAndSaysSo()
    {
        string setupExe = Path.Combine(Path.GetTempPath(), "setup.exe");
        string setupLog = Path.Combine(Path.GetTempPath(), "setup.log");
        File.Delete(setupExe);
        File.Delete(setupLog);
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

        Assert.Equal("Installation Complete", caption);
        Assert.True(File.Exists(setupExe));
        Assert.Contains("/passive", File.ReadAllText(setupLog));
    }
}
