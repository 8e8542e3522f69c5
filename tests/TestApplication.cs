namespace Tests
{
    using System.IO;
    using TORRILOR;
    using TORRILOR.Game.Assets;
    using TORRILOR.Service;
    using TORRILOR.Util;
    using Xunit;

    /// <summary>
    /// The application as a program derives it: no window, the start steps of TORRILORApplication.
    /// Tests that start one share the "Application" collection, since Current is one per process.
    /// </summary>
    internal sealed class TestApplication : TORRILORApplication
    {
        public TestApplication()
            : base("TestApplication")
        {
        }

        /// <summary>
        /// Starts an application with command-line style "key=value" arguments, as the programs do.
        /// </summary>
        public static TestApplication Start(params string[] args)
        {
            TestApplication app = new TestApplication();
            app.Init(new NamedArgumentList(StringUtil.BuildKeyValuePairDictionary(args, '=')));
            return app;
        }

        /// <summary>
        /// Writes a file and maps an asset id to it in the asset manager's table.
        /// </summary>
        public static void AddAsset(SimpleAssetIDTable table, string assetId, string fileName, string content)
        {
            string path = Path.Combine(Path.GetTempPath(), "tests-" + System.Guid.NewGuid().ToString("N") + "-" + fileName);
            File.WriteAllText(path, content);
            table.Add(assetId, AssetType.Binary, new System.Uri(path).AbsoluteUri, string.Empty, true);
            ServiceLocator.Get<AssetManager>().AssignAssetIDTable(table);
        }
    }

    [CollectionDefinition("Application", DisableParallelization = true)]
    public class ApplicationCollection
    {
    }
}
