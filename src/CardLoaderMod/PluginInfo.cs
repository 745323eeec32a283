/*
 * Holds the plugin's GUID, name and version as shared string constants.
 */
namespace CardLoaderMod
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "MTGLandsSideDeck";
        public const string PLUGIN_NAME = "MTGLandsSideDeck";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
