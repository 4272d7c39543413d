/*
 * Builds the main window: a main splitter with the project tree above the find-tags list on the
 * left, and the scan tabs above the single-tag read/write box on the right, plus the menu and
 * status strip. InitializeComponent suspends layout, sets each control's properties, hooks events
 * to their handlers in the form's other half, then resumes layout. The image list, tab context
 * menu and timer are created in the components container, so Dispose releases them together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.Diagnostics;
using Microsoft.Win32;
using System.IO;

namespace TagView
{
	public partial class TagView_Main : System.Windows.Forms.Form
	{
		#region  Dispose
		/// <summary>
		/// Releases the container's components only on explicit disposal, not from a finalizer,
		/// then leaves the rest to the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
			    if ((components  != null)) 
        {
          components.Dispose();
        }
			}
			base.Dispose(disposing);
		}
		#endregion
		#region  Windows Form Designer generated code
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		internal System.Windows.Forms.SplitContainer splitContainer_Main;
		internal System.Windows.Forms.SplitContainer splitContainer_Tags;
		internal System.Windows.Forms.GroupBox groupBox_Tags;
		internal System.Windows.Forms.GroupBox groupBox_Filter;
		internal System.Windows.Forms.ListView listView_Filter;
		internal System.Windows.Forms.MenuStrip menuStrip_Main;
		internal System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		internal System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_File_SelectCitectINI;
		internal System.Windows.Forms.ToolStripSeparator toolStripMenuItem_Delimiter_1;
		internal System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_File_Exit;
		internal System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_CitectIniFile;
        public System.Windows.Forms.TreeView treeView_ProjectsAndTags;
		public System.Windows.Forms.StatusStrip statusStrip_Main;
		public System.Windows.Forms.ToolStripProgressBar toolStripProgressBar_Load;
		/// <summary>
		/// Starts disabled; AfterSelect enables it once a tree node is selected.
		/// </summary>
		private System.Windows.Forms.Button button_ApplyFilter;
		private System.Windows.Forms.TextBox textBox_Filter;
		internal System.Windows.Forms.SplitContainer splitContainer_TagOperations;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_CitectStatus;
		/// <summary>
		/// Enabled at startup with the default 100 ms interval, so the 2000 ms online check runs
		/// about every 20 ticks.
		/// </summary>
		private System.Windows.Forms.Timer timer_System;
		private System.Windows.Forms.GroupBox groupBox_SingleTag;
		private System.Windows.Forms.Label label_Value;
		private System.Windows.Forms.TextBox textBox_Value;
		private System.Windows.Forms.Label label_TagName;
		/// <summary>
		/// Both tag buttons start disabled until TextChanged sees a tag name and an open API;
		/// writing also needs a value.
		/// </summary>
		private System.Windows.Forms.Button button_TagWrite;
		/// <summary>
		/// AllowDrop lets tags dragged from the tree or the filter list land here.
		/// </summary>
		private System.Windows.Forms.TextBox textBox_TagName;
		private System.Windows.Forms.Button button_TagRead;
		private System.Windows.Forms.GroupBox groupBox_MultipleTags;
		public System.Windows.Forms.TabControl tabControl_Scan;
		public System.Windows.Forms.ContextMenuStrip contextMenuStrip_Tab;
		public System.Windows.Forms.ImageList imageList_Lists;
		private System.Windows.Forms.ToolStripMenuItem addNewTabToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem TabToolStripMenuItem_Remove;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem TabToolStripMenuItem_Rename;
    public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Info;
    public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Statistics;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_File_ReloadOpenProjects;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_About;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem_Delimiter_2;
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TagView_Main));
			this.splitContainer_Main = new System.Windows.Forms.SplitContainer();
			this.splitContainer_Tags = new System.Windows.Forms.SplitContainer();
			this.groupBox_Tags = new System.Windows.Forms.GroupBox();
			this.treeView_ProjectsAndTags = new System.Windows.Forms.TreeView();
			this.treeView_ProjectsAndTags.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_ProjectsAndTags_NodeMouseDoubleClick);
			this.treeView_ProjectsAndTags.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_ProjectsAndTags_AfterSelect);
			this.treeView_ProjectsAndTags.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ProjectsAndTags_ItemDrag);
			this.imageList_Lists = new System.Windows.Forms.ImageList(components);
			this.groupBox_Filter = new System.Windows.Forms.GroupBox();
			this.button_ApplyFilter = new System.Windows.Forms.Button();
			this.textBox_Filter = new System.Windows.Forms.TextBox();
			this.listView_Filter = new System.Windows.Forms.ListView();
			this.splitContainer_TagOperations = new System.Windows.Forms.SplitContainer();
			this.groupBox_MultipleTags = new System.Windows.Forms.GroupBox();
			this.tabControl_Scan = new System.Windows.Forms.TabControl();
			this.contextMenuStrip_Tab = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addNewTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TabToolStripMenuItem_Remove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.TabToolStripMenuItem_Rename = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBox_SingleTag = new System.Windows.Forms.GroupBox();
			this.label_Value = new System.Windows.Forms.Label();
			this.textBox_Value = new System.Windows.Forms.TextBox();
			this.label_TagName = new System.Windows.Forms.Label();
			this.button_TagWrite = new System.Windows.Forms.Button();
			this.textBox_TagName = new System.Windows.Forms.TextBox();
			this.button_TagRead = new System.Windows.Forms.Button();
			this.menuStrip_Main = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_File_ReloadOpenProjects = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_File_SelectCitectINI = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Delimiter_1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_About = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Delimiter_2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_File_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip_Main = new System.Windows.Forms.StatusStrip();
			this.toolStripProgressBar_Load = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel_Info = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_CitectIniFile = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_Statistics = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_CitectStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.timer_System = new System.Windows.Forms.Timer(this.components);
			this.splitContainer_Main.Panel1.SuspendLayout();
			this.splitContainer_Main.Panel2.SuspendLayout();
			this.splitContainer_Main.SuspendLayout();
			this.splitContainer_Tags.Panel1.SuspendLayout();
			this.splitContainer_Tags.Panel2.SuspendLayout();
			this.splitContainer_Tags.SuspendLayout();
			this.groupBox_Tags.SuspendLayout();
			this.groupBox_Filter.SuspendLayout();
			this.splitContainer_TagOperations.Panel1.SuspendLayout();
			this.splitContainer_TagOperations.Panel2.SuspendLayout();
			this.splitContainer_TagOperations.SuspendLayout();
			this.groupBox_MultipleTags.SuspendLayout();
			this.contextMenuStrip_Tab.SuspendLayout();
			this.groupBox_SingleTag.SuspendLayout();
			this.menuStrip_Main.SuspendLayout();
			this.statusStrip_Main.SuspendLayout();
			this.SuspendLayout();
			//
			//splitContainer_Main
			//
			this.splitContainer_Main.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
			this.splitContainer_Main.Location = new System.Drawing.Point(0, 24);
			this.splitContainer_Main.Name = "splitContainer_Main";
			//
			//splitContainer_Main.Panel1
			//
			this.splitContainer_Main.Panel1.Controls.Add(this.splitContainer_Tags);
			//
			//splitContainer_Main.Panel2
			//
			this.splitContainer_Main.Panel2.Controls.Add(this.splitContainer_TagOperations);
			this.splitContainer_Main.Size = new System.Drawing.Size(1075, 656);
			this.splitContainer_Main.SplitterDistance = 356;
			this.splitContainer_Main.TabIndex = 1;
			//
			//splitContainer_Tags
			//
			this.splitContainer_Tags.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer_Tags.Location = new System.Drawing.Point(0, 0);
			this.splitContainer_Tags.Name = "splitContainer_Tags";
			this.splitContainer_Tags.Orientation = System.Windows.Forms.Orientation.Horizontal;
			//
			//splitContainer_Tags.Panel1
			//
			this.splitContainer_Tags.Panel1.Controls.Add(this.groupBox_Tags);
			//
			//splitContainer_Tags.Panel2
			//
			this.splitContainer_Tags.Panel2.Controls.Add(this.groupBox_Filter);
			this.splitContainer_Tags.Size = new System.Drawing.Size(356, 656);
			this.splitContainer_Tags.SplitterDistance = 378;
			this.splitContainer_Tags.TabIndex = 0;
			//
			//groupBox_Tags
			//
			this.groupBox_Tags.Controls.Add(this.treeView_ProjectsAndTags);
			this.groupBox_Tags.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox_Tags.Location = new System.Drawing.Point(0, 0);
			this.groupBox_Tags.Name = "groupBox_Tags";
			this.groupBox_Tags.Size = new System.Drawing.Size(356, 378);
			this.groupBox_Tags.TabIndex = 0;
			this.groupBox_Tags.TabStop = false;
			this.groupBox_Tags.Text = "&Projects and Tags";
			//
			//treeView_ProjectsAndTags
			//
			this.treeView_ProjectsAndTags.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView_ProjectsAndTags.FullRowSelect = true;
			this.treeView_ProjectsAndTags.HideSelection = false;
			this.treeView_ProjectsAndTags.ImageIndex = 0;
			this.treeView_ProjectsAndTags.ImageList = this.imageList_Lists;
			this.treeView_ProjectsAndTags.Location = new System.Drawing.Point(3, 16);
			this.treeView_ProjectsAndTags.Name = "treeView_ProjectsAndTags";
			this.treeView_ProjectsAndTags.SelectedImageIndex = 0;
			this.treeView_ProjectsAndTags.ShowNodeToolTips = true;
			this.treeView_ProjectsAndTags.ShowRootLines = false;
			this.treeView_ProjectsAndTags.Size = new System.Drawing.Size(350, 359);
			this.treeView_ProjectsAndTags.TabIndex = 0;
			//
			//imageList_Lists
			//
			this.imageList_Lists.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_Lists.ImageStream")));
			this.imageList_Lists.TransparentColor = System.Drawing.Color.White;
			this.imageList_Lists.Images.SetKeyName(0, "My Projects.bmp");
			this.imageList_Lists.Images.SetKeyName(1, "Pages.bmp");
			this.imageList_Lists.Images.SetKeyName(2, "Tags.bmp");
			this.imageList_Lists.Images.SetKeyName(3, "Tag.bmp");
			this.imageList_Lists.Images.SetKeyName(4, "Read progress.bmp");
			this.imageList_Lists.Images.SetKeyName(5, "Read failed.bmp");
			this.imageList_Lists.Images.SetKeyName(6, "Read succeeded.bmp");
			this.imageList_Lists.Images.SetKeyName(7, "Sort_Asc.bmp");
			this.imageList_Lists.Images.SetKeyName(8, "Sort_Desc.bmp");
			//
			//groupBox_Filter
			//
			this.groupBox_Filter.Controls.Add(this.button_ApplyFilter);
			this.groupBox_Filter.Controls.Add(this.textBox_Filter);
			this.groupBox_Filter.Controls.Add(this.listView_Filter);
			this.groupBox_Filter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox_Filter.Location = new System.Drawing.Point(0, 0);
			this.groupBox_Filter.Name = "groupBox_Filter";
			this.groupBox_Filter.Size = new System.Drawing.Size(356, 274);
			this.groupBox_Filter.TabIndex = 0;
			this.groupBox_Filter.TabStop = false;
			this.groupBox_Filter.Text = "&Find Tags";
			//
			//button_ApplyFilter
			//
			this.button_ApplyFilter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.button_ApplyFilter.Enabled = false;
			this.button_ApplyFilter.Image = ((System.Drawing.Image)(resources.GetObject("button_ApplyFilter.Image")));
			this.button_ApplyFilter.Location = new System.Drawing.Point(329, 19);
			this.button_ApplyFilter.Name = "button_ApplyFilter";
			this.button_ApplyFilter.Size = new System.Drawing.Size(21, 20);
			this.button_ApplyFilter.TabIndex = 2;
			this.button_ApplyFilter.UseVisualStyleBackColor = true;
			this.button_ApplyFilter.Click += new System.EventHandler(this.button_ApplyFilter_Click);
			//
			//textBox_Filter
			//
			this.textBox_Filter.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
			this.textBox_Filter.Location = new System.Drawing.Point(6, 18);
			this.textBox_Filter.Name = "textBox_Filter";
			this.textBox_Filter.Size = new System.Drawing.Size(317, 20);
			this.textBox_Filter.TabIndex = 1;
			this.textBox_Filter.Text = "*";
			this.textBox_Filter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Filter_KeyPress);
			//
			//listView_Filter
			//
			this.listView_Filter.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
			this.listView_Filter.FullRowSelect = true;
			this.listView_Filter.GridLines = true;
			this.listView_Filter.HideSelection = false;
			this.listView_Filter.Location = new System.Drawing.Point(3, 44);
			this.listView_Filter.Name = "listView_Filter";
			this.listView_Filter.Size = new System.Drawing.Size(350, 227);
			this.listView_Filter.SmallImageList = this.imageList_Lists;
			this.listView_Filter.TabIndex = 0;
			this.listView_Filter.UseCompatibleStateImageBehavior = false;
			this.listView_Filter.View = System.Windows.Forms.View.Details;
			this.listView_Filter.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView_Filter_ColumnWidthChanged);
			this.listView_Filter.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_Filter_ColumnClick);
			this.listView_Filter.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView_Filter_ItemDrag);
			//
			//splitContainer_TagOperations
			//
			this.splitContainer_TagOperations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer_TagOperations.Location = new System.Drawing.Point(0, 0);
			this.splitContainer_TagOperations.Name = "splitContainer_TagOperations";
			this.splitContainer_TagOperations.Orientation = System.Windows.Forms.Orientation.Horizontal;
			//
			//splitContainer_TagOperations.Panel1
			//
			this.splitContainer_TagOperations.Panel1.Controls.Add(this.groupBox_MultipleTags);
			//
			//splitContainer_TagOperations.Panel2
			//
			this.splitContainer_TagOperations.Panel2.Controls.Add(this.groupBox_SingleTag);
			this.splitContainer_TagOperations.Size = new System.Drawing.Size(715, 656);
			this.splitContainer_TagOperations.SplitterDistance = 564;
			this.splitContainer_TagOperations.TabIndex = 0;
			//
			//groupBox_MultipleTags
			//
			this.groupBox_MultipleTags.Controls.Add(this.tabControl_Scan);
			this.groupBox_MultipleTags.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox_MultipleTags.Location = new System.Drawing.Point(0, 0);
			this.groupBox_MultipleTags.Name = "groupBox_MultipleTags";
			this.groupBox_MultipleTags.Size = new System.Drawing.Size(715, 564);
			this.groupBox_MultipleTags.TabIndex = 0;
			this.groupBox_MultipleTags.TabStop = false;
			this.groupBox_MultipleTags.Text = "&Multiple Tag operations";
			//
			//tabControl_Scan
			//
			this.tabControl_Scan.ContextMenuStrip = this.contextMenuStrip_Tab;
			this.tabControl_Scan.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl_Scan.Location = new System.Drawing.Point(3, 16);
			this.tabControl_Scan.Name = "tabControl_Scan";
			this.tabControl_Scan.SelectedIndex = 0;
			this.tabControl_Scan.Size = new System.Drawing.Size(709, 545);
			this.tabControl_Scan.TabIndex = 2;
			//
			//contextMenuStrip_Tab
			//
			this.contextMenuStrip_Tab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.addNewTabToolStripMenuItem,
				this.TabToolStripMenuItem_Remove,
				this.toolStripMenuItem2,
				this.TabToolStripMenuItem_Rename});
			this.contextMenuStrip_Tab.Name = "contextMenuStrip_Tab";
			this.contextMenuStrip_Tab.Size = new System.Drawing.Size(176, 76);
			this.contextMenuStrip_Tab.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Tab_Opening);
			//
			//addNewTabToolStripMenuItem
			//
			this.addNewTabToolStripMenuItem.Name = "addNewTabToolStripMenuItem";
			this.addNewTabToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
			this.addNewTabToolStripMenuItem.Text = "&Add new tab";
			this.addNewTabToolStripMenuItem.Click += new System.EventHandler(this.TabToolStripMenuItem_AddNew_Click);
			//
			//TabToolStripMenuItem_Remove
			//
			this.TabToolStripMenuItem_Remove.Name = "TabToolStripMenuItem_Remove";
			this.TabToolStripMenuItem_Remove.Size = new System.Drawing.Size(175, 22);
			this.TabToolStripMenuItem_Remove.Text = "&Remove active tab";
			this.TabToolStripMenuItem_Remove.Click += new System.EventHandler(this.TabToolStripMenuItem_Remove_Click);
			//
			//toolStripMenuItem2
			//
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(172, 6);
			//
			//TabToolStripMenuItem_Rename
			//
			this.TabToolStripMenuItem_Rename.Name = "TabToolStripMenuItem_Rename";
			this.TabToolStripMenuItem_Rename.Size = new System.Drawing.Size(175, 22);
			this.TabToolStripMenuItem_Rename.Text = "Re&name active tab";
			this.TabToolStripMenuItem_Rename.Click += new System.EventHandler(this.TabToolStripMenuItem_Rename_Click);
			//
			//groupBox_SingleTag
			//
			this.groupBox_SingleTag.Controls.Add(this.label_Value);
			this.groupBox_SingleTag.Controls.Add(this.textBox_Value);
			this.groupBox_SingleTag.Controls.Add(this.label_TagName);
			this.groupBox_SingleTag.Controls.Add(this.button_TagWrite);
			this.groupBox_SingleTag.Controls.Add(this.textBox_TagName);
			this.groupBox_SingleTag.Controls.Add(this.button_TagRead);
			this.groupBox_SingleTag.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox_SingleTag.Location = new System.Drawing.Point(0, 0);
			this.groupBox_SingleTag.Name = "groupBox_SingleTag";
			this.groupBox_SingleTag.Size = new System.Drawing.Size(715, 88);
			this.groupBox_SingleTag.TabIndex = 10;
			this.groupBox_SingleTag.TabStop = false;
			this.groupBox_SingleTag.Text = "&Single Tag operations";
			//
			//label_Value
			//
			this.label_Value.AutoSize = true;
			this.label_Value.Location = new System.Drawing.Point(36, 49);
			this.label_Value.Name = "label_Value";
			this.label_Value.Size = new System.Drawing.Size(37, 13);
			this.label_Value.TabIndex = 15;
			this.label_Value.Text = "Value:";
			this.label_Value.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//textBox_Value
			//
			this.textBox_Value.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
			this.textBox_Value.Location = new System.Drawing.Point(79, 45);
			this.textBox_Value.Name = "textBox_Value";
			this.textBox_Value.Size = new System.Drawing.Size(534, 20);
			this.textBox_Value.TabIndex = 14;
			this.textBox_Value.TextChanged += new System.EventHandler(this.textBox_TagNameOrValue_TextChanged);
			//
			//label_TagName
			//
			this.label_TagName.AutoSize = true;
			this.label_TagName.Location = new System.Drawing.Point(16, 23);
			this.label_TagName.Name = "label_TagName";
			this.label_TagName.Size = new System.Drawing.Size(57, 13);
			this.label_TagName.TabIndex = 13;
			this.label_TagName.Text = "TagName:";
			this.label_TagName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//button_TagWrite
			//
			this.button_TagWrite.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.button_TagWrite.Enabled = false;
			this.button_TagWrite.Location = new System.Drawing.Point(619, 45);
			this.button_TagWrite.Name = "button_TagWrite";
			this.button_TagWrite.Size = new System.Drawing.Size(84, 20);
			this.button_TagWrite.TabIndex = 12;
			this.button_TagWrite.Text = "TagWrite";
			this.button_TagWrite.UseVisualStyleBackColor = true;
			this.button_TagWrite.Click += new System.EventHandler(this.button_TagWrite_Click);
			//
			//textBox_TagName
			//
			this.textBox_TagName.AllowDrop = true;
			this.textBox_TagName.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
			this.textBox_TagName.Location = new System.Drawing.Point(79, 19);
			this.textBox_TagName.Name = "textBox_TagName";
			this.textBox_TagName.Size = new System.Drawing.Size(534, 20);
			this.textBox_TagName.TabIndex = 11;
			this.textBox_TagName.TextChanged += new System.EventHandler(this.textBox_TagNameOrValue_TextChanged);
			this.textBox_TagName.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBox_TagName_DragDrop);
			this.textBox_TagName.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBox_TagName_DragEnter);
			//
			//button_TagRead
			//
			this.button_TagRead.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.button_TagRead.Enabled = false;
			this.button_TagRead.Location = new System.Drawing.Point(619, 19);
			this.button_TagRead.Name = "button_TagRead";
			this.button_TagRead.Size = new System.Drawing.Size(84, 20);
			this.button_TagRead.TabIndex = 10;
			this.button_TagRead.Text = "TagRead";
			this.button_TagRead.UseVisualStyleBackColor = true;
			this.button_TagRead.Click += new System.EventHandler(this.button_TagRead_Click);
			//
			//menuStrip_Main
			//
			this.menuStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem});
			this.menuStrip_Main.Location = new System.Drawing.Point(0, 0);
			this.menuStrip_Main.Name = "menuStrip_Main";
			this.menuStrip_Main.Size = new System.Drawing.Size(1075, 24);
			this.menuStrip_Main.TabIndex = 2;
			this.menuStrip_Main.Text = "menuStrip_Main";
			//
			//fileToolStripMenuItem
			//
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem_File_ReloadOpenProjects,
				this.ToolStripMenuItem_File_SelectCitectINI,
				this.toolStripMenuItem_Delimiter_1,
				this.toolStripMenuItem_About,
				this.toolStripMenuItem_Delimiter_2,
				this.ToolStripMenuItem_File_Exit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "&File";
			//
			//toolStripMenuItem_File_ReloadOpenProjects
			//
			this.toolStripMenuItem_File_ReloadOpenProjects.Enabled = false;
			this.toolStripMenuItem_File_ReloadOpenProjects.Name = "toolStripMenuItem_File_ReloadOpenProjects";
			this.toolStripMenuItem_File_ReloadOpenProjects.Size = new System.Drawing.Size(176, 22);
			this.toolStripMenuItem_File_ReloadOpenProjects.Text = "&Reload all projects";
			this.toolStripMenuItem_File_ReloadOpenProjects.Click += new System.EventHandler(this.toolStripMenuItem_File_ReloadOpenProjects_Click);
			//
			//ToolStripMenuItem_File_SelectCitectINI
			//
			this.ToolStripMenuItem_File_SelectCitectINI.Name = "ToolStripMenuItem_File_SelectCitectINI";
			this.ToolStripMenuItem_File_SelectCitectINI.Size = new System.Drawing.Size(176, 22);
			this.ToolStripMenuItem_File_SelectCitectINI.Text = "&Select Citect.INI...";
			this.ToolStripMenuItem_File_SelectCitectINI.Click += new System.EventHandler(this.ToolStripMenuItem_File_SelectCitectINI_Click);
			//
			//toolStripMenuItem_Delimiter_1
			//
			this.toolStripMenuItem_Delimiter_1.Name = "toolStripMenuItem_Delimiter_1";
			this.toolStripMenuItem_Delimiter_1.Size = new System.Drawing.Size(173, 6);
			//
			//toolStripMenuItem_About
			//
			this.toolStripMenuItem_About.Name = "toolStripMenuItem_About";
			this.toolStripMenuItem_About.Size = new System.Drawing.Size(176, 22);
			this.toolStripMenuItem_About.Text = "&About TagView...";
			this.toolStripMenuItem_About.Click += new System.EventHandler(this.toolStripMenuItem_About_Click);
			//
			//toolStripMenuItem_Delimiter_2
			//
			this.toolStripMenuItem_Delimiter_2.Name = "toolStripMenuItem_Delimiter_2";
			this.toolStripMenuItem_Delimiter_2.Size = new System.Drawing.Size(173, 6);
			//
			//ToolStripMenuItem_File_Exit
			//
			this.ToolStripMenuItem_File_Exit.Name = "ToolStripMenuItem_File_Exit";
			this.ToolStripMenuItem_File_Exit.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4));
			this.ToolStripMenuItem_File_Exit.Size = new System.Drawing.Size(176, 22);
			this.ToolStripMenuItem_File_Exit.Text = "&Exit";
			this.ToolStripMenuItem_File_Exit.Click += new System.EventHandler(this.ToolStripMenuItem_File_Exit_Click);
			//
			//statusStrip_Main
			//
			this.statusStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripProgressBar_Load,
				this.toolStripStatusLabel_Info,
				this.toolStripStatusLabel_CitectIniFile,
				this.toolStripStatusLabel_Statistics,
				this.toolStripStatusLabel_CitectStatus});
			this.statusStrip_Main.Location = new System.Drawing.Point(0, 683);
			this.statusStrip_Main.Name = "statusStrip_Main";
			this.statusStrip_Main.Size = new System.Drawing.Size(1075, 22);
			this.statusStrip_Main.TabIndex = 3;
			this.statusStrip_Main.Text = "statusStrip_Main";
			//
			//toolStripProgressBar_Load
			//
			this.toolStripProgressBar_Load.Name = "toolStripProgressBar_Load";
			this.toolStripProgressBar_Load.Size = new System.Drawing.Size(100, 16);
			//
			//toolStripStatusLabel_Info
			//
			this.toolStripStatusLabel_Info.Name = "toolStripStatusLabel_Info";
			this.toolStripStatusLabel_Info.Size = new System.Drawing.Size(0, 17);
			//
			//toolStripStatusLabel_CitectIniFile
			//
			this.toolStripStatusLabel_CitectIniFile.Name = "toolStripStatusLabel_CitectIniFile";
			this.toolStripStatusLabel_CitectIniFile.Size = new System.Drawing.Size(847, 17);
			this.toolStripStatusLabel_CitectIniFile.Spring = true;
			//
			//toolStripStatusLabel_Statistics
			//
			this.toolStripStatusLabel_Statistics.Name = "toolStripStatusLabel_Statistics";
			this.toolStripStatusLabel_Statistics.Size = new System.Drawing.Size(0, 17);
			//
			//toolStripStatusLabel_CitectStatus
			//
			this.toolStripStatusLabel_CitectStatus.BackColor = System.Drawing.Color.Red;
			this.toolStripStatusLabel_CitectStatus.ForeColor = System.Drawing.Color.White;
			this.toolStripStatusLabel_CitectStatus.Name = "toolStripStatusLabel_CitectStatus";
			this.toolStripStatusLabel_CitectStatus.Size = new System.Drawing.Size(111, 17);
			this.toolStripStatusLabel_CitectStatus.Text = "Citect is disconnected";
			//
			//timer_System
			//
			this.timer_System.Enabled = true;
			this.timer_System.Tick += new System.EventHandler(this.timer_System_Tick);
			//
			//TagView_Main
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1075, 705);
			this.Controls.Add(this.statusStrip_Main);
			this.Controls.Add(this.splitContainer_Main);
			this.Controls.Add(this.menuStrip_Main);
			this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
			this.MainMenuStrip = this.menuStrip_Main;
			this.Name = "TagView_Main";
			this.Text = "TagView for Citect - (c) EvreBex AB 2012-2013";
			this.Load += new System.EventHandler(this.TagView_Main_Load);
			this.Shown += new System.EventHandler(this.TagView_Main_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TagView_Main_FormClosing);
			this.splitContainer_Main.Panel1.ResumeLayout(false);
			this.splitContainer_Main.Panel2.ResumeLayout(false);
			this.splitContainer_Main.ResumeLayout(false);
			this.splitContainer_Tags.Panel1.ResumeLayout(false);
			this.splitContainer_Tags.Panel2.ResumeLayout(false);
			this.splitContainer_Tags.ResumeLayout(false);
			this.groupBox_Tags.ResumeLayout(false);
			this.groupBox_Filter.ResumeLayout(false);
			this.groupBox_Filter.PerformLayout();
			this.splitContainer_TagOperations.Panel1.ResumeLayout(false);
			this.splitContainer_TagOperations.Panel2.ResumeLayout(false);
			this.splitContainer_TagOperations.ResumeLayout(false);
			this.groupBox_MultipleTags.ResumeLayout(false);
			this.contextMenuStrip_Tab.ResumeLayout(false);
			this.groupBox_SingleTag.ResumeLayout(false);
			this.groupBox_SingleTag.PerformLayout();
			this.menuStrip_Main.ResumeLayout(false);
			this.menuStrip_Main.PerformLayout();
			this.statusStrip_Main.ResumeLayout(false);
			this.statusStrip_Main.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
