/*
 * Exception carrying the name of the document it concerns, set at construction and read through
 * DocumentName.
 */
using System;

namespace SelvaRel
{
    public class DocumentException : Exception
    {
        private string m_DocumentName;

        public DocumentException(string doc_name)
        {
            m_DocumentName = doc_name;
        }

        public string DocumentName
        {
            get { return m_DocumentName; }
        }
    }
}
