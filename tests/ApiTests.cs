/*
 * Drives the main window and the API wrapper against the sample configuration to check the runtime
 * link end to end. It covers the online status bar, single-tag read and write, read-now and cyclic
 * scanning in a tag tab, the failure text each read path leaves in a row, and how the wrapper
 * behaves around initialize, close and uninitialize. Several tests load the sample ini and expand
 * Water's variable tags so that tree nodes carry tag objects, then put those tags into the first
 * tab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TagView.Tests
{
    public class ApiTests
    {
        /// <summary>
        /// Double-clicking Variable Tags is what fills that node with tag children, and Tag below
        /// relies on those children existing.
        /// </summary>
        static TagView_Main StartWithSample()
        {
            TagView_Main form = Ui.Start();
            Ui.Load(form, Ui.SampleIni);
            Ui.DoubleClick(form, Ui.Node(form, "Water", "Variable Tags"));
            return form;
        }

        /// <summary>
        /// Each loaded tag node carries a cNodeTag in its Tag property, and the variable tag record
        /// is taken from it.
        /// </summary>
        static cVariableDbfTag Tag(TagView_Main form, string name)
        {
            return ((cNodeTag)Ui.Node(form, "Water", "Variable Tags", name).Tag).VariableDbfTag;
        }

        /// <summary>
        /// Calls the main window's timer handler directly, once per tick, so status updates happen
        /// without a real timer running.
        /// </summary>
        static void Tick(TagView_Main form, int ticks)
        {
            for (int i = 0; i < ticks; i++) Ui.Call(form, "timer_System_Tick", null, EventArgs.Empty);
        }

        /// <summary>
        /// Searches only the top-level items of the tab's context menu by Name; an unknown name
        /// makes the [0] index throw.
        /// </summary>
        static ToolStripMenuItem Item(cTagTab tab, string name)
        {
            return (ToolStripMenuItem)tab.MenuStrip_Tags.Items.Find(name, false)[0];
        }

        /// <summary>
        /// Flattens each scan row to name=value/imageIndex, e.g. Pump1_Speed=42/6, so a whole tab
        /// is compared in one assertion; in these tests rows that read a value show 6 and failed
        /// rows show 5.
        /// </summary>
        static string[] Values(cTagTab tab)
        {
            return tab.listView_Scan.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text + "/" + i.ImageIndex).ToArray();
        }

        /// <summary>
        /// Rows go into the first tab through its private AddItemToScanList, without any drag and
        /// drop.
        /// </summary>
        static cTagTab TabWithRows(TagView_Main form, params cVariableDbfTag[] tags)
        {
            cTagTab tab = form.TagTabs[0];
            foreach (cVariableDbfTag tag in tags) Ui.Call(tab, "AddItemToScanList", tag);
            return tab;
        }

        [Fact]
        public void OnlineStatus_TurnsGreenWithRuntime_StaysRedWithoutCtAPI()
        {
            TagView_Main form = Ui.Start();
            var status = Ui.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel_CitectStatus");
            try
            {
                Ui.Load(form, Ui.SampleIni);
                // With the sample runtime reachable, the status label must turn green and report
                // running.
                Tick(form, 20);
                Assert.Equal("Citect is Running", status.Text);
                Assert.Equal(Color.LightGreen, status.BackColor);

                // A new GUID-named folder holds only a copy of the database library and a
                // generated ini whose BIN is that folder and whose USER is the sample user folder,
                // so projects still load but no API library sits in BIN.
                string bin = Path.Combine(Path.GetTempPath(), "TagView_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(bin);
                File.Copy(Path.Combine(Path.GetDirectoryName(Ui.SampleIni), "bin", "DB3Utils.dll"), Path.Combine(bin, "DB3Utils.dll"));
                string ini = Path.Combine(bin, "Citect.INI");
                File.WriteAllText(ini, "[CTEDIT]\r\nBIN=" + bin + "\r\nUSER=" + Path.GetDirectoryName(Ui.SampleIni) + "/user\r\n");
                Ui.Load(form, ini);
                Tick(form, 20);
                // The tree still lists the sample's three projects while the status is red, so the
                // database side loaded and only the online check failed.
                Assert.Equal("Citect is disconnected", status.Text);
                Assert.Equal(Color.Red, status.BackColor);
                Assert.Equal(3, form.treeView_ProjectsAndTags.Nodes[0].Nodes.Count);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void SingleTag_WriteThenReadBack_ButtonsNeedNameValueAndOpenApi()
        {
            TagView_Main form = Ui.Start();
            var name = Ui.Field<TextBox>(form, "textBox_TagName");
            var value = Ui.Field<TextBox>(form, "textBox_Value");
            var read = Ui.Field<Button>(form, "button_TagRead");
            var write = Ui.Field<Button>(form, "button_TagWrite");
            try
            {
                name.Text = "Pump1_Speed";
                value.Text = "1";
                // Before any ini is loaded both buttons stay disabled even with a name and a value
                // typed in.
                Assert.False(read.Enabled);
                Assert.False(write.Enabled);

                Ui.Load(form, Ui.SampleIni);
                value.Text = "";
                Assert.True(read.Enabled);
                // Read needs only a tag name; write needs a name and a non-empty value as well.
                Assert.False(write.Enabled);
                value.Text = "1234";
                Assert.True(write.Enabled);
                // Writing 1234, clearing the box and reading back shows that the value went
                // through the API rather than staying in the text box.
                write.PerformClick();
                value.Text = "";
                read.PerformClick();
                Assert.Equal("1234", value.Text);

                name.Text = "Valve1";
                read.PerformClick();
                // Reading a tag whose tag read fails empties the value box instead of keeping
                // 1234.
                Assert.Equal("", value.Text);
                name.Text = "";
                // Clearing the name disables Read again, so its state is re-evaluated when the
                // name changes.
                Assert.False(read.Enabled);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void TagTabReadNow_FillsValueColumnOfSelectedRows()
        {
            TagView_Main form = StartWithSample();
            try
            {
                cTagTab tab = TabWithRows(form, Tag(form, "Pump1_Speed"), Tag(form, "Valve1"));
                // The value is written straight through the window's API object, so read-now has a
                // known number to show.
                form.CitectAPI.TagWrite("Pump1_Speed", "42");
                foreach (ListViewItem row in tab.listView_Scan.Items) row.Selected = false;
                // The Opening handler is called directly to re-evaluate the read-now items; with
                // no row selected both must be disabled.
                Ui.Call(tab, "MenuStrip_Tags_Opening", tab.MenuStrip_Tags, new CancelEventArgs());
                Assert.False(Item(tab, "MenuStrip_ReadNowUsingTagRead").Enabled);
                Assert.False(Item(tab, "MenuStrip_ReadNowUsingListRead").Enabled);
                foreach (ListViewItem row in tab.listView_Scan.Items) row.Selected = true;
                Ui.Call(tab, "MenuStrip_Tags_Opening", tab.MenuStrip_Tags, new CancelEventArgs());
                Assert.True(Item(tab, "MenuStrip_ReadNowUsingTagRead").Enabled);

                Item(tab, "MenuStrip_ReadNowUsingTagRead").PerformClick();
                // A tag read shows the value for Pump1_Speed and marks Valve1 with the text
                // (failed).
                Assert.Equal(new[] { "Pump1_Speed=42/6", "Valve1=(failed)/5" }, Values(tab));
                form.CitectAPI.TagWrite("Pump1_Speed", "43");
                Item(tab, "MenuStrip_ReadNowUsingListRead").PerformClick();
                // A list read over the same rows gives the new 43 but marks Valve1 (get data
                // failed), so each read path leaves its own failure text.
                Assert.Equal(new[] { "Pump1_Speed=43/6", "Valve1=(get data failed)/5" }, Values(tab));
            }
            finally { form.Close(); }
        }

        [Fact]
        public void CyclicScanning_ListReadAndTagRead_AtTheChosenInterval()
        {
            TagView_Main form = StartWithSample();
            try
            {
                cTagTab tab = TabWithRows(form, Tag(form, "Pump1_Speed"), Tag(form, "Valve1"));
                var statistics = form.toolStripStatusLabel_Statistics;
                var scanList = Item(tab, "MenuStrip_ScanAllUsingListRead");
                var scanTag = Item(tab, "MenuStrip_ScanAllUsingTagRead");
                var intervals = Item(tab, "MenuStrip_ScanInterval").DropDownItems.Cast<ToolStripMenuItem>().ToList();
                // A new tab defaults to 60 s, checked in the interval submenu and held as 60000 ms
                // in ScanInterval.
                Assert.Equal(new[] { "60 s" }, intervals.Where(i => i.Checked).Select(i => i.Text));
                Assert.Equal(60000, tab.ScanInterval);
                form.CitectAPI.TagWrite("Pump1_Speed", "1");

                // Starting a list scan reads at once, so the values and the statistics line are
                // filled before any ScanTick.
                scanList.PerformClick();
                Assert.True(scanList.Checked);
                Assert.Equal(new[] { "Pump1_Speed=1/6", "Valve1=(get data failed)/5" }, Values(tab));
                Assert.Equal("List scans:1, Succeeded Tags:1, Failed Tags:1", statistics.Text);
                form.CitectAPI.TagWrite("Pump1_Speed", "2");
                form.CitectAPI.TagWrite("Valve1", "ON");
                // ScanTick takes elapsed milliseconds: 59900 stays below the 60000 ms interval and
                // Pump1_Speed still shows 1, while the next 100 ms reaches 60000 and the scan
                // reads 2 and ON.
                tab.ScanTick(59900);
                Assert.Equal("Pump1_Speed=1/6", Values(tab)[0]);
                tab.ScanTick(100);
                Assert.Equal(new[] { "Pump1_Speed=2/6", "Valve1=ON/6" }, Values(tab));
                // The scan count adds up (1 then 2) while the tag counts show only the latest
                // scan: 1 succeeded and 1 failed first, then 2 and 0.
                Assert.Equal("List scans:2, Succeeded Tags:2, Failed Tags:0", statistics.Text);

                scanTag.PerformClick();
                // Switching to tag read leaves the tab with list handle 0, and the two scan modes
                // are exclusive checks.
                Assert.Equal(0, tab.hCyclicallyReadTagList);
                Assert.True(scanTag.Checked);
                Assert.False(scanList.Checked);
                intervals.Single(i => i.Text == "1 s").PerformClick();
                Assert.Equal(new[] { "1 s" }, intervals.Where(i => i.Checked).Select(i => i.Text));
                form.CitectAPI.TagWrite("Pump1_Speed", "3");
                // At a 1 s interval three 250 ms ticks total 750 ms and leave the old value 2; the
                // fourth brings the total to 1000 ms and reads 3.
                for (int i = 0; i < 3; i++) tab.ScanTick(250);
                Assert.Equal("Pump1_Speed=2/6", Values(tab)[0]);
                tab.ScanTick(250);
                Assert.Equal("Pump1_Speed=3/6", Values(tab)[0]);
                // The scan counter reads 4, two more than after the last list scan.
                Assert.Equal("List scans:4, Succeeded Tags:2, Failed Tags:0", statistics.Text);

                // Clicking the checked tag-read item again turns scanning off, so after a full
                // interval the row still holds 3.
                scanTag.PerformClick();
                Assert.False(scanTag.Checked);
                form.CitectAPI.TagWrite("Pump1_Speed", "4");
                tab.ScanTick(1000);
                Assert.Equal("Pump1_Speed=3/6", Values(tab)[0]);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void FailedListRead_MarksEveryRowFailed()
        {
            TagView_Main form = Ui.Start();
            try
            {
                // The tags are built from bare names in a window with no ini loaded, so the list
                // read itself fails and every row gets (read failed), unlike (get data failed) for
                // one tag after a list read that succeeded.
                cTagTab tab = TabWithRows(form, new cVariableDbfTag("Pump1_Speed"), new cVariableDbfTag("Valve1"));
                Item(tab, "MenuStrip_ScanAllUsingListRead").PerformClick();
                Assert.Equal(new[] { "Pump1_Speed=(read failed)/5", "Valve1=(read failed)/5" }, Values(tab));
                Assert.Equal("List scans:1, Succeeded Tags:0, Failed Tags:2", form.toolStripStatusLabel_Statistics.Text);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void ClosingWindow_ClosesConnectionAndFreesBothLibraries()
        {
            TagView_Main form = StartWithSample();
            // The window is online before closing, so the zero handles afterwards show that
            // closing released both the API library and the database library.
            Assert.True(form.CitectAPI.IsCitectOnline());
            form.Close();
            Assert.Equal(IntPtr.Zero, form.CitectAPI.hCtAPIDLL);
            Assert.Equal(IntPtr.Zero, Ui.Field<IntPtr>(form.CitectDatabase, "hDB3Utils"));
            Assert.False(form.CitectAPI.IsCitectOnline());
        }

        [Fact]
        public void ApiCalls_FailBeforeInitializeAfterUninitializeAndOnZeroHandles()
        {
            // A wrapper that was never initialized fails each call tried here: false from the bool
            // calls and 0 from ListNew.
            var api = new cCitectAPI();
            string value = "old";
            Assert.False(api.TagRead("Pump1_Speed", ref value));
            Assert.False(api.TagWrite("Pump1_Speed", "1"));
            Assert.Equal(0, api.ListNew());
            Assert.False(api.IsCitectOnline());

            Assert.True(api.Initialize(Ui.SampleIni));
            // Even after a successful Initialize this CiCode call returns false and replaces the
            // caller's value with an empty string.
            Assert.False(api.CiCode("Shutdown()", ref value));
            Assert.Equal("", value);
            // Handle 0 is rejected by every list call here, and ListAdd gives 0, the same failure
            // result ListNew uses.
            Assert.False(api.ListFree(0));
            Assert.Equal(0, api.ListAdd(0, "Pump1_Speed"));
            Assert.False(api.ListRead(0));
            Assert.False(api.ListDelete(0));
            Assert.False(api.ListWrite(0, "1"));
            Assert.False(api.ListData(0, ref value));

            // In a full round trip ListWrite goes through the tag handle, ListRead refreshes the
            // whole list, and ListData then returns the written 7.
            int list = api.ListNew();
            int tag = api.ListAdd(list, "Pump1_Speed");
            Assert.True(api.ListWrite(tag, "7"));
            Assert.True(api.ListRead(list));
            Assert.True(api.ListData(tag, ref value));
            Assert.Equal("7", value);
            // After the tag is deleted ListData fails, and after the list is freed ListRead fails,
            // so stale handles are refused.
            Assert.True(api.ListDelete(tag));
            Assert.False(api.ListData(tag, ref value));
            Assert.True(api.ListFree(list));
            Assert.False(api.ListRead(list));

            // Close succeeds only once, and Uninitialize returns the wrapper to its
            // never-initialized behaviour.
            Assert.True(api.Close());
            Assert.False(api.IsOpen());
            Assert.False(api.Close());
            api.Uninitialize();
            Assert.False(api.TagRead("Pump1_Speed", ref value));
            Assert.Equal(0, api.ListNew());
            Assert.False(api.IsCitectOnline());
        }
    }
}
