using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// A program that exits while the RichClient test opens its X display can make that fail, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts a built program as a user does, with mono, from a folder other than its own.
    /// </summary>
    static class Programs
    {
        // This assembly is built into tests/bin/<configuration>/net48, each program into the same folders under its project.
        static readonly DirectoryInfo Output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

        internal static string OutputOf(string project)
        {
            return Path.Combine(Output.Parent.Parent.Parent.Parent.FullName, project, "bin", Output.Parent.Name, "net48");
        }

        internal static string Run(string folder, string program)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, program) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetTempPath()
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output.Replace("\r\n", "\n");
            }
        }

        /// <summary>
        /// What a program printed, cut at its dashed separator lines.
        /// </summary>
        internal static string[] Steps(string output)
        {
            return output.Split(new[] { "------------------------------------------------\n" }, StringSplitOptions.None);
        }
    }
}
