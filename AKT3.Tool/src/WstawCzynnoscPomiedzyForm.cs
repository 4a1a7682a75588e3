/*
 * Inserts a block of new repertory entries in front of an existing entry and renumbers every entry
 * after it. Typing the target number makes numerDoWstawieniaRNTB_TextChanged read the dates of
 * that entry and of the entry numbered just before it, limit the date picker to that range, and
 * suggest a number for the first new entry. wstawBT_Click then opens a gap of one main entry plus
 * one per requested extract by raising id_czynnosci in czynnosc and its linked tables, and can
 * also move act numbers up. It then saves the new entries through
 * CzynnoscRepertoriumZWypisami.Save, with OstatnieId loaded before and saved after. All SQL goes
 * through the akt3 instance.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Classes = AKT3.Classes;
using AKT3.DB;
using AKT3.Classes.BasicData;
using AKT3.Classes.DataBase;
using AKT3.Classes.Configuration;

namespace AKT3.Tool.Views
{
	public partial class WstawCzynnoscPomiedzyForm : Form
	{
		/// <summary>
		/// Used by every query here; both constructors assign it after InitializeComponent.
		/// </summary>
		private BD akt3;

		public WstawCzynnoscPomiedzyForm()
		{
			InitializeComponent();

			akt3 = new BD();
		}

		public WstawCzynnoscPomiedzyForm(DBParameter dbPar)
		{
			InitializeComponent();
			// Also replaces the shared BD.SBD with a MySQL connection built from dbPar, separate
			// from the instance kept in akt3.
			BD.SBD = new BD( DBType.MySQL, dbPar );

			akt3 = new BD( DBType.MySQL, dbPar );
		}

		/// <summary>
		/// Prepares text for a single-quoted SQL literal by doubling backslashes and single quotes,
		/// so a'b becomes a''b; null is returned unchanged.
		/// </summary>
		private static string EscapeSql( string value )
		{
			if( value == null )
			{
				return value;
			}

			return value.Replace( "\\", "\\\\" ).Replace( "'", "''" );
		}

		/// <summary>
		/// Only controls user input: wstawBT_Click reads ileWypisowNBox.Value whether or not the
		/// box is enabled.
		/// </summary>
		private void aktChB_CheckedChanged(object sender, EventArgs e)
		{
			if( aktChB.Checked )
			{
				this.ileWypisowNBox.Enabled = true;
			}
			else
			{
				this.ileWypisowNBox.Enabled = false;
			}
		}

		private void wstawBT_Click(object sender, EventArgs e)
		{
			int iloscCzynnosci = 0;

			// One main entry plus one per extract, so with 2 extracts three ids are reserved.
			iloscCzynnosci = this.ileWypisowNBox.Value + 1;

			// Pobranie identyfikatora wskazywanej pozycji w repertorium
			// Wybranie czynnosci, przed ktora bedziemy wstawiac nowe pozycje
			long idCzynnosci = 0;
			// An empty result means no entry has that number, and the insert stops with a message.
			string sIdCzynnoscdoWstawienia = this.akt3.ExQueryS( "SELECT id_czynnosci FROM czynnosc " +
					"WHERE numer_repertorium LIKE(" +
						"'" + EscapeSql( this.numerDoWstawieniaRNTB.NumerRepertorium.CalyNumer ) + "') " );
			if( sIdCzynnoscdoWstawienia.Length > 0 )
			{
				// The chosen entry moves up with the ones after it, so the new entries take its
				// id and land between it and the previous entry, in the date range shown.
				idCzynnosci = Convert.ToInt64( sIdCzynnoscdoWstawienia ) - 1;
			}
			else
			{
				MessageBox.Show( "Numer czynności nie poprawny" );

				return;
			}

			// Przesunięcie wszystkich czynnosci na ile bedziemy wstawiali
			#region Duza ilosc push
			this.akt3.ExNonQuery( "UPDATE czynnosc " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			// Each linked table gets the same offset, so every link still points at the same entry
			// after the shift. ORDER BY ... DESC raises the highest ids first, so MySQL never
			// moves a row onto an id that another row still holds during the update.
			this.akt3.ExNonQuery( "UPDATE powiazanie_czynnosc_faktura " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			this.akt3.ExNonQuery( "UPDATE oplata " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			this.akt3.ExNonQuery( "UPDATE powiazanie_czynnosc_rodzaj " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			this.akt3.ExNonQuery( "UPDATE powiazanie_czynnosc_wypis " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			// Extract ids get the same offset and threshold because extracts are themselves
			// czynnosc rows in the same id sequence; the loop further down gives them the ids
			// right after the main entry.
			this.akt3.ExNonQuery( "UPDATE powiazanie_czynnosc_wypis " +
				"SET id_wypisu = id_wypisu + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_wypisu > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_wypisu DESC"
				, 15 );

			this.akt3.ExNonQuery( "UPDATE powiazanie_czynnosc_klient " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			this.akt3.ExNonQuery( "UPDATE karta_transakcji " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			this.akt3.ExNonQuery( "UPDATE powiazanie_czynnosc_dokument " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			this.akt3.ExNonQuery( "UPDATE powiazanie_czynnosc_poprawka " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			this.akt3.ExNonQuery( "UPDATE zalacznik " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );

			// ostatnie_id is moved the same way when its stored id lies past the insertion point.
			this.akt3.ExNonQuery( "UPDATE ostatnie_id " +
				"SET id_czynnosci = id_czynnosci + " + iloscCzynnosci.ToString() + "  " +
				"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
				"ORDER BY id_czynnosci DESC"
				, 15 );
			#endregion Duza ilosc push

			// Przesuwamy numery aktow tych pozycji ktore maja jakies numery
			if( this.aktChB.Checked )
			{
				#region push aktow
				// Only the main new entry gets an act number, so later acts move up by exactly
				// one, and rows with no act number (0) stay as they are.
				this.akt3.ExNonQuery( "UPDATE czynnosc " +
					"SET numer_aktu = numer_aktu + 1 " +
					"WHERE id_czynnosci > " + idCzynnosci.ToString() + " " +
					"AND numer_aktu > 0", 15 );
				#endregion push aktow

			}

			// Wczytywanie pozycji repertorium ktora bedzie wstawiana czynnoscia
			CzynnoscRepertoriumZWypisami czynnoscRepertorium = new CzynnoscRepertoriumZWypisami();
			// Example: if the chosen entry had id 50, idCzynnosci is 49. For three entries, the
			// old rows from 50 onward moved to 53 onward, and the main entry takes 50.
			czynnoscRepertorium.Dane.IdCzynnosci = idCzynnosci + 1;
			czynnoscRepertorium.Dane.NumerRepertorium = this.sugerowanyNrRepTB.NumerRepertorium;
			czynnoscRepertorium.Dane.IdUslugodawcy = RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy;
			if( this.aktChB.Checked )
			{
				 // Pobranie numerow aktow tych czynnosci ktore sa wazne
				string sNumerAktuOstatniej = this.akt3.ExQueryS( "SELECT numer_aktu FROM czynnosc " +
					"WHERE numer_aktu > 0 " +
					"AND id_czynnosci <= " + idCzynnosci.ToString() + " " +
					"ORDER BY id_czynnosci DESC LIMIT 0,1;" );
				// The act number is one above the nearest earlier entry with a positive act
				// number: 120 gives 121, which matches the slot freed by the shift above. If no
				// such entry exists, NumerAktu is not set here.
				if( sNumerAktuOstatniej.Length > 0 )
				{
					long numerAktuOstatniej = Convert.ToInt64( sNumerAktuOstatniej );

					czynnoscRepertorium.Dane.NumerAktu = numerAktuOstatniej + 1;
				}
			}
			czynnoscRepertorium.Dane.Data = this.dataCzynnosciDtp.Value;
			czynnoscRepertorium.Dane.Status = StatusCzynnosci.Typ.AKTUALNE;
			czynnoscRepertorium.Dane.Tytul = "Do uzupełnienia";
			czynnoscRepertorium.Dane.Tresc = "Do uzupełnienia";
			czynnoscRepertorium.Dane.ZnacznikCzasu = System.DateTime.Now;

			// Generowanie nowych czynnosci repertorium
			NumerRepertorium nrRep = new NumerRepertorium( this.sugerowanyNrRepTB.NumerRepertorium );
			// Each extract takes the next repertory number after the suggested one and the next id
			// after the main entry. With suggestion 300 and a main id of 50, the extracts get 301
			// with id 51 and 302 with id 52.
			for( int j = 0; j < ( iloscCzynnosci - 1 ); j++ )
			{
				nrRep.Numer += 1;

				CzynnoscRepertorium czynnoscRep = new CzynnoscRepertorium();
				czynnoscRep.Dane.IdCzynnosci = idCzynnosci + 2 + j;
				czynnoscRep.Dane.NumerRepertorium = new NumerRepertorium( nrRep );
				czynnoscRep.Dane.IdUslugodawcy = RepertoriumConfiguration2.Repertorium.IdDomyslnegoUslugodawcy;
				czynnoscRep.Dane.Data = this.dataCzynnosciDtp.Value;
				czynnoscRep.Dane.Status = StatusCzynnosci.Typ.AKTUALNE;
				czynnoscRep.Dane.Tytul = "Wypis do uzupełnienia";
				czynnoscRep.Dane.ZnacznikCzasu = System.DateTime.Now;
				czynnoscRep.Oplaty.Add( new Oplata() );

				czynnoscRepertorium.Wypisy.Add( czynnoscRep );
			}

			// Ostatnie Id
			OstatnieId ostatnieId = new OstatnieId( true );
			// The id shifts above have already run when this block starts; the catch only reports
			// a failed save. Abort in finally runs after both success and failure.
			try
			{
				ostatnieId.Load();

				this.akt3.ExNonQuery( czynnoscRepertorium.Save( ostatnieId ), 15 );

				ostatnieId.Save();
			}
			catch( Exception ex )
			{
				MessageBox.Show( "Zapisanie czynności repertorium nie powiodło się. Wystąpił błąd:" + "\n\n" + ex.Message, "Błąd zapisu czynności repertorium", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				ostatnieId.Abort();
			}
		}

		private void anulujBT_Click( object sender, EventArgs e )
		{
			this.Close();
		}

		private void numerDoWstawieniaRNTB_TextChanged( object sender, EventArgs e )
		{
			// Numer repertorium najpierw musi poprawnie zostac wypelniony
			if( this.numerDoWstawieniaRNTB.NumerRepertorium.Numer > 0 )
			{
				// Zaznaczamy mozliwosc wstawienia pozycji kollejnej do repertorium
				this.wstawBT.Enabled = true;

				// Obliczamy numer poprzedniej czynnosci repertorium
				NumerRepertorium numRep = new NumerRepertorium( this.numerDoWstawieniaRNTB.NumerRepertorium );
				numRep.Numer = ( numRep.Numer - 1 );

				// TextChanged can fire while InitializeComponent sets the initial text, before
				// either constructor assigns akt3.
				if( this.akt3 != null )
				{
					// Tablica daty
					DataTable daneDT = this.akt3.ExQueryDT( "SELECT data FROM czynnosc " +
						"WHERE numer_repertorium LIKE('" + EscapeSql( this.numerDoWstawieniaRNTB.NumerRepertorium.CalyNumer ) + "') " +
						"OR numer_repertorium LIKE('" + EscapeSql( numRep.CalyNumer ) + "') " +
						"ORDER BY data" );

					if( daneDT.Rows.Count > 0 )
					{
						// Pobranie dat i ustawienie zakresu dat
						this.dataCzynnosciDtp.MinDate = new DateTime( 1753, 01, 01 );
						// MinDate is first lowered to 1753-01-01 because DateTimePicker throws if
						// MaxDate is set below the current MinDate. The rows are ordered by data,
						// so the last row gives the upper bound and the first row the lower bound.
						this.dataCzynnosciDtp.MaxDate = Classes.Convertions.DateMToR( daneDT.Rows[daneDT.Rows.Count - 1][0].ToString() );
						this.dataCzynnosciDtp.MinDate = Classes.Convertions.DateMToR( daneDT.Rows[0][0].ToString() );

						// Liczba klientow
						string query = "SELECT COUNT(numer_repertorium) AS a, YEAR(data) FROM czynnosc WHERE status IN('ARCHIWUM','DZISIEJSZA') GROUP BY YEAR(data) ORDER BY a DESC;";
						// The query lists per-year counts of archived and current entries, largest
						// first. If the returned string is not empty it becomes liczbaKlientow;
						// otherwise the count stays 0.
						string sLiczbaKlientow = this.akt3.ExQueryS( query );
						int liczbaKlientow = 0;
						if( sLiczbaKlientow.Length > 0 )
						{
							liczbaKlientow = Convert.ToInt32( sLiczbaKlientow );
						}

						// Obliczenie kolejnej pozycji w repertorium
						long numerKolejnaPozycjaRepertorium = this.numerDoWstawieniaRNTB.NumerRepertorium.Numer;
						// Places the suggestion a digit above the existing numbering. With Numer
						// 50 and count 40, 500 is longer than 80, so the suggestion is 500. With
						// Numer 5 and count 40, 50 and 80 have equal length and so do 80 and 40,
						// giving 5 + 10^2 = 105. With count 60, 120 is longer than 60, giving 5 +
						// 10^3 = 1005.
						if( ( numerKolejnaPozycjaRepertorium * 10 ).ToString().Length > ( liczbaKlientow * 2 ).ToString().Length )
						{
							numerKolejnaPozycjaRepertorium *= 10;
						}
						else
						{
							if( ( liczbaKlientow * 2 ).ToString().Length > liczbaKlientow.ToString().Length )
							{
								numerKolejnaPozycjaRepertorium = (long)( numerKolejnaPozycjaRepertorium + Math.Pow( 10, liczbaKlientow.ToString().Length + 1 ) );
							}
							else
							{
								numerKolejnaPozycjaRepertorium = (long)( numerKolejnaPozycjaRepertorium + Math.Pow( 10, liczbaKlientow.ToString().Length ) );
							}
						}

						// Wyswietalanie sugerowanej pozycji repertorium
						NumerRepertorium nr = new NumerRepertorium( this.numerDoWstawieniaRNTB.NumerRepertorium );
						nr.Numer = numerKolejnaPozycjaRepertorium;
						this.sugerowanyNrRepTB.NumerRepertorium = nr;
						this.wstawBT.Enabled = true;
					}
					else
					{
						// When neither number has a stored date, Wstaw stays disabled.
						this.wstawBT.Enabled = false;
					}
				}
			}
		}
	}
}
