// The survey application's part for the Civil 3D bridge (IEPlugin2013): creates the client API object,
// starts the CAD (here its stand-in, in this process), opens a session on its drawing, creates
// what the data file lists, then reads the drawing back through the API and prints it in the
// data file's form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PellaNex;

static class Program
{
    /// <summary>
    /// Every API call takes the session handle in h, which only Open sets, so Open must run before
    /// any call that uses it.
    /// </summary>
    static ISelvatroToCivil3DAPI api;
    static int h;

    static int Main(string[] args)
    {
        // Exactly one argument is accepted; anything else exits with code 2, while a failed CAD
        // start exits with 1.
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: Civil3DClient <data file>");
            return 2;
        }

        api = new CSelvatroToCivil3DAPIImpl();
        if (!api.Application_Initialize(true))
        {
            Console.Error.WriteLine("no CAD application");
            return 1;
        }
        api.Application_GetDrawingName(0, out string drawing, out _);

        Open(drawing);
        var numbers = new List<string>();
        foreach (string line in File.ReadLines(args[0]))
        {
            // Fields are split on spaces and tabs with empty entries dropped, so blank lines yield
            // no fields and are skipped, as are lines whose first field starts with '#'.
            string[] item = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (item.Length == 0 || item[0].StartsWith("#"))
                continue;
            // Each field is parsed, and non-numbers become 0, so v keeps the same indexes as item.
            // For example, "point P1 L 10 20 5" gives v[3]=10, v[4]=20, v[5]=5.
            double[] v = item.Select(f => double.TryParse(f, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0).ToArray();
            // Lines whose first field matches no case are ignored without a message.
            switch (item[0])
            {
                case "point":
                    numbers.Add(api.AeccPoint_GetPointNumberAsString(h, api.AeccPoint_Create(h, item[1], item[2], "", v[3], v[4], v[5])));
                    break;
                case "polyline":
                    long polyline = api.Polyline_Create(h, "", item[1], "", true);
                    // Numbers from index 2 are read in triples, and an incomplete triple at the
                    // end is dropped. With 7 fields, i=2 passes (4<7) and i=5 fails (7<7), so
                    // fields 5 and 6 are skipped.
                    for (int i = 2; i + 2 < v.Length; i += 3)
                        api.Polyline_AddPoint(h, polyline, v[i], v[i + 1], v[i + 2], 0);
                    break;
                case "circle":
                    api.Circle_Create(h, "", item[1], "", v[2], v[3], v[4], v[5]);
                    break;
                case "surface":
                    // The surface takes the first and last point numbers collected so far, so a
                    // surface line before any point line throws on First().
                    api.Surface_AddPoints(h, api.Surface_Create(h, item[1], item[2]), numbers.First(), numbers.Last());
                    break;
            }
        }
        Close();

        // The drawing is read back through a second session after the first one is closed.
        Open(drawing);
        Console.WriteLine();
        Console.WriteLine("# read back from " + drawing);
        foreach (long id in Ids(api.AeccPoint_GetObjectIdCollection))
        {
            api.AeccPoint_Get(h, id, out string name, out string layer, out double n, out double e, out double z);
            Print("point", name, layer, n, e, z);
        }
        foreach (long id in Ids(api.Polyline_GetObjectIdCollection))
        {
            api.Polyline_Get(h, id, out _, out string layer, out _, out _, out _, out bool is3d, out _, out int count);
            var vertices = new List<object> { "polyline", layer };
            for (int i = 0; i < count; i++)
            {
                api.Polyline_GetPoint(h, id, i, is3d, out double n, out double e, out double z, out _);
                vertices.AddRange(new object[] { n, e, z });
            }
            Print(vertices.ToArray());
        }
        foreach (long id in Ids(api.Circle_GetObjectIdCollection))
        {
            api.Circle_Get(h, id, out _, out string layer, out double n, out double e, out double z, out double radius, out _, out _, out _);
            Print("circle", layer, n, e, z, radius);
        }
        foreach (long id in Ids(api.Surface_GetObjectIdCollection))
        {
            api.Surface_Get(h, id, out string name, out string layer, out int count);
            Print("surface", name, layer);
            for (int i = 0; i < count; i++)
            {
                api.Surface_GetVertex(h, id, i, out double n, out double e, out double z);
                // Every third vertex, at i = 0, 3, 6 and so on, is marked as the start of a
                // triangle.
                Print((i % 3 == 0 ? "#   triangle" : "#           "), n, e, z);
            }
        }
        Close();
        return 0;
    }

    static void Open(string drawing)
    {
        h = api.Session_Open(drawing);
        api.Session_OpenDocumentLock(h);
        // The session, lock and transaction are opened in this order, and Close releases them in
        // reverse.
        api.Session_OpenTransaction(h);
    }

    static void Close()
    {
        api.Session_CloseTransaction(h);
        api.Session_CloseDocumentLock(h);
        api.Session_Close(h);
    }

    delegate void Collection(int hSession, out IEnumerator array);

    /// <summary>
    /// The collection is fetched only when enumeration starts, using h at that time, and a null
    /// enumerator yields no ids.
    /// </summary>
    static IEnumerable<long> Ids(Collection collection)
    {
        collection(h, out IEnumerator ids);
        while (ids != null && ids.MoveNext())
            yield return (long)ids.Current;
    }

    static void Print(params object[] fields)
    {
        // Invariant culture keeps '.' as the decimal point, which matches how the data file is
        // parsed.
        Console.WriteLine(string.Join(" ", fields.Select(f => Convert.ToString(f, CultureInfo.InvariantCulture))));
    }
}
