using System;
using System.Windows.Forms;

using AKT3.Classes.Themes;
using AKT3.Classes.DataBase;
using AKT3.Classes.BasicData;
using AKT3.Classes.Managers;

namespace AKT3.Tool.Views
{
  public sealed partial class HistoryView : UserControl
  {
    /// <summary>
    /// Holds the list behind the view; its order must match the ListView rows because selection is
    /// mapped by index.
    /// </summary>
    ListaInformacji informacje;

    /// <summary>
    /// Konstruktor, inicjalizuje interfejs użytkownika Użyj: InitializeComponent() || UpdateHistoryList()
    /// </summary>
    public HistoryView()
    {
      //inicjalizuje interfejs użytkownika
      InitializeComponent();

      //Wypełnienie pola informacji
      UpdateHistoryList();

      //Ustala kolory formy
      AKT3.Classes.Themes.Theme.SetControlTheme(this);
    }

    /// <summary>
    /// Kod wykonywany po zaznaczeniu obiektu w interfejsie graficznym
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void informations_SelectedIndexChanged(object sender, EventArgs e)
    {
      // With MultiSelect off, the first selected index is the only one; the event also fires on
      // deselection, when the detail labels keep their old text.
      if (informations.SelectedItems.Count > 0)
      {
        Informacja info = informacje[informations.SelectedIndices[0]];
        data.Text = info.Data.ToString("yyyy-MM-dd HH:mm:ss");
        wersja.Text = info.Wersja;
        operacja.Text = info.Operacja;
        osoba.Text = info.Osoba;
        opis.Text = info.Komentarz;
      }
    }

    /// <summary>
    /// Aktualizuje informacje zawarte w interfejsie
    /// </summary>
    public void UpdateHistoryList()
    {
      // A failure while loading is shown; the list stays empty or partly filled.
      try
      {
        informations.Items.Clear();
        informacje = ListaInformacji.Create();
        foreach(Informacja info in informacje)
          informations.Items.Add(new ListViewItem( new string[] { info.Data.ToString("yyyy-MM-dd HH:mm:ss"),
                                                                  info.Wersja, info.Operacja }));
      }
      catch(Exception ex)
      {
        MessageBox.Show(ex.Message, "Historia");
      }
    }
  }
}
