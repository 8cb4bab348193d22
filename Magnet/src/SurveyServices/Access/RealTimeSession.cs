using System;

namespace Magnet.SurveyServices.Access
{
    /// <summary>
    /// A class representing a realtime connection between a CM device and a Project.
    /// </summary>
    public abstract class RealTimeSession : IDisposable
    {
        /// <summary>
        /// The statuses for a RealtimeSession.
        /// </summary>
        public enum SessionStatus
        {
            /// <summary>
            /// Values follow the lifecycle order Created, Starting, Started, Closing, Closed;
            /// derived classes set _Status and call FireStatusChanged themselves.
            /// </summary>
            Created,
            Starting,
            Started,
            Closing,
            Closed
        } ;

        protected SessionStatus _Status;
        protected string _DeviceGUID;

        public abstract void Close();

        /// <summary>
        /// Delegate for OnStatusChanged
        /// </summary>
        public delegate void StatusChangedDelegate();

        /// <summary>
        /// Event fired when the status of the Session changes
        /// </summary>
        public event StatusChangedDelegate OnStatusChanged;

        /// <summary>
        /// Delegate for OnRealTimeData
        /// </summary>
        public delegate void RealTimeDataDelegate(string RTData);

        /// <summary>
        /// Event fired when realtime data is received.
        /// </summary>
        public event RealTimeDataDelegate OnRealTimeData;

        /// <summary>
        /// Fire status changed.
        /// </summary>
        protected void FireStatusChanged()
        {
            // Without this check, firing with no subscribers would throw a NullReferenceException.
            if (OnStatusChanged != null)
            {
                OnStatusChanged();
            }
        }

        /// <summary>
        /// Fires realtime events.
        /// </summary>
        /// <param name="RTData">The realtime data received.</param>
        protected void FireRealTimeDataEvent(string RTData)
        {
            // Same null guard as for status events; data arriving with no subscriber is dropped.
            if (OnRealTimeData != null)
            {
                OnRealTimeData(RTData);
            }
        }

        /// <summary>
        /// GUID associated with the Device.
        /// </summary>
        public string DeviceGUID
        {
            get { return _DeviceGUID; }
        }

        /// <summary>
        /// Status property
        /// </summary>
        public SessionStatus Status
        {
            get { return _Status; }
        }

        /// <summary>
        /// The device GUID is fixed at construction; the status starts as Created, the enum's
        /// default value.
        /// </summary>
        protected RealTimeSession(string DeviceGUID)
        {
            this._DeviceGUID = DeviceGUID;
        }

        /// <summary>
        /// Callback for derived classes.
        /// </summary>
        /// <param name="Disposing">If true release all resources.</param>
        protected virtual void Dispose(bool Disposing)
        {
        }

        /// <summary>
        /// Release resources.
        /// </summary>
        public void Dispose()
        {
            // No finalizer is declared here, so cleanup only happens when Dispose is called
            // explicitly.
            Dispose(true);
        }
    }
}
