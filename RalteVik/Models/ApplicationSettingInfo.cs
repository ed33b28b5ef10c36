namespace RalteVik.Models
{
    /// <summary>
    /// The settings of the current export; the start sets ReaderName and ReportTypeInfo.
    /// </summary>
    public static class ApplicationSettingInfo
    {
        public static string Company = "TORTEZA";
        public static string Product = "RalteVik";
        public static ReportType ReportTypeInfo = ReportType.Normal;
        /// <summary>
        /// The source extension a reader is looked up by; empty, so readers are found by name.
        /// </summary>
        public static string ScanFileExt = string.Empty;
        public static string ReaderName = string.Empty;
        public static string WriterName = "PST";
        /// <summary>
        /// Components missing from DynamicDllPath are loaded by assembly name.
        /// </summary>
        public static bool GacMode = true;
    }
}
