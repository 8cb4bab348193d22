using System.Diagnostics.CodeAnalysis;

namespace SelvaRel
{
	/// <summary>
	/// Instances of this class represent and host global settings for the session - values 
	/// that determine certain behaviors within the job translation that apply across call
	/// instances.
	/// </summary>
	public class GlobalSettings
	{
      /// <summary>
      /// This field only backs TextSize. FontDistance is a separate auto-property.
      /// </summary>
      double m_TextSize;

      /// <summary>
      /// The <c>GlobalSettings</c> class default constructor
      /// </summary>
      public GlobalSettings()
      {
         FontDistance = 1.0;
         // TextSize is set after FontDistance, so its setter overwrites it: a new instance ends
         // with FontDistance = 10.0, not 1.0.
         TextSize = 10.0;
      }

      /// <summary>
      /// Property indicating the font setting for the current translation session.  This
      /// is a value that is applied as an offset between text strings and the entities to
      /// which they are related
      /// </summary>
      public double FontDistance { get; set; }
      /// <summary>
      /// Property indicating the text size for the current translation session.  This
      /// is a value that is applied as harmonizing value between the point and the text
      /// strings that apply in Civil 3D and the text size that applied in previous 
      /// versions of AutoCAD.
      /// </summary>
      public double TextSize 
      {
         get
         {
            return m_TextSize;
         }
         set
         {
            m_TextSize = value;
            // Setting TextSize always resets FontDistance to the same value. To keep a different
            // offset, assign FontDistance after TextSize.
            FontDistance = value;
         }
      }

      /// <summary>
      /// Method to provide logic regarding text sizes and appropriate offset distances
      /// </summary>
      /// <param name="drawing_scale">The drawing scale for the currently loading document</param>
      public void CheckTextSize ( double drawing_scale )
      {
      }
	}
}
