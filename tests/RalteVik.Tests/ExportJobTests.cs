/*
 * Runs whole export jobs and checks both what the window shows and what is written to disk. Each
 * test lays out source folders in a Scratch directory, then starts an ExportRun with an action for
 * the window, a reader name, a report type, an output path and the sources. It then waits for a
 * prompt, a grid row or the status label. Bools queued in Answers are the replies the tests expect
 * yes/no prompts to take. Held keeps the prompt with that text open until the test clears it.
 * Written stores are checked through ExportRun.Entries, which lists each folder with a trailing
 * slash and each item under its folder.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MsgKit;
using Xunit;

namespace RalteVik.Tests
{
    /// <summary>
    /// Each job from the program's start: the export window of Program.CreateExportWindow with the
    /// stand-in components it loads through its Reader/Writer XML, every prompt answered in-process.
    /// All runs are demo runs.
    /// </summary>
    public class ExportJobTests
    {
        [Fact]
        public void NormalExportStoresAFoldersMailsUnderTheirFolders()
        {
            using (Scratch scratch = new Scratch())
            {
                // Two mails, m0.eml and m1.eml, sit at the top and one sits in the Inbox
                // subfolder; these are the three successes the row should show, and the subfolder
                // must be kept in the store.
                string source = scratch.Mails("in/Mailbox", "m", 2);
                scratch.Mails("in/Mailbox/Inbox", "i", 1);
                string output = scratch.Dir("out");
                // A null action leaves the window alone; the output is a folder, so the store
                // inside it takes the source folder's name, Mailbox.pst.
                using (ExportRun run = new ExportRun().Start(null, "EML", "Normal", output, source))
                {
                    run.WaitFor(() => run.Prompted(ExportRun.COMPLETED));
                    // One source gives one grid row, however many subfolders it has.
                    Assert.Equal(1, run.RowCount);
                    // Skip(1) drops the first cell; the rest are the success count 3, the fail
                    // count 0 and the status.
                    Assert.Equal(new object[] { 3, 0, "Complete" }, run.Row(0).Skip(1));
                }
                // Each mail lands under the folder it was read from, and both folders appear as
                // entries of their own.
                Assert.Equal(new[] { "Mailbox/", "Mailbox/Inbox/", "Mailbox/Inbox/i0.eml", "Mailbox/m0.eml", "Mailbox/m1.eml" },
                    ExportRun.Entries(Path.Combine(output, "Mailbox.pst")));
                // No store can be made in a folder that doesn't exist: the export says it failed.
                using (ExportRun run = new ExportRun().Start(null, "EML", "Normal", Path.Combine(scratch.Root, "nowhere"), source))
                {
                    // The failure prompt ends this run, and the completion prompt must not also
                    // appear.
                    run.WaitFor(() => run.Prompted("Exporting Failed."));
                    Assert.False(run.Prompted(ExportRun.COMPLETED));
                    Assert.Equal("Exporting Failed.", run.Ui(() => run.Window.Status_Label.Text));
                }
            }
        }

        [Fact]
        public void DualTierInfoMarksOnlyTheUnreadableSourceFailed()
        {
            using (Scratch scratch = new Scratch())
            {
                string good = Path.Combine(scratch.Dir("in"), "good.eml");
                // The header is 17 characters, so the file is exactly 2048 bytes and its size cell
                // should read 2.0 KB.
                File.WriteAllText(good, "Subject: good\r\n\r\n" + new string('x', 2048 - 17));
                // DualTierInfo gives one row per source file, in the order given, so the missing
                // file is the second row.
                using (ExportRun run = new ExportRun().Start(null, "EML", "DualTierInfo", scratch.Dir("out"), good, Path.Combine(scratch.Root, "in", "missing.eml")))
                {
                    run.WaitFor(() => run.Prompted(ExportRun.COMPLETED));
                    // Source Name, Success Count, Fail Count, Size (KB), Status.
                    Assert.Equal(new object[] { "good.eml", 1, 0, 2.0, "Complete" }, run.Row(0).Skip(1));
                    // Here an unreadable source is not counted as a failed item: both counts stay
                    // 0 and only its status says Failed.
                    Assert.Equal(new object[] { "missing.eml", 0, 0, 0.0, "Failed" }, run.Row(1).Skip(1));
                }
            }
        }

        [Fact]
        public void CompleteCountsEachItemTypeAndListsTheFailedItem()
        {
            using (Scratch scratch = new Scratch())
            {
                // One mail, plus the appointment, contact and task that MsgKit saves as .msg files
                // beside it, should give one of each type in the Box row.
                string source = scratch.Mails("in/Box", "mail", 1);
                Sender sender = new Sender("sender@example.com", "Sender");
                using (Appointment appointment = new Appointment(sender, "Meeting", false))
                {
                    appointment.MeetingStart = DateTime.Now;
                    appointment.MeetingEnd = DateTime.Now.AddHours(1);
                    appointment.Save(Path.Combine(source, "meeting.msg"));
                }
                using (Contact contact = new Contact(sender, "Contact", false))
                {
                    contact.Save(Path.Combine(source, "contact.msg"));
                }
                using (MsgKit.Task task = new MsgKit.Task(sender, "Task", false))
                {
                    task.Save(Path.Combine(source, "task.msg"));
                }
                string empty = Path.Combine(source, "empty.eml");
                // A zero-length file counts as no item type and should show up only in the failed
                // list.
                File.WriteAllText(empty, "");
                using (ExportRun run = new ExportRun().Start(null, "MSG", "Complete", scratch.Dir("out"), source))
                {
                    run.WaitFor(() => run.Prompted(ExportRun.COMPLETED));
                    // Source Name, Mails, Contacts, Calenders, Tasks, Journals, Size (KB) (none for a
                    // folder), Status.
                    Assert.Equal(new object[] { "Box", 1, 1, 1, 1, 0, 0.0, "Complete" }, run.Row(0).Skip(1));
                    // fail_dtbl is private, so it is read by reflection; its first column holds
                    // each failed item's full path, and the empty file must be the only entry.
                    DataTable failed = (DataTable)typeof(ExportProgress).GetField("fail_dtbl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(run.Window);
                    Assert.Equal(new object[] { empty }, failed.Rows.Cast<DataRow>().Select(failedRow => failedRow[0]));
                }
            }
        }

        [Fact]
        public void MergeWritesAllSourcesIntoANewStoreBesideAnExistingOne()
        {
            using (Scratch scratch = new Scratch())
            {
                // An existing store with known content, which the merge must leave untouched.
                string existing = Path.Combine(scratch.Dir("out"), "all.pst");
                File.WriteAllText(existing, "kept");
                // The output names a file and "/merge" comes ahead of the sources, so both sources
                // should go into one store whose name is numbered past the existing all.pst.
                using (ExportRun run = new ExportRun().Start(null, "EML", "Normal", existing, "/merge", scratch.Mails("in/A", "a", 1), scratch.Mails("in/B", "b", 1)))
                {
                    run.WaitFor(() => run.Prompted(ExportRun.COMPLETED));
                }
                Assert.Equal("kept", File.ReadAllText(existing));
                // Each source keeps its own top folder, A and B, inside the single all(1).pst.
                Assert.Equal(new[] { "A/", "A/a0.eml", "B/", "B/b0.eml" }, ExportRun.Entries(Path.Combine(scratch.Root, "out", "all(1).pst")));
            }
        }

        [Fact]
        public void PauseHoldsTheExportAndResumeCompletesIt()
        {
            using (Scratch scratch = new Scratch())
            using (ExportRun run = new ExportRun().Start(window => window.pausebtn.PerformClick(), "EML", "Normal", scratch.Dir("out"), scratch.Mails("in/Mailbox", "m", 3)))
            {
                // Grid cells are boxed, so 1.Equals compares values; == on object would compare
                // references.
                run.WaitFor(() => run.RowCount == 1 && 1.Equals(run.Row(0)[1]));
                // If the count has not moved after half a second, the job is held and not just
                // slow.
                Thread.Sleep(500);
                Assert.Equal(1, run.Row(0)[1]);
                Assert.Equal("Exporting Paused...", run.Ui(() => run.Window.Status_Label.Text));
                // Resume lets the other two mails through, so the count ends at 3.
                run.Do(window => window.resumebtn.PerformClick());
                run.WaitFor(() => run.Prompted(ExportRun.COMPLETED));
                Assert.Equal(3, run.Row(0)[1]);
            }
        }

        [Fact]
        public void StopAnsweredYesStopsTheExport()
        {
            using (Scratch scratch = new Scratch())
            using (ExportRun run = StopAfterFirstItem(scratch, true))
            {
                // Answering yes ends the job: the label changes, OK and Save Report become visible
                // and Pause is hidden.
                run.WaitFor(() => run.Ui(() => run.Window.Status_Label.Text) == "Exporting Stopped...");
                Assert.Equal(new[] { true, true, false }, run.Ui(() => new[] { run.Window.okbtn.Visible, run.Window.savereportbtn.Visible, run.Window.pausebtn.Visible }));
                // A count still at 1 after half a second shows that no further item was exported.
                Thread.Sleep(500);
                Assert.Equal(1, run.Row(0)[1]);
                Assert.False(run.Prompted(ExportRun.COMPLETED));
            }
        }

        [Fact]
        public void StopAnsweredNoLetsTheExportGoOn()
        {
            using (Scratch scratch = new Scratch())
            using (ExportRun run = StopAfterFirstItem(scratch, false))
            {
                // Answering no closes the prompt and the job goes on to export all three mails.
                run.WaitFor(() => run.Prompted(ExportRun.COMPLETED));
                Assert.Equal(3, run.Row(0)[1]);
            }
        }

        /// <summary>
        /// Clicks Stop as the export starts, so it holds the export after its first item, and
        /// answers the prompt once that item is counted.
        /// </summary>
        private static ExportRun StopAfterFirstItem(Scratch p_scratch, bool p_yes)
        {
            // Held is set before Start so the stop prompt stays open instead of being answered at
            // once.
            ExportRun run = new ExportRun();
            run.Held = "Are you sure you want to stop the export process ?";
            // This is the reply the prompt takes once it is released.
            run.Answers.Enqueue(p_yes);
            run.Start(window => window.stopbtn.PerformClick(), "EML", "Normal", p_scratch.Dir("out"), p_scratch.Mails("in/Mailbox", "m", 3));
            // Waits until the prompt is showing and exactly one item is counted, so the answer
            // acts after the first item.
            run.WaitFor(() => run.HeldShown && run.RowCount == 1 && 1.Equals(run.Row(0)[1]));
            // Clearing Held releases the prompt, which then takes the queued answer.
            run.Held = null;
            return run;
        }

        [Fact]
        public void SaveReportWritesTheGridAndTheFailedItems()
        {
            using (Scratch scratch = new Scratch())
            {
                // Two readable mails, a zero-length one and a missing second source should give 2
                // successes and 2 failures in the report.
                string source = scratch.Mails("in/Mailbox", "m", 2);
                string empty = Path.Combine(source, "empty.eml");
                File.WriteAllText(empty, "");
                // The last source can't be read: it counts as failed and still ends the row.
                string missing = Path.Combine(scratch.Root, "in", "missing.eml");
                using (ExportRun run = new ExportRun().Start(null, "EML", "Normal", scratch.Dir("out"), source, missing))
                {
                    run.WaitFor(() => run.Prompted(ExportRun.COMPLETED));
                    // This is the path the save dialog is expected to return.
                    run.ReportPath = Path.Combine(scratch.Root, "Report.csv");
                    run.Do(window => window.savereportbtn.PerformClick());
                    run.WaitFor(() => run.Prompted("Report Saved Successfully."));
                }
                // The main file has a header and one totals line; the failed list goes to a
                // sibling file with _Failed added to the name, and every line ends in a comma.
                Assert.Equal(new[] { "Success Count, Fail Count, Status", "2,2,Completed," }, File.ReadAllLines(Path.Combine(scratch.Root, "Report.csv")));
                Assert.Equal(new[] { "Failed File Path,", empty + ",", missing + "," }, File.ReadAllLines(Path.Combine(scratch.Root, "Report_Failed.csv")));
            }
        }

        [Fact]
        public void CloseAnsweredNoKeepsTheWindowAndYesClosesItAndRemovesTheTempFolder()
        {
            using (Scratch scratch = new Scratch())
            using (ExportRun run = new ExportRun().Start(window => window.pausebtn.PerformClick(), "EML", "Normal", scratch.Dir("out"), scratch.Mails("in/Mailbox", "m", 3)))
            {
                run.WaitFor(() => run.RowCount == 1 && 1.Equals(run.Row(0)[1]));
                // The path is read before closing because the folder is expected to be gone
                // afterwards.
                string temp = run.Ui(() => run.Window.TempPath);
                Assert.True(Directory.Exists(temp));
                // Answering no to the close prompt must keep the window open.
                run.Answers.Enqueue(false);
                run.Do(window => window.Close());
                run.WaitFor(() => run.Prompted("Do you want to close Export Window ?"));
                Assert.True(run.Ui(() => run.Window.Visible));
                // The second close is expected to shut the window and delete its temp folder.
                run.Do(window => window.Close());
                run.WaitFor(() => run.Closed);
                Assert.False(Directory.Exists(temp));
            }
        }

        [Fact]
        public void DriveFullAnsweredNoStopsTheExport()
        {
            using (Scratch scratch = new Scratch())
            {
                string drive = scratch.Dir("drive");
                // Mounts a 64 KB tmpfs on the scratch folder to get a small drive. This needs the
                // right to mount, and a nonzero exit fails the test at once.
                Assert.Equal(0, Run("mount", "-t tmpfs -o size=64k tmpfs " + drive));
                try
                {
                    // 24 KB of filler leaves at most 40 KB free, which is too little for the 48 KB
                    // mail below.
                    File.WriteAllBytes(Path.Combine(drive, "filler"), new byte[24 * 1024]);
                    string source = scratch.Dir("in/Mailbox");
                    byte[] noise = new byte[48 * 1024];
                    // A fixed seed makes every run write the same bytes.
                    new Random(1).NextBytes(noise);
                    File.WriteAllBytes(Path.Combine(source, "big.eml"), noise);
                    ExportRun run = new ExportRun();
                    // Answering no to the drive-full prompt cancels the export.
                    run.Answers.Enqueue(false);
                    using (run.Start(null, "EML", "Normal", drive, source))
                    {
                        run.WaitFor(() => run.Prompted("Please free up drive space and click YES to continue or NO to cancel export process."));
                        run.WaitFor(() => run.Ui(() => run.Window.Status_Label.Text) == "Exporting Stopped...");
                        // After a drive-full cancel the job should end in the same stopped state
                        // as a user stop: OK and Save Report shown, Pause hidden.
                        Assert.Equal(new[] { true, true, false }, run.Ui(() => new[] { run.Window.okbtn.Visible, run.Window.savereportbtn.Visible, run.Window.pausebtn.Visible }));
                    }
                }
                finally
                {
                    // A lazy unmount detaches the tmpfs even if a file in it is still open, and
                    // the finally block runs it even when an assertion fails.
                    Run("umount", "-l " + drive);
                }
            }
        }

        [Fact]
        public void DemoExportsTenOfTwelveMails()
        {
            using (Scratch scratch = new Scratch())
            {
                string output = scratch.Dir("out");
                // Twelve mails are run against the demo limit of ten.
                using (ExportRun run = new ExportRun().Start(null, "EML", "Normal", output, scratch.Mails("in/Mailbox", "m", 12)))
                {
                    run.WaitFor(() => run.Prompted(ExportRun.COMPLETED));
                    // The demo limit is announced by a prompt of its own.
                    Assert.True(run.Prompted("Demo version will export only 10 items."));
                    // The row should count ten successes, and the store below should hold only ten
                    // mails.
                    Assert.Equal(10, run.Row(0)[1]);
                }
                Assert.Equal(10, ExportRun.Entries(Path.Combine(output, "Mailbox.pst")).Count(name => name.EndsWith(".eml")));
            }
        }

        /// <summary>
        /// Starts the command without the shell, waits for it and returns its exit code, which
        /// callers check against 0.
        /// </summary>
        private static int Run(string p_command, string p_arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(p_command, p_arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
