using System;

namespace SelvaRel
{
	/// <summary>
	/// This custom exception-class is raised in case that
	/// the user defined document name is wrong.
	/// </summary>
	public class DocumentException : Exception
	{

		#region -=[ Attribute Fields ]=-

		/// <summary>
		/// Holds the name passed by the thrower; the base message is left as default.
		/// </summary>
		string m_DocumentName;

		#endregion

		#region -=[ Construction, Destruction ]=-

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="doc_name"></param>
		public DocumentException(string doc_name)
			:
			base()
		{
			m_DocumentName = doc_name;
		}

		#endregion

		/// <summary>
		/// Returns name of the drawing-document
		/// </summary>
		public string DocumentName
		{
			get
			{
				return m_DocumentName;
			}
		}
	}
}
