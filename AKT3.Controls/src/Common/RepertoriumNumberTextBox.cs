using System;
using System.Drawing;
using System.Windows.Forms;
using AKT3.Classes.BasicData;

namespace AKT3.Controls.Common
{
    /// <summary>
    /// Pole numeru repertorium: tekst to NumerRepertorium.CalyNumer, a wpisany tekst staje się
    /// NumerRepertorium (zanim zgłosi się TextChanged). Z Check tekst, który nie jest numerem
    /// (Numer 0), jest czerwony.
    /// </summary>
    public class RepertoriumNumberTextBox : TextBox
    {
        NumerRepertorium numer = new NumerRepertorium();

        public bool Check { get; set; }

        public NumerRepertorium NumerRepertorium
        {
            get { return numer; }
            set
            {
                numer = value;
                Text = value.CalyNumer;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (Text != numer.CalyNumer)
                numer = NumerRepertorium.Parse(Text);
            if (Check)
                ForeColor = numer.Numer > 0 ? SystemColors.WindowText : Color.Red;
            base.OnTextChanged(e);
        }
    }
}
