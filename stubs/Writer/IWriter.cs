// Stand-in for the writer SDK's interface and parameter types, which can't be had.
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    public delegate void ExportDriveFull();

    /// <summary>
    /// A writer component: it stores folders and items into one output store.
    /// </summary>
    public interface IWriter
    {
        /// <summary>
        /// When true, a full disk raises OnExportDriveFull and the write is tried again while it
        /// stays true; when false, the write fails.
        /// </summary>
        bool DiskFullContinue { get; set; }

        event ExportDriveFull OnExportDriveFull;

        void AddFolder(Folder p_objFolder);

        /// <summary>
        /// False when the item could not be stored.
        /// </summary>
        bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        /// <summary>
        /// Closes the store, complete on disk.
        /// </summary>
        void Release();
    }

    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
        public string DestinationFileNameWithoutExtension;
        public string ShortFolderPath;
        public string TempStorageFolderPath;
        public string DestinationFolderPath;
    }
}

namespace TORTEZA.Writer.SysWriterCommon
{
    public enum Mode
    {
        PARTIAL
    }

    public enum WriterSubTypes
    {
        PST_AnsiFormat
    }

    /// <summary>
    /// What a writer component is created with: the store's path and its size limit in bytes.
    /// </summary>
    public class CreateWriterParams
    {
        public Mode objMode;
        public string p_strPath;
        public WriterSubTypes objWriterSubTypes;
        public long SizeLimit;
    }
}
