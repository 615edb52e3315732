using System;
using System.Data;
using System.IO;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    public class NotificationTests
    {
        [Fact]
        public void Probe()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "wbs-mail");
            Directory.CreateDirectory(sDir);
            string sOut = Path.Combine(sDir, "mail.txt");
            File.Delete(sOut);
            File.WriteAllText(Path.Combine(sDir, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > " + sOut + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(sDir, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", sDir + ":" + Environment.GetEnvironmentVariable("PATH"));
            Tools oTools = new Tools();
            DataTable oDt = new DataTable();
            oDt.Columns.Add("TASK_ID");
            oDt.Rows.Add(2);
            new WBSTools(ref oTools).SendTimeSheetAlert(oDt);
            System.Threading.Thread.Sleep(1000);
            File.WriteAllText("/tmp/jobsij/probe2.txt", File.Exists(sOut) ? Uri.UnescapeDataString(File.ReadAllText(sOut)) : "none");
        }
    }
}
