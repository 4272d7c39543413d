using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TagView.Tests
{
    /// <summary>
    /// Drives the program's forms from a test: shows the main window behind the licence check and
    /// answers the modal dialogs that open meanwhile, as a user would.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Runs the action while a timer answers each modal dialog that opens: the answer, when
        /// given, acts on the dialog (else it is cancelled). Returns the dialogs' texts.
        /// </summary>
        public static List<string> Dismiss(Action action, Action<Form> answer = null)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    seen.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    if (answer != null) answer(f); else f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>
        /// Opens the main window as Main does, by default with the stored Citect.INI ignored, and waits for
        /// Shown (the licence notice, dismissed) to finish.
        /// </summary>
        public static TagView_Main Start(bool ignoreStoredIniFile = true)
        {
            typeof(TagView_Main).Assembly.GetType("TagView.TagView")
                .GetField("bDontLoadCitectIniFileAtStartup").SetValue(null, ignoreStoredIniFile);
            var form = new TagView_Main();
            Dismiss(() =>
            {
                form.Show();
                for (int i = 0; i < 1000 && !form.HasBeenLoaded; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            });
            Assert.True(form.HasBeenLoaded);
            return form;
        }

        /// <summary>The sample installation that make builds (stubs/build/Citect.INI).</summary>
        public static readonly string SampleIni = System.IO.Path.GetFullPath(System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(typeof(Ui).Assembly.Location), "../../../../stubs/build/Citect.INI"));

        /// <summary>Loads a Citect.INI as File > "Select Citect.INI..." does after the dialog.</summary>
        public static List<string> Load(TagView_Main form, string ini)
        {
            return Dismiss(() => Call(form, "RefillTreeUsingCitectIni", ini));
        }

        /// <summary>Double-clicks a tree node; returns the dialogs that showed.</summary>
        public static List<string> DoubleClick(TagView_Main form, TreeNode node)
        {
            form.treeView_ProjectsAndTags.SelectedNode = node;
            return Dismiss(() => Call(form, "treeView_ProjectsAndTags_NodeMouseDoubleClick", form.treeView_ProjectsAndTags,
                new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0)));
        }

        public static TreeNode Node(TagView_Main form, params string[] path)
        {
            TreeNode node = form.treeView_ProjectsAndTags.Nodes[0];
            foreach (string text in path)
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
            return node;
        }

        /// <summary>
        /// Starts a drag as the source's ItemDrag handler does, with the mouse button released at
        /// once (Mono's drag loop runs until then), then drops on the target's handlers (none: no target).
        /// </summary>
        public static DragDropEffects DragDrop(Control source, Action itemDrag, object target, string enter, string drop)
        {
            Type xplat = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
            xplat.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { source.Handle, Enum.ToObject(msg, 0x0202), IntPtr.Zero, IntPtr.Zero });
            itemDrag();
            if (target == null) return DragDropEffects.None;   // dropped where no control takes it
            var e = new DragEventArgs(new DataObject(), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Call(target, enter, target, e);
            if (e.Effect != DragDropEffects.None)
                Call(target, drop, target, e);
            return e.Effect;
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }
    }
}
