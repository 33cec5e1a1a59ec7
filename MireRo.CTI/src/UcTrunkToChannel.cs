/*
 * A one-row control that shows a recording channel next to the trunk it is mapped to, with
 * optional column labels above the boxes. The property setters cut text to each box's MaxLength,
 * the label switch shrinks or restores the height, and ProviderID and ChannelID are kept only as
 * values, with no box of their own.
 */
using System;
using System.Windows.Forms;

namespace MireRo.CTI
{
    public partial class UcTrunkToChannel : UserControl
    {
        private int _ucControlTotalHeight;
        private bool _labelsVisibles;
        public UcTrunkToChannel()
        {
            InitializeComponent();
            SetToolTips();
            // Both values are captured after InitializeComponent so they reflect the designer
            // layout; the stored height is the full height with labels shown.
            _ucControlTotalHeight = Height;
            _labelsVisibles = lblChannelName.Visible;
        }

        /// <summary>
        /// Assigns Text directly, which skips both the truncation done by the property setters and
        /// the box's MaxLength, since that limit applies only to typing.
        /// </summary>
        public void SetAllValues(string providerName, string channelNumber,  string channelName, string trunkId, string trunkType, string trunkName)
        {
            txtProvider.Text = providerName;
            txtChannelNumber.Text = channelNumber;
            txtChannelName.Text = channelName;
            txtTrunkID.Text = trunkId;
            txtTrunkType.Text = trunkType;
            txtTrunkName.Text = trunkName;
        }

        public bool LabelsVisibles
        {
            get
            {
                return _labelsVisibles;
            }
            set
            {
                SetLabelsVisibility(value);
            }
        }
        
        public void SetLabelsVisibility(bool state)
        {
            _labelsVisibles = state;
            lblChannelName.Visible = state;
            lblChannelNumber.Visible = state;
            lblProvider.Visible = state;
            lblTrunkID.Visible = state;
            lblTrunkType.Visible = state;
            lblTrunkName.Visible = state;
            SetUcControlHeight(state);
        }
        
        /// <summary>
        /// Height is always computed from the stored full height, so hiding twice does not shrink
        /// the control again: 38 minus a 13-pixel label leaves 25.
        /// </summary>
        private void SetUcControlHeight(bool state)
        {
            Height = state ? _ucControlTotalHeight : (_ucControlTotalHeight - lblTrunkID.Height);
        }

        private void SetToolTips()
        {
            toolTip.SetToolTip(txtProvider, "Nome do módulo de gravação");
            toolTip.SetToolTip(txtChannelNumber, "Número do canal do módulo");
            toolTip.SetToolTip(txtChannelName, "Nome do canal");
            toolTip.SetToolTip(txtTrunkID, "ID do tronco referente ao canal");
            toolTip.SetToolTip(txtTrunkType, "Tipo do tronco referente ao canal");
            toolTip.SetToolTip(txtTrunkName, "Nome do tronco referente ao canal");
        }

        public int ProviderID { get; set; }

        public string ProviderName
        {
            get
            {
                return txtProvider.Text;
            }
            set
            {
                // Cut to 50 characters to match the box's MaxLength; a 60-character name keeps its
                // first 50.
                txtProvider.Text = value.Substring(0, value.Length > 50 ? 50 : value.Length);
            }
        }

        public int ChannelID { get; set; }

        public int ChannelNumber
        {
            get
            {
                // A blank box reads as -1; any other text is converted as an integer, and
                // non-numeric text throws a FormatException.
                return string.IsNullOrWhiteSpace(txtChannelNumber.Text) ? -1 : Convert.ToInt32(txtChannelNumber.Text);
            }
            set
            {
                txtChannelNumber.Text = value.ToString();
            }
        }

        public string ChannelName
        {
            get
            {
                return txtChannelName.Text;
            }
            set
            {
                txtChannelName.Text = value.Substring(0, value.Length > 35 ? 35 : value.Length);
            }
        }

        public string TrunkID
        {
            get
            {
                return txtTrunkID.Text;
            }
            set
            {
                // The trunk ID is limited to seven characters, the shortest limit of these fields.
                txtTrunkID.Text = value.Substring(0, value.Length > 7 ? 7 : value.Length);
            }
        }

        public string TrunkType
        {
            get
            {
                return txtTrunkType.Text;
            }
            set
            {
                txtTrunkType.Text = value.Substring(0, value.Length > 30 ? 30 : value.Length);
            }
        }

        public string TrunkName
        {
            get
            {
                return txtTrunkName.Text;
            }
            set
            {
                txtTrunkName.Text = value.Substring(0, value.Length > 50 ? 50 : value.Length);
            }
        }
    }
}
