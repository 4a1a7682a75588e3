namespace AKT3.Tool.Views
{
	partial class WstawCzynnoscPomiedzyForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			AKT3.Classes.BasicData.NumerRepertorium numerRepertorium1 = new AKT3.Classes.BasicData.NumerRepertorium();
			AKT3.Classes.BasicData.NumerRepertorium numerRepertorium2 = new AKT3.Classes.BasicData.NumerRepertorium();
			this.numerDoWstawieniaRNTB = new AKT3.Controls.Common.RepertoriumNumberTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dataCzynnosciDtp = new System.Windows.Forms.DateTimePicker();
			this.aktChB = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.sugerowanyNrRepTB = new AKT3.Controls.Common.RepertoriumNumberTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.ileWypisowNBox = new AKT3.Controls.NumericBox();
			this.wstawBT = new System.Windows.Forms.Button();
			this.anulujBT = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// numerDoWstawieniaRNTB
			// 
			this.numerDoWstawieniaRNTB.Check = true;
			this.numerDoWstawieniaRNTB.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.numerDoWstawieniaRNTB.Location = new System.Drawing.Point( 116, 16 );
			this.numerDoWstawieniaRNTB.Name = "numerDoWstawieniaRNTB";
			numerRepertorium1.Inicjaly = "";
			numerRepertorium1.Numer = ( (long)( 0 ) );
			numerRepertorium1.Poprawka = ( (long)( 0 ) );
			numerRepertorium1.Rok = ( (long)( 2011 ) );
			numerRepertorium1.Typ = AKT3.Classes.BasicData.NumerRepertorium.TypNumeruRepertorium.A;
			this.numerDoWstawieniaRNTB.NumerRepertorium = numerRepertorium1;
			this.numerDoWstawieniaRNTB.Size = new System.Drawing.Size( 120, 20 );
			this.numerDoWstawieniaRNTB.TabIndex = 0;
			this.numerDoWstawieniaRNTB.Text = "0/2011";
			this.numerDoWstawieniaRNTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numerDoWstawieniaRNTB.TextChanged += new System.EventHandler( this.numerDoWstawieniaRNTB_TextChanged );
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 12, 19 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 93, 13 );
			this.label1.TabIndex = 1;
			this.label1.Text = "Numer repertorium";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 242, 19 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 80, 13 );
			this.label2.TabIndex = 2;
			this.label2.Text = "Data czynności";
			// 
			// dataCzynnosciDtp
			// 
			this.dataCzynnosciDtp.Location = new System.Drawing.Point( 328, 16 );
			this.dataCzynnosciDtp.Name = "dataCzynnosciDtp";
			this.dataCzynnosciDtp.Size = new System.Drawing.Size( 140, 20 );
			this.dataCzynnosciDtp.TabIndex = 3;
			// 
			// aktChB
			// 
			this.aktChB.AutoSize = true;
			this.aktChB.Location = new System.Drawing.Point( 499, 18 );
			this.aktChB.Name = "aktChB";
			this.aktChB.Size = new System.Drawing.Size( 42, 17 );
			this.aktChB.TabIndex = 4;
			this.aktChB.Text = "Akt";
			this.aktChB.UseVisualStyleBackColor = true;
			this.aktChB.CheckedChanged += new System.EventHandler( this.aktChB_CheckedChanged );
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point( 12, 50 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 169, 13 );
			this.label3.TabIndex = 5;
			this.label3.Text = "Nr pierwszej wstawianej czynności";
			// 
			// sugerowanyNrRepTB
			// 
			this.sugerowanyNrRepTB.Check = false;
			this.sugerowanyNrRepTB.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.sugerowanyNrRepTB.Location = new System.Drawing.Point( 187, 47 );
			this.sugerowanyNrRepTB.Name = "sugerowanyNrRepTB";
			numerRepertorium2.Inicjaly = "";
			numerRepertorium2.Numer = ( (long)( 0 ) );
			numerRepertorium2.Poprawka = ( (long)( 0 ) );
			numerRepertorium2.Rok = ( (long)( 2011 ) );
			numerRepertorium2.Typ = AKT3.Classes.BasicData.NumerRepertorium.TypNumeruRepertorium.A;
			this.sugerowanyNrRepTB.NumerRepertorium = numerRepertorium2;
			this.sugerowanyNrRepTB.Size = new System.Drawing.Size( 120, 20 );
			this.sugerowanyNrRepTB.TabIndex = 6;
			this.sugerowanyNrRepTB.Text = "0/2011";
			this.sugerowanyNrRepTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point( 12, 80 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 106, 13 );
			this.label4.TabIndex = 7;
			this.label4.Text = "Wypisy do czynności";
			// 
			// ileWypisowNBox
			// 
			this.ileWypisowNBox.BackTextColor = System.Drawing.SystemColors.Window;
			this.ileWypisowNBox.Enabled = false;
			this.ileWypisowNBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ileWypisowNBox.Location = new System.Drawing.Point( 128, 74 );
			this.ileWypisowNBox.Name = "ileWypisowNBox";
			this.ileWypisowNBox.Size = new System.Drawing.Size( 104, 24 );
			this.ileWypisowNBox.TabIndex = 9;
			this.ileWypisowNBox.Value = 0;
			// 
			// wstawBT
			// 
			this.wstawBT.Enabled = false;
			this.wstawBT.Location = new System.Drawing.Point( 418, 109 );
			this.wstawBT.Name = "wstawBT";
			this.wstawBT.Size = new System.Drawing.Size( 75, 23 );
			this.wstawBT.TabIndex = 10;
			this.wstawBT.Text = "Wstaw";
			this.wstawBT.UseVisualStyleBackColor = true;
			this.wstawBT.Click += new System.EventHandler( this.wstawBT_Click );
			// 
			// anulujBT
			// 
			this.anulujBT.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.anulujBT.Location = new System.Drawing.Point( 499, 109 );
			this.anulujBT.Name = "anulujBT";
			this.anulujBT.Size = new System.Drawing.Size( 75, 23 );
			this.anulujBT.TabIndex = 11;
			this.anulujBT.Text = "Anuluj";
			this.anulujBT.UseVisualStyleBackColor = true;
			this.anulujBT.Click += new System.EventHandler( this.anulujBT_Click );
			// 
			// WstawCzynnoscPomiedzyForm
			// 
			this.AcceptButton = this.wstawBT;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.anulujBT;
			this.ClientSize = new System.Drawing.Size( 596, 142 );
			this.Controls.Add( this.anulujBT );
			this.Controls.Add( this.wstawBT );
			this.Controls.Add( this.ileWypisowNBox );
			this.Controls.Add( this.label4 );
			this.Controls.Add( this.sugerowanyNrRepTB );
			this.Controls.Add( this.label3 );
			this.Controls.Add( this.aktChB );
			this.Controls.Add( this.dataCzynnosciDtp );
			this.Controls.Add( this.label2 );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.numerDoWstawieniaRNTB );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "WstawCzynnoscPomiedzyForm";
			this.Text = "Wstaw czynnosc pomiedzy inne ...";
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private AKT3.Controls.Common.RepertoriumNumberTextBox numerDoWstawieniaRNTB;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dataCzynnosciDtp;
		private System.Windows.Forms.CheckBox aktChB;
		private System.Windows.Forms.Label label3;
		private AKT3.Controls.Common.RepertoriumNumberTextBox sugerowanyNrRepTB;
		private System.Windows.Forms.Label label4;
		private AKT3.Controls.NumericBox ileWypisowNBox;
		private System.Windows.Forms.Button wstawBT;
		private System.Windows.Forms.Button anulujBT;
	}
}
