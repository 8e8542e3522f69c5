/*
 * File and folder helpers for the application. The static constructor finds the install directory
 * from the executing assembly's location and creates a per-user root under
 * LocalApplicationData\SOLVENIX, which is fixed for the process. GetApplicationDataDirectory
 * builds a skin-specific folder under that root on first use and caches it, and most path getters
 * build on it. So the current skin should be known before the first call. Other helpers find note
 * files, prune old files, build unique file names, list log and crash files by date, read and
 * write files, and open folders in Explorer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using TORRILOR.Skinning;


namespace TORRILOR.Util
{
    public static class FileFolderUtil
    {
        public const string UPDATER_EXE_NAME = "updater.exe";
        public const string LOGS_DIRECTORY_NAME = "Logs";
        public const string HANDHISTORY_DIRECTORY_NAME = "Hand History";
        public const string PLAYERSTATISTICS_DIRECTORY_NAME = "Player Statistics";
        public const string CACHE_DIRECTORY_NAME = "Cache";
        public const string THEMES_DIRECTORY_NAME = "Themes";
        public const string IMAGES_DIRECTORY_NAME = "Images";
        public const string TEMP_DIRECTORY_NAME = "Temp";
        /// <summary>
        /// These paths are relative and contain a "Flags" subfolder; the getters that combine them
        /// with the app data directory do not create that subfolder, so writers must ensure it
        /// exists (WriteToFile does, or use EnsureDirectoryExistsForFilePath).
        /// </summary>
        public const string FIRST_RUN_FILEPATH = @"Flags\FirstRun.txt";
        public const string BLSHOWN_FILEPATH = @"Flags\BLShown.txt";
        /// <summary>
        /// Set once in the static constructor and shared by all skins; logs live directly under it.
        /// </summary>
        static readonly string m_RootDirectory;
        /// <summary>
        /// Null until the first GetApplicationDataDirectory call, then cached and never reset, so a
        /// later change of skin is not reflected.
        /// </summary>
        static string m_AppDataDirectory;
        

        [DllImport("shell32.dll")]
        static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);


        /// <summary>
        /// Runs before any member is used; if creating the root directory throws, the runtime
        /// reports a TypeInitializationException and the whole class becomes unusable for the
        /// process.
        /// </summary>
        static FileFolderUtil()
        {
            // get assembly path from the assembly code base and unescape it
            var assemblyPath = Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path);
            // CodeBase is a file URI whose path is percent-escaped (a space arrives as %20), so it
            // is unescaped above before taking the directory and name.
            AssemblyDirectory = Path.GetDirectoryName( assemblyPath );
            ExecutingAssemblyName = Path.GetFileNameWithoutExtension(assemblyPath);
            m_RootDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SOLVENIX");
            EnsureDirectoryExists(m_RootDirectory);
        }

        public static string AssemblyDirectory { get; private set;}
        public static string ExecutingAssemblyName { get; private set; }

        public static string GetInstallationDirectory()
        {
            return AssemblyDirectory;
        }

        public static string GetApplicationDataDirectory()
        {
            if (m_AppDataDirectory == null)
            {
                // The skin id picks the subfolder; a skin id "X" gives
                // LocalApplicationData\SOLVENIX\X.
                string skinId = TORRILORApplication.Current.SkinId ;
                if (string.IsNullOrEmpty(skinId))
                {
                    Log.Warning( "The application data directory was requested without a skinned application." ) ;
                    // The fallback is cached like any other value, so once this path is taken
                    // every later call keeps returning the "Cake" folder even after a skin is set.
                    skinId = "Cake" ;
                }

                m_AppDataDirectory = Path.Combine(m_RootDirectory, skinId );
                EnsureDirectoryExists(m_AppDataDirectory);
            }
            return m_AppDataDirectory;
        }

        /// <summary>
        /// Collects *.note files from several candidate folders: the registry InstallPath under
        /// HKLM\SOFTWARE\&lt;name&gt; and its Notes subfolder, then LocalApplicationData, Program
        /// Files and Program Files (x86) variants. Folders are not de-duplicated, so a file is
        /// listed twice when two candidates name the same folder.
        /// </summary>
        public static List<string> GetClientOneNoteFiles()
        {
            List<string> noteFoldersToCheck = new List<string>();

            List<string> noteFilesFound = new List<string>();
            // The name comes from the current skin; an empty result skips the registry and
            // LocalApplicationData candidates.
            string clientOneName = Skin.Current.GetValue("Client1_RegistryKeyInstallPath", string.Empty);
            if (!string.IsNullOrEmpty(clientOneName))
            {
                using (RegistryKey clientNotesKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + clientOneName))
                {
                    if (clientNotesKey != null)
                    {
                        object value = clientNotesKey.GetValue("InstallPath");
                        if (value != null)
                        {
                            noteFoldersToCheck.Add(value.ToString());
                            noteFoldersToCheck.Add(value + @"\Notes");
                        }
                    }
                }

                noteFoldersToCheck.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), clientOneName));
                noteFoldersToCheck.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), clientOneName + @"\Notes"));
            }

            // These candidates are added even when the skin gives no client name, in which case
            // the Program Files folder itself is among those scanned.
            noteFoldersToCheck.Add(Path.Combine(@"c:\program files", clientOneName));
            noteFoldersToCheck.Add(Path.Combine(@"c:\program files", clientOneName + @"\Notes"));

            noteFoldersToCheck.Add(Path.Combine(@"c:\program files (x86)", clientOneName));
            noteFoldersToCheck.Add(Path.Combine(@"c:\program files (x86)", clientOneName + @"\Notes"));

            foreach(string path in noteFoldersToCheck)
            {
                if (Directory.Exists(path))
                {
                    // Only the folder itself is searched, not its subfolders.
                    string[] files = Directory.GetFiles(path, "*.note");
                    foreach (string file in files)
                    {
                        noteFilesFound.Add(file);
                    }
                }
            }

            return noteFilesFound;
        }

        public static string GetUpdaterFilePath()
        {
            return Path.Combine(GetInstallationDirectory(), UPDATER_EXE_NAME);
        }

        public static string GetProgramRunFilePath()
        {
            return Path.Combine(GetApplicationDataDirectory(), FIRST_RUN_FILEPATH);
        }

        public static string GetBasicLobbyShownFilePath()
        {
            return Path.Combine(GetApplicationDataDirectory(), BLSHOWN_FILEPATH);
        }

        public static string GetTemporyFileDirectory()
        {
            return Path.Combine(GetApplicationDataDirectory(), TEMP_DIRECTORY_NAME);
        }

        public static string GetUserImagesFileDirectory()
        {
            return Path.Combine(GetApplicationDataDirectory(), IMAGES_DIRECTORY_NAME);
        }

        public static string GetUserThemesDirectory()
        {
            return Path.Combine(GetApplicationDataDirectory(), THEMES_DIRECTORY_NAME);
        }

        public static string GetApplicationDataCacheDirectory()
        {
            return Path.Combine(GetApplicationDataDirectory(), CACHE_DIRECTORY_NAME);
        }

        /// <summary>
        /// Built from the root rather than the skin folder, so it does not depend on the skin and
        /// is safe to use before one is set.
        /// </summary>
        public static string GetLogFileDirectory()
        {
            return Path.Combine(m_RootDirectory, LOGS_DIRECTORY_NAME);
        }

        public static string GetDefaultHandHistoryDirectory()
        {
            return Path.Combine(GetApplicationDataDirectory(), HANDHISTORY_DIRECTORY_NAME);
        }

        public static string GetDefaultPlayerStatsDirectory()
        {
            return Path.Combine(GetApplicationDataDirectory(), PLAYERSTATISTICS_DIRECTORY_NAME);
        }

        /// <summary>
        /// For a bare file name with no folder, GetDirectoryName returns an empty string and
        /// CreateDirectory then throws ArgumentException.
        /// </summary>
        public static void EnsureDirectoryExistsForFilePath(string filePath)
        {
            string directory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        public static void EnsureDirectoryExists(string directory)
        {
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        public static bool MatchFileExtension(string path, string ext)
        {
            // Normalises the extension so "log" and ".log" both compare against the ".log" that
            // Path.GetExtension returns; the comparison itself is left to StringUtil.MatchText.
            if (!ext.StartsWith("."))
                ext = ext.Insert(0, ".");
            return StringUtil.MatchText(Path.GetExtension(path), ext);
        }

        //Deletes files with extension until (maxRemaining) remain
        public static void DeleteOldFiles(string directory, string searchPattern, int maxRemaining)
        {
            DebugUtil.AssertNotNullOrEmpty(directory);
            try
            {
                if (!Directory.Exists(directory))
                {
                    return;
                }

                string fileMask = searchPattern;
                if (string.IsNullOrEmpty(fileMask))
                {
                    // An empty or null pattern falls back to log files.
                    fileMask = "*.log";
                }
                string[] files = Directory.GetFiles(directory, fileMask);
                if (files.Length > maxRemaining)
                {
                    // Oldest creation time first, so the deletions below remove the oldest files.
                    var sortedFiles =
                        from x in files
                        select new { Path = x, CreateTime = File.GetCreationTime(x) } into a
                        orderby a.CreateTime ascending
                        select a;

                    // With 12 matching files and maxRemaining 10, the two oldest are deleted. A
                    // negative maxRemaining makes this exceed the file count, so every file is
                    // deleted.
                    int totalToDelete = files.Length - maxRemaining;
                    foreach (var file in sortedFiles)
                    {
                        if (totalToDelete > 0)
                        {
                            // The count drops before the delete is tried, so a locked file still
                            // uses up a slot and more than maxRemaining files can survive.
                            totalToDelete--;

                            try
                            {
                                File.Delete(file.Path);
                            }
                            catch (Exception)
                            {
                                //most likly a critical files lock. we really do not care at
                                //at this point.
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Any failure in listing or sorting is logged and swallowed; callers get no
                // signal.
                Log.Error(ex, "DeleteOldFiles failed - " + directory);
            }
        }

        /// <summary>
        /// Builds appName + nameSuffix + a four-digit counter + extension, based on the newest
        /// existing match by creation time. For example, a newest file "App_Log0007.txt" with
        /// appName "App", nameSuffix "_Log" and extension ".txt" gives "App_Log0008.txt".
        /// </summary>
        public static string GetNextUniqueFileName(string dir, string appName, string nameSuffix, string extension)
        {
            int iCounter = 1;

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // The pattern matches any name that starts with appName and ends with extension,
            // including files not made by this method.
            string[] files = Directory.GetFiles(dir, appName + '*' + extension);

            if (files.Length != 0)
            {
                // Newest by creation time comes first, so the counter follows the most recently
                // created file, not the highest number present.
                var sortedFiles =
                    from x in files
                    select new { Path = x, CreateTime = File.GetCreationTime(x) } into a
                    orderby a.CreateTime descending
                    select a;

                if (sortedFiles != null && sortedFiles.Count() > 0)
                {
                    // The extension is stripped twice, then every occurrence of appName and
                    // nameSuffix is removed, leaving the counter text ("App_Log0007.txt" gives
                    // "0007", parsed as 7). An empty nameSuffix makes Replace throw
                    // ArgumentException whenever a file matches.
                    var actualFileName = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(sortedFiles.First().Path.ToString())).Replace(appName, "").Replace(nameSuffix, "");
                    if (!int.TryParse(actualFileName, out iCounter))
                    {
                        // A newest file whose leftover text is not a number restarts the sequence
                        // at 2.
                        iCounter = 2;
                    }
                    else
                    {
                        iCounter = iCounter + 1;
                    }
                }
            }
            
          // PadLeft only pads, so counters above 9999 produce five or more digits.
          return Path.Combine(dir, String.Format("{0}{1}{2}{3}", appName, nameSuffix, iCounter.ToString().PadLeft(4, '0'), extension)); 
        }

        /// <summary>
        /// Inserts a counter before the inner extension: if "report.Cake.log" exists, it tries
        /// "report1.Cake.log", then "report2.Cake.log", and so on; "a.log" becomes "a1.log".
        /// </summary>
        public static string GetUniqueFileName(string fileName)
        {
            int counter = 1;
            string path = Path.GetDirectoryName(fileName);
            string midFile = Path.GetFileNameWithoutExtension(fileName); // remove the extension for a sec
            string extension = Path.GetExtension(fileName); // will return the extension with the '.' on it
            string fileNameSansExtension = Path.GetFileNameWithoutExtension(midFile); // this gets rid of the '.Cake" we would see in "filename.Cake.log'
            string midFileExtension = Path.GetExtension(midFile);

            // The counter stops at 998, so if every candidate exists the last one is returned even
            // though it is taken.
            while (File.Exists(fileName) && counter < 999)
            {
                string midFileName = string.Format("{0}{1}{2}", fileNameSansExtension, counter, midFileExtension);
                fileName = Path.Combine(path, string.Format("{0}{1}", midFileName, extension));
                counter++;
            }

            return fileName;
        }


        /// <summary>
        /// Like GetUniqueFileName, but the counter goes in as ".partN" and replaces any inner
        /// extension: "report.Cake.log" becomes "report.part1.log", dropping ".Cake".
        /// </summary>
        public static string GetUniqueFileNameByIncreasingPartNumber(string fileName)
        {
            int counter = 1;
            string path = Path.GetDirectoryName(fileName);
            string midFile = Path.GetFileNameWithoutExtension(fileName); // remove the extension for a sec
            string extension = Path.GetExtension(fileName); // will return the extension with the '.' on it
            string fileNameSansExtension = Path.GetFileNameWithoutExtension(midFile); // this gets rid of the '.Cake" we would see in "filename.Cake.log'

            while (File.Exists(fileName) && counter < 999)
            {
                string midFileName = string.Format("{0}.part{1}", fileNameSansExtension, counter );
                fileName = Path.Combine(path, string.Format("{0}{1}", midFileName, extension));
                counter++;
            }

            return fileName;
        }

        public static string[] GetLogFiles(bool lastOnly)
        {
            try
            {
                string[] files = Directory.GetFiles(GetLogFileDirectory(), "*.log");
                IComparer fileComparer = new CompareFileByDate();
                // Sorted by last write time, ascending, so the newest file is last.
                Array.Sort(files, fileComparer);
                if (lastOnly)
                {
                    // With no log files this index is -1; the exception is caught below and an
                    // empty array is returned, as it is when the log directory is missing.
                    return new string[] { files[files.Length - 1] };
                }
                return files;
            }
            catch (Exception )
            {
            }

            return new string[] {};
        }

        public static string[] GetCrashFiles(bool lastOnly)
        {
            try
            {
                string[] files = Directory.GetFiles(GetLogFileDirectory(), "*.crash");
                IComparer fileComparer = new CompareFileByDate();
                Array.Sort(files, fileComparer);
                if (lastOnly)
                {
                   // Same newest-last ordering and empty-result handling as GetLogFiles.
                   return new string[] { files[files.Length - 1] };
                }
                return files;
            }
            catch (Exception )
            {
            }

            return new string[] { };
        }

        public static void ExploreDirectory(string directoryPath)
        {
            // Uses the shell "explore" verb with nShowCmd 1 (SW_SHOWNORMAL); the returned handle
            // is ignored, so a failure to open is not reported.
            ShellExecute(new IntPtr(0), "explore", directoryPath, "", directoryPath, 1);
        }

        public static void CopyFile(string fromPath, string toPath)
        {
            DebugUtil.AssertNotNullOrEmpty(fromPath);
            DebugUtil.AssertNotNullOrEmpty(toPath);

            // Overwrites an existing destination file.
            File.Copy(fromPath, toPath, true);
        }

        public static MemoryStream ReadFromFile(string path)
        {
            DebugUtil.AssertNotNullOrEmpty(path);

            MemoryStream memStream = new MemoryStream();

            try
            {
                // FileShare.ReadWrite lets this read a file another handle still has open for
                // writing, such as a live log. The whole file is buffered in memory.
                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    StreamUtil.CopyTo(fileStream, memStream);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("ReadFromFile failed: " + path + " " + ex.Message);
                // Callers must handle null on any failure, including a missing file.
                return null;
            }

            // reset read pointer to start before returning
            return StreamUtil.EnsureAtStart(memStream);
        }

        public static bool WriteToFile(string path, string data)
        {
            DebugUtil.AssertNotNull(data);
            DebugUtil.AssertNotNullOrEmpty(path);

            try
            {
                // Creates the folder first. A bare file name gives an empty directory here, which
                // throws, and the method then returns false.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // FileMode.Create truncates any existing file, so the string replaces its previous
                // contents.
                using (FileStream fileStream = new FileStream(path, FileMode.Create))
                {
                    StreamWriter writer = new StreamWriter(fileStream);
                    writer.Write(data);
                    // The writer is never disposed, so this flush is what moves the buffered text
                    // into the file before the stream closes. StreamWriter's default encoding is
                    // UTF-8 without a byte order mark.
                    writer.Flush();
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Write String To File Failed: " + ex.Message);
                return false;
            }

            return true;
        }

        public static void WriteToFile(string path, Stream data)
        {
            DebugUtil.AssertNotNull(data);
            DebugUtil.AssertNotNullOrEmpty(path);

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream fileStream = new FileStream(path, FileMode.Create))
                {
                    // Copies from the stream's current position. A failure below is only logged,
                    // and this overload returns nothing, so callers cannot detect it.
                    StreamUtil.CopyTo(data, fileStream);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Write Stream To File Failed: " + ex.Message);
            }
        }

        public static string UrlRelativeToDirect(string movieRelativePath)
        {
            if (string.IsNullOrEmpty(movieRelativePath))
                return string.Empty;

            string directPath = movieRelativePath;
            // Strings shorter than four characters are returned unchanged.
            if (movieRelativePath.Length < 4)
                return directPath;

            // Only a path whose first three characters are exactly "..\" is converted. GetFullPath
            // resolves it against the process's current directory, not the install directory.
            if (movieRelativePath.Substring(0, 3).Contains(@"..\"))
            {
                int queryStart = movieRelativePath.IndexOf('?');

                if(queryStart > 0)
                {
                    // A query part is kept as written: "..\a\b.swf?x=1" becomes the full path of
                    // "..\a\b.swf" plus "?x=1". Text after a second '?' is dropped because only
                    // the first two pieces are joined.
                    string[] splitFile = movieRelativePath.Split('?');
                    directPath = Path.GetFullPath(splitFile[0]);
                    directPath += "?";
                    directPath += splitFile[1];
                }
                else
                {
                    directPath = Path.GetFullPath(movieRelativePath);
                }
            }

            return directPath;
        }
    }

    /// <summary>
    /// Compares by last write time in ascending order. Each element must be a path string, because
    /// the cast to string throws on anything else.
    /// </summary>
    public class CompareFileByDate : IComparer
    {
        int IComparer.Compare(object a, object b)
        {
            FileInfo infoa = new FileInfo((string)a);
            FileInfo infob = new FileInfo((string)b);
            DateTime atime = infoa.LastWriteTime;
            DateTime btime = infob.LastWriteTime;
            return DateTime.Compare(atime, btime);
        }
    }
}
