/*
 * Checks the project-database side of the main window against the sample configuration. It covers
 * choosing an ini through the real file dialog, the project tree built from it, loading of
 * variable tags and page tag lists on double-click, wildcard search over the selected tree scope,
 * column sorting, column widths kept across starts, and drag and drop from the tree and the result
 * list. Saved settings are read back from the current-user registry key the window writes to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TagView.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// This is the registry key the window stores its settings under; tests read it directly to
        /// see what a close or an ini choice saved.
        /// </summary>
        const string Key = "HKEY_CURRENT_USER\\Software\\EvreBex\\TagView";

        /// <summary>
        /// The child texts are sorted, so assertions don't depend on the order in which nodes were
        /// added.
        /// </summary>
        static string[] Texts(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t).ToArray();
        }

        /// <summary>
        /// Each call writes an ini with a unique name in the temp folder, so tests never share a
        /// file.
        /// </summary>
        static string TempIni(string text)
        {
            string ini = Path.Combine(Path.GetTempPath(), "TagView_" + Guid.NewGuid().ToString("N") + ".INI");
            File.WriteAllText(ini, text);
            return ini;
        }

        [Fact]
        public void SelectCitectIni_ShowsProjectsAndIsLoadedAtNextStart()
        {
            TagView_Main form = Ui.Start();
            try
            {
                // The file dialog is driven through its controls. Each of six passes widens the
                // collected set by one level of children, then the first editable plain ComboBox
                // gets the ini path and the button reading Open, once its mnemonic ampersand is
                // removed, is clicked.
                Ui.Dismiss(Ui.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_File_SelectCitectINI").PerformClick, dlg =>
                {
                    IEnumerable<Control> all = new[] { dlg };
                    for (int i = 0; i < 6; i++) all = all.Concat(all.SelectMany(c => c.Controls.Cast<Control>())).Distinct();
                    all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = Ui.SampleIni;
                    all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                });
                // The tree root is the full path of the ini's USER folder, and its children are
                // the project folders in the order asserted below.
                string user = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Ui.SampleIni), "user"));
                Assert.Equal(user, form.treeView_ProjectsAndTags.Nodes[0].Text);
                Assert.Equal(new[] { "Archive", "Boiler", "Water" },
                    form.treeView_ProjectsAndTags.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(new[] { "Pages", "Variable Tags" }, Texts(Ui.Node(form, "Water")));
                // The chosen path is shown in the status bar and saved in the registry.
                Assert.Equal(Ui.SampleIni, Ui.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel_CitectIniFile").Text);
                Assert.Equal(Ui.SampleIni, Registry.GetValue(Key, "CitectIniFile", ""));
            }
            finally { form.Close(); }

            // Ui.Start(false) gives a window whose tree already holds the three projects, while
            // the following Ui.Start() gives an empty tree, so whether the saved path is used
            // depends on that start argument.
            TagView_Main next = Ui.Start(false);
            Assert.Equal(3, next.treeView_ProjectsAndTags.Nodes[0].Nodes.Count);
            next.Close();
            next = Ui.Start();
            Assert.Empty(next.treeView_ProjectsAndTags.Nodes);
            next.Close();
        }

        [Fact]
        public void IniWithoutBinOrDB3Utils_WarnsAndLeavesTreeEmpty()
        {
            TagView_Main form = Ui.Start();
            try
            {
                // The database library gets loaded neither for an ini without a BIN key nor for
                // one whose BIN is the temp folder; each load raises exactly one dialog with this
                // message.
                string noBin = TempIni("[CTEDIT]\r\nUSER=" + Path.GetTempPath() + "\r\n");
                string emptyBin = TempIni("[CTEDIT]\r\nBIN=" + Path.GetTempPath() + "\r\nUSER=" + Path.GetTempPath() + "\r\n");
                Assert.Equal(new[] { "Failed to load DB3Utils.DLL" }, Ui.Load(form, noBin));
                Assert.Equal(new[] { "Failed to load DB3Utils.DLL" }, Ui.Load(form, emptyBin));
                // A failed load leaves the tree with no root node at all.
                Assert.Empty(form.treeView_ProjectsAndTags.Nodes);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void DoubleClickPages_LoadsCappedVariableTagsAndPageLookupTags()
        {
            TagView_Main form = Ui.Start();
            try
            {
                Ui.Load(form, Ui.SampleIni);
                // Double-clicking Pages also loads the project's variable tags, capped at ten, and
                // the only dialog raised is the warning about that cap.
                List<string> dialogs = Ui.DoubleClick(form, Ui.Node(form, "Water", "Pages"));

                Assert.Equal(new[] { "Number of tags exceeded 10.\r\n\r\nMultiple tags may be missing." }, dialogs);
                TreeNode variables = Ui.Node(form, "Water", "Variable Tags");
                // Exactly ten names are loaded, the cap named in the warning.
                Assert.Equal(new[] { "Flow_In", "Flow_Out", "Level_Tank1", "Level_Tank2", "Pump1_Run", "Pump1_Speed",
                    "Pump2_Run", "Pump2_Speed", "Valve1", "Valve2" }, Texts(variables));
                // A tooltip holds one tab-aligned line per field with Name first and Format and
                // Comment last; an empty Format still keeps its line.
                Assert.StartsWith("Name:\t\tPump1_Speed\r\nType:\t\tINT\r\nUnit:\t\tPLC1\r\nAddr:\t\tD100",
                    variables.Nodes.Cast<TreeNode>().Single(n => n.Text == "Pump1_Speed").ToolTipText);
                Assert.EndsWith("Format:\t\t\r\nComment:\tPump 1 running",
                    variables.Nodes.Cast<TreeNode>().Single(n => n.Text == "Pump1_Run").ToolTipText);

                // Pages gets one child per page, and each child lists the loaded tags that page
                // references.
                Assert.Equal(new[] { "Overview", "Pumps" }, Texts(Ui.Node(form, "Water", "Pages")));
                // Formats and subitems dropped, unloaded and unknown names left out, no duplicates
                Assert.Equal(new[] { "Flow_In", "Level_Tank1", "Level_Tank2", "Pump1_Speed" }, Texts(Ui.Node(form, "Water", "Pages", "Overview")));
                Assert.Equal(new[] { "Pump2_Run", "Pump2_Speed", "Valve2" }, Texts(Ui.Node(form, "Water", "Pages", "Pumps")));

                // Under the cap no warning, fields the file lacks are empty; a project folder without Variable.dbf loads nothing
                Assert.Empty(Ui.DoubleClick(form, Ui.Node(form, "Boiler", "Variable Tags")));
                Assert.Equal(3, Ui.Node(form, "Boiler", "Variable Tags").Nodes.Count);
                Assert.EndsWith("Eng_Units:\tdegC\r\nFormat:\t\t\r\nComment:\t", Ui.Node(form, "Boiler", "Variable Tags", "Boiler_Temp").ToolTipText);
                Assert.Empty(Ui.DoubleClick(form, Ui.Node(form, "Archive", "Pages")));
                Assert.Empty(Ui.Node(form, "Archive", "Variable Tags").Nodes);
                Assert.Empty(Ui.Node(form, "Archive", "Pages").Nodes);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void FindTags_ListsMatchesOfSelectedScope_AndSortsByColumn()
        {
            TagView_Main form = Ui.Start();
            try
            {
                var button = Ui.Field<Button>(form, "button_ApplyFilter");
                var filter = Ui.Field<TextBox>(form, "textBox_Filter");
                var list = Ui.Field<ListView>(form, "listView_Filter");
                Ui.Load(form, Ui.SampleIni);
                // The apply button stays disabled until a tree node is selected, and find asserts
                // it is enabled after each selection.
                Assert.False(button.Enabled);
                Func<TreeNode, string, string[]> find = (node, patterns) =>
                {
                    form.treeView_ProjectsAndTags.SelectedNode = node;
                    Assert.True(button.Enabled);
                    filter.Text = patterns;
                    // Pressing Enter, a carriage-return key press, in the filter box runs the
                    // search.
                    Ui.Dismiss(() => Ui.Call(form, "textBox_Filter_KeyPress", filter, new KeyPressEventArgs('\r')));
                    return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                };

                // From the root every project is searched, with comma-separated patterns matched
                // without regard to case: ?alve1 takes Valve1 but not Valve2, and *temp takes
                // Boiler_Temp. No tags node was expanded in this test, so the search doesn't rely
                // on loaded tree nodes.
                Assert.Equal(new[] { "Boiler_Temp", "Pump1_Run", "Pump1_Speed", "Pump2_Run", "Pump2_Speed", "Valve1" },
                    find(form.treeView_ProjectsAndTags.Nodes[0], "Pump*,?alve1,*temp").OrderBy(t => t));
                // A result row holds the tag's fields in columns, with name, type, unit and
                // address first and the comment eleventh.
                Assert.Equal(new[] { "Pump1_Speed", "INT", "PLC1", "D100", "0", "32000", "0", "1500", "rpm", "###.#", "Pump 1 speed" },
                    list.Items.Cast<ListViewItem>().First(i => i.Text == "Pump1_Speed").SubItems.Cast<ListViewItem.ListViewSubItem>().Take(11).Select(x => x.Text));
                // The selected node sets the scope: a project searches its own tags, Variable Tags
                // its tags, a tag node its siblings, Pages the tags of all pages together, one
                // page its own tags, and a tag under a page that page's tags.
                Assert.Equal(new[] { "Boiler_Pressure", "Boiler_Temp", "Burner_On" }, find(Ui.Node(form, "Boiler"), "*").OrderBy(t => t));
                Assert.Equal(new[] { "Level_Tank1", "Level_Tank2" }, find(Ui.Node(form, "Water", "Variable Tags"), "level*").OrderBy(t => t));
                Assert.Equal(new[] { "Valve1", "Valve2" }, find(Ui.Node(form, "Water", "Variable Tags", "Valve1"), "Valve?").OrderBy(t => t));
                Assert.Equal(new[] { "Flow_In", "Level_Tank1", "Level_Tank2", "Pump1_Speed", "Pump2_Run", "Pump2_Speed", "Valve2" },
                    find(Ui.Node(form, "Water", "Pages"), "*").OrderBy(t => t));
                Assert.Equal(new[] { "Pump2_Run", "Pump2_Speed", "Valve2" }, find(Ui.Node(form, "Water", "Pages", "Pumps"), "*").OrderBy(t => t));
                Assert.Equal(new[] { "Level_Tank1", "Level_Tank2" }, find(Ui.Node(form, "Water", "Pages", "Overview", "Flow_In"), "L*").OrderBy(t => t));

                find(Ui.Node(form, "Water", "Variable Tags"), "*");
                // Clicking column 3 sorts by address ascending, D100 first and M22 last; a second
                // click on the same column reverses the order, putting M22 at index 0 and D100 at
                // index 9.
                Ui.Call(form, "listView_Filter_ColumnClick", list, new ColumnClickEventArgs(3));
                Assert.Equal(new[] { "D100", "D102", "D200", "D202", "D210", "D212", "M10", "M11", "M20", "M22" },
                    list.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text));
                Ui.Call(form, "listView_Filter_ColumnClick", list, new ColumnClickEventArgs(3));
                Assert.Equal("M22", list.Items[0].SubItems[3].Text);
                Assert.Equal("D100", list.Items[9].SubItems[3].Text);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void ColumnWidthsChangedAfterLoad_AreUsedAtNextStart()
        {
            TagView_Main form = Ui.Start();
            // Widths changed after start-up are saved on close under names built from the list and
            // the column index, here ColumnWidth_Filter_2 and ColumnWidth_Scan_1, and the next
            // start applies them.
            Ui.Field<ListView>(form, "listView_Filter").Columns[2].Width = 123;
            form.TagTabs[0].listView_Scan.Columns[1].Width = 145;
            form.Close();
            Assert.Equal(123, Registry.GetValue(Key, "ColumnWidth_Filter_2", 0));
            Assert.Equal(145, Registry.GetValue(Key, "ColumnWidth_Scan_1", 0));

            form = Ui.Start();
            Assert.Equal(123, Ui.Field<ListView>(form, "listView_Filter").Columns[2].Width);
            Assert.Equal(145, form.TagTabs[0].listView_Scan.Columns[1].Width);
            form.Close();
        }

        [Fact]
        public void DragVariableTags_OntoTagNameBoxAndTagTab()
        {
            TagView_Main form = Ui.Start();
            try
            {
                Ui.Load(form, Ui.SampleIni);
                Ui.DoubleClick(form, Ui.Node(form, "Water", "Pages"));
                TreeView tree = form.treeView_ProjectsAndTags;
                var name = Ui.Field<TextBox>(form, "textBox_TagName");
                cTagTab tab = form.TagTabs[0];
                // dragNode starts a drag from a tree node through the tree's ItemDrag handler and
                // hands it to the target's named DragEnter and DragDrop handlers, returning the
                // drop effect the test asserts on.
                Func<TreeNode, object, string, DragDropEffects> dragNode = (node, target, handler) => Ui.DragDrop(tree,
                    () => Ui.Call(form, "treeView_ProjectsAndTags_ItemDrag", tree, new ItemDragEventArgs(MouseButtons.Left, node)),
                    target, handler + "_DragEnter", handler + "_DragDrop");

                // Only variable-tag nodes are accepted: a tag gives Copy and fills the name box,
                // while a page node or a project node gives None and changes nothing.
                Assert.Equal(DragDropEffects.Copy, dragNode(Ui.Node(form, "Water", "Variable Tags", "Valve1"), form, "textBox_TagName"));
                Assert.Equal("Valve1", name.Text);
                Assert.Equal(DragDropEffects.None, dragNode(Ui.Node(form, "Water", "Pages", "Pumps"), form, "textBox_TagName"));
                Assert.Equal(DragDropEffects.None, dragNode(Ui.Node(form, "Water"), tab, "listView_Scan"));
                Assert.Equal("Valve1", name.Text);

                // A tag node that sits under a page is accepted as well and adds Valve2 to the
                // tab.
                dragNode(Ui.Node(form, "Water", "Pages", "Pumps", "Valve2"), tab, "listView_Scan");
                var list = Ui.Field<ListView>(form, "listView_Filter");
                form.treeView_ProjectsAndTags.SelectedNode = Ui.Node(form, "Water", "Variable Tags");
                Ui.Field<TextBox>(form, "textBox_Filter").Text = "Pump?_Speed";
                Ui.Call(form, "button_ApplyFilter_Click", null, EventArgs.Empty);
                // Both filter results are selected, so a drag started from the first row carries
                // every selected row.
                foreach (ListViewItem item in list.Items) item.Selected = true;
                Func<object, string, DragDropEffects> dragRows = (target, handler) => Ui.DragDrop(list,
                    () => Ui.Call(form, "listView_Filter_ItemDrag", list, new ItemDragEventArgs(MouseButtons.Left, list.Items[0])),
                    target, handler + "_DragEnter", handler + "_DragDrop");
                dragRows(tab, "listView_Scan");
                Assert.Equal(new[] { "Pump1_Speed", "Pump2_Speed", "Valve2" },
                    tab.listView_Scan.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                // Newly dropped rows show (not read) until a read runs.
                Assert.All(tab.listView_Scan.Items.Cast<ListViewItem>(), i => Assert.Equal("(not read)", i.SubItems[1].Text));
                dragRows(form, "textBox_TagName");
                // Dropping several rows onto the name box leaves one Pump name in it, and the test
                // doesn't fix which one.
                Assert.StartsWith("Pump", name.Text);
                // A drag with no target ends without a drop, and the tree drag after it must still
                // fill the name box.
                dragRows(null, null);
                dragNode(Ui.Node(form, "Water", "Variable Tags", "Valve1"), form, "textBox_TagName");
                Assert.Equal("Valve1", name.Text);
            }
            finally { form.Close(); }
        }
    }
}
