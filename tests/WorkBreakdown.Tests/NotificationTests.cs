/*
 * Tests of the mail texts, event subscriptions and budget alert. Each test opens the WBS window
 * with RelatedUi.OpenWbs and calls its menu handlers by name. RelatedUi.Answering runs that call
 * and passes each dialog that opens to the next handler given, in order, so nested pickers are
 * answered after the dialog that opens them. Answering returns the texts shown, which the tests
 * compare with message texts. Results are read back by SQL through RelatedUi.Value and Query.
 * Dispose closes every frmMain left open and pumps messages so the next test starts with no
 * windows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace WorkBreakdown.Tests
{
    /// <summary>
    /// Notification mail texts, subscriptions to task and genealogy events and the budget-utilisation alert, from
    /// the WBS window of P-1001: task 2 (genealogy 4) is budgeted 20 hours and has 12 hours booked by engineer.
    /// </summary>
    public class NotificationTests : IDisposable
    {
        /// <summary>Closes the windows the test opened.</summary>
        public void Dispose() { foreach (Form o in Application.OpenForms.Cast<Form>().Where(f => f is frmMain).ToList()) o.Close(); TestDb.Pump(); }

        /// <summary>Picks the mail event in the dialog (which loads its stored texts), then types subject and body.</summary>
        private static void Texts(frmNotificationMailConfig f, int iEvent, string sSubject, string sBody)
        {
            // The event is set first because picking it loads its stored texts; subject or body
            // typed before this would be overwritten.
            RelatedUi.Get<ComboBox>(f, "cboMailEvents").SelectedValue = iEvent;
            RelatedUi.Get<TextBox>(f, "txtSubject").Text = sSubject;
            // The editor's DocumentText is what the dialog stores as MAIL_MESSAGE, as the HTML
            // compared in the asserts shows.
            RelatedUi.Get<WrenchEditorControl.LAMBEditor>(f, "lambEditor").DocumentText = sBody;
        }

        /// <summary>
        /// Joins subject and body with '|' for one event of WBS 1. When no row is stored the tests
        /// compare the result with null, as the refused and emptied cases expect.
        /// </summary>
        private static string Content(int iEvent) { return RelatedUi.Value("SELECT MAIL_SUBJECT || '|' || MAIL_MESSAGE FROM WBS_NOTIFICATION_CONTENTS WHERE WBS_ID = 1 AND MAIL_EVENT = " + iEvent); }

        /// <summary>Selects the row of the event type (0 forecast start .. 3 actual finish) in the subscription grid.</summary>
        private static void SelectEvent(frmNotification f, int iType)
        {
            // FocusedView is the grid's current view, cast to GridView so data row handles 0 to
            // DataRowCount-1 can be searched.
            GridView oView = (GridView)RelatedUi.Get<DevExpress.XtraGrid.GridControl>(f, "gcTask").FocusedView;
            // Compared as text so the column's numeric type does not matter; First throws if no
            // row has the event type, failing the test here.
            int iHandle = Enumerable.Range(0, oView.DataRowCount).First(h => oView.GetDataRow(h)["NOTIFICATION_EVENT_TYPE"].ToString() == iType.ToString());
            // Only the event's row is left selected and focused, so handlers that act on the
            // selection see that one event.
            oView.ClearSelection();
            oView.FocusedRowHandle = iHandle;
            oView.SelectRow(iHandle);
        }

        /// <summary>
        /// The placeholder for "Task name" is inserted into the subject, so the stored subject is
        /// the placeholder followed by the typed " started".
        /// </summary>
        [Fact]
        public void MailConfig_SavesTheEventsSubjectAndBodyForTheWbs()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            List<string> lstProperties = null;
            // The handler fills the config dialog before OK saves it; no other dialog is expected,
            // so the returned list stays empty.
            List<string> lstShown = RelatedUi.Answering(() => RelatedUi.Call(oWbs, "bbiNotifyMailConfig_ItemClick", null, null),
                RelatedUi.Press<frmNotificationMailConfig>("btnOK", f =>
                {
                    ComboBox oProps = RelatedUi.Get<ComboBox>(f, "cboProperties");
                    // GetItemText gives each item's displayed name, so the list can be checked for
                    // "Planned finish".
                    lstProperties = oProps.Items.Cast<object>().Select(o => oProps.GetItemText(o)).ToList();
                    Texts(f, 2, " started", "<p>The task has started.</p>");
                    oProps.SelectedValue = "Task name";
                    // Clicking the subject first makes the insert go into the subject rather than
                    // the body.
                    RelatedUi.Call(f, "txtSubject_Click", null, EventArgs.Empty);
                    RelatedUi.Call(f, "btnInsert_Click", null, EventArgs.Empty);
                }));

            Assert.Empty(lstShown);
            Assert.Contains("Planned finish", lstProperties);
            Assert.Equal("<<Task name>> started|<p>The task has started.</p>", Content(2));
        }

        /// <summary>Texts stored for two events are shown again on reopening, and OK keeps them.</summary>
        [Fact]
        public void MailConfigReopened_ShowsAndKeepsTheStoredTexts()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            string sShown = null;
            // Each call of Open reopens the config dialog from the WBS window and ends it with OK.
            Action<Action<frmNotificationMailConfig>> Open = a => RelatedUi.Answering(() => RelatedUi.Call(oWbs, "bbiNotifyMailConfig_ItemClick", null, null), RelatedUi.Press("btnOK", a));
            // Event 1 is saved by Apply, then event 2 is typed and left for OK. Both are stored,
            // so switching events after Apply keeps event 1's texts.
            Open(f => { Texts(f, 1, "Scheduled", "<p>Scheduled.</p>"); RelatedUi.Call(f, "btnApply_Click", null, EventArgs.Empty); Texts(f, 2, "Started", "<p>Started.</p>"); });
            // The reopened dialog shows event 1's subject without any event being picked.
            Open(f => sShown = RelatedUi.Get<TextBox>(f, "txtSubject").Text);

            Assert.Equal("Scheduled", sShown);
            Assert.Equal("Scheduled|<p>Scheduled.</p> Started|<p>Started.</p>", Content(1) + " " + Content(2));
        }

        /// <summary>Subject and body go together: one alone is refused, both emptied remove the stored texts.</summary>
        [Fact]
        public void MailConfig_RefusesHalfFilledTextsAndRemovesEmptiedOnes()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            List<string> lstStored = new List<string>();
            // Types the texts for event 3, applies them and records what is stored after each
            // Apply.
            Action<frmNotificationMailConfig, string, string> Apply = (f, s, b) =>
            {
                Texts(f, 3, s, b);
                RelatedUi.Call(f, "btnApply_Click", null, EventArgs.Empty);
                lstStored.Add(Content(3));
            };
            List<string> lstShown = RelatedUi.Answering(() => RelatedUi.Call(oWbs, "bbiNotifyMailConfig_ItemClick", null, null),
                RelatedUi.Press<frmNotificationMailConfig>("btnCancel", f => { Apply(f, "Done", ""); Apply(f, "Done", "<p>Completed.</p>"); Apply(f, "", ""); }));

            // Only the half-filled attempt shows a message. The text is compared exactly,
            // including its double space.
            Assert.Equal(new[] { "Mandatory details are not  supplied for performing this operation" }, lstShown);
            // The refused attempt stores nothing, the full one stores both texts, and emptying
            // both removes the row again.
            Assert.Equal(new string[] { null, "Done|<p>Completed.</p>", null }, lstStored);
        }

        [Fact]
        public void SubscribeNotify_SubscribesAUserToAnEventOfTheTask()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            // The user picker opened by btnTskAddUsers_Click is answered by the Pick handler after
            // the notification dialog's handler.
            List<string> lstShown = RelatedUi.Answering(() => RelatedUi.Call(oWbs, "bbiSubsNotify_ItemClick", null, null),
                RelatedUi.Press<frmNotification>("btnSave", f =>
                {
                    SelectEvent(f, 2);
                    RelatedUi.Call(f, "btnTskAddUsers_Click", null, EventArgs.Empty);
                    // Select returns the rows added for engineer; [0] throws if the picker added
                    // none. The delay flag is set directly in that data row.
                    RelatedUi.Get<DataSet>(f, "oDsTaskDetails").Tables["TASK_NOTIFICATION_DETAILS"].Select("LOGIN_NAME = 'engineer'")[0]["ON_DELAY_EVENT"] = 1;
                }),
                RelatedUi.Pick("LOGIN_NAME", "engineer"));

            Assert.Equal(new[] { "Notification configured successfully." }, lstShown);
            // Only the first saved row is checked: task 2, engineer, event type 2, ON_EVENT 0 and
            // ON_DELAY_EVENT 1.
            Assert.Equal("2,engineer,2,0,1", string.Join(",", RelatedUi.Query("SELECT TASK_ID, LOGIN_NAME, NOTIFICATION_EVENT_TYPE, ON_EVENT, ON_DELAY_EVENT FROM WBS_NOTIFICATION").Rows[0].ItemArray));
        }

        [Fact]
        public void InheritNotification_SubscribesAGroupToTheTasksGenealogy()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            // Inherited subscriptions are stored per genealogy in WBS_NOTIFICATION_GENO, not per
            // task.
            List<string> lstShown = RelatedUi.Answering(() => RelatedUi.Call(oWbs, "bbiInheritNotification_ItemClick", null, null),
                RelatedUi.Press<frmNotification>("btnSave", f =>
                {
                    SelectEvent(f, 1);
                    RelatedUi.Call(f, "btnTskAddUserGroups_Click", null, EventArgs.Empty);
                    RelatedUi.Get<DataSet>(f, "oDsGenoNotify").Tables[0].Select("GROUP_CODE = 2")[0]["ON_EVENT"] = 1;
                }),
                RelatedUi.Pick("GROUP_CODE", 2));

            Assert.Equal(new[] { "Notification configured successfully." }, lstShown);
            // Genealogy 4 is task 2's, so the row holds genealogy 4, group 2, event type 1 and
            // ON_EVENT 1.
            Assert.Equal("4,2,1,1", string.Join(",", RelatedUi.Query("SELECT GENO_KEY, GROUP_CODE, NOTIFICATION_EVENT_TYPE, ON_EVENT FROM WBS_NOTIFICATION_GENO").Rows[0].ItemArray));
        }

        /// <summary>A subscriber with no event ticked is listed and nothing is saved.</summary>
        [Fact]
        public void Subscription_WithoutAnEventTicked_IsNotSaved()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            bool bListed = false;
            // The fourth handler answers only a frmHelpGrid: because && short-circuits, Click runs
            // only on that form, and bListed is true only if it was shown and clicked.
            RelatedUi.Answering(() => RelatedUi.Call(oWbs, "bbiSubsNotify_ItemClick", null, null),
                RelatedUi.Press<frmNotification>("btnClose", f => { SelectEvent(f, 0); RelatedUi.Call(f, "btnTskAddUsers_Click", null, EventArgs.Empty); RelatedUi.Call(f, "btnSave_Click", null, EventArgs.Empty); }),
                RelatedUi.Pick("LOGIN_NAME", "planner"),
                f => bListed = f is Utilities.frmHelpGrid && RelatedUi.Click(f, "OK", "Close"));

            Assert.True(bListed);
            // The save stopped at the listing, so no subscription row exists.
            Assert.Equal("0", RelatedUi.Value("SELECT COUNT(*) FROM WBS_NOTIFICATION"));
        }

        /// <summary>Removing users with an event's group row selected removes the users under it.</summary>
        [Fact]
        public void Subscription_RemovingUsersByTheEventsGroupRow_RemovesThem()
        {
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);
            DataTable oDt = null;
            RelatedUi.Answering(() => RelatedUi.Call(oWbs, "bbiSubsNotify_ItemClick", null, null),
                RelatedUi.Press<frmNotification>("btnClose", f =>
                {
                    SelectEvent(f, 2);
                    RelatedUi.Call(f, "btnTskAddUsers_Click", null, EventArgs.Empty);
                    GridView oView = (GridView)RelatedUi.Get<DevExpress.XtraGrid.GridControl>(f, "gcTask").FocusedView;
                    // GetParentRowHandle gives the group row above engineer's data row, so only
                    // the event's group row ends up selected.
                    int iGroup = oView.GetParentRowHandle(Enumerable.Range(0, oView.DataRowCount).First(h => oView.GetDataRow(h)["LOGIN_NAME"].ToString() == "engineer"));
                    oView.ClearSelection();
                    oView.FocusedRowHandle = iGroup;
                    oView.SelectRow(iGroup);
                    // With only the group row selected, removal still takes the users grouped
                    // under it.
                    RelatedUi.Call(f, "btnTskRemoveUsers_Click", null, EventArgs.Empty);
                    oDt = RelatedUi.Get<DataSet>(f, "oDsTaskDetails").Tables["TASK_NOTIFICATION_DETAILS"];
                }),
                RelatedUi.Pick("LOGIN_NAME", "engineer"));

            // oDt was captured while the dialog was open; no engineer row is left in it.
            Assert.Empty(oDt.Select("LOGIN_NAME = 'engineer'"));
        }

        [Fact]
        public void BudgetUtilizationAlert_MailsBudgetAgainstBookedHours()
        {
            // The mail program is a host program: a stand-in xdg-open (Utilities.MailTools hands it the mailto: link) keeps the link.
            string sDir = Path.Combine(Path.GetTempPath(), "wbs-jobsij-mail");
            // A shell script named xdg-open writes its first argument to mail.txt, and its folder
            // is put first on PATH so the script is found before any other xdg-open.
            string sMail = Path.Combine(sDir, "mail.txt");
            Directory.CreateDirectory(sDir);
            // An old mail.txt is deleted so the wait below cannot pick up a previous run's file.
            File.Delete(sMail);
            File.WriteAllText(Path.Combine(sDir, "xdg-open"), "#!/bin/sh\nprintf '%s' \"$1\" > " + sMail + "\n");
            // WaitForExit ensures the script is executable before the alert starts it.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(sDir, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", sDir + ":" + Environment.GetEnvironmentVariable("PATH"));
            frmWBSMain oWbs = RelatedUi.OpenWbs(2);

            Assert.Empty(RelatedUi.Answering(() => RelatedUi.Call(oWbs, "tsmBudgetUtilizationAlert_Click", null, EventArgs.Empty)));
            // The script runs as a separate process, so this waits up to 50 × 100 ms, about 5
            // seconds, for the file. ReadAllText then throws if the file never appeared.
            for (int i = 0; i < 50 && !File.Exists(sMail); i++) System.Threading.Thread.Sleep(100);
            // The link arrives percent-encoded; unescaping lets the asserts compare plain text.
            string sText = Uri.UnescapeDataString(File.ReadAllText(sMail));
            Assert.StartsWith("mailto:admin@example.com?subject=Budget Utilization Alert&body=", sText);
            // The row shows task 2's 20 budgeted hours, the 12 booked and the 8 left (20 − 12).
            Assert.Contains("<td>1</td><td>Hydraulic calculations</td> <td>20.0000</td><td>12.0000</td> <td>8.0000</td>", sText);
        }
    }
}
