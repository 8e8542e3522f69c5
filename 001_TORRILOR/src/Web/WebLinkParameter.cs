namespace TORRILOR.Web
{
    /// <summary>
    /// A query parameter of a WebLink. Value is either text or the name of a WebLinkValueNames
    /// entry filled in when the address is built; Default replaces an unset named value.
    /// </summary>
    public class WebLinkParameter
    {
        /// <summary>
        /// Parameter name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Value, or a WebLinkValueNames name.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Value used when the named value is not set for the site.
        /// </summary>
        public object Default { get; set; }
    }
}
