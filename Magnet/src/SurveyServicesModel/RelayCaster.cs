/*
 * Describes a relay caster as plain settable data: a host and port with a fallback pair, its mount
 * points with access credentials, and the data streams it offers, each with format, network,
 * position and fee details. Nothing here validates, links or fills these values, and Mountpoints
 * and DataStreams stay null until assigned.
 */
namespace Magnet.SurveyServicesModel
{
    public class RelayDataStream
    {
        public AuthenticationType Authentication { get; set; }
        public uint Bitrate { get; set; }
        public uint Carrier { get; set; }
        public string ComprEncryp { get; set; }
        public string Country { get; set; }
        public FeeType Fee { get; set; }
        public string Format { get; set; }
        public string FormatDetails { get; set; }
        public string Generator { get; set; }
        public string Identifier { get; set; }
        public Wgs84Position Position { get; set; }
        public string Mountpoint { get; set; }
        public string NavSystem { get; set; }
        public string Network { get; set; }
        public uint Nmea { get; set; }
        public uint Solution { get; set; }
        public uint NtripVersion { get; set; }
        public long CorrectionDataAge { get; set; }
    }

    public class RelayCaster
    {
        public string FallbackHost { get; set; }
        public uint FallbackPort { get; set; }
        public string Host { get; set; }
        public string Identifier { get; set; }
        public uint Port { get; set; }
        public MountPoint[] Mountpoints { get; set; }
        public RelayDataStream[] DataStreams { get; set; }
    }

    public class MountPoint
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public uint Nmea { get; set; }
        public string Format { get; set; }
    }

    /// <summary>
    /// Both enums use one-letter member names; N is declared first in each, so it is the default
    /// value of each.
    /// </summary>
    public enum AuthenticationType { N, B, D };
    public enum FeeType { N, Y };
}
