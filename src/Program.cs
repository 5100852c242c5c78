using System;
using System.Windows.Forms;
using GestureMagic.Forms;
using GestureMagic.Persistance;

namespace GestureMagic
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Loads the stored gestures; GestureStorage asks for this to be called only once.
            GestureStorage.Init();
            Application.Run(new MainForm());
        }
    }
}
