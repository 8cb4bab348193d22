/*
 * Wraps a WCF client channel of type TChannel and creates it lazily the first time Channel is
 * read. The channel comes from the factory given to the constructor, or else from one shared
 * factory built from the configuration endpoint name "*". Close, Abort and CloseChannel release
 * the current channel and clear the field, so the next read of Channel creates a new one. Dispose
 * and the finalizer both clean up through CloseChannel.
 */
using System;
using System.ServiceModel;

namespace Magnet.BasicServices.Proxy.WCF
{
    /// <summary>
    /// WCF消费端
    /// </summary>
    public class ChannelClient<TChannel> : IDisposable where TChannel : class
    {
        private ChannelFactory<TChannel> _ChannelFactoryField = null;

        private static object staticLock = new object();

        /// <summary>
        /// A static field in a generic class exists once per closed TChannel type, so this factory
        /// is shared by every factory-less client of that contract.
        /// </summary>
        private static ChannelFactory<TChannel> _DefaultChannelFactoryField = null;

        private TChannel _ChannelField = null;


        public TChannel Channel
        {
            get
            {
                if (_ChannelField != null)
                {
                    var channel = (IClientChannel)_ChannelField;
                    // A faulted or closed channel is discarded and replaced on this access, so
                    // callers always get a fresh channel after a fault or close.
                    if (channel.State == CommunicationState.Faulted || channel.State == CommunicationState.Closed)
                    {
                        Abort();
                    }
                }

                if (_ChannelField == null)
                {
                    var channelfactory = _ChannelFactoryField;

                    if (_ChannelFactoryField == null)
                    {
                        // The lock ensures that concurrent first reads build only one default
                        // factory.
                        lock (staticLock)
                        {
                            if (_DefaultChannelFactoryField == null)
                            {
                                _DefaultChannelFactoryField = new ChannelFactory<TChannel>("*");
                            }
                            channelfactory = _DefaultChannelFactoryField;
                        }
                    }

                    _ChannelField = channelfactory.CreateChannel();
                }

                return _ChannelField;
            }
        }

        public ChannelClient()
        {
        }

        public ChannelClient(ChannelFactory<TChannel> ChannelFactory)
        {
            this._ChannelFactoryField = ChannelFactory;
        }

        ~ChannelClient()
        {
            Dispose(false);
        }

        public void Abort()
        {
            try
            {
                if (_ChannelField != null)
                {
                    ((IClientChannel)_ChannelField).Abort();
                }
            }
            catch
            {

            }
            // The field is cleared even when Abort throws, because the catch swallows the error;
            // the next Channel read then creates a replacement.
            this._ChannelField = null;
        }

        public void Close()
        {
            try
            {
                if (_ChannelField != null)
                {
                    ((IClientChannel)_ChannelField).Close();
                }
                this._ChannelField = null;
            }
            catch
            {
                // If Close throws, this falls back to Abort, which still clears the field.
                this.Abort();
            }
        }

        /// <summary>
        /// Disposing is never read, so both the Dispose path and the finalizer path do the same
        /// channel cleanup.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            this.CloseChannel();
        }

        public void CloseChannel()
        {
            if (_ChannelField == null)
            {
                return;
            }

            var channel = (IClientChannel)_ChannelField;

            // A faulted channel cannot be closed gracefully, so it is aborted; a channel that is
            // already closed needs no call.
            if (channel.State == CommunicationState.Faulted)
            {
                this.Abort();
            }
            else if (channel.State != CommunicationState.Closed)
            {
                this.Close();
            }

            _ChannelField = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
