/*
 * Covers start-up through Main with its switch, the wildcard matcher applied to comma-separated
 * pattern lists, adding, removing and renaming tabs from the tab menu, and the About and Exit
 * items of the File menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TagView.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void Main_WithSwitch_OpensWindowBehindLicenceNotice()
        {
            // The entry class is reached by reflection, and its static flag is reset first so the
            // assertion below shows that Main set it from the switch.
            Type program = typeof(TagView_Main).Assembly.GetType("TagView.TagView");
            FieldInfo flag = program.GetField("bDontLoadCitectIniFileAtStartup");
            flag.SetValue(null, false);
            var tabs = new List<string>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            // Main is invoked synchronously, so a 50 ms timer closes each main window that has
            // finished loading and wasn't open before, recording its tab titles first.
            var closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                foreach (TagView_Main f in Application.OpenForms.OfType<TagView_Main>().Where(f => f.HasBeenLoaded && !before.Contains(f)).ToList())
                {
                    tabs.AddRange(f.tabControl_Scan.TabPages.Cast<TabPage>().Select(p => p.Text));
                    f.Close();
                }
            };
            closer.Start();
            List<string> dialogs = Ui.Dismiss(() =>
                program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { "-ignorestoredinifile" } }));
            closer.Stop();

            Assert.True((bool)flag.GetValue(null));
            // The start-up notice must mention the ten-tag demo mode, and the window must open
            // with one tab named Tags.
            Assert.Contains(dialogs, d => d.Contains("10 tag demo mode"));
            Assert.Equal(new[] { "Tags" }, tabs);
        }

        [Fact]
        public void MatchStringArray_FollowsWildcardRules()
        {
            // The result is the length of the matching pattern, or -1 if nothing matches: * gives
            // 1 and pump*D gives 6. A pattern must cover the whole name, so Pump*Spee, ?Valve1,
            // and Valve? against Valve12 fail, and Pump**? fails on Pump because ? needs one more
            // character.
            Assert.Equal(1, cHelper.MatchStringArray("Pump1_Speed", "*"));
            Assert.Equal(1, cHelper.MatchStringArray("", "*"));
            Assert.Equal(6, cHelper.MatchStringArray("Pump1_Speed", "pump*D"));
            Assert.Equal(-1, cHelper.MatchStringArray("Pump1_Speed", "Pump*Spee"));
            Assert.Equal(6, cHelper.MatchStringArray("Valve1", "?ALVE1"));
            Assert.Equal(-1, cHelper.MatchStringArray("Valve1", "?Valve1"));
            Assert.Equal(-1, cHelper.MatchStringArray("Valve12", "Valve?"));
            Assert.Equal(5, cHelper.MatchStringArray("Speed_Feed", "*e?d*"));
            Assert.Equal(-1, cHelper.MatchStringArray("Pump", "Pump**?"));
        }

        [Fact]
        public void MatchStringArray_GivesLongestMatchingPatternOfList()
        {
            // With several patterns the longest match wins: P* and Pump1_* both match and Pump1_*
            // gives 7, while an empty list gives -1.
            Assert.Equal(7, cHelper.MatchStringArray("Pump1_Speed", "Valve*,P*,Pump1_*"));
            Assert.Equal(-1, cHelper.MatchStringArray("Pump1_Speed", "Valve*,Motor?"));
            Assert.Equal(-1, cHelper.MatchStringArray("Pump1_Speed", ""));
        }

        [Fact]
        public void TabMenu_AddsRemovesAndRenamesTabs()
        {
            TagView_Main form = Ui.Start();
            try
            {
                Ui.Field<ToolStripMenuItem>(form, "addNewTabToolStripMenuItem").PerformClick();
                Assert.Equal(2, form.tabControl_Scan.TabPages.Count);
                Assert.Equal(2, form.TagTabs.Count);

                var remove = Ui.Field<ToolStripMenuItem>(form, "TabToolStripMenuItem_Remove");
                // Remove is clicked twice after one tab was added, yet one tab remains, so the
                // last tab is kept.
                remove.PerformClick();
                remove.PerformClick();
                Assert.Single(form.TagTabs);
                Assert.Single(form.tabControl_Scan.TabPages);

                var rename = Ui.Field<ToolStripMenuItem>(form, "TabToolStripMenuItem_Rename");
                // Accepting the rename dialog sets the selected tab's title, and cancelling leaves
                // it unchanged.
                Ui.Dismiss(rename.PerformClick, dlg =>
                {
                    dlg.Controls.OfType<TextBox>().Single().Text = "Pumps";
                    ((Button)dlg.AcceptButton).PerformClick();
                });
                Assert.Equal("Pumps", form.tabControl_Scan.SelectedTab.Text);
                Ui.Dismiss(rename.PerformClick, dlg =>
                {
                    dlg.Controls.OfType<TextBox>().Single().Text = "Valves";
                    ((Button)dlg.CancelButton).PerformClick();
                });
                Assert.Equal("Pumps", form.tabControl_Scan.SelectedTab.Text);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void FileMenu_AboutOpensAndCloses_ExitClosesWindow()
        {
            TagView_Main form = Ui.Start();
            var about = new List<string>();
            Ui.Dismiss(Ui.Field<ToolStripMenuItem>(form, "toolStripMenuItem_About").PerformClick, dlg =>
            {
                Assert.IsType<TagView_Info>(dlg);
                about.AddRange(dlg.Controls.OfType<Label>().Select(l => l.Text));
                ((Button)dlg.AcceptButton).PerformClick();
            });
            Assert.Contains("TagView", about);
            Assert.Contains("Version " + typeof(TagView_Main).Assembly.GetName().Version, about);
            // One of the About labels must be the ending of the main window's title.
            Assert.Contains(about, t => form.Text.EndsWith(t));

            bool closing = false;
            form.FormClosing += (s, e) => closing = true;
            Ui.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_File_Exit").PerformClick();
            // Exit raises FormClosing and leaves the window disposed.
            Assert.True(closing);
            Assert.True(form.IsDisposed);
        }
    }
}
