using System;
using System.Windows.Controls;

using TORRILOR.Util;

namespace CommonUI.Service
{
    /// <summary>
    /// Reads the machine id kept in the browser plug-in's storage: loads the skin's page
    /// ("URL_SilverlightMachineId") in the hidden browser and asks it for the id through its
    /// script function getMachineId.
    /// </summary>
    public class SilverlightStorageMachineIdService : HiddenBrowserPageService<SilverlightStorageMachineIdService>
    {
        /// <summary>The skin value holding the page's address.</summary>
        public const string SkinValueName = "URL_SilverlightMachineId";

        /// <summary>The id read from the page; null when none was read.</summary>
        public string MachineId { get; private set; }

        /// <summary>
        /// Loads the page; OnCompleted follows, with MachineId set when the page gave one.
        /// </summary>
        public void GetMachineIdFromSilverlightSpace()
        {
            LoadPage(SkinValueName);
        }

        /// <summary>
        /// Passes the client's own machine id to the page so it can keep it.
        /// </summary>
        protected override Uri PrepareUri(Uri uri)
        {
            UriBuilder builder = new UriBuilder(uri);
            string id = Uri.EscapeDataString(SecurityUtil.GetMachineID() ?? string.Empty);
            builder.Query = (string.IsNullOrEmpty(builder.Query) ? string.Empty : builder.Query.TrimStart('?') + "&") + "MachineId=" + id;
            return builder.Uri;
        }

        /// <summary>
        /// Reads the id from the loaded page.
        /// </summary>
        protected override void OnPageLoaded(WebBrowser browser)
        {
            object id = browser.InvokeScript("getMachineId");
            MachineId = id == null ? null : id.ToString();
        }
    }
}
