/*
 * Provides helpers that ignore or log an exception, and writes crash reports. The report text
 * comes from ErrorFormatUtil.GetExceptionInfoString.
 */
using System;

namespace TORRILOR.Util
{
    public static class ExceptionUtil
    {
        /// <summary>
        /// Eat the exception.
        /// </summary>
        public static void Swallow(Exception ex)
        {
        }

        /// <summary>
        /// Log the error and swallow the exception.
        /// </summary>
        public static void LogAndSwallow(Exception ex)
        {
            Log.Error(ex);
            Swallow(ex);
        }

        public static void WriteCrashReport(Exception ex)
        {
            string path, exInfo;
            WriteCrashReport(ex, out path, out exInfo);
        }

        public static void WriteCrashReport(Exception ex, out string path, out string exceptionInfo)
        {
            exceptionInfo = ErrorFormatUtil.GetExceptionInfoString(ex);
            // Formatting happens before the lock, so the lock covers only choosing the file name
            // and writing the file.
            lock (TORRILORApplication.Current)
            {
                path = TORRILORApplication.Current.LogFilePath + ".crash";
                // Makes the crash file name unique, so repeated crashes do not reuse the same
                // path.
                path = FileFolderUtil.GetUniqueFileName(path);
                FileFolderUtil.WriteToFile(path, exceptionInfo);
            }
        }
    }
}
