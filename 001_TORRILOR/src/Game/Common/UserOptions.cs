
namespace TORRILOR.Game.Common
{
  /// <summary>
  /// Manages user level details for the client
  /// </summary>
  public class UserOptions
  {
    /// <summary>
    /// All keys are stored under this category. Renaming it or a key makes earlier saved values
    /// unreadable.
    /// </summary>
    public const string CAT = "UserOptions";

    /// <summary>
    /// option for saving username/password
    /// </summary>
    public const string OPT_SAVEPASSWORD = "SavePassword";

    /// <summary>
    /// option for autologin
    /// </summary>
    public const string OPT_AUTOLOGIN = "AutoLogin";

    /// <summary>
    /// option for storing last userid
    /// </summary>
    public const string OPT_LASTUSERID = "LastUserID";

    /// <summary>
    /// option for storing last user's password
    /// </summary>
    public const string OPT_LASTUSERPASSWORD = "LastUserPass";

    /// <summary>
    /// option for storing last user nick name
    /// </summary>
    public const string OPT_LASTUSERNICKNAME = "LastUserNickName";

    /// <summary>
    /// Option for starting notifier when the client is started
    /// </summary>
    public const string OPT_STARTNOTIFIERONSTARTUP = "StartNotifierOnStartup";

    /// <summary>
    /// Option for shutting down the notifier when client is shut down
    /// </summary>
    public const string OPT_SHUTDOWNNOTIFIERONCLIENTCLOSE = "ShutdownNotifierOnClientClose";

    private GameOptionsProfile m_Mgr;
    private bool m_bApplyToAll;

    /// <summary>
    /// Every property reads and writes through this profile on each access, so nothing is cached
    /// here.
    /// </summary>
    public UserOptions(GameOptionsProfile mgr)
    {
      m_Mgr = mgr;
      // Each setter reads this flag at the moment it writes. Changing it affects only later
      // writes.
      m_bApplyToAll = true;
    }

    /// <summary>
    /// If true (default), saved options will be applied to
    /// both this session and every session. Otherwise, they
    /// will be applied only to this session.
    /// </summary>
    public bool ApplyToAll
    {
      get { return m_bApplyToAll; }
      set { m_bApplyToAll = value; }
    }

    /// <summary>
    /// whether to save password
    /// </summary>
    public bool SavePassword
    {
      get { return m_Mgr.Get<bool>(CAT, OPT_SAVEPASSWORD); }
      set { m_Mgr.Set(CAT, OPT_SAVEPASSWORD, value, m_bApplyToAll); }
    }

    public bool AutoLogin
    {
      get { return m_Mgr.Get<bool>(CAT, OPT_AUTOLOGIN); }
      set { m_Mgr.Set(CAT, OPT_AUTOLOGIN, value, m_bApplyToAll); }
    }

    public string LastUserID
    {
      get { return m_Mgr.Get<string>(CAT, OPT_LASTUSERID); }
      set { m_Mgr.Set(CAT, OPT_LASTUSERID, value, m_bApplyToAll); }
    }

    public string LastUserPassword
    {
      get { return m_Mgr.Get<string>(CAT, OPT_LASTUSERPASSWORD); }
      set { m_Mgr.Set(CAT, OPT_LASTUSERPASSWORD, value, m_bApplyToAll); }
    }

    public string LastUserNickName
    {
      get { return m_Mgr.Get<string>(CAT, OPT_LASTUSERNICKNAME); }
      set { m_Mgr.Set(CAT, OPT_LASTUSERNICKNAME, value, m_bApplyToAll); }
    }

    public bool StartNotifierOnStartup
    {
      // The only option that defaults to true when nothing is stored. The others take the
      // profile's default.
      get { return m_Mgr.Get<bool>(CAT, OPT_STARTNOTIFIERONSTARTUP, true); }
      set { m_Mgr.Set(CAT, OPT_STARTNOTIFIERONSTARTUP, value, m_bApplyToAll); }
    }

    public bool ShutdownNotifierOnClientClose
    {
      get { return m_Mgr.Get<bool>(CAT, OPT_SHUTDOWNNOTIFIERONCLIENTCLOSE); }
      set { m_Mgr.Set(CAT, OPT_SHUTDOWNNOTIFIERONCLIENTCLOSE, value, m_bApplyToAll); }
    }


  }
}
