// Stand-in for the reader SDK's interface and events, which can't be had.
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
    public delegate void MailFound(object p_obj);
    public delegate void FolderFound(object p_obj);
    public delegate void CalendarFound(AppointmentItem p_obj);
    public delegate void ContactFound(ContactItem p_obj);
    public delegate void JournalFound(JournalItem p_obj);
    public delegate void TaskFound(TaskItem p_obj);
}

namespace TORTEZA.Reader.Reader2
{
    /// <summary>
    /// A reader component: it reports a source's folders and items through its events.
    /// </summary>
    public interface IReader2
    {
        event MailFound eGetMail;
        event FolderFound eGetFolder;
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event JournalFound eventJournalFound;
        event TaskFound eventTaskFound;

        /// <summary>
        /// Reports the folders, and with NORMAL_SCAN each folder's items after it. False when
        /// StopProcess ended it early or the source could not be read.
        /// </summary>
        bool Scan(ScanParams p_objScanParams);

        /// <summary>
        /// Reports the items of a folder that this reader reported.
        /// </summary>
        void GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderID);

        /// <summary>
        /// No event is raised after it.
        /// </summary>
        void StopProcess();
    }
}
