/*
 * Runs the cloud API client, the licence reader and the links form against a running service. Each
 * test gets a fresh temporary folder: the constructor points EdytorConfiguration.SavePath and the
 * process's current directory at it, and Dispose restores both and deletes the folder, so the
 * credential store and licence file written by one test never reach another. The UI tests script
 * modal windows with Answer, which polls Application.OpenForms from a WinForms timer and posts
 * each step's action once its window is visible. Several assertions rely on a sign-in made through
 * one CC2Api instance being visible to new instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AKT3.Classes.CC2;
using AKT3.Classes.CCApi;
using AKT3.Classes.Configuration;
using AKT3.Classes.IO;
using AKT3.Classes.SimpleLogger;
using AKT3.Classes.SimpleLogger.Logging.Handlers;
using AKT3.Controls.CC2;
using Xunit;

namespace AKT3.Tests
{
    /// <summary>
    /// CC2Api, NotarisLicenses and CC2LinksForm against the cloud service's stand-in (stubs/CloudService,
    /// started by ./run.sh test with the account below). The credential store and Notaris.lic go to a
    /// folder of the test's own.
    /// </summary>
    public class CloudTests : IDisposable
    {
        /// <summary>
        /// The account the service accepts; the password-change test sets Haslo back so later
        /// sign-ins with it still work.
        /// </summary>
        const string Email = "demo@kancelaria.example", Haslo = "demo";
        /// <summary>
        /// Captured when the instance is built so Dispose can put back the process-wide values that
        /// the constructor overwrites.
        /// </summary>
        readonly string savePath = EdytorConfiguration.SavePath, currentDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// xUnit builds a new instance for every fact, so each test gets its own folder, named with
        /// 32 hex digits and no hyphens.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "akt3-cloud-" + Guid.NewGuid().ToString("N"));

        public CloudTests()
        {
            Directory.CreateDirectory(dir);
            EdytorConfiguration.SavePath = dir;
            // Relative paths such as Notaris.lic in the licence test resolve against this folder.
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            EdytorConfiguration.SavePath = savePath;
            Environment.CurrentDirectory = currentDirectory;
            // Recursive, so files written by the API and licence code are removed with the folder.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EveryCallWorksAgainstTheService()
        {
            var api = new CC2Api();
            Assert.True(api.AuthenticateUser(Email, Haslo).Ok);
            Assert.True(api.Authenticate2(Email, Haslo).Ok);
            // Fresh instances see the token and user stored by the first sign-in, which shows they
            // come from the shared store rather than from the instance.
            Assert.True(new CC2Api().AutchTokenCheck());
            Assert.Equal(Email, new CC2Api().User);

            string id = api.ActivityCreate();
            // An empty id means the service created nothing.
            Assert.NotEqual("", id);
            // The content holds CR, LF, zero and 255 bytes and the name has spaces and Polish
            // letters, so upload must carry binary data and a non-ASCII name intact; the listing
            // below checks the name comes back exactly.
            Assert.True(api.ActivityAttachDoc(id, new MemoryStream(new byte[] { 1, 13, 10, 0, 255 }), "akt żółw.not"));
            Assert.True(api.ActivityAnalyseAi(id));
            Assert.True(api.ActivityGetMetadata(id).Ok);
            // Single fails unless exactly one listed item has the new id.
            var item = api.ActivityList(0, 10).Values.Single(x => x.id == id);
            Assert.Equal("akt żółw.not", item.nazwaPliku);
            // ToOperationDataLite builds NumerRepertorium from the file name followed by a space;
            // only that prefix is checked.
            Assert.StartsWith("akt żółw.not ", item.ToOperationDataLite().Data.NumerRepertorium);
            Assert.True(api.ActivityDelete(id));
            Assert.DoesNotContain(api.ActivityList(0, 100).Values, x => x.id == id);
            // Metadata for a deleted id reports failure through Ok instead of throwing.
            Assert.False(api.ActivityGetMetadata(id).Ok);

            Assert.True(api.AuthenticateResetPassword("", Email));
            Assert.False(api.AuthenticateUsertemp("zle"));
            // The finally restores the password even when an assertion fails, otherwise every
            // later sign-in with Haslo would be refused.
            try
            {
                Assert.True(api.AuthenticateChangePassword("nowe"));
                // A new instance reads the changed password, so the change was written to the
                // store.
                Assert.Equal("nowe", new CC2Api().Pass);
                Assert.True(new CC2Api().AuthenticateUser(Email, "nowe").Ok);
            }
            finally
            {
                api.AuthenticateChangePassword(Haslo);
            }

            // Both links are token sign-in addresses that embed the current Token; the edit link's
            // return path ends with the activity id.
            Assert.Equal($"https://notarycloud.example/cookie/loginbytoken?token={api.Token}&returl=/rejestry/rejestr/{id}", api.ActivitiEditLink(id));
            Assert.Equal($"https://notarycloud.example/cookie/loginbytoken?token={api.Token}&returl=/helpdesk/support-requests", api.WebHelpdeskLink());
        }

        [Fact]
        public void AttachDocAndDeleteRefusals()
        {
            var api = new CC2Api();
            Assert.True(api.AuthenticateUser(Email, Haslo).Ok);
            string id = api.ActivityCreate();
            // An empty id, a blank file name and an unknown id are each refused with false rather
            // than an exception.
            Assert.False(api.ActivityAttachDoc("", new MemoryStream(new byte[1]), "a.not"));
            Assert.False(api.ActivityAttachDoc(id, new MemoryStream(new byte[1]), " "));
            Assert.False(api.ActivityAttachDoc("nie-ma-takiej", new MemoryStream(new byte[1]), "a.not"));

            // Snapshot of ids, so the refused delete can be shown to leave the list unchanged.
            var before = api.ActivityList(0, 100).Values.Select(x => x.id).ToList();
            Assert.False(api.ActivityDelete("nie-ma-takiej"));
            Assert.Equal(before, api.ActivityList(0, 100).Values.Select(x => x.id).ToList());
            // Removes the test's own activity so the service is left as it was found.
            Assert.True(api.ActivityDelete(id));
        }

        [Fact]
        public void LicenceIsNoneFromTheRefusingServiceAndExpiredFromAnOldLocalOne()
        {
            Assert.True(new CC2Api().AuthenticateUser(Email, Haslo).Ok);
            // After sign-in the licence comes from the service, which yields nothing valid here,
            // so License answers None.
            Assert.Equal(NotarisLicense.None, new NotarisLicenses().License());

            // One licence whose validity date has already passed.
            var old = new LicensesData();
            old.Licenses.Add(new LicenseListElementData() { Id = "1", ProductCode = "NotBasic2024", ValidUntil = new DateTime(2024, 12, 31) });
            // Written protected into the current directory, which the constructor set to the test
            // folder.
            File.WriteAllBytes("Notaris.lic", DataProtection.Protect(old));
            var licenses = new NotarisLicenses();
            licenses.Load();
            // Load read the local file, not the service.
            Assert.False(licenses.FromService);
            Assert.True(licenses.Save());
            // A new instance reads the saved file and reports Expired because the date has passed.
            Assert.Equal(NotarisLicense.Expired, new NotarisLicenses().License());
        }

        [Fact]
        public void LinksFormSignsInAndOpensTheProductionPages()
        {
            var opened = new Opened();
            // The handler manager is shared, so the finally removes the handler to keep later
            // tests' messages out of it.
            Logger.LoggerHandlerManager.AddHandler(opened);
            try
            {
                // The shown form is Application.OpenForms[0], the form Answer posts its actions
                // to.
                using (var form = new CC2LinksForm())
                {
                    form.Show();
                    // Registered before the click because PerformClick blocks while the modal
                    // login dialog runs; the one step fills and confirms the dialog as soon as it
                    // is visible.
                    Answer(() => Open<LoginDialog>() is LoginDialog d ? () => SignIn(d, Haslo) : (Action)null);
                    TestDb.Field<Button>(form, "loginBT").PerformClick();

                    // This client reads the token and user that the form's sign-in stored.
                    var api = new CC2Api(ServiceUrl.Production);
                    Assert.NotEqual("", api.Token);
                    Assert.Equal(Email, api.User);
                    // Control.OnClick is protected, so reflection calls it to raise each link's
                    // Click as a user click would.
                    foreach (string link in new[] { "LinkDaneKontaUzytkownika", "linkDaneNotariusza", "LinkMojeLicencje", "LinkMojeZamowienia", "LinkZakupPakiet" })
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TestDb.Field<Control>(form, link), new object[] { EventArgs.Empty });

                    // The shared prefix of every page link; each page appends its own path.
                    string login = $"https://notarycloud.example/cookie/loginbytoken?token={api.Token}&returl=/";
                    var links = new[] { api.WebLinkUserDetail(), api.WebLinkNotariuszDetail(), api.WebLinkLicenses(), api.WebLinkOrders(), api.WebLinkProducts() };
                    Assert.Equal(new[] { login + "account/user", login + "account/notary", login + "account/licenses", login + "account/orders", login + "shop/products" }, links);
                    // Mono here has no browser to hand an address to: OpenLink logs each address it could not open.
                    Assert.Equal(links.Select(l => "Nie można otworzyć " + l),
                        opened.Messages.Select(m => m.Substring(0, m.IndexOf(": "))));
                }
            }
            finally
            {
                Logger.LoggerHandlerManager.RemoveHandler(opened);
            }
        }

        [Fact]
        public void WrongPasswordGivesNoTokenAndTheDialogStaysOpen()
        {
            // Stays null if no message box appears.
            string shown = null;
            using (var dialog = new LoginDialog())
            {
                // Three steps in order: sign in with a wrong password, read and dismiss the error
                // box, then cancel the dialog; the last step waits until no box is visible and the
                // dialog still is, so it cannot fire while the box is closing.
                Answer(() => Open<LoginDialog>() is LoginDialog d ? () => SignIn(d, "zle") : (Action)null,
                    () => OpenMessageBox() is Form box ? () => { shown = TestDb.Field<string>(box, "msgbox_text"); Press(box, "OK"); } : (Action)null,
                    () => OpenMessageBox() == null && dialog.Visible ? () => TestDb.Field<Button>(dialog, "anulujBT").PerformClick() : (Action)null);
                // ShowDialog returns only after the cancel click, so a wrong password never closes
                // it with OK.
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
            }
            Assert.Equal("Nieprawidłowy e-mail lub hasło.", shown);

            var api = new CC2Api();
            Assert.Equal("", api.Token);
            api.User = Email;
            api.Pass = "zle";
            // With a wrong stored password the token check fails and leaves Token empty rather
            // than stale.
            Assert.False(api.AutchTokenCheck());
            Assert.Equal("", api.Token);
        }

        /// <summary>
        /// Fills the login dialog's private fields by name and confirms it.
        /// </summary>
        static void SignIn(LoginDialog d, string haslo)
        {
            TestDb.Field<TextBox>(d, "emailTB").Text = Email;
            TestDb.Field<TextBox>(d, "hasloTB").Text = haslo;
            TestDb.Field<Button>(d, "okBT").PerformClick();
        }

        /// <summary>
        /// From a timer on the UI thread, runs each step's action in turn once the step finds its window.
        /// The action is posted (Mono fires no tick while a tick's handler runs a modal window).
        /// </summary>
        static void Answer(params Func<Action>[] steps)
        {
            // Captured by the tick handler; it advances only when a step returns an action, so a
            // step is retried every 100 ms until its window appears.
            int i = 0;
            var timer = new Timer() { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Action act = i < steps.Length ? steps[i]() : null;
                if (act == null)
                    return;
                // The timer is disposed as soon as the last action is scheduled, before that
                // action runs.
                if (++i == steps.Length)
                    timer.Dispose();
                // Posting makes the action run after the tick handler returns; an open form must
                // exist to post to.
                Application.OpenForms[0].BeginInvoke(act);
            };
            timer.Start();
        }

        static T Open<T>() where T : Form
        {
            // Only visible forms count, so a dialog that is built but not shown, or already
            // hidden, is ignored.
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        static Form OpenMessageBox()
        {
            // The message box's form is matched by its type name.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
        }

        static void Press(Form box, string text)
        {
            // First throws if no button carries the text.
            box.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>
        /// Collects every published message and ignores the level.
        /// </summary>
        class Opened : ILoggerHandler
        {
            public readonly List<string> Messages = new List<string>();

            public void Publish(Logger.Level level, string message)
            {
                Messages.Add(message);
            }
        }
    }
}
