using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace MireRo.ContractsWCF
{
    public static class UtilWCF<T>
    {
        public static ChannelFactory<T> CreateService(string address, int port)
        {
           
            var endpoint = new EndpointAddress(string.Format("net.tcp://{0}:{1}/MgService/", address.Trim(), port));
            // Security is off, the send timeout is twelve hours, and the sizes are raised to
            // Int32.MaxValue so large audio files fit in one buffered message; MaxBytesPerRead
            // stays at 4096.
            var binding = new NetTcpBinding(SecurityMode.None)
                {
                    SendTimeout = new TimeSpan(12, 0, 0),
                    MaxBufferPoolSize = 2147483647,
                    ListenBacklog = 1024,
                    TransferMode = TransferMode.Buffered,
                    MaxBufferSize = Int32.MaxValue,
                    MaxReceivedMessageSize = 2147483647,
                    ReaderQuotas =
                        {
                            MaxDepth = Int32.MaxValue,
                            MaxArrayLength = Int32.MaxValue,
                            MaxBytesPerRead = 4096,
                            MaxStringContentLength = Int32.MaxValue
                        }
                };

            // without the transaction flow element: Mono's leaves a TransactionScope on the opening thread
            var custom = new CustomBinding(binding);
            custom.Elements.Remove<TransactionFlowBindingElement>();

            // The factory is returned unopened; the caller creates channels from it and is
            // responsible for closing it.
            return new ChannelFactory<T>(custom, endpoint);
        }
    }
}
