/*
 * A plain holder for one asset ID string, which is null until set.
 */
namespace TORRILOR.Skinning
{
    public class RedirectIndex
    {
        /// <summary>
        /// constructor
        /// </summary>
        public RedirectIndex()
        {
        }

        public string AssetID { get; set; }
    }
}
