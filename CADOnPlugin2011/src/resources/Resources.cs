/*
 * The plug-in's resources CADOnPlugin2011.resources.Resources: the key handed to the tools
 * application's licence check, and the logo of the About box, kept as the bytes of its image file.
 */
using System.Drawing;
using System.IO;
using System.Resources;

namespace CADOnPlugin2011.resources
{
	internal class Resources
	{
		private static ResourceManager s_ResourceManager = new ResourceManager( "CADOnPlugin2011.resources.Resources", typeof( Resources ).Assembly );

		internal static byte[] key
		{
			get { return (byte[])s_ResourceManager.GetObject( "key" ); }
		}

		internal static Bitmap magnet_logo
		{
			get { return new Bitmap( new MemoryStream( (byte[])s_ResourceManager.GetObject( "magnet_logo" ) ) ); }
		}
	}
}
