using System;
using System.IO;

namespace RalteVik.Models
{
    /// <summary>
    /// The program's fixed settings.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The folder the reader and writer components are looked for in, under
        /// "Company Product"; the program's own folder.
        /// </summary>
        public static string DynamicDllPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        /// <summary>
        /// The element name of the entries in the Reader and Writer XML resources.
        /// </summary>
        public static string ReaderXMLTagName = "CyvaVex";
        public static string WriterXMLTagName = "CyvaVex";
        /// <summary>
        /// The trial check: a demo version exports at most 10 items. There is no licence in this
        /// program, so it stays true.
        /// </summary>
        public static readonly bool IsDemoVersion = true;
        /// <summary>
        /// The name of the current source's temp folder under TempFolderPath.
        /// </summary>
        public static string AppDir_Guid;
        /// <summary>
        /// The program's temp folder, ending with a separator.
        /// </summary>
        public static string TempFolderPath = Path.Combine(Path.GetTempPath(), "RalteVik") + Path.DirectorySeparatorChar;
        /// <summary>
        /// The size limit of a PST store in bytes; 0 when none is set.
        /// </summary>
        public static long PST_MAX_SIZE = 0;
    }
}
