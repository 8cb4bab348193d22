/*
 * Error types of the Magnet services. MagnetException holds a numeric Code and an optional
 * DetailedMessage next to the message, and writes both into the serialization stream so a
 * deserialized copy keeps them. Client-side errors derive from MagnetClientException and keep
 * their cause as InnerException. Server-side ones derive from MagnetServerException and carry the
 * code, message and detail they are given. The named subclasses add no data, so a caller may catch
 * by type or read Code.
 */
using System;
using System.Runtime.Serialization;

namespace Magnet.BasicServicesModel
{
    /// <summary>
    /// Base of all Magnet errors. It travels inside MagnetFault, so Code and DetailedMessage are
    /// serialized with it; the typed subclasses are made on the client from the code.
    /// </summary>
    [Serializable]
    public class MagnetException : Exception
    {
        /// <summary>
        /// Set only by the constructors; no member changes either field afterwards.
        /// </summary>
        private long _Code;
        private string _DetailedMessage;

        /// <summary>
        /// DetailedMessage stays null with this constructor.
        /// </summary>
        public MagnetException(long Code, string message)
            : base(message)
        {
            _Code = Code;
        }

        /// <summary>
        /// MagnetServerException and every subclass below it reach Exception through this
        /// constructor.
        /// </summary>
        public MagnetException(long Code, string message, string DetailedMessage)
            : base(message)
        {
            _Code = Code;
            _DetailedMessage = DetailedMessage;
        }

        /// <summary>
        /// Protected and used by MagnetClientException to keep the cause as InnerException;
        /// DetailedMessage stays null.
        /// </summary>
        protected MagnetException(long Code, string message, Exception inner)
            : base(message, inner)
        {
            _Code = Code;
        }

        /// <summary>
        /// Reads back the two values GetObjectData adds; the key names must match there, or the
        /// lookup throws SerializationException.
        /// </summary>
        protected MagnetException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _Code = info.GetInt64("Code");
            _DetailedMessage = info.GetString("DetailedMessage");
        }

        /// <summary>
        /// Calls the base first so the message, inner exception and stack trace are written too,
        /// then adds Code and DetailedMessage under the names the deserialization constructor
        /// reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Code", _Code);
            info.AddValue("DetailedMessage", _DetailedMessage);
        }

        /// <summary>
        /// The error code; its range tells the kind of error.
        /// </summary>
        public long Code
        {
            get { return _Code; }
        }

        /// <summary>
        /// Null unless the constructor taking it or deserialization set it; NotLoggedException and
        /// SessionTerminatedException pass null explicitly.
        /// </summary>
        public string DetailedMessage
        {
            get { return _DetailedMessage; }
        }
    }

    /// <summary>
    /// Errors made on the client, such as a communication that cannot be set up.
    /// </summary>
    public class MagnetClientException : MagnetException
    {
        /// <summary>
        /// Takes no DetailedMessage, so a client error built here has it null.
        /// </summary>
        public MagnetClientException(long Code, string message, Exception inner)
            : base(Code, message, inner)
        {
        }
    }

    public class MagnetCommunicationTimeoutException : MagnetClientException
    {
        /// <summary>
        /// The code is fixed at 60001 and the message is copied from the caught exception, which
        /// stays reachable as InnerException; a null inner throws NullReferenceException at
        /// inner.Message before anything is built.
        /// </summary>
        public MagnetCommunicationTimeoutException(Exception inner)
            : base(60001L, inner.Message, inner)
        {
        }
    }

    /// <summary>
    /// Errors reported by the server.
    /// </summary>
    public class MagnetServerException : MagnetException
    {
        /// <summary>
        /// Passes all three values on unchanged; the subclasses that take the same three arguments
        /// add nothing beyond their type.
        /// </summary>
        public MagnetServerException(long Code, string message, string DetailedMessage)
            : base(Code, message, DetailedMessage)
        {
        }
    }

    public class NotLoggedException : MagnetServerException
    {
        /// <summary>
        /// A fixed code of -2 and a fixed message, with no detail.
        /// </summary>
        public NotLoggedException()
            : base(-2L, "Not logged in.", null)
        {
        }
    }

    public class SessionTerminatedException : MagnetServerException
    {
        /// <summary>
        /// Same pattern, with code -3.
        /// </summary>
        public SessionTerminatedException()
            : base(-3L, "Session terminated.", null)
        {
        }
    }

    /// <summary>
    /// Unlike the two above, this class and every later one take their code and texts from the
    /// caller rather than fixing them.
    /// </summary>
    public class ServerInternalErrorException : MagnetServerException
    {
        public ServerInternalErrorException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class ParameterException : MagnetServerException
    {
        public ParameterException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class SessionException : MagnetServerException
    {
        public SessionException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class SaleForceAccessException : MagnetServerException
    {
        public SaleForceAccessException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class SaleForceOperationException : MagnetServerException
    {
        public SaleForceOperationException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    /// <summary>
    /// The Relay classes from here on differ only in type, so a handler can catch one case by class
    /// while Code still holds the number it was built with.
    /// </summary>
    public class RelayStreamAlreadyStartedException : MagnetServerException
    {
        public RelayStreamAlreadyStartedException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayCasterNotGrantedException : MagnetServerException
    {
        public RelayCasterNotGrantedException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayNoMountPointException : MagnetServerException
    {
        public RelayNoMountPointException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayNoClientSessionException : MagnetServerException
    {
        public RelayNoClientSessionException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayNoServerSessionException : MagnetServerException
    {
        public RelayNoServerSessionException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayNoNetworkException : MagnetServerException
    {
        public RelayNoNetworkException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayErrorCasterException : MagnetServerException
    {
        public RelayErrorCasterException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayNetworkErrorCasterException : MagnetServerException
    {
        public RelayNetworkErrorCasterException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayClientConnectionAlreadyStartedWithThisSessionException : MagnetServerException
    {
        public RelayClientConnectionAlreadyStartedWithThisSessionException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayTooManyStreamsException : MagnetServerException
    {
        public RelayTooManyStreamsException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayNoGpsAttachedAtThisControllerException : MagnetServerException
    {
        public RelayNoGpsAttachedAtThisControllerException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    public class RelayMountpointInUseException : MagnetServerException
    {
        public RelayMountpointInUseException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }

    /// <summary>
    /// Catching MagnetServerException also catches this class and every other class here that
    /// derives from it, including NotLoggedException and SessionTerminatedException.
    /// </summary>
    public class RelayInvalidMountpointException : MagnetServerException
    {
        public RelayInvalidMountpointException(long Code, string message, string DetailedMessage) : base(Code, message, DetailedMessage) { }
    }
}
