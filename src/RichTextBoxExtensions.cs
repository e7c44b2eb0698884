/*
 * Adds an AppendText overload that colours the empty selection at the end of the box, appends the
 * text, then restores the default ForeColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalvalor
{
    public static class RichTextBoxExtensions
    {
        public static void AppendText(this RichTextBox box, string text, Color color)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;

            box.SelectionColor = color;

            box.AppendText(text);

            box.SelectionColor = box.ForeColor;
        }
    }
}
