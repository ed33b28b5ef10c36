// Stand-in for the maker's mail conversion helper, which can't be had. The stand-in reader's mails
// are message files already, so all it does is make sure the file lies in the temp folder.
using System;
using System.IO;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    public class MailManipulator
    {
        /// <summary>
        /// Leaves p_objMail.m_strEMLFilePath pointing at the mail's message file in p_strTempPath:
        /// a file that lies elsewhere is copied there under a new .eml name.
        /// </summary>
        public void convertEmailItemToEml(ref Mail p_objMail, string p_strEMLFilePath, string p_strTempPath)
        {
            string folder = Path.GetFullPath(Path.GetDirectoryName(p_strEMLFilePath)).TrimEnd(Path.DirectorySeparatorChar);
            if (!string.Equals(folder, Path.GetFullPath(p_strTempPath).TrimEnd(Path.DirectorySeparatorChar), StringComparison.Ordinal))
            {
                string copy = Path.Combine(p_strTempPath, Guid.NewGuid().ToString() + ".eml");
                File.Copy(p_strEMLFilePath, copy);
                p_strEMLFilePath = copy;
            }
            p_objMail.m_strEMLFilePath = p_strEMLFilePath;
        }

        /// <summary>
        /// Nothing to release: no attachment data is held.
        /// </summary>
        public void release_attachment_Data()
        {
        }
    }
}
