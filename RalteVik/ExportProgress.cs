/*
 * Exports mail items from a list of source files and shows the progress in a status grid.
 * StartExporting loads a reader and a PST writer named in embedded XML resources, gives each
 * source file its own scratch folder, and calls Scan. The reader then raises folder and item
 * events; their handlers pool the folders, pass each item to the writer, and count successes and
 * failures into grid cells whose positions follow ApplicationSettingInfo.ReportTypeInfo. The
 * reader, the writer and the destination file name live in static fields that every method and
 * callback shares. Pause, Stop, drive-full and close prompts all hold the item callbacks on one
 * ManualResetEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.ReaderManager;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.WriterManager;
using RalteVik.Models;
using RalteVik.Properties;
using Logger;
using Common = RalteVik.Models.Common;
using CreateParams = TORTEZA.Writer.CreateParams;

namespace RalteVik
{
    public partial class ExportProgress : Form
    {
        /// <summary>
        /// Tag passed as the first argument of every LogError call in the class, so log lines can
        /// be traced back to this form.
        /// </summary>
        private const string CLASS_NAME = "Export_Progress";
        /// <summary>
        /// Static and shared with the static helpers below. The constructor sets it, and every
        /// catch block in the class logs through it.
        /// </summary>
        private static ExceptionLogger m_LogObj;
        /// <summary>
        /// Reader and writer kinds come from the constructor's attribute array and stay UNKNOWN
        /// otherwise, which makes StartExporting return false at once. Because they are static,
        /// constructing another form replaces them for every instance.
        /// </summary>
        private static Readers Reader = Readers.UNKNOWN;
        private static Writers Writer = Writers.UNKNOWN;
        /// <summary>
        /// Source paths in processing order. StartExporting sets the list to null once every file
        /// is done, so a second call on the same form returns false before doing anything.
        /// </summary>
        private List<string> files;
        /// <summary>
        /// Reader of the file being scanned. It is replaced for each file and dropped by
        /// ReleaseReaderResources. StopExportIfDemo calls StopProcess on it from inside item
        /// callbacks when the demo limit is reached.
        /// </summary>
        internal static IReader2 m_IReaderObj;
        /// <summary>
        /// One writer per source file, or one for the whole run in merge mode. The item exporters
        /// call AddItem on it, p_IReaderObj_eGetFolder calls AddFolder, and ReleaseWriterResources
        /// calls Release before dropping it.
        /// </summary>
        internal static IWriter m_IWriterObj;
        /// <summary>
        /// Folder that receives the PST files. In merge mode the constructor takes it from the
        /// directory part of the path it is given.
        /// </summary>
        internal string DestinationFolderPath;
        /// <summary>
        /// Name of the PST being written. It is set by the constructor in merge mode and from each
        /// source file name otherwise, and SetPSTExprtParams rewrites it when it has to choose a
        /// free name. The item exporters build their destination paths from it, so they always use
        /// the name of the file that was actually created.
        /// </summary>
        internal static string DestinationFileName;
        /// <summary>
        /// Maps a folder ID string to a cloned Folder. p_IReaderObj_eGetFolder fills it during
        /// Scan. The item exporters look up an item's folder here, and an item whose folder is not
        /// in the map is counted as failed.
        /// </summary>
        internal Dictionary<string, Folder> m_poolFolders;
        /// <summary>
        /// Scratch folder of the current file: TempFolderPath with a fresh GUID appended directly.
        /// The reader's CreateParam points at it, and ClearTempFiles deletes it once the file is
        /// finished.
        /// </summary>
        internal string TempPath;
        /// <summary>
        /// Source file being scanned. p_IReaderObj_eGetFolder checks whether this path is a
        /// directory to decide how EML, MSG and DXL folder paths are shortened.
        /// </summary>
        private string CurrentFile;
        private string ExportFileExtension;
        /// <summary>
        /// Starts signalled, so item callbacks run freely. Pause, Stop, closing and drive-full
        /// prompts Reset it. Each item handler waits on it after exporting, so the reader is held
        /// after the item it has just handed over.
        /// </summary>
        private ManualResetEvent pauseevent = new ManualResetEvent(true);
        /// <summary>
        /// Prompt form reused for notices. Every method that shows it sets it back to null
        /// afterwards.
        /// </summary>
        private Prompt_Messages message = null;
        /// <summary>
        /// GUID text stored in the hidden column 0 of the grid row that counters are written to.
        /// Complete and DualTierInfo create a new one for each file and clear it once the file is
        /// done; Normal keeps a single one for the whole run.
        /// </summary>
        string m_UniqueId = string.Empty;
        bool m_isMergePST = false;
        /// <summary>
        /// Set once the shared merge-mode writer exists, so later files reuse that writer instead
        /// of creating another.
        /// </summary>
        private bool FILE_CREATED;
        /// <summary>
        /// True while the user has paused or stopped. Handlers that Reset the event for their own
        /// prompt check this flag and Set the event again only when they were the ones that held
        /// the reader.
        /// </summary>
        private bool PAUSED;
        /// <summary>
        /// True while a stop is being confirmed, and after it is confirmed. While it is set, the
        /// drive-full handler neither resets the event nor runs its own stop steps.
        /// </summary>
        private bool STOPED_BUTTON_CLICKED = false;
        /// <summary>
        /// dtbl backs the grid through bsrc. fail_dtbl collects one path per failed item or file,
        /// which becomes the second CSV of the saved report.
        /// </summary>
        BindingSource bsrc;
        DataTable dtbl;
        DataTable fail_dtbl;
        /// <summary>
        /// Success (s) and failure (f) counts for each item kind: mails, calendars, contacts, tasks
        /// and journals. Complete and DualTierInfo reset them for each file; in Normal they run
        /// across the whole export. StopExportIfDemo adds them up against the demo limit.
        /// </summary>
        int sm_counter;
        int fm_counter;
        int scal_counter;
        int fcal_counter;
        int scontc_counter;
        int fcontc_counter;
        int stsk_counter;
        int ftsk_counter;
        int sjournl_counter;
        int fjournl_counter;
        /// <summary>
        /// When true, every EML, MSG or DXL folder gets the path \All Mails, so all items land in
        /// one PST folder.
        /// </summary>
        internal bool isSingleTon;
        private bool SingleRowAdded;
        /// <summary>
        /// Holds every scratch folder created in the run; each path is added before its folder is
        /// created.
        /// </summary>
        internal List<string> TemporaryLocation = new List<string>();
        /// <summary>
        /// Divisor for the Normal-mode progress in CalculatePercentage_Filewise; this class only
        /// reads it. A value of 0 makes that method log a division error and return -1, which
        /// leaves the bar unchanged.
        /// </summary>
        internal int TotalFilesCount;
        internal Dictionary<FolderID, bool> Folder_items = new Dictionary<FolderID, bool>();

        /// <summary>
        /// Copies the settings into fields and builds the grid; it exports nothing.
        /// p_Processing_attributes must hold a Readers value at index 0 and a Writers value at
        /// index 1, because the unboxing casts throw otherwise; a null array leaves both kinds
        /// UNKNOWN. ReportTypeInfo must already be set, because AddColumnnDatatbl lays out the
        /// columns from it and every later cell index depends on that layout.
        /// </summary>
        public ExportProgress(List<string> p_files, ExceptionLogger p_LogObj, Object[] p_Processing_attributes, string p_DestinationPath, bool p_isMerge, bool p_isSingleTon = false)
        {
            // The controls must exist before SettingButtonVisisbilty and AddColumnnDatatbl touch
            // them.
            this.InitializeComponent();
            this.m_isMergePST = p_isMerge;
            if ((p_Processing_attributes != null))
            {
                ExportProgress.Reader = ((Readers)(p_Processing_attributes[0]));
                ExportProgress.Writer = ((Writers)(p_Processing_attributes[1]));
            }
            ExportProgress.m_LogObj = p_LogObj;
            if ((!string.IsNullOrEmpty(p_DestinationPath)))
            {
                if ((this.m_isMergePST))
                {
                    // In merge mode the path names the single output PST. For example,
                    // D:\out\all.pst gives folder D:\out and name all.pst. SetPSTExprtParams may
                    // still change the name if that file already exists.
                    this.DestinationFolderPath = Path.GetDirectoryName(p_DestinationPath);
                    ExportProgress.DestinationFileName = Path.GetFileName(p_DestinationPath);
                }
                else
                {
                    // Outside merge mode the path is the output folder, and each PST is named
                    // after its source file later on.
                    this.DestinationFolderPath = p_DestinationPath;
                }
            }
            this.files = p_files;
            this.SettingButtonVisisbilty();
            // InitializeComponent wires Click for every button except Pause. Pause is attached
            // here and detached again in okbtn_Click.
            this.pausebtn.Click += new System.EventHandler(this.pausebtn_Click);
            this.PAUSED = false;
            this.AddColumnnDatatbl();
            this.isSingleTon = p_isSingleTon;
        }

        /// <summary>
        /// Puts the buttons in their running state: Pause and Stop are shown, while Resume, Save
        /// Report and OK stay hidden until a pause or the end of the run. Resume and OK sit where
        /// Pause sits, and Save Report sits where Stop sits, so the code keeps only one button of
        /// each overlapping group visible.
        /// </summary>
        private void SettingButtonVisisbilty()
        {
            try
            {
                this.pausebtn.Visible = true;
                this.resumebtn.Visible = false;
                this.stopbtn.Visible = true;
                this.savereportbtn.Visible = false;
                this.okbtn.Visible = false;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SettingButtonVisisbilty", ex);
            }
        }


        /// <summary>
        /// Runs the whole export. It returns false only when the reader or writer kind is UNKNOWN,
        /// the file list is empty, or an exception is thrown; a break caused by the demo limit
        /// still counts as success. It must run off the UI thread, because AddRowStatus,
        /// UpdateColumnStatus, Completion, Failed and UpdateProgressbar change the screen only when
        /// InvokeRequired is true, and the item callbacks wait on pauseevent until prompts on the
        /// UI thread are answered.
        /// </summary>
        internal bool StartExporting()
        {
            CreateParam objGenCreateParam = null;
            ReaderScanParam objReaderScanParam = null;
            CreateWriterParams objCreateWriterParams = null;
            object objFileObject = null;

            string strReaderClassName = string.Empty;
            string strWriterClassName = string.Empty;
            string strReaderDllName = string.Empty;
            string strWriterDllName = string.Empty;
            message = new Prompt_Messages(null);
            DateTime start_time = new DateTime();
            DateTime end_time = new DateTime();
            string tot_time_req = string.Empty;
            int file_counter = 0;
            bool exported = false;

            // Cleared at the start, so a stop confirmed in an earlier run does not keep the
            // drive-full handler from holding the reader in this one.
            STOPED_BUTTON_CLICKED = false;
            try
            {

                // These early returns still pass through the finally block, which shows the run as
                // failed on screen and brings up the OK and Save Report buttons.
                if ((ExportProgress.Reader == Readers.UNKNOWN) || (ExportProgress.Writer == Writers.UNKNOWN))
                {
                    return false;
                }

                if ((this.files == null) || (this.files.Count == 0))
                {
                    return false;
                }

                //get the component names(classname and dll name) from the reader and writer xml resources
                GetClassNameFromReaderXMLFile(out strReaderClassName, out strReaderDllName,
                                           (Common.DynamicDllPath + "\\" + ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product));
                // Each lookup leaves empty strings when no XML entry matches, and the names are
                // then passed to GetReader and GetWriter as they are. Both lookups search the
                // folder built from DynamicDllPath, the company and the product.
                GetClassNameFromWriterXMLFile(out strWriterClassName, out strWriterDllName,
                                           (Common.DynamicDllPath + "\\" + ApplicationSettingInfo.Company + " " + ApplicationSettingInfo.Product));

                // These arrays are reused for every file. CreateScanParams overwrites both slots
                // of objParams for each file, and objWriterParams[0] is replaced each time a
                // writer is created.
                object[] objParams = new object[2];
                object[] objWriterParams = new object[1];

                start_time = DateTime.Now;
                // The demo notice is shown once, before the first file is touched.
                if (Common.IsDemoVersion)
                {
                    GiveDemoLimitationCountInfo();
                }
                foreach (string file in this.files)
                {
                    // Complete and DualTierInfo give each file its own grid row and its own
                    // counters, so the counters restart at zero here. Normal keeps one row and
                    // cumulative counters, as the branch below shows.
                    if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete || ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                    {
                        this.sm_counter = 0;
                        this.fm_counter = 0;
                        this.scal_counter = 0;
                        this.fcal_counter = 0;
                        this.scontc_counter = 0;
                        this.fcontc_counter = 0;
                        this.stsk_counter = 0;
                        this.ftsk_counter = 0;
                        this.sjournl_counter = 0;
                        this.fjournl_counter = 0;
                        m_UniqueId = Guid.NewGuid().ToString();
                        AddRowStatus(file, m_UniqueId, file_counter);
                    }
                    else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal)
                    {
                        // SingleRowAdded makes sure Normal mode adds its single row only for the
                        // first file. It is never reset.
                        if (!SingleRowAdded)
                        {
                            this.m_UniqueId = Guid.NewGuid().ToString();
                            AddRowStatus(file, m_UniqueId, file_counter);
                            this.SingleRowAdded = true;
                        }
                    }


                    // Set before Scan, because p_IReaderObj_eGetFolder reads it while folders are
                    // being reported.
                    this.CurrentFile = file;
                    // Folder IDs belong to one reader, so each file's folders are pooled afresh.
                    this.m_poolFolders = null;

                    // A new GUID for each file gives each file a separate scratch folder, so
                    // leftovers from one file never mix with the next.
                    Common.AppDir_Guid = null;
                    Common.AppDir_Guid = System.Guid.NewGuid().ToString();

                    this.TempPath = (Common.TempFolderPath + Common.AppDir_Guid);

                    // Recording the path before creating the folder means the list also includes
                    // folders whose creation failed.
                    if (this.TemporaryLocation != null)
                    {
                        this.TemporaryLocation.Add(this.TempPath);
                    }
                    
                    if ((!Directory.Exists(this.TempPath)))
                    {
                        Directory.CreateDirectory(this.TempPath);
                    }

                    //Fill generic component scan parameters.
                    objReaderScanParam = new ReaderScanParam();

                    // Only the source path is filled in; the other scan inputs are passed as null.
                    objReaderScanParam.FILE_PATH = file;
                    objReaderScanParam.EXTRA_FILE_PATH = null;
                    objReaderScanParam.DESERIALIZE_FILE_PATH = null;
                    objReaderScanParam.READER_TYPE = null;

                    // Fills objParams in place: slot 0 gets a CreateParam that points at TempPath,
                    // and slot 1 gets a fixed identifier string. GetReader receives both.
                    CreateScanParams(objReaderScanParam, ref objGenCreateParam, objFileObject, objParams);


                    ReaderManager objReaderManager = new ReaderManager();

                    ///Create instance of Reader.
                    // If the file is Corrupted then following line will return null m_IReader object.
                    // Because of that exception is thrown as object was not set to an instance of an object.
                    // if it writes an exception that is okay.
                    try
                    {
                        // A failure here is caught so that the retry below can run. The reader is
                        // then null, and RegisterCntrlEvents does nothing for a null reader.
                        m_IReaderObj = (IReader2)objReaderManager.GetReader(strReaderDllName, strReaderClassName, objParams);
                    }
                    catch (Exception ex)
                    {
                        m_LogObj.LogError("m_IReaderObj is NULL", "", ex);
                        m_IReaderObj = null;
                    }
                    RegisterCntrlEvents(m_IReaderObj);
                    if ((m_IReaderObj == null))
                    {
                        // One retry of GetReader with the same arguments, caught as the first one.
                        // If it still gives no reader, the file is recorded as failed, its temp
                        // folder is cleared, and the loop moves to the next file without scanning.
                        // A retried reader gets its events and its writer as a first one does.
                        try
                        {
                            m_IReaderObj = (IReader2)objReaderManager.GetReader(strReaderDllName, strReaderClassName, objParams);
                        }
                        catch (Exception ex)
                        {
                            m_LogObj.LogError("m_IReaderObj is NULL", "", ex);
                        }
                        RegisterCntrlEvents(m_IReaderObj);
                    #region File check After Corrupted header
                        if (m_IReaderObj == null)
                        {
                            m_LogObj.LogError("", "", "Corrupted Headers");
                            // Complete and DualTierInfo mark this file's own row as failed. Normal
                            // has no row per file, so the file is added to the single fail count
                            // as one item, and its path is recorded for the failure report.
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo) ||
                                        ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                Failed(this.m_UniqueId);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal)
                            {
                                // In demo mode the limit is checked first, and reaching it ends
                                // the whole file loop, not only this file.
                                if (Common.IsDemoVersion)
                                {
                                    bool status = StopExportIfDemo();
                                    if (status) break;
                                    else
                                    {
                                        // fm_counter + 1 is written before the increment below, so
                                        // the cell already includes this file. For example, with 2
                                        // earlier failures the cell becomes 3, and fm_counter then
                                        // becomes 3 as well.
                                        this.UpdateColumnStatus(this.fm_counter + 1, this.m_UniqueId, 2, file);
                                    }
                                }
                                else
                                {
                                    this.UpdateColumnStatus(this.fm_counter + 1, this.m_UniqueId, 2, file);
                                }
                                this.fm_counter++;
                            }
                            // Drops the null reader reference and deletes this file's scratch
                            // folder before moving on. file_counter still advances, so progress
                            // and the last-file test stay in step.
                            ReleaseReaderResources();
                            ClearTempFiles(this.TempPath);
                            file_counter++;
                            // In Normal the single row is marked complete when the last file is
                            // handled, even when that file failed here.
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal && this.files.Count == file_counter)
                            {
                                Completion(this.m_UniqueId);
                            }
                            continue;
                        }
                        #endregion
                    }
                    if ((this.m_isMergePST))
                    {
                        // In merge mode a single PST is created for the first file and then reused
                        // by every later file. FILE_CREATED keeps the writer from being created
                        // again. For the same reason the per-file writer release after the scan
                        // is skipped in merge mode.
                        if ((!this.FILE_CREATED && (ExportProgress.Writer == Writers.PST)))
                        {
                            // Created once, for the first file that gets this far; FILE_CREATED
                            // stops later files from creating another writer.
                            WriterManager objWriterManager = new WriterManager();
                            objCreateWriterParams = CreateWriterParameters(Writer, DestinationFileName);
                            objWriterParams[0] = objCreateWriterParams;

                            //Create instance of Writer.
                            m_IWriterObj = (IWriter)objWriterManager.GetWriter(strWriterDllName, strWriterClassName, objWriterParams);

                            // Set before any item is written. The drive-full handler turns it off
                            // when the user declines to continue.
                            m_IWriterObj.DiskFullContinue = true;
                            FILE_CREATED = true;

                        }
                    }
                    else if (ExportProgress.Writer == Writers.PST)
                    {
                        WriterManager objWriterManager = new WriterManager();
                        // Each output PST is named after its source file. SetPSTExprtParams strips
                        // the source extension, adds .pst and picks a free name, so a source a.pst
                        // with a.pst already in the output folder becomes a(1).pst.
                        ExportProgress.DestinationFileName = Path.GetFileName(file);
                        objCreateWriterParams = CreateWriterParameters(Writer, DestinationFileName);
                        objWriterParams[0] = objCreateWriterParams;

                        //Create instance of Writer.
                        m_IWriterObj = (IWriter)objWriterManager.GetWriter(strWriterDllName, strWriterClassName, objWriterParams);

                        m_IWriterObj.DiskFullContinue = true;
                    }
                    // Removing the handler before adding it keeps exactly one subscription when
                    // merge mode reuses the same writer for later files. Without the removal,
                    // every file would add another handler and the drive-full prompt would appear
                    // once for each file handled so far.
                    if ((m_IWriterObj != null))
                    {
                        //subscribing to events firing, once for merge mode's shared writer
                        m_IWriterObj.OnExportDriveFull -= new ExportDriveFull(m_IWriterObj_OnExportDriveFull);
                        m_IWriterObj.OnExportDriveFull += new ExportDriveFull(m_IWriterObj_OnExportDriveFull);
                    }


                    //Call Scan method
                    CheckItemType objCheckItemType = new CheckItemType();
                    // All item types are requested, so mails, calendars, contacts, tasks and
                    // journals all raise events.
                    objCheckItemType.bChkAll = true;

                    GetParams objGetParams = new GetParams();
                    objGetParams.AttachFilter = new AttachFilterOptions();

                    ScanParams objScanParams = null;
                    // Only a demo run with a Complete report uses QUICK_SCAN; every other
                    // combination uses NORMAL_SCAN with the same remaining arguments.
                    if (Common.IsDemoVersion)
                    {
                        if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal || ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                        {
                            objScanParams = new ScanParams(ScanType.NORMAL_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.PARTIAL, objCheckItemType, objGetParams);
                        }
                        else
                        {
                            objScanParams = new ScanParams(ScanType.QUICK_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.PARTIAL, objCheckItemType, objGetParams);
                        }
                    }
                    else
                    {
                        objScanParams = new ScanParams(ScanType.NORMAL_SCAN, 1, TORTEZA.MailExaminerCommon.Mode.PARTIAL, objCheckItemType, objGetParams);
                    }
                    // Marks the start of a file at 10%. UpdateProgressbar never lowers the bar, so
                    // this shows only while the bar is still below 10, which in practice means the
                    // first file.
                    UpdateProgressbar(10);
                    // In Normal the counters are cumulative, so once earlier files have reached
                    // the demo limit the loop ends here, before the next file is scanned.
                    if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal))
                    {
                        bool status = StopExportIfDemo();
                        if (status) break;
                    }
                    if ((m_IReaderObj != null))
                    {
                        // A failed scan still gives Complete and DualTierInfo rows the Complete
                        // image. Normal counts the whole file as one failure, or in demo mode only
                        // checks the limit.
                        if ((!m_IReaderObj.Scan(objScanParams)))
                        {
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                Completion(this.m_UniqueId);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                Completion(this.m_UniqueId);
                            }
						else if(ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal)
                            {
                            if (!Common.IsDemoVersion)
                            {
                                this.UpdateColumnStatus(this.fm_counter + 1, this.m_UniqueId, 2, file);
                                this.fm_counter++;
                            }
						else
                            {
                                bool status = StopExportIfDemo();
                                if (status) break;
                            }
                            }

                        }
                        else
                        {
                            //call GetFolderItems in case of Complete report
                            if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                            {
                                // For a Complete report, items are pulled folder by folder after
                                // the scan, using the folders of this file that
                                // p_IReaderObj_eGetFolder gathered into m_poolFolders.
                                if (this.m_poolFolders != null)
                                {
                                    // Folders are visited in dictionary order, and a null entry is
                                    // skipped. Each folder's items are requested with the same
                                    // GetParams that the scan used.
                                    foreach (KeyValuePair<string, Folder> objPoolEntry in this.m_poolFolders)
                                    {
                                        Folder objPoolFolder = objPoolEntry.Value;
                                        if (objPoolFolder != null)
                                        {
                                            m_IReaderObj.GetFolderItems(objGetParams, objPoolFolder.m_objFolderID);
                                        }
                                    }
                                }
                                // The row is marked complete only after every pooled folder has
                                // been read.
                                Completion(this.m_UniqueId);
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                Completion(this.m_UniqueId);
                            }
                        }
                    }
                    #region Percentage

                    // Progress counts the files finished before this one. With 4 files the bar
                    // gets 0 after the first file (which is ignored), 25 after the second and 75
                    // after the fourth; the call after the loop then sets 100. A single file
                    // returns 100 at once.
                    if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo || ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                    {
                        
                            float percentage = CalculatePercentage_Folderwise(file_counter + 1, file_counter);
                            UpdateProgressbar(percentage);
                        
                    }
                    #endregion
                    // Per-file teardown: the reader reference is dropped and the scratch folder is
                    // deleted. Merge mode keeps its writer open for the next file.
                    ReleaseReaderResources();
                    ClearTempFiles(this.TempPath);
                    file_counter++;
                    if ((!this.m_isMergePST))
                    {
                        ReleaseWriterResources();
                    }
                    // Clearing m_UniqueId means later counter updates match no row, since no row
                    // holds a null GUID. In Normal the GUID stays, and the single row is completed
                    // after the last file.
                    if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete || ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                    {
                        this.m_UniqueId = null;
                    }
                    else
                    {
                        if (this.files.Count == file_counter)
                        {
                            //show report save button
                            Completion(this.m_UniqueId);
                        }
                    }
                }
                // The duration is computed from the string forms of the two times, so it has
                // whole-second precision.
                end_time = DateTime.Now;
                tot_time_req = null;
                tot_time_req = this.CalculateDuration(start_time.ToString(), end_time.ToString());
                ExportProgress.m_LogObj.LogError("", "", ("TOTAL TIME REQUIRED FOR EXPORT => " + tot_time_req));
                UpdateProgressbar(100);
                // Releases merge mode's shared writer. In the other mode the per-file release has
                // already cleared the reference, and this call does nothing.
                ReleaseWriterResources();
                // With the list set to null, a second StartExporting on this form returns false at
                // its first check.
                this.files = null;
                exported = true;

            }
            catch (System.Exception ex)
            {
                // An exception from any step ends the whole run. The finally block still updates
                // the screen, with the failed wording.
                m_LogObj.LogError(CLASS_NAME, "StartExporting", ex);
                return false;
            }
            finally
            {

                // This finally block always ends the run on screen, even when StartExporting
                // fails or returns early, so the Save Report and OK buttons always appear; the
                // status and the prompt tell a failed run from a completed one. It runs only when
                // StartExporting was called off the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        UpdateProgressbar(100);
                        Completion(this.m_UniqueId);
                        this.stopbtn.Visible = false;
                        this.resumebtn.Visible = false;
                        this.pausebtn.Visible = false;
                        this.savereportbtn.Visible = true;
                        this.okbtn.Visible = true;
                        this.Status_Label.Text = exported ? "Exporting Completed." : "Exporting Failed.";
                        if (message == null)
                        {
                            message = new Prompt_Messages(null);
                        }
                        message.StartPosition = FormStartPosition.CenterScreen;
                        message.BringToFront();
                        message.ShowPrompt(exported ? "Exporting Completed Successfully." : "Exporting Failed.", this);
                        //to stop crash
                        message = null;
                    }));
                }
                // These releases run on every path. Both methods do nothing when their reference
                // is already null, so calling them after the per-file releases is harmless.
                ReleaseReaderResources();
                ReleaseWriterResources();
            }
            return true;
        }
        /// <summary>
        /// Only drops the static reference. Unlike the writer, the reader gets no release call.
        /// </summary>
        private static void ReleaseReaderResources()
        {
            if ((null != ExportProgress.m_IReaderObj))
            {
                ExportProgress.m_IReaderObj = null;
            }
        }
        /// <summary>
        /// Calls Release and then drops the reference. The null check makes repeated calls from
        /// Stop, drive-full, finally and FormClosed harmless.
        /// </summary>
        private static void ReleaseWriterResources()
        {
            if ((null != ExportProgress.m_IWriterObj))
            {
                ExportProgress.m_IWriterObj.Release();
                ExportProgress.m_IWriterObj = null;
            }
        }

        #region percentage
        /// <summary>
        /// Integer percentage of files finished: fileCounter × 100 / file count, except that the
        /// first file of a single-file run returns 100. The first argument only has to be
        /// non-negative; -1 or less returns -1. For 3 files and fileCounter 2 it returns 66,
        /// because integer division drops the fraction.
        /// </summary>
        public int CalculatePercentage_Folderwise(int current_file_counter, int fileCounter)
        {
            string FUN = "CalculatePercentage";
            try
            {
                if (current_file_counter > -1)
                {
                    if (fileCounter == 0 && this.files.Count == 1)
                    {
                        return 100;
                    }
                    else
                    {
                        int percentage = ((fileCounter) * 100) / (this.files.Count);
                        return percentage;
                    }

                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, FUN, ex);
                return -1;
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// Integer percentage of exported items against TotalFilesCount, used in Normal: 50
        /// successes of 200 give 25. A success count of 0 with a total of 1 returns 100, and a
        /// negative count returns -1. A total of 0 throws a division error, which is logged and
        /// returned as -1; UpdateProgressbar then changes nothing, because -1 never exceeds the
        /// bar's value.
        /// </summary>
        public int CalculatePercentage_Filewise(int success_count)
        {
            string FUN = "CalculatePercentage";
            try
            {
                if (success_count>-1)
                {
                    if(success_count == 0 && this.TotalFilesCount == 1 )
                    {
                        return 100;
                    }
                    else
                    {
                        int percentage = ((success_count) * 100) / (this.TotalFilesCount);
                        return percentage;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, FUN, ex);
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Parses both strings back with Convert.ToDateTime and formats the gap, with whole days
        /// folded into hours: 1 day, 2 h, 3 min and 4 s gives "26 hrs: 03 mins: 04 Seconds". An
        /// empty end time returns an empty string, and a parse failure is logged and also returns
        /// an empty string.
        /// </summary>
        private string CalculateDuration(string Start_Time, string End_Time)
        {
            string FUN = "CalculateDuration";
            TimeSpan ts = new TimeSpan();
            string tot_time_req = string.Empty;
            Int32 hrs = 0;
            try
            {

                if (!string.IsNullOrEmpty(End_Time))
                {
                    DateTime dt1 = Convert.ToDateTime(Start_Time);
                    DateTime dt2 = Convert.ToDateTime(End_Time);
                    ts = (dt2 - dt1);
                    hrs = ts.Hours;
                    if (ts.Days > 0)
                    {
                        hrs += (ts.Days * 24);
                    }
                    tot_time_req = String.Format("{0:00} hrs: {1:00} mins: {2:00} Seconds", hrs, ts.Minutes, ts.Seconds);
                }
                else
                {
                    return string.Empty;
                }

            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, FUN, ex);
            }
            return tot_time_req;
        }

        #region CalculateSize
        /// <summary>
        /// Size in KB for the grid. Lengths of 1024 bytes or more are divided by 1024 and formatted
        /// with at most two decimals, so 1536 bytes gives 1.5 and 2048 gives 2. Anything smaller is
        /// shown as 1. FileInfo.Length throws for a path that is not an existing file, such as a
        /// source folder, and that case returns 0.
        /// </summary>
        private static double CalculateSize(FileInfo fileinfo)
        {
            double Size = 0;
            String size = string.Empty;
            try
            {
                if (fileinfo.Length >= 1024)
                {
                    size = String.Format("{0:##.##}", fileinfo.Length / 1024.0);
                }
                else
                {
                    size = String.Format("{0:##.##}", "1");
                }
                if (!string.IsNullOrEmpty(size))
                {
                    Size = Convert.ToDouble(size);
                }
            }
            catch (System.Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "CalculateSize", ex);
            }
            return Size;
        }
        #endregion
        /// <summary>
        /// Deletes files one at a time, so a file that cannot be deleted is logged and the rest are
        /// still removed; then it removes the folder together with any subfolders. A null, empty or
        /// missing path does nothing, because Directory.Exists returns false for it. A failed
        /// folder delete is logged, and the folder stays.
        /// </summary>
        internal void ClearTempFiles(string p_path)
        {
            try
            {
                if ((Directory.Exists(p_path)))
                {
                    string[] ArryFiles = Directory.GetFiles(p_path);
                    for (int fileCount = 0; (fileCount < ArryFiles.Length); fileCount++)
                    {
                        try
                        {
                            if ((File.Exists(ArryFiles[fileCount])))
                            {
                                File.Delete(ArryFiles[fileCount]);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_LogObj.LogError(CLASS_NAME, "ClearTempFiles", ex);
                        }
                    }
                }
                //delete the directory
                if ((Directory.Exists(p_path)))
                {
                    Directory.Delete(p_path, true);
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ClearTempFiles", ex);
            }
        }

        /// <summary>
        /// Finds the reader's factory class and DLL in the embedded Reader XML. An element must
        /// carry Name, ClassName and Dll attributes. It matches on both extension and name when
        /// ScanFileExt and ReaderName are both set, and on whichever one is set otherwise; the
        /// first match wins. The extension test is a case-insensitive substring test on the
        /// Extensions list, so .DBX matches .dbx. With no match, both outputs stay empty.
        /// </summary>
        private static void GetClassNameFromReaderXMLFile(out string p_FactoryClassName, out string p_DllName
                                                , string p_DynamicDllPath)
        {
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            XmlNodeList objXmlNodeList = null;
            XmlDocument objXMLDoc = null;
            string sReaderName = string.Empty;
            string sSourceExtn = string.Empty;
            string dll_dn_company = string.Empty;
            try
            {
                sSourceExtn = ApplicationSettingInfo.ScanFileExt;
                sReaderName = ApplicationSettingInfo.ReaderName;

                // Reader config tag will be like <CyvaVex Reader Name="DBX" ClassName = "TORTEZA.Reader.Component.DBXBaseParser.DBXChecker" 
                //Dll = "dbx.dll" Extensions= ".dbx" Mime="application/octet-stream;application/prs.cww" />
                string xmlObjReader = Resources.Reader;
                if ((!string.IsNullOrEmpty(xmlObjReader)))
                {
                    objXMLDoc = new XmlDocument();
                    objXMLDoc.LoadXml(xmlObjReader);
                    objXmlNodeList = objXMLDoc.GetElementsByTagName(Common.ReaderXMLTagName);

                    if (((objXmlNodeList != null) && (objXmlNodeList.Count > 0)))
                    {
                        foreach (XmlNode objChildNode in objXmlNodeList)
                        {
                            if (((objChildNode != null) && (objChildNode.Name.ToLower() == Common.ReaderXMLTagName.ToLower())
                                && (objChildNode.Attributes["Name"] != null) && (objChildNode.Attributes["ClassName"] != null)
                                && (objChildNode.Attributes["Dll"] != null)))
                            {

                                if (!string.IsNullOrEmpty(sSourceExtn))
                                {
                                    if (!string.IsNullOrEmpty(sReaderName))
                                    {
                                        //checking for the file extension name for conflict like .eml also maps .xeml result will be false as .xeml os not in .eml list
                                        if ((objChildNode.Attributes["Extensions"].Value.ToLower().Contains(sSourceExtn.ToLower()))
                                            && (sReaderName.ToLower() == objChildNode.Attributes["Name"].Value.ToLower()))
                                        {
                                            p_FactoryClassName = objChildNode.Attributes["ClassName"].Value;
                                            p_DllName = objChildNode.Attributes["Dll"].Value;
                                            sReaderName = objChildNode.Attributes["Name"].Value;
                                            // The assembly name is kept in case the DLL is not
                                            // found in the dynamic folder and GAC mode applies
                                            // below.
                                            dll_dn_company = objChildNode.Attributes["ReaderAssemblyInfo"].Value;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (objChildNode.Attributes["Extensions"].Value.ToLower().Contains(sSourceExtn.ToLower()))
                                        {
                                            p_FactoryClassName = objChildNode.Attributes["ClassName"].Value;
                                            p_DllName = objChildNode.Attributes["Dll"].Value;
                                            sReaderName = objChildNode.Attributes["Name"].Value;
                                            dll_dn_company = objChildNode.Attributes["ReaderAssemblyInfo"].Value;
                                            break;
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(sReaderName))
                                {
                                    if ((objChildNode.Attributes["Name"].Value.ToLower() == sReaderName.ToLower()))
                                    {
                                        p_FactoryClassName = objChildNode.Attributes["ClassName"].Value;
                                        p_DllName = objChildNode.Attributes["Dll"].Value;
                                        sReaderName = objChildNode.Attributes["Name"].Value;
                                        dll_dn_company = objChildNode.Attributes["ReaderAssemblyInfo"].Value;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                //Checking first, if dll file is available then load that assembly else load from startup location.
                if (!File.Exists(p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName))
                {
                    // When the DLL is not in the dynamic folder, GAC mode substitutes the assembly
                    // name from ReaderAssemblyInfo; otherwise the bare DLL file name is kept. When
                    // the DLL is found, its full path replaces the name, so dbx.dll becomes the
                    // folder path, with any trailing backslash trimmed, followed by \dbx.dll.
                    if (ApplicationSettingInfo.GacMode)
                    {
                        p_DllName = dll_dn_company;
                    }
                }
                else
                {
                    p_DllName = p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName;
                }

            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetClassNameFromReaderXMLFile", ex);
            }
            finally
            {
                objXMLDoc = null;
                objXmlNodeList = null;
            }
        }

        /// <summary>
        /// The same lookup for the writer, but matched only on Name against WriterName, ignoring
        /// case; extensions play no part. A null WriterName makes ToLower throw, which is logged
        /// and leaves both outputs empty.
        /// </summary>
        private static void GetClassNameFromWriterXMLFile(out string p_FactoryClassName, out string p_DllName
                                                , string p_DynamicDllPath)
        {
            p_FactoryClassName = string.Empty;
            p_DllName = string.Empty;
            XmlDocument objXMLDoc = null;
            XmlNodeList objXmlNodeList = null;
            string sWriterName = string.Empty;
            string sWriterAssemblyInfo = string.Empty;
            try
            {
                sWriterName = ApplicationSettingInfo.WriterName;

                // Writer config tag will be like <CyvaVex WriterName="PST" ClassName = "TORTEZA.Writer.Component.PSTWriter.PSTChecker" Dll = "PSTWriter.dll" Extensions = ".pst" Mime= ".pst" />
                string xmlObjWriter = Resources.Writer;
                if ((!string.IsNullOrEmpty(xmlObjWriter)))
                {
                    objXMLDoc = new XmlDocument();
                    objXMLDoc.LoadXml(xmlObjWriter);
                    objXmlNodeList = objXMLDoc.GetElementsByTagName(Common.WriterXMLTagName);
                    foreach (XmlNode objChildNode in objXmlNodeList)
                    {
                        if (((objChildNode != null) && (objChildNode.Name.ToLower() == Common.WriterXMLTagName.ToLower())
                            && (objChildNode.Attributes["Name"] != null) && (objChildNode.Attributes["Dll"] != null) && (objChildNode.Attributes["ClassName"] != null)
                            && (objChildNode.Attributes["Name"].Value.ToLower() == sWriterName.ToLower())))
                        {
                            p_FactoryClassName = objChildNode.Attributes["ClassName"].Value;
                            p_DllName = objChildNode.Attributes["Dll"].Value;
                            sWriterAssemblyInfo = objChildNode.Attributes["WriterAssemblyInfo"].Value;
                            break;
                        }
                    }
                }
                //Checking first, if dll file is available then load that assembly else load from startup location.
                if (!File.Exists(p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName))
                {
                    // The same resolution as for the reader: the full path when the DLL exists in
                    // the dynamic folder, the WriterAssemblyInfo name in GAC mode, and the bare
                    // DLL name otherwise.
                    if (ApplicationSettingInfo.GacMode)
                    {
                        p_DllName = sWriterAssemblyInfo;
                    }
                }
                else
                {
                    p_DllName = p_DynamicDllPath.TrimEnd('\\') + "\\" + p_DllName;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetClassNameFromWriterXMLFile", ex);
            }
            finally
            {
                objXMLDoc = null;
                objXmlNodeList = null;
            }
        }
       
        /// <summary>
        /// Reads the Description attribute of the enum member and splits it on ';' into its first
        /// four parts, so "a;b;c;d" gives {a, b, c, d}. A member without the attribute gives an
        /// array of four nulls. Fewer than four parts throws, which is logged and returns null; any
        /// parts beyond the fourth are ignored.
        /// </summary>
        private static object[] GetReaderDetails(Readers p_Reader)
        {
            object[] attributeArray = new Object[4];
            try
            {
                string strFieldName = (p_Reader).ToString();
                FieldInfo fInfo = p_Reader.GetType().GetField(strFieldName);
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if ((attributes != null && attributes.Length > 0))
                {
                    string[] attributes_array = attributes[0].Description.Split(new char[] { ';' });
                    attributeArray[0] = attributes_array[0];
                    attributeArray[1] = attributes_array[1];
                    attributeArray[2] = attributes_array[2];
                    attributeArray[3] = attributes_array[3];
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetReaderDetails", ex);
                return null;
            }
            return attributeArray;
        }

        /// <summary>
        /// Same as GetReaderDetails, applied to a Writers member.
        /// </summary>
        private static object[] GetWriterDetails(Writers p_Writer)
        {
            object[] attributeArray = new Object[4];
            try
            {
                string strFieldName = (p_Writer).ToString();
                FieldInfo fInfo = p_Writer.GetType().GetField(strFieldName);
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if ((attributes != null && attributes.Length > 0))
                {
                    string[] attributes_array = attributes[0].Description.Split(new char[] { ';' });
                    attributeArray[0] = attributes_array[0];
                    attributeArray[1] = attributes_array[1];
                    attributeArray[2] = attributes_array[2];
                    attributeArray[3] = attributes_array[3];
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetWriterDetails", ex);
                return null;
            }
            return attributeArray;
        }

        /// <summary>
        /// Turns the scan parameters into the CreateParam that the reader factory takes. Its
        /// destination is TempPath, so extracted data lands in this file's scratch folder. The
        /// folder is created again here, which does nothing when it already exists. If an exception
        /// occurs before the slots are filled, objParams keeps whatever the previous file put
        /// there.
        /// </summary>
        private void CreateScanParams(ReaderScanParam p_objReaderScanParam, ref CreateParam p_objGenCreateParam, object p_objFileObject, object[] p_objParams)
        {
            try
            {
                //fill the params required to work.
                p_objGenCreateParam = new CreateParam();

                p_objGenCreateParam.m_strSourcePath = p_objReaderScanParam.FILE_PATH;
                p_objGenCreateParam.m_strDeSerialiseFilePath = p_objReaderScanParam.DESERIALIZE_FILE_PATH;
                p_objGenCreateParam.m_ExtraFilesPath = p_objReaderScanParam.EXTRA_FILE_PATH;

                p_objGenCreateParam.m_strFileType = p_objReaderScanParam.READER_TYPE;
                p_objGenCreateParam.m_strDestinationPath = this.TempPath;
                //Create destination folder.
                if ((!string.IsNullOrEmpty(p_objGenCreateParam.m_strDestinationPath)))
                {
                    System.IO.Directory.CreateDirectory(p_objGenCreateParam.m_strDestinationPath);
                }
                //Fill gen Params in untyped array.
                p_objParams[0] = p_objGenCreateParam;


                //Guid for Common
                p_objParams[1] = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "CreateNormalParams", ex);
            }
        }

        /// <summary>
        /// Only a PST writer gets its parameters filled; for any other writer kind the returned
        /// object is left empty. ExportFileExtension is recorded as .pst at the same time.
        /// </summary>
        private CreateWriterParams CreateWriterParameters(Writers Writer, string p_filename)
        {
            CreateWriterParams objCreateWriterParams = null;
            try
            {
                objCreateWriterParams = new CreateWriterParams();
                if (Writer == Writers.PST)
                {
                    SetPSTExprtParams(this.DestinationFolderPath, p_filename, ref objCreateWriterParams);
                    this.ExportFileExtension = ".pst";
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "CreateWriterParameters", ex);
            }

            return objCreateWriterParams;
        }

        /// <summary>
        /// Works out the output PST path and fills the writer parameters. The source name loses its
        /// extension according to the reader kind, .pst is appended, and an existing file leads to
        /// a numbered name; DestinationFileName is updated to the final name in every case. It
        /// returns false for null parameters or on an exception, and no parameters are set then.
        /// </summary>
        private static bool SetPSTExprtParams(string p_strDestPath, string File_name, ref CreateWriterParams p_writerParam)
        {
            if ((p_writerParam == null))
            {
                return false;
            }

            try
            {
                int nCnt = 0;
                // PST reader: the name is cut at the last ".pst", so box.pst becomes box. An empty
                // name falls back to a fixed default name.
                if (Reader == Readers.PST) {
                    if (!string.IsNullOrEmpty(File_name))
                    {
                        if (File_name.Contains(".pst"))
                        {
                            nCnt = File_name.LastIndexOf(".pst");

                            if (nCnt >= 0)
                            {
                                File_name = File_name.Substring(0, nCnt);
                            }
                        }
                    }
                    else
                    {
                        File_name = "CyvaVex";
                    }

                }
                else if((Reader == Readers.EML || Reader == Readers.MSG))
                {
                    // EML and MSG readers drop the extension only when the name contains ".eml":
                    // mail.eml becomes mail. Any other name is kept whole, so x.msg becomes
                    // x.msg.pst below.
                    if(!string.IsNullOrEmpty(File_name) && File_name.Contains(".eml"))
                    {
                        File_name = Path.GetFileNameWithoutExtension(File_name);
                    }                
                }
                else
                {
                    try
                    {
                        // Other readers: everything from the last dot onward is cut, so store.dbx
                        // becomes store. If that throws, the catch falls back to
                        // Path.GetFileNameWithoutExtension.
                        if (File_name.Contains("."))
                        {
                            nCnt = File_name.LastIndexOf(".");
                            if (nCnt >= 0)
                            {
                                File_name = File_name.Substring(0, nCnt);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        File_name = Path.GetFileNameWithoutExtension(File_name);
                    }
                }

                string pstfileParentPath = string.Empty;

                // A name that still holds ".pst" is used as it is; otherwise .pst is appended. For
                // example, D:\out with box gives D:\out\box.pst.
                if (File_name.Contains(".pst"))
                {
                    pstfileParentPath = p_strDestPath.TrimEnd('\\') + "\\" + File_name;
                }
                else
                {
                    pstfileParentPath = p_strDestPath.TrimEnd('\\') + "\\" + File_name + ".pst";
                }

                // If that file exists, GetNewFilePathIfFileAlreadyExists picks box(1).pst,
                // box(2).pst and so on, whichever is free first.
                if (File.Exists(pstfileParentPath))
                {
                    pstfileParentPath = ExportProgress.GetNewFilePathIfFileAlreadyExists(pstfileParentPath);
                    ExportProgress.DestinationFileName = Path.GetFileName(pstfileParentPath);
                }
                else
                {
                    ExportProgress.DestinationFileName = Path.GetFileName(pstfileParentPath);
                }
                // The PST is written in ANSI format in PARTIAL mode. SizeLimit comes from
                // Common.PST_MAX_SIZE, or from the fixed default below when that setting is 0.
                p_writerParam.objMode = TORTEZA.Writer.SysWriterCommon.Mode.PARTIAL;
                p_writerParam.p_strPath = pstfileParentPath;
                p_writerParam.objWriterSubTypes = WriterSubTypes.PST_AnsiFormat;
                if (Common.PST_MAX_SIZE != 0)
                {
                    p_writerParam.SizeLimit = Common.PST_MAX_SIZE;
                }
                else
                {
                    p_writerParam.SizeLimit = 21474836480;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "SetPSTExprtParams", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the same folder with a free numbered file name from GetNewFileName, or null for
        /// an empty input. When the new path is longer than 254 characters, the name is first
        /// shortened by the number of characters the numbering added, and then numbered again. The
        /// path must contain a backslash; otherwise Substring throws, which is logged and leaves
        /// null as the result.
        /// </summary>
        internal static string GetNewFilePathIfFileAlreadyExists(string DestinationFilePath)
        {
            string NewDestinationFilePath = null;
            try
            {
                string OldDestinationFilePath = DestinationFilePath;
                if (string.IsNullOrEmpty(DestinationFilePath))
                {
                    return null;
                }
                string NewFileName = GetNewFileName(OldDestinationFilePath);
                NewDestinationFilePath = OldDestinationFilePath.Substring(0, OldDestinationFilePath.LastIndexOf('\\'));
                NewDestinationFilePath = NewDestinationFilePath + "\\" + NewFileName;

                bool bIsLongFilePath = IsLongFilePath(NewDestinationFilePath);

                if (bIsLongFilePath)
                {
                    // For example, if numbering turned report.csv into report(1).csv, three
                    // characters are removed from the end of the name before its dot.
                    NewFileName = TrimNCharsInFileName(NewFileName, (NewDestinationFilePath.Length) - (OldDestinationFilePath.Length));
                    NewDestinationFilePath = OldDestinationFilePath.Substring(0, OldDestinationFilePath.LastIndexOf('\\'));
                    NewDestinationFilePath = NewDestinationFilePath + "\\" + NewFileName;
                    NewFileName = GetNewFileName(NewDestinationFilePath);
                    NewDestinationFilePath = OldDestinationFilePath.Substring(0, OldDestinationFilePath.LastIndexOf('\\'));
                    NewDestinationFilePath = NewDestinationFilePath + "\\" + NewFileName;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetNewFilePathIfFileAlreadyExists", ex);
            }
            return NewDestinationFilePath;
        }

        /// <summary>
        /// Returns only the file name: the first of name, name(1), name(2) and so on that does not
        /// exist in the folder, keeping the extension. D:\r\Report.csv with Report.csv and
        /// Report(1).csv present gives Report(2).csv; with neither present it gives Report.csv
        /// unchanged. A path without a backslash throws and returns null.
        /// </summary>
        internal static string GetNewFileName(string FilePath)
        {
            string NewFileName = null;
            int num = 0;
            string FolderPath = null;
            try
            {
                FolderPath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                FolderPath = FolderPath.TrimEnd('\\');
                string FileName = Path.GetFileNameWithoutExtension(FilePath);
                string extension = Path.GetExtension(FilePath);
                if (!string.IsNullOrEmpty(extension) && (!extension.Contains(".")))
                {
                    extension = "." + extension;
                }
                string modpath = FileName;
                NewFileName = FileName;
                string dest_file_path = FolderPath.TrimEnd('\\') + "\\" + modpath + extension;
                while (File.Exists(dest_file_path))
                {
                    num++;
                    modpath = FileName + "(" + num + ")";
                    dest_file_path = FolderPath.TrimEnd('\\') + "\\" + modpath + extension;
                }
                NewFileName = modpath + extension;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GetNewFileName", ex);
            }
            return NewFileName;
        }

        /// <summary>
        /// True only for paths longer than 254 characters; null or empty paths give false.
        /// </summary>
        internal static bool IsLongFilePath(string DestinationFilePath)
        {
            bool IsLongPath = false;
            try
            {
                if (!string.IsNullOrEmpty(DestinationFilePath))
                {
                    if (DestinationFilePath.Length > 254)
                    {
                        IsLongPath = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "IsLongFilePath", ex);
            }
            finally
            {
                DestinationFilePath = null;
            }
            return IsLongPath;
        }

        /// <summary>
        /// Removes NumOfCharsToTrim characters from the end of the part before the last dot and
        /// keeps the extension, so report(1).csv with a count of 3 gives report.csv. A name without
        /// a dot, or a count larger than the part before the dot, throws and returns null.
        /// </summary>
        private static string TrimNCharsInFileName(string FileName, int NumOfCharsToTrim)
        {
            string modifiedFileName = null;
            try
            {
                if (!string.IsNullOrEmpty(FileName))
                {
                    string extension = FileName.Substring(FileName.LastIndexOf('.'));
                    string fname = FileName.Substring(0, FileName.LastIndexOf('.'));
                    FileName = fname.Substring(0, fname.Length - NumOfCharsToTrim);
                    modifiedFileName = FileName + extension;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "TrimNCharsInFileName", ex);
            }
            return modifiedFileName;
        }
        #region reader events
        /// <summary>
        /// Called once for each GetReader result, including the retry; a null reader is skipped.
        /// The item handlers all export first and then wait on pauseevent.
        /// </summary>
        private void RegisterCntrlEvents(IReader2 p_IReaderObj)
        {
            if ((null != p_IReaderObj))
            {
                //registering event for Mailfound event.
                p_IReaderObj.eGetMail += new MailFound(p_IReaderObj_eGetMail);
                p_IReaderObj.eventCalendarFound += new CalendarFound(p_IReaderObj_eventCalendarFound);
                p_IReaderObj.eventContactFound += new ContactFound(p_IReaderObj_eventContactFound);
                p_IReaderObj.eventJournalFound += new JournalFound(p_IReaderObj_eventJournalFound);
                p_IReaderObj.eventTaskFound += new TaskFound(p_IReaderObj_eventTaskFound);
                //registering event for Folder item found event.
                p_IReaderObj.eGetFolder += new FolderFound(p_IReaderObj_eGetFolder);
            }
        }


        /// <summary>
        /// Handles each folder the reader reports during Scan. It clones the folder, adjusts the
        /// clone's path to the layout wanted in the PST, pools the clone by folder ID for the item
        /// exporters, and passes it to the writer's AddFolder. The pool keeps the first folder seen
        /// for an ID, but AddFolder is called on every event. Complete keeps the reader's path;
        /// other report types rewrite it according to the reader kind.
        /// </summary>
        private void p_IReaderObj_eGetFolder(object p_obj)
        {
            string Folder_Path = string.Empty;
            Folder objFolder = null;
            try
            {
                // The pool is reset to null before each file, so it is created again on that
                // file's first folder.
                if ((this.m_poolFolders == null))
                {
                    this.m_poolFolders = new Dictionary<string, Folder>();
                }
                if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                {
                    if ((p_obj != null))
                    {
                        // p_obj must be a Folder; anything else throws and is logged, and that
                        // folder is neither pooled nor written.
                        Folder objMainFolder = ((Folder)(p_obj));
                        if ((objFolder == null))
                        {
                            objFolder = new Folder();
                        }
                        // The clone is what gets stored and rewritten, so the reader's own Folder
                        // object is left unchanged.
                        objFolder.Clone(objMainFolder);
                        if ((((objMainFolder.m_objFolderID != null) 
                            && (!string.IsNullOrEmpty(objMainFolder.m_objFolderID.m_strFolderID))) 
                            && (!this.m_poolFolders.ContainsKey(objMainFolder.m_objFolderID.m_strFolderID))))
                        {
                            // Only the first folder with a given ID is kept, so item lookups
                            // always find that first clone.
                            this.m_poolFolders.Add(objMainFolder.m_objFolderID.m_strFolderID, objFolder);
                        }
                    }
                }
                else
                {
                    if ((p_obj != null))
                    {
                        Folder objMainFolder = ((Folder)(p_obj));
                        if ((objFolder == null))
                        {
                            objFolder = new Folder();
                        }
                        objFolder.Clone(objMainFolder);
                        if ((((objMainFolder.m_objFolderID != null) && (!string.IsNullOrEmpty(objMainFolder.m_objFolderID.m_strFolderID)))))
                        {
                            // PST sources keep only the last path segment, so \Root\Mail\Inbox
                            // becomes \Inbox.
                            if (Reader == Readers.PST)
                            {
                                if (!string.IsNullOrEmpty(objFolder.m_folderPath))
                                {
                                    Folder_Path = Path.GetFileName(objFolder.m_folderPath);
                                }
                                if (!string.IsNullOrEmpty(Folder_Path))
                                {
                                    objFolder.m_folderPath = "\\" + Folder_Path;
                                }
                            }
                            else if (Reader == Readers.EML || Reader == Readers.MSG || Reader == Readers.DXL)
                            {
                                if (this.isSingleTon)
                                {
                                    // All folders collapse into one PST folder when isSingleTon is
                                    // set.
                                    objFolder.m_folderPath = "\\All Mails";
                                }
                                else
                                {
                                    // A single source file: the folder name is the last segment of
                                    // the reader's path, so C:\mails\Work becomes \Work. When that
                                    // name is empty, the root of the source file is used instead.
                                    bool foldercheckstatus = Directory.Exists(this.CurrentFile);
                                    if(!foldercheckstatus)
                                    {
                                        DirectoryInfo objFolderInfo = new DirectoryInfo(objFolder.m_folderPath);
                                        if (string.IsNullOrEmpty(objFolderInfo.Name))
                                        {
                                            objFolder.m_folderPath = "\\" + Path.GetPathRoot(CurrentFile);
                                        }
                                        else
                                        {
                                            objFolder.m_folderPath = "\\" + objFolderInfo.Name;
                                        }
                                    }
                                    else if(objFolder.m_folderPath.Contains(objFolder.m_strMailboxName))
                                    {
                                        // A source folder whose paths contain the mailbox name:
                                        // the mailbox name with two backslashes on each side
                                        // collapses to a single backslash, so with mailbox Box the
                                        // path X\\Box\\Inbox becomes X\Inbox. A path without that
                                        // pattern comes back unchanged.
                                        string updated_path = this.ProcessFolderStructure_EML_MSG(objFolder);
                                        if (!string.IsNullOrEmpty(updated_path))
                                        {
                                            objFolder.m_folderPath = updated_path;
                                        }
                                    }
                                }
                                
                            }
                            else if (Reader == Readers.DBX)
                            {
                                // DBX keeps only the first non-empty segment, so \Local\Inbox
                                // becomes \Local. A path without a backslash gives an empty
                                // result, and the old path is kept.
                                string updated_path = this.ProcessFolderStructure_DBX(objFolder);
                                if (!string.IsNullOrEmpty(updated_path))
                                {
                                    objFolder.m_folderPath = updated_path;
                                }
                            }
                            // Any folder still without a path is placed under \All Mails.
                            if (string.IsNullOrEmpty(objFolder.m_folderPath))
                            {
                                objFolder.m_folderPath = "\\All Mails";
                            }
                            if ((((objMainFolder.m_objFolderID != null) 
                                && (!string.IsNullOrEmpty(objMainFolder.m_objFolderID.m_strFolderID))) 
                                && (!this.m_poolFolders.ContainsKey(objMainFolder.m_objFolderID.m_strFolderID))))
                            {
                                this.m_poolFolders.Add(objMainFolder.m_objFolderID.m_strFolderID, objFolder);
                            }
                        }
                    }
                    
                }
                // Every folder reaches the writer: with the reader's path in Complete and with the
                // rewritten path otherwise. An exception here is logged and does not reach the
                // reader.
                m_IWriterObj.AddFolder(objFolder);
                objFolder = null;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", ex);
            }
        }

        /// <summary>
        /// Exports first and then waits on pauseevent, so a pause takes effect after the current
        /// item has been written. The handler does not return to the reader until Resume, or a
        /// declined prompt, Sets the event again.
        /// </summary>
        private void p_IReaderObj_eGetMail(object p_obj)
        {
            try
            {
                this.ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", ex);
            }
        }

        private void p_IReaderObj_eventDistListFound(object p_obj)
        {
            try
            {
                this.ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventDistListFound", ex);
            }
        }

        /// <summary>
        /// Journal, task, contact and calendar items arrive through typed events, but they go
        /// through the same ExportItem dispatch as mail, which picks the exporter from the item's
        /// class type rather than from the event.
        /// </summary>
        private void p_IReaderObj_eventJournalFound(JournalItem p_obj)
        {
            try
            {
                this.ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventJournalFound", ex);
            }
        }

        private void p_IReaderObj_eventNoteFound(NoteItem p_obj)
        {
            try
            {
                this.ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventNoteFound", ex);
            }
        }

        private void p_IReaderObj_eventTaskFound(TaskItem p_obj)
        {
            try
            {
                this.ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventTaskFound", ex);
            }
        }

        private void p_IReaderObj_eventContactFound(ContactItem p_obj)
        {
            try
            {
                this.ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventContactFound", ex);
            }
        }

        private void p_IReaderObj_eventCalendarFound(AppointmentItem p_obj)
        {
            try
            {
                this.ExportItem(p_obj);
                pauseevent.WaitOne();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "p_IReaderObj_eventCalendarFound", ex);
            }
        }
        #endregion
        /// <summary>
        /// Dispatches on the IPM class type. Sticky notes, distribution lists and unknown types are
        /// dropped without being counted. It returns false only for null; a failed cast or export
        /// is logged and still returns true.
        /// </summary>
        private bool ExportItem(object p_ObjectItem)
        {
            try
            {
                if ((p_ObjectItem == null))
                {
                    return false;
                }
                // Every item must derive from GenericMessageItem; anything else throws here and is
                // logged.
                GenericMessageItem gItem = ((GenericMessageItem)(p_ObjectItem));
                switch (gItem.m_objIPMClassType)
                {
                    case IPMClassType.IPM_NOTE:
                        Mail objGMItem = ((Mail)(gItem));
                        this.ExportMail(objGMItem);
                        break;
                    case IPMClassType.IPM_APPOINTMENT:
                        AppointmentItem objCalendar = ((AppointmentItem)(p_ObjectItem));
                        this.ExportCalender(objCalendar);
                        break;
                    case IPMClassType.IPM_CONTACT:
                        ContactItem objContact = ((ContactItem)(p_ObjectItem));
                        this.ExportContact(objContact);
                        break;
                    case IPMClassType.IPM_STICKYNOTE:
                        break;
                    case IPMClassType.IPM_TASK:
                        TaskItem objTask = ((TaskItem)(gItem));
                        this.ExportTask(objTask);
                        break;
                    case IPMClassType.IPM_JOURNAL:
                        JournalItem objJournal = ((JournalItem)(gItem));
                        this.ExportJournal(objJournal);
                        break;
                    case IPMClassType.IPM_DLIST:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportItem", ex);
            }
            return true;
        }

        /// <summary>
        /// Writes one mail through the writer and records the outcome. The destination is the
        /// pooled folder for the mail's folder ID; without one, the mail is counted as failed
        /// without calling AddItem. Outcomes go to report-specific cells: Normal uses columns 1 and
        /// 2, DualTierInfo columns 2 and 3, and Complete column 2 for successes, with failures
        /// going only to the failure list.
        /// </summary>
        private void ExportMail(Mail mailObject)
        {
            CreateParams p_params = null;
            Folder dest_foldrid = null;
            try
            {

                p_params = new CreateParams();
                p_params.objGenericMsgItem = mailObject;
                if (Writer == Writers.PST)
                {
                    // For the PST writer, each item carries the output name, the output folder and
                    // the scratch folder.
                    p_params.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    p_params.ShortFolderPath = DestinationFolderPath;
                    p_params.TempStorageFolderPath = TempPath;
                    if (m_poolFolders != null)
                    {
                        if (mailObject.m_objMailID != null && mailObject.m_objMailID.m_objFolderID != null && !string.IsNullOrEmpty(mailObject.m_objMailID.m_objFolderID.m_strFolderID))
                        {
                            // TryGetValue leaves dest_foldrid null when the ID is not pooled, and
                            // that sends the mail to the failure branch below.
                            this.m_poolFolders.TryGetValue(mailObject.m_objMailID.m_objFolderID.m_strFolderID, out dest_foldrid);   
                        }
                        if (dest_foldrid != null)
                        {
                            // For example, D:\out, box.pst and \Inbox give D:\out\box.pst\Inbox.
                            p_params.DestinationFolderPath = (DestinationFolderPath.TrimEnd('\\') + ("\\" + (DestinationFileName + ("\\" + dest_foldrid.m_folderPath.TrimStart('\\')))));
                        }

                        // Mails from readers other than EML, MSG and DBX are converted to an EML
                        // file in the scratch folder before writing; this happens only when a
                        // folder pool exists.
                        if (Reader != Readers.EML && Reader != Readers.MSG && Reader != Readers.DBX)
                        {
                            MailManipulator mail_obj = new MailManipulator();
                            mail_obj.convertEmailItemToEml(ref mailObject, mailObject.m_strEMLFilePath, this.TempPath);
                            mail_obj.release_attachment_Data();
                            mail_obj = null;
                        }
                    }
                }
                // When the demo limit has already been reached, the mail is neither written nor
                // counted.
                if (!StopExportIfDemo())
                {
                    if (dest_foldrid != null)
                    {
                        if (m_IWriterObj.AddItem(dest_foldrid, p_params))
                        {
                            // Normal writes the success count to column 1, its Success Count.
                            // DualTierInfo and Complete both use column 2, which is Success Count
                            // in one layout and Mails in the other.
                            this.sm_counter++;

                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal))
                            {
                                this.UpdateColumnStatus(this.sm_counter, this.m_UniqueId, 1);
                            }

                            else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo))
                            {
                                this.UpdateColumnStatus(this.sm_counter, this.m_UniqueId, 2);
                            }
                            else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.sm_counter, this.m_UniqueId, 2);
                            }
                        }
                        else
                        {
                            // DualTierInfo's Fail Count is column 3 and Normal's is column 2. Both
                            // calls also pass the path, so it is recorded in fail_dtbl.
                            this.fm_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal))
                            {
                                this.UpdateColumnStatus(this.fm_counter, this.m_UniqueId, 2, mailObject.AbsoluteFilePath);
                            }
                            else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo))
                            {
                                this.UpdateColumnStatus(this.fm_counter, this.m_UniqueId, 3, mailObject.AbsoluteFilePath);
                            }
                            else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                // Column 0 is the hidden GUID column, where UpdateColumnStatus
                                // writes no count. This call logs the failed path into fail_dtbl.
                                this.UpdateColumnStatus(this.fm_counter, this.m_UniqueId, 0, mailObject.AbsoluteFilePath);
                            }
                        }
                    }
                    else
                    {
                        // No pooled folder counts as a failure in the same way as a failed
                        // AddItem.
                        fm_counter++;
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal))
                        {
                            this.UpdateColumnStatus(this.fm_counter, this.m_UniqueId, 2, mailObject.AbsoluteFilePath);

                        }
                        else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo))
                        {
                            this.UpdateColumnStatus(this.fm_counter, this.m_UniqueId, 3, mailObject.AbsoluteFilePath);
                        }
                        else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                        {

                            this.UpdateColumnStatus(this.fm_counter, this.m_UniqueId, 0, mailObject.AbsoluteFilePath);
                        }
                    }
                }
                // Only Normal moves the bar for each item: 30 successes against a TotalFilesCount
                // of 120 show 25%. Failures do not move the bar.
                if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal))
                {

                    float percentage = this.CalculatePercentage_Filewise(sm_counter);
                    
                    UpdateProgressbar(percentage);
                }
                // Checked again after recording the outcome, so the reader is stopped right after
                // the item that reaches the limit.
                StopExportIfDemo();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportMail", ex);
            }
            finally
            {
                // Removes the file at m_strEMLFilePath, if one exists, even when the export threw.
                // A failed delete is ignored.
                try
                {
                    if ((mailObject != null) && (!string.IsNullOrEmpty(mailObject.m_strEMLFilePath)) && (File.Exists(mailObject.m_strEMLFilePath)))
                    {
                        File.Delete(mailObject.m_strEMLFilePath);
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Same flow as ExportMail, without EML conversion or progress updates. Only Complete shows
        /// the count, in column 4 (Calenders), and records failures in the failure list. In the
        /// other report types only the counters change.
        /// </summary>
        private void ExportCalender(AppointmentItem calendarObject)
        {
            CreateParams p_params = null;
            Folder dest_foldrid = null;
            try
            {
                p_params = new CreateParams();
                p_params.objGenericMsgItem = calendarObject;
                if (Writer == Writers.PST)
                {
                    p_params.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    p_params.ShortFolderPath = DestinationFolderPath;
                    p_params.TempStorageFolderPath = TempPath;
                    if (this.m_poolFolders != null)
                    {
                        if (calendarObject.Appointment_ID != null && calendarObject.Appointment_ID.m_objFolderID != null && !(string.IsNullOrEmpty(calendarObject.Appointment_ID.m_objFolderID.m_strFolderID)))
                        {
                            this.m_poolFolders.TryGetValue(calendarObject.Appointment_ID.m_objFolderID.m_strFolderID, out dest_foldrid);
                        }
                        if (dest_foldrid != null)
                        {
                            p_params.DestinationFolderPath = (DestinationFolderPath.TrimEnd('\\') + ("\\" + (DestinationFileName + ("\\" + dest_foldrid.m_folderPath.TrimStart('\\')))));
                        }
                    }
                }
                if (!StopExportIfDemo())
                {
                    if (dest_foldrid != null)
                    {
                        if (m_IWriterObj.AddItem(dest_foldrid, p_params))
                        {
                            this.scal_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.scal_counter, this.m_UniqueId, 4);
                            }
                        }
                        else
                        {
                            this.fcal_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.fcal_counter, this.m_UniqueId, 0, calendarObject.AbsoluteFilePath);
                            }
                        }
                    }
                    else
                    {
                        fcal_counter++;
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                        {

                            this.UpdateColumnStatus(this.fcal_counter, this.m_UniqueId, 0, calendarObject.AbsoluteFilePath);
                        }
                    }
                }
                StopExportIfDemo();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportCalender", ex);
            }
        }

        /// <summary>
        /// Same flow as ExportCalender. Complete shows the count in column 3 (Contacts).
        /// </summary>
        private void ExportContact(ContactItem contactObject)
        {
            CreateParams p_params = null;
            Folder dest_foldrid = null;
            try
            {
                p_params = new CreateParams();
                p_params.objGenericMsgItem = contactObject;
                if (Writer == Writers.PST)
                {
                    p_params.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    p_params.ShortFolderPath = DestinationFolderPath;
                    p_params.TempStorageFolderPath = TempPath;
                    if (this.m_poolFolders != null)
                    {
                        if (contactObject.Contact_ID != null && (contactObject.Contact_ID.m_objFolderID != null) && !(string.IsNullOrEmpty(contactObject.Contact_ID.m_objFolderID.m_strFolderID)))
                        {
                            this.m_poolFolders.TryGetValue(contactObject.Contact_ID.m_objFolderID.m_strFolderID, out dest_foldrid);
                        }
                        if (dest_foldrid != null)
                        {
                            p_params.DestinationFolderPath = (DestinationFolderPath.TrimEnd('\\') + ("\\" + (DestinationFileName + ("\\" + dest_foldrid.m_folderPath.TrimStart('\\')))));
                        }
                    }
                }
                if (!StopExportIfDemo())
                {
                    if (dest_foldrid != null)
                    {
                        if (m_IWriterObj.AddItem(dest_foldrid, p_params))
                        {
                            this.scontc_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.scontc_counter, this.m_UniqueId, 3);
                            }
                        }
                        else
                        {
                            this.fcontc_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.fcontc_counter, this.m_UniqueId, 0, contactObject.AbsoluteFilePath);
                            }

                        }
                    }
                    else
                    {
                        fcontc_counter++;
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                        {

                            this.UpdateColumnStatus(this.fcontc_counter, this.m_UniqueId, 0, contactObject.AbsoluteFilePath);
                        }
                    }
                }
                StopExportIfDemo();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportContact", ex);
            }
        }

        private void ExportNote(NoteItem noteObject)
        {
        }

        /// <summary>
        /// Same flow as ExportCalender. Complete shows the count in column 5 (Tasks).
        /// </summary>
        private void ExportTask(TaskItem taskObject)
        {
            CreateParams p_params = null;
            Folder dest_foldrid = null;
            try
            {
                p_params = new CreateParams();
                p_params.objGenericMsgItem = taskObject;
                if (Writer == Writers.PST)
                {
                    p_params.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    p_params.ShortFolderPath = DestinationFolderPath;
                    p_params.TempStorageFolderPath = TempPath;
                    if (this.m_poolFolders != null)
                    {
                        if (taskObject.Task_ID != null && (taskObject.Task_ID.m_objFolderID != null) && !(string.IsNullOrEmpty(taskObject.Task_ID.m_objFolderID.m_strFolderID)))
                        {
                            this.m_poolFolders.TryGetValue(taskObject.Task_ID.m_objFolderID.m_strFolderID, out dest_foldrid);
                        }
                        if (dest_foldrid != null)
                        {
                            p_params.DestinationFolderPath = (DestinationFolderPath.TrimEnd('\\') + ("\\" + (DestinationFileName + ("\\" + dest_foldrid.m_folderPath.TrimStart('\\')))));
                        }
                    }
                }
                if (!StopExportIfDemo())
                {
                    if (dest_foldrid != null)
                    {
                        if (m_IWriterObj.AddItem(dest_foldrid, p_params))
                        {
                            this.stsk_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.stsk_counter, this.m_UniqueId, 5);
                            }
                        }
                        else
                        {
                            this.ftsk_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.ftsk_counter, this.m_UniqueId, 0, taskObject.AbsoluteFilePath);
                            }
                        }
                    }
                    else
                    {
                        ftsk_counter++;
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                        {

                            this.UpdateColumnStatus(this.ftsk_counter, this.m_UniqueId, 0, taskObject.AbsoluteFilePath);
                        }
                    }
                }
                StopExportIfDemo();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportTask", ex);
            }
        }

        /// <summary>
        /// Same flow as ExportCalender. Complete shows the count in column 6 (Journals).
        /// </summary>
        private void ExportJournal(JournalItem journalObject)
        {
            CreateParams p_params = null;
            Folder dest_foldrid = null;
            try
            {
                p_params = new CreateParams();
                p_params.objGenericMsgItem = journalObject;
                if (Writer == Writers.PST)
                {
                    p_params.DestinationFileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFileName);
                    p_params.ShortFolderPath = DestinationFolderPath;
                    p_params.TempStorageFolderPath = TempPath;
                    if (this.m_poolFolders != null)
                    {
                        if (journalObject.Journal_ID != null && (journalObject.Journal_ID.m_objFolderID != null) && !(string.IsNullOrEmpty(journalObject.Journal_ID.m_objFolderID.m_strFolderID)))
                        {
                            this.m_poolFolders.TryGetValue(journalObject.Journal_ID.m_objFolderID.m_strFolderID, out dest_foldrid);
                        }
                        if (dest_foldrid != null)
                        {
                            p_params.DestinationFolderPath = (DestinationFolderPath.TrimEnd('\\') + ("\\" + (DestinationFileName + ("\\" + dest_foldrid.m_folderPath.TrimStart('\\')))));
                        }
                    }
                }
                if (!StopExportIfDemo())
                {
                    if (dest_foldrid != null)
                    {
                        if (m_IWriterObj.AddItem(dest_foldrid, p_params))
                        {
                            this.sjournl_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.sjournl_counter, this.m_UniqueId, 6);
                            }
                        }
                        else
                        {
                            this.fjournl_counter++;
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                this.UpdateColumnStatus(this.fjournl_counter, this.m_UniqueId, 0, journalObject.AbsoluteFilePath);
                            }
                        }
                    }
                    else
                    {
                        this.fjournl_counter++;
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                        {

                            this.UpdateColumnStatus(this.fjournl_counter, m_UniqueId, 0, journalObject.AbsoluteFilePath);
                        }
                    }
                }
                StopExportIfDemo();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportJournal", ex);
            }
        }

        private void ExportDistList(DistListItem distlistObject)
        {
        }

        /// <summary>
        /// Builds the grid's table: a hidden Guid column first, then columns chosen by report type,
        /// then a Bitmap Status column last. That puts Status at index 3 in Normal, 5 in
        /// DualTierInfo and 8 in Complete. Every index used by UpdateColumnStatus, Completion,
        /// Failed, AddRowStatus and the report writer depends on this order, so adding a column
        /// shifts all of them.
        /// </summary>
        private void AddColumnnDatatbl()
        {
            try
            {
                // making a table with key-value pairs
                if (dtbl == null)
                {
                    dtbl = new DataTable();
                }
                // Holds the key that every updater matches rows on.
                dtbl.Columns.Add("Guid", typeof(string));
                if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal))
                {
                    dtbl.Columns.Add("Success Count", typeof(int));
                    dtbl.Columns.Add("Fail Count", typeof(int));
                }
                else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo))
                {
                    dtbl.Columns.Add("Source Name", typeof(string));
                    dtbl.Columns.Add("Success Count", typeof(int));
                    dtbl.Columns.Add("Fail Count", typeof(int));
                    dtbl.Columns.Add("Size (KB)", typeof(double));
                }
                else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                {
                    dtbl.Columns.Add("Source Name", typeof(string));
                    dtbl.Columns.Add("Mails", typeof(int));
                    dtbl.Columns.Add("Contacts", typeof(int));
                    dtbl.Columns.Add("Calenders", typeof(int));
                    dtbl.Columns.Add("Tasks", typeof(int));
                    dtbl.Columns.Add("Journals", typeof(int));
                    dtbl.Columns.Add("Size (KB)", typeof(double));
                }
                // Holds one of three images: Processing_bar, Complete or failed. The saved report
                // turns the image back into text by comparing pixels.
                dtbl.Columns.Add("Status", typeof(Bitmap));


                // The grid is bound through a BindingSource, so rows added to dtbl appear in the
                // grid.
                this.bsrc = new BindingSource();
                this.bsrc.DataSource = null;
                this.bsrc.DataSource = dtbl;

                //binding grid view to our table object
                this.Current_status_grid_1.DataSource = bsrc;
                this.Current_status_grid_1.Refresh();
                this.Current_status_grid_1.Update();

                // Replaces the None setting from InitializeComponent, since the rows can outgrow
                // the grid.
                this.Current_status_grid_1.ScrollBars = ScrollBars.Both;
                if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal))
                {
                    // Hiding column 0 keeps the GUID off screen while it stays available for row
                    // matching.
                    this.Current_status_grid_1.Columns[0].Visible = false;
                    this.Current_status_grid_1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo))
                {
                    this.Current_status_grid_1.Columns[0].Visible = false;
                    this.Current_status_grid_1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                {
                    this.Current_status_grid_1.Columns[0].Visible = false;
                    this.Current_status_grid_1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[7].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    this.Current_status_grid_1.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                if (fail_dtbl == null)
                {
                    fail_dtbl = new DataTable();
                }
                // A single untyped column for the paths recorded by UpdateColumnStatus.
                fail_dtbl.Columns.Add("Failed File Path");
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "updateMailsStatus", ex);
            }
        }

        /// <summary>
        /// Writes counter into column p_Columnno of the row whose hidden GUID equals p_guid. It
        /// records p_Failed_file_path in fail_dtbl when a path is given with column 0, 2 or 3. Each
        /// row check is marshalled with its own Invoke, so the calling thread waits for the UI
        /// thread once for every grid row.
        /// </summary>
        private void UpdateColumnStatus(int counter, string p_guid, int p_Columnno, string p_Failed_file_path = null)
        {
            try
            {
                foreach (DataGridViewRow objGridViewRw in this.Current_status_grid_1.Rows)
                {
                    // A cell is written only when the call comes from a non-UI thread, which is
                    // the reader's callback thread, and never in column 0, the GUID that rows are
                    // matched on. Otherwise nothing in the grid is updated, though the failed path
                    // is still recorded.
                    if (this.InvokeRequired && p_Columnno != 0)
                    {
                        this.Invoke(new MethodInvoker(delegate()
                        {
                            if ((objGridViewRw.Cells[0].Value != null) && ((objGridViewRw.Cells[0].Value.ToString() == p_guid)))
                            {
                                objGridViewRw.Cells[p_Columnno].Value = counter;
                            }
                        }));
                    }
                }
                // Success calls pass no path, so only failures reach fail_dtbl.
                if (!(string.IsNullOrEmpty(p_Failed_file_path)))
                {
                    if ((p_Columnno == 0 || p_Columnno == 3 || p_Columnno == 2))
                    {
                        if (fail_dtbl != null)
                        {
                            if (!(string.IsNullOrEmpty(p_Failed_file_path)))
                            {
                                this.fail_dtbl.Rows.Add(p_Failed_file_path);
                            }
                            p_Failed_file_path = null;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "UpdateColumnStatus", ex);
            }
        }

        /// <summary>
        /// Adds the file's row, with zero counts and the Processing_bar image, on the UI thread.
        /// The values follow AddColumnnDatatbl's order: Complete gets GUID, name, five counts, size
        /// and image; DualTierInfo gets GUID, name, two counts, size and image; Normal gets GUID,
        /// two counts and image. Called on the UI thread, it does nothing.
        /// </summary>
        private void AddRowStatus(string p_filename, string guid, int counter)
        {
            string filename = string.Empty;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        // The grid is disabled while the row is added and enabled again
                        // afterwards.
                        Current_status_grid_1.Enabled = false;
                        if (!string.IsNullOrEmpty(p_filename))
                        {
                            filename = Path.GetFileName(p_filename);
                        }

                        FileInfo file = new FileInfo(p_filename);
                        double size = 0;
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                        {
                            size = CalculateSize(file);
                            this.dtbl.Rows.Add(guid, filename, 0, 0, 0, 0, 0, size, Resources.Processing_bar);
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                        {
                            size = CalculateSize(file);
                            this.dtbl.Rows.Add(guid, filename, 0, 0, size, Resources.Processing_bar);
                        }
                        else if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal))
                        {
                            this.dtbl.Rows.Add(guid, 0, 0, Resources.Processing_bar);
                        }
                        this.dtbl.AcceptChanges();
                        Current_status_grid_1.Enabled = true;
                        this.Current_status_grid_1.Refresh();
                        this.Current_status_grid_1.Update();
                    }));
                }
            }
            catch (Exception ex)
            {
                // An exception thrown inside the delegate comes back through Invoke and is logged
                // here together with the file, the counter and the GUID.
                ExportProgress.m_LogObj.LogError("", "", "FILE NOT ADDED TO GRID => " + p_filename);
                ExportProgress.m_LogObj.LogError("", "", "COUNTER IS  => " + counter);
                ExportProgress.m_LogObj.LogError("", "", "GUID  IS  => " + guid);
                m_LogObj.LogError(CLASS_NAME, "AddRowStatus", ex);

            }

        }

        /// <summary>
        /// Unlike the other grid helpers, this one works from either thread.
        /// </summary>
        private void EnableOrDisableGridView(bool p_Status)
        {
            try
            {
                ///Enable or disable the grid depending upon the p_status flag.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        Current_status_grid_1.Enabled = p_Status;
                        this.Current_status_grid_1.Refresh();
                    }));
                }
                else
                {
                    Current_status_grid_1.Enabled = p_Status;
                    this.Current_status_grid_1.Refresh();
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "EnableOrDisableGridView", ex);
            }
        }

        /// <summary>
        /// Sets the Complete image in the status column of the row with the given GUID: column 8, 5
        /// or 3 by report type. A null GUID matches no row. It acts only off the UI thread, and
        /// DoEvents then lets the grid repaint.
        /// </summary>
        private void Completion(string guid)
        {
            try
            {
                if (this.InvokeRequired)
                {

                    this.Invoke(new MethodInvoker(delegate()
                    {
                        foreach (DataGridViewRow objGridViewRw in this.Current_status_grid_1.Rows)
                        {
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {

                                if (objGridViewRw.Cells[0].Value.ToString() == guid)
                                {
                                    objGridViewRw.Cells[8].Value = Resources.Complete;
                                }
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                if (objGridViewRw.Cells[0].Value.ToString() == guid)
                                {
                                    objGridViewRw.Cells[5].Value = Resources.Complete;
                                }
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal)
                            {
                                if (objGridViewRw.Cells[0].Value.ToString() == guid)
                                {
                                    objGridViewRw.Cells[3].Value = Resources.Complete;
                                }
                            }
                        }
                        System.Windows.Forms.Application.DoEvents();
                    }));
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Completion", ex);
            }
        }

        /// <summary>
        /// Zeroes the row's counts and sets the failed image: Complete clears columns 2 to 6, and
        /// DualTierInfo clears columns 2 and 3. Normal rows are left alone, because Normal records
        /// failures as counts instead.
        /// </summary>
        private void Failed(string guid)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        foreach (DataGridViewRow objGridViewRw in this.Current_status_grid_1.Rows)
                        {
                            if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                            {
                                if (objGridViewRw.Cells[0].Value.ToString() == guid)
                                {
                                    objGridViewRw.Cells[2].Value = 0;
                                    objGridViewRw.Cells[4].Value = 0;
                                    objGridViewRw.Cells[3].Value = 0;
                                    objGridViewRw.Cells[5].Value = 0;
                                    objGridViewRw.Cells[6].Value = 0;
                                    objGridViewRw.Cells[8].Value = Resources.failed;
                                }
                            }
                            else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                            {
                                if (objGridViewRw.Cells[0].Value.ToString() == guid)
                                {
                                    objGridViewRw.Cells[2].Value = 0;
                                    objGridViewRw.Cells[3].Value = 0;
                                    objGridViewRw.Cells[5].Value = Resources.failed;
                                }
                            }
                        }
                        System.Windows.Forms.Application.DoEvents();
                    }));
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Failed", ex);
            }
        }

        /// <summary>
        /// Moves the bar forward only. A value in (0, 100] is applied when it is above the current
        /// value, so 10 after 25 changes nothing, and 0 or a negative value never changes anything.
        /// Values above 100 set 99. The label shows the value given, for example "25 %". It acts
        /// only off the UI thread.
        /// </summary>
        private void UpdateProgressbar(float percentage)
        {
            //Code to update progress bar.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        if ((percentage <= 100) && percentage != 0)
                        {
                            if ((prgBarFinalStatus.Value < percentage))
                            {
                                this.prgBarFinalStatus.Value = (int)percentage;
                                this.percentage_progress.Text = percentage.ToString() + " %";
                            }
                        }
                        else if(percentage >= 100)
                        {
                            this.prgBarFinalStatus.Value = 99;
                            this.percentage_progress.Text = "99" + " %";
                        }
                    }));

                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "updateProgressbar", ex);
            }
        }

        /// <summary>
        /// Resetting the event holds the reader at the next item callback; resumebtn_Click sets it
        /// again.
        /// </summary>
        private void pausebtn_Click(object sender, EventArgs e)
        {
            PAUSED = true;
            this.Status_Label.Text = "Exporting Paused...";
            this.pausebtn.Visible = false;
            this.resumebtn.Visible = true;
            pauseevent.Reset();
        }
        /// <summary>
        /// Holds the reader while the confirmation is open. No or Cancel lets the export go on,
        /// unless the user had paused. Yes leaves the event reset, so a handler waiting on it does
        /// not return; it then shows OK and Save Report and releases the reader, the writer and the
        /// current scratch folder.
        /// </summary>
        private void stopbtn_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Set before the prompt, so a drive-full event raised in the meantime neither
                // resets the event nor stops the export on its own.
                STOPED_BUTTON_CLICKED = true;
                if (!PAUSED)
                {
                    pauseevent.Reset();
                }
                Confirm_prompt Conf_Prompt = new Confirm_prompt();
                Conf_Prompt.ShowPrompt("Are you sure you want to stop the export process ?", null);
                if (Conf_Prompt.DialogResult == DialogResult.No || Conf_Prompt.DialogResult == DialogResult.Cancel)
                {
                    if (!PAUSED)
                    {
                        pauseevent.Set();
                    }
                    STOPED_BUTTON_CLICKED = false;
                    return;
                }
                else if (Conf_Prompt.DialogResult == DialogResult.Yes)
                {
                    // Marking the run as paused keeps later prompts from setting the event again.
                    PAUSED = true;
                    this.okbtn.Visible = true;
                    this.savereportbtn.Visible = true;
                    this.resumebtn.Visible = false;
                    this.pausebtn.Visible = false;
                    this.Status_Label.Text = "Exporting Stopped...";

                    pauseevent.Reset();
                    ReleaseReaderResources();
                    ReleaseWriterResources();
                    // Only the current file's scratch folder is deleted here; earlier ones were
                    // deleted as their files finished.
                    ClearTempFiles(TempPath);
                }

            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "stopbtn_Click_1", ex);
            }

        }

        /// <summary>
        /// Saves the grid as a CSV file chosen in a save dialog, plus a second file,
        /// &lt;name&gt;_Failed.csv, listing the paths in fail_dtbl when there are any. Nothing
        /// happens for an empty grid or a cancelled dialog. An existing main file gets a numbered
        /// name instead of being overwritten. The failure file is opened in append mode, so an
        /// older file of that name is added to.
        /// </summary>
        private void savereportbtn_Click(object sender, EventArgs e)
        {
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            FileStream fileStream1 = null;
            StreamWriter streamWriter1 = null;
            StringBuilder stringBuilder = new StringBuilder();
            int MaxColumn = 0;
            try
            {
                if ((Current_status_grid_1 != null) && (Current_status_grid_1.RowCount != 0))
                {
                    SaveFileDialog SFD = new SaveFileDialog();
                    SFD.Filter = "CSV files (*.csv)|*.csv";
                    SFD.FileName = "Report";
                    SFD.OverwritePrompt = false;

                    if (SFD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string dest_filename = SFD.FileName;
                        string extension = string.Empty;
                        string dest_file_name = string.Empty;
                        string directory = string.Empty;
                        // For example, D:\r\Report.csv.csv comes back as folder D:\r, name Report
                        // and extension .csv, and is rebuilt as D:\r\Report.csv.
                        ValidateCSVFileName(dest_filename, out extension, out dest_file_name, out directory);
                        if ((!string.IsNullOrEmpty(extension)) && (!string.IsNullOrEmpty(dest_file_name)) && (!string.IsNullOrEmpty(directory)))
                        {
                            dest_filename = directory.TrimEnd('\\') + "\\" + dest_file_name + extension;
                        }
                        if (System.IO.File.Exists(dest_filename))
                        {
                            dest_filename = ExportProgress.GetNewFilePathIfFileAlreadyExists(dest_filename);
                        }
                        fileStream = new FileStream(dest_filename, FileMode.Append, FileAccess.Write);
                        streamWriter = new StreamWriter(fileStream);
                        string header = string.Empty;
                        // MaxColumn is the index of the status column, so the cells 1 to MaxColumn
                        // written for each row match the header's names one for one.
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete))
                        {
                            header = "Source File Name, Mails, Contacts, Calender,Tasks, Journal, Size (KB), Status";
                            MaxColumn = 8;
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo)
                        {
                            header = "Source File Name, Success Count, Fail Count, Size (KB), Status";
                            MaxColumn = 5;
                        }
                        else if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Normal)
                        {
                            header = "Success Count, Fail Count, Status";
                            MaxColumn = 3;
                        }
                        streamWriter.WriteLine(header);
                        string validated_cell_value;
                        int columnnumber;
                        foreach (DataGridViewRow Row in this.Current_status_grid_1.Rows)
                        {
                            validated_cell_value = string.Empty;
                            if (stringBuilder == null)
                            {
                                stringBuilder = new StringBuilder();
                            }
                            // Column 0, the GUID, is skipped, and columns 1 through MaxColumn are
                            // written. A trailing comma follows every cell. The status bitmap is
                            // turned back into text by comparing it pixel by pixel with the three
                            // status images. A row still showing Processing_bar is written as
                            // "Stopped".
                            for (columnnumber = 0; columnnumber <= MaxColumn; columnnumber++)
                            {
                                validated_cell_value = "";

                                if (columnnumber != 0)
                                {
                                    // An empty cell is written as an empty field between commas.
                                    if ((Row != null) && (!string.IsNullOrEmpty(Row.Cells[columnnumber].Value.ToString())))
                                    {
                                        if (columnnumber == MaxColumn)
                                        {
                                            if (CompareImages((Bitmap)Row.Cells[columnnumber].Value, Resources.failed))
                                            {
                                                validated_cell_value = validate("Failed");
                                            }
                                            else if (CompareImages((Bitmap)Row.Cells[columnnumber].Value, Resources.Processing_bar))
                                            {
                                                validated_cell_value = validate("Stopped");
                                            }
                                            else if (CompareImages((Bitmap)Row.Cells[columnnumber].Value, Resources.Complete))
                                            {
                                                validated_cell_value = validate("Completed");
                                            }
                                        }
                                        else
                                        {
                                            validated_cell_value = Row.Cells[columnnumber].Value.ToString();
                                            validated_cell_value = validate(validated_cell_value);
                                        }
                                    }
                                    stringBuilder.Append(validated_cell_value + ",");
                                }
                            }
                            // The StringBuilder is dropped after each row and recreated at the top
                            // of the loop, so rows never run together.
                            streamWriter.WriteLine(stringBuilder);
                            stringBuilder = null;

                        }
                        if (streamWriter != null)
                        {
                            // Disposing the StreamWriter flushes it and also closes fileStream.
                            // The later Dispose of the file stream then has nothing left to do.
                            streamWriter.Dispose();
                            streamWriter = null;
                        }
                        if (fileStream != null)
                        {
                            fileStream.Dispose();
                            fileStream = null;
                        }

                        #region failed items report
                        string fname;
                        string fpath;
                        string fullfpath;
                        if ((this.fail_dtbl != null) && (this.fail_dtbl.Rows.Count > 0))
                        {
                            // For example, D:\r\Report.csv gives D:\r\Report_Failed.csv.
                            fpath = Path.GetDirectoryName(dest_filename);
                            fname = Path.GetFileNameWithoutExtension(dest_filename);
                            fullfpath = fpath.TrimEnd('\\') + "\\" + fname + "_Failed.csv";
                            fileStream1 = new FileStream(fullfpath, FileMode.Append, FileAccess.Write);
                            streamWriter1 = new StreamWriter(fileStream1);
                            streamWriter1.WriteLine("Failed File Path,");
                            foreach (DataRow row in this.fail_dtbl.Rows)
                            {
                                if ((row != null))
                                {
                                    if ((row.ItemArray != null))
                                    {
                                        if ((row.ItemArray.Length > 0))
                                        {
                                            validated_cell_value = validate(row.ItemArray[0].ToString());
                                            streamWriter1.WriteLine(validated_cell_value + ",");

                                        }
                                    }
                                }
                            }
                        }
                        if (streamWriter1 != null)
                        {
                            streamWriter1.Dispose();
                            streamWriter1 = null;
                        }
                        if (fileStream1 != null)
                        {
                            fileStream1.Dispose();
                            fileStream1 = null;
                        }
                        #endregion
                        if (message == null)
                        {
                            message = new Prompt_Messages(null);
                        }
                        message.ShowPrompt("Report Saved Successfully.", this);
                        //to stop crash
                        message = null;
                    }

                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "savereportbtn_Click", ex);
            }
            finally
            {
                // A write that throws leaves its files open until here, where they are closed.
                foreach (IDisposable open in new IDisposable[] { streamWriter, fileStream, streamWriter1, fileStream1 })
                {
                    try
                    {
                        if (open != null)
                        {
                            open.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// In demo mode only, stops the reader once ten items have been recorded as successes or
        /// failures. Complete adds up all five item kinds; the other report types count mails
        /// alone. For example, 7 written and 3 failed mails make 10 and stop the reader. Complete
        /// and DualTierInfo reset the counters for each file, so there the limit applies per file.
        /// It returns true only when it actually called StopProcess, and StartExporting breaks its
        /// file loop on true.
        /// </summary>
        private bool StopExportIfDemo()
        {
            bool frd_status = false;
            try
            {
                if (ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete)
                {
                    int count1 = this.sm_counter + this.fm_counter;
                    int count2 = this.scal_counter + this.fcal_counter;
                    int count3 = this.scontc_counter + this.fcontc_counter;
                    int count4 = this.stsk_counter + this.ftsk_counter;
                    int count5 = this.sjournl_counter + this.fjournl_counter;

                    int overall = count1 + count2 + count3 + count4 + count5;

                    if (Common.IsDemoVersion && (overall >= 10))
                    {
                        if (m_IReaderObj != null)
                        {
                            m_IReaderObj.StopProcess();
                            frd_status = true;
                        }
                    }

                }
                else
                {
                    int count1 = this.sm_counter + this.fm_counter;

                    if (Common.IsDemoVersion && (count1 >= 10))
                    {
                        if (m_IReaderObj != null)
                        {
                            m_IReaderObj.StopProcess();
                            // The mail handler is removed, so the mail count does not grow past
                            // the limit while the reader winds down.
                            m_IReaderObj.eGetMail -= new MailFound(this.p_IReaderObj_eGetMail);
                            frd_status = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "StopExportIfDemo", ex);
            }
            return frd_status;
        }

        /// <summary>
        /// Returns an empty string only when an exception occurs, such as a null path; the caller
        /// then keeps the old path.
        /// </summary>
        private string ProcessFolderStructure_EML_MSG(Folder obj)
        {
            string upd = string.Empty;
            try
            {
                upd = obj.m_folderPath.Replace("\\\\" + obj.m_strMailboxName + "\\\\", "\\");
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ProcessFolderStructure_EML_MSG", ex);
            }
            return upd;
        }
        /// <summary>
        /// Keeps the first non-empty segment of the path with a leading backslash. A path without a
        /// backslash returns an empty string.
        /// </summary>
        private string ProcessFolderStructure_DBX(Folder obj)
        {
            string upd = string.Empty;
            try
            {
                if (obj != null && (!string.IsNullOrEmpty(obj.m_folderPath)))
                {
                    string[] arr = null;
                    if (obj.m_folderPath.Contains("\\"))
                    {
                        arr = obj.m_folderPath.Split(new char[] { '\\' });
                        if (arr.Length > 1)
                        {
                            foreach (string str in arr)
                            {
                                if (!string.IsNullOrEmpty(str))
                                {
                                    upd = "\\" + str;
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ProcessFolderStructure_DBX", ex);
            }
            return upd;
        }
        /// <summary>
        /// Shows the demo notice from either thread, with "per folder" wording for Complete and
        /// DualTierInfo and "only 10 items" otherwise.
        /// </summary>
        private void GiveDemoLimitationCountInfo()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        if ((message == null))
                        {
                            message = new Prompt_Messages(null);
                        }
                        message.StartPosition = FormStartPosition.CenterScreen;
                        message.BringToFront();
                        if ((ApplicationSettingInfo.ReportTypeInfo == ReportType.Complete || ApplicationSettingInfo.ReportTypeInfo == ReportType.DualTierInfo))
                        {
                            message.ShowPrompt("Demo version will Export 10 items per folder.", this);
                        }
                        else
                        {
                            message.ShowPrompt("Demo version will export only 10 items.", this);
                        }
                        message = null;

                    }));
                }
                else
                {
                    if ((message == null))
                    {
                        message = new Prompt_Messages(null);
                    }
                    message.StartPosition = FormStartPosition.CenterScreen;
                    message.BringToFront();
                    if ((ApplicationSettingInfo.ReportTypeInfo != ReportType.Normal))
                    {
                        message.ShowPrompt("Demo version will Export 10 items per folder.", this);
                    }
                    else
                    {
                        message.ShowPrompt("Demo version will export only 10 items.", this);
                    }
                    message = null;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "GiveDemoLimitationCountInfo", ex);
            }
        }
        /// <summary>
        /// Splits a chosen path into folder, bare name and extension. The extension is taken from
        /// the last ".csv", ignoring case, when the path contains ".csv" in lower case; otherwise
        /// ".csv" is used, so D:\r\REPORT.CSV ends as name REPORT with extension .csv. Repeated
        /// .csv endings are stripped from the name by extensionRemover.
        /// </summary>
        private void ValidateCSVFileName(string dest_filename, out string extension, out string file_name, out string directory)
        {
            extension = string.Empty;
            file_name = string.Empty;
            directory = string.Empty;
            try
            {
                if (dest_filename.Contains(".csv"))
                {
                    extension = dest_filename.Substring(dest_filename.LastIndexOf(".csv", System.StringComparison.OrdinalIgnoreCase));
                }
                if (string.IsNullOrEmpty(extension))
                {
                    extension = ".csv";
                }
                file_name = Path.GetFileNameWithoutExtension(dest_filename);
                directory = Path.GetDirectoryName(dest_filename);
                file_name = extensionRemover(file_name, extension);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ValidateFileName", ex);
            }
        }

        /// <summary>
        /// Strips one extension per call and recurses while the remainder still contains the
        /// extension text: Report.csv gives Report, and a.csv.csv gives a. Each call shortens the
        /// name, so the recursion always ends.
        /// </summary>
        private string extensionRemover(string file_name, string extension)
        {
            string stripped_file_name = string.Empty;
            string name_without_extension = Path.GetFileNameWithoutExtension(file_name);
            if ((name_without_extension.Contains(extension)))
            {
                stripped_file_name = extensionRemover(Path.GetFileNameWithoutExtension(file_name), extension);
            }
            else
            {
                stripped_file_name = name_without_extension;
            }
            return stripped_file_name;
        }

        /// <summary>
        /// Prepares text for one CSV field. Runs of whitespace, line breaks included, become a
        /// single space; quotes are doubled; a value containing a comma is wrapped in quotes. A
        /// value with both gets a space inside each quote and one after, so say "hi", ok becomes "
        /// say ""hi"", ok " followed by a space. Then %2F, %25 and %5C become /, % and \. Because
        /// %25 is handled before %5C, the text %255C ends up as a single backslash.
        /// </summary>
        private string validate(string p_temp)
        {
            string temp = p_temp;
            temp = Regex.Replace(temp, @"\s+", " ");
            temp = Regex.Replace(temp, @"\n+", " ");
            if ((temp.Contains("\"") && temp.Contains(",")))
            {
                temp = (temp.Replace("\"", "\"" + "\""));
                temp = ("\" " + (temp + " " + "\"" + " "));
            }
            else
            {
                if ((temp.Contains("\"")))
                {
                    temp = temp.Replace("\"", "\"" + "\"");
                }
                if ((temp.Contains(",")))
                {
                    temp = ("\"" + (temp + "\""));
                }
            }
            temp = temp.Replace("%2F", "/");
            temp = temp.Replace("%25", "%");
            temp = temp.Replace("%5C", @"\");
            return temp;
        }

        /// <summary>
        /// Compares two bitmaps pixel by pixel and returns true only when they are the same size
        /// and every pixel matches. The cost grows with width × height, and the report calls this
        /// up to three times for each row.
        /// </summary>
        private static bool CompareImages(Bitmap image1, Bitmap image2)
        {
            if (image1.Width == image2.Width && image1.Height == image2.Height)
            {
                for (int i = 0; i < image1.Width; i++)
                {
                    for (int j = 0; j < image1.Height; j++)
                    {
                        if (image1.GetPixel(i, j) != image2.GetPixel(i, j))
                        {
                            return false;
                        }
                    }
                }
                // all the pixels are the same.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Tests write access by creating, closing and deleting test.txt in the folder. Any
        /// exception, including access denied, returns false, and so does an empty path.
        /// </summary>
        public bool FileCreateCheckPermission(string p_destination_path)
        {
            bool status = false;
            try
            {
                if (!(string.IsNullOrEmpty(p_destination_path)))
                {
                    string path = string.Empty;
                    path = p_destination_path.TrimEnd('\\') + "\\" + "test.txt";
                    FileStream filecreate = null;
                    filecreate = System.IO.File.Create(path);
                    if (filecreate != null)
                    {
                        filecreate.Dispose();
                        filecreate = null;
                    }
                    if (System.IO.File.Exists(path))
                    {
                        status = true;
                        System.IO.File.Delete(path);
                    }
                    else
                    {
                        status = false;
                    }
                }
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Setting the event lets the waiting item handler return to the reader.
        /// </summary>
        private void resumebtn_Click(object sender, EventArgs e)
        {
            try
            {
                PAUSED = false;
                this.Status_Label.Text = "Exporting InProgress...";
                this.resumebtn.Visible = false;
                this.pausebtn.Visible = true;

                pauseevent.Set();
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "resumebtn_Click", ex);
            }
        }

        /// <summary>
        /// Close raises FormClosing, which asks for confirmation again.
        /// </summary>
        private void okbtn_Click(object sender, EventArgs e)
        {
            pausebtn.Click -= new System.EventHandler(this.pausebtn_Click);
            message = null;
            this.Close();
        }

        /// <summary>
        /// Runs after a confirmed close. The event is left reset, so a callback that is still
        /// waiting does not resume. The reader, the writer and the current scratch folder are
        /// released.
        /// </summary>
        private void ExportProgress_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                pauseevent.Reset();
                ReleaseReaderResources();
                ReleaseWriterResources();
                ClearTempFiles(TempPath);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportProgress_FormClosed", ex);
            }
        }

        /// <summary>
        /// Holds the reader while the close prompt is open. No or Cancel cancels the close and
        /// resumes the export unless it was paused. On Yes the event stays reset, and closing
        /// continues into ExportProgress_FormClosed.
        /// </summary>
        private void ExportProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!PAUSED)
                {
                    pauseevent.Reset();
                }
                Confirm_prompt Conf_Prompt = new Confirm_prompt();
                Conf_Prompt.ShowPrompt("Do you want to close Export Window ?", null);
                if (Conf_Prompt.DialogResult == DialogResult.No || Conf_Prompt.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    if (!PAUSED)
                    {
                        pauseevent.Set();
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportProgress_FormClosing", ex);
            }
        }

        /// <summary>
        /// Raised by the writer when the drive fills. Unless a stop is under way, the reader is
        /// held while the user frees space. Yes resumes the export unless it was paused. No or
        /// Cancel, when no stop is under way, turns DiskFullContinue off and runs the same steps as
        /// a confirmed Stop. The prompt appears only when the event is raised off the UI thread,
        /// and Invoke keeps the raising thread waiting until the prompt is answered.
        /// </summary>
        private void m_IWriterObj_OnExportDriveFull()
        {
            try
            {
                if (!STOPED_BUTTON_CLICKED)
                {
                    if (!PAUSED)
                    {
                        pauseevent.Reset();
                    }                    
                }
                if ((message == null))
                {
                    message = new Prompt_Messages(null);
                }
                if (InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        Confirm_prompt Conf_Prompt = new Confirm_prompt();
                        Conf_Prompt.StartPosition = FormStartPosition.CenterScreen;
                        Conf_Prompt.BringToFront();
                        Conf_Prompt.ShowPrompt("Please free up drive space and click YES to continue or NO to cancel export process.", this);
                        if (Conf_Prompt.DialogResult == DialogResult.No || Conf_Prompt.DialogResult == DialogResult.Cancel)
                        {
                            if (!STOPED_BUTTON_CLICKED)
                            {
                                PAUSED = true;
                                this.okbtn.Visible = true;
                                this.savereportbtn.Visible = true;
                                // Turned off before the writer is released, so the writer knows
                                // not to go on after the disk-full condition.
                                m_IWriterObj.DiskFullContinue = false;
                                this.resumebtn.Visible = false;
                                this.pausebtn.Visible = false;
                                this.Status_Label.Text = "Exporting Stopped...";

                                pauseevent.Reset();
                                ReleaseReaderResources();
                                ReleaseWriterResources();
                                ClearTempFiles(TempPath);
                            }
                            return;
                        }
                        else if (Conf_Prompt.DialogResult == DialogResult.Yes)
                        {
                            if (!PAUSED)
                            {
                                pauseevent.Set();
                            }                            
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "m_IWriterObj_OnExportDriveFull", ex);
            }


        }
    }
}
