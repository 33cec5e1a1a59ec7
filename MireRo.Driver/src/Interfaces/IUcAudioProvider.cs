/*
 * Describes a UI control that holds one provider's model, identity and network settings, and whose
 * focus can be set and queried through SetFocus and GetFocus.
 */
using MireRo.ServerUtil.Enumeradores;
using System;

namespace MireRo.Driver.Interfaces
{
    public interface IUcAudioProvider
    {
        AudioProviderModel ModuleModel { get; set; }
        int ProviderID { get; set; }
        int Port { get; set; }
        String IP { get; set; }
        String Name { get; set; }
        String Mask { get; set; }
        String Gateway { get; set; }
        String Mac { get; set; }
       
        void SetFocus(bool active);
        bool GetFocus();
    }
}
