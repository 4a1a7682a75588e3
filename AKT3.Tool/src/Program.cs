using System;
using System.Windows.Forms;

namespace AKT3.Tool.Views
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A job's error is shown and the tool goes on, as Windows Forms does by default.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.ToString(), "Błąd");
            Application.Run(new MainForm());
        }
    }
}
