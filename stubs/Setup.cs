// Stand-in for the real installer, which is another maker's program and can't be had here.
// It only records the arguments it was started with, joined by spaces, in setup.log in the temp folder.
using System.IO;

class Setup
{
    static void Main(string[] args)
    {
        File.WriteAllText(Path.Combine(Path.GetTempPath(), "setup.log"), string.Join(" ", args));
    }
}
