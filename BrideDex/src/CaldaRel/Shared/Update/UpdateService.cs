/*
 * Keeps a local database file current by asking an update server in the background and swapping in
 * a downloaded copy. Start must run first, since it derives the database path, a temporary
 * download file and an "update.ok" marker, all kept in static fields that every later step reads.
 * The marker means a complete download sits in the temporary file, and its creation time also
 * stands for the age of the local data sent to the server. A failure sleeps and then runs the
 * whole check again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using CaldaRel.Shared.Settings;
using System.Globalization;

namespace CaldaRel.Shared.Update
{
    public static class UpdateService
    {
        static string DatabasePath;
        static string DatabaseBasePath;
        static string OkFile;
        static string TmpFile;

        public static void Start(string databasePath)
        {
            DatabasePath = databasePath;
            DatabaseBasePath = Path.GetDirectoryName(DatabasePath);
            OkFile = Path.Combine(DatabaseBasePath, "update.ok");
            TmpFile = Path.Combine(DatabaseBasePath, "db.tmp");

            new Thread(() =>
            {
                runUpdate();
            }).Start();
        }

        static void runUpdate()
        {
            try
            {
                Console.WriteLine("runUpdate");
                // Both files being present means an earlier run finished a download but did not
                // install it, so it is installed without asking the server.
                if (File.Exists(OkFile) && File.Exists(TmpFile))
                {
                    copyTempDB();
                }
                else
                {
                    DateTime dbDate = new DateTime(2000, 1, 1);
                    // A marker older than seven days is dropped and the fixed default date is sent
                    // instead, as if no update had ever been fetched.
                    if (File.Exists(OkFile))
                    {
                        dbDate = new FileInfo(OkFile).CreationTimeUtc;
                        if ((DateTime.UtcNow - dbDate) > TimeSpan.FromDays(7))
                        {
                            dbDate = new DateTime(2000, 1, 1);
                            File.Delete(OkFile);
                        }
                    }
                    HttpClient client = new HttpClient();
                    client.Timeout = TimeSpan.FromSeconds(20);

                    Console.WriteLine("asking server for update");
                    // The date goes out in the invariant general format, month/day/year followed
                    // by a 24-hour time.
                    string url = Constants.DBUpdateWeb + "UpdateDB.aspx" + "?" + "dbdate=" + dbDate.ToString("G", CultureInfo.InvariantCulture);
                    client.GetStringAsync(url).ContinueWith(arg =>
                    {
                        client.Dispose();
                        if (arg.Status == TaskStatus.RanToCompletion)
                        {
                            string arg1 = arg.Result;
                            // Any reply body other than exactly "noupdate" is treated as a signal
                            // to download the full database file.
                            if (arg1 != "noupdate")
                            {
                                Console.WriteLine("server has update");
                                try
                                {
                                    // The old marker is removed before downloading, so a download
                                    // that fails part way cannot be taken for a complete one.
                                    if (File.Exists(OkFile))
                                    {
                                        File.Delete(OkFile);
                                    }
                                    client = new HttpClient() { Timeout = TimeSpan.FromSeconds(60) }; // a used HttpClient takes no new Timeout
                                    var result = client.GetAsync(Constants.DBUpdateWeb + "monitor.db", HttpCompletionOption.ResponseHeadersRead);
                                    bool copyOk = false;
                                    using (var outputStream = File.Create(TmpFile))
                                    {
                                        using (var resultStream = result.Result.Content.ReadAsStreamAsync())
                                        {
                                            resultStream.Result.CopyTo(outputStream);
                                            outputStream.Flush();

                                            // A file of 1000 bytes or less is discarded; only a
                                            // larger one gets a fresh marker and is installed.
                                            if (outputStream.Length > 1000)
                                            {
                                                File.Create(OkFile).Dispose();
                                                copyOk = true;
                                            }
                                            else
                                            {
                                                File.Delete(TmpFile);
                                            }
                                        }
                                    }
                                    client.Dispose();
                                    if (copyOk)
                                    {
                                        copyTempDB();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    waitAndRetry();
                                }

                            }
                            else
                            {
                                Console.WriteLine("server has no update");
                            }
                        }
                        else
                        {
                            waitAndRetry();
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                waitAndRetry();
            }
        }

        /// <summary>
        /// Retries without a limit, each time after five seconds, on whichever thread failed, which
        /// may be a task continuation thread.
        /// </summary>
        static void waitAndRetry()
        {
            Console.WriteLine("WaitAndRetry");
            Thread.Sleep(5000);
            runUpdate();
        }

        static void copyTempDB()
        {
            // Nothing is replaced when no database exists yet; the temporary file and marker stay,
            // so a later run installs them once the database is there.
            if (File.Exists(DatabasePath))
            {
                File.Delete(DatabasePath);
                File.Move(TmpFile, DatabasePath);
                Console.WriteLine("DB copied");
            }
        }
    }
}
