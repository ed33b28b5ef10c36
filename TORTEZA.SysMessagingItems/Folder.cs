namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Identifies a folder of a source; items name their folder by it.
    /// </summary>
    public class FolderID
    {
        public string m_strFolderID;
    }

    /// <summary>
    /// A folder as a reader reports it: its ID, its path in the source (backslash separated) and
    /// the name of the mailbox it belongs to.
    /// </summary>
    public class Folder
    {
        public FolderID m_objFolderID;
        public string m_folderPath;
        public string m_strMailboxName;

        /// <summary>
        /// Copies the given folder's fields into this one, so that this copy's path can be
        /// rewritten while the given folder stays as it was.
        /// </summary>
        public void Clone(Folder p_objFolder)
        {
            this.m_objFolderID = p_objFolder.m_objFolderID;
            this.m_folderPath = p_objFolder.m_folderPath;
            this.m_strMailboxName = p_objFolder.m_strMailboxName;
        }
    }
}
