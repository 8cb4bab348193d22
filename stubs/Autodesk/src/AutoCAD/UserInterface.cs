// Stand-in for the CAD system's user interface (no CAD program here): the menu customization file
// with its partial files, kept in memory for the process, and the ribbon. The stand-in has no
// ribbon window, so it never raises RibbonPaletteSetCreated or Loaded.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Windows;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>The customization file of that name; opening it again gives the same partial file list.</summary>
    public class CustomizationSection
    {
        static readonly Dictionary<string, PartialCuiFileCollection> files = new Dictionary<string, PartialCuiFileCollection>(StringComparer.OrdinalIgnoreCase);

        public CustomizationSection(string filename)
        {
            if (!files.TryGetValue(filename, out PartialCuiFileCollection partialCuiFiles))
                files.Add(filename, partialCuiFiles = new PartialCuiFileCollection());
            PartialCuiFiles = partialCuiFiles;
        }

        public PartialCuiFileCollection PartialCuiFiles { get; }

        /// <summary>The partial file list is already the one kept for the process.</summary>
        public bool Save() => true;
    }

    /// <summary>
    /// Paths of the loaded partial files. Contains and IndexOf match by menu group, that is the
    /// file name without folder and extension, ignoring case.
    /// </summary>
    public class PartialCuiFileCollection
    {
        readonly List<string> fileNames = new List<string>();

        public void Add(string fileName) { fileNames.Add(fileName); }

        public bool Contains(string fileName) => IndexOf(fileName) >= 0;

        public int IndexOf(string fileName) => fileNames.FindIndex(f => string.Equals(Path.GetFileNameWithoutExtension(f), Path.GetFileNameWithoutExtension(fileName), StringComparison.OrdinalIgnoreCase));

        public string GetFileNameByIndex(int index) => fileNames[index];

        public void RemoveAt(int index) { fileNames.RemoveAt(index); }
    }
}

namespace Autodesk.AutoCAD.Ribbon
{
    public static class RibbonServices
    {
        public static event EventHandler RibbonPaletteSetCreated;
        public static RibbonPaletteSet RibbonPaletteSet { get; } = new RibbonPaletteSet();
    }

    public class RibbonPaletteSet
    {
        public RibbonControl RibbonControl { get; } = new RibbonControl();
    }
}

namespace Autodesk.Windows
{
    /// <summary>
    /// Loaded has explicit accessors and no field of the WPF handler type, so the class loads
    /// where WPF is missing.
    /// </summary>
    public class RibbonControl
    {
        Delegate loaded;

        public event System.Windows.RoutedEventHandler Loaded
        {
            add { loaded = Delegate.Combine(loaded, value); }
            remove { loaded = Delegate.Remove(loaded, value); }
        }
    }
}
