using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public static class Program
    {
        /// <summary>
        /// Starts the form. log4net reads its settings from App.config, so Log.Error and
        /// Log.Fatal in frmBak write to the log file named there.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmBak());
        }
    }
}
