/*
 * Exposes the inherited import/export plug-in implementation to COM under a fixed class id and
 * ProgId, adding no members.
 */
using System.Runtime.InteropServices;

namespace SelvaRel
{
    /// <summary>
    /// COM clients locate and create this class by the Guid and ProgId given here.
    /// </summary>
    [Guid("A096EC54-7336-4A6D-91F6-F21F3E252A05")]
    [ComVisible(true)]
    [ProgId("PelmeTra.CSelvatroToCivil3DImportExportPluginImpl2012")]
    public class CSelvatroToCivil3DImportExportPluginImpl2012 : CSelvatroToCivil3DImportExportPluginImpl
    {
    }
}
