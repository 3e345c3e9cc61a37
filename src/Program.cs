using System;
using System.Threading;
using System.Windows.Forms;

namespace Restaurant
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                 
                using (SplashForm splash = new SplashForm())
                {
                    splash.Show();
                    // Paints the splash now, because no message loop is running yet.
                    splash.Refresh();

                    int i = 0;
                    // Steps 0, 20, …, 100 give six updates, about 1.8 seconds of splash.
                    while (i <= 100)
                    {
                        Thread.Sleep(300);
                        splash.UpdateProgress(i, "Loading... " + i + "%");
                        i = i + 20;
                    }

                    splash.Close();
                }
                MainClass f = new MainClass();
                // Mono's Application.Exit ends only the innermost message loop: the day end calls
                // it inside the Manager dialog, whose loop then waits for ever with its window
                // gone. Once the main window is gone, the program ends here.
                Application.Idle += (s, e) => { if (global.MDIPOS != null && global.MDIPOS.IsDisposed) Environment.Exit(0); };
                Application.Run(new frmWelcome());
            }
            catch (Exception f)
            { }
        }
    }
}
