using System;
using System.IO;
using System.Windows.Forms;
using AKT3.Classes.Configuration;
using AKT3.DB;

namespace AKT3.Tool.Views
{
    /// <summary>Główne okno narzędzia: zakładki z historią bazy i z operacjami.</summary>
    public class MainForm : Form
    {
        readonly TabControl zakladki = new TabControl { Dock = DockStyle.Fill };
        readonly TabPage historiaTab = new TabPage("Historia");
        readonly HistoryView historia;
        readonly TabPage operacjeTab = new TabPage("Operacje");

        public MainForm()
        {
            Text = "AKT3 - narzędzie bazy danych";
            Width = 1000;
            Height = 700;

            // Wspólne połączenie z bazą z ustawień repertorium, tak jak łączy się OperationsView.
            if (File.Exists(EdytorConfiguration.SavePath + @"\repertorium.ini"))
                RepertoriumConfiguration.Load();
            BD.SBD = new BD(DBSysUsers.NoviceUser, RepertoriumConfiguration.IP, RepertoriumConfiguration.Baza, RepertoriumConfiguration.Port);
            if (!BD.SBD.Connected)
                BD.SBD = new BD(DBSysUsers.NotSet, RepertoriumConfiguration.IP, RepertoriumConfiguration.Baza, RepertoriumConfiguration.Port);

            historia = new HistoryView { Dock = DockStyle.Fill };
            historiaTab.Controls.Add(historia);
            // Added when the window loads: Mono anchors the view's log box to the tab's size only then.
            Load += (s, e) => operacjeTab.Controls.Add(new OperationsView { Dock = DockStyle.Fill });
            zakladki.TabPages.Add(operacjeTab);
            zakladki.TabPages.Add(historiaTab);
            zakladki.SelectedIndexChanged += (s, e) =>
            {
                if (zakladki.SelectedTab == historiaTab)
                    historia.UpdateHistoryList();
            };
            Controls.Add(zakladki);
        }
    }
}
