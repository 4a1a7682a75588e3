namespace AKT3.Controls.CC2
{
    partial class CC2LinksForm
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            LinkDaneKontaUzytkownika = new DevExpress.XtraEditors.HyperlinkLabelControl();
            loginBT = new DevExpress.XtraEditors.SimpleButton();
            linkDaneNotariusza = new DevExpress.XtraEditors.HyperlinkLabelControl();
            LinkMojeLicencje = new DevExpress.XtraEditors.HyperlinkLabelControl();
            LinkMojeZamowienia = new DevExpress.XtraEditors.HyperlinkLabelControl();
            LinkZakupPakiet = new DevExpress.XtraEditors.HyperlinkLabelControl();
            SuspendLayout();
            // 
            // LinkDaneKontaUzytkownika
            // 
            LinkDaneKontaUzytkownika.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            LinkDaneKontaUzytkownika.Appearance.Options.UseFont = true;
            LinkDaneKontaUzytkownika.Location = new System.Drawing.Point(12, 32);
            LinkDaneKontaUzytkownika.Name = "LinkDaneKontaUzytkownika";
            LinkDaneKontaUzytkownika.Size = new System.Drawing.Size(203, 19);
            LinkDaneKontaUzytkownika.TabIndex = 0;
            LinkDaneKontaUzytkownika.Text = "Dane konta użytkownika";
            LinkDaneKontaUzytkownika.Click += LinkDaneKontaUzytkownika_Click;
            // 
            // loginBT
            // 
            loginBT.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            loginBT.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            loginBT.Appearance.Options.UseFont = true;
            loginBT.Location = new System.Drawing.Point(12, 3);
            loginBT.Name = "loginBT";
            loginBT.Size = new System.Drawing.Size(219, 23);
            loginBT.TabIndex = 2;
            loginBT.Text = "Logowanie";
            loginBT.Click += loginBT_Click;
            // 
            // linkDaneNotariusza
            // 
            linkDaneNotariusza.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            linkDaneNotariusza.Appearance.Options.UseFont = true;
            linkDaneNotariusza.Location = new System.Drawing.Point(12, 57);
            linkDaneNotariusza.Name = "linkDaneNotariusza";
            linkDaneNotariusza.Size = new System.Drawing.Size(133, 19);
            linkDaneNotariusza.TabIndex = 3;
            linkDaneNotariusza.Text = "Dane notariusza";
            linkDaneNotariusza.Click += linkDaneNotariusza_Click;
            // 
            // LinkMojeLicencje
            // 
            LinkMojeLicencje.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            LinkMojeLicencje.Appearance.Options.UseFont = true;
            LinkMojeLicencje.Location = new System.Drawing.Point(12, 82);
            LinkMojeLicencje.Name = "LinkMojeLicencje";
            LinkMojeLicencje.Size = new System.Drawing.Size(111, 19);
            LinkMojeLicencje.TabIndex = 4;
            LinkMojeLicencje.Text = "Moje Licencje";
            LinkMojeLicencje.Click += LinkMojeLicencje_Click;
            // 
            // LinkMojeZamowienia
            // 
            LinkMojeZamowienia.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            LinkMojeZamowienia.Appearance.Options.UseFont = true;
            LinkMojeZamowienia.Location = new System.Drawing.Point(12, 107);
            LinkMojeZamowienia.Name = "LinkMojeZamowienia";
            LinkMojeZamowienia.Size = new System.Drawing.Size(143, 19);
            LinkMojeZamowienia.TabIndex = 5;
            LinkMojeZamowienia.Text = "Moje zamówienia";
            LinkMojeZamowienia.Click += LinkMojeZamowienia_Click;
            // 
            // LinkZakupPakiet
            // 
            LinkZakupPakiet.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            LinkZakupPakiet.Appearance.Options.UseFont = true;
            LinkZakupPakiet.Location = new System.Drawing.Point(12, 132);
            LinkZakupPakiet.Name = "LinkZakupPakiet";
            LinkZakupPakiet.Size = new System.Drawing.Size(107, 19);
            LinkZakupPakiet.TabIndex = 6;
            LinkZakupPakiet.Text = "Zakup pakiet";
            LinkZakupPakiet.Click += LinkZakupPakiet_Click;
            // 
            // CC2LinksForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(243, 172);
            Controls.Add(LinkZakupPakiet);
            Controls.Add(LinkMojeZamowienia);
            Controls.Add(LinkMojeLicencje);
            Controls.Add(linkDaneNotariusza);
            Controls.Add(loginBT);
            Controls.Add(LinkDaneKontaUzytkownika);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "CC2LinksForm";
            Text = "Nataris AI";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.HyperlinkLabelControl LinkDaneKontaUzytkownika;
        private DevExpress.XtraEditors.SimpleButton loginBT;
        private DevExpress.XtraEditors.HyperlinkLabelControl linkDaneNotariusza;
        private DevExpress.XtraEditors.HyperlinkLabelControl LinkMojeLicencje;
        private DevExpress.XtraEditors.HyperlinkLabelControl LinkMojeZamowienia;
        private DevExpress.XtraEditors.HyperlinkLabelControl LinkZakupPakiet;
    }
}
