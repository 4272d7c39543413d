using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.Diagnostics;
using Microsoft.Win32;

namespace TagView
{
	public partial class TagView_Main : System.Windows.Forms.Form
	{
    // Public fields
		public bool HasBeenLoaded = false;				// Used to determine if user is done setting up form
		public cCitectDatabase CitectDatabase = new cCitectDatabase();
    public cCitectAPI CitectAPI = new cCitectAPI();
    public TreeNode DragDropSourceNode = null;
    public ListView.SelectedListViewItemCollection DragDropSourceItems = null;
    public List<cTagTab> TagTabs = new List<cTagTab>();

    // Private fields
    int iCitectRefreshTimer = 0;
    ListViewColumnSorter lvwColumnSorter = new ListViewColumnSorter();

		public TagView_Main()
		{
			InitializeComponent();
		}

		private string GetStoredCitectIniFile()
		{
			string sCitectIniFile = "";
			try
			{
				// Registry.GetValue returns null when the TagView key is absent, so ToString
				// throws; the empty catch turns that into "", which callers treat as "no file
				// stored yet".
				sCitectIniFile = Registry.GetValue("HKEY_CURRENT_USER\\Software\\EvreBex\\TagView", "CitectIniFile", "").ToString();
			}
			catch
			{
			}
			return sCitectIniFile;
		}

		private void SetStoredCitectIniFile(string sCitectIniFile)
		{
			try
			{
				// Failures to write the registry are swallowed, so the chosen file still loads
				// this session but will not be offered again on the next start.
				Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\Software\\EvreBex\\TagView", "CitectIniFile", sCitectIniFile);
			}
			catch
			{
			}
		}

		private void ToolStripMenuItem_File_SelectCitectINI_Click(object sender, EventArgs e)
		{
			string sCitectIniFile = GetStoredCitectIniFile();
			OpenFileDialog dlgSelectFile = new OpenFileDialog();

			dlgSelectFile.FileName = sCitectIniFile;
			dlgSelectFile.Filter = "Configuration files|*.ini|All files|*.*";
			// The path is stored only after the tree has been refilled, so a file that makes the
			// load throw is not remembered.
			if (dlgSelectFile.ShowDialog() == DialogResult.OK)
			{
				sCitectIniFile = dlgSelectFile.FileName;
				RefillTreeUsingCitectIni(sCitectIniFile);
				SetStoredCitectIniFile(sCitectIniFile);
			}
		}

