/*
 * Example host for the CAD plug-in: the CAD's part and no more. It opens a drawing in the CAD
 * stand-in, loads the plug-in assembly, creates its IExtensionApplication and starts it, then
 * runs the commands it is given as the CAD's command line does: by [CommandMethod] name. NEW opens
 * another drawing and the name of an open drawing makes it current. After each command it lets
 * the plug-in's posted work run, then runs what the plug-in queued with SendStringToExecute.
 * Usage: AcadHost.exe <plug-in dll> [command | NEW | drawing name]...
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

namespace AcadHost
{
    static class Program
    {
        static Dictionary<string, MethodInfo> commands;

        static void Main(string[] args)
        {
            // The plug-in writes its log to the trace; the CAD's console shows it.
            System.Diagnostics.Trace.Listeners.Add(new ConsoleTraceListener());
            Application.DocumentManager.Add("");

            Assembly plugin = Assembly.LoadFrom(args[0]);
            Type extensionType = plugin.GetTypes().First(t => typeof(IExtensionApplication).IsAssignableFrom(t));
            IExtensionApplication extension = (IExtensionApplication)Activator.CreateInstance(extensionType);
            // Initialize names WPF's MessageBox in its catch, and Mono has no WPF, so the host calls
            // its body and shows what it throws.
            try
            {
                extensionType.GetMethod("DoInitialize").Invoke(extension, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("The plug-in failed to initialize: " + e.InnerException.Message);
            }

            commands = plugin.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .SelectMany(m => m.GetCustomAttributes<CommandMethodAttribute>().Select(a => new { a.GlobalName, Method = m }))
                .ToDictionary(c => c.GlobalName, c => c.Method, StringComparer.OrdinalIgnoreCase);

            foreach (string input in args.Skip(1))
                Run(input);

            // A form the plug-in left open stays up, as in the CAD, until it is closed.
            if (System.Windows.Forms.Application.OpenForms.Count > 0)
                System.Windows.Forms.Application.Run(System.Windows.Forms.Application.OpenForms[0]);
        }

        static void Run(string input)
        {
            Console.WriteLine("Command: " + input);
            Document drawing = Application.DocumentManager.Cast<Document>().FirstOrDefault(d => string.Equals(d.Name, input, StringComparison.OrdinalIgnoreCase));
            if (input.Equals("NEW", StringComparison.OrdinalIgnoreCase))
                Application.DocumentManager.Add("");
            else if (drawing != null)
                Application.DocumentManager.MdiActiveDocument = drawing;
            else if (commands.TryGetValue(input.Trim(), out MethodInfo command))
                command.Invoke(null, null);
            else
                Console.WriteLine("Unknown command \"" + input + "\".");

            // The CAD's message loop: what the plug-in posted runs now.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);

            Queue<string> queued = Application.DocumentManager.MdiActiveDocument.CommandQueue;
            while (queued.Count > 0)
                Run(queued.Dequeue());
        }
    }
}
