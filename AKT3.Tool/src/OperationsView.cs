/*
 * A WinForms panel of maintenance actions for the AKT3 MySQL database. Each toolstrip button runs
 * one handler that reads the server address, database name, port and credentials from the text
 * boxes, opens a DB.BD connection, and writes its progress or errors into the logs box. Most
 * handlers try several accounts in turn and keep the first one that reports Connected. Many
 * handlers replace the static DB.BD.SBD, and some also replace XPO.XPDB.NotarisXDB, so the handler
 * that ran last decides the shared state later calls see. The repair, index, create, delete,
 * permission and Rejnet import actions call Validate first, and the first three record an
 * Informacja row with the person and description texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

using AKT3.Classes;
using AKT3.Classes.FluNH;

namespace AKT3.Tool.Views
{
    using XPO = AKT3.Classes.XPO;
    using BasicData = AKT3.Classes.BasicData;
    using DBQueries = AKT3.Classes.DBQueries;
    using FluNH = AKT3.Classes.FluNH;
    using DBTools = AKT3.Classes.MaintenanceTools.DBTools;
    using Rejnet = AKT3.Classes.Import.Rejnet;

	/// <summary>
	/// The constructor fills the connection fields from saved configuration. All other work is done
	/// in click handlers that InitializeComponent wires to the toolstrip buttons and to the strip
	/// label.
	/// </summary>
	public sealed class OperationsView : UserControl
    {
		private Label LogiLabel;
		/// <summary>
		/// Free-text description of the operation. Validate rejects it when blank, and it is stored
		/// as the description of every Informacja record this view writes.
		/// </summary>
		private RichTextBox opis;
		private Label OpisOperacjiLabel;
		/// <summary>
		/// Name of the person running the operation. Like opis, it must be non-blank for Validate
		/// to pass, and it is stored in the Informacja records.
		/// </summary>
		private TextBox osoba;
		private Label OsobaWykonujacaLabel;
        private Label AktualnaWersjaBazyDanychLabel;

        private Label bazaDanychLabel;
		private Label rootLabel;
		private Label hasloLabel;
		private TextBox ipTextBox;
        private TextBox bazaDanychTextBox;
		/// <summary>
		/// The user name typed here is used, together with hasloTextBox, for the first connection
		/// attempt in the create, statistics, export and helper-query paths. The built-in accounts
		/// are tried only after that attempt fails.
		/// </summary>
		private TextBox rootTextBox;
		private TextBox hasloTextBox;
        private Label IPLabel;
        /// <summary>
        /// Shared progress and error output for every handler. Some handlers append to it, some
        /// overwrite it, and the logger-based handlers feed it through a ControlLoggerHandler bound
        /// to its Text property.
        /// </summary>
        private RichTextBox logs;
		private ToolStrip toolStrip;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ToolStripButton toolStripButton3;
		private ToolStripButton toolStripButton4;
		private ToolStripButton toolStripButton5;
        private ToolStripButton zmienStatTSButton;
        private ToolStripButton sprawdzStatTSButton;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ToolStripButton wstawCzynnoscPomiedzyInneBT;
        private ToolStripButton edytorWordRegCleanTSL;
        private ToolStripButton wstawFVATPomiedzyTSB;
        private ToolStripButton rozwiazWypisyCzynnosciTSB;
        private ToolStripButton importDB_TSB;
        private ToolStripButton exportDB_TSB;
        private ToolStripButton exportOldDB_TSB;
        private ToolStripButton zaktualizujOpisOsoby;
        private ToolStripButton zaktualizujKodyTerytGmin;
        private ToolStripButton poprawZnakiTSB;
        private ToolStripButton usunOstatniaWersjeTSB;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Port used by every connection in this view except the old-format export. The designer
        /// sets it to 0, so the constructor always puts a real value into it.
        /// </summary>
        private Controls.NumericBox portTB;
        private ToolStripButton naprawUprawnieniaTSB;
        private ToolStripButton importRejnetTSB;
        private ToolStripLabel toolStripLabel1;
        private Container components;

        public OperationsView()
		{
			// Builds the controls and hooks the events. This has to run before any field below is
			// touched.
			InitializeComponent();

            // Takes the FVAT button off the strip at run time. It is created by the designer but
            // is never shown to the user.
            this.toolStrip.Items.Remove(wstawFVATPomiedzyTSB);

            // A repertorium.ini in the editor's save folder takes priority. The fixed path in the
            // else branch is checked only when that file is missing.
            if (File.Exists(Classes.Configuration.EdytorConfiguration.SavePath + @"\repertorium.ini"))
            {
                Classes.Configuration.RepertoriumConfiguration.Load();
                // Any saved IP of four characters or fewer is replaced by the local default. An
                // empty string, for example, falls back to the default.
                if (Classes.Configuration.RepertoriumConfiguration.IP.Length > 4)
                    this.ipTextBox.Text = Classes.Configuration.RepertoriumConfiguration.IP;
                else
                    this.ipTextBox.Text = "127.0.0.1";
                
                // An empty saved database name falls back to the default database name, which is
                // the same text the designer puts in the box.
                if (Classes.Configuration.RepertoriumConfiguration.Baza.Length > 0)
                    this.bazaDanychTextBox.Text = Classes.Configuration.RepertoriumConfiguration.Baza;
                else
                    this.bazaDanychTextBox.Text = "akt3";
            }
            else
            {
                // When neither ini file exists, both boxes keep their designer defaults. The port
                // decision below still reads whatever RepertoriumConfiguration currently holds.
                string path = @"C:\akt_win\akt3\rep\repertorium.ini";
                if (File.Exists(path))
                {
                    Classes.Configuration.RepertoriumConfiguration.Load(path);
                    if (Classes.Configuration.RepertoriumConfiguration.IP.Length > 4)
                        this.ipTextBox.Text = Classes.Configuration.RepertoriumConfiguration.IP;
                    else
                        this.ipTextBox.Text = "127.0.0.1";

                    if (Classes.Configuration.RepertoriumConfiguration.Baza.Length > 0)
                        this.bazaDanychTextBox.Text = Classes.Configuration.RepertoriumConfiguration.Baza;
                    else
                        this.bazaDanychTextBox.Text = "akt3";
                }
            }

            // When AutoLogin is set, or when the saved port is zero or negative, the saved port is
            // ignored and the fixed default port is used instead.
            if (Classes.Configuration.RepertoriumConfiguration.AutoLogin || Classes.Configuration.RepertoriumConfiguration.Port <= 0)
                this.portTB.Value = 3307;
            else
                this.portTB.Value = Classes.Configuration.RepertoriumConfiguration.Port;

            // The version is appended to the designer text, so the label reads "Wersja " followed
            // by AKTVersion.ActualVersion.
            this.AktualnaWersjaBazyDanychLabel.Text += AKTVersion.ActualVersion;
            this.toolStripButton1.Text += AKTVersion.ActualVersion;
            this.toolStripButton1.ToolTipText += AKTVersion.ActualVersion;
		}
        #region Zdarzenia
        #region Naprawa
        /// <summary>
        /// Repair action. It connects to the chosen database, refuses to run when the stored schema
        /// version differs from the tool's version, then rebuilds the last-id table, gives every
        /// activity that lacks a fee row an empty fee, recreates the finance views and records what
        /// was done. Failures are caught and appended to the log instead of propagating.
        /// </summary>
        private void CorrectionButton_Click(object sender, EventArgs e)
		{
            // The outer try also catches the exception that Validate throws when the person or
            // description is blank, so that message lands in the log.
            try
            {
                //Walidacja - podstawowa
                this.Validate();
               
                //Połączenie
                DB.BD.SBD = new DB.BD(DB.DBSysUsers.NoviceUser, this.ipTextBox.Text, bazaDanychTextBox.Text, this.portTB.Value);
                // The novice account is tried first. The NotSet account is the fallback, and the
                // result is stored in the shared SBD that the static SEx* helpers below use.
                if (!DB.BD.SBD.Connected)
                    DB.BD.SBD = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, bazaDanychTextBox.Text, this.portTB.Value);
                if(!DB.BD.SBD.Connected)
                {
                    logs.Text += "\nWystąpił błąd:\n Brak połączenia z bazą.";
                    return;
                }
                
                //Test wersji bazy
                if (Classes.DataBase.Informacja.CurrentDBVersion() != AKTVersion.ActualVersion)
                {
                    // The check is an exact string comparison. Any difference, including an older
                    // database, stops the repair before any data is written.
                    logs.Text += "\nWystąpił błąd:\n Baza danych jest innej wersji niż narzędzie.";
                    return;
                }
                
                try
                {
                    //Naprawa danych
                    logs.Text = "Ustawiam dane ostatnich id";
                    // Refresh repaints the control between steps. The work runs on the UI thread,
                    // so without it the log would appear only at the end.
                    this.Refresh();
                    XPO.Database.XPOstatnie_id.Repair(null);
                    logs.Text += " - OK";
                    logs.Text += "\r\nSprawdzam poprawność opłat";
                    this.Refresh();
                    // The LEFT JOIN with IS NULL finds activities that have no oplata row at all.
                    // The count comes back as a string and is compared with "0".
                    string tmp = DB.BD.SExQueryS("SELECT COUNT(*) FROM czynnosc AS c LEFT JOIN oplata AS o USING(id_czynnosci) WHERE o.id_oplaty IS NULL");
                    if(tmp != "0")
                    {
                        logs.Text += "\r\nWykryto " + tmp + " nieprawidłowości, naprawianie ...";
                        this.Refresh();
                        DataTable rows = DB.BD.SExQueryDT("SELECT c.id_czynnosci, c.numer_repertorium FROM czynnosc AS c LEFT JOIN oplata AS o USING(id_czynnosci) WHERE o.id_oplaty IS NULL");
                        if(rows != null)
                        {
                            BasicData.CzynnoscRepertorium ccz = null;
                            // A single OstatnieId is shared by every save in the loop, so the new
                            // fee rows take consecutive ids from the same source.
                            Classes.DataBase.OstatnieId autNumNEW = new Classes.DataBase.OstatnieId(true);
                            string opis2 = "";

                            foreach(DataRow r in rows.Rows)
                            {
                                // Column 0 is id_czynnosci and column 1 is numer_repertorium. Rows
                                // whose activity cannot be loaded are skipped silently and are not
                                // listed in the summary.
                                ccz = BasicData.CzynnoscRepertorium.Create(Convert.ToInt64(r[0].ToString()));
                                if(ccz != null)
                                {
                                    ccz.Oplaty.Add(new Classes.DataBase.Oplata());
                                    // Save returns the queries needed to persist the activity with
                                    // its new empty fee, and they run with a 15-second timeout.
                                    DB.BD.SExNonQuery(ccz.Save(autNumNEW), 15);
                                    logs.Text += "\r\nNaprawiono opłaty w czynności " + r[1].ToString();
                                    this.Refresh();
                                    opis2 += r[1].ToString() + ", ";
                                }
                            }

                            // The summary list is trimmed of trailing spaces, commas and dots. For
                            // example "X, Y, " becomes "X, Y" inside the stored message.
                            DB.BD.SExNonQuery(new Classes.DataBase.Informacja(DateTime.Now, AKTVersion.ActualVersion, "Naprawa braku opłat w " + tmp + " czynnoścach: " + opis2.TrimEnd(" ,.".ToCharArray()), osoba.Text, opis.Text).Save(), 15);
                        }
                        logs.Text += "\r\nZakończono naprawę opłat";
                    }
                    else
                        logs.Text += " - OK";

                    logs.Text += "\r\nSprawdzam Views";
                    this.Refresh();
                    // View recreation has its own try block, so a failure here is logged and the
                    // repair continues with the final Informacja record.
                    try
                    {
                        DataBase.Queries views = new AKT3.DataBase.Queries();
                        views.AddRange(XPO.Database.Views.XPVFinanseKasa.SQL_Create());
                        views.AddRange(XPO.Database.Views.XPVFinansePlatnosc.SQL_Create());
                        views.AddRange(XPO.Database.Views.XPVFinanseFaktura.SQL_Create());
                        DB.BD.SExNonQuery(views, 15);
                    }
                    catch(Exception ex)
                    {
                        logs.Text += "\r\nViews - błędy" + ex.Message;
                        this.Refresh();
                    }
                    logs.Text += "\r\nSprawdzanie Views zakończone";
                    this.Refresh();
                    
                    logs.Text += "\r\nZapisuję informacje o naprawie danych";
                    this.Refresh();
                    // This record is written after every successful run, whether or not any fees
                    // were repaired. The fee repair writes its own separate record only when
                    // something was fixed.
                    DB.BD.SExNonQuery(new Classes.DataBase.Informacja(DateTime.Now, AKTVersion.ActualVersion, "Ustawienie wartości tabelki Ostatnie_id", osoba.Text, opis.Text).Save(), 15);
                    logs.Text += " - Naprawione." + "\n" + "Zakończono naprawę danych";
                    this.Refresh();
                }
                catch (Exception ex)
                {
                    logs.Text += "\nWystąpił błąd:\n" + ex.ToString();
                }
            }
            catch(Exception ex)
            {
                logs.Text += "\nWystąpił błąd:\n" + ex.ToString();
            }
        }
        #endregion

        #region Indeksowanie
        /// <summary>
        /// Index action. It lists the tables of the chosen database, runs REPAIR TABLE … USE_FRM on
        /// each one, re-creates the novice user's access to that database and records the
        /// operation.
        /// </summary>
        private void IndexButton_Click(object sender, EventArgs e)
		{
            this.Cursor = Cursors.WaitCursor;

            DataBase.Queries zapytania = new AKT3.DataBase.Queries();

            string[] tabelki;

            // The connection is opened with the SysUser account only, and it also becomes the
            // shared SBD. This happens before the try block below.
            DB.BD baza = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, bazaDanychTextBox.Text, this.portTB.Value);
            DB.BD.SBD = baza;
            DataTable rez = baza.ExQueryDT("SHOW TABLES");
            // With no tables the handler resets the cursor and returns before Validate, so nothing
            // is logged.
            if(rez.Rows.Count > 0)
            {
                tabelki = new string[rez.Rows.Count];
                for(int i = 0; i < rez.Rows.Count; i++)
                    tabelki[i] = rez.Rows[i][0].ToString();
            }
            else
            {
                this.Cursor = Cursors.Default;
                return;
            }
            try
            {
                //Walidacja podstawowa
                this.Validate();

                logs.Text = "\nTworzę tabelki przechowujące indeksy.";
                zapytania.Clear();
                // SqlName wraps each table name in backticks. A name that contains a backtick is
                // still sent as one identifier.
                foreach (string s in tabelki)
                    zapytania.Add("REPAIR TABLE " + SqlName(s) + " USE_FRM");

                // All REPAIR statements go in one batch with a 15-second timeout.
                baza.ExNonQuery(zapytania, 15);

                baza.UserCreate(DB.DBSysUsers.NoviceUser, bazaDanychTextBox.Text);

                // Unlike the repair action, the recorded version is read from the database itself
                // rather than taken from the tool's constant.
                baza.ExNonQuery(new Classes.DataBase.Informacja(DateTime.Now, Classes.DataBase.Informacja.CurrentDBVersion(), "Indeksacja bazy danych.", osoba.Text, opis.Text).Save(), 15);
                logs.Text += "\n\n" + "Zakończono naprawę danych";
            }
            catch(Exception ex)
            {
                logs.Text = ex.ToString();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region Tworzenie
        /// <summary>
        /// Create action. It confirms with the user, connects to the server's mysql database,
        /// creates the target database and users, reconnects to the new database, then builds the
        /// schema in batches. Plain SQL tables go first, then XPO-managed tables, then the finance
        /// views, and after that the dictionaries are filled from their sources while the log shows
        /// progress.
        /// </summary>
        private void CreationButton_Click(object sender, EventArgs e)
		{
            try
            {
                if(MessageBox.Show("Czy napewno chcesz utworzyć nową bazę danych?", "UWAGA!!!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;

                //Walidacja
                this.Validate();
                
                DB.BD.SBD.TypBazy = DB.DBType.MySQL;

                DataBase.Queries zapytania = new DataBase.Queries();
                //Tworzenie bazy
                Classes.Configuration.RepertoriumConfiguration.Baza = this.bazaDanychTextBox.Text;

                // The typed credentials are tried first, then SysUser, then NotSet, all against
                // the mysql system database, because the target database may not exist yet.
                DB.BD.SBD = new DB.BD(this.ipTextBox.Text, "mysql", this.rootTextBox.Text, this.hasloTextBox.Text, this.portTB.Value);

                if (!DB.BD.SBD.Connected)
                    DB.BD.SBD = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, "mysql", this.portTB.Value);
                
                if (!DB.BD.SBD.Connected)
                    DB.BD.SBD = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, "mysql", this.portTB.Value);

                if (!DB.BD.SBD.Connected)
                {
                    MessageBox.Show("Połączenie do bazy nie jest możliwe\r\n\r\n" + DB.BD.SBD.LastError, "Uwaga !!!");
                    return;
                }

                // SHOW DATABASES LIKE returns the matching name when the database exists. Only an
                // explicit Yes continues; No and Cancel both stop the action.
                if (DB.BD.SBD.ExQueryS("SHOW DATABASES LIKE '" + SqlText(Classes.Configuration.RepertoriumConfiguration.Baza) + "';") == Classes.Configuration.RepertoriumConfiguration.Baza)
                {
                    if ( System.Windows.Forms.MessageBox.Show("Baza o podanej nazwie istnieje, czy kontynuować?", "Uwaga !!!", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                        return;
                }
                DB.BD.SBD.ExNonQuery(new DataBase.Queries(DBQueries.CreateMySQLTable.Create()), 15);

                // SysUser gets rights on every database ("*"), while the novice user gets rights
                // only on the new database.
                DB.BD.SBD.UserCreate(DB.DBSysUsers.SysUser, "*");
                DB.BD.SBD.UserCreate(DB.DBSysUsers.NoviceUser, Classes.Configuration.RepertoriumConfiguration.Baza);

                // The connection is reopened against the new database with the same fallback
                // order, so the table-creation batch below runs inside it.
                DB.BD.SBD = new DB.BD(this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.rootTextBox.Text, this.hasloTextBox.Text, this.portTB.Value);
                if (!DB.BD.SBD.Connected)
                    DB.BD.SBD = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
                if (!DB.BD.SBD.Connected)
                    DB.BD.SBD = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
                if (!DB.BD.SBD.Connected)
                {
                    MessageBox.Show("Połączenie do bazy nie jest możliwe\r\n\r\n" + DB.BD.SBD.LastError, "Uwaga !!!");
                    return;
                }

                zapytania.AddRange(XPO.Database.XPCzynnosc.SQL_Create());
                zapytania.AddRange(XPO.Database.XPOplata.SQL_Create());
                zapytania.AddRange(XPO.Database.XPRodzaj.SQL_Create());
                zapytania.AddRange(XPO.Database.XPKlient.SQL_Create());
                zapytania.AddRange(XPO.Database.XPKlient_archiwum.SQL_Create());
                zapytania.AddRange(XPO.Database.XPFaktura.SQL_Create());
                zapytania.AddRange(XPO.Database.XPFakturaWiersz.SQL_Create());
                zapytania.AddRange(XPO.Database.XPUslugodawca.SQL_Create());
                zapytania.AddRange(DBQueries.CreateKartaTransakcjiTable.Create());
                zapytania.AddRange(DBQueries.CreateOsobaGIIFTable.Create());
                zapytania.AddRange(DBQueries.CreateInformacjaTable.Create());
                zapytania.AddRange(XPO.Database.XPPowiazanie_czynnosc_rodzaj.SQL_Create());
                zapytania.AddRange(DBQueries.CreatePowiazanieCzynnoscPoprawkaTable.Create());
                zapytania.AddRange(DBQueries.CreatePowiazanieCzynnoscKlientTable.Create());
                zapytania.AddRange(DBQueries.CreatePowiazanieCzynnoscDokumentTable.Create());
                zapytania.AddRange(DBQueries.CreatePowiazanieCzynnoscWypisTable.Create());
                zapytania.AddRange(DBQueries.CreateSzablonTable.Create());
                zapytania.AddRange(XPO.Database.XPAutotext.SQL_Create());
                zapytania.AddRange(DBQueries.CreateBazaWspolnychDokumentowTable.Create());
                zapytania.AddRange(DBQueries.CreateListaTable.Create());
                zapytania.AddRange(DBQueries.CreateNaglowekTable.Create());
                zapytania.AddRange(DBQueries.CreateOplataDokTable.Create());
                zapytania.AddRange(DBQueries.CreateOplataDokListaTable.Create());
                zapytania.AddRange(DBQueries.CreateStopkaTable.Create());
                zapytania.AddRange(DBQueries.CreateTekstTable.Create());
                zapytania.AddRange(DBQueries.CreatePowiazanieKTKATable.Create());
                zapytania.AddRange(DBQueries.CreateDaneKartyNotariuszaTable.Create());
                zapytania.AddRange(DBQueries.CreateRaportKasowyTable.Create());
                zapytania.AddRange(DBQueries.CreatePrzelewTable.Create());
                zapytania.AddRange(DBQueries.CreateZalacznikTable.Create());
                zapytania.AddRange(DBQueries.CreateRodzajKlientaTable.Create());
                // The default client types are inserted right after their table is created, in the
                // same batch.
                zapytania.AddRange(DBQueries.CreateRodzajKlientaTable.InsertDefault());
                zapytania.AddRange(DBQueries.CreateUstawieniaIniTable.Create());
                zapytania.AddRange(XPO.Database.XPPodatekStawki.SQL_Create());
                zapytania.AddRange(DBQueries.CreateXTBKlientTable.Create());
                zapytania.Add(FluNH.Entities.ZestPCC2.Query_CreateTeable());
                zapytania.Add(FluNH.Entities.ZestSD2.Query_CreateTeable());
                zapytania.AddRange(XPO.Database.XPTerc.SQL_Create());
                zapytania.AddRange(XPO.Database.XPUlic.SQL_Create());
                zapytania.AddRange(XPO.Database.XPSimc.SQL_Create());
                zapytania.AddRange(XPO.Database.XPSimcRodz.SQL_Create());
                zapytania.AddRange(DBQueries.CreatePowKlientTercTable.Create());
                zapytania.AddRange(XPO.Database.XPKodus.SQL_Create());
                zapytania.AddRange(XPO.Database.XPPlik.SQL_Create());
                zapytania.AddRange(XPO.Database.XPEdkodygmin.SQL_Create_3_0_0());
                zapytania.Add(FluNH.Entities.eDStatus.Query_CreateTeable());
                zapytania.Add(FluNH.Entities.NumerWydzialuKW.Query_CreateTeable());
                zapytania.AddRange(FluNH.Entities.ZestJpk.Query_CreateTeable());
                zapytania.AddRange(FluNH.Entities.ZestJpkFa.Query_CreateTeable());
                zapytania.AddRange(FluNH.Entities.ZestJpkVatXml.Query_CreateTeable());
                zapytania.AddRange(XPO.Database.XPAnkieta.SQL_Create());
                zapytania.AddRange(XPO.Database.XPAnkietaPytanie.SQL_Create());
                zapytania.AddRange(XPO.Database.XPAnkietaOdpowiedz.SQL_Create());
                zapytania.AddRange(XPO.Database.XPDepozyty.SQL_Create());
                zapytania.AddRange(XPO.Database.XPPrzeslanyDokument.SQL_Create());
                zapytania.AddRange(XPO.Database.XPPrzeslanyDokumentZalacznik.SQL_Create());
                zapytania.AddRange(XPO.Database.XPPrzeslanyDokumentPOPoczta.SQL_Create());
                zapytania.AddRange(XPO.Database.XPPrzeslanyDokumentPOSign.SQL_Create());
                zapytania.AddRange(XPO.Database.XPOstatnie_id.SQL_Create());
                // The creation record is queued as the last item of the batch, so it is written
                // only when every statement before it runs.
                zapytania.AddRange(new Classes.DataBase.Informacja(DateTime.Now, AKTVersion.ActualVersion, "Utworzenie bazy danych systemu AKT-3", osoba.Text, opis.Text).Save());

                this.Cursor = Cursors.WaitCursor;
                // A negative result from SExNonQuery means the batch failed. The action then stops
                // before any XPO table or view is created.
                if (DB.BD.SExNonQuery(zapytania, 15) < 0)
                {
                    logs.Text += "\r\nBłąd tworzenia bazy.";
                    this.Cursor = Cursors.Default;
                    return;
                }
                
                // Wstawianie danych
                XPO.XPDB.NotarisXDB = new Classes.XPO.XPODBo(DB.BD.SBD.Serwer, DB.BD.SBD.BazaDanych, DB.BD.SBD.Port, DB.BD.SBD.Uzytkownik, DB.BD.SBD.Haslo);
                // Two sessions are opened with different flag values. s2 creates the XPO tables,
                // the last-id row and the municipality codes, while sessionUser runs the data
                // updates and the dictionary loads.
                DevExpress.Xpo.Session s2 = XPO.XPDB.NotarisXDB.SesionNew(true, true);
                DevExpress.Xpo.Session sessionUser = XPO.XPDB.NotarisXDB.SesionNew(true, false);
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPResWorker(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPAppointment(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPPlatnosc(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPKpkw(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPKpkw_wiersz(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPGiifTransakcja(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPGiifUserCertReg(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPGiifDocument(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPGiifDocStatus(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPUslugodawca(s2));
                XPO.XPDB.NotarisXDB.CreateTable(new XPO.Database.XPKurs_euro(s2));
                // Saving a new XPOstatnie_id object stores the initial last-id row through XPO.
                new XPO.Database.XPOstatnie_id(s2).Save();
                zapytania.Clear();
                // The finance views are created in a second batch, only after the XPO tables above
                // exist.
                zapytania.AddRange(XPO.Database.Views.XPVFinanseKasa.SQL_Create());
                zapytania.AddRange(XPO.Database.Views.XPVFinansePlatnosc.SQL_Create());
                zapytania.AddRange(XPO.Database.Views.XPVFinanseFaktura.SQL_Create());

                if (DB.BD.SExNonQuery(zapytania, 15) < 0)
                {
                    logs.Text += "\r\nBłąd tworzenia bazy.";
                    this.Cursor = Cursors.Default;
                    return;
                }
                
                // These updates run only after the tables they write to have been created in the
                // batches above.
                XPO.Database.XPAnkietaPytanie.UpdateTo_4_1_5(sessionUser);
                XPO.Database.XPRodzaj.Update(sessionUser);
                FluNH.FluDB.NotarisFDB = new FluNH.FluDBo(DB.BD.SBD.Serwer, DB.BD.SBD.BazaDanych, DB.BD.SBD.Uzytkownik, DB.BD.SBD.Haslo, DB.BD.SBD.Port);

                // Assigning with = instead of += clears the earlier progress text before the
                // dictionary downloads start.
                logs.Text = "Zakończono tworzenie";
                logs.Text += "\r\nPobieranie kodów TERYT. \r\nTerc";
                this.Refresh();
                XPO.Database.XPTerc.LoadData(sessionUser);
                logs.Text += "\r\nSimcRodz.";
                this.Refresh();
                XPO.Database.XPSimcRodz.LoadData(sessionUser);
                logs.Text += "\r\nSimc.";
                this.Refresh();
                XPO.Database.XPSimc.LoadData(sessionUser);
                logs.Text += "\r\nUlic.";
                this.Refresh();
                XPO.Database.XPUlic.LoadData(sessionUser);
                logs.Text += "\r\nKody TERYT pobrane.";

                logs.Text += "\r\nPobieranie kodów Urzędów Skarbowych.";
                this.Refresh();
                XPO.Database.XPKodus.ImportFromServer(sessionUser);
                logs.Text += "\r\nKody Urzędów skarbowych pobrane.";

                // Calls the US dictionary handler directly. That handler replaces DB.BD.SBD and
                // XPO.XPDB.NotarisXDB with a SysUser or NotSet connection, so the steps after it
                // run with that state, although s2 still belongs to the earlier XPODBo.
                toolStripLabel1_Click(new object(), new EventArgs());
                logs.Text += "\r\nPobieranie kodów Gmin.";
                this.Refresh();
                XPO.Database.XPEdkodygmin.UpdateFromServer(s2);
                logs.Text += "\r\nKody Gmin pobrane.";

                logs.Text += "\r\nPobieranie kodów wydziałów KW.";
                this.Refresh();
                FluNH.Entities.NumerWydzialuKW.Update();
                logs.Text += "\r\nKody wydziałów KW pobrane.";
            }
            catch(Exception ex)
            {
                // Any exception replaces the whole log with its message only, and the cursor is
                // reset after the catch.
                logs.Text = ex.Message;
            }
            this.Cursor = Cursors.Default;
        }

		#endregion


		#region Usuwanie
		/// <summary>
		/// Delete action. After a beep and a confirmation it drops the named database and removes
		/// the novice user's privileges on it.
		/// </summary>
		private void DestructionButton_Click(object sender, EventArgs e)
		{
            System.Console.Beep();
            if (MessageBox.Show("Czy napewno chcesz usunąć bazę danych?", "UWAGA OPERACJA NIEODWRACALNA!!!", MessageBoxButtons.YesNo) == DialogResult.No) return;
			
            try
            {
                //Walidacja
                this.Validate();
                Classes.Configuration.RepertoriumConfiguration.Baza = this.bazaDanychTextBox.Text;
                // The mysql system database is used so that the target database can be dropped.
                // NotSet is tried before SysUser here, which is the reverse of most other
                // handlers.
                DB.BD baza = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, "mysql", this.portTB.Value);
                
                if(!baza.Connected)
                    baza = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, "mysql", this.portTB.Value);

                if(!baza.Connected)
                {
                    logs.Text = "Problem z połączeniem " + baza.LastError;
                    return;
                }
                // A negative result covers both a missing database and missing rights. In that
                // case the privileges are not touched.
                if(baza.ExNonQuery("DROP DATABASE " + SqlName(this.bazaDanychTextBox.Text), 15) < 0)
                {
                    logs.Text = "Brak bazy lub brak uprawnień " + baza.LastError;
                    return;
                }
                baza.UserRemovePrivilages(DB.DBSysUsers.NoviceUser, this.bazaDanychTextBox.Text);
                logs.Text = "Zakończono usuwanie";
            }
            catch(Exception ex)
            {
                logs.Text = ex.ToString();
            }
        }
        #endregion

        #region Aktualizacje bazy danych
        /// <summary>
        /// Routes logger output into the logs box only while the update runs, then detaches the
        /// handler again. DBTools does all of the update work with the typed credentials.
        /// </summary>
        private void UpdateDataBase260Button_Click(object sender, EventArgs e)
        {
            Classes.SimpleLogger.Logging.Handlers.ControlLoggerHandler handler = new Classes.SimpleLogger.Logging.Handlers.ControlLoggerHandler(logs, "Text");
            Classes.SimpleLogger.Logger.LoggerHandlerManager.AddHandler(handler);

            Classes.MaintenanceTools.DBTools.UpdateDataBaseToCurrent( this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.rootTextBox.Text, this.hasloTextBox.Text, this.portTB.Value, this.ParentForm);

            Classes.SimpleLogger.Logger.LoggerHandlerManager.RemoveHandler(handler);
        }
        #endregion
        #endregion
        //Walidacja ogólna
        private void Validate()
        {
            if (this.osoba.Text.Trim().Length <= 0)
                throw new Exception("OperationView: Dane osoby wykonującej operację muszą być uzupełnione");
            if (this.opis.Text.Trim().Length <= 0)
                throw new Exception("OperationView: Dane opisu wykonywanej operacji muszą być uzupełnione");
        }

        /// <summary>
        /// Replaces the shared connection with one built from the typed credentials, then shows the
        /// statistics form modally. The using block disposes the form after it closes.
        /// </summary>
        private void zmienStatTSButton_Click(object sender, EventArgs e)
        {
            DB.BD.SBD = new DB.BD(this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.rootTextBox.Text, this.hasloTextBox.Text, this.portTB.Value);

            using (ZmienStatystykeForm f = new ZmienStatystykeForm())
                f.ShowDialog();
        }

        /// <summary>
        /// Recomputes the walidacja column for every row of klient and then of klient_archiwum.
        /// Classes.Walidacja.SprawdzKlienta works out the value from the NIP, PESEL and REGON, and
        /// each table's updates are sent as one batch through the shared connection.
        /// </summary>
        private void KontrolaKlientow()
        {
            // Klienci

            try
            {
                DataTable dt = DB.BD.SExQueryDT("SELECT id_klienta, nip, pesel, regon FROM klient");

                DataBase.Queries zapytania = new DataBase.Queries();

                string nip;
                string pesel;
                string regon;
                string id;
                string walidacja;

                foreach(DataRow dr in dt.Rows)
                {
                    nip = dr["nip"].ToString();
                    pesel = dr["pesel"].ToString();
                    regon = dr["regon"].ToString();
                    id = dr["id_klienta"].ToString();

                    walidacja = Classes.Walidacja.SprawdzKlienta(nip, pesel, regon);

                    // SqlText escapes both the computed value and the id, so quotes or backslashes
                    // in them cannot break the statement.
                    zapytania.Add("UPDATE klient SET walidacja='" + SqlText(walidacja) + "' WHERE id_klienta='" + SqlText(id) + "'");
                }

                // An empty table produces no queries, and the batch call is skipped.
                if(zapytania.Count > 0)
                    DB.BD.SExNonQuery(zapytania, 15);
            }
            catch(Exception ex)
            {
                throw ex;
            }

            try
            {
                DataTable dt = DB.BD.SExQueryDT("SELECT id_klienta, nip, pesel, regon FROM klient_archiwum");

                DataBase.Queries zapytania = new DataBase.Queries();

                string nip;
                string pesel;
                string regon;
                string id;
                string walidacja;

                foreach(DataRow dr in dt.Rows)
                {
                    nip = dr["nip"].ToString();
                    pesel = dr["pesel"].ToString();
                    regon = dr["regon"].ToString();
                    id = dr["id_klienta"].ToString();

                    walidacja = Classes.Walidacja.SprawdzKlienta(nip, pesel, regon);

                    zapytania.Add("UPDATE klient_archiwum SET walidacja='" + SqlText(walidacja) + "' WHERE id_klienta='" + SqlText(id) + "'");
                }

                if (zapytania.Count > 0)
                    DB.BD.SExNonQuery(zapytania, 15);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Renumbers numer_rejestracji_transakcji so that it counts from 1 within each registration
        /// date. Rows come sorted by date, so equal dates are adjacent. For example, dates A, A, B
        /// give the numbers 1, 2, 1.
        /// </summary>
        private void KontrolaKart()
        {
            string poprzedniaData = "";
            long nrRejTra;
            long nrOdnotowany = 0;
            try
            {
                DataTable dt = DB.BD.SExQueryDT("SELECT id_karty, data_rejestracji_transakcji FROM karta_transakcji ORDER BY data_rejestracji_transakcji");

                DataBase.Queries zapytania = new DataBase.Queries();

                foreach(DataRow dr in dt.Rows)
                {
                    nrRejTra = Convert.ToInt64(dr["id_karty"].ToString());

                    // Dates are compared as their string form. The first row always differs from
                    // the empty starting value, so the numbering starts at 1.
                    if(poprzedniaData == dr["data_rejestracji_transakcji"].ToString())
                    {
                        ++nrOdnotowany;
                    }
                    else
                    {
                        poprzedniaData = dr["data_rejestracji_transakcji"].ToString();
                        nrOdnotowany = 1;
                    }
                    zapytania.Add("UPDATE karta_transakcji SET numer_rejestracji_transakcji='" + nrOdnotowany.ToString() + "' WHERE id_karty='" + nrRejTra.ToString() + "'");
                }

                if(zapytania.Count != 0)
                    DB.BD.SExNonQuery(zapytania, 15);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Keeps the configuration IP in step with every edit. The designer sets the default text
        /// before this handler is attached, so only the constructor's assignment and user edits
        /// reach it.
        /// </summary>
        private void ip_TextChanged(object sender, EventArgs e)
        {
            Classes.Configuration.RepertoriumConfiguration.IP = this.ipTextBox.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Metody
        /// <summary>
        /// Runs each query on its own connection built from the typed credentials. An exception
        /// from one query is appended to the log and the loop moves on to the next, and the
        /// connection is disposed at the end.
        /// </summary>
        private void WykonajZapytania(DataBase.Queries zapytania)
        {
            DB.BD baza = new DB.BD(this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.rootTextBox.Text, this.hasloTextBox.Text, this.portTB.Value);

            foreach (string z in zapytania)
            {
                try
                {
                    baza.ExNonQuery(z, 15);
                }
                catch (Exception ex)
                {
                    this.logs.Text += ex.ToString();
                }
            }
            baza.Dispose();
        }

        /// <summary>
        /// Packs the current connection fields into a DBParameter for the helper forms, always with
        /// AutoLogin off, so the forms use exactly what is typed here.
        /// </summary>
        public DB.DBParameter DBParameter()
        {
            return new DB.DBParameter()
            {
                AutoLogin = false,
                Server = this.ipTextBox.Text,
                Port = this.portTB.Value,
                Database = this.bazaDanychTextBox.Text,
                UserID = this.rootTextBox.Text,
                Password = this.hasloTextBox.Text,
            };
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted SQL string. Backslashes are doubled, then
        /// quotes are doubled, so O'B\x becomes O''B\\x. Null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Quotes an identifier in backticks and doubles any backtick inside it. For example a`b
        /// becomes `a``b`, and null gives ``.
        /// </summary>
        private static string SqlName(string value)
        {
            return "`" + (value ?? "").Replace("`", "``") + "`";
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Designer-generated layout. The buttons that are hidden here and the FVAT button, which
        /// has no Click handler, take no action. The port box starts at 0, and the password box
        /// masks its input with '*'.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperationsView));
            this.LogiLabel = new System.Windows.Forms.Label();
            this.opis = new System.Windows.Forms.RichTextBox();
            this.OpisOperacjiLabel = new System.Windows.Forms.Label();
            this.osoba = new System.Windows.Forms.TextBox();
            this.OsobaWykonujacaLabel = new System.Windows.Forms.Label();
            this.AktualnaWersjaBazyDanychLabel = new System.Windows.Forms.Label();
            this.ipTextBox = new System.Windows.Forms.TextBox();
            this.IPLabel = new System.Windows.Forms.Label();
            this.logs = new System.Windows.Forms.RichTextBox();
            this.bazaDanychLabel = new System.Windows.Forms.Label();
            this.bazaDanychTextBox = new System.Windows.Forms.TextBox();
            this.rootLabel = new System.Windows.Forms.Label();
            this.rootTextBox = new System.Windows.Forms.TextBox();
            this.hasloLabel = new System.Windows.Forms.Label();
            this.hasloTextBox = new System.Windows.Forms.TextBox();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.zaktualizujKodyTerytGmin = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.zmienStatTSButton = new System.Windows.Forms.ToolStripButton();
            this.sprawdzStatTSButton = new System.Windows.Forms.ToolStripButton();
            this.wstawCzynnoscPomiedzyInneBT = new System.Windows.Forms.ToolStripButton();
            this.edytorWordRegCleanTSL = new System.Windows.Forms.ToolStripButton();
            this.wstawFVATPomiedzyTSB = new System.Windows.Forms.ToolStripButton();
            this.rozwiazWypisyCzynnosciTSB = new System.Windows.Forms.ToolStripButton();
            this.importDB_TSB = new System.Windows.Forms.ToolStripButton();
            this.exportDB_TSB = new System.Windows.Forms.ToolStripButton();
            this.exportOldDB_TSB = new System.Windows.Forms.ToolStripButton();
            this.zaktualizujOpisOsoby = new System.Windows.Forms.ToolStripButton();
            this.usunOstatniaWersjeTSB = new System.Windows.Forms.ToolStripButton();
            this.poprawZnakiTSB = new System.Windows.Forms.ToolStripButton();
            this.naprawUprawnieniaTSB = new System.Windows.Forms.ToolStripButton();
            this.importRejnetTSB = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.portTB = new AKT3.Controls.NumericBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // LogiLabel
            // 
            this.LogiLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LogiLabel.ForeColor = System.Drawing.Color.Black;
            this.LogiLabel.Location = new System.Drawing.Point(8, 94);
            this.LogiLabel.Name = "LogiLabel";
            this.LogiLabel.Size = new System.Drawing.Size(40, 20);
            this.LogiLabel.TabIndex = 19;
            this.LogiLabel.Text = "Logi";
            this.LogiLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // opis
            // 
            this.opis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.opis.ForeColor = System.Drawing.Color.Black;
            this.opis.HideSelection = false;
            this.opis.Location = new System.Drawing.Point(54, 39);
            this.opis.Name = "opis";
            this.opis.Size = new System.Drawing.Size(415, 50);
            this.opis.TabIndex = 10;
            this.opis.Text = "Operacje serwisowe";
            // 
            // OpisOperacjiLabel
            // 
            this.OpisOperacjiLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.OpisOperacjiLabel.ForeColor = System.Drawing.Color.Black;
            this.OpisOperacjiLabel.Location = new System.Drawing.Point(6, 38);
            this.OpisOperacjiLabel.Name = "OpisOperacjiLabel";
            this.OpisOperacjiLabel.Size = new System.Drawing.Size(42, 20);
            this.OpisOperacjiLabel.TabIndex = 9;
            this.OpisOperacjiLabel.Text = "Opis";
            this.OpisOperacjiLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // osoba
            // 
            this.osoba.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.osoba.ForeColor = System.Drawing.Color.Black;
            this.osoba.Location = new System.Drawing.Point(54, 16);
            this.osoba.Name = "osoba";
            this.osoba.Size = new System.Drawing.Size(415, 20);
            this.osoba.TabIndex = 8;
            this.osoba.Text = "Administrator";
            // 
            // OsobaWykonujacaLabel
            // 
            this.OsobaWykonujacaLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.OsobaWykonujacaLabel.ForeColor = System.Drawing.Color.Black;
            this.OsobaWykonujacaLabel.Location = new System.Drawing.Point(6, 16);
            this.OsobaWykonujacaLabel.Name = "OsobaWykonujacaLabel";
            this.OsobaWykonujacaLabel.Size = new System.Drawing.Size(100, 20);
            this.OsobaWykonujacaLabel.TabIndex = 7;
            this.OsobaWykonujacaLabel.Text = "Osoba";
            this.OsobaWykonujacaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AktualnaWersjaBazyDanychLabel
            // 
            this.AktualnaWersjaBazyDanychLabel.Location = new System.Drawing.Point(3, 25);
            this.AktualnaWersjaBazyDanychLabel.Name = "AktualnaWersjaBazyDanychLabel";
            this.AktualnaWersjaBazyDanychLabel.Size = new System.Drawing.Size(88, 20);
            this.AktualnaWersjaBazyDanychLabel.TabIndex = 4;
            this.AktualnaWersjaBazyDanychLabel.Text = "Wersja ";
            this.AktualnaWersjaBazyDanychLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ipTextBox
            // 
            this.ipTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ipTextBox.Location = new System.Drawing.Point(113, 15);
            this.ipTextBox.Name = "ipTextBox";
            this.ipTextBox.Size = new System.Drawing.Size(89, 20);
            this.ipTextBox.TabIndex = 0;
            this.ipTextBox.Text = "127.0.0.1";
            this.ipTextBox.TextChanged += new System.EventHandler(this.ip_TextChanged);
            // 
            // IPLabel
            // 
            this.IPLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.IPLabel.ForeColor = System.Drawing.Color.Black;
            this.IPLabel.Location = new System.Drawing.Point(69, 16);
            this.IPLabel.Name = "IPLabel";
            this.IPLabel.Size = new System.Drawing.Size(38, 20);
            this.IPLabel.TabIndex = 2;
            this.IPLabel.Text = "Adres";
            this.IPLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // logs
            // 
            this.logs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.logs.ForeColor = System.Drawing.Color.Black;
            this.logs.Location = new System.Drawing.Point(54, 95);
            this.logs.Name = "logs";
            this.logs.ReadOnly = true;
            this.logs.Size = new System.Drawing.Size(418, 84);
            this.logs.TabIndex = 20;
            this.logs.TabStop = false;
            this.logs.Text = "";
            this.logs.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.logs_LinkClicked);
            this.logs.TextChanged += new System.EventHandler(this.logs_TextChanged);
            // 
            // bazaDanychLabel
            // 
            this.bazaDanychLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bazaDanychLabel.ForeColor = System.Drawing.Color.Black;
            this.bazaDanychLabel.Location = new System.Drawing.Point(8, 38);
            this.bazaDanychLabel.Name = "bazaDanychLabel";
            this.bazaDanychLabel.Size = new System.Drawing.Size(97, 20);
            this.bazaDanychLabel.TabIndex = 2;
            this.bazaDanychLabel.Text = "Nazwa bazy";
            this.bazaDanychLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bazaDanychTextBox
            // 
            this.bazaDanychTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bazaDanychTextBox.Location = new System.Drawing.Point(113, 38);
            this.bazaDanychTextBox.Name = "bazaDanychTextBox";
            this.bazaDanychTextBox.Size = new System.Drawing.Size(89, 20);
            this.bazaDanychTextBox.TabIndex = 1;
            this.bazaDanychTextBox.Text = "akt3";
            // 
            // rootLabel
            // 
            this.rootLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rootLabel.ForeColor = System.Drawing.Color.Black;
            this.rootLabel.Location = new System.Drawing.Point(229, 10);
            this.rootLabel.Name = "rootLabel";
            this.rootLabel.Size = new System.Drawing.Size(104, 32);
            this.rootLabel.TabIndex = 2;
            this.rootLabel.Text = "Nazwa użytkownika";
            this.rootLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rootTextBox
            // 
            this.rootTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rootTextBox.Location = new System.Drawing.Point(339, 15);
            this.rootTextBox.Name = "rootTextBox";
            this.rootTextBox.Size = new System.Drawing.Size(101, 20);
            this.rootTextBox.TabIndex = 2;
            this.rootTextBox.Text = "root";
            // 
            // hasloLabel
            // 
            this.hasloLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hasloLabel.ForeColor = System.Drawing.Color.Black;
            this.hasloLabel.Location = new System.Drawing.Point(229, 38);
            this.hasloLabel.Name = "hasloLabel";
            this.hasloLabel.Size = new System.Drawing.Size(102, 23);
            this.hasloLabel.TabIndex = 2;
            this.hasloLabel.Text = "Hasło";
            this.hasloLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hasloTextBox
            // 
            this.hasloTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.hasloTextBox.Location = new System.Drawing.Point(339, 38);
            this.hasloTextBox.Name = "hasloTextBox";
            this.hasloTextBox.PasswordChar = '*';
            this.hasloTextBox.Size = new System.Drawing.Size(101, 20);
            this.hasloTextBox.TabIndex = 3;
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(242)))), ((int)(((byte)(203)))));
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.zaktualizujKodyTerytGmin,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton4,
            this.toolStripButton5,
            this.zmienStatTSButton,
            this.sprawdzStatTSButton,
            this.wstawCzynnoscPomiedzyInneBT,
            this.edytorWordRegCleanTSL,
            this.wstawFVATPomiedzyTSB,
            this.rozwiazWypisyCzynnosciTSB,
            this.importDB_TSB,
            this.exportDB_TSB,
            this.exportOldDB_TSB,
            this.zaktualizujOpisOsoby,
            this.usunOstatniaWersjeTSB,
            this.poprawZnakiTSB,
            this.naprawUprawnieniaTSB,
            this.importRejnetTSB,
            this.toolStripLabel1});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(482, 25);
            this.toolStrip.TabIndex = 21;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.LightGreen;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(67, 22);
            this.toolStripButton3.Text = "Utwórz";
            this.toolStripButton3.Click += new System.EventHandler(this.CreationButton_Click);
            // 
            // zaktualizujKodyTerytGmin
            // 
            this.zaktualizujKodyTerytGmin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.zaktualizujKodyTerytGmin.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.zaktualizujKodyTerytGmin.Image = ((System.Drawing.Image)(resources.GetObject("zaktualizujKodyTerytGmin.Image")));
            this.zaktualizujKodyTerytGmin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zaktualizujKodyTerytGmin.Name = "zaktualizujKodyTerytGmin";
            this.zaktualizujKodyTerytGmin.Size = new System.Drawing.Size(203, 22);
            this.zaktualizujKodyTerytGmin.Text = "Aktualizuj kody TERYT 2016-01-22";
            this.zaktualizujKodyTerytGmin.Visible = false;
            this.zaktualizujKodyTerytGmin.Click += new System.EventHandler(this.zaktualizujKodyTerytGmin_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.LightGreen;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(107, 22);
            this.toolStripButton1.Text = "Aktualizuj do  ";
            this.toolStripButton1.ToolTipText = "Aktualizuj do  ";
            this.toolStripButton1.Click += new System.EventHandler(this.UpdateDataBase260Button_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.LightGreen;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(55, 22);
            this.toolStripButton2.Text = "Usuń";
            this.toolStripButton2.Click += new System.EventHandler(this.DestructionButton_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(100, 20);
            this.toolStripButton4.Text = "Indexowanie";
            this.toolStripButton4.Click += new System.EventHandler(this.IndexButton_Click);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(68, 20);
            this.toolStripButton5.Text = "Napraw";
            this.toolStripButton5.ToolTipText = "Naprawa bazy danych";
            this.toolStripButton5.Click += new System.EventHandler(this.CorrectionButton_Click);
            // 
            // zmienStatTSButton
            // 
            this.zmienStatTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.zmienStatTSButton.Image = ((System.Drawing.Image)(resources.GetObject("zmienStatTSButton.Image")));
            this.zmienStatTSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zmienStatTSButton.Name = "zmienStatTSButton";
            this.zmienStatTSButton.Size = new System.Drawing.Size(172, 19);
            this.zmienStatTSButton.Text = "Narzędzie aktualizacji statystyk";
            this.zmienStatTSButton.Click += new System.EventHandler(this.zmienStatTSButton_Click);
            // 
            // sprawdzStatTSButton
            // 
            this.sprawdzStatTSButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sprawdzStatTSButton.Image = ((System.Drawing.Image)(resources.GetObject("sprawdzStatTSButton.Image")));
            this.sprawdzStatTSButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sprawdzStatTSButton.Name = "sprawdzStatTSButton";
            this.sprawdzStatTSButton.Size = new System.Drawing.Size(161, 19);
            this.sprawdzStatTSButton.Text = "Sprawdź statystykę MsNot24";
            this.sprawdzStatTSButton.Click += new System.EventHandler(this.sprawdzStatTSButton_Click);
            // 
            // wstawCzynnoscPomiedzyInneBT
            // 
            this.wstawCzynnoscPomiedzyInneBT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.wstawCzynnoscPomiedzyInneBT.Image = ((System.Drawing.Image)(resources.GetObject("wstawCzynnoscPomiedzyInneBT.Image")));
            this.wstawCzynnoscPomiedzyInneBT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wstawCzynnoscPomiedzyInneBT.Name = "wstawCzynnoscPomiedzyInneBT";
            this.wstawCzynnoscPomiedzyInneBT.Size = new System.Drawing.Size(179, 19);
            this.wstawCzynnoscPomiedzyInneBT.Text = "Wstaw czynność pomiedzy inne";
            this.wstawCzynnoscPomiedzyInneBT.Click += new System.EventHandler(this.wstawCzynnoscPomiedzyInneBT_Click);
            // 
            // edytorWordRegCleanTSL
            // 
            this.edytorWordRegCleanTSL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.edytorWordRegCleanTSL.Image = ((System.Drawing.Image)(resources.GetObject("edytorWordRegCleanTSL.Image")));
            this.edytorWordRegCleanTSL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.edytorWordRegCleanTSL.Name = "edytorWordRegCleanTSL";
            this.edytorWordRegCleanTSL.Size = new System.Drawing.Size(229, 19);
            this.edytorWordRegCleanTSL.Text = "Wyczyść wpisy o edytorze Word z rejestru";
            this.edytorWordRegCleanTSL.Click += new System.EventHandler(this.edytorWordRegCleanTSL_Click);
            // 
            // wstawFVATPomiedzyTSB
            // 
            this.wstawFVATPomiedzyTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.wstawFVATPomiedzyTSB.Image = ((System.Drawing.Image)(resources.GetObject("wstawFVATPomiedzyTSB.Image")));
            this.wstawFVATPomiedzyTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wstawFVATPomiedzyTSB.Name = "wstawFVATPomiedzyTSB";
            this.wstawFVATPomiedzyTSB.Size = new System.Drawing.Size(129, 19);
            this.wstawFVATPomiedzyTSB.Text = "Wstaw FVAT pomiędzy";
            // 
            // rozwiazWypisyCzynnosciTSB
            // 
            this.rozwiazWypisyCzynnosciTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.rozwiazWypisyCzynnosciTSB.Image = ((System.Drawing.Image)(resources.GetObject("rozwiazWypisyCzynnosciTSB.Image")));
            this.rozwiazWypisyCzynnosciTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rozwiazWypisyCzynnosciTSB.Name = "rozwiazWypisyCzynnosciTSB";
            this.rozwiazWypisyCzynnosciTSB.Size = new System.Drawing.Size(220, 19);
            this.rozwiazWypisyCzynnosciTSB.Text = "Rozwiąż wypisy powiązane z czynnością";
            this.rozwiazWypisyCzynnosciTSB.Click += new System.EventHandler(this.rozwiazWypisyCzynnosciTSB_Click);
            // 
            // importDB_TSB
            // 
            this.importDB_TSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.importDB_TSB.Image = ((System.Drawing.Image)(resources.GetObject("importDB_TSB.Image")));
            this.importDB_TSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.importDB_TSB.Name = "importDB_TSB";
            this.importDB_TSB.Size = new System.Drawing.Size(158, 19);
            this.importDB_TSB.Text = "Wczytaj bazę danych z pliku";
            this.importDB_TSB.Click += new System.EventHandler(this.importDB_TSB_Click);
            // 
            // exportDB_TSB
            // 
            this.exportDB_TSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.exportDB_TSB.Image = ((System.Drawing.Image)(resources.GetObject("exportDB_TSB.Image")));
            this.exportDB_TSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportDB_TSB.Name = "exportDB_TSB";
            this.exportDB_TSB.Size = new System.Drawing.Size(204, 19);
            this.exportDB_TSB.Text = "Wykonaj kopię bazy danych do pliku";
            this.exportDB_TSB.Click += new System.EventHandler(this.exportDB_TSB_Click);
            // 
            // exportOldDB_TSB
            // 
            this.exportOldDB_TSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.exportOldDB_TSB.Image = ((System.Drawing.Image)(resources.GetObject("exportOldDB_TSB.Image")));
            this.exportOldDB_TSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportOldDB_TSB.Name = "exportOldDB_TSB";
            this.exportOldDB_TSB.Size = new System.Drawing.Size(106, 19);
            this.exportOldDB_TSB.Text = "Eksport bazy < 5.0";
            this.exportOldDB_TSB.Visible = false;
            this.exportOldDB_TSB.Click += new System.EventHandler(this.exportOldDB_TSB_Click);
            // 
            // zaktualizujOpisOsoby
            // 
            this.zaktualizujOpisOsoby.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.zaktualizujOpisOsoby.Image = ((System.Drawing.Image)(resources.GetObject("zaktualizujOpisOsoby.Image")));
            this.zaktualizujOpisOsoby.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zaktualizujOpisOsoby.Name = "zaktualizujOpisOsoby";
            this.zaktualizujOpisOsoby.Size = new System.Drawing.Size(214, 19);
            this.zaktualizujOpisOsoby.Text = "Zaktualizuj opis osoby w czynnościach";
            this.zaktualizujOpisOsoby.Click += new System.EventHandler(this.zaktualizujOpisOsoby_Click);
            // 
            // usunOstatniaWersjeTSB
            // 
            this.usunOstatniaWersjeTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.usunOstatniaWersjeTSB.Image = ((System.Drawing.Image)(resources.GetObject("usunOstatniaWersjeTSB.Image")));
            this.usunOstatniaWersjeTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.usunOstatniaWersjeTSB.Name = "usunOstatniaWersjeTSB";
            this.usunOstatniaWersjeTSB.Size = new System.Drawing.Size(189, 19);
            this.usunOstatniaWersjeTSB.Text = "Usuń informację o ostatniej wersji";
            this.usunOstatniaWersjeTSB.Click += new System.EventHandler(this.usunOstatniaWersjeTSB_Click);
            // 
            // poprawZnakiTSB
            // 
            this.poprawZnakiTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.poprawZnakiTSB.Image = ((System.Drawing.Image)(resources.GetObject("poprawZnakiTSB.Image")));
            this.poprawZnakiTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.poprawZnakiTSB.Name = "poprawZnakiTSB";
            this.poprawZnakiTSB.Size = new System.Drawing.Size(119, 19);
            this.poprawZnakiTSB.Text = "Popraw znaki ę ą Ę Ą";
            this.poprawZnakiTSB.Click += new System.EventHandler(this.poprawZnakiTSB_Click);
            // 
            // naprawUprawnieniaTSB
            // 
            this.naprawUprawnieniaTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.naprawUprawnieniaTSB.Image = ((System.Drawing.Image)(resources.GetObject("naprawUprawnieniaTSB.Image")));
            this.naprawUprawnieniaTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.naprawUprawnieniaTSB.Name = "naprawUprawnieniaTSB";
            this.naprawUprawnieniaTSB.Size = new System.Drawing.Size(120, 19);
            this.naprawUprawnieniaTSB.Text = "Napraw uprawnienia";
            this.naprawUprawnieniaTSB.Click += new System.EventHandler(this.naprawUprawnieniaTSB_Click);
            // 
            // importRejnetTSB
            // 
            this.importRejnetTSB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.importRejnetTSB.Image = ((System.Drawing.Image)(resources.GetObject("importRejnetTSB.Image")));
            this.importRejnetTSB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.importRejnetTSB.Name = "importRejnetTSB";
            this.importRejnetTSB.Size = new System.Drawing.Size(110, 19);
            this.importRejnetTSB.Text = "Import bazy Rejnet";
            this.importRejnetTSB.ToolTipText = "Import bazy Rejnet\r\n- Klientci";
            this.importRejnetTSB.Click += new System.EventHandler(this.importRejnetTSB_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.portTB);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.IPLabel);
            this.groupBox1.Controls.Add(this.hasloTextBox);
            this.groupBox1.Controls.Add(this.hasloLabel);
            this.groupBox1.Controls.Add(this.rootTextBox);
            this.groupBox1.Controls.Add(this.rootLabel);
            this.groupBox1.Controls.Add(this.bazaDanychTextBox);
            this.groupBox1.Controls.Add(this.bazaDanychLabel);
            this.groupBox1.Controls.Add(this.ipTextBox);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupBox1.ForeColor = System.Drawing.Color.OrangeRed;
            this.groupBox1.Location = new System.Drawing.Point(3, 43);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(472, 82);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dane serwera bazy danych";
            // 
            // portTB
            // 
            this.portTB.BackTextColor = System.Drawing.SystemColors.Window;
            this.portTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.portTB.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.portTB.Location = new System.Drawing.Point(113, 59);
            this.portTB.Name = "portTB";
            this.portTB.Size = new System.Drawing.Size(89, 20);
            this.portTB.TabIndex = 4;
            this.portTB.Value = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(8, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Port";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.osoba);
            this.groupBox2.Controls.Add(this.OsobaWykonujacaLabel);
            this.groupBox2.Controls.Add(this.OpisOperacjiLabel);
            this.groupBox2.Controls.Add(this.opis);
            this.groupBox2.Controls.Add(this.logs);
            this.groupBox2.Controls.Add(this.LogiLabel);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupBox2.ForeColor = System.Drawing.Color.OrangeRed;
            this.groupBox2.Location = new System.Drawing.Point(3, 128);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(475, 182);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Dane wykonywanych czynności";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(146, 15);
            this.toolStripLabel1.Text = "Aktualizacja słowników US dla  GIIF";
            this.toolStripLabel1.Click += new System.EventHandler(this.toolStripLabel1_Click);
            // 
            // OperationsView
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(242)))), ((int)(((byte)(203)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.AktualnaWersjaBazyDanychLabel);
            this.Controls.Add(this.toolStrip);
            this.Name = "OperationsView";
            this.Size = new System.Drawing.Size(482, 313);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Checks this year's and last year's activities that have an act number. It lists those
        /// with no type link, and it moves the superior flag away from a link of type number "101"
        /// when the same activity has another link.
        /// </summary>
        private void sprawdzStatTSButton_Click(object sender, EventArgs e)
        {
            DB.BD.SBD = new DB.BD(this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.rootTextBox.Text, this.hasloTextBox.Text, this.portTB.Value);
            DB.BD bd = DB.BD.SBD;
            
            // The LIKE patterns match repertory numbers that end in the four-digit year. Ordering
            // by id and then by czy_nadrzedny DESC puts each activity's superior link first,
            // directly followed by its other links.
            DataTable czynnosciBezStat = bd.ExQueryDT("SELECT c.id_czynnosci, numer_repertorium, numer_aktu, data, tytul, id_powiazania, czy_nadrzedny, numer, r.nazwa FROM czynnosc c LEFT JOIN powiazanie_czynnosc_rodzaj pr USING(id_czynnosci) LEFT JOIN rodzaj r USING(id_rodzaju) WHERE (numer_repertorium LIKE('%" + DateTime.Now.ToString("yyyy") + "') OR numer_repertorium LIKE('%" + DateTime.Now.AddYears(-1).ToString("yyyy") + @"')) AND numer_aktu>0 ORDER BY c.id_czynnosci, czy_nadrzedny DESC");

            string naprawa = @"Czynnosci bez statystyki: " + "\r\n";
            
            // Each row is compared with the next one. The last row is therefore only read as the
            // neighbour of the row before it.
            for(int x = 0; x < czynnosciBezStat.Rows.Count-1; x++)
            {
                DataRow r = czynnosciBezStat.Rows[x];
                DataRow r2 = czynnosciBezStat.Rows[x + 1];
                string id = r["id_czynnosci"].ToString();
                string idpow = r["id_powiazania"].ToString();

                // An empty id_powiazania means the activity has no type link at all. Its repertory
                // number is collected into naprawa, written to the log, and is not modified.
                if (idpow.Length == 0)
                {
                    naprawa += r["numer_repertorium"].ToString() + ", ";
                }
                else
                {
                    string czyTu = r["czy_nadrzedny"].ToString();
                    // Example: activity 7 has link 10 (numer 101, superior) followed by link 11.
                    // Link 10 is set to 0 and link 11 to 1, so the other type becomes superior.
                    if (r["numer"].ToString() == "101" && czyTu == "1" && id == r2["id_czynnosci"].ToString())
                    {
                        DB.BD.SBD.ExNonQuery("UPDATE powiazanie_czynnosc_rodzaj SET czy_nadrzedny = 0 WHERE id_powiazania = " + idpow + ";", 15);
                        DB.BD.SBD.ExNonQuery("UPDATE powiazanie_czynnosc_rodzaj SET czy_nadrzedny = 1 WHERE id_powiazania = " + r2["id_powiazania"].ToString() + ";", 15);
                    }
                }
            }
            // The list is appended to the log even when it is empty, in which case only the
            // heading line is added.
            logs.Text += naprawa + "\r\n";
        }

        private void wstawCzynnoscPomiedzyInneBT_Click(object sender, EventArgs e)
        {
            // The form gets the typed connection settings through DBParameter and is shown
            // modally.
            WstawCzynnoscPomiedzyForm f = new WstawCzynnoscPomiedzyForm(DBParameter());

            f.ShowDialog();
        }

        private void edytorWordRegCleanTSL_Click(object sender, EventArgs e)
        {
            // Nothing is removed unless the user answers Yes. The message then reports the count
            // returned by ClearEdytorWordRegistryEntries.
            if(MessageBox.Show("Nastąpi czyszczenie rejestu z wpisów Edytora Word, Edytor powinien być odinstalowany.\r\nCzy kontynuować operację?", "Uwaga", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                MessageBox.Show("Usunięto " + Classes.MaintenanceTools.MTools.ClearEdytorWordRegistryEntries().ToString() + " wpisów");
            }
        }

        private void rozwiazWypisyCzynnosciTSB_Click(object sender, EventArgs e)
        {
            // Same pattern as the insert form: the typed connection settings are passed to the
            // form, which is shown modally.
            RozwiazWypisyForm f = new RozwiazWypisyForm(DBParameter());

            f.ShowDialog();
        }
        /// <summary>
        /// Tests a connection to the test database with the typed, SysUser and NotSet accounts,
        /// then imports the file into the named database using whichever account succeeded.
        /// </summary>
        private void importDB_TSB_Click(object sender, EventArgs e)
        {
            DB.BD baza = new DB.BD(this.ipTextBox.Text, "test", this.rootTextBox.Text, this.hasloTextBox.Text, this.portTB.Value);
            // The error is captured after the first attempt only, so the failure message shows why
            // the typed credentials were rejected.
            string blad = baza.LastError;

            if(baza == null || !baza.Connected)
                baza = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, "test", this.portTB.Value);

            if(baza == null || !baza.Connected)
                baza = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, "test", this.portTB.Value);

            if(baza == null || !baza.Connected)
            {
                MessageBox.Show("Połaczenie nie udane !!!\r\n" + blad, "Uwaga !!!");
                return;
            }

            // The import runs with whichever account connected, on the port typed in the box.
            Lib.Baza.ImportFromFile(this.bazaDanychTextBox.Text, this.ipTextBox.Text, baza.Uzytkownik, baza.Haslo, string.Empty, this.portTB.Value);
        }

        /// <summary>
        /// Tries the typed credentials, then the novice, SysUser and NotSet accounts against the
        /// named database itself, and exports with the first one that connects.
        /// </summary>
        private void exportDB_TSB_Click(object sender, EventArgs e)
        {
            DB.BD baza = new DB.BD(this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.rootTextBox.Text, this.hasloTextBox.Text, this.portTB.Value);
            string blad = baza.LastError;

            if(baza == null || !baza.Connected)
                baza = new DB.BD(DB.DBSysUsers.NoviceUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);

            if(baza == null || !baza.Connected)
                baza = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);

            if(baza == null || !baza.Connected)
                baza = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);

            if(baza == null || !baza.Connected)
            {
                MessageBox.Show("Połaczenie nie udane !!!\r\n" + blad, "Uwaga !!!");
                return;
            }

            // The export also uses the typed port and the account that succeeded in the fallback chain.
            Lib.Baza.ExportToFile(this.bazaDanychTextBox.Text, this.ipTextBox.Text, baza.Uzytkownik, baza.Haslo, string.Empty, this.portTB.Value);
        }

        private void exportOldDB_TSB_Click(object sender, EventArgs e)
        {
            // The old-format export gets the typed user and password directly, with no connection
            // test and no port argument.
            Lib.Baza.ExportOldToFile(this.bazaDanychTextBox.Text, this.ipTextBox.Text, this.rootTextBox.Text, this.hasloTextBox.Text, "", false, false);
        }

        /// <summary>
        /// Rebuilds the strony text of every activity from the archived data of its linked clients.
        /// Activities whose strony is exactly "jak wyżej" are left unchanged.
        /// </summary>
        private void zaktualizujOpisOsoby_Click(object sender, EventArgs e)
        {

            // The connection uses a fixed account given in this call, not the typed credentials,
            // and polacz opens it explicitly.
            DB.BD tempDB = new DB.BD(DB.DBType.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, "akt3", "akt3", this.portTB.Value);

            tempDB.polacz(false);

            int ilosc = Convert.ToInt32(tempDB.ExQueryS("SELECT count(*) FROM czynnosc;"));
            int id = 0;

            string opis = "";

            for(int i = 0; i < ilosc; i++)
            {
                // Each activity is fetched on its own with LIMIT offset,1, so the loop makes one
                // round trip per row, walking offsets 0 to the count minus 1.
                DataTable dtczyn = tempDB.ExQueryDT("SELECT id_czynnosci, strony FROM czynnosc LIMIT " + i.ToString() + ",1; ");
                id = Convert.ToInt32(dtczyn.Rows[0][0].ToString());

                if(dtczyn.Rows.Count >= 1)
                {
                    opis = dtczyn.Rows[0][1].ToString();

                    if(opis != "jak wyżej")
                    {
                        opis = "";

                        int iterator = 1;
                        // Clients are visited in link order, so their numbering follows the order
                        // of the powiazanie_czynnosc_klient rows.
                        foreach(DataRow dr1 in tempDB.ExQueryDT("SELECT id_klienta FROM powiazanie_czynnosc_klient WHERE id_czynnosci = " + id.ToString() + " ORDER BY id_powiazania;").Rows)
                        {
                            DataTable Klient = tempDB.ExQueryDT("SELECT * FROM klient_archiwum WHERE id_klienta = " + dr1[0].ToString() + ";");
                            if(Klient.Rows.Count >= 1)
                            {
                                DataRow dr = Klient.Rows[0];
                                string adres = "";
                                // The address line is written when any of postcode, town or street
                                // is non-empty. The house and flat numbers are appended to it
                                // without a check.
                                if(dr["kod_pocztowy"].ToString().Length + dr["miejscowosc"].ToString().Length + dr["ulica"].ToString().Length > 0)
                                {
                                    adres += "Adres:" + dr["kod_pocztowy"].ToString() + " "
                                    + dr["miejscowosc"].ToString() + " "
                                    + dr["ulica"].ToString() + dr["numer_domu"].ToString()
                                    + " " + dr["numer_lokalu"].ToString() + "\r\n";
                                }
                                
                                if(dr["pesel"].ToString().Length > 0)
                                    adres += "PESEL:" + dr["pesel"].ToString() + "\r\n";
                                if(dr["nip"].ToString().Length > 0)
                                    adres += "NIP:" + dr["nip"].ToString() + "\r\n";
                                if(dr["regon"].ToString().Length > 0)
                                    adres += "REGON:" + dr["regon"].ToString() + "\r\n";
                                if(dr["numer_dokumentu_tozsamosci"].ToString().Length > 0)
                                    adres += "Dokument Tożsamości:" + dr["numer_dokumentu_tozsamosci"].ToString() + "\r\n";
                                // The name line trims the blank parts. For example, nazwisko "A",
                                // imie "B" and an empty nazwa give "1.A B".
                                opis += iterator + "." + (dr["nazwisko"].ToString() + " " + dr["imie"].ToString() + " " + dr["nazwa"].ToString()).Trim() + "\r\n";
                                opis += adres;
                                opis += dr["opis"].ToString() + "\r\n";
                                ++iterator;
                            }
                        }
                        // Removes the leading and trailing line breaks left by the per-client
                        // blocks before the text is written back through SqlText.
                        opis = opis.Trim(new char[2] { '\r', '\n' });
                        tempDB.ExNonQuery("UPDATE czynnosc set strony = '" + SqlText(opis) + "' WHERE id_czynnosci = " + id.ToString() + ";", 15);
                    }
                }
            }
            tempDB.Rozlacz();
            MessageBox.Show("Dane zaktualizowane.");
        }

        /// <summary>
        /// Downloads the TERC dictionary as XML and streams through it. For every row of kinds 1 to
        /// 5 it adds or renames a client entry that carries the municipality's code and names, and
        /// then logs how many entries were added and updated.
        /// </summary>
        private void zaktualizujKodyTerytGmin_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            logs.Text += "Aktualizacja gmin i kodów TERYT.\r\nProszę czekać. Aktualizacja może potrwać parę minut.\r\n";
            this.Refresh();
            
            DB.BD tempDB = new DB.BD(DB.DBType.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, "akt3", "akt3", this.portTB.Value);
            tempDB.polacz(false);

            int iloscDodawan = 0;
            int iloscAkt = 0;
            // When the fixed-account connection fails, nothing is downloaded. Only the failure
            // line is logged.
            if(tempDB.Connected)
            {
                logs.Text += "Połączono z bazą " + tempDB.BazaDanych + " na " + tempDB.Serwer + "\r\n";
                this.Refresh();

                string web = Classes.Internet.WebPage.DownloadString(@"http://portal.example/slowniki/TERC/TERC_01012016.xml");

                using(XmlReader reader = XmlReader.Create(new StringReader(web)))
                {
                    string t = "";

                    string kod = "";

                    string powiat = "";
                    string miast = "";
                    string wojewodztwo = "";
                    string nazdod = "";
                    string rodzaj = "";

                    bool zapisz = false;
                    while(reader.Read())
                    {
                        switch(reader.NodeType)
                        {
                            case XmlNodeType.Element: // The node is an element.
                                t = reader.Name;
                                // A new row resets only the code, the extra name and the kind. The
                                // voivodeship and county names carry over from earlier rows, which
                                // lets a municipality row reuse its parents' names.
                                if(reader.Name == "row")
                                {
                                    kod = "";
                                    nazdod = "";
                                    rodzaj = "";
                                }
                                if(reader.Name == "col")
                                    if(reader.HasAttributes) // If attributes exist
                                    {
                                        // The first attribute is taken as the column name.
                                        // reader.Read() then moves onto the column's text, which
                                        // is trimmed of spaces and line breaks.
                                        string attr = reader.GetAttribute(0);
                                        reader.Read();
                                        t = reader.Value.Trim(new char[] { ' ', '\r', '\n' });
                                        switch(attr)
                                        {
                                            case "STAN_NA":
                                                break;
                                            case "WOJ":
                                            case "POW":
                                            case "GMI":
                                                // Codes are concatenated. For example WOJ "02", POW
                                                // "01", GMI "01" and RODZ "1" build the 7-character
                                                // kod "0201011".
                                                if(t.Length > 0)
                                                    kod += t;
                                                break;
                                            case "RODZ":
                                                if(t.Length > 0)
                                                {
                                                    kod += t;
                                                    rodzaj = t;
                                                }
                                                break;
                                            case "NAZWA":
                                                // The name is assigned by how far the code has
                                                // grown. Two characters means a voivodeship, four a
                                                // county and seven a municipality, and any other
                                                // length is ignored.
                                                if(kod.Length == 2)//WOJEWODZTWO
                                                    wojewodztwo = t;
                                                else
                                                    if(kod.Length == 4)//POWIAT
                                                        powiat = t;
                                                    else
                                                        if(kod.Length == 7)//GMINA
                                                            miast = t;
                                                break;
                                            case "NAZDOD":
                                                nazdod = t;
                                                // Saving is triggered when NAZDOD is reached, so
                                                // NAZWA and the code parts must come earlier in the
                                                // row to be included.
                                                if(rodzaj == "1" || rodzaj == "2" || rodzaj == "3" || rodzaj == "4" || rodzaj == "5")
                                                    zapisz = true;
                                                break;
                                        }
                                    }
                                break;
                            // Handles text of col elements that have no attributes. It uses the
                            // same code-length rule as NAZWA.
                            case XmlNodeType.Text:
                                t = reader.Value;
                                if(kod.Length == 2)//WOJEWODZTWO
                                    wojewodztwo = t;
                                else
                                    if(kod.Length == 4)//POWIAT
                                        powiat = t;
                                    else
                                        if(kod.Length == 7)//GMINA
                                            miast = t;
                                
                                break;
                            case XmlNodeType.ProcessingInstruction:
                            case XmlNodeType.XmlDeclaration:
                                t = reader.Value;
                                break;
                            case XmlNodeType.Comment:
                                t = reader.Value;
                                break;
                            case XmlNodeType.EndElement:
                                break;
                        }

                        // The flag is checked in the same loop pass that set it, so each
                        // qualifying row is written once and the flag is then cleared.
                        if(zapisz)
                        {
                            switch(insertGmina(kod, powiat, miast, wojewodztwo, nazdod, tempDB))
                            {
                                case 0:
                                    logs.Text += "Problem z wpisem " + kod + ", " + powiat + ", " + miast + ", " + wojewodztwo + "\r\n";
                                    break;
                                case 1:
                                    ++iloscAkt;
                                    break;
                                case 2:
                                    ++iloscDodawan;
                                    break;
                            }
                            zapisz = false;
                        }
                    }
                }
                logs.Text += "Ukończono aktualizację gmin z kodem TERYT.\r\n";
                logs.Text += "Dodano " + iloscDodawan.ToString() + " gmin, zaktualizowano " + iloscAkt.ToString() + " gmin.\r\n";
                logs.Text += "Zobacz jak używać nowych kodów TERYT i link http://portal.example/wiadomosci/366-deklaracje-pcc-i-sd-wreszcie-beda-wysylane-przez-notariuszy-elektronicznie \r\n";
                logs.Text += "Aktualne kody http://portal.example/slowniki/TERC/TERC_01012016.xml \r\n";
                this.Refresh();
            }
            else
            {
                logs.Text += "Brak połączenia za bazą aktualizacja gmin z kodem TERYT nieudana !!!\r\n";
                this.Refresh();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Adds or updates a client whose name encodes a municipality. It returns 0 on a database
        /// failure, 1 after an update and 2 after an insert. The rodzaj parameter receives the
        /// extra name, not the kind code.
        /// </summary>
        private int insertGmina(string kod, string powiat, string gmina, string wojewodztwo, string rodzaj, DB.BD baza)
        {
            int res = 0;
            
            // The name joins the municipality, extra name, county, voivodeship and code, and ends
            // with "Teryt". The search below finds the entry again by that last part together with
            // the code.
            string n = gmina + ", " + rodzaj + ", " + powiat + ", " + wojewodztwo + ", " + kod + ", Teryt";
            
            string id = "";

            string t = baza.ExQueryS("SELECT MAX(id_klienta) FROM Klient;");

            // An empty MAX (an empty table) starts the ids at 1. Otherwise MAX plus one is used,
            // so 41 gives "42".
            if (t.Length > 0)
                t = (Convert.ToInt64(t) + 1).ToString();
            else
                t = "1";

            // An existing entry is searched for only when the code has seven characters. Any other
            // code always goes to the insert branch.
            if(kod.Length == 7)
                id = baza.ExQueryS("SELECT id_klienta,nazwa FROM Klient WHERE nazwa LIKE '%" + SqlText(kod) + "%Teryt%';");

            if(id.Length > 0)
            {
                res = baza.ExNonQuery("UPDATE Klient SET nazwa='" + SqlText(n) + "' WHERE id_klienta=" + id + ";", 15) < 0 ? 0 : 1;
            }
            else
            {
                // The new client gets kind '5'. Example: t "42" inserts id 42, and the next line
                // sets ostatnie_id to 43.
                res = baza.ExNonQuery("INSERT INTO Klient(id_klienta, nazwa, rodzaj) VALUES('" + t + "','" + SqlText(n) + "','5');",15) < 0 ? 0 : 2;
                baza.ExNonQuery("UPDATE ostatnie_id SET id_klienta=" + (Convert.ToInt64(t) + 1).ToString() + ";", 15);
            }
            return res;
        }

        /// <summary>
        /// Opens links found in the log text, such as the ones the TERYT update writes, through the
        /// application's link helper.
        /// </summary>
        private void logs_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Classes.Internet.Conection.OpenLink(e.LinkText);
        }

        /// <summary>
        /// Connects with SysUser, NotSet or the novice account, then runs a character replacement
        /// on a fixed set of text columns in the activity, client, archived-client, fee and type
        /// tables. Each column gets one lowercase pair and one uppercase pair.
        /// </summary>
        private void poprawZnakiTSB_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            DB.BD b = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);

            if (!b.Connected)
                b = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
            if (!b.Connected)
                b = new DB.BD(DB.DBSysUsers.NoviceUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);

            if (b.Connected)
            {
                this.logs.Text += "Naprawa znaków.\r\n";
                
                // Each PoprawText call builds a statement that replaces the first string with the
                // second in one column, and it runs with a 120-second timeout.
                b.ExNonQuery(DBTools.PoprawText("czynnosc", "strony", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("czynnosc", "strony", "Ľ", "Ą"), 120);
                
                b.ExNonQuery(DBTools.PoprawText("czynnosc", "tresc", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("czynnosc", "tresc", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("czynnosc", "potwierdzenie_odbioru", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("czynnosc", "potwierdzenie_odbioru", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("czynnosc", "autor", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("czynnosc", "autor", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("czynnosc", "tytul", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("czynnosc", "tytul", "Ľ", "Ą"), 120);


                b.ExNonQuery(DBTools.PoprawText("klient", "imie", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient", "imie", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient", "nazwisko", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient", "nazwisko", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient", "nazwa", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient", "nazwa", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient", "typ", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient", "typ", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient", "ulica", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient", "ulica", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient", "miejscowosc", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient", "miejscowosc", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient", "opis", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient", "opis", "Ľ", "Ą"), 120);


                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "imie", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "imie", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "nazwisko", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "nazwisko", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "nazwa", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "nazwa", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "typ", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "typ", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "ulica", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "ulica", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "miejscowosc", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "miejscowosc", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "opis", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("klient_archiwum", "opis", "Ľ", "Ą"), 120);

                
                b.ExNonQuery(DBTools.PoprawText("powiazanie_czynnosc_faktura", "tytul_oplaty", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("powiazanie_czynnosc_faktura", "tytul_oplaty", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("rodzaj", "nazwa", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("rodzaj", "nazwa", "Ľ", "Ą"), 120);

                b.ExNonQuery(DBTools.PoprawText("rodzaj_klienta", "nazwa", "š", "ą"), 120);
                b.ExNonQuery(DBTools.PoprawText("rodzaj_klienta", "nazwa", "Ľ", "Ą"), 120);

                this.logs.Text += "Znaki poprawione.\r\n";
            }
            // Rozlacz is called whether or not the connection succeeded.
            b.Rozlacz();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Removes the Informacja rows for the newest recorded version and can then rerun the full
        /// update, so that the update steps for that version run again.
        /// </summary>
        private void usunOstatniaWersjeTSB_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            DB.BD b = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
            
            if (!b.Connected) b = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
            if (!b.Connected) b = new DB.BD(DB.DBSysUsers.NoviceUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);

            if (b.Connected)
            {
                // The working connection becomes the shared one before CurrentDBVersion is read.
                DB.BD.SBD = b;
                string ver = Classes.DataBase.Informacja.CurrentDBVersion();
                // An empty version string skips the whole action, so the confirmation is asked
                // only when there is a version to remove.
                if (ver.Length > 0 && MessageBox.Show("Czy usunąć informację o wersji " + ver + " ?", "Uwaga !!!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.logs.Text += "Usuwanie informacji o wersji " + ver + ".\r\n";
                    DB.BD.SExNonQuery("DELETE FROM informacja WHERE wersja = '"+SqlText(ver)+"'");

                    if (MessageBox.Show("Czy zaktualizować bazę?", "Uwaga !!!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        this.logs.Text += "Aktualizacja bazy ...\r\n";
                        DBTools.UpdateDataBaseToCurrent(ipTextBox.Text, bazaDanychTextBox.Text, rootTextBox.Text, hasloTextBox.Text, portTB.Value, this.ParentForm);
                        // The version is read again after the update, so the log shows what the
                        // database reports now.
                        ver = Classes.DataBase.Informacja.CurrentDBVersion();
                        this.logs.Text += "Zaktualizowano do " + ver + "\r\n";
                    }
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Moves the caret to the end and scrolls there after every change, so the newest log text
        /// stays visible.
        /// </summary>
        private void logs_TextChanged(object sender, EventArgs e)
        {
            logs.SelectionStart = logs.Text.Length;
            logs.ScrollToCaret();
        }

        /// <summary>
        /// Rebuilds database accounts. SysUser gets rights on every database, and the novice user
        /// is dropped and then created again for each listed database except the system ones and
        /// those whose names start with eight digits. Errors go through the logger into the log
        /// box.
        /// </summary>
        private void naprawUprawnieniaTSB_Click(object sender, EventArgs e)
        {
            Classes.SimpleLogger.Logging.Handlers.ControlLoggerHandler handler = new Classes.SimpleLogger.Logging.Handlers.ControlLoggerHandler(logs, "Text");
            Classes.SimpleLogger.Logger.LoggerHandlerManager.AddHandler(handler);
            try
            {
                //Walidacja - podstawowa
                this.Validate();

                Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Naprawa uprawnień.");

                //Połączenie
                DB.BD.SBD = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
                if (!DB.BD.SBD.Connected)
                    DB.BD.SBD = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
                if (!DB.BD.SBD.Connected)
                {
                    Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: Brak połączenia z bazą.");
                    Classes.SimpleLogger.Logger.LoggerHandlerManager.RemoveHandler(handler);
                    return;
                }

                //Test wersji bazy
                XPO.XPDB.NotarisXDB = new Classes.XPO.XPODBo(DB.BD.SBD.Serwer, DB.BD.SBD.BazaDanych, DB.BD.SBD.Port, DB.BD.SBD.Uzytkownik, DB.BD.SBD.Haslo);
                // Opens an XPO session on the new XPODBo before the version check. The session
                // object itself is not kept.
                XPO.XPDB.NotarisXDB.SesionNew(true, false);

                if (Classes.DataBase.Informacja.CurrentDBVersion() != AKTVersion.ActualVersion )
                {
                    Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: Baza danych jest innej wersji niż narzędzie.");
                    Classes.SimpleLogger.Logger.LoggerHandlerManager.RemoveHandler(handler);
                    return;
                }

                try
                {
                    DB.BD.SBD.UserCreate(DB.DBSysUsers.SysUser, "*");
                    // After this drop, the novice user has no access anywhere until the loop below
                    // has recreated it for each database.
                    DB.BD.SBD.UserDrop(DB.DBSysUsers.NoviceUser);
                        
                    foreach (DataRow r in DB.BD.SBD.ExQueryDT("SHOW DATABASES").Rows) 
                    {
                        string n = r[0].ToString();
                        if(n.Length == 0) continue;

                        // Names longer than eight characters whose first eight are all digits are
                        // skipped. For example "12345678x" is skipped, while "12345678" itself is
                        // not.
                        if(n.Length > 8 && Classes.TextTools.StringUtils.IsDigitsOnly(n.Substring(0, 8))) continue;

                        if (n != "information_schema" && n != "mysql" && n != "test")
                        {
                            // A failure for one database shows a message box and a log line, and
                            // the loop continues with the next database.
                            if(!DB.BD.SBD.UserCreate(DB.DBSysUsers.NoviceUser, n))
                            {
                                MessageBox.Show("Problem z utworzeniem użytkownika akt3 dla bazy " + n);
                                Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: Problem z utworzeniem użytkownika akt3 dla bazy " + n);
                            }
                        }
                    }
                Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Aktualizacja uprawnień zakończona");
                }
                catch (Exception ex)
                {
                    Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: \r\n " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: \r\n " + ex.ToString());
            }
            Classes.SimpleLogger.Logger.LoggerHandlerManager.RemoveHandler(handler);
        }

        /// <summary>
        /// Imports clients from a Rejnet database into the chosen AKT3 database. It asks first
        /// whether existing records should be checked, then validates, connects and compares
        /// versions before running the import.
        /// </summary>
        private void importRejnetTSB_Click(object sender, EventArgs e)
        {
            Classes.SimpleLogger.Logging.Handlers.ControlLoggerHandler handler = new Classes.SimpleLogger.Logging.Handlers.ControlLoggerHandler(logs, "Text");
            Classes.SimpleLogger.Logger.LoggerHandlerManager.AddHandler(handler);
            try
            {
                //Zapytanie
                DialogResult dr = DevExpress.XtraEditors.XtraMessageBox.Show("Sprawdzać czy rekordy istnieją ?", "Uwaga !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);                

                //Walidacja - podstawowa
                this.Validate();

                Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Import za bazy Rejnet.");

                //Połączenie
                DB.BD.SBD = new DB.BD(DB.DBSysUsers.NoviceUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
                if (!DB.BD.SBD.Connected)
                    DB.BD.SBD = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
                if (!DB.BD.SBD.Connected)
                {
                    Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: Brak połączenia z bazą.");
                    Classes.SimpleLogger.Logger.LoggerHandlerManager.RemoveHandler(handler);
                    return;
                }

                XPO.XPDB.NotarisXDB = new Classes.XPO.XPODBo(DB.BD.SBD.Serwer, DB.BD.SBD.BazaDanych, DB.BD.SBD.Port, DB.BD.SBD.Uzytkownik, DB.BD.SBD.Haslo);

                //Test wersji bazy
                if (Classes.DataBase.Informacja.CurrentDBVersion() != AKTVersion.ActualVersion)
                {
                    Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: Baza danych jest innej wersji niż narzędzie.");
                    Classes.SimpleLogger.Logger.LoggerHandlerManager.RemoveHandler(handler);
                    return;
                }

                try
                {
                    // The source database uses connection settings fixed in this call. Only the
                    // target comes from the typed fields.
                    Rejnet.RejnetDB importer = new Classes.Import.Rejnet.RejnetDB("127.0.0.1",
                                            5432,
                                            "postgres",
                                            "postgres",
                                            "RejNetOffice");

                    importer.KlienciImport(dr == DialogResult.Yes);

                    Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Import zakończony");
                }
                catch (Exception ex)
                {
                    Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: \r\n " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: \r\n " + ex.ToString());
            }
            Classes.SimpleLogger.Logger.LoggerHandlerManager.RemoveHandler(handler);
        }

        /// <summary>
        /// Updates the tax office dictionary used for GIIF. It is reached from a click on the strip
        /// label and is also called directly at the end of the create action. It opens a SysUser or
        /// NotSet connection, replaces NotarisXDB with it and runs the update in a new session.
        /// </summary>
        private void toolStripLabel1_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.logs.Text += "Aktualizacja kodów Urzędów Skarbowych.\r\nProszę czekać. Aktualizacja może potrwać parę minut.\r\n";
                this.Refresh();

                //Połączenie
                DB.BD.SBD = new DB.BD(DB.DBSysUsers.SysUser, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
                if (!DB.BD.SBD.Connected)
                    DB.BD.SBD = new DB.BD(DB.DBSysUsers.NotSet, this.ipTextBox.Text, this.bazaDanychTextBox.Text, this.portTB.Value);
                // On a failed connection this returns before NotarisXDB is replaced, with the
                // cursor reset.
                if (!DB.BD.SBD.Connected)
                {
                    Classes.SimpleLogger.Logger.Log(Classes.SimpleLogger.Logger.Level.REPORT, "Błąd: Brak połączenia z bazą.");
                    this.Cursor = Cursors.Default;
                    return;
                }
                XPO.XPDB.NotarisXDB = new Classes.XPO.XPODBo(DB.BD.SBD.Serwer, DB.BD.SBD.BazaDanych, DB.BD.SBD.Port, DB.BD.SBD.Uzytkownik, DB.BD.SBD.Haslo);

                //Aktualizacja Urzędów Skarbowych
                XPO.Database.XPKodus.Update_4_1_11(XPO.XPDB.NotarisXDB.SesionNew(true, false));
                this.logs.Text += "Udana aktualizacja kodów Urzędów Skarbowych\r\n";
                this.Refresh();
            }
            catch (Exception ex)
            {
                // Exceptions are reported in the log with their message only, and the cursor is
                // reset after the catch.
                this.logs.Text += "Błąd dostępu do bazy danych!\r\n";
                this.logs.Text += ex.Message + "\r\n";
            }
            
            this.Cursor = Cursors.Default;
            this.Refresh();
        }
    }
}
