// Stand-in for the maker's PST writer component, which can't be had, nor any PST library: the
// "PST" store it writes is a zip archive, with an entry for each folder and each item's file.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer.Component
{
    public class StoreWriter : IWriter
    {
        private const int ERROR_HANDLE_DISK_FULL = 0x27;
        private const int ERROR_DISK_FULL = 0x70;
        private readonly FileStream m_objFile;
        private readonly ZipArchive m_objArchive;
        private readonly long m_lSizeLimit;
        private readonly HashSet<string> m_entryNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_objLock = new object();
        private bool m_bWriting;
        private bool m_bReleased;
        private bool m_bWriteFailed;

        public bool DiskFullContinue { get; set; }

        public event ExportDriveFull OnExportDriveFull;

        /// <summary>
        /// Creates the store new at p_objParams.p_strPath; throws when the file exists or its
        /// folder is missing.
        /// </summary>
        public StoreWriter(CreateWriterParams p_objParams)
        {
            m_lSizeLimit = p_objParams.SizeLimit;
            // Unbuffered, so a full disk shows in the write that meets it and that write can be
            // tried again from the same position.
            m_objFile = new FileStream(p_objParams.p_strPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read, 1);
            m_objArchive = new ZipArchive(new DriveFullStream(this), ZipArchiveMode.Create, true);
        }

        public void AddFolder(Folder p_objFolder)
        {
            string name = EntryFolder(p_objFolder);
            if (!m_entryNames.Contains(name) && Store(delegate() { m_objArchive.CreateEntry(name); return true; }))
            {
                m_entryNames.Add(name);
            }
        }

        /// <summary>
        /// Stores the item's file (a mail's m_strEMLFilePath, else AbsoluteFilePath) under the
        /// folder, named after the file. False when that file is missing or empty, when the store
        /// would pass SizeLimit, or when writing fails.
        /// </summary>
        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            Mail mail = p_objParams.objGenericMsgItem as Mail;
            string file = (mail != null) ? mail.m_strEMLFilePath : p_objParams.objGenericMsgItem.AbsoluteFilePath;
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return false;
            }
            long length = new FileInfo(file).Length;
            string folder = EntryFolder(p_objFolder);
            string name = folder + Path.GetFileName(file);
            for (int number = 1; m_entryNames.Contains(name); number++)
            {
                name = folder + Path.GetFileNameWithoutExtension(file) + "(" + number + ")" + Path.GetExtension(file);
            }
            bool stored = (length > 0) && Store(delegate()
            {
                if (m_objFile.Length + length > m_lSizeLimit)
                {
                    return false;
                }
                using (Stream target = m_objArchive.CreateEntry(name).Open())
                using (FileStream source = File.OpenRead(file))
                {
                    source.CopyTo(target);
                }
                return true;
            });
            if (stored)
            {
                m_entryNames.Add(name);
            }
            return stored;
        }

        public void Release()
        {
            bool close;
            lock (m_objLock)
            {
                // A release asked for during a write or the closing (as from the drive-full
                // prompt, while the write waits for it) leaves the store to that write.
                close = !m_bWriting;
                m_bReleased = true;
                m_bWriting = true;
            }
            if (close)
            {
                Close();
            }
        }

        private void Close()
        {
            try
            {
                m_objArchive.Dispose();
            }
            catch (Exception)
            {
                // A store that a full disk cut short can't be completed.
            }
            try
            {
                m_objFile.Dispose();
            }
            catch (IOException)
            {
                // The file is closed; only the bytes of its failed write are lost.
            }
        }

        /// <summary>
        /// Runs one write into the archive unless the store was released; false when it was, or
        /// when the write fails.
        /// </summary>
        private bool Store(Func<bool> p_objWrite)
        {
            lock (m_objLock)
            {
                if (m_bReleased)
                {
                    return false;
                }
                m_bWriting = true;
            }
            m_bWriteFailed = false;
            bool stored = false;
            try
            {
                stored = p_objWrite();
            }
            catch (Exception)
            {
            }
            finally
            {
                bool close;
                lock (m_objLock)
                {
                    // A store released during the write stays marked as writing while it closes.
                    close = m_bReleased;
                    m_bWriting = close;
                }
                if (close)
                {
                    Close();
                }
            }
            return stored && !m_bWriteFailed;
        }

        /// <summary>
        /// The folder's entry name: its path with '/' for '\', no leading separator.
        /// </summary>
        private static string EntryFolder(Folder p_objFolder)
        {
            return p_objFolder.m_folderPath.Replace('\\', '/').Trim('/') + "/";
        }

        /// <summary>
        /// Writes to the store's file; on a full disk, raises OnExportDriveFull and writes again
        /// from the same position for as long as DiskFullContinue stays true.
        /// </summary>
        private void Write(byte[] p_buffer, int p_nOffset, int p_nCount)
        {
            long position = m_objFile.Position;
            while (true)
            {
                try
                {
                    // Mono keeps a small write that failed in the file's buffer: going back to
                    // the position writes it out first, then it is written again in place.
                    m_objFile.Position = position;
                    m_objFile.Write(p_buffer, p_nOffset, p_nCount);
                    m_objFile.Flush();
                    return;
                }
                catch (IOException ex)
                {
                    int error = ex.HResult & 0xFFFF;
                    ExportDriveFull handler = OnExportDriveFull;
                    bool retry = (error == ERROR_HANDLE_DISK_FULL || error == ERROR_DISK_FULL) && DiskFullContinue && handler != null;
                    if (retry)
                    {
                        handler();
                    }
                    if (!retry || !DiskFullContinue)
                    {
                        // Mono's deflate stream drops an exception of the stream it writes to, so
                        // the failure is also kept for Store.
                        m_bWriteFailed = true;
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The archive's view of the store's file: every write goes through StoreWriter.Write.
        /// </summary>
        private class DriveFullStream : Stream
        {
            private readonly StoreWriter m_objWriter;

            public DriveFullStream(StoreWriter p_objWriter)
            {
                m_objWriter = p_objWriter;
            }

            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return true; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return m_objWriter.m_objFile.Length; } }

            public override long Position
            {
                get { return m_objWriter.m_objFile.Position; }
                set { m_objWriter.m_objFile.Position = value; }
            }

            public override void Flush()
            {
                m_objWriter.m_objFile.Flush();
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                throw new NotSupportedException();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                return m_objWriter.m_objFile.Seek(offset, origin);
            }

            public override void SetLength(long value)
            {
                m_objWriter.m_objFile.SetLength(value);
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                m_objWriter.Write(buffer, offset, count);
            }
        }
    }
}
