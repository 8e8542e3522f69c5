/*
 * Loads compiled BAML from a stream by calling XamlReader's non-public static LoadBaml method
 * through reflection. The method is looked up on first use, cached in a static field and reused on
 * later calls.
 */
namespace CommonUI.Util
{
  using System.IO;
  using System.Windows.Markup;
  using System.Reflection;

  public static class BamlLoader
  {
    private static MethodInfo m_LoadBamlMethod;

    private static void InitBamlLoader()
    {
      m_LoadBamlMethod = typeof(XamlReader).GetMethod("LoadBaml", BindingFlags.NonPublic | BindingFlags.Static);
    }

    public static object Load(Stream source)
    {
      if (m_LoadBamlMethod == null)
      {
        InitBamlLoader();
      }

      ParserContext pc = new ParserContext();
      object loaded = m_LoadBamlMethod.Invoke(null, new object[] { source, pc, null, false });

      return loaded;
    }
  }
}
