using System;
using System.Windows.Forms;

namespace PermisoOperacion
{
    static class Program
    {
        /// <summary>
        /// Starts at the selector of applications; log4net reads its settings from App.config.
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SelectorLauncher());
        }
    }
}
