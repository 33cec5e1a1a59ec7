/*
 * Shows one E1 provider as a small panel with its name and a connected or disconnected icon. The
 * constructor stores the provider's ID, number and name, and SetConnectionStatus swaps the icon,
 * routing calls from other threads to the UI thread first.
 */
using System;
using System.Windows.Forms;
using MireRo.RecUtils;

namespace MireRo.E1
{
    public partial class UcE1ProviderModule : UserControl
    {
        public UcE1ProviderModule()
        {
            this.InitializeComponent();
        }
        public UcE1ProviderModule(int providerID, short provider, string name)
        {
            this.InitializeComponent();
            this.ProviderID = providerID;
            this.ProviderNumber = provider;
            // Writes straight into the name label's text.
            this.ProviderName = name;
        }

        private bool _connected;
        private object lockObject = new object();

        public void SetConnectionStatus(bool status)
        {
            try
            {
                if (this.InvokeRequired)          
                {
                    var d = new SetConnectionStatusCallback(this.SetConnectionStatus); 
                    // Re-runs this method on the control's thread with the same status and waits
                    // for it, so the else branch does the update.
                    this.Invoke(d, new object[] { status });
                }
                else
                {
                    this._connected = status;

                    lock (this.lockObject)
                    {
                       var img =  status ? MireRo.E1.Properties.Resources.gravadorConectado13x13 : MireRo.E1.Properties.Resources.gravadorDesconectado13x13; 
                        var oldImg = this.pbConnectionStatus.Image;
                        this.pbConnectionStatus.Image = (System.Drawing.Image)img;
                        // Frees the replaced image only when it exists and differs from the new
                        // one, so the image now shown is never disposed.
                        if (oldImg != null && !ReferenceEquals(oldImg, img)) oldImg.Dispose();
                    }
                }
            }
            catch (InvalidOperationException ex) { MireRo.RecUtils.Logger.Error(ex, "SetConnectionStatus"); }
            catch (Exception ex) { MireRo.RecUtils.Logger.Error(ex, "SetConnectionStatus"); }
        }

        private delegate void SetConnectionStatusCallback(bool status);
    }
}
