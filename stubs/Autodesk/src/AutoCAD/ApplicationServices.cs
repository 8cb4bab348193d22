// Stand-in for the CAD system's application services (no CAD program here): the one in-process
// session with its documents and system variables. A host adds a drawing with
// Application.DocumentManager.Add(""), and reads each document's CommandQueue to run what the
// plug-ins send with SendStringToExecute.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        static readonly Dictionary<string, object> systemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "DIMSCALE", 1.0 }, { "MENUNAME", "acad" }, { "CMDECHO", (short)1 }, { "FILEDIA", (short)1 },
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>An unknown name throws.</summary>
        public static object GetSystemVariable(string name) => systemVariables[name];

        public static void SetSystemVariable(string name, object value) { systemVariables[name] = value; }

        public static void UpdateScreen() { }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public sealed class DocumentCollectionEventArgs : EventArgs
    {
        internal DocumentCollectionEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    /// <summary>The open drawings; also the COM Documents collection of AcadApplication.</summary>
    public sealed class DocumentCollection : IEnumerable, AcadDocuments
    {
        readonly List<Document> documents = new List<Document>();
        Document active;
        int added;

        public event DocumentCollectionEventHandler DocumentBecameCurrent;

        public int Count => documents.Count;

        /// <summary>Changing it makes the document's database the working one and raises DocumentBecameCurrent.</summary>
        public Document MdiActiveDocument
        {
            get => active;
            set
            {
                if (value == active)
                    return;
                active = value;
                HostApplicationServices.WorkingDatabase = value?.Database;
                DocumentBecameCurrent?.Invoke(this, new DocumentCollectionEventArgs(value));
            }
        }

        /// <summary>Opens a new empty drawing, named Drawing1.dwg, Drawing2.dwg, ..., and makes it active.</summary>
        public Document Add(string templateFileName)
        {
            var document = new Document("Drawing" + ++added + ".dwg");
            documents.Add(document);
            MdiActiveDocument = document;
            return document;
        }

        public Document GetDocument(Database db) => documents.Find(d => d.Database == db);

        public IEnumerator GetEnumerator() => documents.GetEnumerator();

        AcadDocument IAcadDocuments.Item(object index) =>
            (index is string name ? documents.Find(d => d.Name == name) : documents[Convert.ToInt32(index)]).AcadDocument;
        AcadDocument IAcadDocuments.Add(object templateName) => Add(templateName as string).AcadDocument;
        IEnumerator IAcadDocuments.GetEnumerator() => documents.Select(d => d.AcadDocument).GetEnumerator();
    }

    public static class DocumentCollectionExtension
    {
        public static Document Add(this DocumentCollection docCol, string templateFileName) => docCol.Add(templateFileName);
    }

    public sealed class Document
    {
        internal Document(string name)
        {
            Name = name;
            Database = new Database();
            AcadDocument = new AcadDocumentObject(this);
        }

        internal readonly AcadDocument AcadDocument;
        /// <summary>The document's COM object, an AcadDocument.</summary>
        public object AcadObject => AcadDocument;
        /// <summary>The name it was opened or last saved under.</summary>
        public string Name { get; internal set; }
        public Database Database { get; }
        public Editor Editor { get; } = new Editor();

        /// <summary>What SendStringToExecute sent, oldest first, for the host to run.</summary>
        public Queue<string> CommandQueue { get; } = new Queue<string>();

        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            CommandQueue.Enqueue(command);
        }

        public DocumentLock LockDocument(DocumentLockMode lockMode, string globalCommandName, string localCommandName, bool promptIfFails) => new DocumentLock();
    }

    /// <summary>One caller at a time is all the stand-in has, so the lock guards nothing.</summary>
    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    [Flags]
    public enum DocumentLockMode { NotLocked = 0, Write = 1, ProtectedAutoWrite = 2, Read = 4, ExclusiveWrite = 8, AutoWrite = 16 }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    /// <summary>The same session as ApplicationServices.Application.</summary>
    public static class Application
    {
        public static DocumentCollection DocumentManager => ApplicationServices.Application.DocumentManager;
        public static object GetSystemVariable(string name) => ApplicationServices.Application.GetSystemVariable(name);
        public static void UpdateScreen() { }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed class Editor
    {
        /// <summary>The command line is the console.</summary>
        public void WriteMessage(string message, params object[] parameter) { Console.Write(message, parameter); }
        public void UpdateScreen() { }
        public void Regen() { }
    }

    // Named by a plug-in's type alias only.
    public class ProgressMeter { }
}
