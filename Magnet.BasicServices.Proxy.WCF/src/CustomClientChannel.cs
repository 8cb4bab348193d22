using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace Magnet.BasicServices.Proxy.WCF
{
    /// <summary>
    /// Channel factory for contract T whose binding and address come from the client endpoint of
    /// T in the given configuration file, not from the host application's configuration.
    /// </summary>
    public class CustomClientChannel<T> : ChannelFactory<T>
    {
        /// <summary>
        /// The transport keeps the send timeout as an int of milliseconds, so a longer one (such
        /// as TimeSpan.MaxValue) is cut to this when a channel is made.
        /// </summary>
        private static readonly TimeSpan MaxSendTimeout = TimeSpan.FromDays(24);

        public CustomClientChannel(string configFile)
            : this(ServiceModelSectionGroup.GetSectionGroup(ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = configFile }, ConfigurationUserLevel.None)))
        {
        }

        private CustomClientChannel(ServiceModelSectionGroup group)
            : this(group, GetEndpoint(group))
        {
        }

        private CustomClientChannel(ServiceModelSectionGroup group, ChannelEndpointElement endpoint)
            : base(GetBinding(group, endpoint), new EndpointAddress(endpoint.Address))
        {
        }

        private static ChannelEndpointElement GetEndpoint(ServiceModelSectionGroup group)
        {
            foreach (ChannelEndpointElement endpoint in group.Client.Endpoints)
            {
                if (endpoint.Contract == typeof(T).FullName)
                    return endpoint;
            }
            throw new InvalidOperationException("No client endpoint for " + typeof(T).FullName);
        }

        private static Binding GetBinding(ServiceModelSectionGroup group, ChannelEndpointElement endpoint)
        {
            BindingCollectionElement bindings = group.Bindings[endpoint.Binding];
            Binding binding = (Binding)Activator.CreateInstance(bindings.BindingType);
            foreach (IBindingConfigurationElement element in bindings.ConfiguredBindings)
            {
                if (element.Name == endpoint.BindingConfiguration)
                    element.ApplyConfiguration(binding);
            }
            return binding;
        }

        /// <summary>
        /// Each channel gets a factory of its own: under Mono, aborting a channel also aborts the
        /// factory that made it, which would fail every later call through a shared one.
        /// </summary>
        public override T CreateChannel(EndpointAddress address, Uri via)
        {
            if (Endpoint.Binding.SendTimeout > MaxSendTimeout)
                Endpoint.Binding.SendTimeout = MaxSendTimeout;
            return new ChannelFactory<T>(Endpoint.Binding, address).CreateChannel(address, via);
        }
    }
}
