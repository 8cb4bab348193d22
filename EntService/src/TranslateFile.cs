/*
 * Loads a translation table from a text file of line pairs and looks strings up in it. Load reads
 * the lines in pairs: the bracketed text of the first line becomes the key and the bracketed text
 * of the second becomes the value. Translate tries the whole string first, then the part before
 * the first "#$", and otherwise falls back to the input.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace EntService
{
    class TranslateFile
    {
        Dictionary<String, String> m_Table = new Dictionary<string, string>();
        public void Load(String strFilename)
        {
            // A reload replaces the table rather than merging into it.
            m_Table.Clear();

            String strLastOne = null;
            String[] AllLines = File.ReadAllLines(strFilename);
            foreach (String line in AllLines)
            {
                // Lines are paired by position: line one is a key, line two its value, line three
                // the next key. A pair that is skipped still uses up both lines, an unpaired last
                // line is ignored, and a repeated key takes the later value.
                if (strLastOne != null)
                {
                    strLastOne = ExtractString(strLastOne);
                    if (strLastOne != null)
                    {
                        String strThisOne = ExtractString(line);
                        if (strThisOne != null)
                            m_Table[strLastOne] = strThisOne;
                    }
                    strLastOne = null;
                }
                else
                {
                    strLastOne = line;
                }
            }
        }


        /// <summary>
        /// Translate a given string to shown string
        /// </summary>
        /// <param name="strIn">the string to translate</param>
        /// <returns>the same string if no translation found</returns>
        public String Translate(String strIn)
        {
            int TruePortionEnd = strIn.IndexOf("#$");
            String strOut = null;
            // An entry whose value is empty counts as found but returns the input unchanged.
            if (m_Table.TryGetValue(strIn, out strOut) == false)
            {
                if (TruePortionEnd >= 0)
                {
                    // For example, "Save#$1" with no entry of its own is looked up as "Save". The
                    // result is the translation or "Save" itself, so the text after "#$" is
                    // dropped even when nothing matches.
                    strIn = strIn.Substring(0, TruePortionEnd);
                    if (m_Table.TryGetValue(strIn, out strOut))
                    {
                        if (strOut.Length <= 0)
                        {
                            return strIn;
                        }
                        else
                        {
                            return strOut;
                        }
                    }
                }
                return strIn;
            }
            else
            {
                if (strOut.Length <= 0)
                {
                    return strIn;
                }
                else
                {
                    return strOut;
                }
            }
        }

        private String ExtractString(String strSrc)
        {
            int iLeftPos = strSrc.IndexOf('[');
            int iRightPos = strSrc.LastIndexOf(']');
            // The text runs from the first '[' to the last ']'. For example, "a [x] [y]" gives "x]
            // [y", and "[]" gives an empty string.
            if (iLeftPos < 0 || iRightPos < 0 || iLeftPos > iRightPos)
                return null;
            return strSrc.Substring(iLeftPos + 1, iRightPos - iLeftPos - 1);
        }
    }
}
