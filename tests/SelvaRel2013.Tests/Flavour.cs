namespace SelvaRel.Tests
{
    /// <summary>The 2013 components, by the ProgIDs the client API (IEPlugin2013) asks for, as it spells them.</summary>
    public partial class PluginTests
    {
        const string SessionProgId = "SelvaRel2013.CSelvatroToCivil3dConnectSessionImpl2013";
        const string SettingsProgId = "SelvaRel2013.CSelvatroToCivil3DSettingsImpl2013";
        const string ImportExportProgId = "SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013";
    }
}
