/*
 * Builds one scan tab, a detail ListView with its context menu, where dropped variable tags are
 * listed and read on demand or cyclically. Rows come from drag-and-drop out of the main form's
 * tree or lists, and column 1 of each row holds the last read value. Reads go through the main
 * form's tag API either tag by tag or through a list handle built from the rows. The main form
 * drives cyclic scanning by calling ScanTick with elapsed time, which uses the ScanType,
 * ScanInterval and list handle that the menu handlers set. Column widths are loaded from and saved
 * to the current user's registry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using Microsoft.Win32;

namespace TagView
{
    /// <summary>
    /// One instance per tab page; the page's Tag and each menu item's Tag point back to the
    /// instance.
    /// </summary>
    public class cTagTab
    {
        // Design variables
        TagView_Main MainForm;
        public TabPage tabPage;
        public ListView listView_Scan;
        public ContextMenuStrip MenuStrip_Tags;

        // Config
        private const int SCANTYPE_NONE = 0;
        private const int SCANTYPE_LISTREAD = 1;
        private const int SCANTYPE_TAGREAD = 2;

        /// <summary>
        /// Milliseconds between cyclic reads; set by the interval menu, which starts at its last
        /// entry, so it is 60000 until the user picks another.
        /// </summary>
        public int ScanInterval = 0;
        public int ScanType = SCANTYPE_NONE;
        /// <summary>
        /// Milliseconds built up from ScanTick calls since the last cyclic read.
        /// </summary>
        public int ScanTimer = 0;

        // Design items
        private ToolStripMenuItem MenuStrip_ScanInterval;
        private ToolStripMenuItem MenuStrip_ScanAllUsingTagRead;
        private ToolStripMenuItem MenuStrip_ScanAllUsingListRead;
        private ColumnHeader columnHeader_Name;
        private ColumnHeader columnHeader_Address;
        private ColumnHeader columnHeader_Value;

        // Scan items
        public int hCyclicallyReadTagList = 0;
        /// <summary>
        /// Pairs each list entry handle with its row, in the same order the rows were added to the
        /// list.
        /// </summary>
        public List<cTagListObject> CyclicallyReadTagListObjects;

        /// <summary>
        /// TotalReads only grows; the other two counters are reset at the start of each read pass
        /// and so count the latest pass only.
        /// </summary>
        public int TotalReads = 0;
        public int SuccededTags = 0;
        public int FailedTags = 0;

        public cTagTab(TagView_Main sender)
        {
            MainForm = sender;

            tabPage = new TabPage();
            listView_Scan = new ListView();

            // The page is added to the main form's tab control at once, so creating a cTagTab is
            // enough to show a new tab.
            MainForm.tabControl_Scan.Controls.Add(tabPage);
            tabPage.Controls.Add(listView_Scan);

            tabPage.Location = new Point(4, 22);
            tabPage.Padding = new Padding(3);
            tabPage.Size = new Size(701, 519);
            tabPage.TabIndex = 0;
            tabPage.Text = "Tags";
            tabPage.UseVisualStyleBackColor = true;
            tabPage.Tag = this;

            MenuStrip_Tags = new ContextMenuStrip();
            MenuStrip_Tags.Name = "MenuStrip_Tags";
            MenuStrip_Tags.Size = new Size(275, 126);
            MenuStrip_Tags.Opening += new System.ComponentModel.CancelEventHandler(MenuStrip_Tags_Opening);

            ToolStripMenuItem tm;
            ToolStripSeparator ts;
            ColumnHeader ch;

            tm = new ToolStripMenuItem("&Read selected tags now using TagRead");
            tm.Tag = this;
            tm.Name = "MenuStrip_ReadNowUsingTagRead";
            tm.Size = new Size(274, 22);
            tm.Click += new System.EventHandler(MenuStrip_ReadNowUsingTagRead_Click);
            MenuStrip_Tags.Items.Add(tm);

            tm = new ToolStripMenuItem("&Read selected tags now using ListRead");
            tm.Tag = this;
            tm.Name = "MenuStrip_ReadNowUsingListRead";
            tm.Size = new Size(274, 22);
            tm.Click += new System.EventHandler(MenuStrip_ReadNowUsingListRead_Click);
            MenuStrip_Tags.Items.Add(tm);

            ts = new ToolStripSeparator();
            ts.Size = new System.Drawing.Size(271, 6);
            MenuStrip_Tags.Items.Add(ts);

            tm = new ToolStripMenuItem("Scan all tags cyclically using &TagRead");
            tm.Name = "MenuStrip_ScanAllUsingTagRead";
            tm.Tag = this;
            tm.Size = new Size(274, 22);
            tm.Click += new System.EventHandler(MenuStrip_SelectScanTypeTagRead_Click);
            MenuStrip_ScanAllUsingTagRead = tm;
            MenuStrip_Tags.Items.Add(tm);

            tm = new ToolStripMenuItem("Scan all tags cyclically using &ListRead");
            tm.Name = "MenuStrip_ScanAllUsingListRead";
            tm.Tag = this;
            tm.Size = new Size(274, 22);
            tm.Click += new System.EventHandler(MenuStrip_SelectScanTypeListRead_Click);
            MenuStrip_ScanAllUsingListRead = tm;
            MenuStrip_Tags.Items.Add(tm);

            ts = new ToolStripSeparator();
            ts.Size = new System.Drawing.Size(271, 6);
            MenuStrip_Tags.Items.Add(ts);

            tm = new ToolStripMenuItem("&Scan Interval");
            tm.Name = "MenuStrip_ScanInterval";
            tm.Tag = this;
            tm.Size = new Size(274, 22);
            MenuStrip_ScanInterval = tm;
            // Each entry is "label=milliseconds"; the label becomes the menu text and the
            // millisecond part is kept as the item's Tag string for the click handler to parse.
            foreach (string sIntervalItem in new string[] { "250 ms=250", "500 ms=500", "1 s=1000", "2 s=2000", "10 s=10000", "30 s=30000", "60 s=60000" })
            {
                ToolStripMenuItem tm2 = new ToolStripMenuItem(cHelper.Item(sIntervalItem, 0, '='));
                tm2.Tag = cHelper.Item(sIntervalItem, 1, '=');
                tm2.Size = new Size(274, 22);
                tm2.CheckOnClick = false;
                tm2.Click += new System.EventHandler(MenuStrip_SelectInterval_Click);
                tm.DropDownItems.Add(tm2);
            }
            // Calls the click handler directly on the last entry, "60 s", so it starts checked and
            // ScanInterval starts at 60000.
            MenuStrip_SelectInterval_Click(MenuStrip_ScanInterval.DropDownItems[MenuStrip_ScanInterval.DropDownItems.Count - 1], null);
            MenuStrip_Tags.Items.Add(tm);

            // Column order matches the sub-item order in AddItemToScanList; index 1, Value, is
            // where reads write their result.
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Name"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Value"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Type"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Unit"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Addr"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Raw_Zero"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Raw_Full"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Eng_Zero"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Eng_Full"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Eng_Units"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Format"; listView_Scan.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Name = ch.Text = "Comment"; listView_Scan.Columns.Add(ch);

            listView_Scan.SmallImageList = MainForm.imageList_Lists;
            listView_Scan.AllowDrop = true;
            listView_Scan.ContextMenuStrip = MenuStrip_Tags;
            listView_Scan.Dock = DockStyle.Fill;
            listView_Scan.FullRowSelect = true;
            listView_Scan.GridLines = true;
            listView_Scan.HideSelection = false;
            listView_Scan.Location = new Point(3, 3);
            listView_Scan.Name = "listView_Scan";
            listView_Scan.Size = new Size(695, 513);
            listView_Scan.TabIndex = 0;
            listView_Scan.UseCompatibleStateImageBehavior = false;
            listView_Scan.View = View.Details;

            listView_Scan.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_Scan_DragDrop);
            listView_Scan.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_Scan_DragEnter);
            listView_Scan.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.listView_Scan_ColumnWidthChanged);
            listView_Scan.ColumnClick += new ColumnClickEventHandler(this.listView_Scan_ColumnClick);

            // Read registry setting
            foreach (ColumnHeader ch2 in listView_Scan.Columns)
            {
                try
                {
                    ch2.Width = int.Parse(Registry.GetValue("HKEY_CURRENT_USER\\Software\\EvreBex\\TagView", "ColumnWidth_Scan_" + ch2.Index.ToString(), ch2.Width).ToString());
                }
                catch { }
            }
            MainForm.tabControl_Scan.SelectedTab = tabPage;
        }

        /// <summary>
        /// A copy is allowed only while the main form holds a drag source, a tree node or a set of
        /// list items; otherwise the drop is refused.
        /// </summary>
        private void listView_Scan_DragEnter(object sender, DragEventArgs e)
        {
            if (MainForm.DragDropSourceNode == null && MainForm.DragDropSourceItems == null)
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// The list is hidden while rows are added, with sorting off so each insert doesn't
        /// re-sort; at the end ascending sorting is switched on, which sorts by the item text, the
        /// Name column.
        /// </summary>
        private void listView_Scan_DragDrop(object sender, DragEventArgs e)
        {
            listView_Scan.Visible = false;
            listView_Scan.Sorting = SortOrder.None;

            // A tree node's Tag must be a cNodeTag; its variable tag is added as one row. The drag
            // source is cleared afterwards so a later drag starts clean.
            if (MainForm.DragDropSourceNode != null)
            {
                cNodeTag NodeTag = (cNodeTag)MainForm.DragDropSourceNode.Tag;
                AddItemToScanList(NodeTag.VariableDbfTag);
                MainForm.DragDropSourceNode = null;
            }
            if (MainForm.DragDropSourceItems != null)
            {
                listView_Scan.Visible = false;
                // Each dropped list item's Tag must be a cVariableDbfTag.
                foreach (ListViewItem li in MainForm.DragDropSourceItems)
                {
                    AddItemToScanList((cVariableDbfTag)li.Tag);
                }
                listView_Scan.Visible = true;
                MainForm.DragDropSourceItems = null;
            }
            listView_Scan.Sorting = SortOrder.Ascending;
            listView_Scan.Visible = true;
        }

        /// <summary>
        /// Rows are added even if the same tag is already listed, so dropping a tag twice gives two
        /// rows. Rows added while ListRead scanning is on are not in the scan list until it is
        /// rebuilt by turning that scan off and on.
        /// </summary>
        private void AddItemToScanList(cVariableDbfTag VariableDbfTag)
        {
            ListViewItem li = new ListViewItem(VariableDbfTag.sName);
            li.SubItems.Add("(not read)");
            li.SubItems.Add(VariableDbfTag.sType);
            li.SubItems.Add(VariableDbfTag.sUnit);
            li.SubItems.Add(VariableDbfTag.sAddr);
            li.SubItems.Add(VariableDbfTag.sRaw_Zero);
            li.SubItems.Add(VariableDbfTag.sRaw_Full);
            li.SubItems.Add(VariableDbfTag.sEng_Zero);
            li.SubItems.Add(VariableDbfTag.sEng_Full);
            li.SubItems.Add(VariableDbfTag.sEng_Units);
            li.SubItems.Add(VariableDbfTag.sFormat);
            li.SubItems.Add(VariableDbfTag.sComment);
            // Sets both icons to Tag until the first read.
            li.StateImageIndex = li.ImageIndex = 3; // Tag
            li.Tag = VariableDbfTag;
            listView_Scan.Items.Add(li);
            // Selecting the new row lets the "read selected" menu items act on freshly dropped
            // tags straight away.
            li.Selected = true;
        }

        /// <summary>
        /// Reads each selected row one at a time with TagRead, writing the value or "(failed)" into
        /// column 1; the scan statistics are left untouched.
        /// </summary>
        private void MenuStrip_ReadNowUsingTagRead_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in listView_Scan.SelectedItems)
            {
                cVariableDbfTag tag = (cVariableDbfTag)li.Tag;
                li.ImageIndex = 4; // Reading
                // Sleep(0) gives up the rest of the thread's time slice between setting the
                // reading icon and the blocking read.
                System.Threading.Thread.Sleep(0);
                string sValue = "";
                if (MainForm.CitectAPI.TagRead(tag.sName, ref sValue))
                {
                    li.SubItems[1].Text = sValue;
                    li.ImageIndex = 6; // Success
                }
                else
                {
                    li.SubItems[1].Text = "(failed)";
                    li.ImageIndex = 5; // Failed
                }
            }
        }

        /// <summary>
        /// Builds a temporary list holding only the selected rows, reads it once and frees it,
        /// leaving the cyclic list handle untouched. It starts at 0 so RebuildTagScanList has
        /// nothing to free first.
        /// </summary>
        private void MenuStrip_ReadNowUsingListRead_Click(object sender, EventArgs e)
        {
            int TestScanList = 0;
            List<cTagListObject> TestTagListObjects = new List<cTagListObject>();

            RebuildTagScanList(ref TestScanList, ref TestTagListObjects, true);
            RereadAllTagsUsingScanList(TestScanList, TestTagListObjects);

            if (TestScanList != 0)
            {
                MainForm.CitectAPI.ListFree(TestScanList);
            }
        }

        /// <summary>
        /// Shows the total number of read passes and the success and failure counts of the latest
        /// pass in the main form's status bar.
        /// </summary>
        public void UpdateStatistics()
        {
            MainForm.toolStripStatusLabel_Statistics.Text = "List scans:" + TotalReads.ToString() + ", Succeeded Tags:" + SuccededTags.ToString() + ", Failed Tags:" + FailedTags.ToString();
        }

        /// <summary>
        /// Frees hList if it is non-zero, then makes a new API list and adds one entry per row, or
        /// per selected row when bSelectedTagsOnly is true. Both arguments are replaced through
        /// ref, so the caller's field ends up holding the new handle and entries.
        /// </summary>
        private void RebuildTagScanList(ref int hList, ref List<cTagListObject> TagListObjects, bool bSelectedTagsOnly)
        {
            if (hList != 0)
            {
                MainForm.CitectAPI.ListFree(hList);
            }
            hList = MainForm.CitectAPI.ListNew();
            TagListObjects = new List<cTagListObject>();
            for (int iTag = 0; iTag < listView_Scan.Items.Count; iTag++)
            {
                ListViewItem li = listView_Scan.Items[iTag];
                cVariableDbfTag tag = (cVariableDbfTag)li.Tag;
                if (!bSelectedTagsOnly || li.Selected)
                {
                    cTagListObject TagListObject = new cTagListObject();
                    TagListObject.TagHandle = MainForm.CitectAPI.ListAdd(hList, tag.sName);
                    TagListObject.TagListItem = li;
                    TagListObjects.Add(TagListObject);
                }
            }
        }

        /// <summary>
        /// Called by the main form with the time since its last call. With ScanInterval 1000 and
        /// calls of 250 ms, the fourth call reaches 1000, runs one read pass and resets the timer
        /// to 0; any excess over the interval is dropped. With ScanType NONE the timer still grows
        /// but nothing is read.
        /// </summary>
        public void ScanTick(int ElapsedMilliseconds)
        {
            ScanTimer += ElapsedMilliseconds;

            if (ScanTimer >= ScanInterval)
            {
                if (ScanType == SCANTYPE_LISTREAD)
                {
                    RereadAllTagsUsingScanList(hCyclicallyReadTagList, CyclicallyReadTagListObjects);
                }
                if (ScanType == SCANTYPE_TAGREAD)
                {
                    RereadAllTagsUsingTagRead();
                }
                ScanTimer = 0;
            }
        }

        /// <summary>
        /// One ListRead fetches every entry of the list. If it fails, every row is marked failed;
        /// otherwise each row gets its value through ListData by its entry handle.
        /// </summary>
        private void RereadAllTagsUsingScanList(int hList, List<cTagListObject> TagListObjects)
        {
            FailedTags = 0;
            SuccededTags = 0;

            if (!MainForm.CitectAPI.ListRead(hList))
            {
                foreach (cTagListObject TagListObject in TagListObjects)
                {
                    TagListObject.TagListItem.SubItems[1].Text = "(read failed)";
                    TagListObject.TagListItem.ImageIndex = 5; // Failed
                    FailedTags++;
                }
            }
            else
            {
                foreach (cTagListObject TagListObject in TagListObjects)
                {
                    string sCurrentValue = "";
                    if (MainForm.CitectAPI.ListData(TagListObject.TagHandle, ref sCurrentValue))
                    {
                        // Text and icon change only when the value differs from what the row
                        // shows, so a row whose value is steady keeps its current icon.
                        if (TagListObject.TagListItem.SubItems[1].Text.CompareTo(sCurrentValue) != 0)
                        {
                            TagListObject.TagListItem.SubItems[1].Text = sCurrentValue;
                            TagListObject.TagListItem.ImageIndex = 6; // Success
                        }
                        SuccededTags++;
                    }
                    else
                    {
                        TagListObject.TagListItem.SubItems[1].Text = "(get data failed)";
                        TagListObject.TagListItem.ImageIndex = 5; // Failed
                        FailedTags++;
                    }
                }
            }
            // Each pass counts as one list scan, whether it succeeded or not, and the status bar
            // is refreshed after it.
            TotalReads++;
            UpdateStatistics();
        }

        /// <summary>
        /// Reads every row, not only the selected ones, with a separate TagRead call each, updating
        /// the counters as it goes.
        /// </summary>
        private void RereadAllTagsUsingTagRead()
        {
            FailedTags = 0;
            SuccededTags = 0;
            foreach (ListViewItem li in listView_Scan.Items)
            {
                cVariableDbfTag tag = (cVariableDbfTag)li.Tag;
                li.ImageIndex = 4; // Reading
                System.Threading.Thread.Sleep(0);
                string sValue = "";
                if (MainForm.CitectAPI.TagRead(tag.sName, ref sValue))
                {
                    li.SubItems[1].Text = sValue;
                    li.ImageIndex = 6; // Success
                    SuccededTags++;
                }
                else
                {
                    li.SubItems[1].Text = "(failed)";
                    li.ImageIndex = 5; // Failed
                    FailedTags++;
                }
            }
            TotalReads++;
            UpdateStatistics();
            // Resetting the timer here restarts the interval after a read started from the menu as
            // well as from ScanTick.
            ScanTimer = 0;
        }

        /// <summary>
        /// Checks the clicked interval item, unchecks the rest, and sets ScanInterval from the
        /// item's Tag string. If the Tag doesn't parse, TryParse sets ScanInterval to 0, so every
        /// tick then reads.
        /// </summary>
        private void MenuStrip_SelectInterval_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem ts = (ToolStripMenuItem)sender;
            foreach (ToolStripMenuItem ts2 in MenuStrip_ScanInterval.DropDownItems)
            {
                if (ts2 == ts)
                {
                    ts.Checked = true;
                    int.TryParse(ts.Tag.ToString(), out ScanInterval);
                }
                else
                {
                    ts2.Checked = false;
                }
            }
        }

        /// <summary>
        /// Toggles cyclic ListRead scanning. A second click while it is on frees the list and stops
        /// scanning. Otherwise, from NONE or TAGREAD, it builds a list of all rows, reads once
        /// straight away and switches to LISTREAD.
        /// </summary>
        private void MenuStrip_SelectScanTypeListRead_Click(object sender, EventArgs e)
        {
            if (ScanType == SCANTYPE_LISTREAD)
            {
                MenuStrip_ScanAllUsingTagRead.Checked = false;
                MenuStrip_ScanAllUsingListRead.Checked = false;
                MainForm.CitectAPI.ListFree(hCyclicallyReadTagList);
                hCyclicallyReadTagList = 0;
                ScanType = SCANTYPE_NONE;
            }
            else
            {
                MenuStrip_ScanAllUsingTagRead.Checked = false;
                MenuStrip_ScanAllUsingListRead.Checked = true;
                RebuildTagScanList(ref hCyclicallyReadTagList, ref CyclicallyReadTagListObjects, false);
                RereadAllTagsUsingScanList(hCyclicallyReadTagList, CyclicallyReadTagListObjects);
                ScanTimer = 0;
                ScanType = SCANTYPE_LISTREAD;
            }
        }

        /// <summary>
        /// Toggles cyclic TagRead scanning. Coming from LISTREAD, the list is freed first and,
        /// since ScanType is not yet TAGREAD, TagRead scanning is then turned on. A second click
        /// while TagRead is on turns scanning off.
        /// </summary>
        private void MenuStrip_SelectScanTypeTagRead_Click(object sender, EventArgs e)
        {
            if (ScanType == SCANTYPE_LISTREAD)
            {
                MainForm.CitectAPI.ListFree(hCyclicallyReadTagList);
                hCyclicallyReadTagList = 0;
            }
            if (ScanType == SCANTYPE_TAGREAD)
            {
                MenuStrip_ScanAllUsingTagRead.Checked = false;
                MenuStrip_ScanAllUsingListRead.Checked = false;
                ScanType = SCANTYPE_NONE;
            }
            else
            {
                MenuStrip_ScanAllUsingTagRead.Checked = true;
                MenuStrip_ScanAllUsingListRead.Checked = false;
                RereadAllTagsUsingTagRead();
                ScanType = SCANTYPE_TAGREAD;
            }
        }

        /// <summary>
        /// The "read now" items are found by the names set in the constructor and are enabled only
        /// while at least one row is selected.
        /// </summary>
        private void MenuStrip_Tags_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ToolStripItem[] tss;
            tss = MenuStrip_Tags.Items.Find("MenuStrip_ReadNowUsingListRead", false);
            tss[0].Enabled = (listView_Scan.SelectedItems.Count > 0);
            tss = MenuStrip_Tags.Items.Find("MenuStrip_ReadNowUsingTagRead", false);
            tss[0].Enabled = (listView_Scan.SelectedItems.Count > 0);
        }

        private void listView_Scan_ColumnClick(object sender, ColumnClickEventArgs e)
        {

        }

        /// <summary>
        /// A width is written to the registry as a DWORD per column index, and only once the main
        /// form's HasBeenLoaded flag is set, so changes made while that flag is still false are not
        /// stored.
        /// </summary>
        private void listView_Scan_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            ListView lv = (ListView)sender;
            ColumnHeader col = lv.Columns[e.ColumnIndex];

            if (MainForm.HasBeenLoaded)
            {
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\EvreBex\\TagView", "ColumnWidth_Scan_" + e.ColumnIndex.ToString(), col.Width, RegistryValueKind.DWord);
            }
        }
    }

    /// <summary>
    /// Pairs a list entry handle returned by ListAdd with the row its value is written to.
    /// </summary>
    public class cTagListObject
    {
        public int TagHandle;
        public ListViewItem TagListItem;
        public cTagListObject()
        {
        }
    }
}
