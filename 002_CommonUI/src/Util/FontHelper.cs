/*
 * Parses font settings from loose values with shared WPF type converters, substituting defaults
 * for missing input. A null size becomes 12, and a null or empty style or weight name becomes
 * Normal.
 */
namespace CommonUI.Util
{
  using System.Windows;

  public static class FontHelper
  {
    internal static double ParseFontSize(object sz)
    {
      if (sz == null)
      {
        return 12;
      }
      else
      {
        // Any non-null value is parsed from its ToString, so the integer 14 becomes "14" and then
        // 14.0.
        string v = sz.ToString();
        return (double)fontSizeConverter.ConvertFromString(v);
      }
    }

    internal static FontStyle ParseFontStyle(string name)
    {
      return string.IsNullOrEmpty(name) ? FontStyles.Normal : (FontStyle)fontStyleConverter.ConvertFromString(name);
    }
      
    internal static FontWeight ParseFontWeight(string name)
    {
      return string.IsNullOrEmpty(name) ? FontWeights.Normal : (FontWeight)fontWeightConverter.ConvertFromString(name);
    }

    static FontSizeConverter fontSizeConverter = new FontSizeConverter();
    static FontStyleConverter fontStyleConverter = new FontStyleConverter();
    static FontWeightConverter fontWeightConverter = new FontWeightConverter();
  } 
}
