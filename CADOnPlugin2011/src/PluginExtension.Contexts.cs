/*
 * The other part of PluginExtension: each drawing has its own command context, kept in the
 * context collection under the drawing's path. The context follows the drawing's saves, so it
 * is found again under the name the drawing was last saved as.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;

namespace BraveLix
{
	public partial class PluginExtension
	{
		/// <summary>
		/// With no drawing open there is no context, and the commands do nothing.
		/// </summary>
		private CommandContext GetContextForDrawing( Document doc )
		{
			if ( null == doc )
				return null;

			CommandContext context = m_Contexts.Find( doc.Name );
			if ( null == context )
			{
				context = new CommandContext( this, System.Windows.Threading.Dispatcher.CurrentDispatcher );
				context.DocumentPath = doc.Name;
				( (AcadDocument)doc.AcadObject ).EndSave += context.OnDocumentEndSave;
				m_Contexts.Add( context );
			}
			return context;
		}
	}
}
