using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TradosTerminology
{
    class Program
    {
        private static string _directory = Path.GetTempPath();
        private static Assembly _assembly;

        static void Main(string[] args)
        {
            _assembly = Assembly.GetExecutingAssembly();

            var program = new Program();
            program.ProcessInstaller();
        }

        public void ProcessInstaller()
        {
            var resNames = GetType().Assembly.GetManifestResourceNames();
            if (resNames.GetLength(0) > 0)
            {
                foreach (var resName in resNames)
                {
                    // Only the first resource whose name contains ".Content" is extracted and run;
                    // with none, the program exits without a message.
                    if (resName.Contains(".Content"))
                    {
                        SaveOutFile(resName);
                        break;
                    }
                }
            }
        }

        private void SaveOutFile(string resourceName)
        {
            // Dots become path separators so GetFileName keeps only the part after ".Content.",
            // e.g. "A.Content.setup.exe" gives "setup.exe".
            string filename = Path.GetFileName(resourceName.Replace(".Content.", "\\Content\\"));
            string destination = Path.Combine(_directory, filename);

            try
            {
                // FileMode.Create overwrites an earlier copy in the temp folder.
                using (var stream = new FileStream(destination, FileMode.Create))
                {
                    using (var assemblyStream = _assembly.GetManifestResourceStream(resourceName))
                    {
                        var length = assemblyStream.Length;
                        var buffer = new byte[length];
                        assemblyStream.Read(buffer, 0, (int)length);
                        stream.Write(buffer, 0, (int)length);
                        assemblyStream.Close();
                        stream.Close();
                    }
                }

                var startInfo = new ProcessStartInfo();
                startInfo.CreateNoWindow = true;
                // With shell execution off, an installer that needs admin rights fails to start
                // instead of prompting; the catch below relies on that error.
                startInfo.UseShellExecute = false;
                startInfo.ErrorDialog = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.FileName = destination;
                startInfo.Arguments = "/passive";

                using (var exeProcess = Process.Start(startInfo))
                {
                    // Blocks so the success message appears only after the installer exits, and only when it succeeded.
                    exeProcess.WaitForExit();
                    if (exeProcess.ExitCode != 0)
                        throw new Exception("The installer exited with code " + exeProcess.ExitCode + ".");
                }

                System.Windows.Forms.MessageBox.Show("Trados Terminology File support installed successfully.\n\nPlease restart Fluency Now.", "Installation Complete", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The elevation case is matched by message text; any other failure is shown as it is.
                if (ex.Message.Contains("The requested operation requires elevation"))
                {
                    System.Windows.Forms.MessageBox.Show("Please run as administrator:\n\n(right-click on the file and choose 'Run as administrator')", "Run As Administrator Required", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Installation failed:\n\n" + ex.Message, "Installation Failed", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }
    }
}
