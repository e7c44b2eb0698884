using System.Windows.Forms;

namespace Zalvalor
{
    /// <summary>
    /// The battery bar of the main window.
    /// </summary>
    class NewProgressBar : ProgressBar
    {
    }
}
