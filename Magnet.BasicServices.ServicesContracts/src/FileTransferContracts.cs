/*
 * Message contracts for uploading and downloading files. Identifiers and file descriptions travel
 * as headers, and the content travels as a single stream body. An upload message builds its body
 * in memory, one file at a time, through AddFile.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using Magnet.BasicServicesModel;

namespace Magnet.BasicServices.ServicesContracts
{
    /// <summary>
    /// Name and length of one file in an upload body.
    /// </summary>
    [DataContract]
    public class FileTrasferInfo
    {
        [DataMember]
        public string Name;
        [DataMember]
        public long Length;

        public FileTrasferInfo(string Name)
        {
            this.Name = Name;
        }
    }

    /// <summary>
    /// Several files in one body, one after the other, in the order and with the lengths of Files.
    /// </summary>
    [MessageContract]
    public class UploadMultiFileTrasferInfo
    {
        [MessageHeader]
        public ulong SessionID;
        [MessageHeader]
        public ulong[] DestinationInboxIDs;
        /// <summary>
        /// Files starts as an empty array rather than null, so AddFile can read Files.Length on the
        /// first call.
        /// </summary>
        [MessageHeader]
        public FileTrasferInfo[] Files = new FileTrasferInfo[0];
        [MessageBodyMember]
        public Stream FileData = new MemoryStream();

        public UploadMultiFileTrasferInfo()
        {
        }

        public UploadMultiFileTrasferInfo(ulong SessionID, ulong[] DestinationInboxIDs)
        {
            this.SessionID = SessionID;
            this.DestinationInboxIDs = DestinationInboxIDs;
        }

        /// <summary>
        /// Copies the stream from its current position into the body.
        /// </summary>
        public void AddFile(FileTrasferInfo Info, Stream Data)
        {
            // Seeks to the end first because every call rewinds the stream at its end. Without
            // this, a second file would overwrite the first.
            FileData.Seek(0, SeekOrigin.End);
            long Start = FileData.Position;
            Data.CopyTo(FileData);
            // The recorded length is the number of bytes actually copied. For example, a 1000-byte
            // source at position 200 gives 800.
            Info.Length = FileData.Position - Start;
            // Rewinds so the body is read from its start when the message is sent.
            FileData.Position = 0;
            Array.Resize(ref Files, Files.Length + 1);
            Files[Files.Length - 1] = Info;
        }
    }

    [MessageContract]
    public class UploadMultiFileTrasferInfoTech : UploadMultiFileTrasferInfo
    {
        [MessageHeader]
        public DumpType DumpType;

        public UploadMultiFileTrasferInfoTech()
        {
        }

        /// <summary>
        /// A tech upload names no inbox, so the list is empty rather than null.
        /// </summary>
        public UploadMultiFileTrasferInfoTech(ulong SessionID)
            : base(SessionID, new ulong[0])
        {
        }
    }

    [MessageContract]
    public class DownloadFileRequest
    {
        [MessageHeader]
        public ulong SessionID;
        [MessageHeader]
        public ulong FileIdentifier;
    }

    [MessageContract]
    public class DownloadFileInfo
    {
        [MessageHeader]
        public string FileName;
        [MessageHeader]
        public long Length;
        [MessageBodyMember]
        public Stream FilesStream;
    }
}
