// Stand-in for the reader SDK's parameter types, which can't be had: plain data that ExportProgress
// fills and the reader component reads.
namespace TORTEZA.MailExaminerCommon
{
    public enum ScanType
    {
        NORMAL_SCAN,
        QUICK_SCAN
    }

    public enum Mode
    {
        PARTIAL
    }

    public class CheckItemType
    {
        public bool bChkAll;
    }

    public class AttachFilterOptions
    {
    }

    public class GetParams
    {
        public AttachFilterOptions AttachFilter;
    }

    /// <summary>
    /// How to scan: NORMAL_SCAN reports each folder with its items, QUICK_SCAN only the folders.
    /// </summary>
    public class ScanParams
    {
        public ScanType m_objScanType;
        public int m_nScanLevel;
        public Mode m_objMode;
        public CheckItemType m_objCheckItemType;
        public GetParams m_objGetParams;

        public ScanParams(ScanType p_objScanType, int p_nScanLevel, Mode p_objMode, CheckItemType p_objCheckItemType, GetParams p_objGetParams)
        {
            m_objScanType = p_objScanType;
            m_nScanLevel = p_nScanLevel;
            m_objMode = p_objMode;
            m_objCheckItemType = p_objCheckItemType;
            m_objGetParams = p_objGetParams;
        }
    }

    /// <summary>
    /// What a reader component is created with: the source, and the folder for its scratch output.
    /// </summary>
    public class CreateParam
    {
        public string m_strSourcePath;
        public string m_strDeSerialiseFilePath;
        public string m_ExtraFilesPath;
        public string m_strFileType;
        public string m_strDestinationPath;
    }

    public class ReaderScanParam
    {
        public string FILE_PATH;
        public string EXTRA_FILE_PATH;
        public string DESERIALIZE_FILE_PATH;
        public string READER_TYPE;
    }
}
