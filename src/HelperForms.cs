/*
 * Shows a modal text-input dialog built in code and returns the typed text if the user confirms,
 * or the passed-in value if they cancel or close it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TagView
{
    public class HelperForms
    {
        public static string InputBox(string title, string promptText, string value)
        {
            // The form and its controls are created fresh on each call and disposed before
            // returning, so no dialog state carries over between calls.
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            // Setting DialogResult on the buttons makes a click close the modal form and become
            // the ShowDialog return value, without any click handler.
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            // Right anchors on the text box and buttons matter for the width change below: they
            // keep the buttons at the right edge and stretch or shrink the text box with the form.
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // The client size is first set to the 396-pixel width the bounds above were laid out
            // for; the width is corrected only after the controls are added, so their anchors
            // apply to that change.
            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The form is sized to fit the auto-sized prompt, never narrower than 300. With
            // label.Right at 250 the width becomes 300, so the buttons move 96 pixels left and the
            // text box shrinks from 372 to 276; with label.Right at 500 it becomes 510.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            // AcceptButton and CancelButton tie Enter and Escape to OK and Cancel.
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // The typed text is kept before the form is disposed, which disposes its controls too.
            string sText = textBox.Text;
            form.Dispose();

            // Any result other than OK, including closing the window, returns the original value
            // unchanged.
            if (dialogResult == DialogResult.OK)
            {
                return sText;
            }
            else
            {
                return value;
            }
        }
    }
}