    private void RefillTreeUsingCitectIni(string sCitectIniFile)
    {
      // Update status bar
      toolStripStatusLabel_Info.Text = "Opening ctAPI";
      // Three progress steps are used: database initialised, project list loaded, Citect API
      // opened.
      toolStripProgressBar_Load.Maximum = 3;
      this.Refresh();

      // Update status bar with ctAPI paths
      toolStripStatusLabel_CitectIniFile.Text = sCitectIniFile;

      // Start by loading the tag database
      if (CitectDatabase.Initialize(this, sCitectIniFile) == false)
      {
        // On this failure the status text stays at "Opening ctAPI" and the progress bar keeps its
        // old value, and the Citect API is not opened.
        MessageBox.Show("Failed to load DB3Utils.DLL", "TagView", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      // Update status bar
      toolStripProgressBar_Load.Value = 1;

      // Load project list
      CitectDatabase.LoadCitectProjects(this.treeView_ProjectsAndTags);

      // Update status bar
      toolStripProgressBar_Load.Value = 2;

      // Open the Citect API
      CitectAPI.Initialize(sCitectIniFile);

      // Update status bar
      toolStripProgressBar_Load.Value = toolStripProgressBar_Load.Maximum;
      toolStripStatusLabel_Info.Text = "";    // Done loading
    }

		private void treeView_ProjectsAndTags_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			TreeNode TreeNode;

			TreeNode = treeView_ProjectsAndTags.SelectedNode;

			ReloadDatabaseTags(TreeNode);
		}

		/// <summary>
		/// Reloads the tags under a Pages root or a Variable Tags root from the project's dBase
		/// files, then expands the node; other node types are only expanded.
		/// </summary>
		private void ReloadDatabaseTags(TreeNode Node)
		{
			if (Node == null)
				return;

			cNodeTag NodeTag;
			// Every tree node is expected to carry a cNodeTag in Tag; a node without one throws
			// here.
			NodeTag = ((cNodeTag)Node.Tag);


      switch (NodeTag.NodeType)
      {
        case cNodeTag.NODETYPE_PAGE_ROOT: // Pages need the variable tags loaded first
          CitectDatabase.LoadCitectVariableTags(treeView_ProjectsAndTags, NodeTag.Project);
          CitectDatabase.LoadCitectPagesAndLookupTags(treeView_ProjectsAndTags, NodeTag.Project);
          break;

        case cNodeTag.NODETYPE_VARIABLETAG_ROOT:
          CitectDatabase.LoadCitectVariableTags(treeView_ProjectsAndTags, NodeTag.Project);
          break;
      }

			// Open the node
			treeView_ProjectsAndTags.SelectedNode.Expand();
		}

		/// <summary>
		/// Runs in two passes: first reload the tags under the selected node so the tree reflects
		/// the current Citect project, then match the filter text against the reloaded tag nodes.
		/// </summary>
		private void button_ApplyFilter_Click(object sender, EventArgs e)
		{
			TreeNode tnTopNode;
			cNodeTag ntNode;

      // Fetch selected node and its nodeTag
			tnTopNode = treeView_ProjectsAndTags.SelectedNode;
      if (tnTopNode == null)
        return;
      ntNode = (cNodeTag)tnTopNode.Tag;

      // Refresh references to loaded tags (in case user have added/deleted in his Citect project) for the current node (and if Pages selected, its pages)
      switch (ntNode.NodeType)
      {
        case cNodeTag.NODETYPE_ROOT: // Refresh references for Project list
          foreach (TreeNode node in tnTopNode.Nodes)
          {
            cNodeTag nodeProject = (cNodeTag)node.Tag;
            CitectDatabase.LoadCitectVariableTags(treeView_ProjectsAndTags, nodeProject.Project);
            CitectDatabase.LoadCitectPagesAndLookupTags(treeView_ProjectsAndTags, nodeProject.Project);
          }
          break;

        case cNodeTag.NODETYPE_VARIABLETAG_ROOT: // Refresh current node only for variable lists
          CitectDatabase.LoadCitectVariableTags(treeView_ProjectsAndTags, ntNode.Project);
          break;

        case cNodeTag.NODETYPE_PROJECT:
        case cNodeTag.NODETYPE_PAGE_ROOT: // Refresh pages and lookup tags with project
          CitectDatabase.LoadCitectVariableTags(treeView_ProjectsAndTags, ntNode.Project);
          CitectDatabase.LoadCitectPagesAndLookupTags(treeView_ProjectsAndTags, ntNode.Project);
          break;
      }

      // Clear search result and prepare to display it
      listView_Filter.Items.Clear();
      // The list is hidden and unsorted while items are added, so each Add does not trigger a
      // repaint or a re-sort.
      listView_Filter.Visible = false;
			listView_Filter.Sorting = SortOrder.None;
			listView_Filter.ListViewItemSorter = null;

      // Match the filter
			switch (ntNode.NodeType)
			{
				case cNodeTag.NODETYPE_ROOT:
					foreach (TreeNode node in tnTopNode.Nodes)
					{
						cNodeTag nodeProject = (cNodeTag)node.Tag;
						MatchTagsInNodeCollection(nodeProject.Project.VariableTagRoot.Nodes);
					}
					break;

				case cNodeTag.NODETYPE_PROJECT:
				case cNodeTag.NODETYPE_VARIABLETAG_ROOT:
				case cNodeTag.NODETYPE_VARIABLETAG:
					MatchTagsInNodeCollection(ntNode.Project.VariableTagRoot.Nodes);
					break;

				case cNodeTag.NODETYPE_PAGE_ROOT:
					foreach (TreeNode node in tnTopNode.Nodes)
					{
						MatchTagsInNodeCollection(node.Nodes);
					}
					break;

				case cNodeTag.NODETYPE_PAGE:
					MatchTagsInNodeCollection(tnTopNode.Nodes);
					break;

				case cNodeTag.NODETYPE_PAGE_VARIABLETAG:
					// A lookup tag matches against its siblings, so every tag under the same
					// parent is searched, not only the dragged one.
					MatchTagsInNodeCollection(tnTopNode.Parent.Nodes);
					break;
			}

      // Set sorting - shouldn't be necessary, but it is for proper sorting ICON.
			listView_Filter.ListViewItemSorter = lvwColumnSorter;
			listView_Filter.Sort();
			listView_Filter.Visible = true;

		}

		/// <summary>
		/// Adds every node in the collection whose tag name matches the wildcard text in
		/// textBox_Filter; only direct children are checked, not deeper levels.
		/// </summary>
		private void MatchTagsInNodeCollection(TreeNodeCollection Nodes)
		{
			cVariableDbfTag vdtTag;
			cNodeTag nodeTag;
			ListViewItem lvi;
			int iItemsProcessed = 0;

			// Update status bar info
			toolStripStatusLabel_Info.Text = "Filtering in progress...";
			toolStripProgressBar_Load.Value = 0;
			// The progress bar runs from 0 to the number of nodes; with an empty collection
			// Maximum is 0 and the loop does not run.
			toolStripProgressBar_Load.Maximum = Nodes.Count;
			this.Refresh();

			// Go through all tags and see which match the text in the filter text box
			foreach (TreeNode node in Nodes)
			{
				nodeTag = (cNodeTag)node.Tag;
				vdtTag = nodeTag.VariableDbfTag;

        // A negative result from MatchStringArray means no match; any value of 0 or more adds the
        // row.
        if (cHelper.MatchStringArray(vdtTag.sName, textBox_Filter.Text) >= 0)
        { 
					lvi = new ListViewItem(vdtTag.sName);
					lvi.SubItems.Add(vdtTag.sType);
					lvi.SubItems.Add(vdtTag.sUnit);
					lvi.SubItems.Add(vdtTag.sAddr);
					lvi.SubItems.Add(vdtTag.sRaw_Zero);
					lvi.SubItems.Add(vdtTag.sRaw_Full);
					lvi.SubItems.Add(vdtTag.sEng_Zero);
					lvi.SubItems.Add(vdtTag.sEng_Full);
					lvi.SubItems.Add(vdtTag.sEng_Units);
					lvi.SubItems.Add(vdtTag.sFormat);
					lvi.SubItems.Add(vdtTag.sComment);
					// Image 3 in imageList_Lists is "Tag.bmp".
					lvi.StateImageIndex = lvi.ImageIndex = 3;
					// Tag keeps the cVariableDbfTag so that drag-and-drop can recover the full
					// record from a list row.
					lvi.Tag = vdtTag;
					lvi.SubItems.Add(vdtTag.sAddr);
					listView_Filter.Items.Add(lvi);
				}
				// Update loading progress bar
				iItemsProcessed++;
				toolStripProgressBar_Load.Value = iItemsProcessed;
				// 0x1F masks the low five bits, so this is true at 32, 64, 96 items; Sleep(0)
				// gives up the rest of the time slice without otherwise delaying the loop.
				if ((iItemsProcessed & 0x1F) == 0)		// Only yield full speed every 32th item
					System.Threading.Thread.Sleep(0);
			}
			
			// Update status bar info
			toolStripStatusLabel_Info.Text = "";
		}

    /// <summary>
    /// Handle activating buttons when project is selected
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
		private void treeView_ProjectsAndTags_AfterSelect(object sender, TreeViewEventArgs e)
		{
			bool bSelected = true;

			if (treeView_ProjectsAndTags.SelectedNode == null)
				bSelected = false;

			button_ApplyFilter.Enabled = bSelected;
		}

    private void treeView_ProjectsAndTags_ItemDrag(object sender, ItemDragEventArgs e)
		{
			TreeNode tn;
			cNodeTag nt;

			tn = (TreeNode)e.Item;
			nt = ((cNodeTag)tn.Tag);

			// Only variable tag nodes, under Variable Tags or under a page, can be dragged; any
			// other node starts a drag with effect None and clears DragDropSourceNode.
			if ((nt.NodeType == cNodeTag.NODETYPE_VARIABLETAG) || (nt.NodeType == cNodeTag.NODETYPE_PAGE_VARIABLETAG))
			{	 // Variable
				DragDropSourceNode = tn;
			}
			else
			{
				DragDropSourceNode = null;
			}
			DragDropSourceItems = null;

      // Tell Windows to handle Drop/Drag event
      this.DoDragDrop(e.Item, DragDropSourceNode == null ? DragDropEffects.None : DragDropEffects.Copy);
		}

		private void listView_Filter_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// SelectedItems is a live view of the selection, not a copy, so it is read again when
			// the drop happens.
			DragDropSourceItems = ((ListView)sender).SelectedItems;
			DragDropSourceNode = null;

      // Tell Windows to handle Drop/Drag event
      this.DoDragDrop(e.Item, DragDropSourceItems == null ? DragDropEffects.None : DragDropEffects.Copy);
		}

