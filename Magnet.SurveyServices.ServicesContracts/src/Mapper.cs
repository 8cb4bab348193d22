/*
 * Converts relay data between the WCF data-contract types and the SurveyServicesModel types in
 * both directions by copying each member by hand. The caster converters build new arrays and call
 * the mount-point and data-stream converters on each element, so one call converts a whole caster
 * with its children. Member values are assigned directly, with no cloning and no validation. A
 * null argument to any method throws NullReferenceException on the first member read.
 */
using Magnet.SurveyServicesModel;

namespace Magnet.SurveyServices.ServicesContracts
{
    public static class Mapper
    {
        /// <summary>
        /// Copies all eighteen stream members one to one. A member added to both types must also be
        /// added here and in ConvertToRelayDataStream; otherwise it is left at its default in that
        /// direction.
        /// </summary>
        public static DataStreamDataContract ConvertToDataStreamDataContract(RelayDataStream rds)
        {
            DataStreamDataContract dataStreamDataContract = new DataStreamDataContract();
            dataStreamDataContract.Authentication = rds.Authentication;
            dataStreamDataContract.Bitrate = rds.Bitrate;
            dataStreamDataContract.Carrier = rds.Carrier;
            dataStreamDataContract.ComprEncryp = rds.ComprEncryp;
            dataStreamDataContract.Country = rds.Country;
            dataStreamDataContract.Fee = rds.Fee;
            dataStreamDataContract.Format = rds.Format;
            dataStreamDataContract.FormatDetails = rds.FormatDetails;
            dataStreamDataContract.Generator = rds.Generator;
            dataStreamDataContract.Identifier = rds.Identifier;
            dataStreamDataContract.Mountpoint = rds.Mountpoint;
            dataStreamDataContract.NavSystem = rds.NavSystem;
            dataStreamDataContract.Network = rds.Network;
            dataStreamDataContract.Nmea = rds.Nmea;
            dataStreamDataContract.Position = rds.Position;
            dataStreamDataContract.Solution = rds.Solution;
            dataStreamDataContract.NtripVersion = rds.NtripVersion;
            dataStreamDataContract.CorrectionDataAge = rds.CorrectionDataAge;
            return dataStreamDataContract;
        }

        /// <summary>
        /// Inverse of ConvertToDataStreamDataContract, using the same member list. The caster
        /// converters call it once for each stream.
        /// </summary>
        public static RelayDataStream ConvertToRelayDataStream(DataStreamDataContract dsDC)
        {
            RelayDataStream rds = new RelayDataStream();
            rds.Authentication = dsDC.Authentication;
            rds.Bitrate = dsDC.Bitrate;
            rds.Carrier = dsDC.Carrier;
            rds.ComprEncryp = dsDC.ComprEncryp;
            rds.Country = dsDC.Country;
            rds.Fee = dsDC.Fee;
            rds.Format = dsDC.Format;
            rds.FormatDetails = dsDC.FormatDetails;
            rds.Generator = dsDC.Generator;
            rds.Identifier = dsDC.Identifier;
            rds.Mountpoint = dsDC.Mountpoint;
            rds.NavSystem = dsDC.NavSystem;
            rds.Network = dsDC.Network;
            rds.Nmea = dsDC.Nmea;
            rds.Position = dsDC.Position;
            rds.Solution = dsDC.Solution;
            rds.NtripVersion = dsDC.NtripVersion;
            rds.CorrectionDataAge = dsDC.CorrectionDataAge;
            return rds;
        }

        /// <summary>
        /// Mountpoints is read without a null check, so the source must supply an array, even an
        /// empty one. A null DataStreams is accepted instead: for example, two mount points and
        /// null streams give Mountpoints of length 2 and DataStreams of length 0.
        /// </summary>
        public static RelayCaster ConvertToRelayCaster(CasterDataContract caster)
        {
            RelayCaster rc = new RelayCaster();
            rc.FallbackHost = caster.FallbackHost;
            rc.FallbackPort = caster.FallbackPort;
            rc.Host = caster.Host;
            rc.Identifier = caster.Identifier;
            rc.Port = caster.Port;
            rc.Mountpoints = new MountPoint[caster.Mountpoints.Length];
            for (int i = 0; i < rc.Mountpoints.Length; i++)
            {
                rc.Mountpoints[i] = ConvertToMountPoint(caster.Mountpoints[i]);
            }
            // The length stays 0 when DataStreams is null, so the result always gets a non-null,
            // possibly empty, DataStreams array.
            int dataStreamsLength = 0;
            if (caster.DataStreams != null)
            {
                dataStreamsLength = caster.DataStreams.Length;
            }
            rc.DataStreams = new RelayDataStream[dataStreamsLength];
            for (int i = 0; i < dataStreamsLength; i++)
            {
                rc.DataStreams[i] = ConvertToRelayDataStream(caster.DataStreams[i]);
            }
            return rc;
        }

        /// <summary>
        /// Mirror of ConvertToRelayCaster for the opposite direction, with the same rules:
        /// Mountpoints must be non-null, and a null DataStreams becomes an empty array.
        /// </summary>
        public static CasterDataContract ConvertToCasterDataContract(RelayCaster caster)
        {
            CasterDataContract rc = new CasterDataContract();
            rc.FallbackHost = caster.FallbackHost;
            rc.FallbackPort = caster.FallbackPort;
            rc.Host = caster.Host;
            rc.Identifier = caster.Identifier;
            rc.Port = caster.Port;
            rc.Mountpoints = new MountPointDataContract[caster.Mountpoints.Length];
            for (int i = 0; i < rc.Mountpoints.Length; i++)
            {
                rc.Mountpoints[i] = ConvertToMountPointDataContract(caster.Mountpoints[i]);
            }
            int dataStreamsLength = 0;
            if (caster.DataStreams != null)
            {
                dataStreamsLength = caster.DataStreams.Length;
            }
            rc.DataStreams = new DataStreamDataContract[dataStreamsLength];
            for (int i = 0; i < dataStreamsLength; i++)
            {
                rc.DataStreams[i] = ConvertToDataStreamDataContract(caster.DataStreams[i]);
            }
            return rc;
        }

        /// <summary>
        /// Copies the six mount-point members as they are, including User and Password.
        /// </summary>
        public static MountPoint ConvertToMountPoint(MountPointDataContract mountPointDataContract)
        {
            MountPoint mp = new MountPoint();
            mp.Format = mountPointDataContract.Format;
            mp.Identifier = mountPointDataContract.Identifier;
            mp.Name = mountPointDataContract.Name;
            mp.Nmea = mountPointDataContract.Nmea;
            mp.Password = mountPointDataContract.Password;
            mp.User = mountPointDataContract.User;
            return mp;
        }

        /// <summary>
        /// Inverse of ConvertToMountPoint, using the same six members.
        /// </summary>
        public static MountPointDataContract ConvertToMountPointDataContract(MountPoint mountpoint)
        {
            MountPointDataContract mp = new MountPointDataContract();
            mp.Format = mountpoint.Format;
            mp.Identifier = mountpoint.Identifier;
            mp.Name = mountpoint.Name;
            mp.Nmea = mountpoint.Nmea;
            mp.Password = mountpoint.Password;
            mp.User = mountpoint.User;
            return mp;
        }
    }
}
