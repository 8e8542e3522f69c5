/*
 * Keeps user theme headers as binary-serialized .thm files in the user themes directory. GetAll
 * deserializes every such file and keeps only ThemeHeader objects. Save and Delete find a header's
 * file through its Identifier and refuse locked headers, so two headers with the same Identifier
 * share one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TORRILOR.Service;
using TORRILOR.Skinning.Theme;
using TORRILOR.Util;

namespace PokerClient.Util
{
  internal class CustomThemesManager : BaseTORRILORService<CustomThemesManager>, IThemeLocator
  {
    public CustomThemesManager() : base(false)
    { }

    public List<ThemeHeader> GetAll()
    {
      var result = new List<ThemeHeader>();
      try
      {
        var path = FileFolderUtil.GetUserThemesDirectory();
        if (Directory.Exists(path))
        {
          // A file that fails to open or deserialize is logged and skipped, so one bad file does
          // not drop the rest.
          foreach (var file in Directory.GetFiles(path, "*.thm"))
          {
            try
            {
              using (Stream str = File.OpenRead(file))
              {
                // Empty files are skipped without deserializing.
                if (str.Length > 0)
                {
                  var form = new BinaryFormatter() { AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple, Binder = new PokerClient.UI.LobbyViews.BasicLobbyView.QuickSeatBinder() };
                  var obj = form.Deserialize(str);
                  if (obj is ThemeHeader)
                    result.Add((ThemeHeader)obj);
                }
              }
            }
            catch (Exception ex)
            {
              Log.Error(ex, "Failed to load theme header: " + file);
            }
          }
        }
      }
      catch (Exception err)
      {
        Log.Error(err);
      }

      return result;
    }

    private string GetPathFor(ThemeHeader header)
    {
      var path = FileFolderUtil.GetUserThemesDirectory();
      // Creating the directory here lets Save write on first use; CreateDirectory does nothing if
      // it already exists.
      Directory.CreateDirectory(path);

      return Path.Combine(path, header.Identifier + ".thm");
    }

    public void Save(ThemeHeader header)
    {
      if (header.Locked) throw new InvalidOperationException();

      var path = GetPathFor(header);
      var formatter = new BinaryFormatter();
      // FileMode.Create truncates an existing file, so saving replaces the previous header.
      using (Stream stream = File.Open(path, FileMode.Create))
      {
        formatter.Serialize(stream, header);
      }
    }

    public void Delete(ThemeHeader header)
    {
      if (header.Locked) throw new InvalidOperationException();

      var path = GetPathFor(header);
      if (File.Exists(path))
        File.Delete(path);
    }
  }
}
