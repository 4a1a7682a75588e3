using System.Drawing;
using System.Windows.Forms;

namespace AKT3.Classes.Themes
{
    public static class Theme
    {
        /// <summary>Ustala kolory kontrolki: kolory systemowe.</summary>
        public static void SetControlTheme(Control control)
        {
            control.BackColor = SystemColors.Control;
            control.ForeColor = SystemColors.ControlText;
        }
    }
}
