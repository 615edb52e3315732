using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

// One database serves every test: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// The seeded database of db/start.sh, reloaded by the tests that change it, and the pumping of window messages
    /// for the tests that drive the program's windows.
    /// </summary>
    public static class TestDb
    {
        /// <summary>Reloads db/schema.sql and db/seed.sql (db/start.sh), so a test starts from the seed.</summary>
        public static void Reset()
        {
            string sRoot = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(TestDb).Assembly.Location), "..", "..", ".."));
            var oStart = new ProcessStartInfo("bash", "db/start.sh") { WorkingDirectory = sRoot, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process oProc = Process.Start(oStart))
            {
                oProc.StandardOutput.ReadToEnd();
                oProc.WaitForExit();
                if (oProc.ExitCode != 0) throw new InvalidOperationException("db/start.sh failed");
            }
            // The database is new: its types have new ids, which the data provider must read again.
            using (var oConn = new Npgsql.NpgsqlConnection((string)typeof(Shared.Tools).GetField("sConnectionString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(new Shared.Tools())))
            {
                oConn.Open();
                oConn.ReloadTypes();
            }
        }

        /// <summary>
        /// Puts a stand-in xdg-open (the desktop's opener, a host program) first on the PATH; what it is handed is read
        /// back with <see cref="Opened"/>.
        /// </summary>
        public static void StandInOpener()
        {
            Directory.CreateDirectory(OPENER);
            File.Delete(Path.Combine(OPENER, "opened.txt"));
            File.WriteAllText(Path.Combine(OPENER, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > " + Path.Combine(OPENER, "opened.txt") + "\n");
            Process.Start("chmod", "+x " + Path.Combine(OPENER, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", OPENER + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>The path the stand-in opener was handed (waits up to 5 s for it).</summary>
        public static string Opened()
        {
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(OPENER, "opened.txt")); i++) System.Threading.Thread.Sleep(100);
            return File.ReadAllText(Path.Combine(OPENER, "opened.txt"));
        }

        private static readonly string OPENER = Path.Combine(Path.GetTempPath(), "wbs-test-opener");

        /// <summary>Lets the windows handle the messages queued so far.</summary>
        public static void Pump()
        {
            for (int i = 0; i < 5; i++) Application.DoEvents();
        }
    }
}
