using System.Windows.Forms;

namespace Restaurant
{
    /// <summary>
    /// The start-up splash that Program.Main shows while loading.
    /// </summary>
    public partial class SplashForm : Form
    {
        public SplashForm()
        {
            InitializeComponent();
        }

        public void UpdateProgress(int percent, string text)
        {
            progressBar1.Value = percent;
            lblStatus.Text = text;
            Application.DoEvents();
        }
    }
}
