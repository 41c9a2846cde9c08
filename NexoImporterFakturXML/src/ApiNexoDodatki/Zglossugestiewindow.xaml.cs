/*
 * Window for sending a suggestion, built like the error report window but sending the type
 * "Sugestia" and different failure wording. The constructor keeps the nip and program data and may
 * preselect a category by element name. Sending calls WyslijSugestie on the shared client in
 * UstawieniaGlobalne with the message, the version, the symbol, the category text and the contact
 * fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ApiNexoDodatki
{
	/// <summary>
	/// Interaction logic for ZglosSugestieWindow.xaml
	/// </summary>
	public partial class ZglosSugestieWindow : Window
	{
		string nip = "";
		DaneProgramu daneProgramu;
		public ZglosSugestieWindow(string nip, DaneProgramu daneProgramu, string kategoria = "")
		{
			InitializeComponent();

			this.nip = nip;
			this.daneProgramu = daneProgramu;
			// Without a category name the markup's default selection stands.
			if (kategoria != null && kategoria != "")
			{
				try
				{
					// The lookup is by element name; a name that matches nothing returns null and
					// the selection is left alone, while errors are ignored so the window still
					// opens.
					object tmp = this.comboBoxKategoria.FindName(kategoria);
					if (tmp != null)
					{
						this.comboBoxKategoria.SelectedItem = tmp;
					}
				}
				catch
				{

				}
			}
		}

		private void buttonAnuluj_Click(object sender, RoutedEventArgs e)
		{
			this.Close();

		}

		private void buttonWyslij_Click(object sender, RoutedEventArgs e)
		{
			// An empty message stops sending before any network call.
			if (textBoxWiadomosc.Text != "")
			{
				try
				{
					// The chosen ComboBoxItem's Content is sent as the category string.
					if (UstawieniaGlobalne.ApiZenrilor.WyslijSugestie(textBoxWiadomosc.Text, this.daneProgramu.Wersja, this.daneProgramu.Symbol, (this.comboBoxKategoria.SelectedValue as ComboBoxItem).Content.ToString(), nip, textBoxEmail.Text, textBoxTelefon.Text,"Sugestia"))
					{
						MessageBox.Show("Wygląda na to, że wiadomość została wysłana poprawnie.\n\nDziękujemy za zgłoszenie!", "Wysłano", MessageBoxButton.OK, MessageBoxImage.Information);
						// Closing happens only on success, so after a failure the user can retry
						// without retyping.
						this.Close();
					}
					else
					{
						MessageBox.Show("Niestety nie udało się wysłać zgłoszenia :(\n\nSpróbuj ponownie, a jeżeli nadal będzie pojawiał się błąd, to prosimy o wysłanie sugestii na nasz adres mailowy: info@zenrilor.example.", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
					}
				}
				catch (System.Exception ex)
				{
					MessageBox.Show("Wystąpił błąd przy wysyłaniu:\n" + ex.Message + "\n\nSpróbuj ponownie, a jeżeli nadal będzie pojawiał się błąd, to prosimy o wysłanie sugestii na nasz adres mailowy: info@zenrilor.example.", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
				}
			}
			else
			{
				MessageBox.Show("Chyba zapomniałeś wpisać treść :)", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
			}
		}
	}
}
