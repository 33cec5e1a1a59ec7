/*
 * Contract for a host that shows messages and per-address provider status.
 */
namespace MireRo.RecServer.Interfaces
{
    public interface IApplication
    {
   
        string Messages { set; }
        void UpdateProviderStatus(string ip,bool status);
      

    }
}
