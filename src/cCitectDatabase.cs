/*
 * Reads a Citect project configuration through the native DB3Utils library and mirrors it into a
 * TreeView. Initialize reads the BIN and USER folders from the CTEDIT section of the given ini
 * file, loads DB3Utils from BIN and binds six Dba exports to delegates. Each Load method returns
 * early while the library handle is zero. LoadCitectProjects reads Master.dbf into CitectProjects
 * and creates each project's folder nodes, so it has to run before the per-project loaders. Page
 * tags are matched only against tags already loaded by LoadCitectVariableTags, and progress goes
 * to the shared MainForm.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace TagView
{
    public class cCitectDatabase
    {
        /// <summary>
        /// Open modes for the last DbaOpen argument; every DbaOpen call here uses DBA_MODE_SHARED.
        /// </summary>
        public const Int16 DBA_MODE_SINGLE = 0;
        public const Int16 DBA_MODE_SHARED = 1;
        public const Int16 DBA_MODE_RDONLY = 2;

        /// <summary>
        /// Signatures of the DB3Utils exports. The loaders treat a return of 0 as success, and
        /// DbaOpen fills in a 16-bit database handle.
        /// </summary>
        private delegate Int16 pDbaClose(Int16 hDatabase);
        private delegate Int16 pDbaFirstRec(Int16 hDatabase);
        private delegate Int16 pDbaFldNameGetDataPtr(Int16 hDatabase, String sFieldName, ref IntPtr ptrString);
        private delegate Int16 pDbaNextRec(Int16 hDatabase);
        private delegate Int16 pDbaOpen(String sDatabase, ref Int16 hDatabase, Int16 iMode);
        private delegate Int16 pDbaSize(Int16 hDatabase, ref int iRecords);

        /// <summary>
        /// Bound in Initialize. They are only usable while hDB3Utils is non-zero, because
        /// Uninitialize frees the library without clearing them.
        /// </summary>
        private pDbaOpen DbaOpen;
        private pDbaClose DbaClose;
        private pDbaSize DbaSize;
        private pDbaFirstRec DbaFirstRec;
        private pDbaNextRec DbaNextRec;
        private pDbaFldNameGetDataPtr DbaFldNameGetDataPtr;

        /// <summary>
        /// Rebuilt from Master.dbf on every LoadCitectProjects call. Each entry later holds its own
        /// tag list and tree folder nodes.
        /// </summary>
        public List<cProject> CitectProjects = new List<cProject>();

        private string sCitectIniFile;
        private string sCitectBinPath;
        private string sCitectUserPath;

        private TagView_Main MainForm;
        /// <summary>
        /// Module handle of DB3Utils, where IntPtr.Zero means not loaded. Each Load method checks
        /// it before calling any delegate.
        /// </summary>
        private IntPtr hDB3Utils;


        /// <summary>
        /// Destructor
        /// </summary>
        ~cCitectDatabase()
        {
            // Frees the native library when the object is finalized, so a loaded handle does not
            // outlive the instance.
            Uninitialize();
        }

        /// <summary>
        /// Initialize()
        /// Initializes the settings
        /// </summary>
        public bool Initialize(TagView_Main tvMainForm, String sIniFile)
        {
            // Stored first because the Load methods write progress and status into this form's
            // controls.
            this.MainForm = tvMainForm;

            // Releases any library from an earlier Initialize, so a second call with another ini
            // file reloads DB3Utils from the new BIN folder instead of keeping the old handle.
            Uninitialize();

            bool bReturnCode = false;

            this.sCitectIniFile = sIniFile;
            // Both paths default to empty. An empty BIN skips loading entirely, and Initialize
            // then returns false.
            this.sCitectBinPath = cPrivateProfile.GetIniFileString(this.sCitectIniFile, "CTEDIT", "BIN", "");
            this.sCitectUserPath = cPrivateProfile.GetIniFileString(this.sCitectIniFile, "CTEDIT", "USER", "");

            if (this.sCitectBinPath.Length > 0)
            {
                String sCurrentDir = System.IO.Directory.GetCurrentDirectory();
                // DB3Utils is loaded with the bin folder as the current directory so the DLLs it
                // depends on resolve from there; the previous directory is restored straight
                // after. A bin folder that cannot be entered leaves the library unloaded.
                try
                {
                    System.IO.Directory.SetCurrentDirectory(this.sCitectBinPath);
                    this.hDB3Utils = cHelper.LoadLibrary(this.sCitectBinPath + "\\DB3Utils");
                }
                catch (System.Exception)
                {
                }
                System.IO.Directory.SetCurrentDirectory(sCurrentDir);

                // True is returned only after all six delegates are created. A false result leaves
                // hDB3Utils at zero, and each Load method then returns false without touching any
                // database.
                if (this.hDB3Utils != IntPtr.Zero)
                {
                    this.DbaOpen = (pDbaOpen)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(this.hDB3Utils, "DbaOpen"), typeof(pDbaOpen));
                    this.DbaClose = (pDbaClose)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(this.hDB3Utils, "DbaClose"), typeof(pDbaClose));
                    this.DbaSize = (pDbaSize)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(this.hDB3Utils, "DbaSize"), typeof(pDbaSize));
                    this.DbaFirstRec = (pDbaFirstRec)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(this.hDB3Utils, "DbaFirstRec"), typeof(pDbaFirstRec));
                    this.DbaNextRec = (pDbaNextRec)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(this.hDB3Utils, "DbaNextRec"), typeof(pDbaNextRec));
                    this.DbaFldNameGetDataPtr = (pDbaFldNameGetDataPtr)Marshal.GetDelegateForFunctionPointer(cHelper.GetProcAddress(this.hDB3Utils, "DbaFldNameGetDataPtr"), typeof(pDbaFldNameGetDataPtr));

                    bReturnCode = true;
                }
            }

            return bReturnCode;
        }

        /// <summary>
        /// Uninitialize()
        /// Releases any allocated memory
        /// </summary>
        public void Uninitialize()
        {
            if (this.hDB3Utils != IntPtr.Zero)
            {
                cHelper.FreeLibrary(this.hDB3Utils);
                this.hDB3Utils = IntPtr.Zero;
            }
        }


        /// <summary>
        /// GetFieldData()
        /// </summary>
        public String GetFieldData(Int16 hDatabase, String sFieldName)
        {
            IntPtr ptrString = IntPtr.Zero;
            // The native status is ignored. If no pointer is written, ptrString stays IntPtr.Zero,
            // PtrToStringAnsi returns null and the ?? turns that into an empty string.
            this.DbaFldNameGetDataPtr(hDatabase, sFieldName, ref ptrString);
            String sString = Marshal.PtrToStringAnsi(ptrString) ?? "";

            // Callers test Length on the result, so blank or missing fields count as empty.
            return sString.Trim();
        }

        /// <summary>
        /// LoadCitectProjects()
        /// </summary>
        public bool LoadCitectProjects(TreeView tvProjectsAndTags)
        {
            Int16 hDatabase = 0;
            bool bReturnCode = false;

            // Cleared before the library check, so a call that fails leaves the list empty instead
            // of holding stale projects.
            this.CitectProjects.Clear();

            if (this.hDB3Utils == IntPtr.Zero) return bReturnCode;

            // Master.dbf is joined to the USER path with a backslash. The project files, however,
            // are appended to PATH directly, so the PATH values read here must already end with a
            // separator.
            if (this.DbaOpen(this.sCitectUserPath + "\\Master.dbf", ref hDatabase, cCitectDatabase.DBA_MODE_SHARED) == 0)
            {
                if (this.DbaFirstRec(hDatabase) == 0)
                {
                    // A do-while is used because DbaFirstRec has already positioned on the first
                    // record. Records with a blank NAME are skipped without ending the loop, and
                    // reading stops at the first non-zero DbaNextRec.
                    do
                    {
                        String sProjectName = this.GetFieldData(hDatabase, "NAME");
                        if (sProjectName.Length > 0)
                        {
                            String sProjectPath = this.GetFieldData(hDatabase, "PATH");

                            this.CitectProjects.Add(new cProject(sProjectName, sProjectPath));
                        }
                    } while (this.DbaNextRec(hDatabase) == 0);

                    bReturnCode = true;
                }

                this.DbaClose(hDatabase);

                // Success only means that Master.dbf opened, even if it held no records. The tree
                // below is built in any case and holds just the root when nothing was read.
                bReturnCode = true;
            }

            // Sets the bar to whatever Maximum it already has, because this method never sets
            // Maximum itself.
            this.MainForm.toolStripProgressBar_Load.Value = this.MainForm.toolStripProgressBar_Load.Maximum;

            if (tvProjectsAndTags != null)
            {
                // Hiding the control while nodes are cleared and added keeps it from repainting
                // during the rebuild; it is shown again at the end.
                tvProjectsAndTags.Visible = false;
                tvProjectsAndTags.Nodes.Clear();
                TreeNode rootNode = tvProjectsAndTags.Nodes.Add(this.sCitectUserPath);
                // Image index 1 is used for the root, the Pages folder and page nodes, 2 for the
                // Variable Tags folder and 3 for tag nodes.
                rootNode.SelectedImageIndex = rootNode.ImageIndex = 1;
                rootNode.Tag = new cNodeTag(cNodeTag.NODETYPE_ROOT);
                foreach (cProject Project in this.CitectProjects)
                {
                    TreeNode ProjectNode = rootNode.Nodes.Add(Project.sProjectName);
                    ProjectNode.Tag = new cNodeTag(cNodeTag.NODETYPE_PROJECT, Project);

                    // The two folder nodes are stored on the project so the per-project loaders
                    // can find and refill them later. They stay empty until those loaders run.
                    Project.VariableTagRoot = ProjectNode.Nodes.Add("Variable Tags");
                    Project.VariableTagRoot.SelectedImageIndex = Project.VariableTagRoot.ImageIndex = 2;
                    Project.VariableTagRoot.Tag  = new cNodeTag(cNodeTag.NODETYPE_VARIABLETAG_ROOT, Project);

                    Project.PageRootNode = ProjectNode.Nodes.Add("Pages");
                    Project.PageRootNode.SelectedImageIndex = Project.PageRootNode.ImageIndex = 1;
                    Project.PageRootNode.Tag = new cNodeTag(cNodeTag.NODETYPE_PAGE_ROOT, Project);

                }
                // Sort orders nodes by their text at every level, so projects appear
                // alphabetically and Pages comes before Variable Tags.
                tvProjectsAndTags.Sort();
                rootNode.Expand();
                tvProjectsAndTags.Visible = true;
            }

            return bReturnCode;
        }

        
        /// <summary>
        /// LoadCitectVariableTags()
        /// </summary>
        public bool LoadCitectVariableTags(TreeView tvProjectsAndTags, cProject Project)
        {
            Int16 hDatabase = 0;
            bool bReturnCode = false;
            int iTagCount = 0;
            int iRecords = 0;


            TreeNode VariableTagRootNode = Project.VariableTagRoot;

            // The flag is set by any call that gets past the library check, even one where
            // Variable.dbf fails to open. Later calls for this project therefore return true
            // without retrying.
            if (Project.bVariableDbfTagsAreAlreadyLoaded) return true;


            this.MainForm.toolStripProgressBar_Load.Value = 0;

            tvProjectsAndTags.Visible = false;
            // Nodes are removed before the library check. A missing library therefore leaves the
            // folder empty with the flag unset, so a later call can try again.
            VariableTagRootNode.Nodes.Clear();

            if (this.hDB3Utils == IntPtr.Zero) { tvProjectsAndTags.Visible = true; return bReturnCode; }

            if (this.DbaOpen(Project.sProjectPath + "Variable.dbf", ref hDatabase, cCitectDatabase.DBA_MODE_SHARED) == 0)
            {
                // The record count sizes the progress bar. It includes unnamed records that are
                // never added, so the bar may only reach its end at the assignment after the loop.
                this.DbaSize(hDatabase, ref iRecords);
                this.MainForm.toolStripStatusLabel_Info.Text = "Loading " + iRecords.ToString() + " tags...";
                this.MainForm.toolStripProgressBar_Load.Maximum = iRecords;
                // Refresh repaints the form so the status text is visible before the loop occupies
                // the UI thread.
                this.MainForm.Refresh();
                if (this.DbaFirstRec(hDatabase) == 0)
                {
                    do
                    {
                        String sVariableTagName = this.GetFieldData(hDatabase, "NAME");
                        if (sVariableTagName.Length > 0)
                        {
                            cVariableDbfTag VariableDbfTag = new cVariableDbfTag(sVariableTagName);
                            VariableDbfTag.sType = this.GetFieldData(hDatabase, "TYPE");
                            VariableDbfTag.sUnit = this.GetFieldData(hDatabase, "UNIT");
                            VariableDbfTag.sAddr = this.GetFieldData(hDatabase, "ADDR");
                            VariableDbfTag.sRaw_Zero = this.GetFieldData(hDatabase, "RAW_ZERO");
                            VariableDbfTag.sRaw_Full = this.GetFieldData(hDatabase, "RAW_FULL");
                            VariableDbfTag.sEng_Zero = this.GetFieldData(hDatabase, "ENG_ZERO");
                            VariableDbfTag.sEng_Full = this.GetFieldData(hDatabase, "ENG_FULL");
                            VariableDbfTag.sEng_Units = this.GetFieldData(hDatabase, "ENG_UNITS");
                            VariableDbfTag.sFormat = this.GetFieldData(hDatabase, "FORMAT");
                            VariableDbfTag.sComment = this.GetFieldData(hDatabase, "COMMENT");

                            Project.VariableDbfTags.Add(VariableDbfTag);

                            TreeNode TagNode = VariableTagRootNode.Nodes.Add(VariableDbfTag.sName, VariableDbfTag.sName);
                            TagNode.SelectedImageIndex = TagNode.ImageIndex = 3;
                            TagNode.ToolTipText = VariableDbfTag.CreateToolTip();
                            TagNode.Tag = new cNodeTag(cNodeTag.NODETYPE_VARIABLETAG, Project, VariableDbfTag);

                            // The count rises only for named records. The loop condition calls
                            // DbaNextRec before testing the count, so with iMaxTags at 10 reading
                            // stops right after the tenth named tag.
                            iTagCount++;
                            this.MainForm.toolStripProgressBar_Load.Value = iTagCount;
                            // On every 32nd tag (32, 64, 96 and so on) the low five bits are zero,
                            // and Thread.Sleep(0) gives up the rest of the time slice to other
                            // ready threads.
                            if ((iTagCount & 31) == 0) Thread.Sleep(0);
                        }
                    } while (this.DbaNextRec(hDatabase) == 0 && iTagCount < TagView.iMaxTags);
                }

                this.DbaClose(hDatabase);

                bReturnCode = true;
            }
            Project.bVariableDbfTagsAreAlreadyLoaded = true;
            // Reports iTagCount rather than iRecords, which gives the number of named tags
            // actually added.
            this.MainForm.toolStripStatusLabel_Info.Text = iTagCount.ToString() + " tags where loaded";
            this.MainForm.toolStripProgressBar_Load.Value = this.MainForm.toolStripProgressBar_Load.Maximum;

            tvProjectsAndTags.Visible = true;

            // The warning appears whenever the count reaches the limit, so a file with exactly
            // iMaxTags named tags also shows it. The iTagCount > 0 test keeps it quiet if the
            // limit is 0.
            if (iTagCount == TagView.iMaxTags && iTagCount > 0) MessageBox.Show("Number of tags exceeded " + TagView.iMaxTags.ToString() + ".\r\n\r\nMultiple tags may be missing.", "TagView", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return bReturnCode;
        }


        /// <summary>
        /// LoadCitectPagesAndLookupTags()
        /// </summary>
        public bool LoadCitectPagesAndLookupTags(TreeView tvProjectsAndTags, cProject Project)
        {
            Int16 hDatabase_Pages = 0;
            Int16 hDatabase_PgDynObj = 0;

            bool bReturnCode = false;
            int iFileRecordNo = 0;
            int iPgDynObjRecords = 0;

            TreeNode PageRootNode = Project.PageRootNode;

            // As in the variable-tag loader, the flag is set once loading gets past the library
            // check, so a second call does not rebuild the Pages folder.
            if (Project.bPgDynObjTagsAreAlreadyLoaded) return true;


            this.MainForm.toolStripStatusLabel_Info.Text = "Loading pages...";
            this.MainForm.toolStripProgressBar_Load.Value = 0;

            tvProjectsAndTags.Visible = false;
            PageRootNode.Nodes.Clear();

            if (this.hDB3Utils == IntPtr.Zero) { tvProjectsAndTags.Visible = true; return bReturnCode; }

            // Pages.dbf supplies only the page nodes. Tags are attached afterwards from
            // PgDynObj.dbf, and that file is opened only if Pages.dbf opened.
            if (this.DbaOpen(Project.sProjectPath + "Pages.dbf", ref hDatabase_Pages, cCitectDatabase.DBA_MODE_SHARED) == 0)
            {
                if (this.DbaFirstRec(hDatabase_Pages) == 0)
                {
                    do
                    {
                        String sPageName = this.GetFieldData(hDatabase_Pages, "NAME");
                        if (sPageName.Length > 0)
                        {
                            TreeNode PageNode = PageRootNode.Nodes.Add(sPageName);
                            PageNode.SelectedImageIndex = PageNode.ImageIndex = 1;
                            PageNode.Tag = new cNodeTag(cNodeTag.NODETYPE_PAGE, Project);
                        }
                    } while (this.DbaNextRec(hDatabase_Pages) == 0);
                }

                this.DbaClose(hDatabase_Pages);


                if (this.DbaOpen(Project.sProjectPath + "PgDynObj.dbf", ref hDatabase_PgDynObj, cCitectDatabase.DBA_MODE_SHARED) == 0)
                {
                    this.DbaSize(hDatabase_PgDynObj, ref iPgDynObjRecords);
                    this.MainForm.toolStripProgressBar_Load.Maximum = iPgDynObjRecords;

                    // Both values carry over between records. If a record names a page that is
                    // missing from Pages.dbf, the search fails and bPageExistsAlready stays false,
                    // so the record is skipped. PageNode keeps pointing at the previous page for
                    // the next comparison.
                    TreeNode PageNode = null;
                    bool bPageExistsAlready = false;

                    if (this.DbaFirstRec(hDatabase_PgDynObj) == 0)
                    {
                        do
                        {
                            String sPageName = this.GetFieldData(hDatabase_PgDynObj, "PAGE");
                            if (sPageName.Length > 0)
                            {
                                if (PageNode != null) bPageExistsAlready = PageNode.Text.Equals(sPageName, StringComparison.OrdinalIgnoreCase);

                                if (bPageExistsAlready == false)
                                {	// only search the TreeNodes if the PageName differs from the last processed record. if its
                                    // the same we can assume that it is already known in PageNode
                                    foreach (TreeNode PageRootNode_Node in PageRootNode.Nodes)
                                    {
                                        if (PageRootNode_Node.Text.Equals(sPageName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            PageNode = PageRootNode_Node;
                                            bPageExistsAlready = true;
                                            break;
                                        } // if (sPageName.Equals...
                                    } // foreach (TreeNode PageRootNode_Node...
                                } // if (bPageExistsAlready == false)

                                if (bPageExistsAlready)
                                {	// the PageNode exists already. create PageTagNode under PageNode

                                    // create a list of all tags in this record
                                    String sTagLine = this.GetFieldData(hDatabase_PgDynObj, "TXT_A") + " "
                                                    + this.GetFieldData(hDatabase_PgDynObj, "TXT_B") + " "
                                                    + this.GetFieldData(hDatabase_PgDynObj, "TXT_C") + " "
                                                    + this.GetFieldData(hDatabase_PgDynObj, "TXT_D") + " "
                                                    + this.GetFieldData(hDatabase_PgDynObj, "TXT_E") + " "
                                                    + this.GetFieldData(hDatabase_PgDynObj, "TXT_STR");

                                    // The six fields are joined with single spaces, and one
                                    // Replace pass only shortens runs of spaces, so the Length
                                    // test below skips the empty items that remain. Example: TXT_A
                                    // "Tank1" with five blank fields gives "Tank1" plus five
                                    // spaces. Replace leaves three spaces, and Split yields
                                    // "Tank1" and three empty strings.
                                    sTagLine = sTagLine.Replace("  ", " ");
                                    List<String> sTags = new List<String>(sTagLine.Split(' '));

                                    foreach (String sItem in sTags)
                                    {
                                        String sTag = sItem.Trim();
                                        if (sTag.Length > 0)
                                        {
                                            if (sTag.StartsWith("(")) sTag = cHelper.Item(sTag.Substring(1), 0, ')');
                                            sTag = cHelper.Item(sTag, 0, '.');		// '.' is used for subitems which we don't need to show

                                            // a tag containing '(' indicates a format specifier, not a tag
                                            if (sTag.Length > 0 && !sTag.Contains("("))
                                            {
                                                // With searchAllChildren false, Find checks only
                                                // this page's direct children by key. Tag nodes are
                                                // added with the tag as their key, so a tag used
                                                // several times on a page gets only one node.
                                                TreeNode[] ftnTagTreeNodes = PageNode.Nodes.Find(sTag, false);
                                                if (ftnTagTreeNodes.GetLength(0) == 0)
                                                {	// tag does not already exist as treenode under the page
                                                    // A linear, case-insensitive scan of the project's
                                                    // loaded tags. Only tags already read by
                                                    // LoadCitectVariableTags, at most iMaxTags of them,
                                                    // can appear under a page, and any other name is
                                                    // dropped.
                                                    foreach (cVariableDbfTag VariableDbfTag in Project.VariableDbfTags)
                                                    {
                                                        if (sTag.Equals(VariableDbfTag.sName, StringComparison.OrdinalIgnoreCase))
                                                        {	// tag found in VariableDbfTags
                                                            // The key is the name as it is written on the page,
                                                            // while the displayed text is the spelling from
                                                            // Variable.dbf.
                                                            TreeNode PageTagNode = PageNode.Nodes.Add(sTag, VariableDbfTag.sName);
                                                            PageTagNode.SelectedImageIndex = PageTagNode.ImageIndex = 3;
                                                            PageTagNode.Tag = new cNodeTag(cNodeTag.NODETYPE_PAGE_VARIABLETAG, Project, VariableDbfTag);
                                                            break;
                                                        } // if (sTag.Equals(VariableDbfTag.sName))
                                                    } // foreach (cVariableDbfTag VariableDbfTag in Project.VariableDbfTags)
                                                } // if (ftnTagTreeNodes.GetLength(0) == 0)
                                            } // if (sTag.Length > 0 && !sTag.Contains("("))
                                        } // if (sTag.Length > 0)
                                    } // foreach (String sItem in sTags)
                                } // if (bPageExistsAlready)
                            } // (sPageName.Length > 0)
                            // Incremented for every record, including those with no page or an
                            // unknown page, so it follows the DbaSize count. The bar yields every
                            // 32 records, as in the variable-tag loader.
                            iFileRecordNo++;
                            this.MainForm.toolStripProgressBar_Load.Value = iFileRecordNo;
                            if ((iFileRecordNo & 31) == 0) Thread.Sleep(0);

                        } while (this.DbaNextRec(hDatabase_PgDynObj) == 0);
                    }

                    this.DbaClose(hDatabase_PgDynObj);

                    bReturnCode = true;
                }
            }

            // Set even when Pages.dbf or PgDynObj.dbf failed to open. In that case this call
            // returns false, but later calls return true.
            Project.bPgDynObjTagsAreAlreadyLoaded = true;
            this.MainForm.toolStripProgressBar_Load.Value = this.MainForm.toolStripProgressBar_Load.Maximum;
            this.MainForm.toolStripStatusLabel_Info.Text = "Pages where loaded";

            tvProjectsAndTags.Visible = true;

            return bReturnCode;
        }

    }
}
