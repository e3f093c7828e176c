/*
 * Runs the extractor as its own mono process inside a fresh temporary folder, then checks its
 * console text and the files it leaves there. Every test reaches the program only through Run, and
 * relative paths in the arguments resolve inside that folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace GSFileLibrary.Tests
{
    /// <summary>
    /// Runs the GS File Extractor (Program.exe) as a user does. Its paths are Windows paths, so under Mono on Linux
    /// "C:\game\objects.gs" is one file name in the working folder.
    /// </summary>
    public class ExtractorTests
    {
        private static string Run(string folder, params string[] args)
        {
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Program.exe");
            // Each argument is wrapped in double quotes, so one that holds spaces reaches the
            // program as a single argument.
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + program + "\" " + string.Join(" ", args.Select(arg => "\"" + arg + "\"")))
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(startInfo))
            {
                // Closing standard input gives the program end of input at once if it reads the
                // console, instead of leaving it waiting.
                process.StandardInput.Close();
                // Output is read to its end before WaitForExit, because a full redirected pipe
                // would block the child while the test waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void ExtractorPullsTheVehicleScriptsOutOfObjectsGs()
        {
            string folder = TestFiles.NewFolder();
            TestFiles.CreateArchiveAt(Path.Combine(folder, @"C:\game\objects.gs"),
                @"vehicles\bus\bus.script", "Name = Bus", @"vehicles\bus\bus.dds", "texture", "main.script", "Name = Main");

            // The test expects "#-#" in an argument to come out as a space, which both the echoed
            // args line and the output folder show.
            string output = Run(folder, @"C:\my#-#mods", @"C:\game");

            Assert.Contains(@"args: C:\my mods // C:\game", output);
            Assert.Contains(@"Extracting file: vehicles\bus\bus.script", output);
            Assert.Equal("Name = Bus", File.ReadAllText(Path.Combine(folder, @"C:\my mods\vehicles\bus\bus.script")));
            // Only the script under vehicles is expected, so the texture and the top-level script
            // must not be written.
            Assert.False(File.Exists(Path.Combine(folder, @"C:\my mods\vehicles\bus\bus.dds")));
            Assert.False(File.Exists(Path.Combine(folder, @"C:\my mods\main.script")));
        }

        [Fact]
        public void ExtractorRefusesWrongArguments()
        {
            string folder = TestFiles.NewFolder();
            Assert.Contains("NO OR TOO MANY ARGUMENTS GIVEN! 0x1", Run(folder, @"C:\mods"));
            Assert.Contains("FALSE ARGUMENTS GIVEN! 0x2", Run(folder, "mods", @"C:\game"));
            // Neither refused call may leave any file in the working folder.
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }
    }
}
