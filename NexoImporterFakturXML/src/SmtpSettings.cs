/*
 * XML-serialised SMTP configuration. The password is stored only as Base64 of DPAPI-encrypted
 * bytes scoped to the current Windows user.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace NexoImporterFakturXML
{
    [XmlType("SmtpSettings")]
    public class SmtpSettings
    {
        public bool IsEnabled { get; set; }
        public string Host { get; set; }
        /// <summary>
        /// These defaults apply whenever the XML lacks the element or no settings file exists.
        /// </summary>
        public int Port { get; set; } = 587;
        public bool EnableSsl { get; set; } = true;
        public string SenderEmail { get; set; }
        public string Username { get; set; }

        /// <summary>
        /// Kept out of XML: reading decrypts EncryptedPassword and writing re-encrypts, so plain
        /// text never reaches the file. Any failure, such as decrypting under another Windows
        /// account, yields an empty string on read and null on write.
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(EncryptedPassword)) return "";
                    byte[] entropy = Encoding.UTF8.GetBytes("NexoImporterSalt");
                    byte[] decryptedBytes = ProtectedData.Unprotect(Convert.FromBase64String(EncryptedPassword), entropy, DataProtectionScope.CurrentUser);
                    return Encoding.UTF8.GetString(decryptedBytes);
                }
                catch { return ""; }
            }
            set
            {
                try
                {
                    if (string.IsNullOrEmpty(value)) { EncryptedPassword = null; return; }
                    byte[] entropy = Encoding.UTF8.GetBytes("NexoImporterSalt");
                    byte[] encryptedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), entropy, DataProtectionScope.CurrentUser);
                    EncryptedPassword = Convert.ToBase64String(encryptedBytes);
                }
                catch { EncryptedPassword = null; }
            }
        }

        public string EncryptedPassword { get; set; }
        public string RecipientEmail { get; set; }
        public bool TylkoBledy { get; set; }
    }
}
