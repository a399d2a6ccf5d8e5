/*
 * Starts an external Python process that serves a fixed serial port, collects its standard output
 * for assertions, and stops it on Dispose. The constructor returns once the process prints its
 * ready line, or after about ten seconds, so tests can connect right away.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace BlimpControlPanel.Tests
{
    /// <summary>Runs the vehicle stand-in of stubs/vehicle on its own port for one test.</summary>
    sealed class Vehicle : IDisposable
    {
        public const string Port = "/dev/ttyUSB91";
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();

        public Vehicle(bool silent = false)
        {
            // Quotes the script path so spaces in the repository folder survive, and adds --silent
            // only when asked.
            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + Ui.RepositoryFile("stubs/vehicle/vehicle.py") + "\" --port " + Port + " --interval 0.1" + (silent ? " --silent" : ""));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            process = Process.Start(start);
            // Output lines arrive on another thread, hence the lock shared with Output. The
            // handler is attached before reading begins, so no line is missed.
            process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            // Up to 100 checks 100 ms apart, about 10 s. After that the constructor returns even
            // if the line never came.
            for (int i = 0; i < 100 && !Output.Contains("vehicle on"); i++)
                Thread.Sleep(100);
        }

        public string Output { get { lock (output) return output.ToString(); } }

        public void Dispose()
        {
            // TERM lets the stand-in remove its port link.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            // Waits at most 5 s for the process to end after the signal.
            process.WaitForExit(5000);
        }
    }
}
