/*
 * Holds an identifier, code, names and a validity range, and joins the code and names into one
 * display string that ToString also returns.
 */
using AKT3.Classes.BasicData.Bazowe;
using DevExpress.XtraRichEdit.Commands;
using System;

namespace AKT3.Classes.BasicData
{
    public class TercDane : DaneBase
    {
        public long IdTerc { get; set; }
        public string Kod { get; set; }
        public string Nazwa { get; set; }
        public string NazwaDod { get; set; }
        public DateTime StanNa { get; set; }
        public DateTime AktywneOd { get; set; }
        public DateTime AktywneDo { get; set; }

        public string NazwaId
        {
            // Kod "12", Nazwa "Abc" and NazwaDod "x" give "12 Abc(x)", with no space before the
            // parenthesis; an empty NazwaDod still gives "()". The setter discards any value.
            get { return Kod + " " + Nazwa + "(" + NazwaDod + ")"; }
            set { }
        }

        public override string ToString()
        {
            return NazwaId;
        }

        public TercDane()
        {
            IdTerc = 0;
            Kod = "";
            Nazwa = "";
            NazwaDod = ""; 

            // By default a record is active from StanNa until the value of
            // DB.Vars.GetMaxDateTime().
            StanNa = new DateTime(2015, 1, 1);
            AktywneOd = StanNa;
            AktywneDo = DB.Vars.GetMaxDateTime();
        }
    }
}