		private void textBox_TagName_DragDrop(object sender, DragEventArgs e)
		{
			// Each source field is set back to null after it is used, so a later drag does not
			// drop an old item a second time.
			if (DragDropSourceNode != null)
			{
				cNodeTag nt = ((cNodeTag)DragDropSourceNode.Tag);
				cVariableDbfTag vdt = nt.VariableDbfTag;

				textBox_TagName.Text = vdt.sName;
				textBox_TagName.Tag = vdt;
        DragDropSourceNode = null;
			}

			if (DragDropSourceItems != null)
			{
				if (DragDropSourceItems.Count > 0)
				{
					// Only the first selected row is used when several rows are dropped on the
					// single-tag box.
					cVariableDbfTag vdt = (cVariableDbfTag)DragDropSourceItems[0].Tag;
					textBox_TagName.Text = vdt.sName;
					textBox_TagName.Tag = vdt;
        }
        DragDropSourceItems = null;
			}
		}

		private void textBox_TagName_DragEnter(object sender, DragEventArgs e)
		{
			// Drops are accepted only from this form's tree and filter list, because only those
			// drags set the source fields.
			if ((DragDropSourceNode == null) && (DragDropSourceItems == null))
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.Copy;
		}

		private void TagView_Main_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The Citect API is shut down before the tag database, the reverse of the order used
			// in RefillTreeUsingCitectIni.
			CitectAPI.Uninitialize();
			CitectDatabase.Uninitialize();
		}

