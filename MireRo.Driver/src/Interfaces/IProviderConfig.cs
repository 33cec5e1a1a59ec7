/*
 * Exposes one event that publishes a configuration request command with optional byte data.
 */
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.Driver.Interfaces
{
    public interface IProviderConfig
    {
        event AudioProviderConfigEventHandler OnConfig;
    }
}
