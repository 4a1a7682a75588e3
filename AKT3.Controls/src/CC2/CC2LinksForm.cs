/*
 * Shows a fixed dialog of hyperlinks plus a login button. Each link click builds a new CC2Api for
 * the production service URL, asks it for one web address and passes that address to
 * Conection.OpenLink.
 */
using System;
using System.Windows.Forms;
using AKT3.Classes.CCApi;
using AKT3.Classes.Internet;
using AKT3.Controls.Middleware.Http;
using DevExpress.XtraEditors;

namespace AKT3.Controls.CC2
{
    public partial class CC2LinksForm : DevExpress.XtraEditors.XtraForm
    {     

        /// <summary>
        /// InitializeComponent attaches each control's Click to the handlers below by name.
        /// </summary>
        public CC2LinksForm()
        {
            InitializeComponent();         
        }

        private void loginBT_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once the modal ShowDialog returns; its result is
            // ignored.
            using (var dialog = new LoginDialog())
                dialog.ShowDialog();
        }

        private void LinkDaneKontaUzytkownika_Click(object sender, EventArgs e)
        {
            // No API instance is shared between clicks, and every link targets
            // ServiceUrl.Production.
            Conection.OpenLink(new CC2Api(ServiceUrl.Production).WebLinkUserDetail());
        }

        private void linkDaneNotariusza_Click(object sender, EventArgs e)
        {
            Conection.OpenLink(new CC2Api(ServiceUrl.Production).WebLinkNotariuszDetail());
        }

        private void LinkMojeLicencje_Click(object sender, EventArgs e)
        {
            Conection.OpenLink(new CC2Api(ServiceUrl.Production).WebLinkLicenses());
        }

        private void LinkMojeZamowienia_Click(object sender, EventArgs e)
        {
            Conection.OpenLink(new CC2Api(ServiceUrl.Production).WebLinkOrders());
        }

        private void LinkZakupPakiet_Click(object sender, EventArgs e)
        {
            Conection.OpenLink(new CC2Api(ServiceUrl.Production).WebLinkProducts());
        }
    }
}
