/*
 * Shows two lists of activities waiting for import, with a shared preview pane. The first list is
 * rebuilt from RepertoriumOperations.CreateWaiting, either after OldRepParser reads documents for
 * the picked date or after one file is imported through the open button. The second list is filled
 * from the CC2 activity list when its tab is selected or its refresh button is clicked. Selecting
 * a row in either list clears the other list's selection and writes that item's clients and text
 * into trescRTB. Both list views are read by position against operations and operationsAi, so
 * every change to those collections must be followed by the matching Update…ListView call.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using AKT3.Classes;
using AKT3.Classes.CC2;
using AKT3.Classes.BasicData;
using AKT3.Classes.Configuration;

namespace AKT3.Controls
{
	public class ImportUserControl : UserControl
	{
		/// <summary>
		/// Backing collection for importyListView. Row i of the list is filled from item i of this
		/// collection by UpdateListView, so the two must stay in step.
		/// </summary>
		private RepertoriumOperations operations = null;
		/// <summary>
		/// Backing collection for importyAiListView. It is replaced by a new one on every refresh
		/// and shrunk by the AI delete handler.
		/// </summary>
		private RepertoriumOperations operationsAi = null;

		private System.Windows.Forms.GroupBox importyGroupBox;
		private System.Windows.Forms.Button usunImportButton;
		private System.Windows.Forms.ListView importyListView;
		private System.Windows.Forms.ColumnHeader nazwaColumnHeader;
		private System.Windows.Forms.RichTextBox trescRTB;
		private System.Windows.Forms.Button openAkt;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TabControl importTabControl;
		private System.Windows.Forms.TabPage czynnoscImportTabPage;
		private System.Windows.Forms.TabPage czynnoscImportAiTabPage;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;

		private System.ComponentModel.IContainer components;
		private Button odswierzImportAiBT;
		private Button usunImportAiBT;
		private ListView importyAiListView;
		private ColumnHeader columnHeader1;

		/// <summary>
		/// Write-only switch that enables or disables the whole preview group box.
		/// </summary>
		public bool importyAktywne { set { this.importyGroupBox.Enabled = value; } }
		/// <summary>
		/// Returns the first selected row of the first list, mapped by position into operations, or
		/// null when nothing is selected.
		/// </summary>
		public RepertoriumOperationData selectedOperation
		{
			get
			{
				if(this.importyListView.SelectedIndices.Count > 0)
				return this.operations[this.importyListView.SelectedIndices[0]];
				return null;
			}
		}

		public RepertoriumOperationData selectedOperationAi
		{
			get
			{
				if(this.importyAiListView.SelectedIndices.Count > 0)
					return this.operationsAi[this.importyAiListView.SelectedIndices[0]];
				return null;
			}
		}


		public ImportUserControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rebuilds every row from scratch, one row per operation in enumeration order, labelled
		/// with NumerRepertorium. A null collection leaves the list empty.
		/// </summary>
		private void UpdateListView()
		{
		// zaaktualizuj operations_ListView na obiektach WaitingForImportOperation (jeśli istnieje)
			importyListView.Items.Clear();
			if(operations != null)
			{
				foreach(RepertoriumOperationData op in operations)
				{
					ListViewItem nowy = new ListViewItem(op.Data.NumerRepertorium);
					importyListView.Items.Add(nowy);
				}
			}
		}

		private void UpdateAiListView()
		{
			// zaaktualizuj operations_ListView na obiektach WaitingForImportOperation (jeśli istnieje)
			importyAiListView.Items.Clear();
			if (operationsAi != null)
			{
				foreach (RepertoriumOperationData op in operationsAi)
				{
					ListViewItem nowy = new ListViewItem(op.Data.NumerRepertorium);
					importyAiListView.Items.Add(nowy);
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. Child controls are released by the
			// base UserControl.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportUserControl));
			this.importyGroupBox = new System.Windows.Forms.GroupBox();
			this.trescRTB = new System.Windows.Forms.RichTextBox();
			this.openAkt = new System.Windows.Forms.Button();
			this.importyListView = new System.Windows.Forms.ListView();
			this.nazwaColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.usunImportButton = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.importTabControl = new System.Windows.Forms.TabControl();
			this.czynnoscImportTabPage = new System.Windows.Forms.TabPage();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.czynnoscImportAiTabPage = new System.Windows.Forms.TabPage();
			this.usunImportAiBT = new System.Windows.Forms.Button();
			this.importyAiListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.odswierzImportAiBT = new System.Windows.Forms.Button();
			this.importyGroupBox.SuspendLayout();
			this.importTabControl.SuspendLayout();
			this.czynnoscImportTabPage.SuspendLayout();
			this.czynnoscImportAiTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// importyGroupBox
			// 
			this.importyGroupBox.Controls.Add(this.trescRTB);
			this.importyGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.importyGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.importyGroupBox.Location = new System.Drawing.Point(387, 3);
			this.importyGroupBox.Name = "importyGroupBox";
			this.importyGroupBox.Size = new System.Drawing.Size(386, 399);
			this.importyGroupBox.TabIndex = 8;
			this.importyGroupBox.TabStop = false;
			this.importyGroupBox.Text = "Podgląd";
			// 
			// trescRTB
			// 
			this.trescRTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.trescRTB.Location = new System.Drawing.Point(6, 16);
			this.trescRTB.Name = "trescRTB";
			this.trescRTB.Size = new System.Drawing.Size(376, 379);
			this.trescRTB.TabIndex = 1;
			this.trescRTB.Text = "";
			// 
			// openAkt
			// 
			this.openAkt.Image = ((System.Drawing.Image)(resources.GetObject("openAkt.Image")));
			this.openAkt.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.openAkt.Location = new System.Drawing.Point(87, 343);
			this.openAkt.Name = "openAkt";
			this.openAkt.Size = new System.Drawing.Size(24, 24);
			this.openAkt.TabIndex = 5;
			this.toolTip1.SetToolTip(this.openAkt, "Otwórz dokument z pliku");
			this.openAkt.Click += new System.EventHandler(this.openAkt_Click);
			// 
			// importyListView
			// 
			this.importyListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.importyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nazwaColumnHeader});
			this.importyListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.importyListView.FullRowSelect = true;
			this.importyListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.importyListView.HideSelection = false;
			this.importyListView.Location = new System.Drawing.Point(3, 3);
			this.importyListView.Name = "importyListView";
			this.importyListView.Size = new System.Drawing.Size(370, 334);
			this.importyListView.TabIndex = 0;
			this.importyListView.UseCompatibleStateImageBehavior = false;
			this.importyListView.View = System.Windows.Forms.View.Details;
			this.importyListView.SelectedIndexChanged += new System.EventHandler(this.importyListView_SelectedIndexChanged);
			this.importyListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.importyListView_KeyDown);
			// 
			// nazwaColumnHeader
			// 
			this.nazwaColumnHeader.Text = "Nazwa";
			this.nazwaColumnHeader.Width = 353;
			// 
			// usunImportButton
			// 
			this.usunImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.usunImportButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.usunImportButton.ForeColor = System.Drawing.Color.Black;
			this.usunImportButton.Location = new System.Drawing.Point(6, 343);
			this.usunImportButton.Name = "usunImportButton";
			this.usunImportButton.Size = new System.Drawing.Size(75, 24);
			this.usunImportButton.TabIndex = 0;
			this.usunImportButton.Text = "Usuń";
			this.usunImportButton.UseVisualStyleBackColor = true;
			this.usunImportButton.Click += new System.EventHandler(this.usunImportButton_Click);
			// 
			// importTabControl
			// 
			this.importTabControl.Controls.Add(this.czynnoscImportTabPage);
			this.importTabControl.Controls.Add(this.czynnoscImportAiTabPage);
			this.importTabControl.Location = new System.Drawing.Point(3, 3);
			this.importTabControl.Name = "importTabControl";
			this.importTabControl.SelectedIndex = 0;
			this.importTabControl.Size = new System.Drawing.Size(384, 399);
			this.importTabControl.TabIndex = 9;
			this.importTabControl.SelectedIndexChanged += new System.EventHandler(this.importTabControl_SelectedIndexChanged);
			// 
			// czynnoscImportTabPage
			// 
			this.czynnoscImportTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(242)))), ((int)(((byte)(203)))));
			this.czynnoscImportTabPage.Controls.Add(this.dateTimePicker1);
			this.czynnoscImportTabPage.Controls.Add(this.openAkt);
			this.czynnoscImportTabPage.Controls.Add(this.usunImportButton);
			this.czynnoscImportTabPage.Controls.Add(this.importyListView);
			this.czynnoscImportTabPage.Location = new System.Drawing.Point(4, 22);
			this.czynnoscImportTabPage.Name = "czynnoscImportTabPage";
			this.czynnoscImportTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.czynnoscImportTabPage.Size = new System.Drawing.Size(376, 373);
			this.czynnoscImportTabPage.TabIndex = 0;
			this.czynnoscImportTabPage.Text = "Czynności do importu";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(277, 347);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(96, 20);
			this.dateTimePicker1.TabIndex = 4;
			this.dateTimePicker1.CloseUp += new System.EventHandler(this.dateTimePicker1_CloseUp);
			// 
			// czynnoscImportAiTabPage
			// 
			this.czynnoscImportAiTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(242)))), ((int)(((byte)(203)))));
			this.czynnoscImportAiTabPage.Controls.Add(this.odswierzImportAiBT);
			this.czynnoscImportAiTabPage.Controls.Add(this.usunImportAiBT);
			this.czynnoscImportAiTabPage.Controls.Add(this.importyAiListView);
			this.czynnoscImportAiTabPage.Location = new System.Drawing.Point(4, 22);
			this.czynnoscImportAiTabPage.Name = "czynnoscImportAiTabPage";
			this.czynnoscImportAiTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.czynnoscImportAiTabPage.Size = new System.Drawing.Size(376, 373);
			this.czynnoscImportAiTabPage.TabIndex = 1;
			this.czynnoscImportAiTabPage.Text = "Czynności do importu AI (beta)";
			// 
			// usunImportAiBT
			// 
			this.usunImportAiBT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.usunImportAiBT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.usunImportAiBT.ForeColor = System.Drawing.Color.Black;
			this.usunImportAiBT.Location = new System.Drawing.Point(6, 344);
			this.usunImportAiBT.Name = "usunImportAiBT";
			this.usunImportAiBT.Size = new System.Drawing.Size(75, 24);
			this.usunImportAiBT.TabIndex = 1;
			this.usunImportAiBT.Text = "Usuń";
			this.usunImportAiBT.UseVisualStyleBackColor = true;
			this.usunImportAiBT.Click += new System.EventHandler(this.usunImportAiBT_Click);
			// 
			// importyAiListView
			// 
			this.importyAiListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.importyAiListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.importyAiListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.importyAiListView.FullRowSelect = true;
			this.importyAiListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.importyAiListView.HideSelection = false;
			this.importyAiListView.Location = new System.Drawing.Point(3, 4);
			this.importyAiListView.Name = "importyAiListView";
			this.importyAiListView.Size = new System.Drawing.Size(370, 334);
			this.importyAiListView.TabIndex = 2;
			this.importyAiListView.UseCompatibleStateImageBehavior = false;
			this.importyAiListView.View = System.Windows.Forms.View.Details;
			this.importyAiListView.SelectedIndexChanged += new System.EventHandler(this.importyAiListView_SelectedIndexChanged);
			this.importyAiListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.importyAiListView_KeyDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Nazwa";
			this.columnHeader1.Width = 353;
			// 
			// odswierzImportAiBT
			// 
			this.odswierzImportAiBT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.odswierzImportAiBT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.odswierzImportAiBT.ForeColor = System.Drawing.Color.Black;
			this.odswierzImportAiBT.Location = new System.Drawing.Point(87, 344);
			this.odswierzImportAiBT.Name = "odswierzImportAiBT";
			this.odswierzImportAiBT.Size = new System.Drawing.Size(75, 24);
			this.odswierzImportAiBT.TabIndex = 3;
			this.odswierzImportAiBT.Text = "Odśwież";
			this.odswierzImportAiBT.UseVisualStyleBackColor = true;
			this.odswierzImportAiBT.Click += new System.EventHandler(this.odswierzImportAiBT_Click);
			// 
			// ImportUserControl
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(242)))), ((int)(((byte)(203)))));
			this.Controls.Add(this.importTabControl);
			this.Controls.Add(this.importyGroupBox);
			this.Name = "ImportUserControl";
			this.Size = new System.Drawing.Size(776, 405);
			this.Load += new System.EventHandler(this.ImportUserControl_Load);
			this.importyGroupBox.ResumeLayout(false);
			this.importTabControl.ResumeLayout(false);
			this.czynnoscImportTabPage.ResumeLayout(false);
			this.czynnoscImportAiTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void importyListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the AI list's selection raises that list's SelectedIndexChanged, but its
			// handler does nothing when no item is selected, so the two handlers do not call each
			// other in a loop.
			if (this.importyListView.SelectedIndices.Count > 0)
			{
				this.importyAiListView.SelectedItems.Clear();
				this.trescRTB.Text = "";
				foreach(ClientData c in selectedOperation.Clients)
				{
					// Each client line is Nazwisko, Imie and Nazwa joined with no separator. Then
					// comes the activity text.
					this.trescRTB.Text += c.Nazwisko + c.Imie + c.Nazwa + "\n";
				}
				this.trescRTB.Text += selectedOperation.Data.Tresc;
			}
		}

		private void usunImportButton_Click(object sender, System.EventArgs e)
		{
			if(this.importyListView.SelectedIndices.Count > 0)
			{
				try
				{
					// Deletes from the highest selected index down. Removing an item from
					// operations shifts later items, so going in descending order keeps the lower
					// selected indices pointing at the same entries.
					for(int i = this.importyListView.SelectedIndices.Count - 1;i >= 0;--i)
					{
						// The database row is deleted before the in-memory entry is removed. If
						// the delete throws, the catch stops the loop and that entry stays in the
						// list.
						DB.BD.SExNonQuery(new AKT3.DataBase.Queries(this.operations[this.importyListView.SelectedIndices[i]].Delete()), 15);
						this.operations.Remove(this.operations[this.importyListView.SelectedIndices[i]]);
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
				this.trescRTB.Text = "";
				// The list view still holds the old rows until this rebuild, which is why the loop
				// above could keep reading SelectedIndices.
				UpdateListView();
			}
		}

		private void importyListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Delete)
				this.usunImportButton_Click(null,null);
			// Only Delete is handled here; the other keys keep the list's own navigation.
			e.Handled = e.KeyCode == System.Windows.Forms.Keys.Delete;
		}

		private void dateTimePicker1_CloseUp(object sender, System.EventArgs e)
		{
			try
			{
				// A parser failure is only reported. The waiting list below is reloaded either
				// way.
				OldRepParser.GetDocuments(this.dateTimePicker1.Value);
			}
			catch(Exception ex)
			{
				MessageBox.Show("SelectOperation: Wystąpił błąd odczytu bazy danych z edytora.\n" + ex.ToString());
			}
			this.operations = RepertoriumOperations.CreateWaiting();
			UpdateListView();
		}

		private void ImportUserControl_Load(object sender, System.EventArgs e)
		{
			// Skips database and editor access while the control is hosted in the designer.
			if (!DesignMode)
			{
				AKT3.Classes.DataBase.OstatnieId nrcz = new AKT3.Classes.DataBase.OstatnieId();
				// When the editor path is ".", the date picker is disabled and no documents are
				// parsed. The waiting list is still loaded below.
				if (RepertoriumConfiguration.OldEdytorPath == ".")
				{
					dateTimePicker1.Enabled = false;
				}
				else
				{
					dateTimePicker1.Value = nrcz.DataRepertorium;
					try
					{
						OldRepParser.GetDocuments(this.dateTimePicker1.Value);
					}
					catch (Exception ex)
					{
						MessageBox.Show("SelectOperation: Wystąpił błąd odczytu bazy danych z edytora.\n" + ex.ToString());
					}
				}
				this.operations = RepertoriumOperations.CreateWaiting();
				UpdateListView();
			}
		}

		private void openAkt_Click(object sender, System.EventArgs e)
		{
			// A new dialog is created on each click with the *.not filter preselected.
			this.openFileDialog = new OpenFileDialog();
			this.openFileDialog.Filter = "Pliki aktów (*.not)|*.not|Wszystkie pliki (*.*)|*.*" ;
			this.openFileDialog.FilterIndex = 1 ;
			this.openFileDialog.RestoreDirectory = true ;
			if(this.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					OldRepData data = null;
					try
					{
						data = OldRepParser.ParseOld(this.openFileDialog.FileName);
					}
					catch
					{
						if (data != null)
						{
							data.Oplaty?.Clear();
							data.Osoby?.Clear();
							data.Paragrafy?.Clear();
							data.Statystyka?.Clear();
						}
						// The parser's error is shown below, in place of a later null reference.
						throw;
					}

					// nrcz is loaded before the activity is built and saved only after all queries
					// succeed. On any failure inside this block, Abort is called instead.
					AKT3.Classes.DataBase.OstatnieId nrcz = new AKT3.Classes.DataBase.OstatnieId();
					CzynnoscRepertorium iccz = new CzynnoscRepertorium();

					try
					{
						nrcz.Load();
						// The path is stored as it is; the search below escapes it for LIKE.
						string path_part = this.openFileDialog.FileName;

						iccz.Dane.ZnacznikCzasu = DateTime.Now;
						iccz.Dane.Status        = StatusCzynnosci.Typ.WAITINGFORIMPORT;
						try
						{
							// A value that does not convert to Int64 is silently skipped, leaving
							// IdUslugodawcy unchanged.
							iccz.Dane.IdUslugodawcy = Convert.ToInt64(data.IdUslugodawcy);
						}
						catch
						{
						}
						if(data.Tytul != null)
							iccz.Dane.Tytul = data.Tytul.Trim();
						for(int i = 0;i < data.Osoby.Count;++i)
						{
							Osoba os = (Osoba) data.Osoby[i];
							// Every person becomes a client with IdKlienta 0, Typ "01" and
							// Walidacja "?". Names and info are trimmed.
							iccz.Klienci.Add(new AKT3.Classes.DataBase.KlientArchiwum() { IdKlienta = 0, Typ = "01", Imie = os.Imie.Trim(), Nazwisko = os.Nazwisko.Trim(), DodatkoweInformacje = os.Info.Trim(), Walidacja = "?" });
						}
						data.Osoby.Clear();

						for(int i = 0;i < data.Paragrafy.Count;++i)
						{
							// Paragraphs are appended to Tresc, each followed by CRLF.
							iccz.Dane.Tresc += data.Paragrafy[i].ToString() + "\r\n";
						}
						data.Paragrafy.Clear();

						ListaDostepnychRodzajow ldr = ListaDostepnychRodzajow.Create();
						for(int i = 0;i < data.Statystyka.Count;++i)
						{
							AKT3.Classes.DataBase.Rodzaj rod = new AKT3.Classes.DataBase.Rodzaj(ldr.Get(Convert.ToInt64(data.Statystyka[i].ToString())));
							// Only the first statistics entry is marked as the parent kind.
							if(i == 0)
								rod.CzyNadrzedny = true;
							else
								rod.CzyNadrzedny = false;							
							iccz.Rodzaje.Add(rod);
						}
						data.Statystyka.Clear();

							// With no fee entries, a single default Oplata is added.
							if(data.Oplaty.Count == 0)
								iccz.Oplaty.Add(new AKT3.Classes.DataBase.Oplata());
							else
							{
								// MaxOplat is the length of the longest value list. It sets how
								// many fee rows are built; for example, taksa with 2 values and
								// vat with 1 gives 2 rows.
								int MaxOplat = 0;
								for(int i=0;i<data.Oplaty.Count;++i)
								{
									Oplata op = (Oplata) data.Oplaty[i];
									if(op.Wartosc.Count > MaxOplat)
										MaxOplat = op.Wartosc.Count;
								}
								// jeśli w ramach tej czynności w ogóle nie ma żadnych opłat to nie ma sensu odczytywać reszty danych i wstawiać ich do bazy!!
								if(MaxOplat == 0)
									iccz.Oplaty.Add(new AKT3.Classes.DataBase.Oplata());
								else
								{
									ArrayList vatWartosci = null;
									ArrayList taksaWartosci = null;
									ArrayList sadowaWartosci = null;
									ArrayList skarbowaWartosci = null;
									ArrayList vatStawki = null;
									ArrayList ksiegiWartosci = null;
									ArrayList wartoscWartosci = null;
									ArrayList cywilnyWartosci = null;
									ArrayList cywilnyStawki = null;
									ArrayList darowiznaWartosci = null;
									ArrayList darowiznaStawki = null;
								
									for(int i=0;i<data.Oplaty.Count;++i)
									{
										Oplata op = (Oplata) data.Oplaty[i];
										// Fee lists are picked by exact, case-sensitive name.
										// Unknown names are ignored, and if a name repeats, the
										// later entry wins.
										if(op.Nazwa.CompareTo("taksa") == 0)
											taksaWartosci = op.Wartosc;
										else if(op.Nazwa.CompareTo("skarbowa") == 0)
											skarbowaWartosci = op.Wartosc;
										else if(op.Nazwa.CompareTo("sadowa") == 0)
											sadowaWartosci = op.Wartosc;
										else if(op.Nazwa.CompareTo("vat") == 0)
										{
											vatWartosci = op.Wartosc;
											vatStawki = op.Vat;
										}
										else if(op.Nazwa.CompareTo("cywilny") == 0)
										{
											cywilnyWartosci = op.Wartosc;
											cywilnyStawki = op.Vat;
										}
										else if(op.Nazwa.CompareTo("darowizna") == 0)
										{
											darowiznaWartosci = op.Wartosc;
											darowiznaStawki = op.Vat;
										}
										else if(op.Nazwa.CompareTo("ksiegi") == 0)
											ksiegiWartosci = op.Wartosc;
										else if(op.Nazwa.CompareTo("wartosc") == 0)
											wartoscWartosci = op.Wartosc;
									}
									// Each index i builds one fee row. A list that is missing or
									// shorter than i contributes 0, so in the example above row 1
									// gets vat 0.
									for(int i=0;i<MaxOplat;++i)
									{
										double sadowa = 0;
										double darowizna = 0;
										double cywilny = 0;
										double taksa = 0;
										double vat = 0;
										double skarbowa = 0;
										double cywilnyStawka = 0;
										double ksiegi = 0;
										double wartosc = 0;
										double darowiznaStawka = 0;
										// These defaults apply when no VAT code exists for this
										// row or the code is outside 0–4.
										int Rate = 22;
										int skladkiStawkaCode = 6;
										if(sadowaWartosci != null)
											if(i<sadowaWartosci.Count)
												sadowa = Convert.ToDouble(sadowaWartosci[i]);
										if(darowiznaWartosci != null)
											if(i<darowiznaWartosci.Count)
												darowizna = Convert.ToDouble(darowiznaWartosci[i]);
										if(taksaWartosci != null)
											if(i<taksaWartosci.Count)
												taksa = Convert.ToDouble(taksaWartosci[i]);
										if(cywilnyWartosci != null)
											if(i<cywilnyWartosci.Count)
												cywilny = Convert.ToDouble(cywilnyWartosci[i]);
										if(vatWartosci != null)
											if(i<vatWartosci.Count)
												vat = Convert.ToDouble(vatWartosci[i]);
										if(vatStawki != null)
											if(vatStawki.Count > i)
											{
											int kodStawkiVat = Convert.ToInt32(vatStawki[i]);
												// Maps the stored VAT code to Rate and
												// skladkiStawkaCode. For example, code 2 gives 7 and
												// 5, and code 4 gives 23 and 7.
												switch (kodStawkiVat)
												{
													case 0:
														Rate            = 0;
														skladkiStawkaCode = 3;
														break;
													case 1:
														Rate            = 0;
														skladkiStawkaCode = 4;
														break;
													case 2:
														Rate            = 7;
														skladkiStawkaCode = 5;
														break;
													case 3:
														Rate            = 22;
														skladkiStawkaCode = 6;
														break;
													case 4:
													{
														Rate      = 23;
														skladkiStawkaCode = 7;

														break;
													}
												}
											}

										if(ksiegiWartosci != null)
											if(i<ksiegiWartosci.Count)
												ksiegi = Convert.ToDouble(ksiegiWartosci[i]);
										if(wartoscWartosci != null)
											if(i<wartoscWartosci.Count)
												wartosc = Convert.ToDouble(wartoscWartosci[i]);
										if(skarbowaWartosci != null)
											if(i < skarbowaWartosci.Count)
												skarbowa = Convert.ToDouble(skarbowaWartosci[i]);
										if(cywilnyStawki != null)
											if(i < cywilnyStawki.Count)
												cywilnyStawka = Convert.ToDouble(cywilnyStawki[i]);
										if(darowiznaStawki != null)
											if(i < darowiznaStawki.Count)
												darowiznaStawka = Convert.ToDouble(darowiznaStawki[i]);

										// Truncates the darowizna rate to an int. cywilna scales
										// the civil rate down by 100, so 2 becomes 0.02.
										int vatStawkaProcent = (int) darowiznaStawka;
										double cywilna = cywilnyStawka / 100;
										double dodatkoweSciezki = 0;	
	
										string czyPodkomorzy = "N";
										long pole26 = 0, pole27 = 0, pole28 = 0, pole29 = 0, pole34 = 0, pole35 = 0;
										long PolaPusteDoWykorzystania1 = 0, PolaPusteDoWykorzystania2 = 0;
										string czySkarbowa, czyCywilna, czyRozliczenie, czyOpen, czyKoszt;
									
										// Each flag is "Y" when its amount is nonzero. czySkarbowa
										// follows darowizna, czyCywilna follows cywilny,
										// czyRozliczenie follows skarbowa, czyOpen follows sadowa
										// and czyKoszt follows ksiegi.
										if(darowizna != 0)
											czySkarbowa = "Y";
										else
											czySkarbowa = "N";
									
										if(cywilny != 0)
											czyCywilna = "Y";
										else
											czyCywilna = "N";
									
										if(skarbowa != 0)
											czyRozliczenie = "Y";
										else
											czyRozliczenie = "N";

										if(sadowa != 0)
											czyOpen = "Y";
										else
											czyOpen = "N";

										if(ksiegi != 0)
											czyKoszt = "Y";
										else
											czyKoszt = "N";
									
										iccz.Oplaty.Add(new AKT3.Classes.DataBase.Oplata(0, wartosc, vatStawkaProcent, darowizna,
																					cywilna, cywilny,  skarbowa, sadowa,  ksiegi,  0, 0, 
																					 taksa, skladkiStawkaCode, Rate, vat, dodatkoweSciezki,
																					czySkarbowa, czyCywilna, czyPodkomorzy, czyRozliczenie, czyOpen, czyKoszt,
																					pole26, pole27, pole28, pole29, pole34, pole35,
																					PolaPusteDoWykorzystania1, PolaPusteDoWykorzystania2,
																					AKT3.Classes.XPO.Database.TypNumeruKWEnum.BrakTypuNieUzywane, "",
																					AKT3.Classes.XPO.Database.TypGiifRyzykoEnum.BrakRyzyka, "", "", 0));
									}
						
									// tutaj dodajemy jeszcze jedną opłatę - pustą i zaznaczoną jako LP
									iccz.Oplaty.AddLP();
								}
							}
						data.Oplaty.Clear();

						// An Akt value of 1 sets NumerAktu to -5. Any other value leaves it
						// unchanged.
						if(data.Akt == 1)
							iccz.Dane.NumerAktu = -5;


						string idCzynnosci = nrcz.IdCzynnosci.ToString();
						// Limits NumerRepertorium to 255 characters. With IdCzynnosci "1234", dl
						// is 250, so the path is cut to 250 and path + "_" + id is 255 long.
						int dl = 255 - idCzynnosci.Length - 1;
						if(path_part.Length > dl)						
							path_part = path_part.Substring(0, dl);
						string numerRepertorium = path_part + "_" + idCzynnosci;

						AKT3.DataBase.Queries queries = new AKT3.DataBase.Queries();
						// @a starts at 0 so it has a value even when no row matches. The SELECT
						// only assigns @a when a row is found.
						queries.Add("SET @a=0");
						// Matches an earlier import of the same (possibly truncated) path by
						// prefix. Backslash, % and _ are escaped so they match literally in LIKE.
						queries.Add("SELECT @a:=id_czynnosci FROM czynnosc WHERE numer_repertorium LIKE @p0",
							path_part.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%");
						// Removes the previously imported activity and its linked rows before the
						// new ones from iccz.Save are inserted in the same batch, so re-importing
						// a file replaces it.
						queries.Add("DELETE FROM Czynnosc WHERE id_czynnosci=@a");
						queries.Add("DELETE FROM Oplata WHERE id_czynnosci=@a");
						queries.Add("DELETE FROM Powiazanie_czynnosc_wypis WHERE id_czynnosci=@a OR id_wypisu=@a");
						queries.Add("DELETE FROM Powiazanie_czynnosc_rodzaj WHERE id_czynnosci=@a");
						queries.Add("DELETE FROM Powiazanie_czynnosc_klient WHERE id_czynnosci=@a");
						queries.AddRange(iccz.Save(nrcz, numerRepertorium));
						DB.BD.SExNonQuery(queries, 15);

						nrcz.Save();
					}
					catch(Exception ex)
					{
						nrcz.Abort();
						MessageBox.Show("Błąd przy próbie importu jednego z dokumentów.\n" + ex.ToString(), "Błąd importu");
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show("SelectOperation: Wystąpił błąd odczytu bazy danych z edytora.\n" + ex.ToString());
				}
			}
			// Runs whether the dialog was cancelled, the import failed or it succeeded.
			this.operations = RepertoriumOperations.CreateWaiting();
			UpdateListView();
		}

		private void odswierzImportAiBT_Click(object sender, EventArgs e)
		{
			// Zrobimy odwolanie do CC2 i pobierzemy liste 100 czynnosci ze statusem Created

			operationsAi = new RepertoriumOperations();	
			if (RepertoriumConfiguration2.Repertorium.Plugins.CC2DocumentAI.DodajNaListeImpotrtuCzynnosci)
			{
				AKT3.Classes.CCApi.CC2Api cC2Api = new AKT3.Classes.CCApi.CC2Api();
				var response = cC2Api.ActivityList(0, 100, true, "Created");
				// A failed or missing response triggers one re-authentication, or a login dialog
				// if that fails. After a successful login the request is retried once.
				if (response?.Ok != true)
				{
					if (cC2Api.Authenticate())
						response = cC2Api.ActivityList(0, 100, true, "Created");
					else if (new Controls.CC2.LoginDialog().ShowDialog() == DialogResult.OK)
						response = cC2Api.ActivityList(0, 100, true, "Created");
					else
						MessageBox.Show("Nie udało się zalogować do CC2");
				}
				if (response != null)
				{
					if (response.Values?.Count > 0)
					{
						response.Values.ForEach(x =>
						{
							// Each CC2 activity is converted into a lightweight operation entry in
							// the order returned.
							operationsAi.Add(x.ToOperationDataLite());
						});
					}
				}
			}
			UpdateAiListView();
		}


		private void usunImportAiBT_Click(object sender, EventArgs e)
		{
			RepertoriumOperationData item = selectedOperationAi;
			// Acts only when the selected item has a non-empty CC2 document id.
			if (item?.DocumentAi?.Data?.id?.Length > 0)
			{
				AKT3.Classes.CCApi.CC2Api cC2Api = new AKT3.Classes.CCApi.CC2Api();
				// The local entry and the preview are cleared only when the remote delete reports
				// success.
				if (cC2Api.ActivityDelete(item?.DocumentAi?.Data?.id))
				{
					operationsAi.Remove(item);
					UpdateAiListView();
					trescRTB.Text = "";
				}
			}
		}

		private void importyAiListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RepertoriumOperationData item = selectedOperationAi;
			if (item != null)
			{
				// Clears the first list's selection so the preview shows only one source. That
				// list's handler ignores the empty selection.
				this.importyListView.SelectedItems.Clear();
				this.trescRTB.Text = "";
				foreach (ClientData c in item.Clients)
				{
					this.trescRTB.Text += c.Nazwisko + c.Imie + c.Nazwa + "\n";
				}
				this.trescRTB.Text += item.Data.Tresc;
			}
		}

		private void importyAiListView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
				this.usunImportAiBT_Click(null, null);
			e.Handled = true;
		}

		private void importTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 1 is the AI tab. Switching to it fetches a fresh list each time.
			if (importTabControl.SelectedIndex == 1)
			{
				odswierzImportAiBT_Click(null, null);
			}
		}
	}
}
