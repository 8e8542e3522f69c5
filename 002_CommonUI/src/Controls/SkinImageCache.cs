using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace CommonUI.Controls
{
    /// <summary>
    /// The brushes made from image assets, by asset ID (case-insensitive), shared by every skin image.
    /// </summary>
    public class SkinImageCache
    {
        private readonly Dictionary<string, ImageBrush> m_Brushes = new Dictionary<string, ImageBrush>(StringComparer.OrdinalIgnoreCase);
        private readonly object m_Lock = new object();

        /// <summary>
        /// A copy of the cached asset IDs.
        /// </summary>
        public ICollection<string> Keys
        {
            get { lock (m_Lock) { return new List<string>(m_Brushes.Keys); } }
        }

        /// <summary>
        /// The brush cached for the asset ID, or null.
        /// </summary>
        public ImageBrush Get(string assetId)
        {
            ImageBrush brush;
            lock (m_Lock)
            {
                return assetId != null && m_Brushes.TryGetValue(assetId, out brush) ? brush : null;
            }
        }

        /// <summary>
        /// Stores (or replaces) the brush of an asset ID.
        /// </summary>
        public void Set(string assetId, ImageBrush brush)
        {
            lock (m_Lock)
            {
                m_Brushes[assetId] = brush;
            }
        }

        /// <summary>
        /// Forgets the brush of one asset ID (its asset was updated).
        /// </summary>
        public void Remove(string assetId)
        {
            lock (m_Lock)
            {
                m_Brushes.Remove(assetId);
            }
        }

        /// <summary>
        /// Forgets every brush, so the next use builds them again from the assets.
        /// </summary>
        public void Clear()
        {
            lock (m_Lock)
            {
                m_Brushes.Clear();
            }
        }
    }
}
