/*
 * Builds a crash report and uploads it to an endpoint chosen by environment: the QA endpoint when
 * the current application runs in QA, otherwise production. The constructor records a UTC start
 * time, which Report later turns into a run-time line. Report either sends automatically, when the
 * lobby's site supports auto-sending crash logs, or asks the user first. It then base64-encodes
 * the report and hands it to a sibling executable. If that fails, it writes a self-submitting HTML
 * form and opens it.
 */
namespace CommonUI.Util
{
  using System;
  using System.Windows;
  using TORRILOR.Skinning;
  using System.Diagnostics;
  using System.IO;
  using System.Text;
  using TORRILOR.Localization;
  using TORRILOR.Service;
  using TORRILOR.Lobby;
  using TORRILOR.Util.Logging;
  using TORRILOR.Util;

  public class CrashReport
  {
    DateTime m_StartTime;

    public CrashReport()
    {
      m_StartTime = DateTime.UtcNow;
    }

    /// <summary>
    /// With no current application the production endpoint is used.
    /// </summary>
    private static string ErrorReportUri
    {
      get
      {
        if (TORRILOR.TORRILORApplication.Current != null && TORRILOR.TORRILORApplication.Current.Environment == TORRILOR.TORRILOREnvironment.QA)
        {
          return "http://client.qa.crashreports.example/external/crashupload.aspx";
        }
        else
        {
          return "https://client.crashreports.example/external/crashupload.aspx";
        }
      }
    }

    /// <summary>
    /// Turns the exception into description and exception text through ExceptionUtil and forwards
    /// both to Report, returning its result.
    /// </summary>
    public bool ReportUnhandledException(string logFile, Exception ex, FileLogger fileLoger)
    {
      string description;
      string exceptInfo;
      ExceptionUtil.WriteCrashReport(ex, out description, out exceptInfo);
      return Report(new string[]{description}, exceptInfo);
    }

    /// <summary>
    /// Returns true when the report was handled or skipped, including when the user declines. It
    /// returns false only if something inside the try throws, such as a service lookup or
    /// translation.
    /// </summary>
    public bool Report(string[] logFilePaths, string exceptInfo)
    {
      //bypass if client application is started with "-disableCrashReports" parameter (for webservice testing purpose)
      if (TORRILOR.TORRILORApplication.Current != null && TORRILOR.TORRILORApplication.Current.Arguments != null && TORRILOR.TORRILORApplication.Current.Arguments.ContainsKey("disableCrashReports"))
      {
        // Counts as success, so callers carry on as if reporting had finished.
        return true;
      }

      try
      {
        string titleText = (string)new TranslatedText(TranslationId.EndOfSessionReportTitle);
        string bodyText = (string)new TranslatedText(TranslationId.EndOfSessionReportMessageBody);

        // AUTO REPORT if the site supports it
        bool bAutoReport = ServiceLocator.Get<GameLobby>().IsFeatureSupportedForSite(FeatureCode.AUTOSENDCRASHLOGS);

        // In auto-report mode the short-circuiting || skips the question dialog entirely.
        if (bAutoReport || MessageBox.Show(bodyText, titleText, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
        {
          StringBuilder reportBuilder = new StringBuilder();
          string appName;
          // Without a current skin the report starts directly with the run-time line.
          if (Skin.Current != null)
          {
            appName = Skin.Current.ApplicationTitle;
            reportBuilder.Append(string.Format("\r\n\r\n{0}", appName));
          }

          TimeSpan duration = DateTime.UtcNow - m_StartTime;
          // Hours excludes whole days and fields are not zero-padded, so a run of 1 day 2 h 3 min
          // 4 s shows as "2:3:4".
          reportBuilder.Append(string.Format("\r\n\r\nRun Time: {0}:{1}:{2} ", duration.Hours, duration.Minutes, duration.Seconds));
          reportBuilder.Append(exceptInfo);

          // ASCII encoding replaces any non-ASCII character with '?' before the base64 step.
          string logData = Base64Util.Encode(System.Text.Encoding.ASCII.GetBytes(reportBuilder.ToString()));

          // AUTO Report
          if (!AutoPostWebReport(logData))
          {
            // Manual Report through Browser
            if (!PostWebReport(logData))
            {
              // Reached only after both the sibling-executable route and the browser route fail.
              // The user gets one retry through the browser.
              if (MessageBox.Show("Sending failed. Try again?", "Reporting Failed", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
              {
                MessageBox.Show(PostWebReport(logData) ? "Error report was sent successfully." : "Error report could not be sent.", "Error Report");
              }
            }
            else
            {
              MessageBox.Show("Error report was sent successfully.", "Error Report");
            }
          }
          else if (!bAutoReport)
          {
            // A successful automatic post is confirmed only when the user was asked. In
            // auto-report mode it stays silent.
            MessageBox.Show("Error report was sent successfully.", "Error Report");
          }
        }
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }

    private static bool PostWebReport(string logData)
    {
      // The encoded report becomes the value of a hidden field in a form that submits itself to
      // ErrorReportUri as soon as the page loads.
      string strHTML = string.Format(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
                <html xmlns=""http://www.w3.org/1999/xhtml"" >
	                <head>
	                <title>Demo post form data</title>
	                </head>
                	
	                <body onLoad=""document.postForm.submit()"">
		                <form action=""{0}"" method=""post"" id=""postForm"" name=""postForm"">
			                <input type=""text"" name=""crashlog"" style=""visibility:hidden;"" value=""{1}""></input>
		                </form>
	                </body>
                </html>", ErrorReportUri, logData);      

      try
      {
        string fileName = Path.Combine(FileFolderUtil.GetLogFileDirectory(), "crash.html");

        FileFolderUtil.WriteToFile(fileName, strHTML);
        // Opens the HTML file with the shell's default handler, which then loads the page and
        // posts the form.
        Process.Start(fileName);
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }

    private static bool AutoPostWebReport(string logData)
    {
      try
      {
        string strHTML = string.Format("crashlog={0}", logData);
        string fileName = Path.Combine(FileFolderUtil.GetLogFileDirectory(), "crash.tmp");
        FileFolderUtil.WriteToFile(fileName, strHTML);

        // Searches the entry assembly's folder for executables matching a fixed name pattern. Zero
        // matches or several count as failure, so the browser route is tried instead.
        string[] files = Directory.GetFiles(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), "*Poker.exe");
        if (files.Length == 1)
        {
          // The helper gets the upload URI and the path of the temp file holding "crashlog=" plus
          // the encoded data.
          Process.Start(files[0], string.Format("sendCrashLog={0} crashLogFile={1}", ErrorReportUri, fileName));
        }
        else
        {
          return false;
        }
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }
  }
}
