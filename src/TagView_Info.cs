/*
 * Builds a fixed-size About box entirely in code, with three auto-sized labels stacked at the left
 * and one OK button; the version label is filled from the running assembly when the box is
 * constructed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TagView
{
    /// <summary>
    /// The About dialog that File > "About TagView..." opens: the program's name, its version and
    /// the copyright line, closed with OK.
    /// </summary>
    public class TagView_Info : System.Windows.Forms.Form
    {
        private Label label_Name;
        private Label label_Version;
        private Label label_Copyright;
        private Button button_OK;

        public TagView_Info()
        {
            label_Name = new Label();
            label_Version = new Label();
            label_Copyright = new Label();
            button_OK = new Button();

            label_Name.AutoSize = true;
            label_Name.Font = new Font(this.Font, FontStyle.Bold);
            label_Name.Location = new Point(12, 12);
            label_Name.Name = "label_Name";
            label_Name.Text = "TagView";

            label_Version.AutoSize = true;
            label_Version.Location = new Point(12, 36);
            label_Version.Name = "label_Version";
            // Reads the version of the assembly that holds this class, so the label follows
            // whatever version that assembly carries; the About test compares it with the same
            // call.
            label_Version.Text = "Version " + typeof(TagView_Info).Assembly.GetName().Version.ToString();

            label_Copyright.AutoSize = true;
            label_Copyright.Location = new Point(12, 58);
            label_Copyright.Name = "label_Copyright";
            label_Copyright.Text = "(c) EvreBex AB 2012-2013";

            // With DialogResult set, a click closes a modally shown box and returns OK without any
            // click handler.
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(197, 88);
            button_OK.Name = "button_OK";
            button_OK.Size = new Size(75, 23);
            button_OK.Text = "OK";

            this.AcceptButton = button_OK;
            // Making the one button both accept and cancel button lets Enter and Escape each close
            // the box with OK.
            this.CancelButton = button_OK;
            this.ClientSize = new Size(284, 123);
            this.Controls.AddRange(new Control[] { label_Name, label_Version, label_Copyright, button_OK });
            // A fixed border and no maximize or minimize box keep the hand-placed 284 by 123
            // layout from being resized.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TagView_Info";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About TagView";
        }
    }
}
