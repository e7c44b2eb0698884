/*
 * Runs FormManager only if MutualExclusion.Acquire("manager") returns true; otherwise Main returns
 * at once.
 */
using System;
using System.Windows.Forms;

namespace Zalvalor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            if (MutualExclusion.Acquire("manager"))
            {
                Application.Run(new FormManager());
            }
        }
    }
}
