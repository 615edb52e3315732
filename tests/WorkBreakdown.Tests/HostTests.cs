using System.Data;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>The host's answers to the module's requests (frmMain, src/HostServices.cs) that no job test runs through.</summary>
    public class HostTests
    {
        /// <summary>
        /// "Revise" of a task's document asks the host for a change note (Tools.Show_Cn): the document moves to its next
        /// revision and the old one is kept in DOC_INFO_REV.
        /// </summary>
        [Fact]
        public void ChangeNoteRequest_RevisesTheDocument()
        {
            TestDb.Reset();
            Tools oTools = new Tools();
            using (frmMain oMain = new frmMain(ref oTools))
                oTools.Show_Cn(1, 2);
            DataSet oDs = null;
            string sErr = string.Empty;
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT DI.INT_REV_NO, DR.INT_REV_NO AS OLD_REV FROM DOC_INFO DI INNER JOIN DOC_INFO_REV DR ON DR.IDOC_ID = DI.IDOC_ID WHERE DI.IDOC_ID = 1" }, ref oDs, ref sErr));
            Assert.Equal(new object[] { 1, 0 }, oDs.Tables[0].Rows[0].ItemArray);
        }
    }
}
