// Stand-in for the maker's reader components, which can't be had: it reads a folder of message
// files (with all its subfolders) or one .eml or .msg file, whatever reader type it is named for.
// It parses no PST, DBX or DXL file. .eml files are mails; a .msg file's kind comes from MsgReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MsgReader.Outlook;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader.Component
{
    public class MessageFileReader : IReader2
    {
        private readonly string m_strSourcePath;
        private readonly string m_strDestinationPath;
        private readonly bool m_bSingleFile;
        private readonly Dictionary<string, Folder> m_reportedFolders = new Dictionary<string, Folder>();
        private volatile bool m_bStopped;

        public event MailFound eGetMail;
        public event FolderFound eGetFolder;
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event JournalFound eventJournalFound;
        public event TaskFound eventTaskFound;

        /// <summary>
        /// The source is p_objCreateParam.m_strSourcePath; mails are copied into its
        /// m_strDestinationPath. Any source but a folder, an .eml or a .msg file throws.
        /// </summary>
        public MessageFileReader(CreateParam p_objCreateParam, string p_strGuid)
        {
            string source = p_objCreateParam.m_strSourcePath;
            m_strDestinationPath = p_objCreateParam.m_strDestinationPath;
            if (!Directory.Exists(source))
            {
                string extension = Path.GetExtension(source ?? string.Empty).ToLowerInvariant();
                if (!File.Exists(source) || (extension != ".eml" && extension != ".msg"))
                {
                    throw new ArgumentException("Not a folder, .eml or .msg file: " + source);
                }
                m_bSingleFile = true;
            }
            m_strSourcePath = Path.GetFullPath(source);
        }

        public bool Scan(ScanParams p_objScanParams)
        {
            try
            {
                string root = m_bSingleFile ? Path.GetDirectoryName(m_strSourcePath) : m_strSourcePath;
                string[] folders = m_bSingleFile ? new[] { root }
                    : new[] { root }.Concat(Directory.GetDirectories(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)).ToArray();
                foreach (string folderPath in folders)
                {
                    if (m_bStopped)
                    {
                        return false;
                    }
                    Folder folder = new Folder();
                    folder.m_objFolderID = new FolderID();
                    folder.m_objFolderID.m_strFolderID = folderPath;
                    folder.m_strMailboxName = Path.GetFileName(m_strSourcePath);
                    // A backslash path from the source's own folder down, e.g. "\Mailbox\Inbox".
                    folder.m_folderPath = "\\" + Path.GetFileName(root)
                        + folderPath.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '\\');
                    m_reportedFolders[folderPath] = folder;
                    if (eGetFolder != null)
                    {
                        eGetFolder(folder);
                    }
                    if (p_objScanParams.m_objScanType == ScanType.NORMAL_SCAN)
                    {
                        RaiseItems(folder);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return !m_bStopped;
        }

        public void GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderID)
        {
            Folder folder;
            if (p_objFolderID != null && m_reportedFolders.TryGetValue(p_objFolderID.m_strFolderID, out folder))
            {
                RaiseItems(folder);
            }
        }

        public void StopProcess()
        {
            m_bStopped = true;
        }

        private void RaiseItems(Folder p_objFolder)
        {
            string folderPath = p_objFolder.m_objFolderID.m_strFolderID;
            string[] files = m_bSingleFile ? new[] { m_strSourcePath } : Directory.GetFiles(folderPath);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (m_bStopped)
                {
                    return;
                }
                GenericMessageItem item = CreateItem(file);
                if (item == null)
                {
                    continue;
                }
                ItemID id = new ItemID();
                id.m_objFolderID = p_objFolder.m_objFolderID;
                item.AbsoluteFilePath = file;
                if (item is Mail)
                {
                    Mail mail = (Mail)item;
                    mail.m_objMailID = id;
                    // The export deletes the mail's file once it is written, so it gets a copy.
                    mail.m_strEMLFilePath = Path.Combine(m_strDestinationPath, Path.GetFileName(file));
                    File.Copy(file, mail.m_strEMLFilePath, true);
                    if (eGetMail != null) eGetMail(mail);
                }
                else if (item is AppointmentItem)
                {
                    ((AppointmentItem)item).Appointment_ID = id;
                    if (eventCalendarFound != null) eventCalendarFound((AppointmentItem)item);
                }
                else if (item is ContactItem)
                {
                    ((ContactItem)item).Contact_ID = id;
                    if (eventContactFound != null) eventContactFound((ContactItem)item);
                }
                else if (item is TaskItem)
                {
                    ((TaskItem)item).Task_ID = id;
                    if (eventTaskFound != null) eventTaskFound((TaskItem)item);
                }
                else
                {
                    ((JournalItem)item).Journal_ID = id;
                    if (eventJournalFound != null) eventJournalFound((JournalItem)item);
                }
            }
        }

        /// <summary>
        /// An item of the file's kind with its type set; null for a file of any other kind.
        /// </summary>
        private static GenericMessageItem CreateItem(string p_strFile)
        {
            string extension = Path.GetExtension(p_strFile).ToLowerInvariant();
            if (extension == ".eml")
            {
                return new Mail { m_objIPMClassType = IPMClassType.IPM_NOTE };
            }
            if (extension != ".msg")
            {
                return null;
            }
            string kind;
            try
            {
                using (Storage.Message message = new Storage.Message(p_strFile, FileAccess.Read))
                {
                    kind = message.Type.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
            if (kind.StartsWith("Email"))
            {
                return new Mail { m_objIPMClassType = IPMClassType.IPM_NOTE };
            }
            if (kind.StartsWith("Appointment"))
            {
                return new AppointmentItem { m_objIPMClassType = IPMClassType.IPM_APPOINTMENT };
            }
            if (kind == "Contact")
            {
                return new ContactItem { m_objIPMClassType = IPMClassType.IPM_CONTACT };
            }
            if (kind.StartsWith("Task"))
            {
                return new TaskItem { m_objIPMClassType = IPMClassType.IPM_TASK };
            }
            if (kind == "Journal")
            {
                return new JournalItem { m_objIPMClassType = IPMClassType.IPM_JOURNAL };
            }
            return null;
        }
    }
}
