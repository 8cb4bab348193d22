/*
 * What the tools application asks the plug-in for: the name of the drawing it works on.
 */
namespace BraveLix
{
	public interface ICADOnToolsWorkingDocumentHolder
	{
		void GetWorkingDocumentName( out string name );
	}
}
