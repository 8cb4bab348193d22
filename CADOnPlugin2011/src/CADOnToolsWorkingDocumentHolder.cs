/*
 * COM-visible class that lets an outside caller read the drawing name held by the shared tools
 * command. It returns an empty string if that read throws.
 */
using System;
using System.Runtime.InteropServices;

namespace BraveLix
{

	[ProgId("BraveLix.CADOnToolsWorkingDocumentHolder")]
	[GuidAttribute("B0DDB2C0-7DEC-4a05-AE86-093F59794B9D")]
	public class CADOnToolsWorkingDocumentHolder : ICADOnToolsWorkingDocumentHolder
	{
		public void GetWorkingDocumentName( out string name )
		{
			name = string.Empty;

			try	
			{
					name = PluginExtension.m_CADOnToolsCommand.DocumentName;
            }
			catch(System.Exception e) 
			{
                Trace.Message(e);
			}
		}
	}
}
