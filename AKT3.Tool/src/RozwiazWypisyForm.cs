using System;
using System.Data;
using System.Windows.Forms;
using AKT3.Controls.Common;
using AKT3.DB;

namespace AKT3.Tool.Views
{
    /// <summary>
    /// Rozwiązuje wypisy powiązane z czynnością: po numerze repertorium czynności pokazuje jej
    /// wypisy (powiazanie_czynnosc_wypis), a Rozwiąż usuwa powiązania zaznaczonych.
    /// </summary>
    public class RozwiazWypisyForm : Form
    {
        /// <summary>
        /// The form opens its own connection and disposes it with the form.
        /// </summary>
        readonly BD akt3;
        readonly RepertoriumNumberTextBox numerRNTB = new RepertoriumNumberTextBox { Check = true, Left = 200, Top = 12, Width = 150 };
        readonly ListView wypisyLV = new ListView { View = View.Details, FullRowSelect = true, Left = 12, Top = 44, Width = 460, Height = 200 };
        readonly Button rozwiazBT = new Button { Text = "Rozwiąż", Left = 316, Top = 254, Enabled = false };
        readonly Button zamknijBT = new Button { Text = "Zamknij", Left = 397, Top = 254 };

        public RozwiazWypisyForm(DBParameter dbPar)
        {
            Text = "Rozwiąż wypisy powiązane z czynnością";
            ClientSize = new System.Drawing.Size(484, 290);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            akt3 = new BD(DBType.MySQL, dbPar);

            wypisyLV.Columns.Add("Numer repertorium wypisu", 200);
            wypisyLV.Columns.Add("Tytuł", 250);
            Controls.Add(new Label { Text = "Numer repertorium czynności", Left = 12, Top = 15, AutoSize = true });
            Controls.AddRange(new Control[] { numerRNTB, wypisyLV, rozwiazBT, zamknijBT });

            // The list is reloaded on every edit of the number, so a number that matches no entry
            // leaves it empty.
            numerRNTB.TextChanged += (s, e) => PokazWypisy();
            // Rozwiąż is usable only while at least one row is selected.
            wypisyLV.SelectedIndexChanged += (s, e) => rozwiazBT.Enabled = wypisyLV.SelectedItems.Count > 0;
            rozwiazBT.Click += rozwiazBT_Click;
            zamknijBT.Click += (s, e) => Close();
        }

        /// <summary>Wypisy powiązane z czynnością o wpisanym numerze; tag wiersza to id powiązania.</summary>
        void PokazWypisy()
        {
            wypisyLV.Items.Clear();
            DataTable dt = akt3.ExQueryDT("SELECT p.id_powiazania, w.numer_repertorium, w.tytul FROM czynnosc c " +
                "JOIN powiazanie_czynnosc_wypis p ON p.id_czynnosci = c.id_czynnosci JOIN czynnosc w ON w.id_czynnosci = p.id_wypisu " +
                "WHERE c.numer_repertorium = @p0 ORDER BY w.id_czynnosci", numerRNTB.NumerRepertorium.CalyNumer);
            foreach (DataRow r in dt.Rows)
                wypisyLV.Items.Add(new ListViewItem(new[] { r[1].ToString(), r[2].ToString() }) { Tag = r[0] });
        }

        void rozwiazBT_Click(object sender, EventArgs e)
        {
            // All deletes are collected and sent in one call, and a negative result means it
            // failed.
            var q = new AKT3.DataBase.Queries();
            foreach (ListViewItem i in wypisyLV.SelectedItems)
                q.Add("DELETE FROM powiazanie_czynnosc_wypis WHERE id_powiazania = @p0", i.Tag);
            if (akt3.ExNonQuery(q, 15) < 0)
                MessageBox.Show("Rozwiązanie wypisów nie powiodło się.\r\n" + akt3.LastError, "Błąd");
            // Reloaded after a failure as well, so the list shows what the database now holds.
            PokazWypisy();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                akt3.Dispose();
            base.Dispose(disposing);
        }
    }
}