		private void button_TagRead_Click(object sender, EventArgs e)
		{
			string sValue = "";

			textBox_Value.Text = sValue;
			// Refresh shows the cleared box before TagRead runs, so a stale value is not on screen
			// while the read is in progress.
			textBox_Value.Refresh();

			CitectAPI.TagRead(textBox_TagName.Text, ref sValue);
			textBox_Value.Text = sValue;
		}
	
		private void button_TagWrite_Click(object sender, EventArgs e)
		{
			CitectAPI.TagWrite(textBox_TagName.Text, textBox_Value.Text);
		}

		private void textBox_TagNameOrValue_TextChanged(object sender, EventArgs e)
		{
			// Read needs a tag name; write also needs a value. Both need an open Citect API. This
			// runs only when the text changes, so the buttons do not change state when the
			// connection opens or closes.
			button_TagRead.Enabled = (textBox_TagName.Text.Length > 0) && (CitectAPI.IsOpen());
			button_TagWrite.Enabled = (textBox_TagName.Text.Length > 0) && (textBox_Value.Text.Length > 0) && (CitectAPI.IsOpen());
		}

		private void timer_System_Tick(object sender, EventArgs e)
		{
			// The elapsed time is added up in timer intervals, so the online check runs roughly
			// every 2000 ms however often the timer ticks, while each tab gets its scan tick on
			// every tick.
			iCitectRefreshTimer += timer_System.Interval;

			if (iCitectRefreshTimer >= 2000)
			{
				if (CitectAPI.IsCitectOnline())
				{
					toolStripStatusLabel_CitectStatus.BackColor = Color.LightGreen;
					toolStripStatusLabel_CitectStatus.ForeColor = Color.Black;
					toolStripStatusLabel_CitectStatus.Text = "Citect is Running";
				}
				else
				{
					// Citect communication port is not working
					toolStripStatusLabel_CitectStatus.BackColor = Color.Red;
					toolStripStatusLabel_CitectStatus.ForeColor = Color.White;
					toolStripStatusLabel_CitectStatus.Text = "Citect is disconnected";
				}

				iCitectRefreshTimer = 0;
			}

			// Process each tag tab
			foreach (cTagTab tab in TagTabs)
			{
				tab.ScanTick(timer_System.Interval);
			}
		}

