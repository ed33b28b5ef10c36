/*
 * Checks the private rules of ExportProgress one at a time through reflection: store naming and
 * numbering, folder pooling, reader and writer lookup, CSV cell escaping, report file naming,
 * duration text and progress math. Most tests build an ExportProgress with GetUninitializedObject,
 * so no constructor runs and no controls exist. The statics the code reads, such as the logger,
 * Reader and the ApplicationSettingInfo values, are shared across tests, so each test sets the
 * ones it relies on first and puts back any it changed. Call, SetStatic, StoreFor and Lookup wrap
 * the reflection and read results back from the argument arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Logger;
using RalteVik.Models;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace RalteVik.Tests
{
    /// <summary>
    /// The rules the export jobs rest on, reached by reflection where they are private.
    /// </summary>
    public class ExportRulesTests
    {
        /// <summary>
        /// One log file in the temp folder, shared by every test in this class.
        /// </summary>
        private static readonly ExceptionLogger Log = new ExceptionLogger(Path.Combine(Path.GetTempPath(), "RalteVik.Tests.log"));

        /// <summary>
        /// xUnit creates a new instance for each test, so the private static logger is set before
        /// every test, ahead of any code that logs.
        /// </summary>
        public ExportRulesTests()
        {
            SetStatic("m_LogObj", Log);
        }

        /// <summary>
        /// PST keeps the source name, and an empty PST source gives CyvaVex.pst. EML drops the
        /// extension or takes a folder's name. MSG appends .pst to the whole name. DBX drops only
        /// the last extension, so archive.old.dbx becomes archive.old.pst.
        /// </summary>
        [Theory]
        [InlineData(Readers.PST, "box.pst", "box.pst")]
        [InlineData(Readers.PST, "", "CyvaVex.pst")]
        [InlineData(Readers.EML, "mail.eml", "mail.pst")]
        [InlineData(Readers.EML, "Mailbox", "Mailbox.pst")]
        [InlineData(Readers.MSG, "note.msg", "note.msg.pst")]
        [InlineData(Readers.DBX, "archive.old.dbx", "archive.old.pst")]
        public void StoreIsNamedAfterTheSourceByReaderType(Readers p_reader, string p_source, string p_store)
        {
            using (Scratch scratch = new Scratch())
            {
                Assert.Equal(p_store, Path.GetFileName(StoreFor(p_reader, scratch.Dir("out"), p_source).p_strPath));
                // The static DestinationFileName is expected to hold the same name afterwards.
                Assert.Equal(p_store, ExportProgress.DestinationFileName);
            }
        }

        [Fact]
        public void AnExistingStoreIsKeptAndANumberedOneMade()
        {
            using (Scratch scratch = new Scratch())
            {
                string output = scratch.Dir("out");
                // An existing store with this name, which must not be reused.
                File.WriteAllText(Path.Combine(output, "box.pst"), "kept");
                CreateWriterParams store = StoreFor(Readers.PST, output, "box.pst");
                // The store takes the next free numbered name instead.
                Assert.Equal("box(1).pst", Path.GetFileName(store.p_strPath));
                // The size limit is in bytes: 21474836480 is 20 × 1024 × 1024 × 1024.
                Assert.Equal(21474836480, store.SizeLimit);
            }
        }

        [Fact]
        public void NewFileNameCountsUpToAFreeName()
        {
            using (Scratch scratch = new Scratch())
            {
                string output = scratch.Dir("out");
                // With a.pst and a(1).pst taken, the name becomes a(2).pst, while a free name
                // comes back unchanged; only the file name is returned, without its folder.
                File.WriteAllText(Path.Combine(output, "a.pst"), "");
                File.WriteAllText(Path.Combine(output, "a(1).pst"), "");
                Assert.Equal("a(2).pst", ExportProgress.GetNewFileName(output + "\\a.pst"));
                Assert.Equal("b.pst", ExportProgress.GetNewFileName(output + "\\b.pst"));
            }
        }

        [Fact]
        public void LongPathsAreTrimmedFromTheEndOfTheBaseName()
        {
            // 255 characters is the first length counted as long.
            Assert.False(ExportProgress.IsLongFilePath(new string('a', 254)));
            Assert.True(ExportProgress.IsLongFilePath(new string('a', 255)));
            // Three characters are cut from the end of the name before its extension, so
            // mailbox(1).pst loses its (1).
            Assert.Equal("mailbox.pst", Call(null, "TrimNCharsInFileName", "mailbox(1).pst", 3));
        }

        [Theory]
        [InlineData(Readers.PST, false, "\\Top\\Inbox\\Sub", "\\Sub")]
        [InlineData(Readers.EML, true, "\\Mailbox\\Inbox", "\\All Mails")]
        [InlineData(Readers.MSG, false, "\\Mailbox\\Inbox", "\\Inbox")]
        [InlineData(Readers.DBX, false, "\\Local Folders\\Inbox", "\\Local Folders")]
        [InlineData(Readers.PST, false, "", "\\All Mails")]
        public void FoldersArePooledUnderThePathTheirReaderTypeGives(Readers p_reader, bool p_single, string p_path, string p_pooled)
        {
            // Report type and Reader are statics shared across tests, so each case sets them
            // first.
            ApplicationSettingInfo.ReportTypeInfo = ReportType.Normal;
            ExportProgress window = Uninitialized();
            SetStatic("Reader", p_reader);
            window.isSingleTon = p_single;
            // A file source: its folders are named after their last segment.
            typeof(ExportProgress).GetField("CurrentFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, "/nowhere/mail.msg");
            // A folder with an id, a path and a mailbox name, as the reader's folder event passes
            // it.
            Folder folder = new Folder();
            folder.m_objFolderID = new FolderID();
            folder.m_objFolderID.m_strFolderID = "id";
            folder.m_folderPath = p_path;
            folder.m_strMailboxName = "Mailbox";
            // Feeds the folder to the private folder handler, which should record it in
            // m_poolFolders under its id.
            Call(window, "p_IReaderObj_eGetFolder", folder);
            // PST and MSG keep the last path segment and DBX keeps the first. A singleton EML
            // source and an empty path both pool under \All Mails.
            Assert.Equal(p_pooled, window.m_poolFolders["id"].m_folderPath);
            // The pooled entry is a separate Folder, so the reported one keeps its path.
            Assert.Equal(p_path, folder.m_folderPath);
        }

        [Theory]
        [InlineData("", "MSG", null, true)]
        [InlineData(".dbx", "", null, true)]
        [InlineData(".eml", "PST", null, false)]
        [InlineData("", "XYZ", null, false)]
        [InlineData("", "EML", "bin", true)]
        public void ReadersAreFoundByNameAndExtension(string p_extension, string p_name, string p_dllFolder, bool p_found)
        {
            // /nowhere holds no component file, so a match there names the assembly; the test
            // output folder holds the file, so a match there gives its full path.
            string folder = (p_dllFolder == null) ? "/nowhere" : Path.GetDirectoryName(typeof(ExportRulesTests).Assembly.Location);
            ApplicationSettingInfo.ScanFileExt = p_extension;
            ApplicationSettingInfo.ReaderName = p_name;
            try
            {
                // The lookup fills its first two arguments, class name then component, and leaves
                // both empty when nothing matches.
                object[] found = Lookup("GetClassNameFromReaderXMLFile", folder);
                string dll = (p_dllFolder == null) ? "TORTEZA.Stubs" : folder + "\\TORTEZA.Stubs.dll";
                // A reader name alone, or an extension with no name, finds the reader; an unknown
                // name, or an extension paired with another reader's name, finds nothing.
                Assert.Equal(p_found ? new object[] { "TORTEZA.Reader.Component.MessageFileReader", dll } : new object[] { "", "" }, found);
            }
            finally
            {
                // ScanFileExt is static, so it is emptied again for the tests that follow.
                ApplicationSettingInfo.ScanFileExt = string.Empty;
            }
        }

        [Fact]
        public void WritersAreFoundByNameInAnyCase()
        {
            try
            {
                ApplicationSettingInfo.WriterName = "pst";
                // The writer name matches whatever its case.
                Assert.Equal(new object[] { "TORTEZA.Writer.Component.StoreWriter", "TORTEZA.Stubs" }, Lookup("GetClassNameFromWriterXMLFile", "/nowhere"));
                ApplicationSettingInfo.WriterName = "XYZ";
                Assert.Equal(new object[] { "", "" }, Lookup("GetClassNameFromWriterXMLFile", "/nowhere"));
            }
            finally
            {
                // Puts back PST for the tests that follow.
                ApplicationSettingInfo.WriterName = "PST";
            }
        }

        [Theory]
        [InlineData("plain", "plain")]
        [InlineData("a,b", "\"a,b\"")]
        [InlineData("say \"hi\"", "say \"\"hi\"\"")]
        [InlineData("a, b\"c", "\" a, b\"\"c \" ")]
        [InlineData("line\r\n\t two", "line two")]
        [InlineData("a%2Fb%5Cc%252F", "a/b\\c%2F")]
        public void CsvCellsAreQuotedAndUnescaped(string p_value, string p_cell)
        {
            // A comma alone gets plain quotes and a quote alone is doubled, while a value with
            // both is wrapped in quotes with inner spaces and a trailing space. CR, LF and tab are
            // removed. Percent escapes are decoded once, so %252F becomes %2F.
            Assert.Equal(p_cell, Call(Uninitialized(), "validate", p_value));
        }

        [Theory]
        [InlineData("/tmp/reports/Report", "Report")]
        [InlineData("/tmp/reports/Report.csv.csv", "Report")]
        public void ReportNamesGetOneCsvExtension(string p_chosen, string p_name)
        {
            // The last three arguments are filled in by the call: extension, base name and folder.
            object[] args = { p_chosen, null, null, null };
            Call(Uninitialized(), "ValidateCSVFileName", args);
            // A bare name gains .csv, and a doubled .csv is stripped back to the bare name.
            Assert.Equal(new object[] { ".csv", p_name, "/tmp/reports" }, new[] { args[1], args[2], args[3] });
        }

        [Fact]
        public void DurationFoldsDaysIntoHours()
        {
            DateTime start = new DateTime(2026, 1, 1, 10, 0, 0);
            // One day, two hours, five minutes and nine seconds read as 26 hours, with minutes and
            // seconds padded to two digits.
            Assert.Equal("26 hrs: 05 mins: 09 Seconds", Call(Uninitialized(), "CalculateDuration", start.ToString(), start.AddDays(1).AddHours(2).AddMinutes(5).AddSeconds(9).ToString()));
            // An empty end time gives an empty string rather than an error.
            Assert.Equal("", Call(Uninitialized(), "CalculateDuration", start.ToString(), ""));
        }

        [Fact]
        public void PercentagesAreTheShareDoneAndMinusOneOnError()
        {
            ExportProgress window = Uninitialized();
            FieldInfo files = typeof(ExportProgress).GetField("files", BindingFlags.NonPublic | BindingFlags.Instance);
            files.SetValue(window, new List<string> { "a" });
            // With one file, (1, 0) is 100%; with three files, (2, 1) is 33%.
            Assert.Equal(100, window.CalculatePercentage_Folderwise(1, 0));
            files.SetValue(window, new List<string> { "a", "b", "c" });
            Assert.Equal(33, window.CalculatePercentage_Folderwise(2, 1));
            // A null file list, or a total of 0 below, gives -1 instead of throwing.
            files.SetValue(window, null);
            Assert.Equal(-1, window.CalculatePercentage_Folderwise(1, 0));
            window.TotalFilesCount = 1;
            Assert.Equal(100, window.CalculatePercentage_Filewise(0));
            window.TotalFilesCount = 200;
            // 50 of 200 files is 25%.
            Assert.Equal(25, window.CalculatePercentage_Filewise(50));
            window.TotalFilesCount = 0;
            Assert.Equal(-1, window.CalculatePercentage_Filewise(50));
        }

        [Fact]
        public void ProgressBarNeverMovesBackAndCapsPastAHundredAt99()
        {
            ApplicationSettingInfo.ReportTypeInfo = ReportType.Normal;
            // A window built through its constructor over an empty file list, so the progress bar
            // control exists.
            using (ExportRun run = new ExportRun().Start(() => new ExportProgress(new List<string>(), Log, null, null, false), null))
            {
                int[] values = new int[4];
                float[] steps = { 50, 30, -1, 150 };
                for (int i = 0; i < steps.Length; i++)
                {
                    // The method is private, so it is called by reflection, and the bar's value is
                    // read back after each step.
                    Call(run.Window, "UpdateProgressbar", steps[i]);
                    values[i] = run.Ui(() => run.Window.prgBarFinalStatus.Value);
                }
                // 30 and -1 leave the bar at 50 because it never moves back, and 150 is capped at
                // 99, not 100.
                Assert.Equal(new[] { 50, 50, 50, 99 }, values);
            }
        }

        private static CreateWriterParams StoreFor(Readers p_reader, string p_output, string p_source)
        {
            // Reader is the static that the naming rules branch on.
            SetStatic("Reader", p_reader);
            object[] args = { p_output, p_source, new CreateWriterParams() };
            // Reading args[2] afterwards picks up the filled parameters whether they were written
            // in place or passed back by reference.
            Assert.Equal(true, Call(null, "SetPSTExprtParams", args));
            return (CreateWriterParams)args[2];
        }

        private static object[] Lookup(string p_method, string p_dllFolder)
        {
            // Invoke copies out arguments back into this array, so slots 0 and 1 hold the results
            // after the call.
            object[] args = { null, null, p_dllFolder };
            Call(null, p_method, args);
            return new[] { args[0], args[1] };
        }

        private static ExportProgress Uninitialized()
        {
            // Builds the form without running any constructor: its fields are null or zero and no
            // controls exist, so only methods that use none of them can be called.
            return (ExportProgress)FormatterServices.GetUninitializedObject(typeof(ExportProgress));
        }

        private static void SetStatic(string p_field, object p_value)
        {
            // Private static fields are set on the type, with a null target.
            typeof(ExportProgress).GetField(p_field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, p_value);
        }

        private static object Call(object p_target, string p_method, params object[] p_args)
        {
            // Finds the method by name among public and private, static and instance members;
            // static methods take a null target.
            return typeof(ExportProgress).GetMethod(p_method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .Invoke(p_target, p_args);
        }
    }
}
