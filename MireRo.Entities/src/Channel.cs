/*
 * Describes one phone line channel and keeps its BinaMode as display text. SetBinaMode turns the
 * text into an enum value and back again, and it also sets SignalIntensityEnabled.
 */
using System;

namespace MireRo.Entities
{
    public class Channel
    {
        #region BinaMode

        /// <summary>
        /// Only the SetBinaMode overloads write this field, so after construction it always holds a
        /// valid enum name.
        /// </summary>
        private string _binaMode;
        public enum BinaModeOptions : short { binaMode_Disabled = 0, FSK_Bell_Core = 1, FSK_ETSI = 2, DTMF = 3, Intensidade_de_Sinal = 4, Auto = 5 };

        #endregion BinaMode

        public int FenbeVoID { get; set; }

        public int ChannelID { get; set; }

        public int ProviderID { get; set; }

        public int ChannelNumber { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public string ChannelType { get; set; }

        public short SecsBetweenCalls { get; set; }

        public bool Enabled { get; set; }

        public bool ShowNameOrNumber { get; set; }

        public bool SignalIntensityEnabled { get; set; }

        public int TimeSilence { get; set; }

        public int LevelIdentify { get; set; }

        public decimal RxGainLevel { get; set; }

        public string BinaMode
        {
            get
            {
                return _binaMode;
            }
        }

        public Channel()
        {
            // Starting at DTMF means BinaMode is never null, and SignalIntensityEnabled starts as
            // false.
            SetBinaMode(BinaModeOptions.DTMF);
        }

        public void SetBinaMode(BinaModeOptions binaModeOption)
        {
            // Replaces the underscores with spaces, so Intensidade_de_Sinal becomes "Intensidade
            // de Sinal".
            this._binaMode = binaModeOption.ToString().Replace("_", " ");
            this.SignalIntensityEnabled = (binaModeOption == BinaModeOptions.Intensidade_de_Sinal);
        }

        /// <summary>
        /// Undoes the space-for-underscore swap and parses the name without regard to case. If the
        /// name is unknown it returns false and changes nothing. A null argument throws.
        /// </summary>
        public bool SetBinaMode(string binaModeOption)
        {
            var _voip_method = default(BinaModeOptions);
            var text = binaModeOption.Replace(" ", "_");

            if (!Enum.TryParse(text, true, out _voip_method))
            {
                return false;
            }

            this.SetBinaMode(_voip_method);
            return true;
        }

        public BinaModeOptions GetBinaMode()
        {
            var value = default(BinaModeOptions);
            var text = _binaMode.Replace(" ", "_");

            // The TryParse result is ignored here. Because only SetBinaMode writes the stored
            // text, the round trip always parses.
            Enum.TryParse(text, true, out value);

            return value;
        }
    }
}