		private void textBox_Filter_KeyPress(object sender, KeyPressEventArgs e)
		{
			// '\r' is Enter; Handled stops the TextBox from beeping or inserting the key.
			if (e.KeyChar == '\r')
			{
				button_ApplyFilter_Click(sender, new EventArgs());
				e.Handled = true;
			}
		}

		private void TabToolStripMenuItem_AddNew_Click(object sender, EventArgs e)
		{
			TagTabs.Add(new cTagTab(this));
		}
		
		private void TagView_Main_Load(object sender, EventArgs e)
		{
			// Add default tag tab
			TagTabs.Add(new cTagTab(this));

			// Save/Load column info
			ColumnHeader colHeader;

			colHeader = new ColumnHeader();
			// The columns are built in the same order as the subitems added in
			// MatchTagsInNodeCollection, and the saved widths are keyed by column index, so
			// reordering columns also changes which width each one gets.
			colHeader.Name = colHeader.Text = "Name";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Type";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Unit";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Addr";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Raw_Zero";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Raw_Full";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Eng_Zero";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Eng_Full";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Eng_Units";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Format";
			listView_Filter.Columns.Add(colHeader);

			colHeader = new ColumnHeader();
			colHeader.Name = colHeader.Text = "Comment";
			listView_Filter.Columns.Add(colHeader);
			
			foreach (ColumnHeader col in listView_Filter.Columns)
			{
				try
				{
					// The current width is the default when no value is stored; a stored value
					// that cannot be parsed is skipped and the default width is kept.
					col.Width = int.Parse(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\EvreBex\\TagView", "ColumnWidth_Filter_" + col.Index.ToString(), col.Width).ToString());
				}
				catch
				{
				}
			}
		}

		private void contextMenuStrip_Tab_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TabToolStripMenuItem_Remove.Enabled = (tabControl_Scan.SelectedTab == null) ? false : true;
			TabToolStripMenuItem_Rename.Enabled = (tabControl_Scan.SelectedTab == null) ? false : true;
		}

		private void TabToolStripMenuItem_Remove_Click(object sender, EventArgs e)
		{
			cTagTab tab = ((cTagTab)tabControl_Scan.SelectedTab.Tag);

			// Keep at least 1 tab
			if (TagTabs.Count > 1)
			{
				TagTabs.Remove(tab);
				tabControl_Scan.TabPages.Remove(tab.tabPage);
			}
		}

		private void TabToolStripMenuItem_Rename_Click(object sender, EventArgs e)
		{
			cTagTab tab = ((cTagTab)tabControl_Scan.SelectedTab.Tag);

			tab.tabPage.Text = HelperForms.InputBox("Enter new name", "Name", tab.tabPage.Text);
		}

		private void listView_Filter_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			ListView sender2 = (ListView)sender;
			ColumnHeader c = sender2.Columns[e.ColumnIndex];
			
