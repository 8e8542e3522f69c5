/*
 * Network diagnostic items that a dialog can bind to. Each item exposes a name, a result, a busy
 * flag and details, and raises property-change notifications so the view updates. Run sets IsBusy
 * and queues DoTest on the TaskManager, so the check happens off the calling thread. DoTest always
 * reports through UpdateResult in its finally block, which clears IsBusy. The website item
 * downloads a page; the lobby server item opens a session, pings it and grades the latency.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Localization;
using TORRILOR.Net;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Threading;
using TORRILOR.Util;
using System;
using TORRILOR.Util.Patterns;
using System.Collections.Generic;

namespace PokerClient.UI.Dialogs.Content {
  public abstract class NetworkTestItem : BindableObject {
    private TranslatedText m_Name;
    private NetworkTestResult m_Result;
    private bool m_bBusy;
    private string m_Details;

    public abstract void Run();

    public NetworkTestItem(TranslatedText name) {
      m_Name = name;
      m_Result = NetworkTestResult.Unknown;
      m_bBusy = false;
      m_Details = null;
    }

    public TranslatedText Name {
      get {
        return m_Name;
      }
      set {
        m_Name = value;
        RaisePropertyChanged("Name");
      }
    }

    public NetworkTestResult Result {
      get {
        return m_Result;
      }
      set {
        m_Result = value;
        RaisePropertyChanged("Result");
      }
    }

    public bool IsBusy {
      get {
        return m_bBusy;
      }
      set {
        m_bBusy = value;
        RaisePropertyChanged("IsBusy");
      }
    }

    public string Details {
      get {
        return m_Details;
      }
      set {
        m_Details = value;
        RaisePropertyChanged("Details");
      }
    }

    /// <summary>
    /// Sets all three observable values together; both DoTest methods call it from finally, so a
    /// test is not left busy once it ends.
    /// </summary>
    protected void UpdateResult(NetworkTestResult result, string details, bool busy) {
      Result = result;
      IsBusy = busy;
      Details = details;
    }

  }

  public class GeneralWebNetworkTestItem : NetworkTestItem {
    private string m_Uri;

    public GeneralWebNetworkTestItem(string webUri)
      : base(new TranslatedText(TranslationId.Header, "Website")) {
      this.m_Uri = webUri;
      // Replaces the base Unknown with Warning, which is what shows until DoTest reports.
      Result = NetworkTestResult.Warning;
    }

    public override void Run() {
      IsBusy = true;
      ServiceLocator.Get<TaskManager>().QueueWorkItem(DoTest, null);
    }

    private void DoTest(object state) {
      string details = null;
      NetworkTestResult result = NetworkTestResult.Fail;
      try {
        // A null or empty download counts as Fail and any text as Ok; the early return still runs
        // finally, which publishes the result.
        result = string.IsNullOrEmpty(DownloadUtil.DownloadToString(new Uri(this.m_Uri), 2, false, true, null)) ? NetworkTestResult.Fail : NetworkTestResult.Ok;

        return;
      }
      catch (Exception e) {
        // Result stays at its initial Fail, and the exception message becomes the details.
        details = e.Message;
      }
      finally {
        UpdateResult(result, details, false);
      }
    }

  }
  public class WebNetworkTestItem : GeneralWebNetworkTestItem {
    public WebNetworkTestItem()
      : base(Skin.Current.Website) {
    }
  }
  public class LobbyServerNetworkTestItem : NetworkTestItem, ISessionOwner {

    private HostAndPort m_Host;

    public LobbyServerNetworkTestItem(HostAndPort server)
      : base(new TranslatedText(TranslationId.Header, "Server")) {
      m_Host = server;
    }


    public override void Run() {
      IsBusy = true;
      ServiceLocator.Get<TaskManager>().QueueWorkItem(DoTest, null);
    }

    private void DoTest(object state) {
      string details = null;
      NetworkTestResult result = NetworkTestResult.Fail;
      try {
        Session session = ServiceLocator.Get<SessionManager>().Find(this, default(SessionID), true);
        // Waits up to 20000 on the connect handle; on timeout it returns Fail with a timeout
        // message, and finally still reports it.
        if(!SyncUtil.WaitOne(session.Connect(m_Host), 20000, false)) {
          result = NetworkTestResult.Fail;
          details = "Timeout while waiting for response";
          return;
        }
        // The two pings, with pauses between and after them, come before State.Ping is read for
        // the details and the grade.
        session.Ping();
        ThreadUtil.NormalSleep(300);
        session.Ping();
        ThreadUtil.NormalSleep(700);
        details = string.Format("Ping: {0}", session.State.Ping);
        session.CloseConnection("Network diagnostics");
        // Grades the ping: below 300 is Ok, 300 to 599 is Warning, otherwise Fail; for example,
        // 450 gives Warning.
        if(session.State.Ping < 300) {
          result = NetworkTestResult.Ok;
        }
        else if(session.State.Ping < 600) {
          result = NetworkTestResult.Warning;
        }
        else {
          result = NetworkTestResult.Fail;
        }
        return;
      }
      catch(Exception e) {
        details = e.Message;
        result = NetworkTestResult.Fail;
        return;
      }
      finally {
        UpdateResult(result, details, false);
      }
    }


    public bool AllowMultiple {
      get { return false; }
    }

    public void Send_OriginIP() {
    }

    public IEnumerable<Session> OwnershipList {
      get { return ServiceLocator.Get<SessionManager>().Find(this); }
    }

  }
}
