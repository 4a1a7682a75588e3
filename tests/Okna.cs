using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AKT3.Tests
{
    /// <summary>
    /// Answers the windows a handler opens, as a person would: each step takes the next window that
    /// opens (a message box or a dialog); a text step presses the button with that text. Boxes beyond
    /// the steps get their first button.
    /// </summary>
    public sealed class Okna : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 150 };
        readonly Queue<Action<Form>> kroki = new Queue<Action<Form>>();
        readonly HashSet<Form> znane = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        /// <summary>Title and message of every window answered.</summary>
        public readonly List<string> Teksty = new List<string>();

        public Okna(params object[] kroki)
        {
            foreach (object k in kroki)
                this.kroki.Enqueue(k as Action<Form> ?? (f => Przycisk(f, (string)k)));
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !znane.Contains(x) && x.Visible);
                var tekst = f?.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (f == null || (this.kroki.Count == 0 && tekst == null))
                    return;
                znane.Add(f);
                Teksty.Add(f.Text + ": " + tekst?.GetValue(f));
                // A box the test did not expect gets its first button, so that the job goes on.
                Action<Form> krok = this.kroki.Count > 0 ? this.kroki.Dequeue() : (x => Wszystkie(x).OfType<Button>().First().PerformClick());
                // Mono fires no tick while a tick handler waits in a modal window: the step runs after it.
                f.BeginInvoke(krok, f);
            };
            timer.Start();
        }

        public static IEnumerable<Control> Wszystkie(Control c)
        {
            foreach (Control x in c.Controls)
                foreach (Control y in new[] { x }.Concat(Wszystkie(x)))
                    yield return y;
        }

        public static void Przycisk(Form f, string tekst)
        {
            Wszystkie(f).OfType<Button>().First(b => b.Text == tekst).PerformClick();
        }

        /// <summary>Picks a file in an open or save dialog.</summary>
        public static Action<Form> Plik(string sciezka, string przycisk)
        {
            return f =>
            {
                Wszystkie(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = sciezka;
                Przycisk(f, przycisk);
            };
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
