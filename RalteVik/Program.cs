using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Logger;
using RalteVik.Models;

namespace RalteVik
{
    /// <summary>
    /// The start: takes the export's settings from the command line, opens the export window and
    /// runs the export on a background thread while the window is shown.
    /// </summary>
    internal static class Program
    {
        internal const string USAGE = "Usage: RalteVik.exe <PST|EML|MSG|DBX|DXL> <Normal|DualTierInfo|Complete> <destination> [/merge] [/single] <source>...";

        [STAThread]
        private static int Main(string[] args)
        {
            ExportProgress window = CreateExportWindow(args);
            if (window == null)
            {
                Console.Error.WriteLine(USAGE);
                return 1;
            }
            Application.Run(window);
            // Exit here: returning would let Mono abort a held export thread and run its finally on the closed window.
            Environment.Exit(0);
            return 0;
        }

        /// <summary>
        /// Sets the settings from args and creates the export window, which starts exporting when
        /// it is shown; null when args are wrong.
        /// </summary>
        internal static ExportProgress CreateExportWindow(string[] args)
        {
            if (args.Length < 4 || !Enum.IsDefined(typeof(Readers), args[0]) || args[0] == Readers.UNKNOWN.ToString()
                || !Enum.IsDefined(typeof(ReportType), args[1]))
            {
                return null;
            }
            int index = 3;
            bool merge = false;
            bool single = false;
            for (; index < args.Length && (args[index] == "/merge" || args[index] == "/single"); index++)
            {
                merge |= (args[index] == "/merge");
                single |= (args[index] == "/single");
            }
            if (index == args.Length)
            {
                return null;
            }
            List<string> sources = args.Skip(index).Select(source => Path.GetFullPath(source).TrimEnd('\\', '/')).ToList();
            ApplicationSettingInfo.ReaderName = args[0];
            ApplicationSettingInfo.ReportTypeInfo = (ReportType)Enum.Parse(typeof(ReportType), args[1]);
            Directory.CreateDirectory(Common.TempFolderPath);
            ExceptionLogger logger = new ExceptionLogger(Common.TempFolderPath + "RalteVik.log");
            Readers reader = (Readers)Enum.Parse(typeof(Readers), args[0]);
            ExportProgress window = new ExportProgress(sources, logger, new object[] { reader, Writers.PST }, Path.GetFullPath(args[2]), merge, single);
            // Normal's progress is the share of these files exported.
            window.TotalFilesCount = sources.Sum(source => Directory.Exists(source) ? Directory.GetFiles(source, "*", SearchOption.AllDirectories).Length : 1);
            // The export reports through Invoke, and a stopped export stays blocked in the reader,
            // so it runs on a background thread that does not keep the process alive.
            window.Shown += delegate
            {
                Thread export = new Thread(delegate() { window.StartExporting(); });
                export.IsBackground = true;
                export.Start();
            };
            return window;
        }
    }
}
