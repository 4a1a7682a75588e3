/*
 * Lets the user move notarial actions from one statistics category to another within a date range.
 * On load the form fills the combo boxes, putting a fixed first entry ahead of the categories:
 * "Wypisy" in the source list and "Wyczyść statystyki" in the target list. "Pokaż" lists the
 * actions that match the source choice and date range. "Zmień" loads the same actions, rewrites
 * each one's category list according to both choices, saves it and logs it. Both buttons build
 * their action list the same way, so they always work on the same set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AKT3.Classes;
using AKT3.Classes.Managers;
using AKT3.Classes.BasicData;
using AKT3.Classes.DataBase;
using AKT3.DB;

namespace AKT3.Tool.Views
{
    public partial class ZmienStatystykeForm : Form
    {
        public ZmienStatystykeForm()
        {
            InitializeComponent();
        }

        private void ZmienStatystykeForm_Load(object sender, System.EventArgs e)
        {
            notariuszCB.Items.Clear();
            notariuszCB.Items.Add("Tylko bez notariusza");
            notariuszCB.Items.Add("Dla wszystkich notariuszy");
            notariuszCB.SelectedIndex = 1;
            // Each row is shown as id, first name and surname separated by spaces, with the
            // institution name appended directly after the surname.
            DataSet ds = DataBaseEx.QueryDs("SELECT id_uslugodawcy, imie, nazwisko, nazwa FROM uslugodawca ORDER BY imie,nazwisko,nazwa");
            string im = "";
            string na = "";
            string inst = "";
            string id = "";
            // A null result or a result with no tables leaves only the two fixed entries.
            if (ds != null && ds.Tables.Count > 0)
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    id = r["id_uslugodawcy"].ToString();
                    im = r["imie"].ToString();
                    na = r["nazwisko"].ToString();
                    inst = r["nazwa"].ToString();
                    notariuszCB.Items.Add(id + " " + im + " " + na + inst);
                }
            oldStatCB.Items.Clear();
            oldStatCB.Items.Add("Wypisy");
            newStatCB.Items.Clear();
            newStatCB.Items.Add("Wyczyść statystyki");
            List<Rodzaj> lrod = ListaDostepnychRodzajow.Create();
            foreach (Rodzaj rr in lrod)
            {
                // Only categories with the Statystyka status are offered, so combo index k > 0
                // maps to the k-th statistics category and index 0 stays the fixed entry.
                if (rr.Status == StatusRodzaju.Typ.Statystyka)
                {
                    oldStatCB.Items.Add(rr);
                    newStatCB.Items.Add(rr);
                }
            }
            // With fewer than 54 statistics categories loaded, the last one is selected.
            oldStatCB.SelectedIndex = 1;
            newStatCB.SelectedIndex = Math.Min(54, newStatCB.Items.Count - 1);
        }

        private void pokazBT_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            ListaCzynnosciRepertorium lcr = new ListaCzynnosciRepertorium();
            // Index 0 selects actions through CreatePowWyp, and a real category selects them
            // through CreateZStat. With nothing selected (-1) the list stays empty and nothing is
            // shown.
            if (oldStatCB.SelectedIndex == 0)
                lcr = ListaCzynnosciRepertorium.CreatePowWyp(odDTP.Value, doDTP.Value);
            else if (oldStatCB.SelectedIndex > 0)
                lcr = ListaCzynnosciRepertorium.CreateZStat(odDTP.Value, doDTP.Value, (Rodzaj)oldStatCB.SelectedItem);
            // Lines are appended to the log without clearing it, so repeated clicks accumulate.
            // Example: the third of ten actions starts with "3/10 - ".
            for (int x = 0; x < lcr.Count; x++)
                textBox1.Text += (x + 1).ToString() + "/" + lcr.Count.ToString() + " - " + lcr[x].Dane.NumerRepertorium.ToString() + " " + lcr[x].Dane.Data.ToShortDateString() + " " + lcr[x].Dane.Tytul + "\r\n";
            Cursor = Cursors.Default;
        }

        private void zmienBT_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Rodzaj drod = null;
            ListaCzynnosciRepertorium lcr = new ListaCzynnosciRepertorium();
            if (oldStatCB.SelectedIndex == 0)
                lcr = ListaCzynnosciRepertorium.CreatePowWyp(odDTP.Value, doDTP.Value);
            else if (oldStatCB.SelectedIndex > 0)
            {
                drod = (Rodzaj)oldStatCB.SelectedItem;
                lcr = ListaCzynnosciRepertorium.CreateZStat(odDTP.Value, doDTP.Value, drod);
            }
            for (int x = 0; x < lcr.Count; x++)
            {
                // ComplementRodzaje runs before editing, so the removals below see the action's
                // full category list.
                lcr[x].ComplementRodzaje();
                if (newStatCB.SelectedIndex == 0)
                {
                    // After RemoveAt the loop steps y back so the entry that slid into slot y is
                    // checked too. With Numer values [3, 2], both entries are removed.
                    for (int y = 0; y < lcr[x].Rodzaje.Count; y++)
                        if (lcr[x].Rodzaje[y].Numer > 0)
                        {
                            lcr[x].Rodzaje.RemoveAt(y);
                            y--;
                        }
                }
                else if (newStatCB.SelectedIndex > 0)
                {
                    if (oldStatCB.SelectedIndex == 0)
                    {
                        // Coming from "Wypisy", every Statystyka entry is dropped and the chosen
                        // category is added as the superior one.
                        for (int y = 0; y < lcr[x].Rodzaje.Count; y++)
                            if (lcr[x].Rodzaje[y].Status == StatusRodzaju.Typ.Statystyka)
                            {
                                lcr[x].Rodzaje.RemoveAt(y);
                                y--;
                            }
                        Rodzaj newr = new Rodzaj((Rodzaj)newStatCB.SelectedItem);
                        newr.CzyNadrzedny = true;
                        if (newr != null && newr.Status != StatusRodzaju.Typ.Wypis)
                            lcr[x].Rodzaje.Add(newr);
                    }
                    else
                    {
                        bool czyn = false;
                        // The CzyNadrzedny flag of the last removed match carries over to the new
                        // category. If the old category is absent, the flag is false and the new
                        // category is still added.
                        for (int y = 0; y < lcr[x].Rodzaje.Count; y++)
                            if (lcr[x].Rodzaje[y].IdRodzaju == drod.IdRodzaju)
                            {
                                czyn = lcr[x].Rodzaje[y].CzyNadrzedny;
                                lcr[x].Rodzaje.RemoveAt(y);
                                y--;
                            }
                        Rodzaj newr = new Rodzaj((Rodzaj)newStatCB.SelectedItem);
                        newr.CzyNadrzedny = czyn;
                        lcr[x].Rodzaje.Add(newr);
                    }
                }
                // Each action is saved right after its edit, so a failure partway through leaves
                // the earlier actions already changed.
                BD.SExNonQuery(lcr[x].Rodzaje.Save(lcr[x].Dane.IdCzynnosci), 15);
                textBox1.Text += (x + 1).ToString() + "/" + lcr.Count.ToString() + " - " + lcr[x].Dane.IdCzynnosci.ToString() + " " + lcr[x].Dane.Data.ToShortDateString() + " " + lcr[x].Dane.Tytul + "\r\n";
            }
            Cursor = Cursors.Default;
        }

        private void koniecBT_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
        
}
