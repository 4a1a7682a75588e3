using System.Drawing;
using System.Windows.Forms;

namespace AKT3.Controls
{
    /// <summary>Pole liczby całkowitej (NumericUpDown od 0).</summary>
    public class NumericBox : UserControl
    {
        readonly Pole pole = new Pole { Dock = DockStyle.Fill, Maximum = int.MaxValue };

        public NumericBox()
        {
            Controls.Add(pole);
        }

        public int Value
        {
            get { return (int)pole.Wpisana; }
            set { pole.Value = value; }
        }

        /// <summary>Kolor tła pola z liczbą.</summary>
        public Color BackTextColor
        {
            get { return pole.BackColor; }
            set { pole.BackColor = value; }
        }

        class Pole : NumericUpDown
        {
            /// <summary>Wartość z wpisanym tekstem: pod Mono wyjście z pola klawiszem Tab go nie zatwierdza.</summary>
            public decimal Wpisana
            {
                get
                {
                    ValidateEditText();
                    return Value;
                }
            }
        }
    }
}
