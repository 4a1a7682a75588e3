/*
 * Login window for CC2. OK sends the typed e-mail and password to CC2Api.AuthenticateUser. It
 * closes the modal window with DialogResult.OK only if the reply is Ok and holds a non-empty
 * token.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AKT3.Classes.CCApi;

namespace AKT3.Controls.CC2
{
    /// <summary>
    /// Logowanie do usługi CC2: OK zamyka okno tylko wtedy, gdy usługa przyjęła e-mail i hasło
    /// (token i dane logowania zostają zapamiętane); inaczej pokazuje powód i okno zostaje.
    /// </summary>
    public class LoginDialog : Form
    {
        private TextBox emailTB = new TextBox() { Location = new Point(80, 12), Width = 220 };
        private TextBox hasloTB = new TextBox() { Location = new Point(80, 40), Width = 220, UseSystemPasswordChar = true };
        /// <summary>
        /// No DialogResult is set on OK, so pressing it does not close the window; only okBT_Click
        /// can.
        /// </summary>
        private Button okBT = new Button() { Text = "OK", Location = new Point(144, 72) };
        /// <summary>
        /// Anuluj closes with Cancel through its DialogResult, and Escape does the same because it
        /// is also the CancelButton.
        /// </summary>
        private Button anulujBT = new Button() { Text = "Anuluj", Location = new Point(225, 72), DialogResult = DialogResult.Cancel };

        public LoginDialog()
        {
            Text = "Logowanie do CC2";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(312, 106);
            Controls.Add(new Label() { Text = "E-mail", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(emailTB);
            Controls.Add(new Label() { Text = "Hasło", Location = new Point(12, 43), AutoSize = true });
            Controls.Add(hasloTB);
            Controls.Add(okBT);
            Controls.Add(anulujBT);
            AcceptButton = okBT;
            CancelButton = anulujBT;
            okBT.Click += okBT_Click;
        }

        private void okBT_Click(object sender, EventArgs e)
        {
            var resp = new CC2Api().AuthenticateUser(emailTB.Text, hasloTB.Text, true);
            // A null reply, a failure, or an empty or missing token all end in the warning, which
            // shows the service's message when there is one. The window then stays open for
            // another try.
            if (resp?.Ok == true && resp.Value?.token?.Length > 0)
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show(resp?.Err?.message ?? "Usługa nie przyjęła logowania.", "Logowanie do CC2", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
