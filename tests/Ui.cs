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
        /// Opens the main window as Main does, with the stored Citect.INI ignored, and waits for
        /// Shown (the licence notice, dismissed) to finish.
        /// </summary>
        public static TagView_Main Start(List<string> dialogs = null)
        {
            typeof(TagView_Main).Assembly.GetType("TagView.TagView")
                .GetField("bDontLoadCitectIniFileAtStartup").SetValue(null, true);
            var form = new TagView_Main();
            var seen = Dismiss(() =>
            {
                form.Show();
                for (int i = 0; i < 200 && !form.HasBeenLoaded; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            });
            if (dialogs != null) dialogs.AddRange(seen);
            Assert.True(form.HasBeenLoaded);
            return form;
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
