using System.Runtime.InteropServices;

namespace SelvaRel
{
	/// Implementation of the COM visible import/export component.
	[Guid("7B531E9B-6869-4AB3-BDB1-BF06707FE593")]
	[ComVisible(true)]
	[ProgId("SelvaRel2013.CSelvatroToCivil3DImportExportPluginImpl2013")]
	public class CSelvatroToCivil3DImportExportPluginImpl2013 : CSelvatroToCivil3DImportExportPluginImpl
	{
	}
}
