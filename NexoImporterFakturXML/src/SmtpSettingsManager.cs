/*
 * Loads and saves SmtpSettings as an XML file in the application data directory. When the file is
 * absent or unreadable, a default instance is returned instead of an error.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace NexoImporterFakturXML
{
    public class SmtpSettingsManager
    {
        private readonly string _settingsFilePath;

        public SmtpSettingsManager()
        {
            string katalog = UstawieniaGlobalne.SciezkaDoDanych;
            // The directory is created up front, so Save can open the file without checking for
            // it.
            Directory.CreateDirectory(katalog);
            _settingsFilePath = Path.Combine(katalog, "smtp_settings.xml");
        }

        public SmtpSettings Load()
        {
            if (!File.Exists(_settingsFilePath))
                return new SmtpSettings();

            try
            {
                var serializer = new XmlSerializer(typeof(SmtpSettings));
                using (var stream = new FileStream(_settingsFilePath, FileMode.Open, FileAccess.Read))
                {
                    return (SmtpSettings)serializer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                // Logged as non-critical so it does not start the e-mail path, which itself calls
                // Load on this class.
                LogManager.Zaloguj("BŁĄD: Nie można wczytać ustawień SMTP: " + ex.Message, czyKrytyczny: false, ex: ex);
                return new SmtpSettings();
            }
        }

        public void Save(SmtpSettings settings)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(SmtpSettings));
                // FileMode.Create truncates any existing file before the new XML is written.
                using (var stream = new FileStream(_settingsFilePath, FileMode.Create, FileAccess.Write))
                {
                    serializer.Serialize(stream, settings);
                }
            }
            catch (Exception ex)
            {
                LogManager.Zaloguj("BŁĄD: Nie można zapisać ustawień SMTP: " + ex.Message, czyKrytyczny: false, ex: ex);
                // Rethrown wrapped so the settings window can show the error and stay open.
                throw new Exception("Błąd zapisu ustawień SMTP: " + ex.Message, ex);
            }
        }
    }
}
