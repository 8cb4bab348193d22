using System;
using System.IO;

namespace Magnet.BasicServicesModel
{
    public delegate void SubObjectAddedDelegate(IObjectWithInbox ObjectWithInbox);
    public delegate void SubObjectRemovedDelegate(IObjectWithInbox ObjectWithInbox);

    /// <summary>
    /// An object that owns an inbox (a project or a project member) and may hold others that do.
    /// </summary>
    public interface IObjectWithInbox
    {
        string Name { get; }
        Inbox ObjectInbox { get; }
        IObjectWithInbox[] GetSubObjects();
        event SubObjectAddedDelegate SubObjectAdded;
        event SubObjectRemovedDelegate SubObjectRemoved;
    }

    /// <summary>
    /// A file store on the server, known by its ID. Derived classes list its files through their
    /// session.
    /// </summary>
    public abstract class Inbox
    {
        private ulong _ID;

        protected Inbox(ulong ID)
        {
            _ID = ID;
        }

        public ulong ID
        {
            get { return _ID; }
        }

        public abstract MagnetFileInfo[] ListFiles();
    }

    /// <summary>
    /// A file stored in an inbox. Name has no extension and Extension no dot.
    /// </summary>
    [Serializable]
    public class MagnetFileInfo
    {
        public ulong ID;
        public string Name;
        public string Extension;
        public DateTime TransferDate;
    }

    /// <summary>
    /// A file to upload or a downloaded one; the stream is read by the caller and not closed here.
    /// </summary>
    public class MagnetFile
    {
        private Stream _FileStream;
        private long _Length;
        private string _Name;

        public MagnetFile(Stream FileStream, long Length, string Name)
        {
            _FileStream = FileStream;
            _Length = Length;
            _Name = Name;
        }

        public Stream FileStream
        {
            get { return _FileStream; }
        }

        public long Length
        {
            get { return _Length; }
        }

        public string Name
        {
            get { return _Name; }
        }
    }

    public enum DumpType
    {
        Crash,
        Log
    }
}
