using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// A small progress window with a moving bar. frmBak creates one when it starts.
    /// </summary>
    public class Progreso : Form
    {
        public Progreso()
        {
            Text = "Progreso";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(300, 40);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill });
        }
    }
}
