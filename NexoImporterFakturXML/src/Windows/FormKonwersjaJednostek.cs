/*
 * WinForms window for editing the unit conversion dictionary in place. The constructor loads it
 * with Wczytaj and binds its static Pozycje list to the grid. Saving drops incomplete rows, writes
 * the list with Zapisz and closes the window.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace NexoImporterFakturXML
{
    /// <summary>
    /// Okno słownika zamiany jednostek miar: jednostka z pliku -> jednostka w nexo (stosowane przy imporcie, gdy nie ignoruje się jednostek)
    /// </summary>
    public class FormKonwersjaJednostek : Form
    {
        private readonly DataGridView dataGridViewJm = new DataGridView();
        private readonly Button buttonZapisz = new Button();

        public FormKonwersjaJednostek()
        {
            Text = "Zamiana jednostek miar";
            Width = 460;
            Height = 420;
            StartPosition = FormStartPosition.CenterScreen;

            dataGridViewJm.Dock = DockStyle.Fill;
            // Automatic columns are off, so only the two columns bound to JmPlik and JmNexo
            // appear.
            dataGridViewJm.AutoGenerateColumns = false;
            dataGridViewJm.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewJm.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Jednostka w pliku", DataPropertyName = "JmPlik" });
            dataGridViewJm.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Jednostka w nexo", DataPropertyName = "JmNexo" });

            buttonZapisz.Text = "Zapisz";
            buttonZapisz.Dock = DockStyle.Bottom;
            buttonZapisz.Click += ButtonZapisz_Click;

            // WinForms docks controls in reverse order of the collection, so the button added
            // after the grid takes its bottom strip first and the Fill grid takes the rest.
            Controls.Add(dataGridViewJm);
            Controls.Add(buttonZapisz);

            SlownikKonwersjiJednostekMiar.Wczytaj();
            // BindingList wraps Pozycje itself rather than a copy, so grid edits and rows added
            // through AllowNew land directly in the shared list.
            dataGridViewJm.DataSource = new BindingList<PozycjaSlownikaKonwersjiJm>(SlownikKonwersjiJednostekMiar.Pozycje) { AllowNew = true };
        }

        private void ButtonZapisz_Click(object sender, System.EventArgs e)
        {
            // Commits the cell still being edited, so its value reaches Pozycje before the
            // blank-row filter runs.
            dataGridViewJm.EndEdit();
            // A row with either side blank is removed, e.g. "szt" mapped to nothing.
            SlownikKonwersjiJednostekMiar.Pozycje.RemoveAll(x => string.IsNullOrWhiteSpace(x.JmPlik) || string.IsNullOrWhiteSpace(x.JmNexo));
            SlownikKonwersjiJednostekMiar.Zapisz();
            Close();
        }
    }
}
