/*
 * Checks that an address set on the skin is what WebViewUtil returns, and that a licence one
 * LicenseManager accepts is still accepted by another. Each test starts its own TestApplication
 * and shuts it down in a finally block.
 */
namespace Tests
{
    using System;
    using TORRILOR.Game.Common;
    using TORRILOR.Skinning;
    using TORRILOR.Util;
    using Xunit;

    /// <summary>
    /// What the client's web pages and its licence gate read: the skin's addresses and the accepted licences.
    /// </summary>
    [Collection("Application")]
    public class WebLinkAndLicenceTests
    {
        [Fact]
        public void SkinAddressReadThroughWebViewUtilGivesTheSkinsValue()
        {
            TestApplication app = TestApplication.Start();
            try
            {
                SkinDefinition skin = Skin.Load(null);
                // The skin key is "URL_" followed by the property name, while GetUrl is called
                // with the bare name.
                skin.SetValue("URL_" + SkinUrlPropertyNames.CashierSummary, "http://127.0.0.1:8080/cashier");
                Skin.Current = skin;

                Assert.Equal(new Uri("http://127.0.0.1:8080/cashier"), WebViewUtil.GetUrl(SkinUrlPropertyNames.CashierSummary).Uri);
            }
            finally
            {
                app.Shutdown();
            }
        }

        [Fact]
        public void AcceptedLicenceIsStillAcceptedByANewManagerOverTheSameStore()
        {
            TestApplication app = TestApplication.Start();
            try
            {
                // A fresh Guid keeps any licence already in the store from making the test pass.
                string name = "Licence " + Guid.NewGuid().ToString("N");
                NewLicenseManager().AddAcceptedLicense(name, "Licenses/Casino.rtf");

                // This is a second new manager, so the acceptance must be read back from the
                // shared store.
                Assert.True(NewLicenseManager().IsLicenseAccepted(name, "Licenses/Casino.rtf"));
            }
            finally
            {
                app.Shutdown();
            }
        }

        /// <summary>
        /// A manager as the service locator creates one (its constructor is internal).
        /// </summary>
        private static LicenseManager NewLicenseManager()
        {
            // Passing true lets Activator use the non-public constructor.
            return (LicenseManager)Activator.CreateInstance(typeof(LicenseManager), true);
        }
    }
}
