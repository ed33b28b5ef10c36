namespace RalteVik.Models
{
    /// <summary>
    /// What the export window shows and the report holds: Normal one row of success and fail
    /// counts for the whole run, DualTierInfo one row per source with its counts and size,
    /// Complete one row per source with a count for each item type.
    /// </summary>
    public enum ReportType
    {
        Normal,
        DualTierInfo,
        Complete
    }

    /// <summary>
    /// The source types a reader is named for in the Reader XML resource.
    /// </summary>
    public enum Readers
    {
        UNKNOWN,
        PST,
        EML,
        MSG,
        DBX,
        DXL
    }

    public enum Writers
    {
        UNKNOWN,
        PST
    }
}
