/*
 * Downloads package binaries stored in SQL Server databases and unpacks them into the folder of
 * the running assembly. Dostosuj sets up the shared static connection from its arguments and reads
 * the deployment manifest from the entity database. PobierzPakiety then fetches each listed
 * package by name and version from the launcher database, and after that the entity's own package
 * rows. Each fetch streams a blob into a zip beside the assembly, ExtractZip unpacks it with
 * overwrite and retries, and the zip is deleted. Failures of single packages collect in
 * BledyPobierania, a failure of the whole run goes to BladDostosowywania, and OnPostepPrac reports
 * extraction progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Text.Json;
using System.Xml.Serialization;
using Microsoft.Data.SqlClient;
using System.Threading;

namespace NexoImporterFakturXML
{
    public static class Dostosowywacz2
    {

        /// <summary>
        /// ExtractZip passes only the entry index and the entry count, so opisOperacji stays null
        /// for calls made in this file.
        /// </summary>
        public delegate void PostepPrac(int idx, int suma, string? opisOperacji = null);
        /// <summary>
        /// Optional subscriber; when it is null no progress is reported. It is raised once per
        /// processed zip entry, counting from 1.
        /// </summary>
        public static PostepPrac? OnPostepPrac;

        /// <summary>
        /// Shared by every download step. Dostosuj fills this builder and copies its string into
        /// sqlConn, so the other methods work only after Dostosuj has run.
        /// </summary>
        static SqlConnectionStringBuilder serverConnBuilder = new SqlConnectionStringBuilder();
        /// <summary>
        /// One connection is reused by all queries. Each method opens it when it is closed and
        /// closes it again in finally, so no step leaves it open for the next.
        /// </summary>
        static SqlConnection sqlConn = new SqlConnection();

        /// <summary>
        /// Kept for PobierzBinarkiPodmiotu, which takes no parameter for it, and for its error line
        /// in BledyPobierania.
        /// </summary>
        static string NazwaPodmiotu = "";

        /// <summary>
        /// Dostosowuje dll z nexo do aktualnej wersji
        /// </summary>
        public static void Dostosuj(string nazwaAplikacji, string nazwaPodmiotu, string connSerwer = "localhost\\insertnexo", string connUzytkownik = "sa", string connHaslo = "", bool connAutentykacja = false)
        {
            // Only failures that stop the whole run reach the catch below, such as manifest errors
            // or an empty package list. Errors of single packages are caught inside PobierzPakiety
            // and go to BledyPobierania instead.
            try
            {
                // Loaded before any extraction, because ExtractZip reads PomijajBledyLista to
                // decide how many attempts a file gets and which errors to ignore.
                PomijajBledyLista = ListaDostosowywacza.PobierzListePomijajBlad();

                NazwaPodmiotu = nazwaPodmiotu;
                serverConnBuilder.DataSource = connSerwer;
                // With Windows authentication this code does not touch the builder's user and
                // password; otherwise the given SQL login is used.
                if (connAutentykacja)
                {
                    serverConnBuilder.IntegratedSecurity = true;
                }
                else
                {
                    serverConnBuilder.IntegratedSecurity = false;
                    serverConnBuilder.UserID = connUzytkownik;
                    serverConnBuilder.Password = connHaslo;
                }
                // For this connection, encryption is turned off and the server certificate is
                // accepted without validation.
                serverConnBuilder.TrustServerCertificate = true;
                serverConnBuilder.Encrypt = false;
                sqlConn.ConnectionString = serverConnBuilder.ConnectionString;

                // The manifest lists the packages, by name and version, that are fetched next.
                PobierzPakiety(PobierzDeploymentManifest(nazwaPodmiotu));
            }
            catch (Exception e)
            {
                // Only the message is kept; the stack trace is dropped.
                BladDostosowywania = e.Message;
            }
        }

        /// <summary>
        /// Reset at the start of PobierzPakiety, then appended with one "\nname: message" entry for
        /// each failed package and for a failed entity-binaries step. It stays empty when nothing
        /// failed.
        /// </summary>
        public static string BledyPobierania = "";

        /// <summary>
        /// Assigned only in Dostosuj's catch.
        /// </summary>
        public static string BladDostosowywania = "";
        public static string PorzadanaWersja = "";

        /// <summary>
        /// Reads the DeploymentManifest column of the entity's InstalledProducts table and
        /// deserializes it. With several rows each one overwrites the previous result, so the last
        /// row read wins; with no rows null is returned.
        /// </summary>
        static DeploymentManifestXML? PobierzDeploymentManifest(string podmiot)
        {
            DeploymentManifestXML manifest = null;
            // An empty name would give an empty bracketed database name, so it is rejected before
            // the query is built.
            if (string.IsNullOrWhiteSpace(podmiot))
                throw new Exception("Podana nazwa podmiotu jest pusta");

            // The entity name is used as a database name inside square brackets, and each ] is
            // doubled. For example, a]b becomes [a]]b], which is still one identifier.
            string sqlQuery = $"SELECT DeploymentManifest FROM [{podmiot.Replace("]", "]]")}].[InsLauncher].[InstalledProducts]";
            try
            {
                if (sqlConn.State == System.Data.ConnectionState.Closed) sqlConn.Open();
                using (SqlCommand sqlCmd = new SqlCommand(sqlQuery, sqlConn))
                {
                    using (SqlDataReader reader = sqlCmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(DeploymentManifestXML));
                            string xml = reader["DeploymentManifest"]?.ToString();
                            // A null or blank manifest in any row aborts the whole read instead of
                            // being skipped.
                            if (string.IsNullOrWhiteSpace(xml))
                                throw new Exception("DeploymentManifest tego podmiotu jest pusty");

                            using (StringReader sreader = new StringReader(xml))
                            {
                                manifest = (DeploymentManifestXML)serializer.Deserialize(sreader);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The inner message is carried into a new exception under a common heading; the
                // original exception type and stack trace are not kept.
                if (sqlConn.State == System.Data.ConnectionState.Open) sqlConn.Close();
                throw new Exception("Błąd podczas pobierania DeploymentManifest podmiotu.\n\n" + e.Message);
            }
            finally
            {
                if (sqlConn.State == System.Data.ConnectionState.Open) sqlConn.Close();
            }

            return manifest;
        }

        /// <summary>
        /// Fetches every package listed in the manifest, then the entity's own package rows, into
        /// the folder of the executing assembly.
        /// </summary>
        static void PobierzPakiety(DeploymentManifestXML? manifest)
        {
            // A manifest with no package list, or an empty one, stops the run here; Dostosuj
            // catches this exception.
            if (manifest.AdditionalPackages == null || manifest.AdditionalPackages?.AdditionalPackage == null || manifest.AdditionalPackages?.AdditionalPackage?.Count == 0)
                throw new Exception("DeploymentManifest nie zawiera żadnych danych o pakietach nexo");

            BledyPobierania = "";
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); ;

            // Packages are fetched in order of VersionRevision, then Name. Because extraction
            // overwrites files, a file present in two packages ends up from the one fetched later;
            // for example, revision 5 replaces revision 3.
            foreach (AdditionalPackage pakietNexo in manifest.AdditionalPackages.AdditionalPackage.OrderBy(x => x.VersionRevision).ThenBy(x => x.Name).ToList())
            {
                try
                {
                    PobierzPakiet(pakietNexo, assemblyPath);
                }
                catch (Exception e)
                {
                    // One failed package does not stop the others; its message is appended with
                    // the package name and the loop moves on.
                    BledyPobierania += $"\n{pakietNexo?.Name}: {e.Message}";
                }
            }
            try
            {
                // Entity binaries are unpacked last, so their files overwrite any same-named files
                // from the packages above.
                PobierzBinarkiPodmiotu(assemblyPath);
            }
            catch (Exception e)
            {
                BledyPobierania += $"\n{NazwaPodmiotu}: {e.Message}";
            }
        }

        /// <summary>
        /// Looks up one package in the launcher database by name and by major, minor and build
        /// version (revision is not used). Each matching Contents blob is streamed to a zip beside
        /// the assembly, unpacked, and the zip is deleted. A blank name returns without running a
        /// query.
        /// </summary>
        static void PobierzPakiet(AdditionalPackage pakietNexo, string pathModulu)
        {
            if (string.IsNullOrWhiteSpace(pakietNexo?.Name)) return;
            try
            {
                if (sqlConn.State == System.Data.ConnectionState.Closed) sqlConn.Open();
                using (SqlCommand sqlCmd = new SqlCommand(@"SELECT [Contents]
                                          FROM [InsERT_Launcher].[InsLauncher].[Packages]
                                          WHERE Name=@Name AND VersionMajor=@VersionMajor AND VersionMinor=@VersionMinor AND VersionBuild=@VersionBuild", sqlConn))
                {
                    sqlCmd.Parameters.AddWithValue("@Name", pakietNexo.Name);
                    sqlCmd.Parameters.AddWithValue("@VersionMajor", pakietNexo.VersionMajor);
                    sqlCmd.Parameters.AddWithValue("@VersionMinor", pakietNexo.VersionMinor);
                    sqlCmd.Parameters.AddWithValue("@VersionBuild", pakietNexo.VersionBuild);
                    // SequentialAccess streams the blob instead of loading the whole row, which is
                    // why the column is read with GetBytes at increasing offsets.
                    using (SqlDataReader reader = sqlCmd.ExecuteReader(System.Data.CommandBehavior.SequentialAccess))
                    {
                        while (reader.Read())
                        {
                            // The zip name is built from the name and version, for example
                            // Pkg_1_2_3.zip. If several rows match, each reuses this path:
                            // FileMode.Create truncates the file, and it is unpacked before the
                            // next row is read.
                            string filePath = Path.Combine(pathModulu, pakietNexo.Name + "_" + pakietNexo.VersionMajor + "_" + pakietNexo.VersionMinor + "_" + pakietNexo.VersionBuild + ".zip");
                            long outIndex = 0;
                            long bytesReturned;
                            const int chunkSize = 1024 * 100;
                            var buffer = new byte[chunkSize];
                            using (System.IO.FileStream stream = new System.IO.FileStream(filePath, FileMode.Create))
                            {
                                using (var writer = new System.IO.BinaryWriter(stream))
                                {
                                    outIndex = 0;
                                    // Pobieraj dane do bufora porcjami określonej wielkości (chunkSize)
                                    bytesReturned = reader.GetBytes(0, outIndex, buffer, 0, chunkSize);
                                    // The loop runs while reads fill the whole buffer. A
                                    // 256000-byte blob gives reads of 102400, 102400 and 51200, so
                                    // two full buffers are written inside the loop and the last
                                    // 51200 bytes after it. A blob of exactly 204800 bytes ends
                                    // with a read of 0 and an empty final write.
                                    while (bytesReturned == chunkSize)
                                    {
                                        writer.Write(buffer);
                                        writer.Flush();
                                        outIndex += chunkSize;
                                        bytesReturned = reader.GetBytes(0, outIndex, buffer, 0, chunkSize);
                                    }
                                    writer.Write(buffer, 0, (int)bytesReturned);
                                    writer.Flush();
                                }
                            }
                            try
                            {
                                ExtractZip(filePath, pathModulu);
                            }
                            catch (Exception e)
                            {
                                // A failed unpack stops this package, and the outer catch below
                                // wraps this message once more.
                                throw new Exception($"Nie udało się rozpakować pakietu {pakietNexo.Name}_{pakietNexo.VersionMajor}_{pakietNexo.VersionMinor}_{pakietNexo.VersionBuild}: {e.Message}");
                            }

                            try
                            {
                                // A zip left on disk is not treated as an error, so a failed
                                // delete is ignored.
                                File.Delete(filePath);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (sqlConn.State == System.Data.ConnectionState.Open) sqlConn.Close();
                throw new Exception("Błąd pobierania pakietu\n\n" + e.Message);
            }
            finally
            {
                if (sqlConn.State == System.Data.ConnectionState.Open) sqlConn.Close();
            }
        }

        /// <summary>
        /// Streams every row of the entity's own Packages table, ordered by VersionRevision,
        /// through one zip path and unpacks each in turn, so later revisions overwrite earlier
        /// files. Unpack failures are collected instead of thrown, so the remaining rows are still
        /// processed.
        /// </summary>
        static void PobierzBinarkiPodmiotu(string pathModulu)
        {
            string komunikat = "";
            try
            {
                if (sqlConn.State == System.Data.ConnectionState.Closed) sqlConn.Open();
                using (SqlCommand sqlCmd = new SqlCommand($@"SELECT [Contents] FROM [{NazwaPodmiotu?.Replace("]", "]]")}].[InsLauncher].[Packages] ORDER BY VersionRevision", sqlConn))
                {
                    using (SqlDataReader reader = sqlCmd.ExecuteReader(System.Data.CommandBehavior.SequentialAccess))
                    {
                        while (reader.Read())
                        {
                            // The same file name, the entity name followed by _.zip, is used for
                            // every row; FileMode.Create truncates it before each write.
                            string filePath = Path.Combine(pathModulu, NazwaPodmiotu + "_" + ".zip");
                            long outIndex = 0;
                            long bytesReturned;
                            const int chunkSize = 1024 * 100;
                            var buffer = new byte[chunkSize];
                            using (System.IO.FileStream stream = new System.IO.FileStream(filePath, FileMode.Create))
                            {
                                using (var writer = new System.IO.BinaryWriter(stream))
                                {
                                    outIndex = 0;
                                    // Pobieraj dane do bufora porcjami określonej wielkości (chunkSize)
                                    bytesReturned = reader.GetBytes(0, outIndex, buffer, 0, chunkSize);
                                    while (bytesReturned == chunkSize)
                                    {
                                        writer.Write(buffer);
                                        writer.Flush();
                                        outIndex += chunkSize;
                                        bytesReturned = reader.GetBytes(0, outIndex, buffer, 0, chunkSize);
                                    }
                                    writer.Write(buffer, 0, (int)bytesReturned);
                                    writer.Flush();
                                }
                            }
                            try
                            {
                                ExtractZip(filePath, pathModulu);
                            }
                            catch (Exception e)
                            {
                                // Recorded here, and the loop goes on to the next row.
                                komunikat += $"\nNie udało się rozpakować pakietu binariów {NazwaPodmiotu}_: {e.Message}";
                            }

                            try
                            {
                                File.Delete(filePath);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (sqlConn.State == System.Data.ConnectionState.Open) sqlConn.Close();
                // Unpack messages gathered before a read or connection failure are appended to
                // this exception.
                throw new Exception("Błąd pobierania pakietu\n\n" + e.Message + komunikat);
            }
            finally
            {
                if (sqlConn.State == System.Data.ConnectionState.Open) sqlConn.Close();
            }
            // After all rows are processed, the collected unpack errors are thrown together;
            // PobierzPakiety adds them to BledyPobierania under the entity name.
            if (!string.IsNullOrWhiteSpace(komunikat))
                throw new Exception(komunikat.Trim());
        }

        static List<string> NieUsuwajLista;

        /// <summary>
        /// Strings matched against file names and error messages in ExtractZip. While it is null,
        /// every error is fatal and every file gets ten attempts.
        /// </summary>
        static List<string> PomijajBledyLista;

        /// <summary>
        /// Unpacks every non-empty entry of the zip under modulePath and overwrites existing files.
        /// Entries of length 0, such as folder entries and empty files, are dropped before
        /// counting, so total counts only entries that hold data.
        /// </summary>
        static void ExtractZip(string zipPath, string modulePath)
        {
            using (ZipArchive zipFile = ZipFile.Open(zipPath, ZipArchiveMode.Read))
            {
                var entries = zipFile.Entries.Where(e => e.Length > 0).ToList();

                int idxReal = 0;
                int total = entries.Count;

                foreach (var entry in entries)
                {
                    // GetFullPath normalizes the combined path. When the path ends in a folder,
                    // the file name is empty and the entry is skipped without a progress call.
                    string outputPath = Path.GetFullPath(Path.Combine(modulePath, entry.FullName));
                    string fileName = Path.GetFileName(outputPath);

                    if (string.IsNullOrEmpty(fileName))
                        continue;

                    // Pliki z listy pomijanych dostają jedną próbę, pozostałe do 10 prób co 500 ms.
                    bool pomijalny = PomijajBledyLista != null && PomijajBledyLista.Any(x => fileName.Contains(x));
                    // Ten attempts mean up to nine pauses of 500 ms, about 4.5 s of waiting for a
                    // file that stays locked. A tolerated file gets a single attempt and no pause.
                    int proby = pomijalny ? 1 : 10;
                    bool zapisano = false;
                    Exception ostBlad = null;

                    try
                    {
                        // The entry's subfolder is created first; a failure here goes to the same
                        // catch as a failed write.
                        Directory.CreateDirectory(Path.GetDirectoryName(outputPath));

                        for (int proba = 1; proba <= proby; proba++)
                        {
                            try
                            {
                                entry.ExtractToFile(outputPath, true);
                                zapisano = true;
                                break;
                            }
                            catch (IOException zEx)
                            {
                                ostBlad = zEx;
                                // Only IO and access errors, such as a file locked by another
                                // process, are retried; any other exception leaves the loop at
                                // once and goes to the outer catch.
                                if (proba < proby) Thread.Sleep(500);
                            }
                            catch (UnauthorizedAccessException zEx)
                            {
                                ostBlad = zEx;
                                if (proba < proby) Thread.Sleep(500);
                            }
                        }

                        // After the last failed attempt the final error is rethrown, so the catch
                        // below decides whether it is fatal.
                        if (!zapisano && ostBlad != null)
                            throw ostBlad;
                    }
                    catch (Exception ex)
                    {
                        // An error is ignored when the file name or the error message contains a
                        // listed string. Otherwise extraction of the whole zip stops with this
                        // message.
                        if (!pomijalny && !(PomijajBledyLista != null && PomijajBledyLista.Any(x => ex.Message.Contains(x))))
                            throw new Exception("Błąd podczas rozpakowywania pliku: " + ex.Message);
                    }
                    finally
                    {
                        // Runs for every processed entry, failed and ignored ones included; for
                        // example, the third of five entries reports (3, 5). Entries skipped for
                        // an empty file name are not counted, so then the last index stays below
                        // total.
                        OnPostepPrac?.Invoke(++idxReal, total);
                    }
                }
            }

        }
    }


    /// <summary>
    /// Each call builds a fresh list, stores it in the field and returns it, so every caller gets
    /// its own new list.
    /// </summary>
    public static class ListaDostosowywacza
    {

        static List<string> ListaNazw = new();
        /// <summary>
        /// Returns fixed file names plus names built from nazwaProgramu; for example, Importer
        /// gives Importer.exe, Importer.pdb and Importer.exe.config, among others.
        /// </summary>
        public static List<string> PobierzListe(string nazwaProgramu)
        {
            ListaNazw = new List<string>();

            ListaNazw.Add("ApiNexoDodatki.dll");
            ListaNazw.Add("ApiNexoDodatki.pdb");
            ListaNazw.Add("EPPlus.xml");
            ListaNazw.Add("EPPlus.dll");
            ListaNazw.Add("GenericParsing.dll");
            ListaNazw.Add("ikonka2.ico");
            ListaNazw.Add(nazwaProgramu + ".exe");
            ListaNazw.Add(nazwaProgramu + ".pdb");
            ListaNazw.Add(nazwaProgramu + ".exe.config");
            ListaNazw.Add(nazwaProgramu + ".vshost.exe");
            ListaNazw.Add(nazwaProgramu + ".vshost.exe.config");
            ListaNazw.Add("System.Data.SqlServerCe.dll");
            ListaNazw.Add("unins000.dat");
            ListaNazw.Add("unins000.exe");
            ListaNazw.Add("ERPnexo.dll");
            ListaNazw.Add("ERPnexo.pdb");
            ListaNazw.Add("CzytaczMS_Allegro.dll");
            ListaNazw.Add("CzytaczMS_Allegro.pdb");
            ListaNazw.Add("UstawieniaImportu.dll");
            ListaNazw.Add("UstawieniaImportu.pdb");
            ListaNazw.Add("PreEncjeERP.dll");
            ListaNazw.Add("PreEncjeERP.pdb");
            ListaNazw.Add("Microsoft.Data.SqlClient.dll");
            ListaNazw.Add("Microsoft.Data.SqlClient.SNI.dll");
            ListaNazw.Add("Microsoft.SqlServer.Server.dll");

            return ListaNazw;
        }

        static List<string> ListaNazwPomijanych = new();

        /// <summary>
        /// These names are matched as substrings of extracted file names and of error messages in
        /// ExtractZip; a match means one extraction attempt and an ignored failure.
        /// </summary>
        public static List<string> PobierzListePomijajBlad()
        {
            ListaNazwPomijanych = new List<string>();

            ListaNazwPomijanych.Add("d3dcompiler_47.dll");
            ListaNazwPomijanych.Add("d3dcompiler_43.dll");
            ListaNazwPomijanych.Add("Microsoft.Data.SqlClient.dll");
            ListaNazwPomijanych.Add("Microsoft.Data.SqlClient.SNI.dll");
            ListaNazwPomijanych.Add("Microsoft.SqlServer.Server.dll");
            ListaNazwPomijanych.Add("WebView2Loader.dll");
            ListaNazwPomijanych.Add("Microsoft.Web.WebView2.Core.dll");
            ListaNazwPomijanych.Add("Microsoft.Web.WebView2.Wpf.dll");
            ListaNazwPomijanych.Add("System.Security.Cryptography.ProtectedData.dll");

            return ListaNazwPomijanych;
        }
    }
}
