using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void MainInstallsTheEmbeddedInstallerAndSaysSo()
    {
        string temp = Path.GetTempPath();
        File.Delete(Path.Combine(temp, "setup.exe"));
        File.Delete(Path.Combine(temp, "setup.log"));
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
        Assert.True(File.Exists(Path.Combine(temp, "setup.exe")));
        Assert.Contains("/passive", File.ReadAllText(Path.Combine(temp, "setup.log")));
    }
}
