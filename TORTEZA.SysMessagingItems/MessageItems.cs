namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// What every message item has: its kind, and the path of the file it was read from.
    /// </summary>
    public class GenericMessageItem
    {
        public IPMClassType m_objIPMClassType;
        public string AbsoluteFilePath;
    }

    /// <summary>
    /// Identifies an item within its source; m_objFolderID is the folder that holds it.
    /// </summary>
    public class ItemID
    {
        public FolderID m_objFolderID;
    }

    public class Mail : GenericMessageItem
    {
        public ItemID m_objMailID;
        /// <summary>
        /// The mail as a MIME file, ready for a writer to store.
        /// </summary>
        public string m_strEMLFilePath;
    }

    public class AppointmentItem : GenericMessageItem
    {
        public ItemID Appointment_ID;
    }

    public class ContactItem : GenericMessageItem
    {
        public ItemID Contact_ID;
    }

    public class TaskItem : GenericMessageItem
    {
        public ItemID Task_ID;
    }

    public class JournalItem : GenericMessageItem
    {
        public ItemID Journal_ID;
    }

    public class NoteItem : GenericMessageItem
    {
    }

    public class DistListItem : GenericMessageItem
    {
    }
}
