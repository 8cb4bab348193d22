/*
 * Wire types for relay casters, their mount points and their data streams, which Mapper converts
 * to and from the SurveyServicesModel types. A CasterDataContract holds arrays of
 * MountPointDataContract and DataStreamDataContract. All members are auto-properties marked
 * DataMember, so serialization reads and writes them through their accessors.
 */
using System.Runtime.Serialization;
using Magnet.SurveyServicesModel;

namespace Magnet.SurveyServices.ServicesContracts
{
    /// <summary>
    /// These members must stay in step with RelayDataStream, because Mapper copies them one by one
    /// in both directions.
    /// </summary>
    [DataContract]
    public class DataStreamDataContract
    {
        [DataMember]
        public AuthenticationType Authentication { get; set; }
        [DataMember]
        public uint Bitrate { get; set; }
        [DataMember]
        public uint Carrier { get; set; }
        [DataMember]
        public string ComprEncryp { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public FeeType Fee { get; set; }
        [DataMember]
        public string Format { get; set; }
        [DataMember]
        public string FormatDetails { get; set; }
        [DataMember]
        public string Generator { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public Wgs84Position Position { get; set; }
        [DataMember]
        public string Mountpoint { get; set; }
        [DataMember]
        public string NavSystem { get; set; }
        [DataMember]
        public string Network { get; set; }
        [DataMember]
        public uint Nmea { get; set; }
        [DataMember]
        public uint Solution { get; set; }
        [DataMember]
        public uint NtripVersion { get; set; }
        [DataMember]
        public long CorrectionDataAge { get; set; }
    }

    [DataContract]
    public class CasterDataContract
    {
        [DataMember]
        public string FallbackHost { get; set; }
        [DataMember]
        public uint FallbackPort { get; set; }
        [DataMember]
        public string Host { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public uint Port { get; set; }
        /// <summary>
        /// Mapper reads Mountpoints without a null check, so a caster passed to it needs this
        /// array, even if it is empty. DataStreams may be null and is mapped to an empty array.
        /// </summary>
        [DataMember]
        public MountPointDataContract[] Mountpoints { get; set; }
        [DataMember]
        public DataStreamDataContract[] DataStreams { get; set; }
    }

    /// <summary>
    /// Holds one mount point's identifier, name, credentials, NMEA value and format. Mapper copies
    /// all six members to and from MountPoint.
    /// </summary>
    [DataContract]
    public class MountPointDataContract
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string User { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public uint Nmea { get; set; }
        [DataMember]
        public string Format { get; set; }
    }
}
