using System.Collections.Generic;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// The values of one skin property, by language, environment and platform. A language with no
    /// value for a cell falls back to the default language ("*").
    /// </summary>
    public class SkinPropertyEntry
    {
        readonly Dictionary<string, Dictionary<long, object>> m_Values = new Dictionary<string, Dictionary<long, object>>();

        /// <summary>
        /// Codes of the languages that have values.
        /// </summary>
        public IEnumerable<string> Languages
        {
            get { return m_Values.Keys; }
        }

        /// <summary>
        /// The value of the cell; else that of the default language; else null.
        /// </summary>
        public object Get(SkinLanguage lang, TORRILOREnvironment env, TORRILORPlatform platform)
        {
            object value;
            if (TryGet(lang.Code, Cell(env, platform), out value))
            {
                return value;
            }
            TryGet(SkinLanguage.Default.Code, Cell(env, platform), out value);
            return value;
        }

        /// <summary>
        /// Sets the value of exactly this cell.
        /// </summary>
        public void Set(SkinLanguage lang, TORRILOREnvironment env, TORRILORPlatform platform, object value)
        {
            Dictionary<long, object> cells;
            if (!m_Values.TryGetValue(lang.Code, out cells))
            {
                cells = new Dictionary<long, object>();
                m_Values.Add(lang.Code, cells);
            }
            cells[Cell(env, platform)] = value;
        }

        bool TryGet(string code, long cell, out object value)
        {
            Dictionary<long, object> cells;
            value = null;
            return m_Values.TryGetValue(code, out cells) && cells.TryGetValue(cell, out value) && value != null;
        }

        static long Cell(TORRILOREnvironment env, TORRILORPlatform platform)
        {
            return ((long)(int)env << 32) | (uint)(int)platform;
        }
    }
}
