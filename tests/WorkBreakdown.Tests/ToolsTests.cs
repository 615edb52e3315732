/*
 * Checks the data-access rules of Tools against the seeded database. It covers how GetData turns
 * each prefixed statement into named tables, how failures come back as -1 with the database's
 * message, how T-SQL forms still run, and how a transaction survives a failed statement. No reset
 * runs between these tests, so those that change rows either clear them first or roll back.
 */
using System.Data;
using Shared;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// The rules the module's data access rests on, each through Tools against the
    /// seeded database (db/start.sh): project P-1001, WBS 1, tasks 1..5.
    /// </summary>
    public class ToolsTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own Tools.
        /// </summary>
        private readonly Tools oTools = new Tools();

        [Fact]
        public void PrefixIsStrippedAndNamesTheTable()
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            // Each element is "<table name>,<sql>". "*" keeps the default table name, even with
            // blanks and a line break around it, while "TASKS" names the third table.
            string[] saSql = { "*, SELECT task_name FROM WBS_DETAILS WHERE TASK_ID = 1", " *,\r\n   SELECT COUNT(*) CNT FROM WBS_DETAILS", "TASKS,SELECT TASK_ID FROM WBS_DETAILS" };

            Assert.Equal(1, oTools.GetData(oTools.Native, saSql, ref oDs, ref sErr));
            // Unquoted names come back upper-cased, so the column of task_name reads TASK_NAME.
            Assert.Equal("TASK_NAME", oDs.Tables[0].Columns[0].ColumnName);
            Assert.Equal("Engineering", oDs.Tables[0].Rows[0]["TASK_NAME"]);
            // COUNT(*) arrives as a long (bigint), hence 5L for the five seeded tasks.
            Assert.Equal(5L, oDs.Tables[1].Rows[0]["CNT"]);
            Assert.Equal("TASKS", oDs.Tables[2].TableName);
        }

        [Fact]
        public void EachResultSetIsATableInOrderAndNullOrEmptyElementsAreSkipped()
        {
            DataSet oDs = new DataSet();
            oDs.Tables.Add("OLD");
            string sErr = string.Empty;
            // Elements 1 and 5 stay null and element 3 is empty, and all three are skipped.
            // Element 0 holds two statements and yields two tables, giving 2+1+1 = 4 tables.
            string[] saSql = new string[6];
            saSql[0] = "*,SELECT ORDER_NO FROM ORDER_MASTER; SELECT WBS_ID FROM WBS_HEADER WHERE ORDER_ID = 1";
            saSql[2] = "*,SELECT TASK_ID FROM WBS_DETAILS WHERE TASK_ID = 42";
            saSql[3] = "";
            saSql[4] = "*, SELECT MAX(SLNO) AS LAST_SL FROM WBS_DETAILS";

            // The array also passes as object. The table OLD already in the DataSet does not
            // survive, since exactly four tables remain.
            Assert.Equal(1, oTools.GetData(oTools.Native, (object)saSql, ref oDs, ref sErr));
            Assert.Equal(4, oDs.Tables.Count);
            Assert.Equal("P-1001", oDs.Tables[0].Rows[0][0]);
            Assert.Equal(1, oDs.Tables[1].Rows[0]["WBS_ID"]);
            // A query with no rows still yields its table, which keeps the tables after it at
            // their positions.
            Assert.Empty(oDs.Tables[2].Rows);
            Assert.Equal(5, oDs.Tables[3].Rows[0]["LAST_SL"]);
        }

        [Fact]
        public void FailureReturnsMinusOneWithTheMessage()
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            string[] saOut = new string[1];

            // PostgreSQL folds unquoted names to lower case, so its message names no_such_table.
            Assert.Equal(-1, oTools.GetData(oTools.Native, new[] { "*,SELECT * FROM NO_SUCH_TABLE" }, ref oDs, ref sErr));
            Assert.Contains("no_such_table", sErr);
            sErr = string.Empty;
            // The first update succeeds and the second fails. The count of 0 read afterwards shows
            // the first update was not kept either, so a failing batch leaves no change behind.
            Assert.Equal(-1, oTools.ExecuteSQL(oTools.Native, new[] { "UPDATE WBS_DETAILS SET REMARKS = 'x' WHERE TASK_ID = 1", "UPDATE WBS_DETAILS SET NO_SUCH_COLUMN = 1", "" }, ref saOut, ref sErr));
            Assert.Contains("no_such_column", sErr);
            string sValue = null;
            oTools.GetFieldValue("SELECT COUNT(*) FROM WBS_DETAILS WHERE REMARKS = 'x'", ref sValue, ref sErr);
            Assert.Equal("0", sValue);
        }

        [Fact]
        public void TSqlIdiomsRunRewritten()
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            string[] saOut = new string[1];
            // A T-SQL upsert. The first run inserts the row with IS_WF_PANE 1, and the second run
            // finds it through the upper-case 'XUNIT' lookup and raises it to 2.
            string sUpsert = "IF EXISTS( SELECT FILE_ID FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'XUNIT' AND TYPE=0) " +
                             "UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = IS_WF_PANE + 1 WHERE LOGIN_NAME = N'xunit' AND TYPE=0 " +
                             "ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) VALUES ( N'xunit',-1,1,0)";

            // DELETE without FROM clears rows left by earlier runs, so the first upsert takes the
            // insert branch.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { "DELETE WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME = N'xunit'" }, ref saOut, ref sErr));
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { sUpsert }, ref saOut, ref sErr));
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { sUpsert }, ref saOut, ref sErr));
            // A quoted alias, CONVERT style 120 (yyyy-mm-dd), TOP 1 with ORDER BY, and a
            // DECLARE/IF/BEGIN batch with + concatenation must all run.
            string[] saSql =
            {
                "*,SELECT COUNT(*)AS 'ROWS', MAX(IS_WF_PANE) PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME = N'xunit'",
                "*,SELECT TASK_NAME, CONVERT(VARCHAR(10), PLAN_START_DATE, 120) AS START_TEXT FROM WBS_DETAILS WHERE TASK_ID IN (SELECT TOP 1 TASK_ID FROM WBS_DETAILS WHERE WBS_ID=" + 1 + "AND IS_SUMMARY = N'0' ORDER BY SLNO DESC)",
                "*,DECLARE @ID INT; SET @ID = -1; SELECT @ID = TASK_ID FROM WBS_DETAILS WHERE TASK_CODE = N'ENG-020' " +
                "IF (@ID > 0) BEGIN SELECT TASK_NAME + ' (' + TASK_CODE + ')' AS LABEL FROM WBS_DETAILS WHERE TASK_ID = @ID END ELSE SELECT 'none' AS LABEL"
            };

            Assert.Equal(1, oTools.GetData(oTools.Native, saSql, ref oDs, ref sErr));
            Assert.Equal(3, oDs.Tables.Count);
            Assert.Equal(1L, oDs.Tables[0].Rows[0]["ROWS"]);
            Assert.Equal(2, oDs.Tables[0].Rows[0]["PANE"]);
            // TOP 1 ordered by SLNO DESC picks the last non-summary task of WBS 1.
            Assert.Equal("Install pumps", oDs.Tables[1].Rows[0]["TASK_NAME"]);
            Assert.Equal("2025-05-05", oDs.Tables[1].Rows[0]["START_TEXT"]);
            Assert.Equal("Pump selection (ENG-020)", oDs.Tables[2].Rows[0]["LABEL"]);
        }

        [Fact]
        public void FailedStatementInsideATransactionLeavesItUsable()
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            string[] saOut = new string[1];

            // "B" begins a transaction and "R" rolls it back.
            Assert.Equal(1, oTools.DBTransaction("B", ref sErr));
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { "UPDATE WBS_DETAILS SET TASK_NAME = N'Renamed' WHERE TASK_ID = 3" }, ref saOut, ref sErr));
            // The division by zero fails inside the open transaction. The next query still runs
            // and sees the uncommitted rename, whereas plain PostgreSQL would refuse every
            // statement until a rollback.
            Assert.Equal(-1, oTools.GetData(oTools.Native, new[] { "*,SELECT 1/0" }, ref oDs, ref sErr));
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = 3" }, ref oDs, ref sErr));
            Assert.Equal("Renamed", oDs.Tables[0].Rows[0][0]);
            Assert.Equal(1, oTools.DBTransaction("R", ref sErr));
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT TASK_NAME FROM WBS_DETAILS WHERE TASK_ID = 3" }, ref oDs, ref sErr));
            // The rollback restores the seeded name.
            Assert.Equal("Pump selection", oDs.Tables[0].Rows[0][0]);
        }
    }
}
