using System;
using System.Diagnostics;
using System.IO;

namespace UST100.Tests
{
    /// <summary>
    /// Runs the transmitter stand-in (stubs/native/transmitter) on a pty linked at Port, behind
    /// a stand-in FTDI adapter with serial number Serial, answering from stubs/registers.txt.
    /// </summary>
    public sealed class Transmitter : IDisposable
    {
        public const string Serial = "FTTEST01";
        public static readonly string Stubs = FindStubs();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ust100-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string Port;
        private Process process;

        public Transmitter()
        {
            Directory.CreateDirectory(Folder);
            Port = Path.Combine(Folder, "ttyUSBCOM7");
            string adapters = Path.Combine(Folder, "adapters.txt");
            File.WriteAllText(adapters, Serial + "\tCA02 USB Interface\t" + Port + "\tFTDI\td2040000070000000000\n");
            // This is process-wide, so the last instance's list wins. It is set before Start so
            // the transmitter inherits it.
            Environment.SetEnvironmentVariable("FTDI_ADAPTERS", adapters);
            Start(20);
        }

        public void Start(int model)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Stubs, "native/transmitter"),
                Port + " " + Path.Combine(Stubs, "registers.txt") + " " + model);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            // Blocks until the transmitter prints its first line or closes its output, so Start
            // returns only after that.
            process.StandardOutput.ReadLine();
        }

        /// <summary>Stops it as an unplugged adapter: the port goes away.</summary>
        public void Stop()
        {
            // Lets Stop run twice, since Dispose calls it even after a test already has.
            if (process == null || process.HasExited)
                return;
            // Waiting on both the kill command and the transmitter means the port is gone once
            // Stop returns.
            Process.Start("kill", process.Id.ToString()).WaitForExit();
            process.WaitForExit();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(Folder, true);
        }

        private static string FindStubs()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs");
        }
    }
}
