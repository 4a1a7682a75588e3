// Stand-ins for the DevExpress WinForms controls (DevExpress is not served by any registry), built
// on Windows Forms: only the members AKT3's forms use.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; }
    }

    /// <summary>A label that looks like a link; its Click opens what the form wires to it.</summary>
    public class HyperlinkLabelControl : Label
    {
        public HyperlinkLabelControl()
        {
            Appearance = new AppearanceObject(this);
            ForeColor = Color.Blue;
            Cursor = Cursors.Hand;
        }

        public AppearanceObject Appearance { get; }
    }

    /// <summary>Looks of a control; the font is the control's own.</summary>
    public class AppearanceObject
    {
        readonly Control control;

        public AppearanceObject(Control control)
        {
            this.control = control;
        }

        public Font Font
        {
            get { return control.Font; }
            set { control.Font = value; }
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
