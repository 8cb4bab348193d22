namespace SelvaRel.Tests
{
    /// <summary>The 2012 components, by their ProgIDs; the tests are those of the 2013 flavour.</summary>
    public partial class PluginTests
    {
        const string SessionProgId = "PelmeTra.CSelvatroToCivil3DConnectSessionImpl2012";
        const string SettingsProgId = "PelmeTra.CSelvatroToCivil3DSettingsImpl2012";
        const string ImportExportProgId = "PelmeTra.CSelvatroToCivil3DImportExportPluginImpl2012";
    }
}