			// Save column width if GUI is fully loaded
			if (HasBeenLoaded)
			{
				Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\Software\\EvreBex\\TagView", "ColumnWidth_Filter_" + e.ColumnIndex.ToString(), c.Width, RegistryValueKind.DWord);
			}
		}
		private void TagView_Main_Shown(object sender, EventArgs e)
		{
			// Verify license
			// Load last project from disk
			string sCitectIniFile = GetStoredCitectIniFile();
			int iUSBLicense;
			int iFileLicense;
			int iMaxLicense;
			int iMaxUpgradeLicense;

			// Verify DLL version
			if (LicenseHandler.ReadTagViewDLLVersion() == 0)
			{
				MessageBox.Show("TagViewDLL.DLL is missing!\n\r\n\rTagView will be limited to " + 10.ToString() + " tag demo mode.", "TagView", MessageBoxButtons.OK, MessageBoxIcon.Hand);				
			}
			else if (LicenseHandler.ReadTagViewDLLVersion() < 1)
			{
				MessageBox.Show("TagViewDLL.DLL is too old!\n\r\n\rTagView will be limited to " + 10.ToString() + " tag demo mode.", "TagView", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				// Find the maximum of the two SW and HW license
				iFileLicense = LicenseHandler.ReadSoftwareLicense(1);
				iUSBLicense = LicenseHandler.ReadUSBFlashLicense(1);
				// The base licence is the larger of the file licence and the USB licence, while
				// the upgrade tag counts from both sources are added together.
				iMaxLicense = (iFileLicense > iUSBLicense) ? iFileLicense : iUSBLicense;

				// Find the additional upgrade tags SW and HW license
				iMaxUpgradeLicense = (LicenseHandler.ReadSoftwareLicense(2) + LicenseHandler.ReadUSBFlashLicense(2));

				if (iMaxLicense <= 0)
				{
					MessageBox.Show("License could not be found.\n\r\n\rTagView will be limited to " + 10.ToString() + " tag demo mode.", "TagView", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else if (iMaxLicense < 1)
				{
					MessageBox.Show("Found license, but it does not allow this version of TagView to run\n\r\n\rTagView will be limited to " + 10.ToString() + " tag demo mode", "TagView", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					// We have a valid license, use the upgrade tag count
					TagView.iMaxTags = iMaxUpgradeLicense;
				}
			}

			// bDontLoadCitectIniFileAtStartup lets the stored file be skipped at startup even when
			// a path is stored.
			if ((sCitectIniFile.Length > 0) && (TagView.bDontLoadCitectIniFileAtStartup == false))
			{
				RefillTreeUsingCitectIni(sCitectIniFile);
			}

			// This is set only after the optional load at startup, so widths changed during that
			// load are not saved.
			HasBeenLoaded = true;	// Used to determine if we should save width of columns or not
		}
		
		private void listView_Filter_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Determine if clicked column is already the column that is being sorted.
			if (e.Column == lvwColumnSorter.SortColumn)
			{
				// Reverse the current sort direction for this column.
				if (lvwColumnSorter.SortOrder == SortOrder.Ascending)
				{
					lvwColumnSorter.SortOrder = SortOrder.Descending;
				}
				else
				{
					lvwColumnSorter.SortOrder = SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.SortOrder = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			listView_Filter.Sort();
		}

/// <summary>
/// Reload nodes in the ProjectAndTag tree (currently does nothing, the menu item is disabled)
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void toolStripMenuItem_File_ReloadOpenProjects_Click(object sender, EventArgs e)
		{
			// For each root node
			foreach (TreeNode tnRoot in treeView_ProjectsAndTags.Nodes)
			{
			}
		}

		private void toolStripMenuItem_About_Click(object sender, EventArgs e)
		{
			TagView_Info frmTagViewInfo = new TagView_Info();
			frmTagViewInfo.ShowDialog();
		}

		private void ToolStripMenuItem_File_Exit_Click(object sender, EventArgs e)
		{
			// FormClosing shuts the Citect API and the tag database down
			this.Close();
		}

  }
}
